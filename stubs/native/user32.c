/*
 * STAND-IN for the three Windows calls of MyScrollTree (user32.dll). There is no Win32 scroll
 * bar here: they return 0 and change nothing.
 */
int GetScrollInfo(void *aHWnd, int aBar, void *aScrollInfo) { return 0; }
int SetScrollInfo(int aHWnd, int aBar, void *aScrollInfo, int aRedraw) { return 0; }
int SendMessageA(int aHWnd, unsigned int aMsg, int aWParam, int aLParam) { return 0; }
