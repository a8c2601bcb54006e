// Stand-in for Windows (user32, gdi32, kernel32, advapi32, shell32): handle tables with the state the called messages and functions read and write.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal struct HBRUSH__ { }
internal struct HDC__ { }
internal struct HDROP__ { }
internal struct HFONT__ { }
internal struct HICON__ { }
internal struct HINSTANCE__ { }
internal struct HKEY__ { }
internal struct HWND__ { }
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct _SECURITY_ATTRIBUTES { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct _RTL_CRITICAL_SECTION { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct tagBITMAP { }
[StructLayout(LayoutKind.Sequential, Size = 48)] internal struct tagCREATESTRUCTW { }
[StructLayout(LayoutKind.Sequential, Size = 48)] internal struct tagDRAWITEMSTRUCT { }
[StructLayout(LayoutKind.Sequential, Size = 92)] internal struct tagLOGFONTW { }
[StructLayout(LayoutKind.Sequential, Size = 40)] internal struct tagMINMAXINFO { }
[StructLayout(LayoutKind.Sequential, Size = 28)] internal struct tagMSG { }
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct tagNMHDR { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct tagPOINT { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct tagRECT { }
[StructLayout(LayoutKind.Sequential, Size = 28)] internal struct tagSCROLLINFO { }
[StructLayout(LayoutKind.Sequential, Size = 60)] internal struct tagTEXTMETRICW { }

/// <summary>A window: what the called messages and functions read and write.</summary>
internal sealed unsafe class WindowRecord
{
	internal int Handle, Parent, Id;
	internal string Text = "";
	internal bool Enabled = true, Visible, Iconic;
	internal int X, Y, Width, Height;
	// The window procedure: DefWindowProcW until MFC attaches an object (AfxWndProc).
	internal delegate*<int, uint, uint, nint, nint> Proc = &Module1.DefWindowProcW;
}

internal partial class Module1
{
}
