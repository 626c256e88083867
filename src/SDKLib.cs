using UnityEngine;
using System;
using System.Runtime.InteropServices;
using System.Text;

public class SDKLib : MonoBehaviour
{
    // Define the function signature of the UnityGetSDK function to be imported from SDK.dll
    [DllImport("SDK.dll")]
    private static extern void UnityGetSDK(IntPtr data, Int32 max_length);
    // Function to get the size of the buffer
    public static int GetBufferSize()
    {
        // The library writes at most max_length bytes, its NUL included, so the buffer doubles until
        // the text leaves a byte of it unused and is known to be whole.
        for (int max_length = 256; ; max_length *= 2)
        {
            // Allocate memory for our data
            IntPtr dataPtr = Marshal.AllocHGlobal(max_length);

            try
            {
                // Get the data from the dynamic library
                UnityGetSDK(dataPtr, max_length);

                // Pull back the memory and convert it to a .NET string and measure it in bytes, as
                // the buffer is: a non-ASCII character takes more than one byte
                int length = Encoding.UTF8.GetByteCount(Marshal.PtrToStringAnsi(dataPtr));
                if (length < max_length - 1)
                {
                    return length;
                }
            }
            finally
            {
                Marshal.FreeHGlobal(dataPtr);
            }
        }
    }

    // Function which will return the SDK Info xml blob
    public static string GetData()
    {

        // The first call only measures the text, and the second fetches it into a buffer of that
        // size.
        int size = GetBufferSize();
        
        // Add one byte for the terminating NUL that PtrToStringAnsi stops at, so text of 10
        // bytes gets an 11-byte buffer.
        size = size+1;
        IntPtr dataPtr = Marshal.AllocHGlobal(size);

        Debug.Log("Size: " + size);

        try
        {
            // Passing size as max_length bounds how much the library may write into the buffer.
            UnityGetSDK(dataPtr, size);

            // Pull back the data from the un-managed memory and convert that back into a .NET string
            return Marshal.PtrToStringAnsi(dataPtr);
        }
        finally
        {
            // Runs even if the native call throws, so the unmanaged buffer is always released.
            Marshal.FreeHGlobal(dataPtr);
        }
    }

}
