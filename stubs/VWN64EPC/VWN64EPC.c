/*
 * Stand-in for the native helper library VWN64EPC.dll, which can't be had on this machine.
 * Built with gcc into libVWN64EPC.so, which Mono finds for the DllImports of "VWN64EPC.dll".
 * - The licence stays refused: ReadLicFile always answers 0 and GetLicInt/GetLicString give
 *   nothing, so the runtime keeps its demo defaults. Nothing here can change that.
 * - GetFirstMAC answers this machine's first network address.
 * - The OPC client calls and the OPC server behind them are in OPCServer.c.
 * - SetNotificationWindow keeps the window that the notifications are posted to, through PostMessage
 *   of the user32 stand-in (libuser32.so beside this library), which hands them to Mono's WinForms.
 * - The window-key, key-listener and shutdown calls act on the operating system of a panel: here
 *   they change nothing.
 * Strings cross as UTF-16; a BSTR is a 4-byte length, the characters and a terminating zero,
 * freed through SysFreeString (the stand-in of oleaut32's, in liboleaut32.so).
 */
#define _GNU_SOURCE
#include <dirent.h>
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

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

void InstallKeyListener(void) { }
void DeinstallKeyListener(void) { }
void DisableWindowsKeys(int disable) { (void)disable; }
void InstallSpecialKeyFilter(int filterF1, int filterF10) { (void)filterF1; (void)filterF10; }
void ShutdownWindows(int reboot, int force) { (void)reboot; (void)force; }
