/* Stand-in for the Windows kernel32.dll calls the project makes (mapped by Mono's dllmap):
   the process error mode, kept for the process as Windows keeps it. */

static int error_mode;

/* Sets the process error mode and returns the one it replaces. */
int SetErrorMode(int mode)
{
	int previous = error_mode;
	error_mode = mode;
	return previous;
}
