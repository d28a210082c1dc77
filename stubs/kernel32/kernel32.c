/* Stand-in for the Win32 events of kernel32 on Linux: only the functions that Module1 calls.
   An event is auto-reset (a wait takes the signal) or manual-reset (it stays signalled until
   reset). Built by gcc into libkernel32.so beside the assemblies that load it. */
#include <pthread.h>
#include <stdlib.h>
#include <time.h>

#define WAIT_OBJECT_0 0u
#define WAIT_TIMEOUT 0x102u
#define INFINITE 0xFFFFFFFFu

typedef struct {
    pthread_mutex_t mutex;
    pthread_cond_t signal;
    int manualReset;
    int signalled;
} Event;

void *CreateEventA(void *attributes, int manualReset, int initialState, const char *name)
{
    Event *event = malloc(sizeof(Event));
    pthread_condattr_t clock;
    pthread_condattr_init(&clock);
    pthread_condattr_setclock(&clock, CLOCK_MONOTONIC);
    pthread_mutex_init(&event->mutex, NULL);
    pthread_cond_init(&event->signal, &clock);
    pthread_condattr_destroy(&clock);
    event->manualReset = manualReset;
    event->signalled = initialState;
    return event;
}

unsigned int WaitForSingleObject(void *handle, unsigned int milliseconds)
{
    Event *event = handle;
    struct timespec deadline;
    clock_gettime(CLOCK_MONOTONIC, &deadline);
    deadline.tv_sec += milliseconds / 1000;
    deadline.tv_nsec += (long)(milliseconds % 1000) * 1000000;
    if (deadline.tv_nsec >= 1000000000) {
        deadline.tv_sec++;
        deadline.tv_nsec -= 1000000000;
    }
    pthread_mutex_lock(&event->mutex);
    int timedOut = 0;
    while (!event->signalled && !timedOut) {
        if (milliseconds == INFINITE)
            pthread_cond_wait(&event->signal, &event->mutex);
        else
            timedOut = pthread_cond_timedwait(&event->signal, &event->mutex, &deadline) != 0;
    }
    unsigned int result = event->signalled ? WAIT_OBJECT_0 : WAIT_TIMEOUT;
    if (event->signalled && !event->manualReset)
        event->signalled = 0;
    pthread_mutex_unlock(&event->mutex);
    return result;
}

int SetEvent(void *handle)
{
    Event *event = handle;
    pthread_mutex_lock(&event->mutex);
    event->signalled = 1;
    if (event->manualReset)
        pthread_cond_broadcast(&event->signal);
    else
        pthread_cond_signal(&event->signal);
    pthread_mutex_unlock(&event->mutex);
    return 1;
}

int CloseHandle(void *handle)
{
    Event *event = handle;
    pthread_cond_destroy(&event->signal);
    pthread_mutex_destroy(&event->mutex);
    free(event);
    return 1;
}
