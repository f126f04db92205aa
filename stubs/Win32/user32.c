/*
 * Stand-in for the user32.dll calls of the runtime (Windows itself can't be had here), built into
 * libuser32.so. PostMessage, SendMessage, GetFocus, ClientToScreen, ShowWindow and SetWindowPos go
 * to Mono's own WinForms (its internal XplatUI class and the windows' controls, called through
 * Mono's embedding API from inside the running program), which holds the windows and their message
 * queues. The other window calls change nothing. RegisterWindowMessage hands out one number per
 * name, VkKeyScan the key code of a character of the US layout.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

/* The few calls of Mono's embedding API that are needed; the running mono program exports them. */
typedef struct MonoObject MonoObject;
extern void *mono_image_loaded(const char *name);
extern void *mono_class_from_name(void *image, const char *nameSpace, const char *name);
extern void *mono_method_desc_new(const char *description, int includeNamespace);
extern void *mono_method_desc_search_in_class(void *description, void *klass);
extern MonoObject *mono_runtime_invoke(void *method, void *obj, void **params, MonoObject **exc);
extern void *mono_object_unbox(MonoObject *obj);

/* A method of a class of System.Windows.Forms, found once by its signature. */
static void *Forms(void **cache, const char *className, const char *signature)
{
	if (*cache == NULL)
	{
		void *image = mono_image_loaded("System.Windows.Forms");
		void *klass = image ? mono_class_from_name(image, "System.Windows.Forms", className) : NULL;
		if (klass) *cache = mono_method_desc_search_in_class(mono_method_desc_new(signature, 0), klass);
	}
	return *cache;
}

static void *XplatUI(void **cache, const char *signature) { return Forms(cache, "XplatUI", signature); }

/* The method runs as found: an override in the object's class is passed by. */
static MonoObject *InvokeOn(void *method, void *obj, void **args)
{
	MonoObject *exc = NULL, *result = method ? mono_runtime_invoke(method, obj, args, &exc) : NULL;
	return exc ? NULL : result;
}

static MonoObject *Invoke(void *method, void **args) { return InvokeOn(method, NULL, args); }

typedef struct { int32_t x, y; } POINT;

int ClientToScreen(void *hWnd, POINT *point)
{
	static void *method;
	void *args[] = { &hWnd, &point->x, &point->y };
	if (!XplatUI(&method, ":ClientToScreen(intptr,int&,int&)")) return 0;
	Invoke(method, args);
	return 1;
}

void *GetFocus(void)
{
	static void *method;
	MonoObject *result = Invoke(XplatUI(&method, ":GetFocus()"), NULL);
	return result ? *(void **)mono_object_unbox(result) : NULL;
}
int GetCaretPos(POINT *point) { (void)point; return 0; }

/* The callers pass SW_SHOWNOACTIVATE only. As WM_SHOWWINDOW does on Windows, the window's control
 * becomes visible with its children: Control.SetVisibleCore itself, since Form's override would
 * also give the form the focus. They hide it just before, so the answer (was it visible) is 0. */
int ShowWindow(void *hWnd, int cmdShow)
{
	static void *fromHandle, *setVisible;
	uint8_t visible = 1;
	void *args[] = { &hWnd }, *show[] = { &visible };
	MonoObject *control = Invoke(Forms(&fromHandle, "Control", ":FromHandle(intptr)"), args);
	(void)cmdShow;
	if (control) InvokeOn(Forms(&setVisible, "Control", ":SetVisibleCore(bool)"), control, show);
	return 0;
}
int SetWindowLong(void *hWnd, int index, uint32_t newLong) { (void)hWnd; (void)index; (void)newLong; return 0; }
uint32_t GetWindowLong(void *hWnd, int index) { (void)hWnd; (void)index; return 0; }

/* The callers pass HWND_TOPMOST with SWP_NOMOVE, SWP_NOSIZE and SWP_NOACTIVATE: the window stays
 * above the others, where and as large as it is. */
int SetWindowPos(void *hWnd, void *after, int x, int y, int cx, int cy, uint32_t flags)
{
	static void *method;
	uint8_t enabled = 1;
	void *args[] = { &hWnd, &enabled };
	MonoObject *result;
	(void)after; (void)x; (void)y; (void)cx; (void)cy; (void)flags;
	result = Invoke(XplatUI(&method, ":SetTopmost(intptr,bool)"), args);
	return result ? *(uint8_t *)mono_object_unbox(result) : 0;
}
/* WPARAM and LPARAM are pointer-sized, as on Windows: the helper library posts blocks by LParam. */
int PostMessage(void *hWnd, uint32_t msg, uintptr_t wParam, intptr_t lParam)
{
	static void *method;
	void *args[] = { &hWnd, &msg, &wParam, &lParam };
	MonoObject *result = Invoke(XplatUI(&method, ":PostMessage(intptr,Msg,intptr,intptr)"), args);
	return result ? *(uint8_t *)mono_object_unbox(result) : 0;
}

/* The answer of the window procedure; the callers read it as a BOOL. */
int SendMessage(void *hWnd, uint32_t msg, uint32_t wParam, int32_t lParam)
{
	static void *method;
	intptr_t w = wParam, l = lParam;
	void *args[] = { &hWnd, &msg, &w, &l };
	MonoObject *result = Invoke(XplatUI(&method, ":SendMessage(intptr,Msg,intptr,intptr)"), args);
	return result ? (int)*(intptr_t *)mono_object_unbox(result) : 0;
}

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
