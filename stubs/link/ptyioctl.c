/* Part of the link to the controller stand-in (stubs/Controller), not of the program.
   LD_PRELOAD library that lets Mono's SerialPort use a pseudo-terminal:
   - ioctl: Mono sets DTR/RTS with modem-control ioctls that a pty refuses ("Inappropriate ioctl
     for device"); these report success for TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC when the real
     call fails.
   - tcsetattr: a pty keeps CS8 and drops PARENB whatever is asked (ComPort asks for 7 data bits,
     even parity); glibc then fails tcsetattr with EINVAL unless something else changed too, so
     setting e.g. StopBits on the open port throws "Invalid argument". On a pty that is success.
   Build: gcc -shared -fPIC -o libptyioctl.so ptyioctl.c -ldl */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <sys/stat.h>
#include <sys/sysmacros.h>
#include <termios.h>

int ioctl(int fd, unsigned long req, ...)
{
    static int (*real)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, req);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real) real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int r = real(fd, req, arg);
    if (r == -1 && (req == TIOCMGET || req == TIOCMSET || req == TIOCMBIS || req == TIOCMBIC)) {
        if (req == TIOCMGET && arg) *(int *)arg = 0;   /* no modem lines */
        return 0;
    }
    return r;
}

int tcsetattr(int fd, int action, const struct termios *t)
{
    static int (*real)(int, int, const struct termios *);
    struct stat st;
    if (!real) real = (int (*)(int, int, const struct termios *))dlsym(RTLD_NEXT, "tcsetattr");
    int r = real(fd, action, t);
    if (r == -1 && errno == EINVAL && fstat(fd, &st) == 0 && S_ISCHR(st.st_mode)
        && major(st.st_rdev) >= 136 && major(st.st_rdev) <= 143)   /* /dev/pts/N */
        return 0;
    return r;
}
