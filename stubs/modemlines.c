/*
 * Stand-in serial cable: a preload library (LD_PRELOAD) for running the program against the
 * stand-in radio (stubs/radio.py) on a pseudo-terminal. Mono's SerialPort sets the DTR and RTS
 * modem lines when it opens a port, which a pseudo-terminal refuses; here those modem-line calls
 * succeed on a pseudo-terminal. Everything else goes to the real ioctl unchanged.
 *
 * gcc -shared -fPIC -o stubs/modemlines.so stubs/modemlines.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdarg.h>
#include <string.h>
#include <sys/ioctl.h>
#include <unistd.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list args;
    void *arg;
    int result;
    const char *name;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    result = real_ioctl(fd, request, arg);
    if (result < 0 && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
    {
        name = ttyname(fd);
        if (name && strncmp(name, "/dev/pts/", 9) == 0)
        {
            if (request == TIOCMGET)
                *(int *)arg = 0;
            return 0;
        }
    }
    return result;
}
