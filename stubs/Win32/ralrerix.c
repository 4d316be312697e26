/* Stand-in for the User32.dll calls that RalreRix's XML edit tree makes (CyveRio.DsgControls.Win32).
   Not Windows: there is no update region and no message queue behind it.
   - GetUpdateRect: reports no update region (0), so the tree skips its own BeginPaint/EndPaint
     buffering and WinForms paints the control.
   - SendMessage: the WM_VSCROLL line steps while dragging a node; nothing receives it (0). */
typedef struct { int left, top, right, bottom; } ralrerix_rect;

int GetUpdateRect(void *hwnd, ralrerix_rect *rect, int erase)
{
    if (rect) { rect->left = rect->top = rect->right = rect->bottom = 0; }
    return 0;
}

int SendMessage(void *hwnd, int msg, void *wparam, int lparam)
{
    return 0;
}
