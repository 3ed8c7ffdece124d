/*
 * A stand-in for the few shell32 and user32 entry points that BELREMEX.dll calls and Mono lacks
 * (BELREMEX.dll.config maps shell32.dll and user32.dll here). Built with gcc into bin/libbradstub.so.
 *   SHGetFileInfo  a blank icon for every file type (the file lists' icons).
 *   DestroyIcon    frees an icon that SHGetFileInfo made.
 *   ShowWindow     shows or hides the window (through Windows Forms, see below); SW_SHOWNA and
 *                  SW_SHOWNOACTIVATE leave the focus where it was.
 *   SetWindowLong  window styles are Mono's own business: nothing to do.
 *   SendMessage    no Win32 window answers: returns 0.
 * libgdiplus and the Mono runtime are already loaded in the process; they are reached through
 * dlopen so that no headers are needed to build this.
 */
#include <dlfcn.h>
#include <stddef.h>

#define SHGFI_ICON 0x100
#define SHGFI_SMALLICON 0x1
#define SW_HIDE 0
#define SW_SHOWNOACTIVATE 4
#define SW_SHOWNA 8
#define PixelFormat32bppARGB 0x26200A

/* The SHFILEINFO that SHGETFILEINFO.cs marshals: the two strings travel as pointers. */
typedef struct {
	void *hIcon;
	int iIcon;
	int dwAttributes;
	void *szDisplayName;
	void *szTypeName;
} SHFILEINFO;

static void *sym(const char *lib, const char *name)
{
	void *h = dlopen(lib, RTLD_LAZY);
	return h ? dlsym(h, name) : NULL;
}

/* On Mono an icon handle is a libgdiplus bitmap (what Bitmap.GetHicon gives): a blank one. */
int SHGetFileInfo(const void *path, int attributes, SHFILEINFO *info, int size, int flags)
{
	static unsigned char blank[32 * 32 * 4];
	int (*create)(int, int, int, int, void *, void **) = sym("libgdiplus.so.0", "GdipCreateBitmapFromScan0");
	int (*toIcon)(void *, void **) = sym("libgdiplus.so.0", "GdipCreateHICONFromBitmap");
	int (*dispose)(void *) = sym("libgdiplus.so.0", "GdipDisposeImage");
	int side = (flags & SHGFI_SMALLICON) ? 16 : 32;
	void *bitmap = NULL;

	info->hIcon = NULL;
	info->iIcon = 0;
	if (!(flags & SHGFI_ICON))
		return 1;
	if (!create || !toIcon || !dispose || create(side, side, side * 4, PixelFormat32bppARGB, blank, &bitmap) != 0)
		return 0;
	toIcon(bitmap, &info->hIcon);
	dispose(bitmap);
	return info->hIcon != NULL;
}

int DestroyIcon(void *icon)
{
	int (*dispose)(void *) = sym("libgdiplus.so.0", "GdipDisposeImage");

	return dispose && dispose(icon) == 0;
}

/*
 * On Mono a window's shown state is kept by Windows Forms itself, so ShowWindow hands on to
 * Control.FromHandle(hwnd).Visible through Mono's embedding API (the runtime this is loaded in).
 * Mono shows a form only by activating it, so for SW_SHOWNA and SW_SHOWNOACTIVATE the focus is
 * then given back to the control that had it (XplatUI.GetFocus before, Control.Focus after).
 */
int ShowWindow(void *hwnd, int cmd)
{
	void *(*image)(const char *) = sym(NULL, "mono_image_loaded");
	void *(*find)(void *, const char *, const char *) = sym(NULL, "mono_class_from_name");
	void *(*method)(void *, const char *, int) = sym(NULL, "mono_class_get_method_from_name");
	void *(*invoke)(void *, void *, void **, void **) = sym(NULL, "mono_runtime_invoke");
	void *(*unbox)(void *) = sym(NULL, "mono_object_unbox");
	void *forms, *control, *object, *focused = NULL, *lost = NULL, *error = NULL, *args[1];
	unsigned char visible = cmd != SW_HIDE;

	if (!image || !find || !method || !invoke || !unbox || !(forms = image("System.Windows.Forms")))
		return 0;
	if (!(control = find(forms, "System.Windows.Forms", "Control")))
		return 0;
	if ((cmd == SW_SHOWNA || cmd == SW_SHOWNOACTIVATE)
		&& (object = invoke(method(find(forms, "System.Windows.Forms", "XplatUI"), "GetFocus", 0), NULL, NULL, &lost)) && !lost)
	{
		args[0] = unbox(object);
		focused = invoke(method(control, "FromHandle", 1), NULL, args, &lost);
	}
	args[0] = &hwnd;
	object = invoke(method(control, "FromHandle", 1), NULL, args, &error);
	if (!object || error)
		return 0;
	args[0] = &visible;
	invoke(method(control, "set_Visible", 1), object, args, &error);
	if (focused && !lost)
		invoke(method(control, "Focus", 0), focused, NULL, &error);
	return 0;
}

int SetWindowLong(void *hwnd, int index, int value)
{
	return 0;
}

long SendMessage(void *hwnd, unsigned int msg, long wParam, long lParam)
{
	return 0;
}
