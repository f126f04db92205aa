/*
 * Stand-in for the native helper library VWN64EPC.dll, which can't be had on this machine.
 * Built with gcc into libVWN64EPC.so, which Mono finds for the DllImports of "VWN64EPC.dll".
 * - The licence stays refused: ReadLicFile always answers 0 and GetLicInt/GetLicString give
 *   nothing, so the runtime keeps its demo defaults. Nothing here can change that.
 * - GetFirstMAC answers this machine's first network address.
 * - The OPC client calls and the OPC server behind them are in OPCServer.c.
 * - SetNotificationWindow keeps the window that the notifications are posted to, through PostMessage
 *   of the user32 stand-in (libuser32.so beside this library), which hands them to Mono's WinForms.
 * - InstallKeyListener watches the key presses and releases of the X display the program runs on
 *   (XInput2 raw key events, Debian's libxi-dev and libx11-dev) on a thread of its own and posts each
 *   to that window, through the X server as Mono's own posted messages go, as WM_APP + 2 (WParam 1
 *   pressed, 0 released; LParam the virtual key code with the modifier bits 0x100 Shift, 0x200
 *   Ctrl, 0x400 Alt); DeinstallKeyListener stops it. The key
 *   service's buttons act for the active form, which Mono reads from the root's _NET_ACTIVE_WINDOW:
 *   as a window manager does, the listener sets it to the window that Mono asks to activate, so
 *   that a display without a window manager has an active form too.
 * - The window-key and shutdown calls act on the operating system of a panel: here they change
 *   nothing.
 * Strings cross as UTF-16; a BSTR is a 4-byte length, the characters and a terminating zero,
 * freed through SysFreeString (the stand-in of oleaut32's, in liboleaut32.so).
 */
#define _GNU_SOURCE
#include <dirent.h>
#include <dlfcn.h>
#include <errno.h>
#include <poll.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include <X11/XKBlib.h>
#include <X11/Xatom.h>
#include <X11/Xlib.h>
#include <X11/extensions/XInput2.h>
#include <X11/keysym.h>

#define WM_KEYPRESS (0x8000 + 2)	/* WM_APP + 2 */

typedef uint16_t WCHAR;

/* A BSTR holding the given ASCII text. */
WCHAR *AllocBSTR(const char *text)
{
	size_t n = strlen(text);
	uint32_t *block = malloc(sizeof(uint32_t) + (n + 1) * sizeof(WCHAR));
	WCHAR *str = (WCHAR *)(block + 1);
	*block = (uint32_t)(n * sizeof(WCHAR));
	for (size_t i = 0; i < n; i++)
		str[i] = (WCHAR)(unsigned char)text[i];
	str[n] = 0;
	return str;
}

int CheckIfDllExists(void)
{
	return 1;
}

/* The licence file is never accepted. */
int ReadLicFile(const WCHAR *projectPath)
{
	(void)projectPath;
	return 0;
}

int GetLicString(const WCHAR *section, const WCHAR *key, WCHAR **value)
{
	(void)section; (void)key;
	*value = NULL;
	return 0;
}

int GetLicInt(const WCHAR *section, const WCHAR *key, int defaultValue)
{
	(void)section; (void)key; (void)defaultValue;
	return 0;
}

/* The address of the first network interface (by name) other than the loopback. */
int GetFirstMAC(WCHAR **mac)
{
	char best[256] = "", address[64] = "";
	DIR *dir = opendir("/sys/class/net");
	struct dirent *entry;
	*mac = NULL;
	if (dir == NULL)
		return 0;
	while ((entry = readdir(dir)) != NULL)
	{
		char path[512], line[64];
		FILE *file;
		if (entry->d_name[0] == '.' || strcmp(entry->d_name, "lo") == 0)
			continue;
		if (best[0] != 0 && strcmp(entry->d_name, best) > 0)
			continue;
		snprintf(path, sizeof(path), "/sys/class/net/%s/address", entry->d_name);
		if ((file = fopen(path, "r")) == NULL)
			continue;
		if (fgets(line, sizeof(line), file) != NULL && strcmp(line, "00:00:00:00:00:00\n") != 0)
		{
			line[strcspn(line, "\n")] = 0;
			snprintf(best, sizeof(best), "%s", entry->d_name);
			snprintf(address, sizeof(address), "%s", line);
		}
		fclose(file);
	}
	closedir(dir);
	if (address[0] == 0)
		return 0;
	*mac = AllocBSTR(address);
	return 1;
}

static void *s_notificationWindow;
static int (*s_postMessage)(void *hWnd, uint32_t msg, uintptr_t wParam, intptr_t lParam);

/* Keeps the window and finds PostMessage in libuser32.so of this library's folder. */
void SetNotificationWindow(void *handle)
{
	Dl_info info;
	char path[4096], *name;
	void *user32;
	s_notificationWindow = handle;
	if (s_postMessage != NULL || !dladdr((void *)SetNotificationWindow, &info) || info.dli_fname == NULL)
		return;
	snprintf(path, sizeof(path) - 16, "%s", info.dli_fname);
	name = strrchr(path, '/');
	strcpy(name ? name + 1 : path, "libuser32.so");
	if ((user32 = dlopen(path, RTLD_NOW)) != NULL)
		s_postMessage = (int (*)(void *, uint32_t, uintptr_t, intptr_t))dlsym(user32, "PostMessage");
}

/* Posts the message to the notification window; 0 where there is none. */
int PostNotification(uint32_t msg, uintptr_t wParam, intptr_t lParam)
{
	return s_notificationWindow != NULL && s_postMessage != NULL ? s_postMessage(s_notificationWindow, msg, wParam, lParam) : 0;
}

static Display *s_keyDisplay;
static int s_xiOpcode, s_keyStop[2];
static Atom s_activeWindow, s_postAtom;
static pthread_t s_keyThread;

/* The virtual key code of a key by its unshifted symbol; 0 for a key without one. */
static int VirtualKey(KeySym sym)
{
	static const struct { KeySym sym; int vk; } keys[] = {
		{ XK_BackSpace, 0x08 }, { XK_Tab, 0x09 }, { XK_Return, 0x0D }, { XK_KP_Enter, 0x0D },
		{ XK_Shift_L, 0x10 }, { XK_Shift_R, 0x10 }, { XK_Control_L, 0x11 }, { XK_Control_R, 0x11 },
		{ XK_Alt_L, 0x12 }, { XK_Alt_R, 0x12 }, { XK_Pause, 0x13 }, { XK_Escape, 0x1B },
		{ XK_space, 0x20 }, { XK_Prior, 0x21 }, { XK_Next, 0x22 }, { XK_End, 0x23 }, { XK_Home, 0x24 },
		{ XK_Left, 0x25 }, { XK_Up, 0x26 }, { XK_Right, 0x27 }, { XK_Down, 0x28 }, { XK_Print, 0x2C },
		{ XK_Insert, 0x2D }, { XK_Delete, 0x2E }, { XK_KP_Multiply, 0x6A }, { XK_KP_Add, 0x6B },
		{ XK_KP_Subtract, 0x6D }, { XK_KP_Decimal, 0x6E }, { XK_KP_Divide, 0x6F }
	};
	if (sym >= XK_F1 && sym <= XK_F24) return 0x70 + (int)(sym - XK_F1);
	if (sym >= XK_a && sym <= XK_z) return 'A' + (int)(sym - XK_a);
	if (sym >= XK_0 && sym <= XK_9) return '0' + (int)(sym - XK_0);
	if (sym >= XK_KP_0 && sym <= XK_KP_9) return 0x60 + (int)(sym - XK_KP_0);
	for (size_t i = 0; i < sizeof(keys) / sizeof(keys[0]); i++)
		if (keys[i].sym == sym) return keys[i].vk;
	return 0;
}

/* Posts the key to the notification window as Mono posts a message: as a client message of the
 * atom _SWF_PostMessageAtom (window, message, WParam, LParam), here through the X server, so that
 * this thread never calls into Mono. */
static void PostKey(int down, int code)
{
	XEvent event = { 0 };
	if (s_notificationWindow == NULL) return;
	event.xclient.type = ClientMessage;
	event.xclient.window = (Window)s_notificationWindow;
	event.xclient.message_type = s_postAtom;
	event.xclient.format = 32;
	event.xclient.data.l[0] = (long)s_notificationWindow;
	event.xclient.data.l[1] = WM_KEYPRESS;
	event.xclient.data.l[2] = down;
	event.xclient.data.l[3] = code;
	XSendEvent(s_keyDisplay, (Window)s_notificationWindow, False, NoEventMask, &event);
	XFlush(s_keyDisplay);
}

/* Posts each key press and release until DeinstallKeyListener writes to the stop pipe. A press
 * carries the modifier bits of the Shift, Ctrl and Alt keys held down; its release carries the code
 * of the press, whichever key is let go first. */
static void *ListenKeys(void *unused)
{
	int pressed[256] = { 0 };	/* the code of each key held down */
	struct pollfd fds[2] = { { ConnectionNumber(s_keyDisplay), POLLIN, 0 }, { s_keyStop[0], POLLIN, 0 } };
	(void)unused;
	while (!(fds[1].revents & POLLIN))
	{
		while (XPending(s_keyDisplay))
		{
			XEvent event;
			XNextEvent(s_keyDisplay, &event);
			if (event.type == ClientMessage && event.xclient.message_type == s_activeWindow)
			{
				XChangeProperty(s_keyDisplay, DefaultRootWindow(s_keyDisplay), s_activeWindow, XA_WINDOW, 32,
					PropModeReplace, (unsigned char *)&event.xclient.window, 1);
				XFlush(s_keyDisplay);
				continue;
			}
			if (event.xcookie.type != GenericEvent || event.xcookie.extension != s_xiOpcode
				|| !XGetEventData(s_keyDisplay, &event.xcookie))
				continue;
			int key = ((XIRawEvent *)event.xcookie.data)->detail & 0xFF, down = event.xcookie.evtype == XI_RawKeyPress;
			int vk = VirtualKey(XkbKeycodeToKeysym(s_keyDisplay, (KeyCode)key, 0, 0)), code = vk;
			XFreeEventData(s_keyDisplay, &event.xcookie);
			for (int i = 0; i < 256; i++)
				if (i != key && (pressed[i] & 0xFF) >= 0x10 && (pressed[i] & 0xFF) <= 0x12)
					code |= 0x100 << ((pressed[i] & 0xFF) - 0x10);	/* Shift, Ctrl, Alt */
			if (!down && pressed[key] != 0) code = pressed[key];
			pressed[key] = down ? code : 0;
			if (vk == 0) continue;
			PostKey(down, code);
		}
		if (poll(fds, 2, -1) < 0 && errno != EINTR) break;
	}
	return NULL;
}

/* Opens its own connection to the display of DISPLAY and selects the raw key events of its root
 * and the requests to activate a window. */
void InstallKeyListener(void)
{
	int event, error, major = 2, minor = 2;
	unsigned char mask[XIMaskLen(XI_LASTEVENT)] = { 0 };
	XIEventMask events = { XIAllMasterDevices, sizeof(mask), mask };
	if (s_keyDisplay != NULL || (s_keyDisplay = XOpenDisplay(NULL)) == NULL) return;
	if (!XQueryExtension(s_keyDisplay, "XInputExtension", &s_xiOpcode, &event, &error)
		|| XIQueryVersion(s_keyDisplay, &major, &minor) != Success || pipe(s_keyStop) != 0)
	{
		XCloseDisplay(s_keyDisplay);
		s_keyDisplay = NULL;
		return;
	}
	XISetMask(mask, XI_RawKeyPress);
	XISetMask(mask, XI_RawKeyRelease);
	XISelectEvents(s_keyDisplay, DefaultRootWindow(s_keyDisplay), &events, 1);
	/* Mono's requests to activate a window come to the root as client messages */
	s_activeWindow = XInternAtom(s_keyDisplay, "_NET_ACTIVE_WINDOW", False);
	XSelectInput(s_keyDisplay, DefaultRootWindow(s_keyDisplay), SubstructureNotifyMask);
	XFlush(s_keyDisplay);
	s_postAtom = XInternAtom(s_keyDisplay, "_SWF_PostMessageAtom", False);
	pthread_create(&s_keyThread, NULL, ListenKeys, NULL);
}

void DeinstallKeyListener(void)
{
	if (s_keyDisplay == NULL) return;
	if (write(s_keyStop[1], "", 1) != 1) return;
	pthread_join(s_keyThread, NULL);
	close(s_keyStop[0]);
	close(s_keyStop[1]);
	XCloseDisplay(s_keyDisplay);
	s_keyDisplay = NULL;
}

void DisableWindowsKeys(int disable) { (void)disable; }
void InstallSpecialKeyFilter(int filterF1, int filterF10) { (void)filterF1; (void)filterF10; }
void ShutdownWindows(int reboot, int force) { (void)reboot; (void)force; }
