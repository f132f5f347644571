/* Stand-in for the Windows user32.dll class-long calls (see the README): GetClassLong returns what
   SetClassLong stored for that window and index, 0 before any store. */
#include <stdint.h>

#define SLOTS 64

static struct { intptr_t hwnd; int index; int value; } slots[SLOTS];
static int used;

static int find(intptr_t hwnd, int index)
{
    for (int i = 0; i < used; i++)
        if (slots[i].hwnd == hwnd && slots[i].index == index)
            return i;
    return -1;
}

int GetClassLong(intptr_t hwnd, int index)
{
    int i = find(hwnd, index);
    return i < 0 ? 0 : slots[i].value;
}

/* Returns the previous value, as the Windows call does. */
int SetClassLong(intptr_t hwnd, int index, int value)
{
    int i = find(hwnd, index);
    if (i < 0) {
        if (used == SLOTS)
            return 0;
        i = used++;
        slots[i].hwnd = hwnd;
        slots[i].index = index;
        slots[i].value = 0;
    }
    int previous = slots[i].value;
    slots[i].value = value;
    return previous;
}
