/* SDFileIO: the program's own native library for drawings (TelvaRo/SDEditForm.cs).
 * BitmapToDIB decodes a picture file with libgdiplus into a packed DIB (BITMAPINFOHEADER and
 * bottom-up 24-bit rows, 4-byte stride) in malloc'd memory; ConvertDIBtoBitmap turns a packed
 * DIB into a bitmap handle that the coredll stand-in's GetObject describes and DeleteObject frees. */
#include <stdlib.h>
#include <string.h>
#include <stdint.h>
#include <dlfcn.h>

typedef struct { int32_t biSize, biWidth, biHeight; uint16_t biPlanes, biBitCount;
	uint32_t biCompression, biSizeImage; int32_t biXPelsPerMeter, biYPelsPerMeter;
	uint32_t biClrUsed, biClrImportant; } BITMAPINFOHEADER;
/* Same layout as BITMAP in coredll.c and TelvaRo/BitmapBuffer.cs; the pixel rows follow it. */
typedef struct { int32_t bmType, bmWidth, bmHeight, bmWidthBytes;
	uint16_t bmPlanes, bmBitsPixel; void *bmBits; } BITMAP;

/* libgdiplus */
typedef struct { uint32_t GdiplusVersion; void *DebugEventCallback; int SuppressBackgroundThread, SuppressExternalCodecs; } GdiplusStartupInput;
typedef struct { int X, Y, Width, Height; } GpRect;
/* libgdiplus fills its own longer record behind the public BitmapData fields: room for it. */
typedef struct { uint32_t Width, Height; int32_t Stride; int32_t PixelFormat; void *Scan0; uintptr_t Reserved; char Private[128]; } BitmapData;
#define PixelFormat24bppRGB 0x00021808
#define ImageLockModeRead 1
static int (*pStartup)(uintptr_t *, const GdiplusStartupInput *, void *);
static int (*pFromFile)(const uint16_t *, void **);
static int (*pWidth)(void *, uint32_t *);
static int (*pHeight)(void *, uint32_t *);
static int (*pLock)(void *, const GpRect *, uint32_t, int32_t, BitmapData *);
static int (*pUnlock)(void *, BitmapData *);
static int (*pDispose)(void *);

static int LoadGdiplus(void)
{
	static int loaded = 0;
	void *lib;
	uintptr_t token;
	GdiplusStartupInput in = { 1, 0, 0, 0 };
	if (loaded)
		return loaded > 0;
	loaded = -1;
	if (!(lib = dlopen("libgdiplus.so.0", RTLD_NOW)) && !(lib = dlopen("libgdiplus.so", RTLD_NOW)))
		return 0;
	pStartup = dlsym(lib, "GdiplusStartup");
	pFromFile = dlsym(lib, "GdipCreateBitmapFromFile");
	pWidth = dlsym(lib, "GdipGetImageWidth");
	pHeight = dlsym(lib, "GdipGetImageHeight");
	pLock = dlsym(lib, "GdipBitmapLockBits");
	pUnlock = dlsym(lib, "GdipBitmapUnlockBits");
	pDispose = dlsym(lib, "GdipDisposeImage");
	if (!pStartup || !pFromFile || !pWidth || !pHeight || !pLock || !pUnlock || !pDispose || pStartup(&token, &in, 0) != 0)
		return 0;
	loaded = 1;
	return 1;
}

/* UTF-8 (as Mono marshals the path) to a zero-ended UTF-16 string. */
static uint16_t *Utf16(const char *s)
{
	const unsigned char *p = (const unsigned char *)s;
	uint16_t *w = malloc((strlen(s) + 1) * sizeof(uint16_t)), *q = w;
	uint32_t c;
	int n;
	while (w && *p)
	{
		c = *p++;
		n = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
		c &= n ? 0x3F >> n : 0x7F;
		for (; n > 0 && (*p & 0xC0) == 0x80; n--)
			c = (c << 6) | (*p++ & 0x3F);
		if (c >= 0x10000)
		{
			*q++ = (uint16_t)(0xD800 + ((c - 0x10000) >> 10));
			c = 0xDC00 + (c & 0x3FF);
		}
		*q++ = (uint16_t)c;
	}
	if (w)
		*q = 0;
	return w;
}

void *BitmapToDIB(const char *path, void *hPal)
{
	void *image = 0;
	uint16_t *wpath;
	uint32_t w = 0, h = 0, y;
	int stride, ok;
	GpRect rect;
	BitmapData data;
	BITMAPINFOHEADER *dib = 0;
	(void)hPal;
	if (!path || !LoadGdiplus() || !(wpath = Utf16(path)))
		return 0;
	ok = pFromFile(wpath, &image) == 0;
	free(wpath);
	if (!ok)
		return 0;
	pWidth(image, &w);
	pHeight(image, &h);
	rect.X = rect.Y = 0;
	rect.Width = (int)w;
	rect.Height = (int)h;
	stride = ((int)w * 24 + 31) / 32 * 4;
	if (w && h && pLock(image, &rect, ImageLockModeRead, PixelFormat24bppRGB, &data) == 0)
	{
		if ((dib = calloc(1, sizeof(BITMAPINFOHEADER) + (size_t)stride * h)))
		{
			dib->biSize = sizeof(BITMAPINFOHEADER);
			dib->biWidth = (int32_t)w;
			dib->biHeight = (int32_t)h;
			dib->biPlanes = 1;
			dib->biBitCount = 24;
			dib->biSizeImage = (uint32_t)stride * h;
			/* GDI+ rows run top-down with B, G, R bytes; a DIB holds the same bytes bottom-up. */
			for (y = 0; y < h; y++)
				memcpy((char *)(dib + 1) + (size_t)stride * (h - 1 - y), (char *)data.Scan0 + (size_t)data.Stride * y, w * 3);
		}
		pUnlock(image, &data);
	}
	pDispose(image);
	return dib;
}

void *ConvertDIBtoBitmap(const BITMAPINFOHEADER *dib)
{
	BITMAP *bm;
	int stride, height;
	if (!dib || dib->biWidth <= 0 || (height = dib->biHeight) <= 0)
		return 0;
	stride = (dib->biWidth * dib->biBitCount + 31) / 32 * 4;
	if (!(bm = malloc(sizeof(BITMAP) + (size_t)stride * height)))
		return 0;
	bm->bmType = 0;
	bm->bmWidth = dib->biWidth;
	bm->bmHeight = height;
	bm->bmWidthBytes = stride;
	bm->bmPlanes = 1;
	bm->bmBitsPixel = dib->biBitCount;
	bm->bmBits = bm + 1;
	memcpy(bm->bmBits, (const char *)dib + dib->biSize + dib->biClrUsed * 4, (size_t)stride * height);
	return bm;
}
