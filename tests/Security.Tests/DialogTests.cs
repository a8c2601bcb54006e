/*
 * Tests the program's dialogs by building each one the way the program does, driving it with
 * window messages, and then checking window records, fields at fixed byte offsets and globals.
 * xUnit makes a new instance for each test, so the constructor's Idle runs before every test and
 * empties timers and queues that could otherwise feed a modal loop. H and R turn an object, or a
 * control embedded at an offset inside it, into its handle and window record. Dlg creates a
 * dialog. Cmd, Notify and Keys deliver WM_COMMAND, WM_NOTIFY and key-then-command sequences.
 */
using System;
using System.Threading;
using Xunit;
using static Module1;

public unsafe class DialogTests
{
	public DialogTests() => Idle();

	// Timers and posts that other tests left behind would keep a message loop from going idle.
	internal static void Idle()
	{
		// The call is made only for the handle it returns, and the loop takes that handle as its
		// upper bound. It visits every handle from 1 up to it, which relies on handles being given
		// out in increasing order.
		int last = CreateWindowExW(0u, null, null, 0u, 0, 0, 0, 0, 0, 0, null, null);
		for (int h = 1; h <= last; h++)
		{
			// A handle whose window is gone gives null, and ?. skips it.
			FindWindowRecord(h)?.Timers.Clear();
		}
		// 28 bytes is the size of a 32-bit MSG. With window 0 and flag 1 (PM_REMOVE), each pass
		// takes one message off the queue, so the empty loop ends once nothing is left.
		tagMSG* m = (tagMSG*)@new(28);
		while (PeekMessageW(m, 0, 0u, 0u, 1u) != 0)
		{
		}
		delete(m);
	}

	/// <summary>
	/// Reads the int 32 bytes past the object plus off, which is where a CWnd-style object keeps
	/// its window handle. For example, H(d, 148) reads d + 180, the handle of the control embedded
	/// at +148.
	/// </summary>
	static int H(void* o, int off = 0) => *(int*)((nint)o + off + 32);

	/// <summary>
	/// Gives null once the window has been destroyed, and the tests use this to check closing.
	/// </summary>
	static WindowRecord R(void* o, int off = 0) => FindWindowRecord(H(o, off));

	// A dialog as the program makes one: its class record in the first four bytes, then Dialog_Create.
	static void* Dlg(int size, AFX_CLASSINFO* c, void* parent = null)
	{
		void* d = @new((uint)size);
		*(int*)d = (int)c;
		Dialog_Create((CDialog*)d, 0u, (CWnd*)parent);
		return d;
	}

	/// <summary>
	/// WM_COMMAND (273) carries the notification code in the high word and the id in the low word.
	/// For example, Cmd(p, 1088, 1) sends wParam 0x00010440.
	/// </summary>
	static int Cmd(void* d, uint id, uint code = 0) => SendMessageW(H(d), 273u, (code << 16) | id, 0);

	static int Notify(void* d, uint id, int code)
	{
		// A 12-byte NMHDR: slot 0 is left as allocated, slot 1 holds the control id and slot 2 the
		// notification code, and it is sent as WM_NOTIFY (78).
		int* nm = (int*)@new(12);
		nm[1] = (int)id;
		nm[2] = code;
		return SendMessageW(H(d), 78u, id, (nint)nm);
	}

	// The key, then the command that ends the dialog, through its loop: the end result says which came first.
	static int Keys(void* d, uint key, uint end)
	{
		// Both messages are posted, so they wait in the queue in order until RunModalLoop pumps
		// them. If the key (27 Escape, 13 Enter) did not end the dialog, the following command
		// ends it with end as the result.
		PostMessageW(H(d), 256u, key, 0);
		PostMessageW(H(d), 273u, end, 0);
		return RunModalLoop((CWnd*)d, 0u);
	}

	static void Swallows(int size, AFX_CLASSINFO* c)
	{
		// Escape would end a dialog with 2 and Enter with 1, so each key is paired with the other
		// code. Getting the posted command's id back proves that the key was swallowed.
		Assert.Equal(1, Keys(Dlg(size, c), 27u, 1u));
		Assert.Equal(2, Keys(Dlg(size, c), 13u, 2u));
	}

	static CEditTemplateDlg* Editor() => (CEditTemplateDlg*)Dlg(sizeof(CEditTemplateDlg), EditTemplateDlg_Class());

	static CStarPdfWatermarkDlg* MainDlg() => (CStarPdfWatermarkDlg*)Dlg(sizeof(CStarPdfWatermarkDlg), MainDlg_Class());

	[Fact]
	public void StartMakesMainDialogAndMainUiAndReturns()
	{
		// A 0 from Main is the normal start. The 96 at +68 of the UI object is the DPI slot that
		// MainDlgUI_SetDPI fills in MfcDataTests.
		Assert.Equal(0, Main());
		WindowRecord ui = FindWindowRecord(WindowWnd_GetHWND((DuiLib.CWindowWnd*)g_pMainDlgUI));
		CWnd* dlg = Wnd_FromHandle(ui.Parent);
		Assert.Equal((int)MainDlg_Class(), *(int*)dlg);
		Assert.Equal(1159, R(dlg, 152).Id);
		Assert.Equal(1004, R(dlg, 3188).Id);
		Assert.Equal(96, *(int*)((nint)g_pMainDlgUI + 68));
	}

	[Fact]
	public void RunHandsResultToMainUiAndControlsComeBackASecondLater()
	{
		CStarPdfWatermarkDlg* d = MainDlg();
		CMainDlgUI* ui = g_pMainDlgUI;
		// After BeginWatermark, +1896 is preset to -1, so reading 0 after the wait shows that the
		// worker thread wrote it.
		MainDlgUI_BeginWatermark(ui);
		*(int*)((nint)ui + 1896) = -1;
		// The wait is capped at 5000 ms. By the time the thread ends, the UI's timers must be
		// cleared and flag +1892 must still be off.
		WaitForSingleObject(CreateThread(null, 0u, &ProcessWatermarkProc, d, 0u, null), 5000u);
		Assert.Equal(0, *(int*)((nint)ui + 1896));
		Assert.Empty(FindWindowRecord(WindowWnd_GetHWND((DuiLib.CWindowWnd*)ui)).Timers);
		Assert.False(*(bool*)((nint)ui + 1892));
		tagMSG* m = (tagMSG*)@new(28);
		long end = Environment.TickCount64 + 3000;
		// Polls for up to 3 s for message 5037 on the dialog, sleeping 20 ms between tries.
		// Dispatching it is what must turn on the three flags at +1892, +1893 and +1894.
		while (PeekMessageW(m, H(d), 5037u, 5037u, 1u) == 0 && Environment.TickCount64 < end)
		{
			Thread.Sleep(20);
		}
		DispatchMessageW(m);
		Assert.True(*(bool*)((nint)ui + 1892) && *(bool*)((nint)ui + 1893) && *(bool*)((nint)ui + 1894));
	}

	[Fact]
	public void MainDialogKeepsCommand16AndPassesOthersOn()
	{
		CStarPdfWatermarkDlg* d = MainDlg();
		int h = H(d);
		// SC values with the low four bits set: 0x13 leaves the dialog restored, while 0xF023 acts
		// as SC_MINIMIZE (0xF020) and makes it iconic.
		SendMessageW(h, 274u, 0x13u, 0);
		Assert.False(R(d).Iconic);
		SendMessageW(h, 274u, 0xF023u, 0);
		Assert.True(R(d).Iconic);
		// WM_ERASEBKGND (20) gets 1, and WM_QUERYDRAGICON (55) must hand back the nonzero handle
		// kept at +6224.
		Assert.Equal(1, SendMessageW(h, 20u, 0u, 0));
		Assert.NotEqual(0, *(int*)((nint)d + 6224));
		Assert.Equal(*(int*)((nint)d + 6224), SendMessageW(h, 55u, 0u, 0));
		// A 40-byte MINMAXINFO whose int 6 is ptMinTrackSize.x. After WM_GETMINMAXINFO and a
		// WM_SIZE of 256x256 (lParam 0x01000100), it must still read 640.
		int* mmi = (int*)@new(40);
		mmi[6] = 640;
		SendMessageW(h, 36u, 0u, (nint)mmi);
		SendMessageW(h, 5u, 0u, 0x01000100);
		Assert.Equal(640, mmi[6]);
		// SC_CLOSE (0xF060) destroys the dialog, so R finds no record.
		SendMessageW(h, 274u, 0xF060u, 0);
		Assert.Null(R(d));
	}

	[Fact]
	public void EditorTabsShowOnePageAndOtherSelectionsChangeNothing()
	{
		CEditTemplateDlg* ed = Editor();
		// The tab control is embedded at +264, and +380 holds the page currently shown.
		CTabCtrl* tab = (CTabCtrl*)((nint)ed + 264);
		WindowRecord text = R(g_CpTextEditTempDlg), img = R(g_CpImgEditTempDlg);
		Assert.Equal(2, FindWindowRecord(H(tab)).Tabs.Count);
		Assert.True(text.Visible && !img.Visible);
		Assert.Equal((int)g_CpTextEditTempDlg, *(int*)((nint)ed + 380));
		TabCtrl_SetCurFocus(tab, 1);
		// -551 is TCN_SELCHANGE. The editor swaps pages only when this notification arrives, not
		// when the selection is set.
		Notify(ed, 1027u, -551);
		Assert.True(img.Visible && !text.Visible);
		Assert.Equal((int)g_CpImgEditTempDlg, *(int*)((nint)ed + 380));
		// Indexes 5 and -1 name no page, so the image page stays shown.
		foreach (int sel in new[] { 5, -1 })
		{
			TabCtrl_SetCurFocus(tab, sel);
			Notify(ed, 1027u, -551);
			Assert.True(img.Visible && !text.Visible);
		}
		TabCtrl_SetCurFocus(tab, 0);
		Notify(ed, 1027u, -551);
		Assert.True(text.Visible && !img.Visible);
		Assert.Equal((int)g_CpTextEditTempDlg, *(int*)((nint)ed + 380));
		// WM_CTLCOLORDLG (0x136) must return a nonzero brush.
		Assert.NotEqual(0, SendMessageW(H(ed), 0x136u, 0u, 0));
	}

	[Fact]
	public void ImagePageSetsGlobalsRefreshesPreviewAndForwardsToTextPage()
	{
		// Creating the editor fills g_CpImgEditTempDlg and g_CpTextEditTempDlg, the pages driven
		// below.
		Editor();
		CEditTempImgDlg* p = g_CpImgEditTempDlg;
		WindowRecord preview = R(p, 148);
		// Message 1029 (WM_USER+5) sets position 40 on the control at +380. The notification with
		// code -16 from id 1094 then makes the page store it and mark the preview at +148 for
		// repaint.
		SendMessageW(H(p, 380), 1029u, 1u, 40);
		Notify(p, 1094u, -16);
		Assert.Equal(40, g_nImageTransparencyVal);
		Assert.True(preview.UpdatePending);
		preview.UpdatePending = false;
		// Three CB_ADDSTRING (323) calls make index 2 valid for CB_SETCURSEL (334). The command
		// with code 1 from 1088 then copies 2 into g_nImageLocationVal.
		for (int i = 0; i < 3; i++)
		{
			SendMessageW(H(p, 1032), 323u, 0u, (char*)@new(2));
		}
		SendMessageW(H(p, 1032), 334u, 2u, 0);
		Cmd(p, 1088u, 1u);
		Assert.Equal(2, g_nImageLocationVal);
		Assert.True(preview.UpdatePending);
		// Commands 1086 and 32775 are forwarded to the text page, which records -1 at +148 and the
		// command id at +152.
		Cmd(p, 1086u, 1u);
		Assert.Equal(-1, *(int*)((nint)g_CpTextEditTempDlg + 148));
		Cmd(p, 32775u);
		Assert.Equal(32775, *(int*)((nint)g_CpTextEditTempDlg + 152));
		CMenu* menu = (CMenu*)@new(8);
		Assert.Equal(1, Menu_LoadMenu(menu, 130u));
		Assert.NotEqual(0, *(int*)((nint)menu + 4));
		Swallows(sizeof(CEditTempImgDlg), EditTempImgDlg_Class());
	}

	[Fact]
	public void ResizingOptionsEnableTheirControls()
	{
		void* d = Dlg(sizeof(CImgResizingSettingDlg), ImgResizingSettingDlg_Class());
		// Each option id is clicked in turn and the controls at +380 and +496 are checked: 1169
		// enables only the second, 1168 only the first and 1170 both.
		foreach ((uint id, bool first, bool second) in new[] { (1169u, false, true), (1168u, true, false), (1170u, true, true) })
		{
			Cmd(d, id);
			Assert.Equal((first, second), (R(d, 380).Enabled, R(d, 496).Enabled));
		}
	}

	[Fact]
	public void OutputPreviewKeepsSizeReleasesCaptureAndPassesDrawingOn()
	{
		COutputPreviewDlg* d = (COutputPreviewDlg*)Dlg(sizeof(COutputPreviewDlg), OutputPreviewDlg_Class());
		OutputPreviewDlg_SetImageSize(d, 320, 200);
		Assert.Equal((320, 200), (*(int*)((nint)d + 1324), *(int*)((nint)d + 1328)));
		// Capture is set first so the WM_LBUTTONUP (514) handler has something to release.
		SetCapture(H(d));
		SendMessageW(H(d), 514u, 0u, 0x00050005);
		Assert.Equal(0u, GetCapture());
		Assert.Equal(1, SendMessageW(H(d), 20u, 0u, 0));
		// WM_DRAWITEM (43) for control 1142 with no struct returns 0.
		Assert.Equal(0, SendMessageW(H(d), 43u, 1142u, 0));
	}

	[Fact]
	public void PreferencesShowTheirGeneralPageOnTab0AndItsClicksWork()
	{
		CPreferenceDlg* d = (CPreferenceDlg*)Dlg(sizeof(CPreferenceDlg), PreferenceDlg_Class());
		// The general page is embedded at +268 and the tab control at +152, and +1112 points at
		// the page shown.
		void* page = (void*)((nint)d + 268);
		Assert.Equal(H(d), R(page).Parent);
		Assert.True(R(page).Visible);
		Assert.Equal((int)page, *(int*)((nint)d + 1112));
		// The page is hidden by hand, so only the tab-0 notification can make it visible again.
		Wnd_ShowWindow((CWnd*)page, 0);
		TabCtrl_SetCurFocus((CTabCtrl*)((nint)d + 152), 2);
		Notify(d, 1027u, -551);
		Assert.False(R(page).Visible);
		TabCtrl_SetCurFocus((CTabCtrl*)((nint)d + 152), 0);
		Notify(d, 1027u, -551);
		Assert.True(R(page).Visible);
		// Order matters: 1018 then 1020 disable both controls at +496 and +728, 1026 enables only
		// +496, and 1022 then enables +728.
		Cmd(page, 1018u);
		Cmd(page, 1020u);
		Assert.False(R(page, 496).Enabled || R(page, 728).Enabled);
		Cmd(page, 1026u);
		Assert.True(R(page, 496).Enabled && !R(page, 728).Enabled);
		Cmd(page, 1022u);
		Assert.True(R(page, 728).Enabled);
		Swallows(sizeof(CPreferenceDlg), PreferenceDlg_Class());
		Swallows(sizeof(CGeneralConfDlg), GeneralConfDlg_Class());
	}

	[Fact]
	public void AddDialogsTakeTheStoredNameAsTitle()
	{
		foreach ((int size, nint c) in new[] { (sizeof(CAddNewLayerDlg), (nint)AddNewLayerDlg_Class()), (sizeof(CAddNewTempDlg), (nint)AddNewTempDlg_Class()) })
		{
			// The name must be in the CString at +264 before Dialog_Create runs, which is why Dlg,
			// which creates at once, is not used here.
			void* d = @new((uint)size);
			*(int*)d = (int)c;
			fixed (char* s = "Layer 2")
			{
				CString_Assign((ATL.CStringT*)((nint)d + 264), s);
			}
			Dialog_Create((CDialog*)d, 0u, null);
			Assert.Equal("Layer 2", R(d).Text);
			Assert.Equal(1, R(d, 148).Id);
		}
	}

	[Fact]
	public void MessageBoxBindsItsControlsAndFreesItsBitmapOnDestroy()
	{
		void* d = Dlg(sizeof(CCustomMsgBoxDlg), CustomMsgBoxDlg_Class());
		Assert.Equal((1152, 1151, 1, 1150), (R(d, 148).Id, R(d, 264).Id, R(d, 380).Id, R(d, 496).Id));
		// Loading bitmap 200 into the CBitmap at +612 puts a handle at +616, and destroying the
		// window must set it back to 0.
		LoadBitmap((CBitmap*)((nint)d + 612), 200u);
		Assert.NotEqual(0, *(int*)((nint)d + 616));
		fixed (char* s = "text")
		{
			Assert.Equal(1, Wnd_MessageBox((CWnd*)d, s, null, 0u));
		}
		DestroyWindow(H(d));
		Assert.Equal(0, *(int*)((nint)d + 616));
	}

	[Fact]
	public void AppAnswersRestartAndRecoveryAndDetectsNT()
	{
		CWinApp* app = AfxGetApp();
		Assert.Equal((int)App_Class(), *(int*)app);
		*(int*)((nint)app + 172) = 0x25;
		// 0x25 is 0x20 | 0x04 | 0x01. Each query returns its own bit (32, then 4), the unset ones
		// return 0, and SupportsRestartManager returns 1.
		Assert.Equal((32, 0, 0, 4, 0, 1), (WinApp_RestoreAutosavedFilesAtRestart(app), WinApp_ReopenPreviousFilesAtRestart(app), WinApp_SupportsAutosaveAtRestart(app), WinApp_SupportsAutosaveAtInterval(app), WinApp_SupportsApplicationRecovery(app), WinApp_SupportsRestartManager(app)));
		*(int*)((nint)app + 172) = 0;
		// The flags at +172 are back to 0 here, and the app object is shared with later tests.
		Assert.Equal((5000u, 0u, 1), (WinApp_GetRecoveryPingInterval(app), WinApp_GetRestartFlags(app), WinApp_AlwaysTrue(app)));
		Assert.True(WinApp_GetRecoveryParameter(app) == null);
		// g_bNT is cleared first, so true afterwards can only come from DetectWindowsNT.
		g_bNT = false;
		DetectWindowsNT();
		Assert.True(g_bNT);
		g_nStoredValue = 7;
		Assert.Equal(7, GetStoredValue());
		// Reset because these globals outlive the test.
		g_nStoredValue = 0;
	}
}
