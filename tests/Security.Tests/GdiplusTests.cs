/*
 * Checks the program's thin GDI+ wrappers against libgdiplus. Helpers build native bitmaps,
 * graphics and paths, wrap them in the program's objects, and read pixels or path data back
 * through the flat Gdip calls. Each wrapper keeps its native handle and its last failure status in
 * fixed int slots. Several tests check that slot for 2, Gdiplus.Status.InvalidParameter, after a
 * failing call.
 */
using Xunit;
using static Module1;

public unsafe class GdiplusTests
{
	// A 32bpp ARGB bitmap of libgdiplus in an Image object (handle +4), as the program's creation code would make it.
	static Gdiplus.Bitmap* NewBitmap(int width, int height)
	{
		int h;
		// Stride 0 with a null scan0 lets GDI+ allocate the pixel memory itself.
		GdipCreateBitmapFromScan0(width, height, 0, 0x26200A, null, &h);
		Gdiplus.Bitmap* bitmap = (Gdiplus.Bitmap*)@new((uint)sizeof(Gdiplus.Bitmap));
		// InitImage puts the native handle in the bitmap's second int, where NewGraphics and
		// LockBits find it.
		InitImage((Gdiplus.Image*)bitmap, (Gdiplus.GpImage*)h);
		return bitmap;
	}

	static Gdiplus.Graphics* NewGraphics(Gdiplus.Bitmap* bitmap)
	{
		int h;
		// The graphics draws straight into the bitmap's pixels, so Pixels sees whatever was drawn.
		GdipGetImageGraphicsContext(*((int*)bitmap + 1), &h);
		Gdiplus.Graphics* graphics = (Gdiplus.Graphics*)@new((uint)sizeof(Gdiplus.Graphics));
		InitGraphics(graphics, (Gdiplus.GpGraphics*)h);
		return graphics;
	}

	static uint[] Pixels(Gdiplus.Bitmap* bitmap)
	{
		Gdiplus.BitmapData* data = (Gdiplus.BitmapData*)@new((uint)sizeof(Gdiplus.BitmapData));
		// Lock mode 1 is read-only. In 32bpp ARGB each pixel is one uint, read from Scan0, the
		// fifth int of BitmapData.
		Assert.Equal(Gdiplus.Status.Ok, LockBits(bitmap, null, 1, 0x26200A, data));
		int width = *(int*)data, height = *((int*)data + 1), stride = *((int*)data + 2);
		uint[] pixels = new uint[width * height];
		for (int i = 0; i < pixels.Length; i++)
			pixels[i] = *(uint*)(*((int*)data + 4) + i / width * stride + i % width * 4);
		Assert.Equal(Gdiplus.Status.Ok, UnlockBits(bitmap, data));
		return pixels;
	}

	[Fact]
	public void Logging_ShutsDownAndHandsLayoutOn()
	{
		// Init from another auto_ptr takes ownership: a is left 0, and Release hands back the
		// first pointer and empties b.
		ShutdownLog4cplus();
		std.auto_ptr* a = (std.auto_ptr*)@new(4);
		std.auto_ptr* b = (std.auto_ptr*)@new(4);
		AutoPtr_Init(a, (log4cplus.Layout*)0x1234);
		AutoPtr_Init(b, a);
		Assert.Equal(0, *(int*)a);
		Assert.Equal(0x1234, (int)AutoPtr_Release(b));
		Assert.Equal(0, *(int*)b);
	}

	[Fact]
	public void Wrappers_DrawOnBitmapGraphics()
	{
		Gdiplus.Bitmap* bitmap = NewBitmap(8, 4);
		Gdiplus.Graphics* g = NewGraphics(bitmap);
		Assert.Equal(Gdiplus.Status.Ok, SetSmoothingMode(g, 0));
		Assert.Equal(Gdiplus.Status.Ok, SetInterpolationMode(g, 0));
		Assert.Equal(Gdiplus.Status.Ok, SetCompositingQuality(g, 0));
		Assert.Equal(Gdiplus.Status.Ok, SetCompositingMode(g, 0));
		Assert.Equal(Gdiplus.Status.Ok, SetTextRenderingHint(g, 0));
		// Unit 2 is pixels and the scale is 1, so the coordinates below are pixel positions.
		Assert.Equal(Gdiplus.Status.Ok, SetPageUnit(g, (Gdiplus.Unit)2));
		Assert.Equal(Gdiplus.Status.Ok, SetPageScale(g, 1f));
		Gdiplus.Brush* brush = (Gdiplus.Brush*)@new((uint)sizeof(Gdiplus.Brush));
		// The brush takes its native handle in its second int and the pen in its first, as the
		// wrappers expect.
		GdipCreateSolidFill(0xFF112233u, (int*)brush + 1);
		Gdiplus.Pen* pen = (Gdiplus.Pen*)@new((uint)sizeof(Gdiplus.Pen));
		GdipCreatePen1(0xFF00FF00u, 1f, 0, (int*)pen);
		// Translating by 1 moves the 2x4 fill to columns 1 and 2. After the reset, the line at y
		// 0.5 from 4.5 to 7.5 covers columns 4 to 7 of row 0.
		Assert.Equal(Gdiplus.Status.Ok, Graphics_TranslateTransform(g, 1f, 0f, 0));
		Assert.Equal(Gdiplus.Status.Ok, FillRectangle(g, brush, 0, 0, 2, 4));
		Assert.Equal(Gdiplus.Status.Ok, Graphics_ResetTransform(g));
		Assert.Equal(Gdiplus.Status.Ok, DrawLine(g, pen, 4.5f, 0.5f, 7.5f, 0.5f));
		Gdiplus.Bitmap* tile = NewBitmap(2, 2);
		FillRectangle(NewGraphics(tile), brush, 0, 0, 2, 2);
		// The 2x2 tile is drawn at (4,2) with a size and at (6,2) without one, so together they
		// cover columns 4 to 7 of rows 2 and 3.
		Assert.Equal(Gdiplus.Status.Ok, DrawImage(g, (Gdiplus.Image*)tile, 4, 2, 2, 2));
		Assert.Equal(Gdiplus.Status.Ok, Graphics_DrawImage(g, (Gdiplus.Image*)tile, 6, 2));
		DestroyGraphics(g);
		uint[] px = Pixels(bitmap);
		// px[..8] is row 0 and px[16..24] is row 2 of the 8x4 bitmap. Column 0 and column 3 stay 0
		// in both rows.
		Assert.Equal(new uint[] { 0, 0xFF112233, 0xFF112233, 0, 0xFF00FF00, 0xFF00FF00, 0xFF00FF00, 0xFF00FF00 }, px[..8]);
		Assert.Equal(new uint[] { 0, 0xFF112233, 0xFF112233, 0, 0xFF112233, 0xFF112233, 0xFF112233, 0xFF112233 }, px[16..24]);
	}

	[Fact]
	public void Wrappers_KeepFailureInStatus()
	{
		Gdiplus.Bitmap* bitmap = NewBitmap(2, 2);
		Gdiplus.Graphics* g = NewGraphics(bitmap);
		// A null image fails. The next call succeeds but leaves the 2 in the slot, so the slot
		// keeps the last failure rather than the last result.
		Assert.Equal(Gdiplus.Status.InvalidParameter, DrawImage(g, null, 0, 0, 1, 1));
		Assert.Equal(2, *((int*)g + 1));
		Assert.Equal(Gdiplus.Status.Ok, SetPageScale(g, 1f));
		Assert.Equal(2, *((int*)g + 1));
		// After Graphics_Destroy, calls on the same object return InvalidParameter.
		Graphics_Destroy(g, 0);
		Assert.Equal(Gdiplus.Status.InvalidParameter, SetSmoothingMode(g, 0));
		// A bitmap with no native image fails LockBits and keeps 2 in its third int.
		Gdiplus.Bitmap* bad = (Gdiplus.Bitmap*)@new((uint)sizeof(Gdiplus.Bitmap));
		Gdiplus.BitmapData* data = (Gdiplus.BitmapData*)@new((uint)sizeof(Gdiplus.BitmapData));
		Assert.Equal(Gdiplus.Status.InvalidParameter, LockBits(bad, null, 1, 0x26200A, data));
		Assert.Equal(2, *((int*)bad + 2));
		Gdiplus.ImageAttributes* attributes = ImageAttributes_Init((Gdiplus.ImageAttributes*)@new(8));
		Assert.NotEqual(0, *(int*)attributes);
		Assert.Equal(0, *((int*)attributes + 1));
		float* matrix = (float*)@new(100);
		// Ones at indices 0, 6, 12, 18 and 24 give a 5x5 identity colour matrix.
		for (int i = 0; i < 25; i += 6)
			matrix[i] = 1f;
		Assert.Equal(Gdiplus.Status.Ok, ImageAttributes_SetColorMatrix(attributes, (Gdiplus.ColorMatrix*)matrix, 0, 0));
		ImageAttributes_Destroy(attributes);
		Assert.Equal(Gdiplus.Status.InvalidParameter, ImageAttributes_SetColorMatrix(attributes, (Gdiplus.ColorMatrix*)matrix, 0, 0));
		Assert.Equal(2, *((int*)attributes + 1));
		// Copying from an unset StringFormat leaves the copy with handle 0 and status 2.
		Gdiplus.StringFormat* format = StringFormat_InitCopy((Gdiplus.StringFormat*)@new(8), (Gdiplus.StringFormat*)@new(8));
		Assert.Equal(0, *(int*)format);
		Assert.Equal(2, *((int*)format + 1));
	}

	/// <summary>
	/// Adds the points with the program's own type bytes through AddPolygon and checks the
	/// wrapper's status slot. It then reads back the points and GDI+ type bytes that the native
	/// path holds.
	/// </summary>
	static (int[] points, byte[] types) PathOf(tagPOINT* pts, byte[] types, int status = 0)
	{
		int h;
		GdipCreatePath(0, &h);
		Gdiplus.GraphicsPath* path = (Gdiplus.GraphicsPath*)@new((uint)sizeof(Gdiplus.GraphicsPath));
		GraphicsPath_SetNativePath(path, (Gdiplus.GpPath*)h);
		byte* t = (byte*)@new((uint)types.Length);
		for (int i = 0; i < types.Length; i++)
			t[i] = types[i];
		AddPolygon(path, pts, t, types.Length);
		Assert.Equal(status, *((int*)path + 1));
		int count;
		GdipGetPointCount(h, &count);
		int[] points = new int[count * 2];
		byte[] kinds = new byte[count];
		int* p = (int*)@new((uint)(count * 8 + 8));
		byte* k = (byte*)@new((uint)count + 1);
		GdipGetPathPointsI(h, (Gdiplus.Point*)p, count);
		GdipGetPathTypes(h, k, count);
		for (int i = 0; i < count; i++)
		{
			points[2 * i] = p[2 * i];
			points[2 * i + 1] = p[2 * i + 1];
			kinds[i] = k[i];
		}
		return (points, kinds);
	}

	static tagPOINT* Points(params int[] xy)
	{
		int* p = (int*)@new((uint)(xy.Length * 4));
		for (int i = 0; i < xy.Length; i++)
			p[i] = xy[i];
		return (tagPOINT*)p;
	}

	[Fact]
	public void AddPolygon_MakesFigures()
	{
		var (points, types) = PathOf(Points(0, 0, 10, 0, 12, 2, 14, 4, 16, 6, 0, 6, 20, 20, 30, 20), new byte[] { 6, 2, 4, 4, 4, 3, 6, 2 });
		Assert.Equal(new[] { 0, 0, 10, 0, 12, 2, 14, 4, 16, 6, 0, 6, 20, 20, 30, 20, 20, 20 }, points);
		Assert.Equal(new byte[] { 0, 1, 3, 3, 3, 0x81, 0, 1, 1 }, types);
	}

	[Fact]
	public void AddPolygon_ClosesOnBezierAndMove()
	{
		// A move closes the figure before it: the Bezier ending at 3,3 becomes 0x83 and the line
		// to 5,5 becomes 0x81. The final open figure is closed by repeating 6,6.
		var (points, types) = PathOf(Points(0, 0, 1, 1, 2, 2, 3, 3, 9, 9, 5, 5, 6, 6, 7, 7), new byte[] { 6, 5, 0, 0, 6, 2, 6, 2 });
		Assert.Equal(new[] { 0, 0, 1, 1, 2, 2, 3, 3, 9, 9, 5, 5, 6, 6, 7, 7, 6, 6 }, points);
		Assert.Equal(new byte[] { 0, 3, 3, 0x83, 0, 0x81, 0, 1, 1 }, types);
		Gdiplus.GraphicsPath* bad = (Gdiplus.GraphicsPath*)@new(8);
		// The int 0x0206 gives type bytes 6 and 2 in little-endian order. A path object with no
		// native path fails with status 2.
		AddPolygon(bad, Points(0, 0, 1, 1), (byte*)Points(0x0206), 2);
		Assert.Equal(2, *((int*)bad + 1));
	}

	[Fact]
	public void OutlineTextAndColours()
	{
		TextDesigner.OutlineText* text = (TextDesigner.OutlineText*)@new((uint)sizeof(TextDesigner.OutlineText));
		Gdiplus.Bitmap* bitmap = (Gdiplus.Bitmap*)@new(12);
		SetBitmap(text, bitmap);
		SetUseCG(text, true);
		Assert.Equal((int)bitmap, *((int*)text + 7));
		Assert.Equal(1, *((byte*)text + 32));
		// Alpha 0 keeps the first colour and 255 takes the second. At 128, each 200 and 100
		// channel pair comes out 0x95 (149), with alpha forced to 0xFF.
		Assert.Equal(0x00C8C8C8u, GetPixelPmw(text, 0x00C8C8C8u, 0x10646464u, 0));
		Assert.Equal(0x10646464u, GetPixelPmw(text, 0x00C8C8C8u, 0x10646464u, 255));
		Assert.Equal(0xFF959595u, GetPixelPmw(text, 0x00C8C8C8u, 0x10646464u, 128));
		// ARGB puts alpha in the top byte, then red, green and blue.
		Assert.Equal(0x01020304u, ARGB(1, 2, 3, 4));
		Gdiplus.Color* c = InitColor((Gdiplus.Color*)@new(4), 0x80, 0x11, 0x22, 0x33);
		Assert.Equal(0x80112233u, *(uint*)c);
		Assert.Equal(0x80112233u, (uint)(GetA(c) << 24 | GetR(c) << 16 | GetG(c) << 8 | GetB(c)));
		Assert.Equal(0x80112233u, (uint)(GetAlpha(c) << 24 | GetRed(c) << 16 | GetGreen(c) << 8 | GetBlue(c)));
		// The three-argument InitColor fills alpha with 0xFF.
		Assert.Equal(0xFF445566u, *(uint*)InitColor(c, 0x44, 0x55, 0x66));
	}
}
