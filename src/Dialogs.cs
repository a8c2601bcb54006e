/*
 * Sets up the application and its dialogs. A static constructor creates and registers the app
 * object, and App_InitInstance builds the main dialog, runs it in a modal loop and then shuts
 * logging down. The main dialog's OnInitDialog creates the main UI into g_pMainDlgUI, which
 * MainDlg_ProcessWatermark later reads, so it must run first. The template editor creates its text
 * and image pages into two globals, the preference dialog builds its general page inside its own
 * memory, and each marks a current page at a fixed offset. Each class's message map and class
 * record is built lazily, as for the controls.
 */
using System.Runtime.InteropServices;

// The text template page: +148 combo 1086's selection (EditTempTextDlg_SetComboSelection), +152 the last command forwarded to it.
[StructLayout(LayoutKind.Sequential, Size = 156)] internal struct CEditTempTextDlg { }

internal partial class Module1
{
	/// <summary>
	/// Set by MainDlg_OnInitDialog and read by MainDlg_ProcessWatermark; null until the main dialog
	/// has initialised.
	/// </summary>
	internal static unsafe CMainDlgUI* g_pMainDlgUI;
	/// <summary>
	/// Both page pointers are set by EditTemplateDlg_OnInitDialog; the editor's select methods copy
	/// them, so before that they copy null.
	/// </summary>
	internal static unsafe CEditTempTextDlg* g_CpTextEditTempDlg;
	internal static unsafe CEditTempImgDlg* g_CpImgEditTempDlg;
	internal static int g_nImageTransparencyVal;
	internal static int g_nImageLocationVal;
	internal static bool g_bNT;
	internal static int g_nStoredValue;

	/// <summary>
	/// Message maps and class records, each built by its getter on the first call and then returned
	/// unchanged.
	/// </summary>
	static unsafe AFX_MSGMAP* s_AddNewLayerDlgMessageMap, s_AddNewTempDlgMessageMap, s_CustomMsgBoxDlgMessageMap, s_EditTempImgDlgMessageMap, s_EditTemplateDlgMessageMap, s_GeneralConfDlgMessageMap, s_ImgResizingSettingDlgMessageMap, s_OutputPreviewDlgMessageMap, s_PreferenceDlgMessageMap, s_StarPDFWatermarkAppMessageMap, s_MainDlgMessageMap, s_textMap;
	static unsafe AFX_CLASSINFO* s_addLayer, s_addTemp, s_msgBox, s_imgPage, s_textPage, s_editor, s_general, s_resizing, s_preview, s_pref, s_mainDlg, s_app;

	// The program's global initialisers: the app object, g_bNT, and the app's ending registered for the exit.
	static unsafe Module1()
	{
		// The app object gets its class record in its first int, as the dialogs below do, and its
		// pointer is stored at +4 of the module state before any dialog exists.
		void* app = @new((uint)sizeof(CStarPDFWatermarkApp));
		*(int*)app = (int)App_Class();
		*(int*)((nint)AfxGetModuleState() + 4) = (int)app;
		DetectWindowsNT();
		RegisterAtExit();
	}

	// The app's ending: its destructor hands on to CWinApp's.
	internal static unsafe void DestroyTheApp()
	{
		StarPDFWatermarkApp_CallBase((CStarPDFWatermarkApp*)AfxGetApp());
	}

	internal static unsafe AFX_CLASSINFO* App_Class()
	{
		if (s_app == null)
		{
			// Only the message-map getter and InitInstance slots are filled; the three dialog
			// slots stay 0.
			s_app = AfxClass((nint)(delegate*<CStarPDFWatermarkApp*, AFX_MSGMAP*>)&StarPDFWatermarkApp_GetMessageMap, 0, 0, 0, (nint)(delegate*<CStarPDFWatermarkApp*, int>)&App_InitInstance);
		}
		return s_app;
	}

	internal static unsafe AFX_MSGMAP* StarPDFWatermarkApp_GetThisMessageMap()
	{
		if (s_StarPDFWatermarkAppMessageMap == null)
		{
			// An empty map: the app class handles no messages of its own.
			s_StarPDFWatermarkAppMessageMap = AfxMessageMap();
		}
		return s_StarPDFWatermarkAppMessageMap;
	}

	// No dialog template ships, so the template ids passed to Dialog_Create are 0.
	internal static unsafe int App_InitInstance(CStarPDFWatermarkApp* self)
	{
		// 6228 bytes, the main dialog's size; its first int gets the class record on the next
		// line, before Dialog_Create is called.
		CStarPdfWatermarkDlg* dlg = (CStarPdfWatermarkDlg*)@new((uint)sizeof(CStarPdfWatermarkDlg));
		*(int*)dlg = (int)MainDlg_Class();
		// With no parent, the main dialog is top-level.
		Dialog_Create((CDialog*)dlg, 0u, null);
		// Blocks until the dialog's loop ends; only then is logging shut down, so logging is still
		// open during the dialog's whole life.
		RunModalLoop((CWnd*)dlg, 0u);
		ShutdownLog4cplus();
		// 0: the dialog is done, so the app ends.
		return 0;
	}

	internal static unsafe AFX_CLASSINFO* MainDlg_Class()
	{
		if (s_mainDlg == null)
		{
			// Map, data-exchange and OnInitDialog slots; no pre-translate handler.
			s_mainDlg = AfxClass((nint)(delegate*<CStarPdfWatermarkDlg*, AFX_MSGMAP*>)&MainDlg_GetMessageMap, (nint)(delegate*<CStarPdfWatermarkDlg*, CDataExchange*, void>)&MainDlg_DoDataExchange, (nint)(delegate*<CStarPdfWatermarkDlg*, int>)&MainDlg_OnInitDialog, 0, 0);
		}
		return s_mainDlg;
	}

	internal static unsafe AFX_MSGMAP* MainDlg_GetThisMessageMap()
	{
		if (s_MainDlgMessageMap == null)
		{
			// 5037 is above WM_USER, so it is a message the program defines; its handler gets both
			// parameters and returns an int. The others are WM_SYSCOMMAND (274), WM_ERASEBKGND
			// (20), WM_QUERYDRAGICON (55), WM_SIZE (5) and WM_GETMINMAXINFO (36).
			s_MainDlgMessageMap = AfxMessageMap(
				(274u, 0u, 0u, AfxSig.vwl, (nint)(delegate*<CStarPdfWatermarkDlg*, uint, int, void>)&MainDlg_OnSysCommand),
				(20u, 0u, 0u, AfxSig.iD, (nint)(delegate*<CStarPdfWatermarkDlg*, CDC*, int>)&MainDlg_OnEraseBkgnd),
				(55u, 0u, 0u, AfxSig.hv, (nint)(delegate*<CStarPdfWatermarkDlg*, HICON__*>)&MainDlg_OnQueryDragIcon),
				(5037u, 0u, 0u, AfxSig.lwl, (nint)(delegate*<CStarPdfWatermarkDlg*, uint, int, int>)&MainDlg_OnEnableControls),
				(5u, 0u, 0u, AfxSig.vwii, (nint)(delegate*<CStarPdfWatermarkDlg*, uint, int, int, void>)&MainDlg_OnSize),
				(36u, 0u, 0u, AfxSig.vMMI, (nint)(delegate*<CStarPdfWatermarkDlg*, tagMINMAXINFO*, void>)&MainDlg_OnGetMinMaxInfo));
		}
		return s_MainDlgMessageMap;
	}

	// The icon at +6224 (128, the app's main icon) is what the drag-icon handler answers.
	internal static unsafe int MainDlg_OnInitDialog(CStarPdfWatermarkDlg* self)
	{
		// The base dialog's setup runs first, before the icon and the main UI are made.
		Dialog_OnInitDialog((CDialog*)self);
		*(int*)((nint)self + 6224) = (int)WinApp_LoadIcon(AfxGetApp(), 128u);
		// 1904 bytes; its window is then created owned by the dialog's handle at +32.
		g_pMainDlgUI = (CMainDlgUI*)@new((uint)sizeof(CMainDlgUI));
		WindowWnd_Create((DuiLib.CWindowWnd*)g_pMainDlgUI, (HWND__*)(*(int*)((nint)self + 32)), null);
		// The DPI is set before centring, from the main monitor's value.
		MainDlgUI_SetDPI(g_pMainDlgUI, DPI_GetMainMonitorDPI());
		MainDlgUI_CenterWindow(g_pMainDlgUI);
		// Returning 1 lets Windows give focus to the first control.
		return 1;
	}

	// The main UI's three controls: enabled flags at +1892, +1893, +1894; the last run's result at +1896.
	internal static unsafe void MainDlgUI_EnableFirstControl(CMainDlgUI* self, bool bEnable)
	{
		*(bool*)((nint)self + 1892) = bEnable;
	}

	internal static unsafe void MainDlgUI_EnableSecondControl(CMainDlgUI* self, bool bEnable)
	{
		*(bool*)((nint)self + 1893) = bEnable;
	}

	internal static unsafe void MainDlgUI_EnableThirdControl(CMainDlgUI* self, bool bEnable)
	{
		*(bool*)((nint)self + 1894) = bEnable;
	}

	internal static unsafe void MainDlgUI_SetWatermarkResult(CMainDlgUI* self, int wm_res)
	{
		*(int*)((nint)self + 1896) = wm_res;
	}

	// The engine is not in the files: with nothing to work on, a run does nothing and answers 0.
	internal static unsafe int DoWatermark(CStarPdfWatermarkDlg* self, void* pSrc, void* pDst, int nIndex, int nMode)
	{
		return 0;
	}

	internal static unsafe void MainDlg_ProcessWatermark(CStarPdfWatermarkDlg* self)
	{
		// DoWatermark runs first and its result goes to the main UI's EndWatermark, so
		// g_pMainDlgUI must already be set by MainDlg_OnInitDialog.
		MainDlgUI_EndWatermark(g_pMainDlgUI, DoWatermark(self, null, null, 0, 0));
		// CreateThread returns at once; DelayedNotifyProc runs on its own thread with the dialog
		// as its one argument, so the dialog must still exist when it runs.
		CreateThread(null, 0u, &DelayedNotifyProc, self, 0u, null);
	}

	internal static unsafe AFX_CLASSINFO* EditTemplateDlg_Class()
	{
		if (s_editor == null)
		{
			// Map, data-exchange and OnInitDialog slots.
			s_editor = AfxClass((nint)(delegate*<CEditTemplateDlg*, AFX_MSGMAP*>)&EditTemplateDlg_GetMessageMap, (nint)(delegate*<CEditTemplateDlg*, CDataExchange*, void>)&EditTemplateDlg_DoDataExchange, (nint)(delegate*<CEditTemplateDlg*, int>)&EditTemplateDlg_OnInitDialog, 0, 0);
		}
		return s_editor;
	}

	internal static unsafe AFX_MSGMAP* EditTemplateDlg_GetThisMessageMap()
	{
		if (s_EditTemplateDlgMessageMap == null)
		{
			// WM_CTLCOLOR (25) for control colours, and WM_NOTIFY (78) with TCN_SELCHANGE (-551)
			// from tab control 1027 to switch pages.
			s_EditTemplateDlgMessageMap = AfxMessageMap(
				(25u, 0u, 0u, AfxSig.hDWw, (nint)(delegate*<CEditTemplateDlg*, CDC*, CWnd*, uint, HBRUSH__*>)&EditTemplateDlg_OnCtlColor),
				(78u, unchecked((uint)-551), 1027u, AfxSig.vNMHDRpl, (nint)(delegate*<CEditTemplateDlg*, tagNMHDR*, int*, void>)&EditTemplateDlg_OnTabSelChange));
		}
		return s_EditTemplateDlgMessageMap;
	}

	internal static unsafe int EditTemplateDlg_OnInitDialog(CEditTemplateDlg* self)
	{
		Dialog_OnInitDialog((CDialog*)self);
		// The text page takes 156 bytes, gets its class record in its first int, and is then
		// created as a child of the editor.
		g_CpTextEditTempDlg = (CEditTempTextDlg*)@new((uint)sizeof(CEditTempTextDlg));
		*(int*)g_CpTextEditTempDlg = (int)EditTempTextDlg_Class();
		Dialog_Create((CDialog*)g_CpTextEditTempDlg, 0u, (CWnd*)self);
		// The image page is made the same way and stored in the other global.
		g_CpImgEditTempDlg = (CEditTempImgDlg*)@new((uint)sizeof(CEditTempImgDlg));
		*(int*)g_CpImgEditTempDlg = (int)EditTempImgDlg_Class();
		Dialog_Create((CDialog*)g_CpImgEditTempDlg, 0u, (CWnd*)self);
		// The tab labels are resources that aren't in the files: the tabs get empty ones.
		char* label = (char*)@new(2u);
		// The tab control lives at +264 of the editor; both tabs share one two-byte label buffer,
		// and -1 means no image.
		TabCtrl_InsertItem((CTabCtrl*)((nint)self + 264), 0, label, -1);
		TabCtrl_InsertItem((CTabCtrl*)((nint)self + 264), 1, label, -1);
		// Only the text page is made current and shown here.
		EditTemplateDlg_SelectTextPage(self);
		Wnd_ShowWindow((CWnd*)g_CpTextEditTempDlg, 5);
		return 1;
	}

	// +380: the editor's current page.
	internal static unsafe void EditTemplateDlg_SelectTextPage(CEditTemplateDlg* self)
	{
		*(int*)((nint)self + 380) = (int)g_CpTextEditTempDlg;
	}

	/// <summary>
	/// Stores g_CpImgEditTempDlg as the current page; this is null if the editor has not
	/// initialised.
	/// </summary>
	internal static unsafe void EditTemplateDlg_SelectImagePage(CEditTemplateDlg* self)
	{
		*(int*)((nint)self + 380) = (int)g_CpImgEditTempDlg;
	}

	internal static unsafe AFX_CLASSINFO* EditTempTextDlg_Class()
	{
		if (s_textPage == null)
		{
			s_textPage = AfxClass((nint)(delegate*<CEditTempTextDlg*, AFX_MSGMAP*>)&EditTempTextDlg_GetMessageMap, 0, 0, 0, 0);
		}
		return s_textPage;
	}

	/// <summary>
	/// This getter takes the page itself and caches its map in s_textMap.
	/// </summary>
	internal static unsafe AFX_MSGMAP* EditTempTextDlg_GetMessageMap(CEditTempTextDlg* self)
	{
		if (s_textMap == null)
		{
			// One handler serves commands 32774, 32775 and 32776 and records the id, so after
			// 32775 arrives, +152 holds 32775.
			nint pfn = (nint)(delegate*<CEditTempTextDlg*, uint, void>)&EditTempTextDlg_OnCommand;
			s_textMap = AfxMessageMap((273u, 0u, 32774u, AfxSig.vw, pfn), (273u, 0u, 32775u, AfxSig.vw, pfn), (273u, 0u, 32776u, AfxSig.vw, pfn));
		}
		return s_textMap;
	}

	/// <summary>
	/// Overwrites the stored id on each command; no earlier one is kept.
	/// </summary>
	internal static unsafe void EditTempTextDlg_OnCommand(CEditTempTextDlg* self, uint nID)
	{
		*(int*)((nint)self + 152) = (int)nID;
	}

	internal static unsafe void EditTempTextDlg_SetComboSelection(CEditTempTextDlg* self, int nVal)
	{
		*(int*)((nint)self + 148) = nVal;
	}

	internal static unsafe AFX_CLASSINFO* EditTempImgDlg_Class()
	{
		if (s_imgPage == null)
		{
			// Map, data-exchange and pre-translate slots.
			s_imgPage = AfxClass((nint)(delegate*<CEditTempImgDlg*, AFX_MSGMAP*>)&EditTempImgDlg_GetMessageMap, (nint)(delegate*<CEditTempImgDlg*, CDataExchange*, void>)&EditTempImgDlg_DoDataExchange, 0, (nint)(delegate*<CEditTempImgDlg*, tagMSG*, int>)&EditTempImgDlg_PreTranslateMessage, 0);
		}
		return s_imgPage;
	}

	internal static unsafe AFX_MSGMAP* EditTempImgDlg_GetThisMessageMap()
	{
		if (s_EditTempImgDlgMessageMap == null)
		{
			// Each of the three commands has its own forwarding handler here. Controls 1086 and
			// 1088 are handled on notification code 1, and 1094 on NM_RELEASEDCAPTURE (-16), sent
			// when the control releases the mouse, as at the end of a drag.
			s_EditTempImgDlgMessageMap = AfxMessageMap(
				(273u, 0u, 32774u, AfxSig.vv, (nint)(delegate*<CEditTempImgDlg*, void>)&EditTempImgDlg_ForwardCommand32774),
				(273u, 0u, 32775u, AfxSig.vv, (nint)(delegate*<CEditTempImgDlg*, void>)&EditTempImgDlg_ForwardCommand32775),
				(273u, 0u, 32776u, AfxSig.vv, (nint)(delegate*<CEditTempImgDlg*, void>)&EditTempImgDlg_ForwardCommand32776),
				(273u, 1u, 1086u, AfxSig.vv, (nint)(delegate*<CEditTempImgDlg*, void>)&EditTempImgDlg_OnCombo1086Changed),
				(273u, 1u, 1088u, AfxSig.vv, (nint)(delegate*<CEditTempImgDlg*, void>)&EditTempImgDlg_OnImageLocationChanged),
				(78u, unchecked((uint)-16), 1094u, AfxSig.vNMHDRpl, (nint)(delegate*<CEditTempImgDlg*, tagNMHDR*, int*, void>)&EditTempImgDlg_OnTransparencyChanged));
		}
		return s_EditTempImgDlgMessageMap;
	}

	// The preview is control 1125 at +148 (its window at +180), the control the template editor binds under the same id.
	internal static unsafe void EditTempImgDlg_UpdatePreview(CEditTempImgDlg* self)
	{
		// Repaints the whole preview with its background erased.
		InvalidateRect(*(int*)((nint)self + 180), null, 1);
	}

	internal static unsafe AFX_CLASSINFO* AddNewLayerDlg_Class()
	{
		if (s_addLayer == null)
		{
			// Map, data-exchange and OnInitDialog slots.
			s_addLayer = AfxClass((nint)(delegate*<CAddNewLayerDlg*, AFX_MSGMAP*>)&AddNewLayerDlg_GetMessageMap, (nint)(delegate*<CAddNewLayerDlg*, CDataExchange*, void>)&AddNewLayerDlg_DoDataExchange, (nint)(delegate*<CAddNewLayerDlg*, int>)&AddNewLayerDlg_OnInitDialog, 0, 0);
		}
		return s_addLayer;
	}

	internal static unsafe AFX_MSGMAP* AddNewLayerDlg_GetThisMessageMap()
	{
		if (s_AddNewLayerDlgMessageMap == null)
		{
			// WM_CTLCOLOR (25) and owner-drawn items through WM_DRAWITEM (43); AddNewTempDlg has
			// the same two entries.
			s_AddNewLayerDlgMessageMap = AfxMessageMap(
				(25u, 0u, 0u, AfxSig.hDWw, (nint)(delegate*<CAddNewLayerDlg*, CDC*, CWnd*, uint, HBRUSH__*>)&AddNewLayerDlg_OnCtlColor),
				(43u, 0u, 0u, AfxSig.viDIS, (nint)(delegate*<CAddNewLayerDlg*, int, tagDRAWITEMSTRUCT*, void>)&AddNewLayerDlg_OnDrawItem));
		}
		return s_AddNewLayerDlgMessageMap;
	}

	internal static unsafe AFX_CLASSINFO* AddNewTempDlg_Class()
	{
		if (s_addTemp == null)
		{
			s_addTemp = AfxClass((nint)(delegate*<CAddNewTempDlg*, AFX_MSGMAP*>)&AddNewTempDlg_GetMessageMap, (nint)(delegate*<CAddNewTempDlg*, CDataExchange*, void>)&AddNewTempDlg_DoDataExchange, (nint)(delegate*<CAddNewTempDlg*, int>)&AddNewTempDlg_OnInitDialog, 0, 0);
		}
		return s_addTemp;
	}

	internal static unsafe AFX_MSGMAP* AddNewTempDlg_GetThisMessageMap()
	{
		if (s_AddNewTempDlgMessageMap == null)
		{
			s_AddNewTempDlgMessageMap = AfxMessageMap(
				(25u, 0u, 0u, AfxSig.hDWw, (nint)(delegate*<CAddNewTempDlg*, CDC*, CWnd*, uint, HBRUSH__*>)&AddNewTempDlg_OnCtlColor),
				(43u, 0u, 0u, AfxSig.viDIS, (nint)(delegate*<CAddNewTempDlg*, int, tagDRAWITEMSTRUCT*, void>)&AddNewTempDlg_OnDrawItem));
		}
		return s_AddNewTempDlgMessageMap;
	}

	internal static unsafe AFX_CLASSINFO* CustomMsgBoxDlg_Class()
	{
		if (s_msgBox == null)
		{
			// Map and data-exchange slots only; no OnInitDialog.
			s_msgBox = AfxClass((nint)(delegate*<CCustomMsgBoxDlg*, AFX_MSGMAP*>)&CustomMsgBoxDlg_GetMessageMap, (nint)(delegate*<CCustomMsgBoxDlg*, CDataExchange*, void>)&CustomMsgBoxDlg_DoDataExchange, 0, 0, 0);
		}
		return s_msgBox;
	}

	internal static unsafe AFX_MSGMAP* CustomMsgBoxDlg_GetThisMessageMap()
	{
		if (s_CustomMsgBoxDlgMessageMap == null)
		{
			// Adds WM_DESTROY (2) to the colour and draw-item pair.
			s_CustomMsgBoxDlgMessageMap = AfxMessageMap(
				(25u, 0u, 0u, AfxSig.hDWw, (nint)(delegate*<CCustomMsgBoxDlg*, CDC*, CWnd*, uint, HBRUSH__*>)&CustomMsgBoxDlg_OnCtlColor),
				(43u, 0u, 0u, AfxSig.viDIS, (nint)(delegate*<CCustomMsgBoxDlg*, int, tagDRAWITEMSTRUCT*, void>)&CustomMsgBoxDlg_OnDrawItem),
				(2u, 0u, 0u, AfxSig.vv, (nint)(delegate*<CCustomMsgBoxDlg*, void>)&CustomMsgBoxDlg_OnDestroy));
		}
		return s_CustomMsgBoxDlgMessageMap;
	}

	internal static unsafe AFX_CLASSINFO* GeneralConfDlg_Class()
	{
		if (s_general == null)
		{
			s_general = AfxClass((nint)(delegate*<CGeneralConfDlg*, AFX_MSGMAP*>)&GeneralConfDlg_GetMessageMap, (nint)(delegate*<CGeneralConfDlg*, CDataExchange*, void>)&GeneralConfDlg_DoDataExchange, 0, (nint)(delegate*<CGeneralConfDlg*, tagMSG*, int>)&GeneralConfDlg_PreTranslateMessage, 0);
		}
		return s_general;
	}

	// Each pair of clicks drives one control: 1020 and 1022 (its neighbours) disable and enable 1021 (+728); 1018 and
	// 1026 disable and enable 1025 (+496). The handler that only calls Default takes WM_PAINT.
	internal static unsafe AFX_MSGMAP* GeneralConfDlg_GetThisMessageMap()
	{
		if (s_GeneralConfDlgMessageMap == null)
		{
			s_GeneralConfDlgMessageMap = AfxMessageMap(
				(15u, 0u, 0u, AfxSig.vv, (nint)(delegate*<CGeneralConfDlg*, void>)&GeneralConfDlg_CallDefault),
				(273u, 0u, 1018u, AfxSig.vv, (nint)(delegate*<CGeneralConfDlg*, void>)&GeneralConfDlg_DisableControl),
				(273u, 0u, 1026u, AfxSig.vv, (nint)(delegate*<CGeneralConfDlg*, void>)&GeneralConfDlg_EnableControl),
				(273u, 0u, 1020u, AfxSig.vv, (nint)(delegate*<CGeneralConfDlg*, void>)&GeneralConfDlg_DisableControl1021),
				(273u, 0u, 1022u, AfxSig.vv, (nint)(delegate*<CGeneralConfDlg*, void>)&GeneralConfDlg_EnableControl1021));
		}
		return s_GeneralConfDlgMessageMap;
	}

	internal static unsafe AFX_CLASSINFO* ImgResizingSettingDlg_Class()
	{
		if (s_resizing == null)
		{
			s_resizing = AfxClass((nint)(delegate*<CImgResizingSettingDlg*, AFX_MSGMAP*>)&ImgResizingSettingDlg_GetMessageMap, (nint)(delegate*<CImgResizingSettingDlg*, CDataExchange*, void>)&ImgResizingSettingDlg_DoDataExchange, 0, 0, 0);
		}
		return s_resizing;
	}

	// The three options in id order: 1168 the first only, 1169 the second only, 1170 (not bound) both.
	internal static unsafe AFX_MSGMAP* ImgResizingSettingDlg_GetThisMessageMap()
	{
		if (s_ImgResizingSettingDlgMessageMap == null)
		{
			s_ImgResizingSettingDlgMessageMap = AfxMessageMap(
				(15u, 0u, 0u, AfxSig.vv, (nint)(delegate*<CImgResizingSettingDlg*, void>)&ImgResizingSettingDlg_CallDefault),
				(273u, 0u, 1168u, AfxSig.vv, (nint)(delegate*<CImgResizingSettingDlg*, void>)&ImgResizingSettingDlg_EnableFirstOnly),
				(273u, 0u, 1169u, AfxSig.vv, (nint)(delegate*<CImgResizingSettingDlg*, void>)&ImgResizingSettingDlg_EnableSecondOnly),
				(273u, 0u, 1170u, AfxSig.vv, (nint)(delegate*<CImgResizingSettingDlg*, void>)&ImgResizingSettingDlg_EnableBoth));
		}
		return s_ImgResizingSettingDlgMessageMap;
	}

	internal static unsafe AFX_CLASSINFO* OutputPreviewDlg_Class()
	{
		if (s_preview == null)
		{
			s_preview = AfxClass((nint)(delegate*<COutputPreviewDlg*, AFX_MSGMAP*>)&OutputPreviewDlg_GetMessageMap, (nint)(delegate*<COutputPreviewDlg*, CDataExchange*, void>)&OutputPreviewDlg_DoDataExchange, 0, 0, 0);
		}
		return s_preview;
	}

	internal static unsafe AFX_MSGMAP* OutputPreviewDlg_GetThisMessageMap()
	{
		if (s_OutputPreviewDlgMessageMap == null)
		{
			// WM_SIZE, WM_LBUTTONUP, WM_ERASEBKGND and WM_DRAWITEM.
			s_OutputPreviewDlgMessageMap = AfxMessageMap(
				(5u, 0u, 0u, AfxSig.vwii, (nint)(delegate*<COutputPreviewDlg*, uint, int, int, void>)&OutputPreviewDlg_OnSize),
				(514u, 0u, 0u, AfxSig.vwp, (nint)(delegate*<COutputPreviewDlg*, uint, CPoint, void>)&OutputPreviewDlg_OnLButtonUp),
				(20u, 0u, 0u, AfxSig.iD, (nint)(delegate*<COutputPreviewDlg*, CDC*, int>)&OutputPreviewDlg_OnEraseBkgnd),
				(43u, 0u, 0u, AfxSig.viDIS, (nint)(delegate*<COutputPreviewDlg*, int, tagDRAWITEMSTRUCT*, void>)&OutputPreviewDlg_OnDrawItem));
		}
		return s_OutputPreviewDlgMessageMap;
	}

	internal static unsafe AFX_CLASSINFO* PreferenceDlg_Class()
	{
		if (s_pref == null)
		{
			// The only dialog in this file that fills the map, data-exchange, OnInitDialog and
			// pre-translate slots alike.
			s_pref = AfxClass((nint)(delegate*<CPreferenceDlg*, AFX_MSGMAP*>)&PreferenceDlg_GetMessageMap, (nint)(delegate*<CPreferenceDlg*, CDataExchange*, void>)&PreferenceDlg_DoDataExchange, (nint)(delegate*<CPreferenceDlg*, int>)&PreferenceDlg_OnInitDialog, (nint)(delegate*<CPreferenceDlg*, tagMSG*, int>)&PreferenceDlg_PreTranslateMessage, 0);
		}
		return s_pref;
	}

	internal static unsafe AFX_MSGMAP* PreferenceDlg_GetThisMessageMap()
	{
		if (s_PreferenceDlgMessageMap == null)
		{
			// The same tab id and notification as the template editor.
			s_PreferenceDlgMessageMap = AfxMessageMap(
				(78u, unchecked((uint)-551), 1027u, AfxSig.vNMHDRpl, (nint)(delegate*<CPreferenceDlg*, tagNMHDR*, int*, void>)&PreferenceDlg_OnTabSelChange));
		}
		return s_PreferenceDlgMessageMap;
	}

	// The general page is embedded at +268; it is made current and shown, as tab 0 shows it.
	internal static unsafe int PreferenceDlg_OnInitDialog(CPreferenceDlg* self)
	{
		// The base dialog's setup runs first.
		Dialog_OnInitDialog((CDialog*)self);
		*(int*)((nint)self + 268) = (int)GeneralConfDlg_Class();
		// The general page is not allocated: it is built in place at +268, so it lives and is
		// freed with the preference dialog. Its 844 bytes end at 268 + 844 = 1112, where the
		// current-page slot starts.
		Dialog_Create((CDialog*)((nint)self + 268), 0u, (CWnd*)self);
		PreferenceDlg_SelectGeneralPage(self);
		// Shown with SW_SHOW (5).
		Wnd_ShowWindow((CWnd*)((nint)self + 268), 5);
		return 1;
	}

	// +268: the general page; +1112: the current page.
	internal static unsafe void PreferenceDlg_SelectGeneralPage(CPreferenceDlg* self)
	{
		*(int*)((nint)self + 1112) = (int)((nint)self + 268);
	}
}
