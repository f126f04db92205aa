/*
 * Stand-in for the gdi32.dll calls of the screen print (Windows itself can't be had here), built
 * into libgdi32.so: there is no Windows screen device, so no device context is made and nothing is
 * copied.
 */
#include <stdint.h>

void *CreateDC(void *driver, const char *device, void *output, void *initData) { (void)driver; (void)device; (void)output; (void)initData; return 0; }
void *DeleteDC(void *hdc) { (void)hdc; return 0; }
int BitBlt(void *dst, int x, int y, int cx, int cy, void *src, int xSrc, int ySrc, uint32_t rop)
{
	(void)dst; (void)x; (void)y; (void)cx; (void)cy; (void)src; (void)xSrc; (void)ySrc; (void)rop;
	return 0;
}
int StretchBlt(void *dst, int x, int y, int cx, int cy, void *src, int xSrc, int ySrc, int cxSrc, int cySrc, uint32_t rop)
{
	(void)dst; (void)x; (void)y; (void)cx; (void)cy; (void)src; (void)xSrc; (void)ySrc; (void)cxSrc; (void)cySrc; (void)rop;
	return 0;
}
