/*
 * Stand-in for the RS-232 modem lines of a real serial port (LD_PRELOAD library).
 * A pseudo-terminal has no DTR, RTS, DSR, CTS or CD, so Mono's SerialPort fails to open it
 * with "Inappropriate ioctl for device". This ioctl passes every call on and, only where a
 * modem-line request fails, answers success (TIOCMGET: DSR, CTS and CD on).
 * Build: cc -shared -fPIC -o stubs/ptyserial.so stubs/ptyserial.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list ap;
    void *arg;
    int res;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    res = real_ioctl(fd, request, arg);
    if (res < 0 && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET)
            *(int *)arg = TIOCM_DSR | TIOCM_CTS | TIOCM_CD;
        res = 0;
    }
    return res;
}
