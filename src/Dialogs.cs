using System.Runtime.InteropServices;

// The text template page: +148 combo 1086's selection (ftm), +152 the last command forwarded to it.
[StructLayout(LayoutKind.Sequential, Size = 156)] internal struct CEditTempTextDlg { }

internal partial class Module1
{
	internal static unsafe CMainDlgUI* g_pMainDlgUI;
	internal static unsafe CEditTempTextDlg* g_CpTextEditTempDlg;
	internal static unsafe CEditTempImgDlg* g_CpImgEditTempDlg;
	internal static int g_nImageTransparencyVal;
	internal static int g_nImageLocationVal;
	internal static bool g_bNT;
	internal static int amg;

	static unsafe AFX_MSGMAP* s_evt, s_ewh, s_fcl, s_fcx, s_fen, s_ffe, s_fga, s_fgp, s_fkf, s_fkp, s_flv, s_textMap;
	static unsafe AFX_CLASSINFO* s_addLayer, s_addTemp, s_msgBox, s_imgPage, s_textPage, s_editor, s_general, s_resizing, s_preview, s_pref, s_mainDlg, s_app;

	// The program's global initialisers: the app object, g_bNT, and the app's ending registered for the exit.
	static unsafe Module1()
	{
		void* app = @new((uint)sizeof(CStarPDFWatermarkApp));
		*(int*)app = (int)App_Class();
		*(int*)((nint)AfxGetModuleState() + 4) = (int)app;
		DetectWindowsNT();
		RegisterAtExit();
	}

	// The app's ending: its destructor hands on to CWinApp's.
	internal static unsafe void fov()
	{
		StarPDFWatermarkApp_CallBase((CStarPDFWatermarkApp*)AfxGetApp());
	}

	internal static unsafe AFX_CLASSINFO* App_Class()
	{
		if (s_app == null)
		{
			s_app = AfxClass((nint)(delegate*<CStarPDFWatermarkApp*, AFX_MSGMAP*>)&StarPDFWatermarkApp_GetMessageMap, 0, 0, 0, (nint)(delegate*<CStarPDFWatermarkApp*, int>)&App_InitInstance);
		}
		return s_app;
	}

	internal static unsafe AFX_MSGMAP* fkp()
	{
		if (s_fkp == null)
		{
			s_fkp = AfxMessageMap();
		}
		return s_fkp;
	}

	// No dialog template ships, so the template ids passed to evz are 0.
	internal static unsafe int App_InitInstance(CStarPDFWatermarkApp* a)
	{
		CStarPdfWatermarkDlg* dlg = (CStarPdfWatermarkDlg*)@new((uint)sizeof(CStarPdfWatermarkDlg));
		*(int*)dlg = (int)MainDlg_Class();
		evz((CDialog*)dlg, 0u, null);
		RunModalLoop((CWnd*)dlg, 0u);
		ShutdownLog4cplus();
		// 0: the dialog is done, so the app ends.
		return 0;
	}

	internal static unsafe AFX_CLASSINFO* MainDlg_Class()
	{
		if (s_mainDlg == null)
		{
			s_mainDlg = AfxClass((nint)(delegate*<CStarPdfWatermarkDlg*, AFX_MSGMAP*>)&MainDlg_GetMessageMap, (nint)(delegate*<CStarPdfWatermarkDlg*, CDataExchange*, void>)&MainDlg_DoDataExchange, (nint)(delegate*<CStarPdfWatermarkDlg*, int>)&MainDlg_OnInitDialog, 0, 0);
		}
		return s_mainDlg;
	}

	internal static unsafe AFX_MSGMAP* flv()
	{
		if (s_flv == null)
		{
			s_flv = AfxMessageMap(
				(274u, 0u, 0u, AfxSig.vwl, (nint)(delegate*<CStarPdfWatermarkDlg*, uint, int, void>)&MainDlg_OnSysCommand),
				(20u, 0u, 0u, AfxSig.iD, (nint)(delegate*<CStarPdfWatermarkDlg*, CDC*, int>)&MainDlg_OnEraseBkgnd),
				(55u, 0u, 0u, AfxSig.hv, (nint)(delegate*<CStarPdfWatermarkDlg*, HICON__*>)&MainDlg_OnQueryDragIcon),
				(5037u, 0u, 0u, AfxSig.lwl, (nint)(delegate*<CStarPdfWatermarkDlg*, uint, int, int>)&MainDlg_OnEnableControls),
				(5u, 0u, 0u, AfxSig.vwii, (nint)(delegate*<CStarPdfWatermarkDlg*, uint, int, int, void>)&MainDlg_OnSize),
				(36u, 0u, 0u, AfxSig.vMMI, (nint)(delegate*<CStarPdfWatermarkDlg*, tagMINMAXINFO*, void>)&MainDlg_OnGetMinMaxInfo));
		}
		return s_flv;
	}

	// The icon at +6224 (128, the app's main icon) is what the drag-icon handler answers.
	internal static unsafe int MainDlg_OnInitDialog(CStarPdfWatermarkDlg* a)
	{
		gff((CDialog*)a);
		*(int*)((nint)a + 6224) = (int)WinApp_LoadIcon(AfxGetApp(), 128u);
		g_pMainDlgUI = (CMainDlgUI*)@new((uint)sizeof(CMainDlgUI));
		WindowWnd_Create((DuiLib.CWindowWnd*)g_pMainDlgUI, (HWND__*)(*(int*)((nint)a + 32)), null);
		drf(g_pMainDlgUI, gan());
		drb(g_pMainDlgUI);
		return 1;
	}

	// The main UI's three controls: enabled flags at +1892, +1893, +1894; the last run's result at +1896.
	internal static unsafe void dsi(CMainDlgUI* a, bool bEnable)
	{
		*(bool*)((nint)a + 1892) = bEnable;
	}

	internal static unsafe void dsj(CMainDlgUI* a, bool bEnable)
	{
		*(bool*)((nint)a + 1893) = bEnable;
	}

	internal static unsafe void dsk(CMainDlgUI* a, bool bEnable)
	{
		*(bool*)((nint)a + 1894) = bEnable;
	}

	internal static unsafe void drr(CMainDlgUI* a, int wm_res)
	{
		*(int*)((nint)a + 1896) = wm_res;
	}

	// The engine is not in the files: with nothing to work on, a run does nothing and answers 0.
	internal static unsafe int DoWatermark(CStarPdfWatermarkDlg* self, void* pSrc, void* pDst, int nIndex, int nMode)
	{
		return 0;
	}

	internal static unsafe void fmq(CStarPdfWatermarkDlg* self)
	{
		drp(g_pMainDlgUI, DoWatermark(self, null, null, 0, 0));
		CreateThread(null, 0u, &DelayedNotifyProc, self, 0u, null);
	}

	internal static unsafe AFX_CLASSINFO* EditTemplateDlg_Class()
	{
		if (s_editor == null)
		{
			s_editor = AfxClass((nint)(delegate*<CEditTemplateDlg*, AFX_MSGMAP*>)&fem, (nint)(delegate*<CEditTemplateDlg*, CDataExchange*, void>)&fel, (nint)(delegate*<CEditTemplateDlg*, int>)&EditTemplateDlg_OnInitDialog, 0, 0);
		}
		return s_editor;
	}

	internal static unsafe AFX_MSGMAP* fen()
	{
		if (s_fen == null)
		{
			s_fen = AfxMessageMap(
				(25u, 0u, 0u, AfxSig.hDWw, (nint)(delegate*<CEditTemplateDlg*, CDC*, CWnd*, uint, HBRUSH__*>)&feq),
				(78u, unchecked((uint)-551), 1027u, AfxSig.vNMHDRpl, (nint)(delegate*<CEditTemplateDlg*, tagNMHDR*, int*, void>)&fer));
		}
		return s_fen;
	}

	internal static unsafe int EditTemplateDlg_OnInitDialog(CEditTemplateDlg* a)
	{
		gff((CDialog*)a);
		g_CpTextEditTempDlg = (CEditTempTextDlg*)@new((uint)sizeof(CEditTempTextDlg));
		*(int*)g_CpTextEditTempDlg = (int)EditTempTextDlg_Class();
		evz((CDialog*)g_CpTextEditTempDlg, 0u, (CWnd*)a);
		g_CpImgEditTempDlg = (CEditTempImgDlg*)@new((uint)sizeof(CEditTempImgDlg));
		*(int*)g_CpImgEditTempDlg = (int)EditTempImgDlg_Class();
		evz((CDialog*)g_CpImgEditTempDlg, 0u, (CWnd*)a);
		// The tab labels are resources that aren't in the files: the tabs get empty ones.
		char* label = (char*)@new(2u);
		few((CTabCtrl*)((nint)a + 264), 0, label, -1);
		few((CTabCtrl*)((nint)a + 264), 1, label, -1);
		fet(a);
		ggq((CWnd*)g_CpTextEditTempDlg, 5);
		return 1;
	}

	// +380: the editor's current page.
	internal static unsafe void fet(CEditTemplateDlg* a)
	{
		*(int*)((nint)a + 380) = (int)g_CpTextEditTempDlg;
	}

	internal static unsafe void feu(CEditTemplateDlg* a)
	{
		*(int*)((nint)a + 380) = (int)g_CpImgEditTempDlg;
	}

	internal static unsafe AFX_CLASSINFO* EditTempTextDlg_Class()
	{
		if (s_textPage == null)
		{
			s_textPage = AfxClass((nint)(delegate*<CEditTempTextDlg*, AFX_MSGMAP*>)&EditTempTextDlg_GetMessageMap, 0, 0, 0, 0);
		}
		return s_textPage;
	}

	internal static unsafe AFX_MSGMAP* EditTempTextDlg_GetMessageMap(CEditTempTextDlg* a)
	{
		if (s_textMap == null)
		{
			nint pfn = (nint)(delegate*<CEditTempTextDlg*, uint, void>)&EditTempTextDlg_OnCommand;
			s_textMap = AfxMessageMap((273u, 0u, 32774u, AfxSig.vw, pfn), (273u, 0u, 32775u, AfxSig.vw, pfn), (273u, 0u, 32776u, AfxSig.vw, pfn));
		}
		return s_textMap;
	}

	internal static unsafe void EditTempTextDlg_OnCommand(CEditTempTextDlg* a, uint nID)
	{
		*(int*)((nint)a + 152) = (int)nID;
	}

	internal static unsafe void ftm(CEditTempTextDlg* a, int nVal)
	{
		*(int*)((nint)a + 148) = nVal;
	}

	internal static unsafe AFX_CLASSINFO* EditTempImgDlg_Class()
	{
		if (s_imgPage == null)
		{
			s_imgPage = AfxClass((nint)(delegate*<CEditTempImgDlg*, AFX_MSGMAP*>)&fcw, (nint)(delegate*<CEditTempImgDlg*, CDataExchange*, void>)&fcv, 0, (nint)(delegate*<CEditTempImgDlg*, tagMSG*, int>)&fdb, 0);
		}
		return s_imgPage;
	}

	internal static unsafe AFX_MSGMAP* fcx()
	{
		if (s_fcx == null)
		{
			s_fcx = AfxMessageMap(
				(273u, 0u, 32774u, AfxSig.vv, (nint)(delegate*<CEditTempImgDlg*, void>)&fdg),
				(273u, 0u, 32775u, AfxSig.vv, (nint)(delegate*<CEditTempImgDlg*, void>)&fdh),
				(273u, 0u, 32776u, AfxSig.vv, (nint)(delegate*<CEditTempImgDlg*, void>)&fdi),
				(273u, 1u, 1086u, AfxSig.vv, (nint)(delegate*<CEditTempImgDlg*, void>)&fdk),
				(273u, 1u, 1088u, AfxSig.vv, (nint)(delegate*<CEditTempImgDlg*, void>)&fdn),
				(78u, unchecked((uint)-16), 1094u, AfxSig.vNMHDRpl, (nint)(delegate*<CEditTempImgDlg*, tagNMHDR*, int*, void>)&fdr));
		}
		return s_fcx;
	}

	// The preview is control 1125 at +148 (its window at +180), the control the template editor binds under the same id.
	internal static unsafe void fds(CEditTempImgDlg* a)
	{
		InvalidateRect(*(int*)((nint)a + 180), null, 1);
	}

	internal static unsafe AFX_CLASSINFO* AddNewLayerDlg_Class()
	{
		if (s_addLayer == null)
		{
			s_addLayer = AfxClass((nint)(delegate*<CAddNewLayerDlg*, AFX_MSGMAP*>)&evs, (nint)(delegate*<CAddNewLayerDlg*, CDataExchange*, void>)&evr, (nint)(delegate*<CAddNewLayerDlg*, int>)&evv, 0, 0);
		}
		return s_addLayer;
	}

	internal static unsafe AFX_MSGMAP* evt()
	{
		if (s_evt == null)
		{
			s_evt = AfxMessageMap(
				(25u, 0u, 0u, AfxSig.hDWw, (nint)(delegate*<CAddNewLayerDlg*, CDC*, CWnd*, uint, HBRUSH__*>)&evx),
				(43u, 0u, 0u, AfxSig.viDIS, (nint)(delegate*<CAddNewLayerDlg*, int, tagDRAWITEMSTRUCT*, void>)&evy));
		}
		return s_evt;
	}

	internal static unsafe AFX_CLASSINFO* AddNewTempDlg_Class()
	{
		if (s_addTemp == null)
		{
			s_addTemp = AfxClass((nint)(delegate*<CAddNewTempDlg*, AFX_MSGMAP*>)&ewg, (nint)(delegate*<CAddNewTempDlg*, CDataExchange*, void>)&ewf, (nint)(delegate*<CAddNewTempDlg*, int>)&ewj, 0, 0);
		}
		return s_addTemp;
	}

	internal static unsafe AFX_MSGMAP* ewh()
	{
		if (s_ewh == null)
		{
			s_ewh = AfxMessageMap(
				(25u, 0u, 0u, AfxSig.hDWw, (nint)(delegate*<CAddNewTempDlg*, CDC*, CWnd*, uint, HBRUSH__*>)&ewl),
				(43u, 0u, 0u, AfxSig.viDIS, (nint)(delegate*<CAddNewTempDlg*, int, tagDRAWITEMSTRUCT*, void>)&ewm));
		}
		return s_ewh;
	}

	internal static unsafe AFX_CLASSINFO* CustomMsgBoxDlg_Class()
	{
		if (s_msgBox == null)
		{
			s_msgBox = AfxClass((nint)(delegate*<CCustomMsgBoxDlg*, AFX_MSGMAP*>)&fck, (nint)(delegate*<CCustomMsgBoxDlg*, CDataExchange*, void>)&fcj, 0, 0, 0);
		}
		return s_msgBox;
	}

	internal static unsafe AFX_MSGMAP* fcl()
	{
		if (s_fcl == null)
		{
			s_fcl = AfxMessageMap(
				(25u, 0u, 0u, AfxSig.hDWw, (nint)(delegate*<CCustomMsgBoxDlg*, CDC*, CWnd*, uint, HBRUSH__*>)&fco),
				(43u, 0u, 0u, AfxSig.viDIS, (nint)(delegate*<CCustomMsgBoxDlg*, int, tagDRAWITEMSTRUCT*, void>)&fcp),
				(2u, 0u, 0u, AfxSig.vv, (nint)(delegate*<CCustomMsgBoxDlg*, void>)&fcq));
		}
		return s_fcl;
	}

	internal static unsafe AFX_CLASSINFO* GeneralConfDlg_Class()
	{
		if (s_general == null)
		{
			s_general = AfxClass((nint)(delegate*<CGeneralConfDlg*, AFX_MSGMAP*>)&ffd, (nint)(delegate*<CGeneralConfDlg*, CDataExchange*, void>)&ffc, 0, (nint)(delegate*<CGeneralConfDlg*, tagMSG*, int>)&ffi, 0);
		}
		return s_general;
	}

	// Each pair of clicks drives one control: 1020 and 1022 (its neighbours) disable and enable 1021 (+728); 1018 and
	// 1026 disable and enable 1025 (+496). The handler that only calls Default takes WM_PAINT.
	internal static unsafe AFX_MSGMAP* ffe()
	{
		if (s_ffe == null)
		{
			s_ffe = AfxMessageMap(
				(15u, 0u, 0u, AfxSig.vv, (nint)(delegate*<CGeneralConfDlg*, void>)&GeneralConfDlg_CallDefault),
				(273u, 0u, 1018u, AfxSig.vv, (nint)(delegate*<CGeneralConfDlg*, void>)&GeneralConfDlg_DisableControl),
				(273u, 0u, 1026u, AfxSig.vv, (nint)(delegate*<CGeneralConfDlg*, void>)&GeneralConfDlg_EnableControl),
				(273u, 0u, 1020u, AfxSig.vv, (nint)(delegate*<CGeneralConfDlg*, void>)&ffk),
				(273u, 0u, 1022u, AfxSig.vv, (nint)(delegate*<CGeneralConfDlg*, void>)&ffl));
		}
		return s_ffe;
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
	internal static unsafe AFX_MSGMAP* fga()
	{
		if (s_fga == null)
		{
			s_fga = AfxMessageMap(
				(15u, 0u, 0u, AfxSig.vv, (nint)(delegate*<CImgResizingSettingDlg*, void>)&ImgResizingSettingDlg_CallDefault),
				(273u, 0u, 1168u, AfxSig.vv, (nint)(delegate*<CImgResizingSettingDlg*, void>)&ImgResizingSettingDlg_EnableFirstOnly),
				(273u, 0u, 1169u, AfxSig.vv, (nint)(delegate*<CImgResizingSettingDlg*, void>)&ImgResizingSettingDlg_EnableSecondOnly),
				(273u, 0u, 1170u, AfxSig.vv, (nint)(delegate*<CImgResizingSettingDlg*, void>)&ImgResizingSettingDlg_EnableBoth));
		}
		return s_fga;
	}

	internal static unsafe AFX_CLASSINFO* OutputPreviewDlg_Class()
	{
		if (s_preview == null)
		{
			s_preview = AfxClass((nint)(delegate*<COutputPreviewDlg*, AFX_MSGMAP*>)&OutputPreviewDlg_GetMessageMap, (nint)(delegate*<COutputPreviewDlg*, CDataExchange*, void>)&OutputPreviewDlg_DoDataExchange, 0, 0, 0);
		}
		return s_preview;
	}

	internal static unsafe AFX_MSGMAP* fgp()
	{
		if (s_fgp == null)
		{
			s_fgp = AfxMessageMap(
				(5u, 0u, 0u, AfxSig.vwii, (nint)(delegate*<COutputPreviewDlg*, uint, int, int, void>)&OutputPreviewDlg_OnSize),
				(514u, 0u, 0u, AfxSig.vwp, (nint)(delegate*<COutputPreviewDlg*, uint, CPoint, void>)&OutputPreviewDlg_OnLButtonUp),
				(20u, 0u, 0u, AfxSig.iD, (nint)(delegate*<COutputPreviewDlg*, CDC*, int>)&OutputPreviewDlg_OnEraseBkgnd),
				(43u, 0u, 0u, AfxSig.viDIS, (nint)(delegate*<COutputPreviewDlg*, int, tagDRAWITEMSTRUCT*, void>)&OutputPreviewDlg_OnDrawItem));
		}
		return s_fgp;
	}

	internal static unsafe AFX_CLASSINFO* PreferenceDlg_Class()
	{
		if (s_pref == null)
		{
			s_pref = AfxClass((nint)(delegate*<CPreferenceDlg*, AFX_MSGMAP*>)&PreferenceDlg_GetMessageMap, (nint)(delegate*<CPreferenceDlg*, CDataExchange*, void>)&PreferenceDlg_DoDataExchange, (nint)(delegate*<CPreferenceDlg*, int>)&PreferenceDlg_OnInitDialog, (nint)(delegate*<CPreferenceDlg*, tagMSG*, int>)&PreferenceDlg_PreTranslateMessage, 0);
		}
		return s_pref;
	}

	internal static unsafe AFX_MSGMAP* fkf()
	{
		if (s_fkf == null)
		{
			s_fkf = AfxMessageMap(
				(78u, unchecked((uint)-551), 1027u, AfxSig.vNMHDRpl, (nint)(delegate*<CPreferenceDlg*, tagNMHDR*, int*, void>)&PreferenceDlg_OnTabSelChange));
		}
		return s_fkf;
	}

	// The general page is embedded at +268; it is made current and shown, as tab 0 shows it.
	internal static unsafe int PreferenceDlg_OnInitDialog(CPreferenceDlg* a)
	{
		gff((CDialog*)a);
		*(int*)((nint)a + 268) = (int)GeneralConfDlg_Class();
		evz((CDialog*)((nint)a + 268), 0u, (CWnd*)a);
		fkj(a);
		ggq((CWnd*)((nint)a + 268), 5);
		return 1;
	}

	// +268: the general page; +1112: the current page.
	internal static unsafe void fkj(CPreferenceDlg* a)
	{
		*(int*)((nint)a + 1112) = (int)((nint)a + 268);
	}
}
