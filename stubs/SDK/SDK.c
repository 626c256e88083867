/* Stand-in for the native SDK library: it reports the text of SDK.xml in the working directory as
   the SDK's info, and an empty text when there is none. */
#include <stdio.h>

/* Copies the text into data, writing at most max_length bytes, its terminating NUL included. */
void UnityGetSDK(char *data, int max_length)
{
    size_t length = 0;
    FILE *file;

    if (max_length <= 0)
    {
        return;
    }
    file = fopen("SDK.xml", "rb");
    if (file != NULL)
    {
        length = fread(data, 1, (size_t)max_length - 1, file);
        fclose(file);
    }
    data[length] = '\0';
}
