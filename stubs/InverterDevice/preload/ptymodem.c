/*
 * Stand-in support: part of the device stand-in (stubs/InverterDevice), not of the program.
 *
 * A preload library that lets the modem-line ioctls (TIOCMGET, TIOCMSET, TIOCMBIS, TIOCMBIC)
 * succeed on a pseudo-terminal. Mono's SerialPort.Open() sets DTR and RTS, which a
 * pseudo-terminal refuses ("Inappropriate ioctl for device"); with this library in LD_PRELOAD
 * the lines are kept per file descriptor in memory instead, so a socat pseudo-terminal can stand
 * in for a serial port. Every other ioctl, and these on a real serial port, go to the C library.
 *
 * Build: gcc -shared -fPIC -O2 -o libptymodem.so ptymodem.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <pthread.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <sys/stat.h>
#include <sys/sysmacros.h>
#include <termios.h>

#define MAX_FDS 1024

typedef int (*ioctl_fn)(int, unsigned long, ...);

static ioctl_fn real_ioctl;
static int lines[MAX_FDS];
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

/* Unix98 pseudo-terminal slaves (/dev/pts/N) have the majors 136 to 143. */
static int is_pty(int fd)
{
	struct stat st;
	if (fd < 0 || fd >= MAX_FDS || fstat(fd, &st) != 0 || !S_ISCHR(st.st_mode))
		return 0;
	return major(st.st_rdev) >= 136 && major(st.st_rdev) <= 143;
}

int ioctl(int fd, unsigned long request, ...)
{
	va_list ap;
	void *arg;
	int result, saved;

	va_start(ap, request);
	arg = va_arg(ap, void *);
	va_end(ap);

	if (!real_ioctl)
		real_ioctl = (ioctl_fn)dlsym(RTLD_NEXT, "ioctl");

	result = real_ioctl(fd, request, arg);
	if (result == 0 || (errno != ENOTTY && errno != EINVAL))
		return result;
	if (request != TIOCMGET && request != TIOCMSET && request != TIOCMBIS && request != TIOCMBIC)
		return result;
	saved = errno;
	if (!is_pty(fd) || arg == NULL) {
		errno = saved;
		return result;
	}

	pthread_mutex_lock(&lock);
	switch (request) {
	case TIOCMGET:
		/* Carrier, data set ready and clear to send are up, as on a connected line. */
		*(int *)arg = lines[fd] | TIOCM_CAR | TIOCM_DSR | TIOCM_CTS;
		break;
	case TIOCMSET:
		lines[fd] = *(int *)arg;
		break;
	case TIOCMBIS:
		lines[fd] |= *(int *)arg;
		break;
	case TIOCMBIC:
		lines[fd] &= ~*(int *)arg;
		break;
	}
	pthread_mutex_unlock(&lock);
	errno = 0;
	return 0;
}
