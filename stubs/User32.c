/*
 * Stand-in for Windows' User32 MessageBeep, used only where User32 is absent (Mono on Linux).
 * Util.Beep imports MessageBeep from "User32.dll"; Mono finds this file built as libUser32.so
 * through LD_LIBRARY_PATH. It beeps as a text terminal does: the BEL character on standard error.
 */
#include <stdio.h>

int MessageBeep(unsigned int BeepType)
{
	(void)BeepType;
	fputc('\a', stderr);
	fflush(stderr);
	return 1;
}
