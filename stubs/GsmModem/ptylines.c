/* Stand-in for the modem-control lines (DTR, RTS, CTS, DSR, CD) of a serial port, for the GSM modem
 * stand-in that sits behind a pseudo-terminal (modem.py, joined by socat). A pseudo-terminal has no
 * such lines, so the kernel refuses TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC on it (ENOTTY), and Mono's
 * SerialPort.Open, which sets DTR and RTS, fails. Loaded with LD_PRELOAD into the process that opens
 * the port, this keeps the lines per process: the modem always asserts CTS, DSR and CD, and the
 * port's DTR and RTS are whatever it last set. Every other call goes to the real ioctl unchanged.
 * Build: cc -shared -fPIC -o libptylines.so ptylines.c -ldl */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <unistd.h>

static int lines = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

    int result = real_ioctl(fd, request, arg);
    if (result != -1 || errno != ENOTTY || !isatty(fd))
        return result;
    switch (request) {
    case TIOCMGET: *(int *)arg = lines; return 0;
    case TIOCMSET: lines = *(int *)arg | TIOCM_CTS | TIOCM_DSR | TIOCM_CD; return 0;
    case TIOCMBIS: lines |= *(int *)arg; return 0;
    case TIOCMBIC: lines &= ~*(int *)arg | TIOCM_CTS | TIOCM_DSR | TIOCM_CD; return 0;
    }
    errno = ENOTTY;
    return -1;
}
