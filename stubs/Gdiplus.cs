// Stand-in for GDI+: handed on to Debian's libgdiplus (package libgdiplus), int handles mapped to its pointers.
using System.Runtime.InteropServices;

namespace Gdiplus
{
	/// <summary>
	/// The enums name only the members listed, while GDI+'s name more (Status also has OutOfMemory,
	/// ObjectBusy and others); a status outside these still arrives from the library as its number.
	/// </summary>
	internal enum Status { Ok = 0, GenericError = 1, InvalidParameter = 2 }
	internal enum ColorAdjustType { Default = 0 }
	internal enum ColorMatrixFlags { Default = 0 }
	internal enum CompositingMode { SourceOver = 0 }
	internal enum CompositingQuality { Default = 0 }
	internal enum InterpolationMode { Default = 0 }
	internal enum MatrixOrder { Prepend = 0 }
	internal enum SmoothingMode { Default = 0 }
	internal enum TextRenderingHint { SystemDefault = 0 }
	internal enum Unit { World = 0 }

	/// <summary>
	/// These structs declare no fields, only a size, unlike GDI+'s, which have named members, so
	/// their contents are reached by byte offset.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct Bitmap { }
	[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct BitmapData { }
	[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct Brush { }
	[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct Color { }
	[StructLayout(LayoutKind.Sequential, Size = 100)] internal struct ColorMatrix { }
	internal struct GpGraphics { }
	internal struct GpImage { }
	internal struct GpImageAttributes { }
	internal struct GpPath { }
	internal struct GpStringFormat { }
	[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct Graphics { }
	[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct GraphicsPath { }
	[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct Image { }
	[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ImageAttributes { }
	[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct PathData { }
	[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct Pen { }
	[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct Point { }
	[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct PointF { }
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct Rect { }
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct RectF { }
	[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct Size { }
	[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct SizeF { }
	[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct StringFormat { }
}

internal partial class Module1
{
	const string GpLib = "libgdiplus.so.0";
	const Gdiplus.Status GpBad = Gdiplus.Status.InvalidParameter;
	static System.Collections.Generic.List<nint> s_gp;

	[DllImport(GpLib)] static extern unsafe int GdiplusStartup(nint* token, int* input, int* output);
	[DllImport(GpLib)] static extern Gdiplus.Status GdipAddPathBezierI(nint path, int x1, int y1, int x2, int y2, int x3, int y3, int x4, int y4);
	[DllImport(GpLib)] static extern Gdiplus.Status GdipAddPathLineI(nint path, int x1, int y1, int x2, int y2);
	[DllImport(GpLib)] static extern unsafe Gdiplus.Status GdipBitmapLockBits(nint bitmap, Gdiplus.Rect* rect, uint flags, int format, byte* data);
	[DllImport(GpLib)] static extern unsafe Gdiplus.Status GdipBitmapUnlockBits(nint bitmap, byte* data);
	[DllImport(GpLib)] static extern unsafe Gdiplus.Status GdipCloneStringFormat(nint format, nint* clone);
	[DllImport(GpLib)] static extern Gdiplus.Status GdipClosePathFigure(nint path);
	[DllImport(GpLib)] static extern unsafe Gdiplus.Status GdipCreateImageAttributes(nint* imageattr);
	[DllImport(GpLib)] static extern Gdiplus.Status GdipDeleteGraphics(nint graphics);
	[DllImport(GpLib)] static extern Gdiplus.Status GdipDisposeImageAttributes(nint imageattr);
	[DllImport(GpLib)] static extern Gdiplus.Status GdipDrawBezier(nint graphics, nint pen, float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4);
	[DllImport(GpLib)] static extern Gdiplus.Status GdipDrawImageI(nint graphics, nint image, int x, int y);
	[DllImport(GpLib)] static extern Gdiplus.Status GdipDrawImageRectI(nint graphics, nint image, int x, int y, int width, int height);
	[DllImport(GpLib)] static extern Gdiplus.Status GdipDrawLine(nint graphics, nint pen, float x1, float y1, float x2, float y2);
	[DllImport(GpLib)] static extern Gdiplus.Status GdipFillRectangleI(nint graphics, nint brush, int x, int y, int width, int height);
	[DllImport(GpLib)] static extern Gdiplus.Status GdipReleaseDC(nint graphics, nint hdc);
	[DllImport(GpLib)] static extern Gdiplus.Status GdipResetPath(nint path);
	[DllImport(GpLib)] static extern Gdiplus.Status GdipResetWorldTransform(nint graphics);
	[DllImport(GpLib)] static extern Gdiplus.Status GdipSetCompositingMode(nint graphics, Gdiplus.CompositingMode mode);
	[DllImport(GpLib)] static extern Gdiplus.Status GdipSetCompositingQuality(nint graphics, Gdiplus.CompositingQuality quality);
	[DllImport(GpLib)] static extern unsafe Gdiplus.Status GdipSetImageAttributesColorMatrix(nint imageattr, Gdiplus.ColorAdjustType type, int enableFlag, Gdiplus.ColorMatrix* colorMatrix, Gdiplus.ColorMatrix* grayMatrix, Gdiplus.ColorMatrixFlags flags);
	[DllImport(GpLib)] static extern Gdiplus.Status GdipSetInterpolationMode(nint graphics, Gdiplus.InterpolationMode mode);
	[DllImport(GpLib)] static extern Gdiplus.Status GdipSetPageScale(nint graphics, float scale);
	[DllImport(GpLib)] static extern Gdiplus.Status GdipSetPageUnit(nint graphics, Gdiplus.Unit unit);
	[DllImport(GpLib)] static extern Gdiplus.Status GdipSetSmoothingMode(nint graphics, Gdiplus.SmoothingMode mode);
	[DllImport(GpLib)] static extern Gdiplus.Status GdipSetTextRenderingHint(nint graphics, Gdiplus.TextRenderingHint mode);
	[DllImport(GpLib)] static extern Gdiplus.Status GdipTranslateWorldTransform(nint graphics, float dx, float dy, Gdiplus.MatrixOrder order);
	[DllImport(GpLib)] static extern unsafe Gdiplus.Status GdipCreateBitmapFromScan0(int width, int height, int stride, int format, byte* scan0, nint* bitmap);
	[DllImport(GpLib)] static extern unsafe Gdiplus.Status GdipGetImageGraphicsContext(nint image, nint* graphics);
	[DllImport(GpLib)] static extern unsafe Gdiplus.Status GdipCreatePath(int brushMode, nint* path);
	[DllImport(GpLib)] static extern unsafe Gdiplus.Status GdipGetPointCount(nint path, int* count);
	[DllImport(GpLib)] static extern unsafe Gdiplus.Status GdipGetPathPointsI(nint path, Gdiplus.Point* points, int count);
	[DllImport(GpLib)] static extern unsafe Gdiplus.Status GdipGetPathTypes(nint path, byte* types, int count);
	[DllImport(GpLib)] static extern unsafe Gdiplus.Status GdipCreatePen1(uint color, float width, Gdiplus.Unit unit, nint* pen);
	[DllImport(GpLib)] static extern unsafe Gdiplus.Status GdipCreateSolidFill(uint color, nint* brush);

	// Handle h is s_gp[h - 1]; a dropped one is 0. The table's first use starts the library.
	static unsafe System.Collections.Generic.List<nint> GpTable()
	{
		if (s_gp == null)
		{
			nint token;
			// GdiplusStartupInput, 64-bit: GdiplusVersion +0, DebugEventCallback +8, the two suppress flags +16 and +20
			int* input = stackalloc int[6] { 1, 0, 0, 0, 0, 0 };
			int* output = stackalloc int[4];
			// In GDI+ the program calls GdiplusStartup itself before any other call; here it runs
			// inside the first table use, and its returned status is not looked at.
			GdiplusStartup(&token, input, output);
			s_gp = new System.Collections.Generic.List<nint>();
		}
		return s_gp;
	}

	static nint Gp(int h)
	{
		System.Collections.Generic.List<nint> t = GpTable();
		return h > 0 && h <= t.Count ? t[h - 1] : 0;
	}

	/// <summary>
	/// Where GDI+ writes the new object's address, this writes a handle number, the list's count
	/// after the add: the first object gets 1 and the second gets 2. On a failed status nothing is
	/// added and 0 is written.
	/// </summary>
	static unsafe Gdiplus.Status GpNew(Gdiplus.Status status, nint p, int* h)
	{
		if (status == 0)
		{
			s_gp.Add(p);
		}
		*h = status == 0 ? s_gp.Count : 0;
		return status;
	}

	internal static Gdiplus.Status GdipAddPathBezierI(int path, int x1, int y1, int x2, int y2, int x3, int y3, int x4, int y4)
	{
		nint p = Gp(path);
		return p == 0 ? GpBad : GdipAddPathBezierI(p, x1, y1, x2, y2, x3, y3, x4, y4);
	}

	internal static Gdiplus.Status GdipAddPathLineI(int path, int x1, int y1, int x2, int y2)
	{
		nint p = Gp(path);
		return p == 0 ? GpBad : GdipAddPathLineI(p, x1, y1, x2, y2);
	}

	internal static Gdiplus.Status GdipClosePathFigure(int path)
	{
		nint p = Gp(path);
		return p == 0 ? GpBad : GdipClosePathFigure(p);
	}

	internal static Gdiplus.Status GdipResetPath(int path)
	{
		nint p = Gp(path);
		return p == 0 ? GpBad : GdipResetPath(p);
	}

	internal static unsafe void* GdipAlloc(uint size)
	{
		return @new(size);
	}

	internal static unsafe void GdipFree(void* ptr)
	{
		delete(ptr);
	}

	// The files' BitmapData is the 32-bit one (Scan0 +16, Reserved +20); the library's is its 64-bit ActiveBitmapData (Scan0 +16,
	// Reserved +24, up to 88 bytes written), kept in the low arena at +20; the pixels are copied through a low buffer at +16.
	internal static unsafe Gdiplus.Status GdipBitmapLockBits(int bitmap, Gdiplus.Rect* rect, uint flags, int format, Gdiplus.BitmapData* lockedBitmapData)
	{
		nint b = Gp(bitmap);
		if (b == 0)
		{
			return GpBad;
		}
		byte* data = (byte*)@new(88);
		Gdiplus.Status status = GdipBitmapLockBits(b, rect, flags, format, data);
		if (status != 0)
		{
			delete(data);
			return status;
		}
		// The copy is Stride times Height bytes; for example, Stride 400 and Height 50 give 20000.
		// Writes through the returned Scan0 reach the library's buffer only when
		// GdipBitmapUnlockBits copies them back.
		int size = *(int*)(data + 8) * *(int*)(data + 4);
		void* pixels = @new((uint)size);
		System.Buffer.MemoryCopy(*(void**)(data + 16), pixels, size, size);
		*(long*)lockedBitmapData = *(long*)data;
		*((long*)lockedBitmapData + 1) = *(long*)(data + 8);
		*(int*)((nint)lockedBitmapData + 16) = (int)pixels;
		*(int*)((nint)lockedBitmapData + 20) = (int)data;
		return 0;
	}

	internal static unsafe Gdiplus.Status GdipBitmapUnlockBits(int bitmap, Gdiplus.BitmapData* lockedBitmapData)
	{
		nint b = Gp(bitmap);
		byte* data = (byte*)*(int*)((nint)lockedBitmapData + 20);
		if (b == 0 || data == null)
		{
			return GpBad;
		}
		void* pixels = (void*)*(int*)((nint)lockedBitmapData + 16);
		int size = *(int*)(data + 8) * *(int*)(data + 4);
		System.Buffer.MemoryCopy(pixels, *(void**)(data + 16), size, size);
		Gdiplus.Status status = GdipBitmapUnlockBits(b, data);
		delete(pixels);
		delete(data);
		*(int*)((nint)lockedBitmapData + 20) = 0;
		return status;
	}

	internal static unsafe Gdiplus.Status GdipCreateImageAttributes(Gdiplus.GpImageAttributes** imageattr)
	{
		nint p;
		GpTable();
		return GpNew(GdipCreateImageAttributes(&p), p, (int*)imageattr);
	}

	internal static unsafe Gdiplus.Status GdipCloneStringFormat(int format, Gdiplus.GpStringFormat** newFormat)
	{
		nint f = Gp(format);
		nint p;
		return f == 0 ? GpBad : GpNew(GdipCloneStringFormat(f, &p), p, (int*)newFormat);
	}

	internal static Gdiplus.Status GdipDisposeImageAttributes(int imageattr)
	{
		nint p = Gp(imageattr);
		if (p == 0)
		{
			return GpBad;
		}
		// A GDI+ caller would be left holding a freed address. Here the slot becomes 0, so the
		// same number gives InvalidParameter afterwards and is not handed out again.
		s_gp[imageattr - 1] = 0;
		return GdipDisposeImageAttributes(p);
	}

	internal static unsafe Gdiplus.Status GdipSetImageAttributesColorMatrix(int imageattr, Gdiplus.ColorAdjustType type, int enableFlag, Gdiplus.ColorMatrix* colorMatrix, Gdiplus.ColorMatrix* grayMatrix, Gdiplus.ColorMatrixFlags flags)
	{
		nint p = Gp(imageattr);
		return p == 0 ? GpBad : GdipSetImageAttributesColorMatrix(p, type, enableFlag, colorMatrix, grayMatrix, flags);
	}

	internal static Gdiplus.Status GdipDeleteGraphics(int graphics)
	{
		nint g = Gp(graphics);
		if (g == 0)
		{
			return GpBad;
		}
		s_gp[graphics - 1] = 0;
		return GdipDeleteGraphics(g);
	}

	internal static Gdiplus.Status GdipDrawBezier(int graphics, int pen, float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4)
	{
		nint g = Gp(graphics), p = Gp(pen);
		return g == 0 || p == 0 ? GpBad : GdipDrawBezier(g, p, x1, y1, x2, y2, x3, y3, x4, y4);
	}

	internal static Gdiplus.Status GdipDrawLine(int graphics, int pen, float x1, float y1, float x2, float y2)
	{
		nint g = Gp(graphics), p = Gp(pen);
		return g == 0 || p == 0 ? GpBad : GdipDrawLine(g, p, x1, y1, x2, y2);
	}

	internal static unsafe Gdiplus.Status GdipDrawImageI(int graphics, Gdiplus.GpImage* image, int x, int y)
	{
		// GDI+ takes an image address here; this stub reads the pointer's value as a handle
		// number.
		nint g = Gp(graphics), i = Gp((int)image);
		return g == 0 || i == 0 ? GpBad : GdipDrawImageI(g, i, x, y);
	}

	internal static unsafe Gdiplus.Status GdipDrawImageRectI(int graphics, Gdiplus.GpImage* image, int x, int y, int width, int height)
	{
		nint g = Gp(graphics), i = Gp((int)image);
		return g == 0 || i == 0 ? GpBad : GdipDrawImageRectI(g, i, x, y, width, height);
	}

	internal static Gdiplus.Status GdipFillRectangleI(int graphics, int brush, int x, int y, int width, int height)
	{
		nint g = Gp(graphics), b = Gp(brush);
		return g == 0 || b == 0 ? GpBad : GdipFillRectangleI(g, b, x, y, width, height);
	}

	internal static unsafe Gdiplus.Status GdipReleaseDC(int graphics, HDC__* hdc)
	{
		nint g = Gp(graphics);
		return g == 0 ? GpBad : GdipReleaseDC(g, (nint)hdc);
	}

	internal static Gdiplus.Status GdipResetWorldTransform(int graphics)
	{
		nint g = Gp(graphics);
		return g == 0 ? GpBad : GdipResetWorldTransform(g);
	}

	internal static Gdiplus.Status GdipTranslateWorldTransform(int graphics, float dx, float dy, Gdiplus.MatrixOrder order)
	{
		nint g = Gp(graphics);
		return g == 0 ? GpBad : GdipTranslateWorldTransform(g, dx, dy, order);
	}

	internal static Gdiplus.Status GdipSetCompositingMode(int graphics, Gdiplus.CompositingMode compositingMode)
	{
		nint g = Gp(graphics);
		return g == 0 ? GpBad : GdipSetCompositingMode(g, compositingMode);
	}

	internal static Gdiplus.Status GdipSetCompositingQuality(int graphics, Gdiplus.CompositingQuality compositingQuality)
	{
		nint g = Gp(graphics);
		return g == 0 ? GpBad : GdipSetCompositingQuality(g, compositingQuality);
	}

	internal static Gdiplus.Status GdipSetInterpolationMode(int graphics, Gdiplus.InterpolationMode interpolationMode)
	{
		nint g = Gp(graphics);
		return g == 0 ? GpBad : GdipSetInterpolationMode(g, interpolationMode);
	}

	internal static Gdiplus.Status GdipSetPageScale(int graphics, float scale)
	{
		nint g = Gp(graphics);
		return g == 0 ? GpBad : GdipSetPageScale(g, scale);
	}

	internal static Gdiplus.Status GdipSetPageUnit(int graphics, Gdiplus.Unit unit)
	{
		nint g = Gp(graphics);
		return g == 0 ? GpBad : GdipSetPageUnit(g, unit);
	}

	internal static Gdiplus.Status GdipSetSmoothingMode(int graphics, Gdiplus.SmoothingMode smoothingMode)
	{
		nint g = Gp(graphics);
		return g == 0 ? GpBad : GdipSetSmoothingMode(g, smoothingMode);
	}

	internal static Gdiplus.Status GdipSetTextRenderingHint(int graphics, Gdiplus.TextRenderingHint mode)
	{
		nint g = Gp(graphics);
		return g == 0 ? GpBad : GdipSetTextRenderingHint(g, mode);
	}

	internal static unsafe Gdiplus.Status GdipCreateBitmapFromScan0(int width, int height, int stride, int format, byte* scan0, int* bitmap)
	{
		nint p;
		GpTable();
		return GpNew(GdipCreateBitmapFromScan0(width, height, stride, format, scan0, &p), p, bitmap);
	}

	internal static unsafe Gdiplus.Status GdipGetImageGraphicsContext(int image, int* graphics)
	{
		nint i = Gp(image);
		nint p;
		return i == 0 ? GpBad : GpNew(GdipGetImageGraphicsContext(i, &p), p, graphics);
	}

	internal static unsafe Gdiplus.Status GdipCreatePath(int brushMode, int* path)
	{
		nint p;
		GpTable();
		return GpNew(GdipCreatePath(brushMode, &p), p, path);
	}

	internal static unsafe Gdiplus.Status GdipGetPointCount(int path, int* count)
	{
		nint p = Gp(path);
		return p == 0 ? GpBad : GdipGetPointCount(p, count);
	}

	internal static unsafe Gdiplus.Status GdipGetPathPointsI(int path, Gdiplus.Point* points, int count)
	{
		nint p = Gp(path);
		return p == 0 ? GpBad : GdipGetPathPointsI(p, points, count);
	}

	internal static unsafe Gdiplus.Status GdipGetPathTypes(int path, byte* types, int count)
	{
		nint p = Gp(path);
		return p == 0 ? GpBad : GdipGetPathTypes(p, types, count);
	}

	internal static unsafe Gdiplus.Status GdipCreatePen1(uint color, float width, Gdiplus.Unit unit, int* pen)
	{
		nint p;
		GpTable();
		return GpNew(GdipCreatePen1(color, width, unit, &p), p, pen);
	}

	internal static unsafe Gdiplus.Status GdipCreateSolidFill(uint color, int* brush)
	{
		nint p;
		GpTable();
		return GpNew(GdipCreateSolidFill(color, &p), p, brush);
	}
}
