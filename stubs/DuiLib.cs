// Stand-in for DuiLib: the window handle, centring, the modal loop and the DPI.
using System.Runtime.InteropServices;

namespace DuiLib
{
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct CWindowWnd { }
	[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct CPaintManagerUI { }
}

internal partial class Module1
{
	// CWindowWnd: +4 the window handle. CPaintManagerUI: +20 the DPI.
	internal static unsafe HWND__* WindowWnd_Create(DuiLib.CWindowWnd* self, HWND__* hwndParent, char* pstrName)
	{
		// UI_WNDSTYLE_DIALOG, hidden until shown modal.
		int hWnd = CreateWindowExW(0u, null, pstrName, 0x06C80000u, 0, 0, 0, 0, (int)hwndParent, 0, null, null);
		*(int*)((nint)self + 4) = hWnd;
		return (HWND__*)hWnd;
	}

	internal static unsafe int WindowWnd_OperatorHWND(DuiLib.CWindowWnd* self)
	{
		return *(int*)((nint)self + 4);
	}

	internal static unsafe int WindowWnd_GetHWND(DuiLib.CWindowWnd* self)
	{
		return *(int*)((nint)self + 4);
	}

	internal static unsafe void WindowWnd_CenterWindow(DuiLib.CWindowWnd* self)
	{
		WindowRecord wnd = FindWindowRecord(WindowWnd_OperatorHWND(self));
		WindowRecord parent = FindWindowRecord(wnd.Parent);
		// With no parent, a fixed 1920 by 1080 area here; DuiLib uses the monitor's work area.
		int x = 0, y = 0, cx = 1920, cy = 1080;
		if (parent != null)
		{
			x = parent.X;
			y = parent.Y;
			cx = parent.Width;
			cy = parent.Height;
		}
		wnd.X = x + (cx - wnd.Width) / 2;
		wnd.Y = y + (cy - wnd.Height) / 2;
	}

	internal static unsafe uint WindowWnd_ShowModal(DuiLib.CWindowWnd* self)
	{
		FindWindowRecord(WindowWnd_OperatorHWND(self)).Visible = true;
		return (uint)RunModalLoop(Wnd_FromHandle((uint)WindowWnd_OperatorHWND(self)), 0u);
	}

	internal static int DPI_GetMainMonitorDPI()
	{
		// Fixed at 96 here; DuiLib reads the main monitor's DPI.
		return 96;
	}

	internal static unsafe void PaintManagerUI_SetDPI(DuiLib.CPaintManagerUI* self, int iDPI)
	{
		*(int*)((nint)self + 20) = iDPI;
	}
}
