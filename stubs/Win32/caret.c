/* Stand-in for the Win32 caret calls (User32.dll) that Drareno.Caret makes. Not Windows: it keeps one
   caret per process (owner window, size, position, hide count) so the managed code runs under Mono. */
typedef struct { void *owner; int width, height, x, y, hidden, exists; } caret_t;
static caret_t caret;

int CreateCaret(void *hwnd, int hbitmap, int width, int height)
{
    caret.owner = hwnd; caret.width = width; caret.height = height;
    caret.hidden = 1; caret.exists = 1;
    return 1;
}
int DestroyCaret(void) { int had = caret.exists; caret.exists = 0; caret.owner = 0; return had; }
int SetCaretPos(int x, int y) { caret.x = x; caret.y = y; return caret.exists; }
int ShowCaret(void *hwnd)
{
    if (!caret.exists || (hwnd && hwnd != caret.owner)) return 0;
    if (caret.hidden > 0) caret.hidden--;
    return 1;
}
int HideCaret(void *hwnd)
{
    if (!caret.exists || (hwnd && hwnd != caret.owner)) return 0;
    caret.hidden++;
    return 1;
}
