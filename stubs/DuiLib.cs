// Stand-in for DuiLib: the window handle, centring, the modal loop and the DPI.
using System.Runtime.InteropServices;

namespace DuiLib
{
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct CWindowWnd { }
	[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct CPaintManagerUI { }
}

internal partial class Module1
{
}
