/* Stand-in for the Win32 calls (kernel32, user32, gdi32) that GSys's Module1 makes on the paths the program runs.
   Not Windows: ExitProcess ends the process (the command box's F4), Sleep waits, and the image
   calls load nothing, so GSys falls back to its own placeholder images. */
#include <stdlib.h>
#include <unistd.h>

void ExitProcess(unsigned int code) { exit((int)code); }
void Sleep(unsigned int ms) { usleep((useconds_t)ms * 1000u); }
void *LoadImageW(void *hinst, const void *name, unsigned int type, int cx, int cy, unsigned int flags) { return 0; }
int DeleteObject(void *obj) { return obj != 0; }
