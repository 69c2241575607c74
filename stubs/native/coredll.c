/* Stand-in for Windows CE's Coredll.dll, of which only KernelIoControl is called: the device's
 * HAL. The OEM string comes from the environment variable CE_OEM_INFO, and a reboot is printed. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define IOCTL_HAL_GET_DEVICE_INFO 0x01010004
#define IOCTL_HAL_REBOOT 0x0101003C

int KernelIoControl(int code, void *inBuf, int inSize, char *outBuf, int outSize, int *bytesReturned)
{
    if (code == IOCTL_HAL_GET_DEVICE_INFO) {
        const char *oem = getenv("CE_OEM_INFO");
        int length = oem ? (int)strlen(oem) : 0;
        if (length > outSize)
            length = outSize;
        if (length > 0)
            memcpy(outBuf, oem, length);
        *bytesReturned = length;
        return 1;
    }
    if (code == IOCTL_HAL_REBOOT) {
        puts("reboot");
        fflush(stdout);
        return 1;
    }
    return 0;
}
