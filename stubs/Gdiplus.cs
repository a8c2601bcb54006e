// Stand-in for GDI+: handed on to Debian's libgdiplus (package libgdiplus), int handles mapped to its pointers.
using System.Runtime.InteropServices;

namespace Gdiplus
{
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
}
