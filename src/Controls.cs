/*
 * Builds, on first request, the message maps, class records and runtime class records for the
 * program's custom controls, and holds small helpers those controls use. Each getter keeps its
 * result in a static pointer, builds it only while that pointer is null, and hands the same
 * pointer back on every later call; nothing here frees them. The helpers reach a control's data at
 * fixed byte offsets from its pointer, reading the control's window handle from +32. They work
 * through tooltip, text-metric, timer, cursor, shell and window-position calls.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// Message maps cached by the *_GetThisMessageMap getters below; each stays null until its
	/// getter's first call.
	/// </summary>
	static unsafe AFX_MSGMAP* s_HoverButtonMessageMap;
	static unsafe AFX_MSGMAP* s_BmpButtonMessageMap;
	static unsafe AFX_MSGMAP* s_EditWithButtonMessageMap;
	static unsafe AFX_MSGMAP* s_HyperLinkMessageMap;
	static unsafe AFX_MSGMAP* s_CoolButtonBarMessageMap;
	/// <summary>
	/// Class records cached by the *_Class getters, each holding the handler slots that were handed
	/// to AfxClass.
	/// </summary>
	static unsafe AFX_CLASSINFO* s_HoverButton;
	static unsafe AFX_CLASSINFO* s_BmpButton;
	static unsafe AFX_CLASSINFO* s_EditWithButton;
	static unsafe AFX_CLASSINFO* s_HyperLink;
	static unsafe AFX_CLASSINFO* s_CoolButtonBar;
	/// <summary>
	/// Runtime class records made by RuntimeClassRecord, each naming a class and its byte size.
	/// </summary>
	static unsafe CRuntimeClass* s_HoverButtonClassRecord;
	static unsafe CRuntimeClass* s_EditWithButtonClassRecord;
	static unsafe CRuntimeClass* s_ARRegistryClassRecord;
	internal static unsafe CRuntimeClass* s_pRegistryClass;

	/// <summary>
	/// Each entry is (message, notification code, control id, handler signature, handler); for
	/// plain window messages the code and id are 0. Here WM_MOUSEHOVER (673) and WM_MOUSELEAVE
	/// (675) return an int result, while the press and release handlers take no arguments.
	/// </summary>
	internal static unsafe AFX_MSGMAP* HoverButton_GetThisMessageMap()
	{
		// Built only on the first call; every later call returns this same pointer.
		if (s_HoverButtonMessageMap == null)
		{
			// Hover and leave come as tracked mouse messages; a press and a release set and clear the pressed state.
			s_HoverButtonMessageMap = AfxMessageMap(
				(673u, 0u, 0u, AfxSig.lwl, (nint)(delegate*<CHoverButton*, uint, int, int>)&HoverButton_OnMouseHover),
				(675u, 0u, 0u, AfxSig.lwl, (nint)(delegate*<CHoverButton*, uint, int, int>)&HoverButton_OnMouseLeave),
				(513u, 0u, 0u, AfxSig.iv, (nint)(delegate*<CHoverButton*, int>)&HoverButton_OnLButtonDown),
				(514u, 0u, 0u, AfxSig.iv, (nint)(delegate*<CHoverButton*, int>)&HoverButton_OnLButtonUp));
		}
		return s_HoverButtonMessageMap;
	}

	/// <summary>
	/// Unlike the hover button's, these press and release handlers get the key flags and cursor
	/// point (vwp), and the map also answers WM_ERASEBKGND (20).
	/// </summary>
	internal static unsafe AFX_MSGMAP* BmpButton_GetThisMessageMap()
	{
		if (s_BmpButtonMessageMap == null)
		{
			s_BmpButtonMessageMap = AfxMessageMap(
				(513u, 0u, 0u, AfxSig.vwp, (nint)(delegate*<CBmpButton*, uint, CPoint, void>)&OnLButtonDown),
				(514u, 0u, 0u, AfxSig.vwp, (nint)(delegate*<CBmpButton*, uint, CPoint, void>)&OnLButtonUp),
				(675u, 0u, 0u, AfxSig.lwl, (nint)(delegate*<CBmpButton*, uint, int, int>)&OnMouseLeave),
				(20u, 0u, 0u, AfxSig.iD, (nint)(delegate*<CBmpButton*, CDC*, int>)&OnEraseBkgnd));
		}
		return s_BmpButtonMessageMap;
	}

	/// <summary>
	/// Maps WM_CHAR (258), WM_LBUTTONUP (514), WM_CREATE (1) and WM_SIZE (5); the create handler
	/// returns an int, since WM_CREATE needs a result, and the size handler gets the size type with
	/// width and height.
	/// </summary>
	internal static unsafe AFX_MSGMAP* EditWithButton_GetThisMessageMap()
	{
		if (s_EditWithButtonMessageMap == null)
		{
			s_EditWithButtonMessageMap = AfxMessageMap(
				(258u, 0u, 0u, AfxSig.vwww, (nint)(delegate*<CEditWithButton*, uint, uint, uint, void>)&OnChar),
				(514u, 0u, 0u, AfxSig.vwp, (nint)(delegate*<CEditWithButton*, uint, CPoint, void>)&OnLButtonUp),
				(1u, 0u, 0u, AfxSig.is_, (nint)(delegate*<CEditWithButton*, tagCREATESTRUCTW*, int>)&OnCreate),
				(5u, 0u, 0u, AfxSig.vwii, (nint)(delegate*<CEditWithButton*, uint, int, int, void>)&OnSize));
		}
		return s_EditWithButtonMessageMap;
	}

	/// <summary>
	/// WM_LBUTTONUP (514) goes straight to Navigate with no arguments, so a release in the link's
	/// window navigates without the point being checked; WM_TIMER (275) goes to HyperLink_OnTimer
	/// below, which ends a hover.
	/// </summary>
	internal static unsafe AFX_MSGMAP* HyperLink_GetThisMessageMap()
	{
		if (s_HyperLinkMessageMap == null)
		{
			s_HyperLinkMessageMap = AfxMessageMap(
				(512u, 0u, 0u, AfxSig.vwp, (nint)(delegate*<CHyperLink*, uint, CPoint, void>)&HyperLink_OnMouseMove),
				(32u, 0u, 0u, AfxSig.iWww, (nint)(delegate*<CHyperLink*, CWnd*, uint, uint, int>)&HyperLink_OnSetCursor),
				(514u, 0u, 0u, AfxSig.vv, (nint)(delegate*<CHyperLink*, void>)&Navigate),
				(275u, 0u, 0u, AfxSig.vw, (nint)(delegate*<CHyperLink*, uint, void>)&HyperLink_OnTimer));
		}
		return s_HyperLinkMessageMap;
	}

	/// <summary>
	/// WM_SYSCOLORCHANGE (21) is registered with the lwl signature, so its handler gets both
	/// message parameters and returns an int.
	/// </summary>
	internal static unsafe AFX_MSGMAP* CoolButtonBar_GetThisMessageMap()
	{
		if (s_CoolButtonBarMessageMap == null)
		{
			s_CoolButtonBarMessageMap = AfxMessageMap(
				(20u, 0u, 0u, AfxSig.iD, (nint)(delegate*<CCoolButtonBar*, CDC*, int>)&CoolButtonBar_OnEraseBkgnd),
				(2u, 0u, 0u, AfxSig.vv, (nint)(delegate*<CCoolButtonBar*, void>)&CoolButtonBar_OnDestroy),
				(21u, 0u, 0u, AfxSig.lwl, (nint)(delegate*<CCoolButtonBar*, uint, int, int>)&CoolButtonBar_OnSysColorChange));
		}
		return s_CoolButtonBarMessageMap;
	}

	internal static unsafe AFX_CLASSINFO* HoverButton_Class()
	{
		if (s_HoverButton == null)
		{
			// Slots in AfxClass order are the message-map getter, DoDataExchange, OnInitDialog,
			// PreTranslateMessage and InitInstance, with 0 where the class supplies none; the
			// hover button fills the first and fourth.
			s_HoverButton = AfxClass((nint)(delegate*<CHoverButton*, AFX_MSGMAP*>)&HoverButton_GetMessageMap, 0, 0, (nint)(delegate*<CHoverButton*, tagMSG*, int>)&HoverButton_PreTranslateMessage, 0);
		}
		return s_HoverButton;
	}

	internal static unsafe AFX_CLASSINFO* BmpButton_Class()
	{
		if (s_BmpButton == null)
		{
			s_BmpButton = AfxClass((nint)(delegate*<CBmpButton*, AFX_MSGMAP*>)&GetMessageMap, 0, 0, 0, 0);
		}
		return s_BmpButton;
	}

	internal static unsafe AFX_CLASSINFO* EditWithButton_Class()
	{
		// The edit's DoDataExchange takes no exchange object, so the record's member passes only the edit on.
		static void DoDataExchangeEntry(CEditWithButton* self, CDataExchange* pDX) => DoDataExchange(self);
		if (s_EditWithButton == null)
		{
			// Fills the map, data-exchange and pre-translate slots, with the adapter above in the
			// data-exchange slot.
			s_EditWithButton = AfxClass((nint)(delegate*<CEditWithButton*, AFX_MSGMAP*>)&GetMessageMap, (nint)(delegate*<CEditWithButton*, CDataExchange*, void>)&DoDataExchangeEntry, 0, (nint)(delegate*<CEditWithButton*, tagMSG*, int>)&PreTranslateMessage, 0);
		}
		return s_EditWithButton;
	}

	internal static unsafe AFX_CLASSINFO* HyperLink_Class()
	{
		// Subclassing makes the link's tooltip at +168 (its window at +200), with the link as its one tool.
		static void DoDataExchangeEntry(CHyperLink* self, CDataExchange* pDX)
		{
			*(int*)((nint)self + 200) = CreateWindowExW(0u, null, null, 0u, 0, 0, 0, 0, *(int*)((nint)self + 32), 0, null, null);
			// The tooltip is passed as the address of its object at +168, cast to an int, not as
			// the window handle stored at +200.
			ToolTipCtrl_AddTool((int)((nint)self + 168), (CWnd*)self, 0u);
		}
		if (s_HyperLink == null)
		{
			s_HyperLink = AfxClass((nint)(delegate*<CHyperLink*, AFX_MSGMAP*>)&GetMessageMap, (nint)(delegate*<CHyperLink*, CDataExchange*, void>)&DoDataExchangeEntry, 0, (nint)(delegate*<CHyperLink*, tagMSG*, int>)&PreTranslateMessage, 0);
		}
		return s_HyperLink;
	}

	internal static unsafe AFX_CLASSINFO* CoolButtonBar_Class()
	{
		if (s_CoolButtonBar == null)
		{
			s_CoolButtonBar = AfxClass((nint)(delegate*<CCoolButtonBar*, AFX_MSGMAP*>)&CoolButtonBar_GetMessageMap, 0, 0, 0, 0);
		}
		return s_CoolButtonBar;
	}

	/// <summary>
	/// Allocates a record and sets only its class name and object size. The name is copied into
	/// unmanaged memory by StringToHGlobalUni, which nothing here frees. The sizes passed below
	/// (292, 188 and 40) match the struct sizes in Types.cs.
	/// </summary>
	static unsafe CRuntimeClass* RuntimeClassRecord(string name, int size)
	{
		CRuntimeClass* r = (CRuntimeClass*)@new((uint)sizeof(CRuntimeClass));
		r->m_lpszClassName = (char*)Marshal.StringToHGlobalUni(name);
		r->m_nObjectSize = size;
		return r;
	}

	internal static unsafe CRuntimeClass* HoverButton_GetClassRecord()
	{
		if (s_HoverButtonClassRecord == null)
		{
			s_HoverButtonClassRecord = RuntimeClassRecord("CHoverButton", 292);
		}
		return s_HoverButtonClassRecord;
	}

	internal static unsafe CRuntimeClass* EditWithButton_GetClassRecord()
	{
		if (s_EditWithButtonClassRecord == null)
		{
			s_EditWithButtonClassRecord = RuntimeClassRecord("CEditWithButton", 188);
		}
		return s_EditWithButtonClassRecord;
	}

	internal static unsafe CRuntimeClass* ARRegistry_GetClassRecord()
	{
		if (s_ARRegistryClassRecord == null)
		{
			s_ARRegistryClassRecord = RuntimeClassRecord("CARRegistry", 40);
		}
		return s_ARRegistryClassRecord;
	}

	/// <summary>
	/// Returns the same record as ARRegistry_GetClassRecord, building it on first use.
	/// </summary>
	internal static unsafe CRuntimeClass* ARRegistry_GetRuntimeClass()
	{
		return ARRegistry_GetClassRecord();
	}

	/// <summary>
	/// Zeroes all 40 bytes of the registry object, its declared size, and returns the same pointer
	/// so a fresh allocation can be set up in one expression.
	/// </summary>
	internal static unsafe CARRegistry* ARRegistry_Init(CARRegistry* self)
	{
		new Span<byte>(self, 40).Clear();
		return self;
	}

	/// <summary>
	/// A handle already at +208 makes the call do nothing, so a second call adds no second tooltip
	/// window; the tooltip's parent is the button's own window from +32.
	/// </summary>
	internal static unsafe void HoverButton_InitToolTip(CHoverButton* self)
	{
		// The tooltip at +176 keeps its window at +208; the button itself is its one tool.
		if (*(int*)((nint)self + 208) == 0)
		{
			*(int*)((nint)self + 208) = CreateWindowExW(0u, null, null, 0u, 0, 0, 0, 0, *(int*)((nint)self + 32), 0, null, null);
			ToolTipCtrl_AddTool((int)((nint)self + 176), (CWnd*)self, 0u);
		}
	}

	/// <summary>
	/// Reads the client rectangle into the button rect at +164 (left), +168 (top), +172 (right) and
	/// +176 (bottom), then moves only the left edge. A 120 by 20 client area gives left = 120 - (20
	/// - 0) = 100, so the button spans 100 to 120, a 20 by 20 square.
	/// </summary>
	internal static unsafe void EditWithButton_CalcButtonRect(CEditWithButton* self)
	{
		// The button at +164 is the right-hand square of the client rectangle: left = right - (bottom - top).
		Wnd_GetClientRect((CWnd*)self, (tagRECT*)((nint)self + 164));
		*(int*)((nint)self + 164) = *(int*)((nint)self + 172) - (*(int*)((nint)self + 176) - *(int*)((nint)self + 168));
	}

	/// <summary>
	/// The width is an estimate from the average character width: 12 characters at 7 pixels with a
	/// height of 16 give an 84 by 16 window, kept in place and in z-order.
	/// </summary>
	internal static unsafe void HyperLink_SizeToText(CHyperLink* self)
	{
		// The window is fitted to its text by its font's average character width and height (+20 and +0 of the metrics).
		int h = *(int*)((nint)self + 32);
		HDC__* dc = GetDC(h);
		// WM_GETFONT (49) gives the window's font; selecting it first makes the metrics those of
		// the link's text rather than the device context's default font.
		void* old = SelectObject(dc, (void*)SendMessageW(h, 49u, 0u, 0));
		tagTEXTMETRICW tm;
		GetTextMetricsW(dc, &tm);
		// The old object goes back into the device context before the context is released.
		SelectObject(dc, old);
		ReleaseDC(h, (int)dc);
		// SWP_NOMOVE | SWP_NOZORDER
		SetWindowPos(h, 0, 0, 0, Wnd_GetWindowTextLength((CWnd*)self) * *((int*)&tm + 5), *(int*)&tm, 6u);
	}

	// The hover ends once the cursor has left the link's window: the normal font (+156) comes back in the
	// hover-underline mode, and the timer stops.
	internal static unsafe void HyperLink_OnTimer(CHyperLink* self, uint nIDEvent)
	{
		// GetCursorPos and the window rectangle are both in screen coordinates, so they can be
		// compared directly.
		tagPOINT pt;
		tagRECT rc;
		GetCursorPos(&pt);
		Wnd_GetWindowRect((CWnd*)self, &rc);
		// A zero from PtInRect means the cursor is outside: the hover flag at +128 is cleared, the
		// window repainted and its timer ended. While the cursor stays inside, the timer keeps
		// firing and nothing changes.
		if (PtInRect(&rc, pt) == 0)
		{
			*(int*)((nint)self + 128) = 0;
			// Only in mode -1 at +136 is the font reset, by WM_SETFONT (48) with the handle at
			// +160 and a redraw flag of 1.
			if (*(int*)((nint)self + 136) == -1)
			{
				SendMessageW(*(int*)((nint)self + 32), 48u, (void*)(*(int*)((nint)self + 160)), 1);
			}
			InvalidateRect(*(int*)((nint)self + 32), null, 1);
			// The timer id is read from +312, the last int of the 316-byte object.
			KillTimer(*(int*)((nint)self + 32), (uint)(*(int*)((nint)self + 312)));
		}
		// The base handler runs on every tick, whether the cursor is inside or outside.
		Wnd_OnTimer((CWnd*)self, nIDEvent);
	}

	/// <summary>
	/// Stores a shared system cursor at +164; LoadCursorW with no instance loads a predefined
	/// cursor, so nothing has to free it.
	/// </summary>
	internal static unsafe void HyperLink_SetDefaultCursor(CHyperLink* self)
	{
		// IDC_HAND
		*(int*)((nint)self + 164) = (int)LoadCursorW(null, (char*)32649);
	}

	/// <summary>
	/// With a null verb the URL's default action runs; ShellExecuteW's result, above 32 on success
	/// and an error code otherwise, comes back as an int.
	/// </summary>
	internal static unsafe int HyperLink_GotoURL(CHyperLink* self, char* url, int showCmd)
	{
		return ShellExecuteW(0, null, url, null, null, showCmd);
	}

	internal static unsafe void HyperLink_ReportError(CHyperLink* self, int nError)
	{
		// For error 2 the box reads "Unable to open hyperlink: error 2"; fixed pins the managed
		// string while the call runs.
		fixed (char* text = "Unable to open hyperlink: error " + nError)
		{
			// MB_ICONEXCLAMATION
			Wnd_MessageBoxImpl((CWnd*)self, text, null, 48u);
		}
	}

	/// <summary>
	/// The count at +120 must be set first. For 4 buttons, 112 bytes are copied to +124; at most
	/// 101 entries fit before +2960, where the bitmap size is kept.
	/// </summary>
	internal static unsafe void CoolButtonBar_SetButtonData(CCoolButtonBar* self, _COOLBUTTONBAR_DATA* pData)
	{
		// The table at +124 takes the count at +120 of 28-byte entries: the selected flag byte, then the id at +4.
		memmove((void*)((nint)self + 124), pData, (uint)(*(int*)((nint)self + 120) * 28));
	}

	/// <summary>
	/// The bitmap's width and height are read from +2960 and +2964; the window keeps its position
	/// and z-order.
	/// </summary>
	internal static unsafe void CoolButtonBar_SizeToBitmap(CCoolButtonBar* self)
	{
		// SWP_NOMOVE | SWP_NOZORDER
		SetWindowPos(*(int*)((nint)self + 32), 0, 0, 0, *(int*)((nint)self + 2960), *(int*)((nint)self + 2964), 6u);
	}
}
