/*
 * Stand-in for the gdi32.dll calls of the screen print (Windows itself can't be had here), built
 * into libgdi32.so with Xlib. CreateDC opens the program's X display (DISPLAY) as the device
 * context of the screen, DeleteDC closes it. StretchBlt reads the screen's pixels (the root window,
 * 32 bits a pixel) and draws them into the destination: under Mono the handle that
 * Graphics.GetHdc gives is libgdiplus's own graphics object, held busy until ReleaseDC, so it is
 * drawn on through the libgdiplus that the program has loaded. BitBlt copies nothing.
 */
#include <stdint.h>
#include <dlfcn.h>
#include <X11/Xlib.h>
#include <X11/Xutil.h>

void *CreateDC(void *driver, const char *device, void *output, void *initData)
{
	(void)driver; (void)device; (void)output; (void)initData;
	return XOpenDisplay(NULL);
}

void *DeleteDC(void *hdc)
{
	if (hdc) XCloseDisplay(hdc);
	return (void *)(intptr_t)(hdc != NULL);
}

int BitBlt(void *dst, int x, int y, int cx, int cy, void *src, int xSrc, int ySrc, uint32_t rop)
{
	(void)dst; (void)x; (void)y; (void)cx; (void)cy; (void)src; (void)xSrc; (void)ySrc; (void)rop;
	return 0;
}

/* The libgdiplus calls (GpStatus, 0 for Ok) on the destination. */
typedef int (*ReleaseDC)(void *graphics, void *hdc);
typedef int (*GetDC)(void *graphics, void **hdc);
typedef int (*FromScan0)(int width, int height, int stride, int format, void *scan0, void **bitmap);
typedef int (*DrawImageRectRect)(void *graphics, void *image, int x, int y, int cx, int cy, int xSrc, int ySrc,
	int cxSrc, int cySrc, int unit, void *attributes, void *callback, void *callbackData);
typedef int (*DisposeImage)(void *image);

#define PixelFormat32bppARGB 0x0026200A
#define UnitPixel 2

int StretchBlt(void *dst, int x, int y, int cx, int cy, void *src, int xSrc, int ySrc, int cxSrc, int cySrc, uint32_t rop)
{
	(void)rop;
	void *gdiplus = dlopen("libgdiplus.so.0", RTLD_LAZY | RTLD_NOLOAD);
	XImage *image = dst && src && gdiplus ? XGetImage(src, DefaultRootWindow((Display *)src), xSrc, ySrc, cxSrc, cySrc, AllPlanes, ZPixmap) : NULL;
	void *bitmap = NULL, *hdc = NULL;
	int ok = 0;
	if (image && image->bits_per_pixel == 32)
	{
		/* X leaves the alpha byte of the pixels 0: they are made opaque */
		for (int row = 0; row < cySrc; row++)
			for (int col = 0; col < cxSrc; col++)
				((uint32_t *)(image->data + row * image->bytes_per_line))[col] |= 0xFF000000;
		if (((FromScan0)dlsym(gdiplus, "GdipCreateBitmapFromScan0"))(cxSrc, cySrc, image->bytes_per_line, PixelFormat32bppARGB, image->data, &bitmap) == 0)
		{
			((ReleaseDC)dlsym(gdiplus, "GdipReleaseDC"))(dst, dst);
			ok = ((DrawImageRectRect)dlsym(gdiplus, "GdipDrawImageRectRectI"))(dst, bitmap, x, y, cx, cy, 0, 0, cxSrc, cySrc, UnitPixel, NULL, NULL, NULL) == 0;
			((GetDC)dlsym(gdiplus, "GdipGetDC"))(dst, &hdc);
			((DisposeImage)dlsym(gdiplus, "GdipDisposeImage"))(bitmap);
		}
	}
	if (image) XDestroyImage(image);
	if (gdiplus) dlclose(gdiplus);
	return ok;
}
