/*
 * Test helper (LD_PRELOAD shim), not part of the program: lets Mono's SerialPort open a
 * pseudo-terminal. SerialPort.Open sets the DTR/RTS modem lines, and on a pty those ioctls fail
 * (ENOTTY), so Open throws. This answers them as a line-less port would: no lines set, success.
 * Everything else goes to the real ioctl.
 * Built by the test project (gcc -shared -fPIC -o ptyshim.so ptyshim.c -ldl).
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <termios.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    void *arg;
    int r;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);

    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

    r = real_ioctl(fd, request, arg);
    if (r == -1 && (errno == ENOTTY || errno == EINVAL) &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET && arg)
            *(int *)arg = 0;
        errno = 0;
        return 0;
    }
    return r;
}
