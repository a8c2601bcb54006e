/*
 * Exercises the dialog controls by building a dialog through Dialog_Create, binding a control to
 * its control id 1000 with Bind, then posting or sending window messages and reading results from
 * raw offsets in the control and from the WindowRecord of its handle. H reads that handle at
 * offset 32, and every FindWindowRecord, PostMessageW and SendMessageW call here takes it. Clicked
 * and Snapshot are reached through OwnerMap, which Dialog(true) installs as the dialog's class
 * record. They write into the static fields that later asserts read. The last test covers the
 * registry factory and its runtime-class setter instead of a window.
 */
using Xunit;
using static Module1;

public unsafe class ControlTests
{
	static nint s_to;

	static int Clicked(CWnd* a, uint wParam, int lParam)
	{
		// Records which window's map handled 0x8001, so a test can tell whether the owner or the
		// parent was notified.
		s_to = (nint)a;
		return 0;
	}

	static int s_font, s_timers;

	// What the window in wParam shows at that point of a message loop: its font and its timer count.
	static int Snapshot(CWnd* a, uint wParam, int lParam)
	{
		// wParam carries a control handle, so this captures that control's font and timer count at
		// the moment the dialog dispatches 0x8002 inside a modal loop, between the messages posted
		// before and after it.
		WindowRecord rec = FindWindowRecord((int)wParam);
		(s_font, s_timers) = (rec.Font, rec.Timers.Count);
		return 0;
	}

	/// <summary>
	/// Routes 0x8001 to Clicked and 0x8002 to Snapshot, both with the lwl signature (window, uint,
	/// int) returning int.
	/// </summary>
	static AFX_MSGMAP* OwnerMap(CWnd* a) => AfxMessageMap((0x8001u, 0u, 0u, AfxSig.lwl, (nint)(delegate*<CWnd*, uint, int, int>)&Clicked), (0x8002u, 0u, 0u, AfxSig.lwl, (nint)(delegate*<CWnd*, uint, int, int>)&Snapshot));

	// A dialog made through Dialog_Create, with a class record of its own when a map is given.
	static CWnd* Dialog(bool withMap = false)
	{
		CWnd* d = (CWnd*)@new((uint)sizeof(CDialog));
		// The class record pointer goes in the object's first word, where message lookup finds
		// OwnerMap.
		if (withMap)
		{
			*(int*)d = (int)AfxClass((nint)(delegate*<CWnd*, AFX_MSGMAP*>)&OwnerMap, 0, 0, 0, 0);
		}
		Dialog_Create((CDialog*)d, (ushort)100, null);
		return d;
	}

	// The control made as its class makes it and bound to control id 1000 of the dialog, as DDX_Control binds it.
	static void* Bind(AFX_CLASSINFO* cls, int size, CWnd* dlg)
	{
		// The first word gets the class record, as for the dialog, so messages to the control
		// reach its class's handlers.
		void* c = @new((uint)size);
		*(int*)c = (int)cls;
		CDataExchange* pDX = (CDataExchange*)@new((uint)sizeof(CDataExchange));
		*(int*)((nint)pDX + 4) = (int)dlg;
		// DDX_Control takes the dialog from offset 4 of the exchange object and attaches the
		// control to the dialog's item 1000.
		DDX_Control(pDX, 1000, (CWnd*)c);
		return c;
	}

	static int H(void* c) => *(int*)((nint)c + 32);

	[Fact]
	public void HyperLinkHoversOpensOnClickAndEndsItsHoverInOneLoop()
	{
		DialogTests.Idle();
		CWnd* d = Dialog(true);
		CHyperLink* a = (CHyperLink*)Bind(HyperLink_Class(), sizeof(CHyperLink), d);
		int h = H(a);
		WindowRecord rec = FindWindowRecord(h);
		// Only the first field, the height, is set to 20. Both fonts below are made from it; the
		// handle at offset 4 of each CFont (+152 and +160) is what the asserts compare with.
		tagLOGFONTW* lf = (tagLOGFONTW*)@new(92);
		*(int*)lf = 20;
		CreateFontIndirect((CFont*)((nint)a + 148), lf);
		CreateFontIndirect((CFont*)((nint)a + 156), lf);
		*(int*)((nint)a + 312) = 7;
		HyperLink_SetUnderline(a, -1);
		fixed (char* t = "link")
		{
			Wnd_SetWindowText((CWnd*)a, t);
		}
		HyperLink_SetAutoSize(a, 1);
		// A 20-pixel font's characters average 8 pixels.
		Assert.Equal((32, 20), (rec.Width, rec.Height));
		fixed (char* p = "mailto:someone")
		{
			CString_Assign((ATL.CStringT*)((nint)a + 144), p);
		}
		// Mouse move, button down and button up (512, 513, 514) at client point (5, 5): lParam
		// packs x in the low word and y in the high word.
		foreach (uint m in new[] { 512u, 513u, 514u })
		{
			PostMessageW(h, m, 0u, 0x00050005);
		}
		// Queued after the click, so Snapshot sees the control while it is still hovered, before
		// the dialog's mouse move at (80, 80) is dispatched.
		PostMessageW(H(d), 0x8002u, (uint)h, 0);
		PostMessageW(H(d), 512u, 0u, 0x00500050);
		RunModalLoop(d, 0u);
		// While hovered the control showed the font at +152 and ran one timer; afterwards it shows
		// the font at +160, has no timers and +128 is back to 0.
		Assert.Equal((*(int*)((nint)a + 152), 1), (s_font, s_timers));
		Assert.Equal(1, HyperLink_GetVisited(a));
		Assert.Equal((*(int*)((nint)a + 160), 0, 0), (rec.Font, rec.Timers.Count, *(int*)((nint)a + 128)));
		WindowRecord tip = FindWindowRecord(*(int*)((nint)a + 200));
		Assert.Equal(new[] { (uint)h }, tip.Tools);
		// 275 is WM_TIMER, the last message the tooltip was given to relay.
		Assert.Equal(275, tip.RelayedMessage);
		// A null cursor makes the control load one of its own into +164.
		HyperLink_SetLinkCursor(a, null);
		Assert.NotEqual(0, *(int*)((nint)a + 164));
		// WM_SETCURSOR with hit test 1 (client area) returns 1, the message handled.
		Assert.Equal(1, SendMessageW(h, 32u, (uint)h, 1));
		DestroyWindow(a);
		Assert.Null(FindWindowRecord(h));
	}

	[Fact]
	public void HyperLinkReportsAFailedOpenAndKeepsStateWithoutAWindow()
	{
		// No window is attached, yet the setters store their values and the getter reads them
		// back.
		CHyperLink* a = (CHyperLink*)@new((uint)sizeof(CHyperLink));
		HyperLink_SetUnderline(a, 1);
		HyperLink_SetAutoSize(a, 1);
		Assert.Equal(1, HyperLink_GetUnderline(a));
		CHyperLink* b = (CHyperLink*)Bind(HyperLink_Class(), sizeof(CHyperLink), Dialog());
		fixed (char* p = "no-such-place")
		{
			CString_Assign((ATL.CStringT*)((nint)b + 144), p);
		}
		LastBeep = 0;
		// Button up on a target that cannot be opened beeps with 48, the exclamation sound, and
		// leaves the link unvisited.
		SendMessageW(H(b), 514u, 0u, 0);
		Assert.Equal(48u, LastBeep);
		Assert.Equal(0, HyperLink_GetVisited(b));
	}

	[Fact]
	public void HoverButtonMakesItsTooltipAndRepaintsOnStateChanges()
	{
		CHoverButton* b = (CHoverButton*)Bind(HoverButton_Class(), sizeof(CHoverButton), Dialog());
		int h = H(b);
		// The loop runs on another dialog; Esc to it ends the loop.
		CWnd* loop = Dialog();
		PostMessageW(h, 512u, 0u, 0);
		PostMessageW(H(loop), 256u, 27u, 0);
		// Escape (key 27 in WM_KEYDOWN) ends the loop with 2; the mouse move posted first has been
		// dispatched to the button by then.
		Assert.Equal(2, RunModalLoop(loop, 0u));
		WindowRecord tip = FindWindowRecord(*(int*)((nint)b + 208));
		// The first mouse move creates the tooltip at +208 with one tool and relays the move to
		// it.
		Assert.Equal(512, tip.RelayedMessage);
		Assert.Single(tip.Tools);
		HoverButton_ActivateTooltip(b, 1);
		Assert.True(tip.ToolActive);
		WindowRecord rec = FindWindowRecord(h);
		// WM_MOUSEHOVER (673) sets the state at +148 to 1 and invalidates the button.
		SendMessageW(h, 673u, 0u, 0);
		Assert.Equal(1, *(int*)((nint)b + 148));
		Assert.True(rec.UpdatePending);
		// Button down sets +172 to 1 and disables the window; button up (514) clears both.
		SendMessageW(h, 513u, 0u, 0);
		Assert.Equal(1, *(int*)((nint)b + 172));
		Assert.False(rec.Enabled);
		// Leaving a disabled button keeps its state.
		SendMessageW(h, 675u, 0u, 0);
		Assert.Equal(1, *(int*)((nint)b + 172));
		SendMessageW(h, 514u, 0u, 0);
		Assert.Equal(0, *(int*)((nint)b + 172));
		Assert.True(rec.Enabled);
	}

	[Fact]
	public void BmpButtonSetsBitmapsAndRepaintsOnlyOnChange()
	{
		CBmpButton* b = (CBmpButton*)Bind(BmpButton_Class(), sizeof(CBmpButton), Dialog());
		int h = H(b);
		// With a fourth id of 0 no bitmap is loaded into +120; with 4 one is loaded.
		SetBitmap(b, 1u, 2u, 3u, 0u);
		Assert.Equal(0, *(int*)((nint)b + 120));
		SetBitmap(b, 1u, 2u, 3u, 4u);
		int first = *(int*)((nint)b + 120);
		// Setting the bitmaps again deletes the previous handle, so GetObjectW on it returns 0.
		SetBitmap(b, 1u, 2u, 3u, 4u);
		Assert.NotEqual(0, *(int*)((nint)b + 144));
		Assert.Equal(0, GetObjectW(first, 24, @new(24)));
		WindowRecord rec = FindWindowRecord(h);
		// Button down moves the state at +148 to 2 and invalidates without erasing; a second
		// button down leaves the state unchanged and queues no repaint.
		SendMessageW(h, 513u, 0u, 0);
		Assert.Equal(2, *(int*)((nint)b + 148));
		Assert.True(rec.UpdatePending);
		Assert.False(rec.ErasePending);
		rec.UpdatePending = false;
		SendMessageW(h, 513u, 0u, 0);
		Assert.False(rec.UpdatePending);
		// Button up gives state 1 and WM_MOUSELEAVE (675) gives state 0.
		SendMessageW(h, 514u, 0u, 0);
		Assert.Equal(1, *(int*)((nint)b + 148));
		SendMessageW(h, 675u, 0u, 0);
		Assert.Equal(0, *(int*)((nint)b + 148));
	}

	[Fact]
	public void EditButtonReleaseSendsToOwnerElseParent()
	{
		CWnd* parent = Dialog(true);
		CEditWithButton* e = (CEditWithButton*)Bind(EditWithButton_Class(), sizeof(CEditWithButton), parent);
		int h = H(e);
		SetButtonClickedMessageId(e, 0x8001u);
		FindWindowRecord(h).Width = 100;
		FindWindowRecord(h).Height = 20;
		// WM_SIZE packs height 20 high and width 100 low; the button region then starts at x = 80,
		// while GetRect still reports the whole 100 by 20 client area.
		SendMessageW(h, 5u, 0u, 20 << 16 | 100);
		Assert.Equal(80, *(int*)((nint)e + 164));
		int* r = stackalloc int[4];
		GetRect((CEdit*)e, (tagRECT*)r);
		Assert.Equal((0, 0, 100, 20), (r[0], r[1], r[2], r[3]));
		int inside = 10 << 16 | 90;
		s_to = 0;
		// With no text and the button not forced to exist, a release at (90, 10) notifies nobody.
		SendMessageW(h, 514u, 0u, inside);
		Assert.Equal(0, s_to);
		SetButtonExistsAlways(e, 1);
		// x = 50 lies left of the button's 80, so nothing is sent.
		SendMessageW(h, 514u, 0u, 10 << 16 | 50);
		Assert.Equal(0, s_to);
		SendMessageW(h, 514u, 0u, inside);
		// No owner is set, so the message goes to the parent.
		Assert.Equal((nint)parent, s_to);
		SetButtonExistsAlways(e, 0);
		fixed (char* t = "x")
		{
			Wnd_SetWindowText((CWnd*)e, t);
		}
		CWnd* owner = Dialog(true);
		// With text present the button exists, and an owner, once set, takes the message instead
		// of the parent.
		Wnd_SetOwner((CWnd*)e, owner);
		SendMessageW(h, 514u, 0u, inside);
		Assert.Equal((nint)owner, s_to);
	}

	[Fact]
	public void CoolButtonBarSelectsAndReloadsOnColourChange()
	{
		CCoolButtonBar* a = (CCoolButtonBar*)Bind(CoolButtonBar_Class(), sizeof(CCoolButtonBar), Dialog());
		int h = H(a);
		// Two 28-byte button records: byte 0 is a selected flag and the int at +4 is the id (10
		// and 11). The bar copies them to offset 124.
		byte* data = (byte*)@new(56);
		data[0] = 1;
		*(int*)(data + 4) = 10;
		*(int*)(data + 32) = 11;
		int* ids = (int*)@new(16);
		ids[0] = 1; ids[1] = 2; ids[2] = 3; ids[3] = 4;
		CoolButtonBar_Setup(a, 2, (_COOLBUTTONBAR_DATA*)data, ids, null);
		byte* flags = (byte*)a + 124;
		Assert.Equal(11, *(int*)(flags + 32));
		Assert.Equal(1, flags[0]);
		WindowRecord rec = FindWindowRecord(h);
		// An unknown id changes nothing and queues no repaint.
		CoolButtonBar_DeselectButton(a, 99, 1);
		Assert.False(rec.UpdatePending);
		CoolButtonBar_SelectButton(a, 11, 0);
		// Passing 1 repaints: afterwards button 10 is deselected, button 11 is selected and an
		// update is pending.
		CoolButtonBar_DeselectButton(a, 10, 1);
		Assert.Equal(0, flags[0]);
		Assert.Equal(1, flags[28]);
		Assert.True(rec.UpdatePending);
		CoolButtonBar_SelectAll(a, 0);
		Assert.Equal(1, flags[0]);
		CoolButtonBar_DeselectAll(a, 0);
		Assert.Equal(0, flags[28]);
		// The tooltip at +3000 is set by the bar's owner, which isn't in the files.
		CWnd* tip = (CWnd*)@new((uint)sizeof(CToolTipCtrl));
		*(int*)((nint)tip + 32) = CreateWindowExW(0u, null, null, 0u, 0, 0, 0, 0, h, 0, null, null);
		*(int*)((nint)a + 3000) = (int)tip;
		int old = *(int*)((nint)a + 2936);
		// WM_SYSCOLORCHANGE (21) reloads the bitmap at +2936, adds a tool for each of the two
		// buttons and resizes the window to the bitmap, erasing it.
		SendMessageW(h, 21u, 0u, 0);
		Assert.NotEqual(old, *(int*)((nint)a + 2936));
		Assert.Equal(2, FindWindowRecord(H(tip)).Tools.Count);
		CSize* s = (CSize*)@new(8);
		CoolButtonBar_GetBitmapSize(a, s);
		Assert.Equal(*(int*)s, rec.Width);
		Assert.Equal(*(int*)((nint)s + 4), rec.Height);
		Assert.True(rec.ErasePending);
	}

	[Fact]
	public void RegistryIsMadeByItsFactoryAndOnlyItsKindRegisters()
	{
		// The factory returns a non-null object, and Write through it succeeds once the key is
		// set.
		CObject* o = ARRegistry_CreateObject();
		Assert.NotEqual(0, (nint)o);
		// The key at +16 is set by the program's opener, which isn't in the files: HKEY_CURRENT_USER.
		*(int*)((nint)o + 16) = unchecked((int)0x80000001);
		fixed (char* n = "ControlTests")
		{
			Assert.Equal(1, ARRegistry_Write((CARRegistry*)o, n, n));
		}
		Assert.Equal(1, ARRegistrySP_SetRuntimeClass(ARRegistry_GetThisClass()));
		Assert.True(s_pRegistryClass == ARRegistry_GetThisClass());
		// A class other than the registry's is refused with 0 and the current class is kept; null
		// is accepted and clears it.
		Assert.Equal(0, ARRegistrySP_SetRuntimeClass(EditWithButton_GetClassRecord()));
		Assert.True(s_pRegistryClass == ARRegistry_GetThisClass());
		Assert.Equal(1, ARRegistrySP_SetRuntimeClass(null));
		Assert.True(s_pRegistryClass == null);
	}
}
