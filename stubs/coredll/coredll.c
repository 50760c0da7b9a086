/* Stand-in for the handheld's coredll.dll (Windows CE system library): only the calls the
 * program makes. Mono maps "coredll.dll" to this library through <dllmap> in the exe's .config,
 * and copies errno as the last Win32 error for SetLastError=true imports. */
#include <errno.h>
#include <fcntl.h>
#include <stdio.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <sys/file.h>
#include <unistd.h>

#define ERROR_ALREADY_EXISTS 183

/* A named lock: a file in the temporary folder held with flock, released by the system when the
 * process ends. The handle is the file descriptor plus one, so that it is never zero. */
intptr_t CreateMutex(void *attributes, int initialOwner, const char *name)
{
    char path[512];
    const char *tmp = getenv("TMPDIR");
    snprintf(path, sizeof path, "%s/%s.mutex", tmp && *tmp ? tmp : "/tmp", name ? name : "anonymous");
    int fd = open(path, O_RDWR | O_CREAT | O_CLOEXEC, 0666);
    if (fd < 0)
        return 0;
    if (flock(fd, LOCK_EX | LOCK_NB) != 0) {
        errno = ERROR_ALREADY_EXISTS;
        return fd + 1;
    }
    errno = 0;
    return fd + 1;
}

int ReleaseMutex(intptr_t handle)
{
    errno = 0;
    return flock((int)handle - 1, LOCK_UN) == 0;
}

/* SM_CXSCREEN 0, SM_CYSCREEN 1, SM_CYFULLSCREEN 17: a handheld's portrait screen. */
int GetSystemMetrics(int index)
{
    switch (index) {
    case 0: return 240;
    case 1: return 320;
    case 17: return 268;
    default: return 0;
    }
}

/* Bitmap handles are the blocks that SDFileIO's ConvertDIBtoBitmap makes: a BITMAP (the layout
 * of TelvaRo/BitmapBuffer.cs) followed by its pixel rows. */
typedef struct {
    int32_t bmType, bmWidth, bmHeight, bmWidthBytes;
    uint16_t bmPlanes, bmBitsPixel;
    void *bmBits;
} BITMAP;

int GetObject(void *handle, int cb, void *buffer)
{
    if (!handle || !buffer || cb <= 0)
        return 0;
    if (cb > (int)sizeof(BITMAP))
        cb = sizeof(BITMAP);
    memcpy(buffer, handle, cb);
    return cb;
}

int DeleteObject(void *handle)
{
    free(handle);
    return handle != 0;
}

/* The note form's ink-control messages mean nothing to its TextBox: a plain stand-in. */
int SendMessage(void *hwnd, int msg, uint32_t wParam, uint32_t lParam)
{
    return 0;
}
