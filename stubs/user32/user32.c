/*
 * Stand-in for user32, which is not there under Mono: the six calls that Mitano's NativeMethods
 * declares. A registered message gets a number from its name alone, so it is the same in every
 * process; no call reaches another process's window.
 */

int RegisterWindowMessage(const char *message)
{
    /* FNV-1a over the name, folded into the range Windows gives registered messages (0xC000-0xFFFF). */
    unsigned int hash = 2166136261u;
    while (*message)
        hash = (hash ^ (unsigned char)*message++) * 16777619u;
    return 0xC000 + (int)(hash % 0x4000);
}

int PostMessage(void *hwnd, int msg, void *wparam, void *lparam)
{
    return 1;
}

int ShowWindowAsync(void *hwnd, int command)
{
    return 1;
}

int SetForegroundWindow(void *hwnd)
{
    return 1;
}

int ShowWindow(void *hwnd, int command)
{
    return 0;
}

int IsIconic(void *hwnd)
{
    return 0;
}
