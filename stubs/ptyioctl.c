/* LD_PRELOAD stand-in for the modem-line ioctls of a serial port. Mono's SerialPort sets and reads
 * DTR/RTS with TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC, which a pty (socat's virtual port) refuses with
 * ENOTTY or EINVAL. When the real call fails that way, the lines are kept here per descriptor. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

static int aiLines[1024];

int ioctl(int fd, unsigned long request, ...)
{
	static int (*real_ioctl)(int, unsigned long, void *);
	va_list args;
	void *arg;
	int iResult;
	int *piBits;

	va_start(args, request);
	arg = va_arg(args, void *);
	va_end(args);

	if (!real_ioctl)
		real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");

	iResult = real_ioctl(fd, request, arg);
	if (iResult == 0 || (errno != ENOTTY && errno != EINVAL) || fd < 0 || fd >= 1024)
		return iResult;

	piBits = (int *)arg;
	switch (request) {
	case TIOCMGET: *piBits = aiLines[fd]; return 0;
	case TIOCMSET: aiLines[fd] = *piBits; return 0;
	case TIOCMBIS: aiLines[fd] |= *piBits; return 0;
	case TIOCMBIC: aiLines[fd] &= ~*piBits; return 0;
	}
	return iResult;
}
