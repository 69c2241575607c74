/* Stand-in for the maker's TSUtils.dll: SetFtpWindowHandle writes the window handle to the file
 * ftp0.hwnd in the working directory, where whoever plays the FTP server finds it. */
#include <stdio.h>

int SetFtpWindowHandle(int hwnd)
{
    FILE *file = fopen("ftp0.hwnd", "w");
    if (!file)
        return 0;
    fprintf(file, "%d\n", hwnd);
    fclose(file);
    return 1;
}
