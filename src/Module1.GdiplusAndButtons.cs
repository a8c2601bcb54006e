/*
 * Wraps GDI+ flat-API calls, Win32 calls and MFC-style helpers so they run on objects reached only
 * through raw pointers and fixed int offsets. The GDI+ wrappers read a native handle from a fixed
 * slot of the wrapper object, call the flat function, and on failure write the status into the
 * next slot before returning it. AddPolygon replays a point array with per-point type bytes into a
 * GDI+ path through those wrappers. The window helpers share the window handle kept in the ninth
 * int of each window object. The bitmap button, the edit control with a button and the hyperlink
 * keep their state in further int slots of their objects.
 */
using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// Replays cCount points and their type bytes into the path. Type 6 opens a figure at the
	/// current point. Type 2 adds a line from the previous point. Type 4 adds a Bezier whose last
	/// three points are this point and the next two. Types 3 and 5 act like 2 and 4 and then close
	/// an open figure, and any other value only advances. Because previous starts null, the first
	/// entry is expected to be a 6. A failure doesn't stop the walk; it is stored in the path's
	/// second int.
	/// </summary>
	internal unsafe static void AddPolygon(Gdiplus.GraphicsPath* pPath, tagPOINT* lppt, byte* lpbTypes, int cCount)
	{
		tagPOINT* figureStart = null;
		tagPOINT* previous = null;
		int index = 0;
		if (0 < cCount)
		{
			tagPOINT* current = lppt;
			// lastControl starts two points (16 bytes) past current, and every later step moves
			// both pointers by the same amount. It therefore always addresses the point two after
			// current, which is the end point of a Bezier.
			tagPOINT* lastControl = (tagPOINT*)((byte*)lppt + 16);
			Gdiplus.Status status;
			do
			{
				// Subtracting 2 maps type values 2 to 6 onto cases 0 to 4. Any other value matches
				// no case and reaches the shared advance below.
				switch (lpbTypes[index] - 2)
				{
				case 0:
					AddPathLine(pPath, *(int*)previous, *((int*)previous + 1), *(int*)current, *((int*)current + 1));
					previous = current;
					break;
				case 1:
					AddPathLine(pPath, *(int*)previous, *((int*)previous + 1), *(int*)current, *((int*)current + 1));
					previous = current;
					if (figureStart != null)
					{
						status = GdipClosePathFigure(*(int*)pPath);
						if (status != Gdiplus.Status.Ok)
						{
							*((int*)pPath + 1) = (int)status;
						}
						// After a close, previous returns to the figure start, so a following line
						// or Bezier begins there rather than at the last point.
						previous = figureStart;
					}
					figureStart = null;
					break;
				case 2:
					// The start is previous and the first control point is current. The second
					// control point is the point after current (ints 2 and 3). The end point's x
					// comes from lastControl and its y from int 5 past current, and both belong to
					// the point two after current.
					AddPathBezier(pPath, *(int*)previous, *((int*)previous + 1), *(int*)current, *((int*)current + 1), *((int*)current + 2), *((int*)current + 3), *(int*)lastControl, *((int*)current + 5));
					// A Bezier consumes three points: two skipped here and one by the shared
					// advance at the bottom of the loop. Afterwards previous names the end point,
					// which the next segment starts from.
					index += 2;
					lastControl = (tagPOINT*)((byte*)lastControl + 16);
					current = (tagPOINT*)((byte*)current + 16);
					previous = current;
					break;
				case 3:
					AddPathBezier(pPath, *(int*)previous, *((int*)previous + 1), *(int*)current, *((int*)current + 1), *((int*)current + 2), *((int*)current + 3), *(int*)lastControl, *((int*)current + 5));
					index += 2;
					lastControl = (tagPOINT*)((byte*)lastControl + 16);
					current = (tagPOINT*)((byte*)current + 16);
					previous = current;
					if (figureStart != null)
					{
						status = GdipClosePathFigure(*(int*)pPath);
						if (status != Gdiplus.Status.Ok)
						{
							*((int*)pPath + 1) = (int)status;
						}
						previous = figureStart;
					}
					figureStart = null;
					break;
				case 4:
					// The index > 0 test keeps a 6 in the first entry from closing anything. A
					// later 6 closes the figure the previous one opened.
					if (figureStart != null && index > 0)
					{
						status = GdipClosePathFigure(*(int*)pPath);
						if (status != Gdiplus.Status.Ok)
						{
							*((int*)pPath + 1) = (int)status;
						}
					}
					figureStart = current;
					previous = current;
					break;
				}
				index++;
				lastControl = (tagPOINT*)((byte*)lastControl + 8);
				current = (tagPOINT*)((byte*)current + 8);
			}
			while (index < cCount);
			// A figure still open at the end is finished with an explicit line back to its start,
			// not with a close. Example: types 6,4,4,4 with points A,B,C,D. The 6 sets the start
			// to A, the 4 at index 1 adds the Bezier A,B,C,D, and index reaches 4, which ends the
			// loop. A is still open, so the line D to A is added. The index > 1 test skips a lone
			// move-to.
			if (figureStart != null && index > 1)
			{
				int startY = *((int*)figureStart + 1);
				int startX = *(int*)figureStart;
				int lastY = *((int*)previous + 1);
				int lastX = *(int*)previous;
				status = GdipAddPathLineI(*(int*)pPath, lastX, lastY, startX, startY);
				if (status != Gdiplus.Status.Ok)
				{
					*((int*)pPath + 1) = (int)status;
				}
			}
		}
	}

	/// <summary>
	/// Zeroes the eight floats of the struct (four x,y pairs) and returns the same pointer, so the
	/// call can be used inside an expression.
	/// </summary>
	internal unsafe static TextDesigner.stBezier* InitBezier(TextDesigner.stBezier* _this)
	{
		*((float*)_this + 1) = 0f;
		*(float*)_this = 0f;
		*((float*)_this + 3) = 0f;
		*((float*)_this + 2) = 0f;
		*((float*)_this + 5) = 0f;
		*((float*)_this + 4) = 0f;
		*((float*)_this + 7) = 0f;
		*((float*)_this + 6) = 0f;
		return _this;
	}

	internal unsafe static TextDesigner.stStart* InitStart(TextDesigner.stStart* _this)
	{
		*((float*)_this + 1) = 0f;
		*(float*)_this = 0f;
		return _this;
	}

	/// <summary>
	/// Most wrappers below that take a Graphics or GraphicsPath follow this pattern: the first int
	/// is the native handle and the second is the last status. The status is written only on
	/// failure, so a later success leaves an earlier error in place.
	/// </summary>
	internal unsafe static Gdiplus.Status DrawBezier(Gdiplus.Graphics* _this, Gdiplus.Pen* pen, float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4)
	{
		Gdiplus.Status result;
		Gdiplus.Status status = GdipDrawBezier(*(int*)_this, *(int*)pen, x1, y1, x2, y2, x3, y3, x4, y4);
		if (status != Gdiplus.Status.Ok)
		{
			*((int*)_this + 1) = (int)status;
			result = status;
		}
		else
		{
			result = Gdiplus.Status.Ok;
		}
		return result;
	}

	/// <summary>
	/// Takes x from the first float and y from the second float of each PointF, then makes the same
	/// flat call as the overload above.
	/// </summary>
	internal unsafe static Gdiplus.Status DrawBezier(Gdiplus.Graphics* _this, Gdiplus.Pen* pen, Gdiplus.PointF* pt1, Gdiplus.PointF* pt2, Gdiplus.PointF* pt3, Gdiplus.PointF* pt4)
	{
		Gdiplus.Status result;
		float* p1 = (float*)pt1;
		float y1 = p1[1];
		float* p2 = (float*)pt2;
		float y2 = p2[1];
		float* p3 = (float*)pt3;
		float y3 = p3[1];
		float* p4 = (float*)pt4;
		float y4 = p4[1];
		Gdiplus.Status status = GdipDrawBezier(*(int*)_this, *(int*)pen, *p1, y1, *p2, y2, *p3, y3, *p4, y4);
		if (status != Gdiplus.Status.Ok)
		{
			*((int*)_this + 1) = (int)status;
			result = status;
		}
		else
		{
			result = Gdiplus.Status.Ok;
		}
		return result;
	}

	internal unsafe static Gdiplus.Status DrawLine(Gdiplus.Graphics* _this, Gdiplus.Pen* pen, float x1, float y1, float x2, float y2)
	{
		Gdiplus.Status result;
		Gdiplus.Status status = GdipDrawLine(*(int*)_this, *(int*)pen, x1, y1, x2, y2);
		if (status != Gdiplus.Status.Ok)
		{
			*((int*)_this + 1) = (int)status;
			result = status;
		}
		else
		{
			result = Gdiplus.Status.Ok;
		}
		return result;
	}

	internal unsafe static Gdiplus.Status DrawLine(Gdiplus.Graphics* _this, Gdiplus.Pen* pen, Gdiplus.PointF* pt1, Gdiplus.PointF* pt2)
	{
		Gdiplus.Status result;
		float* p1 = (float*)pt1;
		float y1 = p1[1];
		float* p2 = (float*)pt2;
		float y2 = p2[1];
		Gdiplus.Status status = GdipDrawLine(*(int*)_this, *(int*)pen, *p1, y1, *p2, y2);
		if (status != Gdiplus.Status.Ok)
		{
			*((int*)_this + 1) = (int)status;
			result = status;
		}
		else
		{
			result = Gdiplus.Status.Ok;
		}
		return result;
	}

	internal unsafe static Gdiplus.PointF* InitPointF(Gdiplus.PointF* _this)
	{
		*((float*)_this + 1) = 0f;
		*(float*)_this = 0f;
		return _this;
	}

	/// <summary>
	/// The second and third ints of the PathData hold the point and type buffers, and each nonzero
	/// one is released through operator_delete. The first int, the count, is left untouched.
	/// </summary>
	internal unsafe static void __SafeFree(Gdiplus.PathData* data)
	{
		uint points = (uint)(*((int*)data + 1));
		if (points != 0)
		{
			operator_delete(points);
		}
		uint types = (uint)(*((int*)data + 2));
		if (types != 0)
		{
			operator_delete(types);
		}
	}

	/// <summary>
	/// Zeroes the count and both buffer pointers, so __SafeFree on freshly initialised data
	/// releases nothing.
	/// </summary>
	internal unsafe static Gdiplus.PathData* InitPathData(Gdiplus.PathData* _this)
	{
		*(int*)_this = 0;
		*((int*)_this + 1) = 0;
		*((int*)_this + 2) = 0;
		return _this;
	}

	internal unsafe static Gdiplus.Status AddPathBezier(Gdiplus.GraphicsPath* _this, int x1, int y1, int x2, int y2, int x3, int y3, int x4, int y4)
	{
		Gdiplus.Status result;
		Gdiplus.Status status = GdipAddPathBezierI(*(int*)_this, x1, y1, x2, y2, x3, y3, x4, y4);
		if (status != Gdiplus.Status.Ok)
		{
			*((int*)_this + 1) = (int)status;
			result = status;
		}
		else
		{
			result = Gdiplus.Status.Ok;
		}
		return result;
	}

	internal unsafe static Gdiplus.Status AddPathLine(Gdiplus.GraphicsPath* _this, int x1, int y1, int x2, int y2)
	{
		Gdiplus.Status result;
		Gdiplus.Status status = GdipAddPathLineI(*(int*)_this, x1, y1, x2, y2);
		if (status != Gdiplus.Status.Ok)
		{
			*((int*)_this + 1) = (int)status;
			result = status;
		}
		else
		{
			result = Gdiplus.Status.Ok;
		}
		return result;
	}

	internal unsafe static Gdiplus.Status CloseFigure(Gdiplus.GraphicsPath* _this)
	{
		Gdiplus.Status result;
		Gdiplus.Status status = GdipClosePathFigure(*(int*)_this);
		if (status != Gdiplus.Status.Ok)
		{
			*((int*)_this + 1) = (int)status;
			result = status;
		}
		else
		{
			result = Gdiplus.Status.Ok;
		}
		return result;
	}

	internal unsafe static void ReleaseHDC(Gdiplus.Graphics* _this, HDC__* hdc)
	{
		// Returns nothing, so a failure shows only through the status stored in the second int.
		Gdiplus.Status status = GdipReleaseDC(*(int*)_this, hdc);
		if (status != Gdiplus.Status.Ok)
		{
			*((int*)_this + 1) = (int)status;
		}
	}

	/// <summary>
	/// Allocation goes through GdipAlloc, so these blocks come from the GDI+ allocator.
	/// </summary>
	internal unsafe static void* operator_new(uint in_size)
	{
		return GdipAlloc(in_size);
	}

	internal unsafe static void SetOutline(TextDesigner.OutlineText* _this, Gdiplus.Color clrText, Gdiplus.Color clrOutline, int nThickness)
	{
	}

	internal unsafe static void SetOutline(TextDesigner.OutlineText* _this, Gdiplus.Brush* pbrushText, Gdiplus.Color clrOutline, int nThickness)
	{
	}

	internal unsafe static void SetOutlineShadow(TextDesigner.OutlineText* _this, Gdiplus.Color clrText, Gdiplus.Color clrOutline, int nThickness)
	{
	}

	internal unsafe static void SetOutlineShadow(TextDesigner.OutlineText* _this, Gdiplus.Brush* pbrushText, Gdiplus.Color clrOutline, int nThickness)
	{
	}

	internal unsafe static void SetOutlineDouble(TextDesigner.OutlineText* _this, Gdiplus.Color clrText, Gdiplus.Color clrOutline1, Gdiplus.Color clrOutline2, int nThickness1, int nThickness2)
	{
	}

	internal unsafe static void SetOutlineDouble(TextDesigner.OutlineText* _this, Gdiplus.Brush* pbrushText, Gdiplus.Color clrOutline1, Gdiplus.Color clrOutline2, int nThickness1, int nThickness2)
	{
	}

	internal unsafe static void SetGlow(TextDesigner.OutlineText* _this, Gdiplus.Color color, int nThickness, Gdiplus.Point* ptOffset)
	{
	}

	internal unsafe static void SetShadow(TextDesigner.OutlineText* _this, Gdiplus.Color color, int nThickness, Gdiplus.Point* ptOffset)
	{
	}

	/// <summary>
	/// Keeps only the bitmap pointer, stored as an int at byte 28 of the outline object.
	/// </summary>
	internal unsafe static void SetBitmap(TextDesigner.OutlineText* _this, Gdiplus.Bitmap* pBitmap)
	{
		*((int*)_this + 7) = (int)pBitmap;
	}

	/// <summary>
	/// The flag occupies a single byte at offset 32, which matches the one-byte U1 marshalling of
	/// bEnable.
	/// </summary>
	internal unsafe static void SetUseCG(TextDesigner.OutlineText* _this, [MarshalAs(UnmanagedType.U1)] bool bEnable)
	{
		*((bool*)((byte*)_this + 32)) = bEnable;
	}

	/// <summary>
	/// Blends each of the low three bytes as (dest*(255-a)+source*a)&gt;&gt;8. Alpha is forced to
	/// 255 because the red byte is ORed with 0xFFFFFF00 before the two shifts. Example with a=128,
	/// dest red 0 and source red 200: (0*127+200*128)&gt;&gt;8 = 100.
	/// </summary>
	internal unsafe static uint GetPixelPmw(TextDesigner.OutlineText* _this, uint dest, uint source, byte nAlpha)
	{
		if (0 == nAlpha)
		{
			return dest;
		}
		// The shift divides by 256, so a blend at full alpha would come out slightly dark: 255 at
		// nAlpha 255 gives (255*255)>>8 = 254. The nAlpha 0 case likewise returns dest with its
		// own alpha instead of forcing it to 255.
		if (255 == nAlpha)
		{
			return source;
		}
		byte inverseAlpha = (byte)(~nAlpha & 0xFF);
		return (((((byte)(((byte)(dest >> 16) * inverseAlpha + (byte)(source >> 16) * nAlpha) >> 8) | 0xFFFFFF00u) << 8) | (byte)(((byte)(dest >> 8) * inverseAlpha + (byte)(source >> 8) * nAlpha) >> 8)) << 8) | (byte)(((byte)dest * inverseAlpha + (byte)source * nAlpha) >> 8);
	}

	/// <summary>
	/// A null image passes a null native image to GDI+. Otherwise the native pointer comes from the
	/// second int of the Image.
	/// </summary>
	internal unsafe static Gdiplus.Status DrawImage(Gdiplus.Graphics* _this, Gdiplus.Image* image, int x, int y, int width, int height)
	{
		Gdiplus.GpImage* nativeImage;
		if (image != null)
		{
			nativeImage = (Gdiplus.GpImage*)(*((int*)image + 1));
		}
		else
		{
			nativeImage = null;
		}
		Gdiplus.Status result;
		Gdiplus.Status status = GdipDrawImageRectI(*(int*)_this, nativeImage, x, y, width, height);
		if (status != Gdiplus.Status.Ok)
		{
			*((int*)_this + 1) = (int)status;
			result = status;
		}
		else
		{
			result = Gdiplus.Status.Ok;
		}
		return result;
	}

	/// <summary>
	/// Bitmap objects differ from Graphics: the native handle is in the second int and the status
	/// in the third. LockBits below uses the same slots, and an unlock is expected to get the
	/// BitmapData that LockBits filled.
	/// </summary>
	internal unsafe static Gdiplus.Status UnlockBits(Gdiplus.Bitmap* _this, Gdiplus.BitmapData* lockedBitmapData)
	{
		Gdiplus.Status result;
		Gdiplus.Status status = GdipBitmapUnlockBits(*((int*)_this + 1), lockedBitmapData);
		if (status != Gdiplus.Status.Ok)
		{
			*((int*)_this + 2) = (int)status;
			result = status;
		}
		else
		{
			result = Gdiplus.Status.Ok;
		}
		return result;
	}

	/// <summary>
	/// Color holds one packed ARGB int: blue in the low byte, then green, then red, with alpha on
	/// top. GetR and GetA read bytes 2 and 3 directly, which gives the same values only on
	/// little-endian memory.
	/// </summary>
	internal unsafe static byte GetBlue(Gdiplus.Color* _this)
	{
		return (byte)(*(int*)_this & 0xFF);
	}

	internal unsafe static byte GetB(Gdiplus.Color* _this)
	{
		return (byte)(*(int*)_this & 0xFF);
	}

	internal unsafe static byte GetGreen(Gdiplus.Color* _this)
	{
		return (byte)(*(int*)_this >> 8);
	}

	internal unsafe static byte GetG(Gdiplus.Color* _this)
	{
		return (byte)(*(int*)_this >> 8);
	}

	internal unsafe static byte GetR(Gdiplus.Color* _this)
	{
		return *((byte*)_this + 2);
	}

	internal unsafe static byte GetRed(Gdiplus.Color* _this)
	{
		return *((byte*)_this + 2);
	}

	internal unsafe static Gdiplus.Status LockBits(Gdiplus.Bitmap* _this, Gdiplus.Rect* rect, uint flags, int format, Gdiplus.BitmapData* lockedBitmapData)
	{
		Gdiplus.Status result;
		Gdiplus.Status status = GdipBitmapLockBits(*((int*)_this + 1), rect, flags, format, lockedBitmapData);
		if (status != Gdiplus.Status.Ok)
		{
			*((int*)_this + 2) = (int)status;
			result = status;
		}
		else
		{
			result = Gdiplus.Status.Ok;
		}
		return result;
	}

	internal unsafe static Gdiplus.Status SetPageScale(Gdiplus.Graphics* _this, float scale)
	{
		Gdiplus.Status result;
		Gdiplus.Status status = GdipSetPageScale(*(int*)_this, scale);
		if (status != Gdiplus.Status.Ok)
		{
			*((int*)_this + 1) = (int)status;
			result = status;
		}
		else
		{
			result = Gdiplus.Status.Ok;
		}
		return result;
	}

	internal unsafe static Gdiplus.Status SetPageUnit(Gdiplus.Graphics* _this, Gdiplus.Unit unit)
	{
		Gdiplus.Status result;
		Gdiplus.Status status = GdipSetPageUnit(*(int*)_this, unit);
		if (status != Gdiplus.Status.Ok)
		{
			*((int*)_this + 1) = (int)status;
			result = status;
		}
		else
		{
			result = Gdiplus.Status.Ok;
		}
		return result;
	}

	internal unsafe static Gdiplus.Status SetTextRenderingHint(Gdiplus.Graphics* _this, Gdiplus.TextRenderingHint newMode)
	{
		Gdiplus.Status result;
		Gdiplus.Status status = GdipSetTextRenderingHint(*(int*)_this, newMode);
		if (status != Gdiplus.Status.Ok)
		{
			*((int*)_this + 1) = (int)status;
			result = status;
		}
		else
		{
			result = Gdiplus.Status.Ok;
		}
		return result;
	}

	internal unsafe static Gdiplus.Status SetSmoothingMode(Gdiplus.Graphics* _this, Gdiplus.SmoothingMode smoothingMode)
	{
		Gdiplus.Status result;
		Gdiplus.Status status = GdipSetSmoothingMode(*(int*)_this, smoothingMode);
		if (status != Gdiplus.Status.Ok)
		{
			*((int*)_this + 1) = (int)status;
			result = status;
		}
		else
		{
			result = Gdiplus.Status.Ok;
		}
		return result;
	}

	internal unsafe static Gdiplus.Status SetInterpolationMode(Gdiplus.Graphics* _this, Gdiplus.InterpolationMode interpolationMode)
	{
		Gdiplus.Status result;
		Gdiplus.Status status = GdipSetInterpolationMode(*(int*)_this, interpolationMode);
		if (status != Gdiplus.Status.Ok)
		{
			*((int*)_this + 1) = (int)status;
			result = status;
		}
		else
		{
			result = Gdiplus.Status.Ok;
		}
		return result;
	}

	internal unsafe static Gdiplus.Status SetCompositingQuality(Gdiplus.Graphics* _this, Gdiplus.CompositingQuality compositingQuality)
	{
		Gdiplus.Status result;
		Gdiplus.Status status = GdipSetCompositingQuality(*(int*)_this, compositingQuality);
		if (status != Gdiplus.Status.Ok)
		{
			*((int*)_this + 1) = (int)status;
			result = status;
		}
		else
		{
			result = Gdiplus.Status.Ok;
		}
		return result;
	}

	internal unsafe static Gdiplus.Status SetCompositingMode(Gdiplus.Graphics* _this, Gdiplus.CompositingMode compositingMode)
	{
		Gdiplus.Status result;
		Gdiplus.Status status = GdipSetCompositingMode(*(int*)_this, compositingMode);
		if (status != Gdiplus.Status.Ok)
		{
			*((int*)_this + 1) = (int)status;
			result = status;
		}
		else
		{
			result = Gdiplus.Status.Ok;
		}
		return result;
	}

	/// <summary>
	/// The brush's native handle comes from its second int, whereas the pens above pass their first
	/// int.
	/// </summary>
	internal unsafe static Gdiplus.Status FillRectangle(Gdiplus.Graphics* _this, Gdiplus.Brush* brush, int x, int y, int width, int height)
	{
		Gdiplus.Status result;
		Gdiplus.Status status = GdipFillRectangleI(*(int*)_this, *((int*)brush + 1), x, y, width, height);
		if (status != Gdiplus.Status.Ok)
		{
			*((int*)_this + 1) = (int)status;
			result = status;
		}
		else
		{
			result = Gdiplus.Status.Ok;
		}
		return result;
	}

	/// <summary>
	/// The result of the delete is neither checked nor recorded.
	/// </summary>
	internal unsafe static void DestroyGraphics(Gdiplus.Graphics* _this)
	{
		GdipDeleteGraphics(*(int*)_this);
	}

	internal unsafe static void InitGraphics(Gdiplus.Graphics* _this, Gdiplus.GpGraphics* graphics)
	{
		*(int*)_this = (int)graphics;
	}

	/// <summary>
	/// Uses the third int of the Image as its status slot, the same slot the Bitmap wrappers use.
	/// </summary>
	internal unsafe static Gdiplus.Status SetStatus(Gdiplus.Image* _this, Gdiplus.Status status)
	{
		if (status != Gdiplus.Status.Ok)
		{
			*((int*)_this + 2) = (int)status;
			return status;
		}
		return Gdiplus.Status.Ok;
	}

	internal unsafe static void InitImage(Gdiplus.Image* _this, Gdiplus.GpImage* nativeImage)
	{
		*((int*)_this + 1) = (int)nativeImage;
	}

	internal unsafe static Gdiplus.Point* InitPoint(Gdiplus.Point* _this, int x, int y)
	{
		*(int*)_this = x;
		*((int*)_this + 1) = y;
		return _this;
	}

	internal unsafe static byte GetA(Gdiplus.Color* _this)
	{
		return *((byte*)_this + 3);
	}

	internal unsafe static byte GetAlpha(Gdiplus.Color* _this)
	{
		return *((byte*)_this + 3);
	}

	/// <summary>
	/// Packs the four bytes as ARGB. Example: a=0x80, r=0x12, g=0x34, b=0x56 gives 0x80123456.
	/// </summary>
	internal unsafe static Gdiplus.Color* InitColor(Gdiplus.Color* _this, byte a, byte r, byte g, byte b)
	{
		*(int*)_this = ((a << 8 | r) << 8 | g) << 8 | b;
		return _this;
	}

	/// <summary>
	/// a is cast to uint before the shifts, so an alpha of 0x80 or more gives a positive value
	/// rather than a sign-extended one.
	/// </summary>
	internal static uint ARGB(byte a, byte r, byte g, byte b)
	{
		return (((uint)a << 8 | r) << 8 | g) << 8 | b;
	}

	/// <summary>
	/// ORing r with -256 sets every bit above red, and after the two shifts the top byte is 0xFF.
	/// Example: r=0x12, g=0x34, b=0x56 gives 0xFF123456.
	/// </summary>
	internal unsafe static Gdiplus.Color* InitColor(Gdiplus.Color* _this, byte r, byte g, byte b)
	{
		*(int*)_this = ((r | -256) << 8 | g) << 8 | b;
		return _this;
	}

	internal unsafe static Gdiplus.Point* InitPoint(Gdiplus.Point* _this)
	{
		*((int*)_this + 1) = 0;
		*(int*)_this = 0;
		return _this;
	}

	/// <summary>
	/// The title is held in the CString at byte 12 of the dialog object.
	/// </summary>
	internal unsafe static void SetTitle(CFolderDlg* _this, ATL.CStringT* Title)
	{
		CString_Assign((ATL.CStringT*)((byte*)_this + 12), Title);
	}

	/// <summary>
	/// A null object yields a null handle without reading memory. Otherwise the handle comes from
	/// int 8 (byte 32), the slot the window helpers below read as well.
	/// </summary>
	internal unsafe static HWND__* GetSafeHwnd(CWnd* _this)
	{
		int result;
		if (_this == null)
		{
			result = 0;
		}
		else
		{
			result = *((int*)_this + 8);
		}
		return (HWND__*)result;
	}

	internal unsafe static uint GetCurrentDirectory(uint nBufferLength, char* lpBuffer)
	{
		return GetCurrentDirectoryW(nBufferLength, lpBuffer);
	}

	internal unsafe static AFX_MSGMAP* GetMessageMap(CBmpButton* _this)
	{
		return BmpButton_GetThisMessageMap();
	}

	/// <summary>
	/// All four IDs must be nonzero. If any is zero, the call changes nothing and the existing
	/// bitmaps stay. The slots at bytes 116, 124, 132 and 140 hold the normal, hot, focus and
	/// disabled bitmaps in that order.
	/// </summary>
	internal unsafe static void SetBitmap(CBmpButton* _this, uint iNormalID, uint iHotID, uint iFocusID, uint iDisableID)
	{
		if (iNormalID > 0 && iHotID > 0 && iFocusID > 0 && iDisableID > 0)
		{
			// Each slot is an 8-byte object whose handle sits in its second int. A slot holding a
			// handle goes through GdiObject_DeleteObject before LoadBitmap attaches a new one.
			if (*((int*)_this + 30) != 0)
			{
				GdiObject_DeleteObject((CGdiObject*)((byte*)_this + 116));
			}
			if (*((int*)_this + 32) != 0)
			{
				GdiObject_DeleteObject((CGdiObject*)((byte*)_this + 124));
			}
			if (*((int*)_this + 34) != 0)
			{
				GdiObject_DeleteObject((CGdiObject*)((byte*)_this + 132));
			}
			if (*((int*)_this + 36) != 0)
			{
				GdiObject_DeleteObject((CGdiObject*)((byte*)_this + 140));
			}
			LoadBitmap((CBitmap*)((byte*)_this + 116), iNormalID);
			LoadBitmap((CBitmap*)((byte*)_this + 124), iHotID);
			LoadBitmap((CBitmap*)((byte*)_this + 132), iFocusID);
			LoadBitmap((CBitmap*)((byte*)_this + 140), iDisableID);
		}
	}

	/// <summary>
	/// Stores the left, top, right and bottom widths in ints 42 to 45.
	/// </summary>
	internal unsafe static void SetFocusWidth(CBmpButton* _this, int nLeftWidth, int nTopWidth, int nRightWidth, int nBottomWidth)
	{
		*((int*)_this + 42) = nLeftWidth;
		*((int*)_this + 43) = nTopWidth;
		*((int*)_this + 44) = nRightWidth;
		*((int*)_this + 45) = nBottomWidth;
	}

	/// <summary>
	/// Int 37 holds the visual state: 2 after a button-down, 1 after a button-up and 0 after the
	/// mouse leaves. Each handler invalidates only when the state changes, and without a background
	/// erase. The two button handlers then let default processing run.
	/// </summary>
	internal unsafe static void OnLButtonDown(CBmpButton* _this, uint nFlags, CPoint point)
	{
		if (2 != *((int*)_this + 37))
		{
			*((int*)_this + 37) = 2;
			InvalidateRect(*((int*)_this + 8), null, 0);
		}
		Wnd_Default((CWnd*)_this);
	}

	internal unsafe static void OnLButtonUp(CBmpButton* _this, uint nFlags, CPoint point)
	{
		if (1 != *((int*)_this + 37))
		{
			*((int*)_this + 37) = 1;
			InvalidateRect(*((int*)_this + 8), null, 0);
		}
		Wnd_Default((CWnd*)_this);
	}

	/// <summary>
	/// Returns 0 and skips Wnd_Default, unlike the button handlers.
	/// </summary>
	internal unsafe static int OnMouseLeave(CBmpButton* _this, uint wParam, int lParam)
	{
		if (0 != *((int*)_this + 37))
		{
			*((int*)_this + 37) = 0;
			InvalidateRect(*((int*)_this + 8), null, 0);
		}
		return 0;
	}

	/// <summary>
	/// Returning 1 reports the background as already erased, so no background is painted before the
	/// redraws requested above.
	/// </summary>
	internal unsafe static int OnEraseBkgnd(CBmpButton* _this, CDC* pDC)
	{
		return 1;
	}

	/// <summary>
	/// Example: a rect with left, top, right, bottom of 10, 20, 110, 70 gives a width of 100 and a
	/// height of 50. A flipped rect gives a negative result.
	/// </summary>
	internal unsafe static int Width(CRect* _this)
	{
		return *((int*)_this + 2) - *(int*)_this;
	}

	internal unsafe static int Height(CRect* _this)
	{
		return *((int*)_this + 3) - *((int*)_this + 1);
	}

	/// <summary>
	/// The GDI handle is the second int of the object. GetBitmap and GetObject do the same thing.
	/// </summary>
	internal unsafe static int GetBitmap(CGdiObject* _this, int nCount, void* lpObject)
	{
		return GetObjectW(*((int*)_this + 1), nCount, lpObject);
	}

	internal unsafe static int GetObject(CGdiObject* _this, int nCount, void* lpObject)
	{
		return GetObjectW(*((int*)_this + 1), nCount, lpObject);
	}

	internal unsafe static CRect* InitRect(CRect* _this, int l, int t, int r, int b)
	{
		*(int*)_this = l;
		*((int*)_this + 1) = t;
		*((int*)_this + 2) = r;
		*((int*)_this + 3) = b;
		return _this;
	}

	internal unsafe static void OnLButtonUp(CWnd* _this, uint nFlags, CPoint point)
	{
		Wnd_Default(_this);
	}

	internal unsafe static void OnLButtonDown(CWnd* _this, uint nFlags, CPoint point)
	{
		Wnd_Default(_this);
	}

	internal unsafe static int CreateFont(CFont* _this, int nHeight, int nWidth, int nEscapement, int nOrientation, int nWeight, byte bItalic, byte bUnderline, byte cStrikeOut, byte nCharSet, byte nOutPrecision, byte nClipPrecision, byte nQuality, byte nPitchAndFamily, char* lpszFacename)
	{
		// The new font handle is passed to GdiObject_Attach, and its result is returned.
		return GdiObject_Attach((CGdiObject*)_this, (void*)CreateFontW(nHeight, nWidth, nEscapement, nOrientation, nWeight, bItalic, bUnderline, cStrikeOut, nCharSet, nOutPrecision, nClipPrecision, nQuality, nPitchAndFamily, lpszFacename));
	}

	/// <summary>
	/// The resource ID is cut to 16 bits, so 0x10065 loads resource 0x65. That same value is used
	/// for the module lookup and for LoadBitmapW.
	/// </summary>
	internal unsafe static int LoadBitmap(CBitmap* _this, uint nIDResource)
	{
		ushort nResourceID = (ushort)nIDResource;
		return GdiObject_Attach((CGdiObject*)_this, (void*)LoadBitmapW(AfxFindResourceHandle(nResourceID, 2), nResourceID));
	}

	internal unsafe static CSize* InitSize(CSize* _this, int initCX, int initCY)
	{
		*(int*)_this = initCX;
		*((int*)_this + 1) = initCY;
		return _this;
	}

	internal unsafe static CRuntimeClass* EditWithButton_GetRuntimeClass()
	{
		return EditWithButton_GetClassRecord();
	}

	internal unsafe static AFX_MSGMAP* GetMessageMap(CEditWithButton* _this)
	{
		return EditWithButton_GetThisMessageMap();
	}

	internal unsafe static void DoDataExchange(CEditWithButton* _this)
	{
		EditWithButton_CalcButtonRect(_this);
	}

	internal unsafe static int PreTranslateMessage(CEditWithButton* _this, tagMSG* pMsg)
	{
		return Wnd_PreTranslateMessage((CWnd*)_this, pMsg);
	}

	/// <summary>
	/// Int 46 holds the message sent to the owner when the button is clicked. Int 45 holds the flag
	/// that lets a click count even when the text is empty.
	/// </summary>
	internal unsafe static void SetButtonClickedMessageId(CEditWithButton* _this, uint iButtonClickedMessageId)
	{
		*((int*)_this + 46) = (int)iButtonClickedMessageId;
	}

	internal unsafe static void SetButtonExistsAlways(CEditWithButton* _this, int bButtonExistsAlways)
	{
		*((int*)_this + 45) = bButtonExistsAlways;
	}

	internal unsafe static void OnChar(CEditWithButton* _this, uint nChar, uint nRepCnt, uint nFlags)
	{
		// Invalidates the whole window with an erase before default processing handles the
		// character.
		InvalidateRect(*((int*)_this + 8), null, 1);
		Wnd_Default((CWnd*)_this);
	}

	internal unsafe static void OnLButtonUp(CEditWithButton* _this, uint nFlags, CPoint point)
	{
		CWnd* theParentWnd;
		uint hWndOwner;
		tagPOINT pt = *(tagPOINT*)&point;
		// The click point is tested against the rect stored at int 41 (byte 164).
		if (PtInRect((tagRECT*)((int*)_this + 41), pt) != 0)
		{
			// The message also needs Wnd_GetWindowTextLength to be positive, unless SetButtonExistsAlways stored a
			// nonzero flag.
			if (Wnd_GetWindowTextLength((CWnd*)_this) > 0 || *((int*)_this + 45) != 0)
			{
				// A nonzero owner handle in int 21 takes precedence over the parent, matching
				// GetOwner below. SendMessageW waits for the target, so it handles the message
				// before the default button-up runs.
				hWndOwner = (uint)(*((int*)_this + 21));
				if (hWndOwner != 0)
				{
					theParentWnd = Wnd_FromHandle(hWndOwner);
				}
				else
				{
					theParentWnd = Wnd_FromHandle(GetParent(*((int*)_this + 8)));
				}
				if (theParentWnd != null)
				{
					SendMessageW(*((int*)theParentWnd + 8), (uint)(*((int*)_this + 46)), 0u, 0);
				}
			}
		}
		Wnd_Default((CWnd*)_this);
	}

	internal unsafe static int OnCreate(CEditWithButton* _this, tagCREATESTRUCTW* lpCreateStruct)
	{
		// A -1 from the base handler aborts creation before EditWithButton_CalcButtonRect runs.
		if (Wnd_Default((CWnd*)_this) == -1)
		{
			return -1;
		}
		EditWithButton_CalcButtonRect(_this);
		return 0;
	}

	internal unsafe static void OnSize(CEditWithButton* _this, uint nType, int cx, int cy)
	{
		Wnd_Default((CWnd*)_this);
		// EditWithButton_CalcButtonRect runs after the base handler, so it sees the new size.
		EditWithButton_CalcButtonRect(_this);
	}

	internal unsafe static void OnSize(CWnd* _this, uint nType, int cx, int cy)
	{
		Wnd_Default(_this);
	}

	internal unsafe static int OnCreate(CWnd* _this, tagCREATESTRUCTW* lpCreateStruct)
	{
		return Wnd_Default(_this);
	}

	internal unsafe static int OnMouseActivate(CWnd* _this, CWnd* pWnd, uint nHitTest, uint message)
	{
		return Wnd_Default(_this);
	}

	/// <summary>
	/// The application object pointer is read from the second int of the module state.
	/// </summary>
	internal unsafe static CWinApp* AfxGetApp()
	{
		return (CWinApp*)(*((int*)AfxGetModuleState() + 1));
	}

	/// <summary>
	/// _this is not used. With a null instance, only cursors built into the system can be loaded by
	/// name.
	/// </summary>
	internal unsafe static HICON__* LoadCursor(CWinApp* _this, char* lpszCursorName)
	{
		return LoadCursorW(null, lpszCursorName);
	}

	internal unsafe static void ScreenToClient(CWnd* _this, tagPOINT* lpPoint)
	{
		ScreenToClient(*((int*)_this + 8), lpPoint);
	}

	internal unsafe static CPoint* InitPoint(CPoint* _this)
	{
		*(int*)_this = 0;
		*((int*)_this + 1) = 0;
		return _this;
	}

	internal unsafe static CWnd* GetParent(CWnd* _this)
	{
		return Wnd_FromHandle(GetParent(*((int*)_this + 8)));
	}

	internal unsafe static CWnd* GetOwner(CWnd* _this)
	{
		uint hWndOwner = (uint)(*((int*)_this + 21));
		CWnd* result;
		if (hWndOwner != 0)
		{
			result = Wnd_FromHandle(hWndOwner);
		}
		else
		{
			result = Wnd_FromHandle(GetParent(*((int*)_this + 8)));
		}
		return result;
	}

	internal unsafe static int PtInRect(CRect* lpRect, tagPOINT point)
	{
		return PtInRect((tagRECT*)lpRect, point);
	}

	internal unsafe static void OnKeyDown(CWnd* _this, uint nChar, uint nRepCnt, uint nFlags)
	{
		Wnd_Default(_this);
	}

	internal unsafe static void InvalidateRect(CWnd* _this, tagRECT* lpRect, int bErase)
	{
		InvalidateRect(*((int*)_this + 8), lpRect, bErase);
	}

	internal unsafe static void GetRect(CEdit* _this, tagRECT* lpRect)
	{
		SendMessageW(*((int*)_this + 8), 178u, 0u, lpRect);
	}

	internal unsafe static int RectEquals(CRect* _this, tagRECT* rect)
	{
		return EqualRect((tagRECT*)_this, rect);
	}

	internal unsafe static void OnKeyUp(CWnd* _this, uint nChar, uint nRepCnt, uint nFlags)
	{
		Wnd_Default(_this);
	}

	internal unsafe static void SetRect(CRect* _this, int x1, int y1, int x2, int y2)
	{
		SetRect((tagRECT*)_this, x1, y1, x2, y2);
	}

	internal unsafe static uint GetMenuState(CMenu* _this, uint nID, uint nFlags)
	{
		return GetMenuState(*((int*)_this + 1), nID, nFlags);
	}

	internal unsafe static void CopyRect(CRect* lpRect, tagRECT* lpSrcRect)
	{
		CopyRect((tagRECT*)lpRect, lpSrcRect);
	}

	internal unsafe static int ReleaseDC(CWnd* _this, CDC* pDC)
	{
		return ReleaseDC(*((int*)_this + 8), *((int*)pDC + 1));
	}

	internal unsafe static int GetTextMetrics(HDC__* hdc, tagTEXTMETRICW* lptm)
	{
		return GetTextMetricsW(hdc, lptm);
	}

	/// <summary>
	/// In a CDC the second int is the output DC and the third is the attribute DC. GetTextMetrics
	/// reads the third, while GetOutputTextMetrics, ReleaseDC and StretchBlt use the second.
	/// </summary>
	internal unsafe static int GetTextMetrics(CDC* _this, tagTEXTMETRICW* lpMetrics)
	{
		return GetTextMetricsW(*((int*)_this + 2), lpMetrics);
	}

	internal unsafe static int GetOutputTextMetrics(CDC* _this, tagTEXTMETRICW* lpMetrics)
	{
		return GetTextMetricsW(*((int*)_this + 1), lpMetrics);
	}

	internal unsafe static CDC* GetDC(CWnd* _this)
	{
		return DC_FromHandle(GetDC(*((int*)_this + 8)));
	}

	internal unsafe static int StretchBlt(CDC* _this, int x, int y, int nWidth, int nHeight, CDC* pSrcDC, int xSrc, int ySrc, int nSrcWidth, int nSrcHeight, uint dwRop)
	{
		HDC__* SrcDC;
		// A null source object becomes a null HDC rather than a read through null.
		if (pSrcDC == null)
		{
			SrcDC = null;
		}
		else
		{
			SrcDC = (HDC__*)(*((int*)pSrcDC + 1));
		}
		return StretchBlt(*((int*)_this + 1), x, y, nWidth, nHeight, SrcDC, xSrc, ySrc, nSrcWidth, nSrcHeight, dwRop);
	}

	internal unsafe static int CreatePen(CPen* _this, int nPenStyle, int nWidth, uint crColor)
	{
		return GdiObject_Attach((CGdiObject*)_this, (void*)CreatePen(nPenStyle, nWidth, crColor));
	}

	internal unsafe static void AssignRect(CRect* lpRectClient, tagRECT* srcRect)
	{
		CopyRect((tagRECT*)lpRectClient, srcRect);
	}

	internal unsafe static int CreateFontIndirect(CFont* _this, tagLOGFONTW* lpLogFont)
	{
		return GdiObject_Attach((CGdiObject*)_this, (void*)CreateFontIndirectW(lpLogFont));
	}

	/// <summary>
	/// The timer ID is in int 78. It is killed while the window handle is still valid, before the
	/// window is destroyed.
	/// </summary>
	internal unsafe static int DestroyWindow(CHyperLink* _this)
	{
		KillTimer(*((int*)_this + 8), (uint)(*((int*)_this + 78)));
		return Wnd_DestroyWindow((CWnd*)_this);
	}

	internal unsafe static int PreTranslateMessage(CHyperLink* _this, tagMSG* pMsg)
	{
		// Every message is first sent with code 1031 to the window whose handle is at int 50. That
		// call's result is ignored, and the base translation decides the return value.
		SendMessageW(*((int*)_this + 50), 1031u, 0u, pMsg);
		return Wnd_PreTranslateMessage((CWnd*)_this, pMsg);
	}

	internal unsafe static AFX_MSGMAP* GetMessageMap(CHyperLink* _this)
	{
		return HyperLink_GetThisMessageMap();
	}

	/// <summary>
	/// Int 32 is cleared before the attempt and int 33 receives the outcome. The URL comes from the
	/// string at int 36.
	/// </summary>
	internal unsafe static void Navigate(CHyperLink* _this)
	{
		*((int*)_this + 32) = 0;
		int succeeded;
		int hinst = HyperLink_GotoURL(_this, CString_GetString((ATL.CSimpleStringT*)((int*)_this + 36)), 5);
		// Results above 32 count as success. Anything 32 or below is passed to HyperLink_ReportError as it is, after
		// an exclamation beep (48).
		if (hinst > 32)
		{
			succeeded = 1;
		}
		else
		{
			succeeded = 0;
		}
		*((int*)_this + 33) = succeeded;
		if (succeeded == 0)
		{
			MessageBeep(48u);
			HyperLink_ReportError(_this, hinst);
		}
		else
		{
			// The link is marked visited only after a successful open.
			HyperLink_SetVisited(_this, 1);
		}
	}
}
