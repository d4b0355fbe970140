/*
 * kernel32.c: GlobalAlloc/Free/Lock/Unlock for the BelvoRo assembly (DIB handles), mapped from
 * "kernel32.dll" in BelvoRo.dll.config. Part of the DocuWorks stand-in (see xdwstub.h): a
 * global memory handle is the block's own address.
 */
#include <stdlib.h>

#define GMEM_ZEROINIT 0x0040

void *GlobalAlloc(int uFlags, int dwBytes)
{
    return (uFlags & GMEM_ZEROINIT) ? calloc(1, dwBytes > 0 ? dwBytes : 1) : malloc(dwBytes > 0 ? dwBytes : 1);
}

void *GlobalFree(void *hMem)
{
    free(hMem);
    return NULL;
}

void *GlobalLock(void *hMem)
{
    return hMem;
}

int GlobalUnlock(void *hMem)
{
    return 0;
}
