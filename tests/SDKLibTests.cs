using System.IO;
using Xunit;

public class SDKLibTests
{
    [Fact]
    public void GetDataReturnsTheWholeTextOfSDKXmlOrNothing()
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        string old = Directory.GetCurrentDirectory();
        Directory.SetCurrentDirectory(folder);
        try
        {
            Assert.Equal("", SDKLib.GetData());

            // One text shorter than the first buffer that GetBufferSize tries, one far longer, and
            // one with more bytes than characters.
            string small = "<SDK><Version>1.2</Version></SDK>";
            string large = "<SDK>" + new string('x', 1500) + "</SDK>";
            string accented = "<SDK><Name>Fenlà 设备</Name></SDK>";
            foreach (string text in new[] { small, large, accented })
            {
                File.WriteAllText("SDK.xml", text);
                Assert.Equal(text, SDKLib.GetData());
            }
        }
        finally
        {
            Directory.SetCurrentDirectory(old);
            Directory.Delete(folder, true);
        }
    }
}
