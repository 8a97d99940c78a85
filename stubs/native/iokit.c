/* Stand-in for the IOKit power-management calls the program makes (009_A's JUI keeps the
   computer awake during a copy; mapped by Mono's dllmap): a table of the assertions taken, each
   held until it is released. Nothing here can hold a Linux machine awake; the table is what the
   calls give back. */

#include <stdint.h>
#include <pthread.h>

#define MAX_ASSERTIONS 64
#define kIOReturnSuccess 0
#define kIOReturnBadArgument ((int)0xe00002c2)
#define kIOReturnNoResources ((int)0xe00002be)

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static uint32_t held[MAX_ASSERTIONS];
static uint32_t last_id;

/* Takes an assertion of the given type (a CFString) and level; its id goes to *assertion_id. */
int IOPMAssertionCreateWithName(const void *type, uint32_t level, const void *name, uint32_t *assertion_id)
{
	int result = kIOReturnNoResources;
	if (type == 0 || name == 0 || assertion_id == 0)
		return kIOReturnBadArgument;
	pthread_mutex_lock(&lock);
	for (int i = 0; i < MAX_ASSERTIONS; i++) {
		if (held[i] == 0) {
			held[i] = ++last_id;
			*assertion_id = held[i];
			result = kIOReturnSuccess;
			break;
		}
	}
	pthread_mutex_unlock(&lock);
	return result;
}

/* Releases an assertion taken before; an unknown id is a bad argument. */
int IOPMAssertionRelease(uint32_t assertion_id)
{
	int result = kIOReturnBadArgument;
	pthread_mutex_lock(&lock);
	for (int i = 0; i < MAX_ASSERTIONS; i++) {
		if (assertion_id != 0 && held[i] == assertion_id) {
			held[i] = 0;
			result = kIOReturnSuccess;
			break;
		}
	}
	pthread_mutex_unlock(&lock);
	return result;
}
