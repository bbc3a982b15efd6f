/*
 * Part of the scanner's stand-in: lets Mono's SerialPort open the stand-in's pseudo-terminal.
 * Mono sets DTR when it opens a port, and a pty has no modem lines, so the kernel answers the
 * modem-line requests with ENOTTY. Loaded with LD_PRELOAD, this answers them with success.
 * Build: gcc -shared -fPIC -o stubs/ptyfix.so stubs/ptyfix.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
	static int (*real_ioctl)(int, unsigned long, void *);
	va_list ap;
	void *arg;
	int rc;

	va_start(ap, request);
	arg = va_arg(ap, void *);
	va_end(ap);
	if (!real_ioctl)
		real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
	rc = real_ioctl(fd, request, arg);
	if (rc < 0 && errno == ENOTTY
		&& (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
		if (request == TIOCMGET)
			*(int *)arg = 0;
		return 0;
	}
	return rc;
}
