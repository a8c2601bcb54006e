/*
 * Tests the program's Win32 and MFC wrapper layer against the window and handle records it runs
 * on. It covers registry access, the redirector that shuts down a child process with its pipes and
 * reader thread, file and profile-string calls, GDI drawing, fonts and bitmaps, menus and
 * rectangles, and window geometry, capture and messages. W, I, R and Pt build wide strings, read
 * ints at byte offsets, read a rectangle and make a POINT. Window stores a new window's handle at
 * +32, where the wrappers look for it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using Xunit;
using static Module1;

public unsafe class WindowsTests
{
	/// <summary>
	/// Stuck waits on this event, and it is set only at the end of RedirectorClose, so that thread
	/// stays blocked through Redirector_Close.
	/// </summary>
	static readonly ManualResetEvent s_hold = new(false);

	static char* W(string s)
	{
		// Allocates two bytes per char plus one char past the copied text.
		char* p = (char*)@new((uint)(s.Length + 1) * 2);
		s.AsSpan().CopyTo(new Span<char>(p, s.Length));
		return p;
	}

	static int I(void* p, int o)
	{
		return *(int*)((nint)p + o);
	}

	static (int, int, int, int) R(void* r)
	{
		return (I(r, 0), I(r, 4), I(r, 8), I(r, 12));
	}

	static CWnd* Window(int parent, uint style, int x, int y, int w, int h)
	{
		CWnd* wnd = (CWnd*)@new(116);
		*(int*)((nint)wnd + 32) = CreateWindowExW(0, null, null, style, x, y, w, h, parent, 0, null, null);
		return wnd;
	}

	static tagPOINT Pt(int x, int y)
	{
		tagPOINT p = default;
		((int*)&p)[0] = x;
		((int*)&p)[1] = y;
		return p;
	}

	[Fact]
	public void RegistryWrapper()
	{
		CARRegistry* reg = (CARRegistry*)ARRegistry_CreateObject();
		// +16, the open key, is set by the program's opener (not in the files).
		*(int*)((nint)reg + 16) = unchecked((int)0x80000001);
		char* name = W("Name");
		// A string write returns 1, and VerifyValue then finds the value.
		Assert.Equal((1, 1), (ARRegistry_Write(reg, name, W("abc")), ARRegistry_VerifyValue(reg, name)));
		uint type, size = 8;
		char* data = (char*)@new(8);
		// Read back directly: type 1 is REG_SZ, and the 8-byte buffer holds "abc" and its
		// terminator.
		Assert.Equal((0, 1u, "abc"), (RegQueryValueExW(I(reg, 16), name, null, &type, (byte*)data, &size), type, new string(data)));
		byte* bin = (byte*)@new(3);
		// A 3-byte binary write records the size at both +8 and +12.
		Assert.Equal((1, 3, 3), (ARRegistry_Write(reg, W("Bin"), bin, 3), I(reg, 8), I(reg, 12)));
		// The second delete returns 0 and keeps 2, ERROR_FILE_NOT_FOUND, at +4.
		Assert.Equal((1, 0, 2), (ARRegistry_DeleteValue(reg, name), ARRegistry_DeleteValue(reg, name), I(reg, 4)));
		*(int*)((nint)reg + 28) = 1;
		// A nonzero flag at +28 makes both writes and the verify return 0.
		Assert.Equal((0, 0, 0), (ARRegistry_Write(reg, name, W("x")), ARRegistry_Write(reg, name, bin, 3), ARRegistry_VerifyValue(reg, name)));
	}

	static uint Reader(void* self)
	{
		// Waits with no timeout on the event the redirector keeps at +8.
		WaitForSingleObject((void*)I(self, 8), 0xFFFFFFFFu);
		return 0;
	}

	static uint Stuck(void* self)
	{
		s_hold.WaitOne();
		return 0;
	}

	// Handles set as the redirector's starter (not in the files) would.
	static CRedirector* Redirector(delegate*<void*, uint> reader, out Process child, out AnonymousPipeServerStream pipe)
	{
		CRedirector* r = (CRedirector*)@new(36);
		*(int*)((nint)r + 8) = AddHandle(new ManualResetEvent(false));
		*(int*)((nint)r + 4) = (int)CreateThread(null, 0, reader, r, 0, (uint*)((nint)r + 12));
		Process p = Process.Start("sleep", "30");
		*(int*)((nint)r + 32) = AddHandle(p);
		child = Process.GetProcessById(p.Id);
		pipe = new AnonymousPipeServerStream(PipeDirection.Out);
		*(int*)((nint)r + 24) = AddHandle(pipe);
		*(int*)((nint)r + 28) = AddHandle(new AnonymousPipeClientStream(PipeDirection.In, pipe.ClientSafePipeHandle));
		return r;
	}

	static void AssertClosed(CRedirector* r, Process child, Stream pipe)
	{
		// Close must end the child within 5 s, dispose the write end, and zero all six handle and
		// id fields.
		Assert.True(child.WaitForExit(5000));
		Assert.Throws<ObjectDisposedException>(() => pipe.WriteByte(1));
		foreach (int offset in new[] { 4, 8, 12, 24, 28, 32 })
		{
			Assert.Equal(0, I(r, offset));
		}
	}

	[Fact]
	public void RedirectorClose()
	{
		CRedirector* r = Redirector(&Reader, out Process child, out AnonymousPipeServerStream pipe);
		int thread = I(r, 4);
		// 258 is WAIT_TIMEOUT, so the reader is still blocked after 20 ms.
		Assert.Equal(258, Redirector_WaitForThread(r, 20));
		Redirector_Close(r);
		AssertClosed(r, child, pipe);
		// The thread handle saved before Close is already closed: CloseHandle returns 0 and a wait
		// gives WAIT_FAILED.
		Assert.Equal((0, 0xFFFFFFFFu), (CloseHandle((void*)thread), WaitForSingleObject((void*)thread, 0)));
		r = Redirector(&Stuck, out child, out pipe);
		Stopwatch watch = Stopwatch.StartNew();
		Redirector_Close(r);
		// Stuck never looks at the event, so Close spends about five seconds on the thread before
		// tearing down the rest.
		Assert.InRange(watch.ElapsedMilliseconds, 4900, 9000);
		AssertClosed(r, child, pipe);
		// Releases the stuck thread once the checks are done.
		s_hold.Set();
	}

	[Fact]
	public void FilesAndProfileStrings()
	{
		string dir = Path.GetTempPath() + "win" + Environment.ProcessId;
		// Creating the folder again returns 0, and a/b fails because a does not exist yet.
		Assert.Equal((1, 0, 0), (CreateDirectory(W(dir), null), CreateDirectory(W(dir), null), CreateDirectory(W(dir + "/a/b"), null)));
		char* ini = W(dir + "/p.ini");
		// The lookup below matches "main" and "KEY" regardless of case and trims the spaces around
		// the key and the value.
		File.WriteAllText(new string(ini), "[A]\nKey=no\n[Main]\n key = value \n");
		char* buf = (char*)@new(1024);
		char* main = W("Main");
		char* key = W("Key");
		char* def = W("def");
		Assert.Equal((5u, "value"), (GetPrivateProfileString(W("main"), W("KEY"), W("def"), buf, 32, ini), new string(buf)));
		// Size 3 leaves room for two chars and the terminator, so "va" comes back with length 2.
		Assert.Equal((2u, "va"), (GetPrivateProfileString(main, key, def, buf, 3, ini), new string(buf)));
		Assert.Equal((3u, "def"), (GetPrivateProfileString(main, W("None"), def, buf, 32, ini), new string(buf)));
		Assert.Equal((1, 0), (DeleteFile(ini), DeleteFile(ini)));
		// Once the file is gone, the default "d" comes back with length 1.
		Assert.Equal(1u, GetPrivateProfileString(main, key, W("d"), buf, 32, ini));
		Directory.Delete(dir);
		string cwd = Directory.GetCurrentDirectory();
		// With a 2-char buffer, the return is the size needed including the terminator. With
		// enough room, it is the length without it.
		Assert.Equal((uint)cwd.Length + 1, GetCurrentDirectory(2, buf));
		Assert.Equal(((uint)cwd.Length, cwd), (GetCurrentDirectory(512, buf), new string(buf)));
	}

	[Fact]
	public void DrawingWrappers()
	{
		CDC* dc = (CDC*)@new(16);
		DC_CreateCompatibleDC(dc, null);
		// SRCCOPY (0xCC0020) with a null source fails, PATCOPY (0xF00021) needs no source and
		// succeeds, and a DC never created fails.
		Assert.Equal((0, 1, 0), (DC_BitBlt(dc, 0, 0, 8, 8, null, 0, 0, 0xCC0020u), DC_BitBlt(dc, 0, 0, 8, 8, null, 0, 0, 0xF00021u), DC_BitBlt((CDC*)@new(16), 0, 0, 8, 8, dc, 0, 0, 0xCC0020u)));
		// Stretching 4x4 to 8x8 within one DC succeeds, and drawing a null icon fails.
		Assert.Equal((1, 1, 0), (StretchBlt(dc, 0, 0, 8, 8, dc, 0, 0, 4, 4, 0xCC0020u), DC_DrawIcon(dc, 0, 0, WinApp_LoadIcon(null, 128)), DC_DrawIcon(dc, 0, 0, null)));
		CFont* font = (CFont*)@new(8);
		tagLOGFONTW* lf = (tagLOGFONTW*)@new(92);
		Assert.Equal((1, 92), (CreateFont(font, -12, 0, 0, 0, 700, 0, 1, 0, 0, 0, 0, 0, 0, W("Tahoma")), Font_GetLogFont(font, lf)));
		// The LOGFONTW holds the height at 0 and the weight at 16, and byte 21, lfUnderline, takes
		// the eighth CreateFont argument.
		Assert.Equal((-12, 700, 1, "Tahoma"), (I(lf, 0), I(lf, 16), ((byte*)lf)[21], new string((char*)((nint)lf + 28))));
		CFont* copy = (CFont*)@new(8);
		Assert.Equal(1, CreateFontIndirect(copy, lf));
		SelectObject((HDC__*)I(dc, 8), (void*)I(copy, 4));
		tagTEXTMETRICW* tm = (tagTEXTMETRICW*)@new(60);
		// Once the copy is selected into the DC's handle at +8, tmHeight reads 12 (the size of
		// -12) and tmWeight 700 at byte 28.
		Assert.Equal((1, 12, 700), (GetTextMetrics(dc, tm), I(tm, 0), I(tm, 28)));
		CBitmap* bmp = (CBitmap*)@new(8), other = (CBitmap*)@new(8);
		Assert.Equal(1, LoadBitmap(bmp, 0x10065));
		LoadBitmap(other, 0x66);
		tagBITMAP* bm = (tagBITMAP*)@new(24);
		// BITMAP has its width at 4 and its height at 8, and bmBitsPixel is the ushort at index 9
		// (byte 18).
		Assert.Equal((24, 16, 16, 32), (Bitmap_GetBitmap(bmp, bm), I(bm, 4), I(bm, 8), (int)((ushort*)bm)[9]));
		// Selecting returns the previously selected wrapper: null the first time, then one holding
		// bmp's handle.
		Assert.True(DC_SelectObject(dc, bmp) == null && I(DC_SelectObject(dc, other), 4) == I(bmp, 4));
		int h = I(bmp, 4);
		GdiObject_DeleteObject((CGdiObject*)bmp);
		// Once the object is deleted, GetObject on its old handle returns 0.
		Assert.Equal(0, GetObject((void*)h, 24, bm));
	}

	[Fact]
	public void MenusAndRectangles()
	{
		CMenu* menu = (CMenu*)@new(8), sub = (CMenu*)@new(8);
		Menu_LoadMenu(menu, 0x10080);
		Menu_LoadMenu(sub, 0x81);
		Assert.Equal((0, 1), (Menu_GetMenuItemCount(menu), Menu_AppendMenu(menu, 0, 100, W("Open"))));
		Menu_AppendMenu(sub, 0, 200, W("Inner"));
		// Flag 0x10, MF_POPUP, passes the submenu's handle where the id would go.
		Assert.Equal(1, Menu_AppendMenu(menu, 0x10, (uint)I(sub, 4), W("More")));
		Assert.Equal(2, Menu_GetMenuItemCount(menu));
		// A popup and a missing position both give 0xFFFFFFFF as id. By position (0x400), the
		// popup's state 0x110 is MF_POPUP plus its item count, 1, in the high byte.
		Assert.Equal((100u, 0xFFFFFFFFu, 0xFFFFFFFFu, 0x110u), (Menu_GetMenuItemID(menu, 0), Menu_GetMenuItemID(menu, 1), Menu_GetMenuItemID(menu, 5), GetMenuState(menu, 1, 0x400)));
		Assert.Equal(I(sub, 4), I(Menu_GetSubMenu(menu, 1), 4));
		// Checking command 200 reaches into the submenu and returns the previous state (0, then 8
		// for MF_CHECKED), and 0xFFFFFFFF for an unknown id.
		Assert.Equal((0u, 8u, 8u, 0xFFFFFFFFu), (Menu_CheckMenuItem(menu, 200, 8), GetMenuState(menu, 200, 0), Menu_CheckMenuItem(menu, 200, 0), Menu_CheckMenuItem(menu, 999, 8)));
		// Position 0 takes the new id 101, and position 9 does not exist, so 0 comes back.
		Assert.Equal((1, 101u, 0), (Menu_ModifyMenu(menu, 0, 0x400, 101, W("Close")), Menu_GetMenuItemID(menu, 0), Menu_ModifyMenu(menu, 9, 0x400, 102, W("No"))));
		CRect* r = (CRect*)@new(16), r2 = (CRect*)@new(16);
		// SetRect takes left, top, right and bottom, so the width is 30-10 = 20 and the height
		// 60-20 = 40. Deflating by 2 and 3 gives (12, 23, 28, 57).
		SetRect(r, 10, 20, 30, 60);
		Assert.Equal((20, 40), (Width(r), Height(r)));
		Rect_DeflateRect(r, 2, 3);
		CopyRect(r2, (tagRECT*)r);
		Assert.Equal(1, RectEquals(r, (tagRECT*)r2));
		Assert.Equal((12, 23, 28, 57), R(r2));
		// Left and top are inside and right and bottom are outside, so x 28 and y 57 miss.
		Assert.Equal((1, 0, 0), (PtInRect(r, Pt(12, 23)), PtInRect(r, Pt(28, 30)), PtInRect(r, Pt(20, 57))));
		SetRect(r2, 0, 0, 1, 1);
		Assert.Equal(0, RectEquals(r, (tagRECT*)r2));
	}

	[Fact]
	public void WindowWrappers()
	{
		// child has WS_CHILD (0x40000000) and sits at 10,20 inside top at 100,50, so its screen
		// rect is (110, 70, 190, 100) and its client rect starts at 0,0.
		CWnd* top = Window(0, 0, 100, 50, 400, 300), other = Window(0, 0, 0, 0, 10, 10), child = Window(I(top, 32), 0x40000000u, 10, 20, 80, 30);
		int hChild = I(child, 32);
		tagRECT* r = (tagRECT*)@new(16);
		Wnd_GetWindowRect(child, r);
		Assert.Equal((110, 70, 190, 100), R(r));
		Wnd_GetClientRect(child, r);
		Assert.Equal((0, 0, 80, 30), R(r));
		tagPOINT* p = (tagPOINT*)@new(8);
		*p = Pt(115, 75);
		// 115,75 on screen minus the child's 110,70 is 5,5.
		ScreenToClient(child, p);
		Assert.Equal((5, 5), (I(p, 0), I(p, 4)));
		Assert.Equal(I(top, 32), I(GetParent(child), 32));
		Wnd_SetOwner(child, other);
		Assert.Equal(I(other, 32), I(GetOwner(child), 32));
		// SetCapture returns the previous holder: none, then a wrapper for the child.
		Assert.True(Wnd_SetCapture(child) == null && I(Wnd_SetCapture(top), 32) == hChild);
		// The preview dialog's button-up handler, called here on top, releases capture.
		OutputPreviewDlg_OnLButtonUp((COutputPreviewDlg*)top, 0, default);
		Assert.True(Wnd_GetCapture() == null);
		// SetIcon returns the previous big icon, 0 and then 7.
		Assert.Equal((0, 7), ((int)Wnd_SetIcon(top, (HICON__*)7, 1), (int)Wnd_SetIcon(top, (HICON__*)8, 1)));
		Assert.Equal(I(Wnd_GetSystemMenu(top, 0), 4), I(Wnd_GetSystemMenu(top, 0), 4));
		Wnd_Disable(child);
		bool enabled = FindWindowRecord(hChild).Enabled;
		Wnd_Enable(child);
		Assert.Equal((false, true), (enabled, FindWindowRecord(hChild).Enabled));
		// SetScrollPos returns the previous position.
		Assert.Equal((0, 5), (ScrollBar_SetScrollPos((CScrollBar*)child, 5, 1), ScrollBar_SetScrollPos((CScrollBar*)child, 7, 1)));
		Assert.Equal(1, Wnd_PostMessage(child, 5037, 1, 2));
		tagMSG* msg = (tagMSG*)@new(28);
		Assert.Equal(1, PeekMessageW(msg, hChild, 0, 0, 1));
		// hwnd, message, wParam and lParam are MSG's first four ints.
		Assert.Equal((hChild, 5037, 1, 2), (I(msg, 0), I(msg, 4), I(msg, 8), I(msg, 12)));
		// This post stays queued. Destroying top also destroys the child, after which posting
		// fails and nothing is left to peek.
		Wnd_PostMessage(child, 5037, 1, 2);
		DestroyWindow(I(top, 32));
		DestroyWindow(I(other, 32));
		Assert.Equal((0, 0, 0), (IsWindow(hChild), Wnd_PostMessage(child, 5037, 1, 2), PeekMessageW(msg, 0, 5037, 5037, 1)));
	}
}
