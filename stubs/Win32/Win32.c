/* Stand-in for the few kernel32/user32 calls TestPlayerDll makes that Mono does not have. Built twice, as
 * libKernel32.so and libuser32.so, so that [DllImport("Kernel32.dll")] and [DllImport("user32.dll")] find it.
 * The performance counter is real (the monotonic clock in nanoseconds); the system menu calls are plain:
 * there is no system menu to add to, so GetSystemMenu hands back a handle that AppendMenu accepts. */
#include <stdint.h>
#include <time.h>

int QueryPerformanceCounter(int64_t *count)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    *count = (int64_t)ts.tv_sec * 1000000000LL + ts.tv_nsec;
    return 1;
}

int QueryPerformanceFrequency(int64_t *frequency)
{
    *frequency = 1000000000LL;
    return 1;
}

static int systemMenu;

void *GetSystemMenu(void *hWnd, int bRevert)
{
    (void)hWnd; (void)bRevert;
    return &systemMenu;
}

int AppendMenu(void *hMenu, int uFlags, int uIDNewItem, const void *lpNewItem)
{
    (void)uFlags; (void)uIDNewItem; (void)lpNewItem;
    return hMenu == &systemMenu;
}
