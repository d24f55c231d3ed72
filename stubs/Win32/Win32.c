/* Stand-in for the two user32 calls TestPlayerDll makes that Mono does not have, built as libuser32.so so
 * that [DllImport("user32.dll")] finds it (its kernel32 counters are in stubs/kernel32). The system menu
 * calls are plain: there is no system menu to add to, so GetSystemMenu hands back a handle that AppendMenu
 * accepts. */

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
