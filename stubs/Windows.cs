// Stand-in for Windows (user32, gdi32, kernel32, advapi32, shell32): handle tables with the state the called messages and functions read and write.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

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
	internal uint Style;
	internal int Font, SmallIcon, BigIcon, Check, ScrollPos;
	internal bool UpdatePending, ErasePending;
	internal List<string> Items = new List<string>();
	internal List<uint> ItemData = new List<uint>();
	internal int CurSel = -1;
	internal int Pos, RangeMin, RangeMax = 100, TicFreq = 1, SpinLow, SpinHigh;
	internal List<uint> Tools = new List<uint>();
	internal bool ToolActive;
	internal int RelayedMessage, RelayedCount;
	internal List<string> Tabs = new List<string>();
	internal int TabSel = -1;
	internal Dictionary<uint, (uint Elapse, long Due)> Timers = new Dictionary<uint, (uint Elapse, long Due)>();
}

internal partial class Module1
{
	sealed class KernelThread
	{
		internal Thread Thread;
		internal volatile bool Ended;
	}

	sealed class MenuItem
	{
		internal uint Flags, Id;
		internal string Text;
		internal int Sub;
	}

	// Kind: 'B' bitmap, 'F' font, 'P' pen, 'R' brush, 'D' window DC, 'M' memory DC.
	sealed class GdiObject
	{
		internal char Kind;
		internal int Width, Height;
		internal byte[] LogFont;
		internal Dictionary<char, int> Selected = new Dictionary<char, int>();
	}

	// The tables sit in a class of their own, so they are ready whichever of Module1's static initialisers runs first.
	static class Win
	{
		internal static readonly object Lock = new object();
		internal static readonly Dictionary<int, WindowRecord> Windows = new Dictionary<int, WindowRecord>();
		internal static readonly List<(int hWnd, uint Msg, uint wParam, int lParam)> Posted = new List<(int hWnd, uint Msg, uint wParam, int lParam)>();
		internal static readonly Dictionary<int, object> Kernel = new Dictionary<int, object>();
		internal static readonly List<KernelThread> Threads = new List<KernelThread>();
		internal static readonly Dictionary<int, GdiObject> Gdi = new Dictionary<int, GdiObject>();
		internal static readonly Dictionary<int, List<MenuItem>> Menus = new Dictionary<int, List<MenuItem>>();
		internal static readonly Dictionary<int, int> SystemMenus = new Dictionary<int, int>();
		internal static readonly Dictionary<long, int> Placeholders = new Dictionary<long, int>();
		// HKEY_CLASSES_ROOT 0x80000000 .. HKEY_USERS 0x80000003
		internal static readonly Dictionary<int, Dictionary<string, (uint Type, byte[] Data)>> Registry = Enumerable.Range(0, 4).ToDictionary(i => unchecked((int)0x80000000) + i, i => new Dictionary<string, (uint Type, byte[] Data)>(StringComparer.OrdinalIgnoreCase));
	}

	static int s_lastHandle;
	static uint s_capture, s_cursor;
	static (int X, int Y) s_cursorPos;
	internal static uint LastBeep;

	static int NewHandle()
	{
		return Interlocked.Increment(ref s_lastHandle);
	}

	internal static WindowRecord FindWindowRecord(int hWnd)
	{
		lock (Win.Lock)
		{
			return Win.Windows.GetValueOrDefault(hWnd);
		}
	}

	/// <summary>
	/// The class name and lpParam are ignored, and no WM_NCCREATE, WM_CREATE or WM_SIZE is sent. In
	/// Windows, creating a window runs its class's window procedure.
	/// </summary>
	internal static unsafe int CreateWindowExW(uint dwExStyle, char* lpClassName, char* lpWindowName, uint dwStyle, int X, int Y, int nWidth, int nHeight, int hWndParent, int hMenu, void* hInstance, void* lpParam)
	{
		// WS_VISIBLE 0x10000000, WS_DISABLED 0x08000000
		WindowRecord rec = new WindowRecord { Handle = NewHandle(), Parent = hWndParent, Id = hMenu, Text = new string(lpWindowName), Style = dwStyle, Visible = (dwStyle & 0x10000000u) != 0, Enabled = (dwStyle & 0x08000000u) == 0, X = X, Y = Y, Width = nWidth, Height = nHeight };
		lock (Win.Lock)
		{
			Win.Windows[rec.Handle] = rec;
		}
		return rec.Handle;
	}

	internal static unsafe int DestroyWindow(int hWnd)
	{
		WindowRecord rec = FindWindowRecord(hWnd);
		if (rec == null)
		{
			return 0;
		}
		rec.Proc(hWnd, 2u, 0u, 0);
		List<int> children;
		lock (Win.Lock)
		{
			children = Win.Windows.Values.Where(w => w.Parent == hWnd).Select(w => w.Handle).ToList();
		}
		foreach (int child in children)
		{
			DestroyWindow(child);
		}
		rec.Proc(hWnd, 130u, 0u, 0);
		lock (Win.Lock)
		{
			rec.Timers.Clear();
			Win.Windows.Remove(hWnd);
		}
		if (s_capture == (uint)hWnd)
		{
			s_capture = 0;
		}
		return 1;
	}

	internal static nint DefWindowProcW(int hWnd, uint Msg, uint wParam, nint lParam)
	{
		switch (Msg)
		{
		case 16u:
			DestroyWindow(hWnd);
			break;
		case 20u:
			return 1;
		// Only minimize, restore and close are acted on. Other system commands, such as maximize
		// or move, do nothing here, unlike DefWindowProc in Windows.
		case 274u:
			WindowRecord rec = FindWindowRecord(hWnd);
			switch (wParam & 0xFFF0u)
			{
			case 0xF020u:
				rec.Iconic = true;
				break;
			case 0xF120u:
				rec.Iconic = false;
				break;
			case 0xF060u:
				SendMessageW(hWnd, 16u, 0u, 0);
				break;
			}
			break;
		}
		return 0;
	}

	/// <summary>
	/// These messages are answered for every window, whatever its class, before its window
	/// procedure sees them. In Windows each control class answers its own, and a WM_USER-range
	/// number means different things in different classes.
	/// </summary>
	internal static unsafe int SendMessageW(int hWnd, uint Msg, uint wParam, nint lParam)
	{
		WindowRecord rec = FindWindowRecord(hWnd);
		if (rec == null)
		{
			return 0;
		}
		int old;
		switch (Msg)
		{
		case 48u:
			rec.Font = (int)wParam;
			return 0;
		case 49u:
			return rec.Font;
		case 128u:
			// WM_SETICON: wParam 1 the big icon, 0 the small one; answers the one set before.
			old = (wParam != 0) ? rec.BigIcon : rec.SmallIcon;
			if (wParam != 0)
			{
				rec.BigIcon = (int)lParam;
			}
			else
			{
				rec.SmallIcon = (int)lParam;
			}
			return old;
		case 178u:
			// EM_GETRECT: the formatting rectangle is the client rectangle.
			GetClientRect((HWND__*)hWnd, (tagRECT*)lParam);
			return 0;
		case 240u:
			return rec.Check;
		case 241u:
			rec.Check = (int)wParam;
			return 0;
		case 323u:
			// This always appends, even for a sorted combo box, which Windows keeps in order.
			rec.Items.Add(new string((char*)lParam));
			rec.ItemData.Add(0u);
			return rec.Items.Count - 1;
		case 324u:
			if (wParam >= (uint)rec.Items.Count)
			{
				return -1;
			}
			rec.Items.RemoveAt((int)wParam);
			rec.ItemData.RemoveAt((int)wParam);
			if (rec.CurSel == (int)wParam)
			{
				rec.CurSel = -1;
			}
			else if (rec.CurSel > (int)wParam)
			{
				rec.CurSel--;
			}
			return rec.Items.Count;
		case 326u:
			return rec.Items.Count;
		case 327u:
			return rec.CurSel;
		case 331u:
			rec.Items.Clear();
			rec.ItemData.Clear();
			rec.CurSel = -1;
			return 0;
		case 334u:
			// An index out of range (or -1) clears the selection and answers CB_ERR (-1).
			rec.CurSel = (wParam < (uint)rec.Items.Count) ? (int)wParam : -1;
			return rec.CurSel;
		case 337u:
			if (wParam >= (uint)rec.Items.Count)
			{
				return -1;
			}
			rec.ItemData[(int)wParam] = (uint)lParam;
			return 0;
		case 1024u:
			return rec.Pos;
		case 1025u:
			rec.ToolActive = wParam != 0;
			return 0;
		case 1029u:
			rec.Pos = Math.Clamp((int)lParam, rec.RangeMin, rec.RangeMax);
			return 0;
		case 1031u:
			// TTM_RELAYEVENT: lParam is the MSG, its message at +4.
			rec.RelayedMessage = *(int*)(lParam + 4);
			rec.RelayedCount++;
			return 0;
		case 1037u:
			return rec.Tools.Count;
		case 1044u:
			rec.TicFreq = (int)wParam;
			return 0;
		case 1074u:
			// TTM_ADDTOOLW: the TOOLINFOW's uId at +12.
			rec.Tools.Add(*(uint*)(lParam + 12));
			return 1;
		case 1135u:
			rec.SpinLow = (int)wParam;
			rec.SpinHigh = (int)lParam;
			return 0;
		case 4871u:
			return rec.Tabs.Count;
		case 4875u:
			return rec.TabSel;
		case 4912u:
			rec.TabSel = (int)wParam;
			return 0;
		case 4926u:
			// TCM_INSERTITEMW: the TCITEMW's text pointer at +12; the first tab inserted is selected.
			old = Math.Min((int)wParam, rec.Tabs.Count);
			rec.Tabs.Insert(old, new string((char*)(*(int*)(lParam + 12))));
			if (rec.Tabs.Count == 1)
			{
				rec.TabSel = 0;
			}
			return old;
		}
		return (int)rec.Proc(hWnd, Msg, wParam, lParam);
	}

	internal static unsafe int SendMessageW(int hWnd, uint Msg, void* wParam, int lParam)
	{
		return SendMessageW(hWnd, Msg, (uint)wParam, lParam);
	}

	internal static unsafe int SendMessageW(int hWnd, uint Msg, uint wParam, char* lParam)
	{
		return SendMessageW(hWnd, Msg, wParam, (nint)lParam);
	}

	internal static unsafe int SendMessageW(int hWnd, uint Msg, uint wParam, tagRECT* lParam)
	{
		return SendMessageW(hWnd, Msg, wParam, (nint)lParam);
	}

	internal static unsafe int SendMessageW(int hWnd, uint Msg, uint wParam, tagMSG* lParam)
	{
		return SendMessageW(hWnd, Msg, wParam, (nint)lParam);
	}

	internal static unsafe int SendMessageW(HWND__* hWnd, uint Msg, uint wParam, int lParam)
	{
		return SendMessageW((int)hWnd, Msg, wParam, lParam);
	}

	internal static int PostMessageW(int hWnd, uint Msg, uint wParam, int lParam)
	{
		lock (Win.Lock)
		{
			// A null hWnd fails here. Windows posts such a message to the calling thread.
			if (!Win.Windows.ContainsKey(hWnd))
			{
				return 0;
			}
			Win.Posted.Add((hWnd, Msg, wParam, lParam));
		}
		return 1;
	}

	static bool PeekMatches(int target, uint msg, int hWnd, uint min, uint max)
	{
		return (hWnd == 0 || target == hWnd) && ((min == 0 && max == 0) || (msg >= min && msg <= max));
	}

	internal static unsafe int PeekMessageW(tagMSG* lpMsg, int hWnd, uint wMsgFilterMin, uint wMsgFilterMax, uint wRemoveMsg)
	{
		// One queue serves every thread, unlike the per-thread queues of Windows. WM_PAINT never
		// comes, even after InvalidateRect.
		long now = Environment.TickCount64;
		(int hWnd, uint Msg, uint wParam, int lParam) found = default;
		lock (Win.Lock)
		{
			for (int i = 0; i < Win.Posted.Count && found.hWnd == 0; i++)
			{
				if (!Win.Windows.ContainsKey(Win.Posted[i].hWnd))
				{
					Win.Posted.RemoveAt(i--);
				}
				else if (PeekMatches(Win.Posted[i].hWnd, Win.Posted[i].Msg, hWnd, wMsgFilterMin, wMsgFilterMax))
				{
					found = Win.Posted[i];
					// PM_REMOVE 1
					if ((wRemoveMsg & 1u) != 0)
					{
						Win.Posted.RemoveAt(i);
					}
				}
			}
			if (found.hWnd == 0)
			{
				// No message posted: a due timer comes as WM_TIMER (275).
				foreach (WindowRecord rec in Win.Windows.Values)
				{
					uint id = rec.Timers.FirstOrDefault(t => t.Value.Due <= now).Key;
					if (rec.Timers.TryGetValue(id, out var timer) && timer.Due <= now && PeekMatches(rec.Handle, 275u, hWnd, wMsgFilterMin, wMsgFilterMax))
					{
						found = (rec.Handle, 275u, id, 0);
						if ((wRemoveMsg & 1u) != 0)
						{
							rec.Timers[id] = (timer.Elapse, now + timer.Elapse);
						}
						break;
					}
				}
			}
		}
		// The MSG's pt is left at 0, 0, where Windows stores the cursor position.
		if (found.hWnd == 0)
		{
			return 0;
		}
		*(int*)lpMsg = found.hWnd;
		*(uint*)((nint)lpMsg + 4) = found.Msg;
		*(uint*)((nint)lpMsg + 8) = found.wParam;
		*(int*)((nint)lpMsg + 12) = found.lParam;
		*(int*)((nint)lpMsg + 16) = (int)now;
		*(long*)((nint)lpMsg + 20) = 0;
		return 1;
	}

	internal static unsafe nint DispatchMessageW(tagMSG* lpMsg)
	{
		WindowRecord rec = FindWindowRecord(*(int*)lpMsg);
		if (rec == null)
		{
			return 0;
		}
		// A mouse message (WM_MOUSEMOVE .. WM_MBUTTONDBLCLK) puts the cursor at its client point in the window.
		if (*(uint*)((nint)lpMsg + 4) >= 512u && *(uint*)((nint)lpMsg + 4) <= 521u)
		{
			ScreenOrigin(rec, out int x, out int y);
			s_cursorPos = (x + (short)*(int*)((nint)lpMsg + 12), y + (short)(*(int*)((nint)lpMsg + 12) >> 16));
		}
		return rec.Proc(*(int*)lpMsg, *(uint*)((nint)lpMsg + 4), *(uint*)((nint)lpMsg + 8), *(int*)((nint)lpMsg + 12));
	}

	internal static bool HostPending()
	{
		lock (Win.Lock)
		{
			Win.Threads.RemoveAll(t => t.Ended || !t.Thread.IsAlive);
			return Win.Posted.Count > 0 || Win.Threads.Count > 0 || Win.Windows.Values.Any(w => w.Timers.Count > 0);
		}
	}

	internal static unsafe uint SetTimer(int hWnd, uint nIDEvent, uint uElapse, void* lpTimerFunc)
	{
		// lpTimerFunc is ignored and WM_TIMER carries lParam 0, so no callback ever runs. A null
		// hWnd fails instead of making a thread timer.
		WindowRecord rec = FindWindowRecord(hWnd);
		if (rec == null)
		{
			return 0;
		}
		lock (Win.Lock)
		{
			rec.Timers[nIDEvent] = (uElapse, Environment.TickCount64 + uElapse);
		}
		return 1;
	}

	internal static int KillTimer(int hWnd, uint uIDEvent)
	{
		WindowRecord rec = FindWindowRecord(hWnd);
		if (rec == null)
		{
			return 0;
		}
		lock (Win.Lock)
		{
			return rec.Timers.Remove(uIDEvent) ? 1 : 0;
		}
	}

	internal static unsafe int InvalidateRect(int hWnd, tagRECT* lpRect, int bErase)
	{
		// lpRect is ignored. A null hWnd fails, where Windows invalidates every window.
		WindowRecord rec = FindWindowRecord(hWnd);
		if (rec == null)
		{
			return 0;
		}
		rec.UpdatePending = true;
		if (bErase != 0)
		{
			rec.ErasePending = true;
		}
		return 1;
	}

	internal static unsafe int InvalidateRect(HWND__* hWnd, tagRECT* lpRect, int bErase)
	{
		return InvalidateRect((int)hWnd, lpRect, bErase);
	}

	internal static int IsWindow(int hWnd)
	{
		return (FindWindowRecord(hWnd) != null) ? 1 : 0;
	}

	internal static int IsIconic(int hWnd)
	{
		return (FindWindowRecord(hWnd)?.Iconic == true) ? 1 : 0;
	}

	internal static unsafe int EnableWindow(HWND__* hWnd, int bEnable)
	{
		WindowRecord rec = FindWindowRecord((int)hWnd);
		if (rec == null)
		{
			return 0;
		}
		// Answers whether the window was disabled before.
		int wasDisabled = rec.Enabled ? 0 : 1;
		// No WM_ENABLE is sent, unlike Windows when the state changes.
		rec.Enabled = bEnable != 0;
		return wasDisabled;
	}

	internal static uint GetParent(int hWnd)
	{
		return (uint)(FindWindowRecord(hWnd)?.Parent ?? 0);
	}

	// A child's X, Y are in its parent's client area (no frames here, so client and window origins agree).
	static void ScreenOrigin(WindowRecord rec, out int x, out int y)
	{
		x = 0;
		y = 0;
		for (WindowRecord w = rec; w != null; w = ((w.Style & 0x40000000u) != 0) ? FindWindowRecord(w.Parent) : null)
		{
			x += w.X;
			y += w.Y;
		}
	}

	internal static unsafe int GetWindowRect(int hWnd, tagRECT* lpRect)
	{
		WindowRecord rec = FindWindowRecord(hWnd);
		if (rec == null)
		{
			return 0;
		}
		ScreenOrigin(rec, out int x, out int y);
		return SetRect(lpRect, x, y, x + rec.Width, y + rec.Height);
	}

	internal static unsafe int GetCursorPos(tagPOINT* lpPoint)
	{
		*(int*)lpPoint = s_cursorPos.X;
		*(int*)((nint)lpPoint + 4) = s_cursorPos.Y;
		return 1;
	}

	internal static int SetWindowPos(int hWnd, int hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags)
	{
		// No WM_WINDOWPOSCHANGING, WM_WINDOWPOSCHANGED, WM_MOVE or WM_SIZE is sent. SWP_SHOWWINDOW
		// and SWP_HIDEWINDOW leave Visible as it is.
		WindowRecord rec = FindWindowRecord(hWnd);
		if (rec == null)
		{
			return 0;
		}
		// SWP_NOSIZE 1, SWP_NOMOVE 2; the z order isn't kept.
		if ((uFlags & 1u) == 0)
		{
			rec.Width = cx;
			rec.Height = cy;
		}
		if ((uFlags & 2u) == 0)
		{
			rec.X = X;
			rec.Y = Y;
		}
		return 1;
	}

	internal static unsafe int GetClientRect(HWND__* hWnd, tagRECT* lpRect)
	{
		WindowRecord rec = FindWindowRecord((int)hWnd);
		if (rec == null)
		{
			return 0;
		}
		return SetRect(lpRect, 0, 0, rec.Width, rec.Height);
	}

	internal static unsafe int ScreenToClient(int hWnd, tagPOINT* lpPoint)
	{
		WindowRecord rec = FindWindowRecord(hWnd);
		if (rec == null)
		{
			return 0;
		}
		ScreenOrigin(rec, out int x, out int y);
		*(int*)lpPoint -= x;
		*(int*)((nint)lpPoint + 4) -= y;
		return 1;
	}

	internal static uint SetCapture(int hWnd)
	{
		uint old = s_capture;
		s_capture = (uint)hWnd;
		return old;
	}

	internal static uint GetCapture()
	{
		return s_capture;
	}

	internal static int ReleaseCapture()
	{
		s_capture = 0;
		return 1;
	}

	internal static uint SetCursor(uint hCursor)
	{
		uint old = s_cursor;
		s_cursor = hCursor;
		return old;
	}

	internal static uint GetSysColor(int nIndex)
	{
		// COLOR_WINDOW 5, COLOR_HIGHLIGHT 13, COLOR_HIGHLIGHTTEXT 14, COLOR_BTNFACE 15, COLOR_BTNSHADOW 16, COLOR_BTNHIGHLIGHT 20.
		switch (nIndex)
		{
		case 5:
		case 14:
		case 20:
			return 0xFFFFFFu;
		case 13:
			return 0xD77800u;
		case 15:
			return 0xF0F0F0u;
		case 16:
			return 0xA0A0A0u;
		}
		// Any index not listed gives 0 here. The listed colours are fixed, while Windows answers
		// with the current settings.
		return 0;
	}

	/// <summary>
	/// nBar is ignored, so a window has one position, and it is not clamped to the scroll range as
	/// in Windows.
	/// </summary>
	internal static int SetScrollPos(int hWnd, int nBar, int nPos, int bRedraw)
	{
		WindowRecord rec = FindWindowRecord(hWnd);
		if (rec == null)
		{
			return 0;
		}
		int old = rec.ScrollPos;
		rec.ScrollPos = nPos;
		return old;
	}

	internal static int MessageBeep(uint uType)
	{
		LastBeep = uType;
		return 1;
	}

	internal static unsafe int MessageBoxW(int hWnd, char* lpText, char* lpCaption, uint uType)
	{
		// Nothing is shown or waited for, and the answer is 1 (IDOK) whatever buttons uType asks
		// for.
		Console.WriteLine(new string(lpCaption));
		Console.WriteLine(new string(lpText));
		return 1;
	}

	internal static unsafe int ShellExecuteW(int hwnd, char* lpOperation, char* lpFile, char* lpParameters, char* lpDirectory, int nShowCmd)
	{
		string file = new string(lpFile);
		int colon = file.IndexOf(':');
		// Nothing is launched, and lpOperation is ignored. Any answer above 32 means success. For
		// "mailto:x" the colon is at 6 after letters, so it succeeds; for "C:\x" the colon is at
		// 1, so only an existing path succeeds.
		if (Path.Exists(Path.Combine(new string(lpDirectory), file)) || (colon >= 2 && file.Take(colon).All(char.IsAsciiLetter)))
		{
			return 42;
		}
		return 2;
	}

	internal static unsafe int CopyRect(tagRECT* lprcDst, tagRECT* lprcSrc)
	{
		if (lprcDst == null || lprcSrc == null)
		{
			return 0;
		}
		Buffer.MemoryCopy(lprcSrc, lprcDst, 16, 16);
		return 1;
	}

	internal static unsafe int SetRect(tagRECT* lprc, int xLeft, int yTop, int xRight, int yBottom)
	{
		int* r = (int*)lprc;
		r[0] = xLeft;
		r[1] = yTop;
		r[2] = xRight;
		r[3] = yBottom;
		return 1;
	}

	internal static unsafe int EqualRect(tagRECT* lprc1, tagRECT* lprc2)
	{
		return new ReadOnlySpan<byte>(lprc1, 16).SequenceEqual(new ReadOnlySpan<byte>(lprc2, 16)) ? 1 : 0;
	}

	internal static unsafe int PtInRect(tagRECT* lprc, tagPOINT pt)
	{
		int* r = (int*)lprc;
		int* p = (int*)&pt;
		return (p[0] >= r[0] && p[0] < r[2] && p[1] >= r[1] && p[1] < r[3]) ? 1 : 0;
	}

	internal static unsafe int InflateRect(tagRECT* lprc, int dx, int dy)
	{
		int* r = (int*)lprc;
		r[0] -= dx;
		r[1] -= dy;
		r[2] += dx;
		r[3] += dy;
		return 1;
	}

	static MenuItem FindMenuItem(int hMenu, uint uItem, uint uFlags)
	{
		List<MenuItem> items = Win.Menus.GetValueOrDefault(hMenu);
		if (items == null)
		{
			return null;
		}
		// MF_BYPOSITION 0x400; by command, sub menus are searched too.
		if ((uFlags & 0x400u) != 0)
		{
			return (uItem < (uint)items.Count) ? items[(int)uItem] : null;
		}
		foreach (MenuItem item in items)
		{
			MenuItem found = (item.Sub != 0) ? FindMenuItem(item.Sub, uItem, uFlags) : ((item.Id == uItem) ? item : null);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	static unsafe void SetMenuItem(MenuItem item, uint uFlags, uint uIDNewItem, char* lpNewItem)
	{
		// MF_POPUP 0x10: the id is the sub menu; MF_BITMAP 4, MF_OWNERDRAW 0x100 and MF_SEPARATOR 0x800 carry no text.
		item.Flags = uFlags & ~0x400u;
		item.Id = uIDNewItem;
		item.Sub = ((uFlags & 0x10u) != 0) ? (int)uIDNewItem : 0;
		item.Text = ((uFlags & 0x904u) == 0) ? new string(lpNewItem) : "";
	}

	static uint NewMenu()
	{
		int hMenu = NewHandle();
		Win.Menus[hMenu] = new List<MenuItem>();
		return (uint)hMenu;
	}

	/// <summary>
	/// The resource is ignored, and the result is always a new empty menu. Windows builds the
	/// menu's items from the resource.
	/// </summary>
	internal static unsafe uint LoadMenuW(void* hInstance, ushort lpMenuName)
	{
		return NewMenu();
	}

	internal static unsafe int AppendMenuW(int hMenu, uint uFlags, uint uIDNewItem, char* lpNewItem)
	{
		List<MenuItem> items = Win.Menus.GetValueOrDefault(hMenu);
		if (items == null)
		{
			return 0;
		}
		MenuItem item = new MenuItem();
		SetMenuItem(item, uFlags, uIDNewItem, lpNewItem);
		items.Add(item);
		return 1;
	}

	internal static unsafe int ModifyMenuW(int hMnu, uint uPosition, uint uFlags, uint uIDNewItem, char* lpNewItem)
	{
		MenuItem item = FindMenuItem(hMnu, uPosition, uFlags);
		if (item == null)
		{
			return 0;
		}
		SetMenuItem(item, uFlags, uIDNewItem, lpNewItem);
		return 1;
	}

	internal static uint CheckMenuItem(int hMenu, uint uIDCheckItem, uint uCheck)
	{
		MenuItem item = FindMenuItem(hMenu, uIDCheckItem, uCheck);
		if (item == null)
		{
			return 0xFFFFFFFFu;
		}
		// MF_CHECKED 8; answers the state before.
		uint old = item.Flags & 8u;
		item.Flags = (item.Flags & ~8u) | (uCheck & 8u);
		return old;
	}

	internal static uint GetMenuState(int hMenu, uint uId, uint uFlags)
	{
		MenuItem item = FindMenuItem(hMenu, uId, uFlags);
		if (item == null)
		{
			return 0xFFFFFFFFu;
		}
		// A popup answers its item count in the high byte.
		return (item.Sub != 0) ? ((uint)Win.Menus[item.Sub].Count << 8 | (item.Flags & 0xFFu)) : item.Flags;
	}

	internal static uint GetMenuItemID(int hMenu, int nPos)
	{
		MenuItem item = FindMenuItem(hMenu, (uint)nPos, 0x400u);
		return (item == null || item.Sub != 0) ? 0xFFFFFFFFu : item.Id;
	}

	internal static int GetMenuItemCount(int hMenu)
	{
		return Win.Menus.GetValueOrDefault(hMenu)?.Count ?? -1;
	}

	internal static uint GetSubMenu(int hMenu, int nPos)
	{
		return (uint)(FindMenuItem(hMenu, (uint)nPos, 0x400u)?.Sub ?? 0);
	}

	internal static uint GetSystemMenu(int hWnd, int bRevert)
	{
		if (bRevert != 0)
		{
			Win.SystemMenus.Remove(hWnd);
			return 0;
		}
		if (!Win.SystemMenus.TryGetValue(hWnd, out int hMenu))
		{
			hMenu = (int)NewMenu();
			Win.SystemMenus[hWnd] = hMenu;
		}
		return (uint)hMenu;
	}

	// Missing art: the same blank placeholder handle again for the same kind, instance (null or not) and id.
	static unsafe HICON__* LoadPlaceholder(long kind, void* hInstance, char* id)
	{
		long key = kind << 40 | ((hInstance == null) ? 1L << 32 : 0) | (uint)id;
		lock (Win.Lock)
		{
			if (!Win.Placeholders.TryGetValue(key, out int handle))
			{
				handle = NewHandle();
				Win.Placeholders[key] = handle;
			}
			return (HICON__*)handle;
		}
	}

	internal static unsafe HICON__* LoadCursorW(void* hInstance, char* lpCursorName)
	{
		return LoadPlaceholder(1, hInstance, lpCursorName);
	}

	internal static unsafe HICON__* LoadCursorW(void* hInstance, ushort lpCursorName)
	{
		return LoadPlaceholder(1, hInstance, (char*)lpCursorName);
	}

	internal static unsafe HICON__* LoadIconW(void* hInstance, ushort lpIconName)
	{
		return LoadPlaceholder(2, hInstance, (char*)lpIconName);
	}

	static GdiObject Gdi(nint h)
	{
		return Win.Gdi.GetValueOrDefault((int)h);
	}

	static bool IsDC(nint h)
	{
		char kind = Gdi(h)?.Kind ?? ' ';
		return kind == 'D' || kind == 'M';
	}

	static int NewGdi(GdiObject obj)
	{
		int h = NewHandle();
		Win.Gdi[h] = obj;
		return h;
	}

	/// <summary>
	/// The resource is ignored, and the result is always a new 16 by 16 bitmap. Windows loads the
	/// named bitmap or fails.
	/// </summary>
	internal static unsafe int LoadBitmapW(void* hInstance, ushort lpBitmapName)
	{
		return NewGdi(new GdiObject { Kind = 'B', Width = 16, Height = 16 });
	}

	internal static unsafe int CreateFontIndirectW(tagLOGFONTW* lplf)
	{
		if (lplf == null)
		{
			return 0;
		}
		return NewGdi(new GdiObject { Kind = 'F', LogFont = new ReadOnlySpan<byte>(lplf, 92).ToArray() });
	}

	internal static unsafe int CreateFontW(int cHeight, int cWidth, int cEscapement, int cOrientation, int cWeight, uint bItalic, uint bUnderline, uint bStrikeOut, uint iCharSet, uint iOutPrecision, uint iClipPrecision, uint iQuality, uint iPitchAndFamily, char* pszFaceName)
	{
		tagLOGFONTW lf = default;
		byte* p = (byte*)&lf;
		*(int*)p = cHeight;
		*(int*)(p + 4) = cWidth;
		*(int*)(p + 8) = cEscapement;
		*(int*)(p + 12) = cOrientation;
		*(int*)(p + 16) = cWeight;
		p[20] = (byte)bItalic;
		p[21] = (byte)bUnderline;
		p[22] = (byte)bStrikeOut;
		p[23] = (byte)iCharSet;
		p[24] = (byte)iOutPrecision;
		p[25] = (byte)iClipPrecision;
		p[26] = (byte)iQuality;
		p[27] = (byte)iPitchAndFamily;
		// lfFaceName at +28: 32 chars with the terminator.
		for (int i = 0; pszFaceName != null && i < 31 && pszFaceName[i] != 0; i++)
		{
			((char*)(p + 28))[i] = pszFaceName[i];
		}
		return CreateFontIndirectW(&lf);
	}

	/// <summary>
	/// The style, width and colour are not kept, so GetObjectW answers 0 for pens and brushes.
	/// Windows fills a LOGPEN or LOGBRUSH.
	/// </summary>
	internal static int CreatePen(int iStyle, int cWidth, uint color)
	{
		return NewGdi(new GdiObject { Kind = 'P' });
	}

	internal static int CreateSolidBrush(uint color)
	{
		return NewGdi(new GdiObject { Kind = 'R' });
	}

	// The same handle again for the same index: brushes 0..5, pens 6..8, fonts above.
	internal static unsafe void* GetStockObject(int i)
	{
		// Index 9, DC_BRUSH (18) and DC_PEN (19) become fonts here. Stock fonts carry a zeroed
		// LOGFONT.
		long key = 3L << 40 | (uint)i;
		if (!Win.Placeholders.TryGetValue(key, out int h))
		{
			h = NewGdi(new GdiObject { Kind = (i <= 5) ? 'R' : ((i <= 8) ? 'P' : 'F'), LogFont = new byte[92] });
			Win.Placeholders[key] = h;
		}
		return (void*)h;
	}

	internal static unsafe int DeleteObject(void* ho)
	{
		// A stock object is removed here too, and GetStockObject still answers its old handle
		// afterwards. Windows ignores the deletion of a stock object.
		return Win.Gdi.Remove((int)ho) ? 1 : 0;
	}

	internal static unsafe int GetObjectW(int h, int c, void* pv)
	{
		GdiObject obj = Gdi(h);
		if (obj?.Kind == 'B')
		{
			if (pv == null)
			{
				return 24;
			}
			if (c < 24)
			{
				return 0;
			}
			// BITMAP: bmType, bmWidth, bmHeight, bmWidthBytes, bmPlanes and bmBitsPixel (ushort), bmBits.
			int* bm = (int*)pv;
			bm[0] = 0;
			bm[1] = obj.Width;
			bm[2] = obj.Height;
			bm[3] = obj.Width * 4;
			*(ushort*)(bm + 4) = 1;
			*((ushort*)(bm + 4) + 1) = 32;
			bm[5] = 0;
			return 24;
		}
		if (obj?.Kind == 'F')
		{
			if (pv == null)
			{
				return 92;
			}
			int n = Math.Min(c, 92);
			obj.LogFont.AsSpan(0, n).CopyTo(new Span<byte>(pv, n));
			return n;
		}
		return 0;
	}

	internal static unsafe int GetObjectW(void* h, int c, void* pv)
	{
		return GetObjectW((int)h, c, pv);
	}

	internal static unsafe void* SelectObject(HDC__* hdc, void* h)
	{
		GdiObject obj = Gdi((nint)h);
		if (!IsDC((nint)hdc) || obj == null || IsDC((nint)h))
		{
			return null;
		}
		// Answers the object of the same kind selected before.
		Dictionary<char, int> selected = Gdi((nint)hdc).Selected;
		// A DC starts with nothing selected, so the first selection of a kind answers null.
		// Windows answers the DC's default object.
		int old = selected.GetValueOrDefault(obj.Kind);
		selected[obj.Kind] = (int)h;
		return (void*)old;
	}

	internal static unsafe HDC__* GetDC(int hWnd)
	{
		return (HDC__*)NewGdi(new GdiObject { Kind = 'D' });
	}

	internal static int ReleaseDC(int hWnd, int hDC)
	{
		if (Gdi(hDC)?.Kind != 'D')
		{
			return 0;
		}
		Win.Gdi.Remove(hDC);
		return 1;
	}

	internal static unsafe HDC__* CreateCompatibleDC(HDC__* hdc)
	{
		return (HDC__*)NewGdi(new GdiObject { Kind = 'M' });
	}

	internal static unsafe int GetTextMetricsW(HDC__* hdc, tagTEXTMETRICW* lptm)
	{
		if (!IsDC((nint)hdc))
		{
			return 0;
		}
		// From the selected font's height and weight, else a 16-pixel normal font.
		byte[] lf = Gdi(Gdi((nint)hdc).Selected.GetValueOrDefault('F'))?.LogFont;
		int height = (lf == null) ? 0 : Math.Abs(BitConverter.ToInt32(lf, 0));
		int weight = (lf == null) ? 0 : BitConverter.ToInt32(lf, 16);
		height = (height == 0) ? 16 : height;
		new Span<byte>(lptm, 60).Clear();
		// tmHeight, tmAscent, tmDescent, .., tmAveCharWidth +20, tmMaxCharWidth +24, tmWeight +28.
		int* tm = (int*)lptm;
		tm[0] = height;
		tm[1] = height * 4 / 5;
		tm[2] = height - tm[1];
		tm[5] = height * 2 / 5;
		tm[6] = height;
		tm[7] = (weight == 0) ? 400 : weight;
		return 1;
	}

	internal static unsafe int GetTextMetricsW(int hdc, tagTEXTMETRICW* lptm)
	{
		return GetTextMetricsW((HDC__*)hdc, lptm);
	}

	// A raster operation reads the source when its source bits matter (Wine's ROP_USES_SRC).
	static bool BltValid(nint hdcDest, nint hdcSrc, uint rop)
	{
		return IsDC(hdcDest) && ((((rop << 2) ^ rop) & 0xCC0000u) == 0 || IsDC(hdcSrc));
	}

	internal static unsafe int BitBlt(HDC__* hdc, int x, int y, int cx, int cy, HDC__* hdcSrc, int x1, int y1, uint rop)
	{
		return BltValid((nint)hdc, (nint)hdcSrc, rop) ? 1 : 0;
	}

	internal static unsafe int StretchBlt(int hdcDest, int xDest, int yDest, int wDest, int hDest, HDC__* hdcSrc, int xSrc, int ySrc, int wSrc, int hSrc, uint rop)
	{
		return BltValid(hdcDest, (nint)hdcSrc, rop) ? 1 : 0;
	}

	internal static unsafe int FillRect(int hDC, tagRECT* lprc, HBRUSH__* hbr)
	{
		// A system colour index plus one, passed as the brush, fails here, though Windows accepts
		// it.
		return (IsDC(hDC) && Gdi((nint)hbr)?.Kind == 'R') ? 1 : 0;
	}

	internal static unsafe int DrawIcon(int hDC, int X, int Y, HICON__* hIcon)
	{
		return (IsDC(hDC) && hIcon != null) ? 1 : 0;
	}

	internal static uint GetCurrentThreadId()
	{
		return (uint)Environment.CurrentManagedThreadId;
	}

	// Puts a thread, event, process or pipe into the handle table (the redirector's starter, which isn't in the files, makes its handles).
	internal static int AddHandle(object o)
	{
		int h = NewHandle();
		lock (Win.Lock)
		{
			Win.Kernel[h] = o;
		}
		return h;
	}

	static unsafe object KernelObject(void* h)
	{
		lock (Win.Lock)
		{
			return Win.Kernel.GetValueOrDefault((int)h);
		}
	}

	internal static unsafe void* CreateThread(_SECURITY_ATTRIBUTES* lpThreadAttributes, uint dwStackSize, delegate*<void*, uint> lpStartAddress, void* lpParameter, uint dwCreationFlags, uint* lpThreadId)
	{
		nint start = (nint)lpStartAddress;
		nint parameter = (nint)lpParameter;
		// dwStackSize and dwCreationFlags are ignored, so a thread created CREATE_SUSPENDED starts
		// at once.
		KernelThread t = new KernelThread { Thread = new Thread(() => ((delegate*<void*, uint>)start)((void*)parameter)) { IsBackground = true } };
		lock (Win.Lock)
		{
			t.Thread.Start();
			Win.Threads.Add(t);
		}
		if (lpThreadId != null)
		{
			*lpThreadId = (uint)t.Thread.ManagedThreadId;
		}
		return (void*)AddHandle(t);
	}

	internal static unsafe uint WaitForSingleObject(void* hHandle, uint dwMilliseconds)
	{
		int timeout = (int)dwMilliseconds;
		bool signalled;
		switch (KernelObject(hHandle))
		{
		case KernelThread t:
			signalled = t.Ended || t.Thread.Join(timeout);
			break;
		case WaitHandle e:
			signalled = e.WaitOne(timeout);
			break;
		case Process p:
			signalled = p.WaitForExit(timeout);
			break;
		default:
			return 0xFFFFFFFFu;
		}
		return signalled ? 0u : 258u;
	}

	internal static unsafe int SetEvent(void* hEvent)
	{
		if (KernelObject(hEvent) is EventWaitHandle e)
		{
			e.Set();
			return 1;
		}
		return 0;
	}

	// A .NET thread can't be killed: it is marked ended, so waits return and HostPending no longer counts it.
	internal static unsafe int TerminateThread(void* hThread, uint dwExitCode)
	{
		if (KernelObject(hThread) is KernelThread t)
		{
			t.Ended = true;
			return 1;
		}
		return 0;
	}

	internal static unsafe int TerminateProcess(void* hProcess, uint uExitCode)
	{
		if (KernelObject(hProcess) is Process p)
		{
			p.Kill();
			return 1;
		}
		return 0;
	}

	internal static unsafe int CloseHandle(void* hObject)
	{
		object o;
		lock (Win.Lock)
		{
			if (!Win.Kernel.Remove((int)hObject, out o))
			{
				return 0;
			}
		}
		(o as IDisposable)?.Dispose();
		return 1;
	}

	internal static void Sleep(uint dwMilliseconds)
	{
		Thread.Sleep((int)dwMilliseconds);
	}

	internal static uint GetVersion()
	{
		// NT 6.2, build 9200: the top bit clear.
		return 0x23F00206u;
	}

	/// <summary>
	/// Empty here, where Windows frees the section's resources.
	/// </summary>
	internal static unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* lpCriticalSection)
	{
	}

	internal static unsafe int CreateDirectoryW(char* lpPathName, _SECURITY_ATTRIBUTES* lpSecurityAttributes)
	{
		// Only the last part is made: an existing path or a missing parent fails.
		string path = Path.TrimEndingDirectorySeparator(Path.GetFullPath(new string(lpPathName)));
		if (Path.Exists(path) || !Directory.Exists(Path.GetDirectoryName(path)))
		{
			return 0;
		}
		Directory.CreateDirectory(path);
		return 1;
	}

	internal static unsafe int DeleteFileW(char* lpFileName)
	{
		string path = new string(lpFileName);
		if (!File.Exists(path))
		{
			return 0;
		}
		File.Delete(path);
		return 1;
	}

	internal static unsafe uint GetCurrentDirectoryW(uint nBufferLength, char* lpBuffer)
	{
		string dir = Directory.GetCurrentDirectory();
		// Too small a buffer answers the size needed, terminator included.
		if (nBufferLength <= (uint)dir.Length)
		{
			return (uint)dir.Length + 1;
		}
		dir.AsSpan().CopyTo(new Span<char>(lpBuffer, dir.Length));
		lpBuffer[dir.Length] = '\0';
		return (uint)dir.Length;
	}

	static string ProfileValue(string section, string key, string file)
	{
		// A bare file name is looked for in the current directory, where Windows uses its own
		// directory. Quotes around a value are kept, though Windows drops them. Null section or
		// key names list nothing.
		if (!File.Exists(file))
		{
			return null;
		}
		bool inSection = false;
		foreach (string raw in File.ReadLines(file))
		{
			string line = raw.Trim();
			int split = line.IndexOf(line.StartsWith('[') ? ']' : '=');
			if (line.StartsWith('['))
			{
				inSection = split > 0 && string.Equals(line[1..split].Trim(), section, StringComparison.OrdinalIgnoreCase);
			}
			else if (inSection && split > 0 && string.Equals(line[..split].Trim(), key, StringComparison.OrdinalIgnoreCase))
			{
				return line[(split + 1)..].Trim();
			}
		}
		return null;
	}

	internal static unsafe uint GetPrivateProfileStringW(char* lpAppName, char* lpKeyName, char* lpDefault, char* lpReturnedString, uint nSize, char* lpFileName)
	{
		string value = ProfileValue(new string(lpAppName), new string(lpKeyName), new string(lpFileName)) ?? new string(lpDefault);
		if (nSize == 0)
		{
			return 0;
		}
		// Copied and cut to nSize - 1 chars; answers the count copied.
		int n = Math.Min(value.Length, (int)nSize - 1);
		value.AsSpan(0, n).CopyTo(new Span<char>(lpReturnedString, n));
		lpReturnedString[n] = '\0';
		return (uint)n;
	}

	static Dictionary<string, (uint Type, byte[] Data)> RegistryKey(int hKey)
	{
		return Win.Registry.GetValueOrDefault(hKey);
	}

	internal static unsafe int RegQueryValueExW(int hKey, char* lpValueName, uint* lpReserved, uint* lpType, byte* lpData, uint* lpcbData)
	{
		(uint Type, byte[] Data) value;
		lock (Win.Lock)
		{
			// Values sit in memory under the four roots only, with no subkeys, and nothing
			// persists.
			Dictionary<string, (uint Type, byte[] Data)> key = RegistryKey(hKey);
			// ERROR_INVALID_HANDLE 6, ERROR_FILE_NOT_FOUND 2
			if (key == null)
			{
				return 6;
			}
			if (!key.TryGetValue(new string(lpValueName), out value))
			{
				return 2;
			}
		}
		if (lpType != null)
		{
			*lpType = value.Type;
		}
		// If lpData is given without lpcbData, this answers 0 and copies nothing. Windows answers
		// ERROR_INVALID_PARAMETER (87).
		if (lpcbData != null)
		{
			uint size = *lpcbData;
			*lpcbData = (uint)value.Data.Length;
			if (lpData != null)
			{
				// ERROR_MORE_DATA 234
				if (size < (uint)value.Data.Length)
				{
					return 234;
				}
				value.Data.CopyTo(new Span<byte>(lpData, value.Data.Length));
			}
		}
		return 0;
	}

	internal static unsafe int RegSetValueExW(int hKey, char* lpValueName, uint Reserved, uint dwType, byte* lpData, uint cbData)
	{
		lock (Win.Lock)
		{
			Dictionary<string, (uint Type, byte[] Data)> key = RegistryKey(hKey);
			if (key == null)
			{
				return 6;
			}
			key[new string(lpValueName)] = (dwType, new ReadOnlySpan<byte>(lpData, (int)cbData).ToArray());
		}
		return 0;
	}

	internal static unsafe int RegDeleteValueW(int hKey, char* lpValueName)
	{
		lock (Win.Lock)
		{
			Dictionary<string, (uint Type, byte[] Data)> key = RegistryKey(hKey);
			if (key == null)
			{
				return 6;
			}
			return key.Remove(new string(lpValueName)) ? 0 : 2;
		}
	}
}
