/*
 * Stand-in for the user32.dll calls of the runtime (Windows itself can't be had here), built into
 * libuser32.so: Mono's WinForms has no Windows windows or message queue behind these calls, so
 * the window calls change nothing and no message is posted or sent. RegisterWindowMessage hands out
 * one number per name, VkKeyScan the key code of a character of the US layout.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef struct { int32_t x, y; } POINT;

int ClientToScreen(void *hWnd, POINT *point) { (void)hWnd; (void)point; return 0; }
void *GetFocus(void) { return NULL; }
int GetCaretPos(POINT *point) { (void)point; return 0; }
int ShowWindow(void *hWnd, int cmdShow) { (void)hWnd; (void)cmdShow; return 0; }
int SetWindowLong(void *hWnd, int index, uint32_t newLong) { (void)hWnd; (void)index; (void)newLong; return 0; }
uint32_t GetWindowLong(void *hWnd, int index) { (void)hWnd; (void)index; return 0; }
int SetWindowPos(void *hWnd, void *after, int x, int y, int cx, int cy, uint32_t flags)
{
	(void)hWnd; (void)after; (void)x; (void)y; (void)cx; (void)cy; (void)flags;
	return 0;
}
int PostMessage(void *hWnd, uint32_t msg, uint32_t wParam, int32_t lParam) { (void)hWnd; (void)msg; (void)wParam; (void)lParam; return 0; }
int SendMessage(void *hWnd, uint32_t msg, uint32_t wParam, int32_t lParam) { (void)hWnd; (void)msg; (void)wParam; (void)lParam; return 0; }

/* Registered message numbers start at 0xC000, as on Windows. */
int RegisterWindowMessage(const uint16_t *name)
{
	static uint16_t **names;
	static int count;
	size_t n = 0;
	while (name != NULL && name[n]) n++;
	for (int i = 0; i < count; i++)
		if (memcmp(names[i], name, (n + 1) * sizeof(uint16_t)) == 0) return 0xC000 + i;
	names = realloc(names, (size_t)(count + 1) * sizeof(uint16_t *));
	names[count] = malloc((n + 1) * sizeof(uint16_t));
	memcpy(names[count], name, (n + 1) * sizeof(uint16_t));
	return 0xC000 + count++;
}

/* Low byte: the virtual key code; high byte: 1 where Shift is needed; -1 for no key. */
int16_t VkKeyScan(uint16_t ch)
{
	static const char shifted[] = ")!@#$%^&*(";
	const char *digit;
	if (ch >= 'a' && ch <= 'z') return (int16_t)(ch - 'a' + 'A');
	if (ch >= 'A' && ch <= 'Z') return (int16_t)(0x100 | ch);
	if ((ch >= '0' && ch <= '9') || ch == ' ' || ch == '\r' || ch == '\b' || ch == '\t' || ch == 27) return (int16_t)ch;
	if (ch != 0 && ch < 128 && (digit = strchr(shifted, ch)) != NULL) return (int16_t)(0x100 | ('0' + (digit - shifted)));
	return -1;
}
