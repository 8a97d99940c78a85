/* Stand-in for the program's crash-reporter library (PhoneTransfercheckuplib.dylib, 009_A's ZUI;
   mapped by Mono's dllmap). While it runs, a process that aborts, hits an illegal instruction or
   a bus error writes a line naming the signal to standard error, then the handler that was there
   before (Mono's) goes on as it would have. */

#include <signal.h>
#include <string.h>
#include <unistd.h>

static const int watched[] = { SIGABRT, SIGILL, SIGBUS };
#define WATCHED (sizeof watched / sizeof watched[0])
static struct sigaction previous[WATCHED];
static int running;

static void report(int signal, siginfo_t *info, void *context)
{
	static const char text[] = "crash report: the program stopped on signal ";
	char number[2];
	int n = 0;
	if (signal >= 10)
		number[n++] = (char)('0' + signal / 10 % 10);
	number[n++] = (char)('0' + signal % 10);
	write(2, text, sizeof text - 1);
	write(2, number, n);
	write(2, "\n", 1);
	for (unsigned i = 0; i < WATCHED; i++) {
		if (watched[i] != signal)
			continue;
		if (previous[i].sa_flags & SA_SIGINFO)
			previous[i].sa_sigaction(signal, info, context);
		else if (previous[i].sa_handler != SIG_IGN && previous[i].sa_handler != SIG_DFL)
			previous[i].sa_handler(signal);
		else {
			sigaction(signal, &previous[i], 0);
			raise(signal);
		}
	}
}

void runCrashReporter(void)
{
	if (running)
		return;
	struct sigaction action;
	memset(&action, 0, sizeof action);
	action.sa_sigaction = report;
	action.sa_flags = SA_SIGINFO;
	sigemptyset(&action.sa_mask);
	for (unsigned i = 0; i < WATCHED; i++)
		sigaction(watched[i], &action, &previous[i]);
	running = 1;
}

void stopCrashReporter(void)
{
	if (!running)
		return;
	for (unsigned i = 0; i < WATCHED; i++)
		sigaction(watched[i], &previous[i], 0);
	running = 0;
}
