/* Stand-in for a USB serial cable's modem lines (devices stand-in). The devices answer on a pty pair that socat
   makes; a pty has no modem lines, and since Linux 5.13 it answers their ioctls with ENOTTY, which Mono 6.8's
   SerialPort.Open takes as a failure. Loaded with LD_PRELOAD into the program's process, this answers them for a
   pty as a line with no signals raised, and leaves every other ioctl alone. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
	static int (*real)(int, unsigned long, ...);
	va_list args;
	void *arg;
	int result;

	va_start(args, request);
	arg = va_arg(args, void *);
	va_end(args);
	if (!real)
		real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
	result = real(fd, request, arg);
	if (result == -1 && errno == ENOTTY && request == TIOCMGET)
	{
		*(int *)arg = 0;
		return 0;
	}
	if (result == -1 && errno == ENOTTY && (request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
		return 0;
	return result;
}
