/* Stand-in for the Microsoft C runtime (msvcr90) on Linux: only the functions that glibc lacks and
   Module1 calls. Built by gcc into libmsvcr90.so beside the assemblies that load it. */
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

int strcpy_s(char *dest, unsigned int size, const char *src)
{
    if (dest == NULL || size == 0)
        return EINVAL;
    if (src == NULL) {
        dest[0] = '\0';
        return EINVAL;
    }
    size_t length = strlen(src);
    if (length >= size) {
        dest[0] = '\0';
        return ERANGE;
    }
    memcpy(dest, src, length + 1);
    return 0;
}

/* Pointers are kept encoded with a secret of this process, so that a stored pointer is useless
   to whoever overwrites it without the secret. */
static uintptr_t cookie(void)
{
    static uintptr_t secret;
    if (secret == 0)
        secret = ((uintptr_t)getpid() << 16 ^ (uintptr_t)time(NULL) ^ (uintptr_t)&secret) | 1;
    return secret;
}

void *_encode_pointer(void *pointer)
{
    return (void *)((uintptr_t)pointer ^ cookie());
}

void *_decode_pointer(void *pointer)
{
    return (void *)((uintptr_t)pointer ^ cookie());
}

/* The C runtime's cleanup without ending the process: glibc runs its exit handlers only at exit,
   so what is left is flushing the streams. */
void _cexit(void)
{
    fflush(NULL);
}
