/*
 * STAND-IN, not the real driver: the AMX710 meter and its USB driver library are a device
 * that this machine lacks. Built by the build (gcc) as libamx710usb.so and loaded by
 * UsbDevice as the real driver would be, it acts as the meter:
 * - it opens only while the file named by the environment variable AMX710_MEAS is there;
 *   one line a measurement: window type (4096 front, 8192 right, 16384 left, 32768 other)
 *   and transmission in %, up to ten lines (stubs/pomiary.txt is a sample);
 * - it answers the request "msv?;" with the 41-byte reply: ten times the value * 10 and
 *   the window type, each two bytes low first, then 1 + the sum of the forty bytes before;
 * - it answers nothing else.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct
{
    unsigned char reply[41];
    int length;
} amx_device;

static FILE *measurements(void)
{
    const char *path = getenv("AMX710_MEAS");
    return path == NULL ? NULL : fopen(path, "r");
}

void *amxOpen(const char *name)
{
    FILE *f = measurements();
    if (f == NULL)
        return NULL;
    fclose(f);
    return calloc(1, sizeof(amx_device));
}

void amxClose(void *device)
{
    free(device);
}

int amxWrite(void *device, const unsigned char *data, int size)
{
    amx_device *d = device;
    unsigned int type, value;
    unsigned char sum = 1;
    double percent;
    int i = 0;
    FILE *f;

    d->length = 0;
    if (size != 5 || memcmp(data, "msv?;", 5) != 0 || (f = measurements()) == NULL)
        return size;
    memset(d->reply, 0, sizeof d->reply);
    while (i < 10 && fscanf(f, "%u %lf", &type, &percent) == 2)
    {
        value = (unsigned int)(percent * 10 + 0.5);
        d->reply[4 * i] = value & 0xFF;
        d->reply[4 * i + 1] = value >> 8;
        d->reply[4 * i + 2] = type & 0xFF;
        d->reply[4 * i + 3] = type >> 8;
        i++;
    }
    fclose(f);
    for (i = 0; i < 40; i++)
        sum += d->reply[i];
    d->reply[40] = sum;
    d->length = 41;
    return size;
}

int amxRead(void *device, unsigned char *buffer, int size)
{
    amx_device *d = device;
    int n = d->length < size ? d->length : size;
    memcpy(buffer, d->reply, n);
    d->length = 0;
    return n;
}
