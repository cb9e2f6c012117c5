/* Stand-in for a serial port's modem lines: an LD_PRELOAD shim for runs against the device
 * stand-in (device.py) only. Mono's SerialPort sets DTR and RTS when it opens a port, and a
 * pseudo-terminal has no modem lines, so those ioctls fail and Open throws. This shim lets the
 * TIOCM* ioctls (TIOCMGET, TIOCMSET, TIOCMBIS, TIOCMBIC) succeed when they fail on a pty slave;
 * every other call goes to libc unchanged.
 * Build: gcc -shared -fPIC -o stubs/serial/ptyshim.so stubs/serial/ptyshim.c -ldl */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <sys/stat.h>
#include <sys/sysmacros.h>

int ioctl(int fd, unsigned long request, ...)
{
	static int (*real_ioctl)(int, unsigned long, void *);
	struct stat st;
	va_list ap;
	void *arg;
	int rc, err;

	va_start(ap, request);
	arg = va_arg(ap, void *);
	va_end(ap);
	if (!real_ioctl)
		real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
	rc = real_ioctl(fd, request, arg);
	if (rc == 0 || (request != TIOCMGET && request != TIOCMSET && request != TIOCMBIS && request != TIOCMBIC))
		return rc;
	err = errno;
	/* Unix98 pty slaves (/dev/pts/N) have majors 136 to 143. */
	if (fstat(fd, &st) != 0 || !S_ISCHR(st.st_mode) || major(st.st_rdev) < 136 || major(st.st_rdev) > 143) {
		errno = err;
		return rc;
	}
	if (request == TIOCMGET)
		*(int *)arg = 0;
	return 0;
}
