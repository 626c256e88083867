using System;
using System.IO;
using Xunit;

// The tests read the engine's log from the console and the native library's text from the working
// directory, both shared by the whole process, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Output
{
    // What the action writes to standard output and to standard error.
    public static (string log, string errors) Of(Action action)
    {
        TextWriter oldOut = Console.Out, oldError = Console.Error;
        StringWriter log = new StringWriter(), errors = new StringWriter();
        Console.SetOut(log);
        Console.SetError(errors);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(oldOut);
            Console.SetError(oldError);
        }
        return (log.ToString(), errors.ToString());
    }
}
