/* Stand-in for the recording system's driver SDK (the host's side of a camera driver): only the
   members that Module1 calls. It keeps a record of the cameras that the module constructs; it is
   not the host. Built by gcc into libqsr.so beside the assemblies that load it. */
#include <pthread.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

typedef struct Camera {
    void *camera;
    void *hardware;
    unsigned int number;
    struct Camera *next;
} Camera;

static Camera *cameras;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

void *ConstructCamera(void *camera, void *hardware, int state, unsigned int number, const char *name, void *debugEntity)
{
    Camera *record = malloc(sizeof(Camera));
    record->camera = camera;
    record->hardware = hardware;
    record->number = number;
    pthread_mutex_lock(&lock);
    record->next = cameras;
    cameras = record;
    pthread_mutex_unlock(&lock);
    return camera;
}

void DestroyCamera(void *camera)
{
    pthread_mutex_lock(&lock);
    for (Camera **link = &cameras; *link != NULL; link = &(*link)->next) {
        if ((*link)->camera == camera) {
            Camera *record = *link;
            *link = record->next;
            free(record);
            break;
        }
    }
    pthread_mutex_unlock(&lock);
}

unsigned int GetDeviceNumber(void *device)
{
    unsigned int number = 0;
    pthread_mutex_lock(&lock);
    for (Camera *record = cameras; record != NULL; record = record->next) {
        if (record->camera == device) {
            number = record->number;
            break;
        }
    }
    pthread_mutex_unlock(&lock);
    return number;
}

void *FindCamera(void *hardware, unsigned int number)
{
    void *camera = NULL;
    pthread_mutex_lock(&lock);
    for (Camera *record = cameras; record != NULL; record = record->next) {
        if (record->hardware == hardware && record->number == number) {
            camera = record->camera;
            break;
        }
    }
    pthread_mutex_unlock(&lock);
    return camera;
}

/* A debug entity is 28 bytes; a terminated one is cleared. */
void TerminateDebugEntity(void *entity)
{
    memset(entity, 0, 28);
}

unsigned long long QSR_GetTickCount(void)
{
    struct timespec now;
    clock_gettime(CLOCK_MONOTONIC, &now);
    return (unsigned long long)now.tv_sec * 1000 + now.tv_nsec / 1000000;
}
