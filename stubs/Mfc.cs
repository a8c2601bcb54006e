// Stand-in for MFC and ATL: windows attached to their objects, message dispatch through the program's message maps, dialogs, a message loop, the string class, archives and collections.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct AFX_EXCEPTION_LINK { }
[StructLayout(LayoutKind.Sequential, Size = 64)] internal struct CArchive { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CBitmap { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CBrush { }
[StructLayout(LayoutKind.Sequential, Size = 116)] internal struct CButton { }
[StructLayout(LayoutKind.Sequential, Size = 20)] internal struct CByteArray { }
[StructLayout(LayoutKind.Sequential, Size = 116)] internal struct CComboBox { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct CDC { }
[StructLayout(LayoutKind.Sequential, Size = 20)] internal struct CDWordArray { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct CDataExchange { }
[StructLayout(LayoutKind.Sequential, Size = 148)] internal struct CDialog { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CDumpContext { }
[StructLayout(LayoutKind.Sequential, Size = 116)] internal struct CEdit { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CException { }
[StructLayout(LayoutKind.Sequential, Size = 32)] internal struct CFileStatus { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CFont { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CGdiObject { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CMenu { }
[StructLayout(LayoutKind.Sequential, Size = 28)] internal struct CObList { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CObject { }

/// <summary>A runtime class record (native width: no first-commit line reads it by offset).</summary>
internal unsafe struct CRuntimeClass
{
	internal char* m_lpszClassName;
	internal int m_nObjectSize;
	internal CRuntimeClass* m_pBaseClass;
}
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CPen { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CPoint { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct CRect { }
[StructLayout(LayoutKind.Sequential, Size = 116)] internal struct CScrollBar { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CSize { }
[StructLayout(LayoutKind.Sequential, Size = 116)] internal struct CSliderCtrl { }
[StructLayout(LayoutKind.Sequential, Size = 116)] internal struct CSpinButtonCtrl { }
[StructLayout(LayoutKind.Sequential, Size = 20)] internal struct CStringArray { }
[StructLayout(LayoutKind.Sequential, Size = 116)] internal struct CTabCtrl { }
[StructLayout(LayoutKind.Sequential, Size = 116)] internal struct CToolTipCtrl { }
[StructLayout(LayoutKind.Sequential, Size = 176)] internal struct CWinApp { }
[StructLayout(LayoutKind.Sequential, Size = 116)] internal struct CWnd { }
[StructLayout(LayoutKind.Sequential, Size = 20)] internal struct CWordArray { }

namespace ATL
{
	[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CSimpleStringT { }
	[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CStringT { }
	[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CTime { }
	[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CHandle { }
	[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct CRegKey { }
	[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct CComCriticalSection { }
	internal struct CAtlReleaseManagedClassFactories { }
}

/// <summary>A message map: MFC's layout, native width (no first-commit line reads it by offset).</summary>
internal unsafe struct AFX_MSGMAP
{
	internal AFX_MSGMAP* pBaseMap;
	internal AFX_MSGMAP_ENTRY* lpEntries;
}

/// <summary>One handler: WM_COMMAND entries match nCode (the notification) and nID..nLastID; WM_NOTIFY entries match
/// the NMHDR's code and idFrom; other entries match nMessage alone. The table ends with an entry whose pfn is 0.</summary>
internal struct AFX_MSGMAP_ENTRY
{
	internal uint nMessage, nCode, nID, nLastID;
	internal nint nSig;
	internal nint pfn;
}

/// <summary>How the dispatch unpacks a message for a handler, named by the handler's return and argument types after
/// the object pointer (w uint wParam, l int lParam, p CPoint, W CWnd*, D CDC*, h handle, i int, s CREATESTRUCT*).</summary>
internal enum AfxSig
{
	vv,          // void ()                                   commands, WM_DESTROY, notifications without arguments
	iv,          // int ()
	vw,          // void (uint wParam)                         WM_TIMER
	vwl,         // void (uint wParam, int lParam)             WM_SYSCOMMAND
	lwl,         // int (uint wParam, int lParam)              ON_MESSAGE
	vwp,         // void (uint nFlags, CPoint point)           mouse messages, point from (short) halves of lParam
	iWww,        // int (CWnd*, uint, uint)                    WM_SETCURSOR, WM_MOUSEACTIVATE: FromHandle(wParam), LOWORD, HIWORD of lParam
	iD,          // int (CDC*)                                 WM_ERASEBKGND: a CDC for the HDC in wParam
	hDWw,        // HBRUSH__* (CDC*, CWnd*, uint nCtlColor)    WM_CTLCOLOR* (0x132..0x138): nCtlColor = message - 0x132
	vwww,        // void (uint nChar, uint nRepCnt, uint nFlags) WM_CHAR, WM_KEYDOWN, WM_KEYUP: LOWORD, HIWORD of lParam
	is_,         // int (tagCREATESTRUCTW*)                   WM_CREATE
	vwii,        // void (uint nType, int cx, int cy)          WM_SIZE: LOWORD, HIWORD of lParam
	vNMHDRpl,    // void (tagNMHDR*, int* pResult)            WM_NOTIFY
	viDIS,       // void (int nIDCtl, tagDRAWITEMSTRUCT*)      WM_DRAWITEM
	hv,          // HICON__* ()                                WM_QUERYDRAGICON
	vMMI,        // void (tagMINMAXINFO*)                      WM_GETMINMAXINFO
	vHDROP,      // void (HDROP__*)                            WM_DROPFILES
}

/// <summary>A class of the program, once: its object's first four bytes point at this (in the low arena). Each member
/// is a function pointer to the class's member, or 0 for the stand-in's default.</summary>
internal struct AFX_CLASSINFO
{
	internal nint GetMessageMap;        // AFX_MSGMAP* (T*)
	internal nint DoDataExchange;       // void (T*, CDataExchange*)
	internal nint OnInitDialog;         // int (T*)
	internal nint PreTranslateMessage;  // int (T*, tagMSG*)
	internal nint InitInstance;         // int (T*), the app
}

internal partial class Module1
{
	// The stand-in's state: handle-to-object maps (windows apart from their temporaries), the dialogs' windows and end
	// results, scroll info by window, and the messages being handled on each thread.
	static class Afx
	{
		internal static readonly object Lock = new object();
		internal static readonly Dictionary<int, nint> Wnd = new Dictionary<int, nint>(), TempWnd = new Dictionary<int, nint>(), Gdi = new Dictionary<int, nint>(), Dc = new Dictionary<int, nint>(), Menu = new Dictionary<int, nint>();
		internal static readonly HashSet<int> Dialogs = new HashSet<int>();
		internal static readonly Dictionary<int, int> Results = new Dictionary<int, int>();
		internal static readonly Dictionary<int, int[]> Scroll = new Dictionary<int, int[]>();
		internal static unsafe void* ModuleState;
		[ThreadStatic] internal static Stack<(int hWnd, uint msg, uint wParam, nint lParam)> Current;
	}

	internal static unsafe AFX_MSGMAP* AfxMessageMap(params (uint nMessage, uint nCode, uint nID, AfxSig nSig, nint pfn)[] entries)
	{
		AFX_MSGMAP_ENTRY* e = (AFX_MSGMAP_ENTRY*)@new((uint)((entries.Length + 1) * sizeof(AFX_MSGMAP_ENTRY)));
		for (int i = 0; i < entries.Length; i++)
		{
			e[i].nMessage = entries[i].nMessage;
			e[i].nCode = entries[i].nCode;
			e[i].nID = entries[i].nID;
			e[i].nLastID = entries[i].nID;
			e[i].nSig = (nint)entries[i].nSig;
			e[i].pfn = entries[i].pfn;
		}
		AFX_MSGMAP* map = (AFX_MSGMAP*)@new((uint)sizeof(AFX_MSGMAP));
		map->lpEntries = e;
		return map;
	}

	internal static unsafe AFX_CLASSINFO* AfxClass(nint getMessageMap, nint doDataExchange, nint onInitDialog, nint preTranslateMessage, nint initInstance)
	{
		AFX_CLASSINFO* c = (AFX_CLASSINFO*)@new((uint)sizeof(AFX_CLASSINFO));
		c->GetMessageMap = getMessageMap;
		c->DoDataExchange = doDataExchange;
		c->OnInitDialog = onInitDialog;
		c->PreTranslateMessage = preTranslateMessage;
		c->InitInstance = initInstance;
		return c;
	}

	static unsafe AFX_CLASSINFO* ClassOf(void* obj)
	{
		return (AFX_CLASSINFO*)(*(int*)obj);
	}

	static unsafe void* Permanent(int hWnd)
	{
		lock (Afx.Lock)
		{
			return Afx.Wnd.TryGetValue(hWnd, out nint o) ? (void*)o : null;
		}
	}

	static unsafe void Attach(CWnd* self, int hWnd)
	{
		*(int*)((nint)self + 32) = hWnd;
		lock (Afx.Lock)
		{
			Afx.Wnd[hWnd] = (nint)self;
		}
		FindWindowRecord(hWnd).Proc = &AfxWndProc;
	}

	static unsafe AFX_MSGMAP_ENTRY* FindEntry(void* obj, uint msg, uint code, uint id)
	{
		AFX_CLASSINFO* c = ClassOf(obj);
		if (c == null || c->GetMessageMap == 0)
		{
			return null;
		}
		for (AFX_MSGMAP* map = ((delegate*<void*, AFX_MSGMAP*>)c->GetMessageMap)(obj); map != null; map = map->pBaseMap)
		{
			for (AFX_MSGMAP_ENTRY* e = map->lpEntries; e->pfn != 0; e++)
			{
				if (e->nMessage == msg && e->nCode == code && id >= e->nID && id <= e->nLastID)
				{
					return e;
				}
			}
		}
		return null;
	}

	internal static unsafe nint AfxWndProc(int hWnd, uint Msg, uint wParam, nint lParam)
	{
		void* obj = Permanent(hWnd);
		if (obj == null)
		{
			return DefWindowProcW(hWnd, Msg, wParam, lParam);
		}
		Afx.Current ??= new Stack<(int, uint, uint, nint)>();
		Afx.Current.Push((hWnd, Msg, wParam, lParam));
		try
		{
			return Dispatch(obj, hWnd, Msg, wParam, lParam);
		}
		finally
		{
			Afx.Current.Pop();
			// WM_NCDESTROY: the object lets go of its window.
			if (Msg == 130)
			{
				lock (Afx.Lock)
				{
					Afx.Wnd.Remove(hWnd);
					Afx.Dialogs.Remove(hWnd);
				}
				*(int*)((nint)obj + 32) = 0;
			}
		}
	}

	static unsafe nint Dispatch(void* obj, int hWnd, uint Msg, uint wParam, nint lp)
	{
		AFX_MSGMAP_ENTRY* e;
		if (Msg == 273)
		{
			e = FindEntry(obj, 273, wParam >> 16, wParam & 0xFFFF);
		}
		else if (Msg == 78)
		{
			e = FindEntry(obj, 78, *(uint*)(lp + 8), *(uint*)(lp + 4));
		}
		else if (Msg >= 0x132 && Msg <= 0x138)
		{
			e = FindEntry(obj, 0x19, 0, 0);
		}
		else
		{
			e = FindEntry(obj, Msg, 0, 0);
		}
		if (e == null)
		{
			// A dialog's own IDOK and IDCANCEL end it.
			if (Msg == 273 && (wParam == 1 || wParam == 2) && IsDialog(hWnd))
			{
				lock (Afx.Lock)
				{
					Afx.Results[hWnd] = (int)wParam;
				}
				DestroyWindow(hWnd);
				return 0;
			}
			return Wnd_Default((CWnd*)obj);
		}
		nint f = e->pfn;
		CPoint pt;
		*(int*)&pt = (short)lp;
		*((int*)&pt + 1) = (short)(lp >> 16);
		switch ((AfxSig)e->nSig)
		{
		case AfxSig.vv:
			((delegate*<void*, void>)f)(obj);
			return 0;
		case AfxSig.iv:
			return ((delegate*<void*, int>)f)(obj);
		case AfxSig.vw:
			((delegate*<void*, uint, void>)f)(obj, wParam);
			return 0;
		case AfxSig.vwl:
			((delegate*<void*, uint, int, void>)f)(obj, wParam, (int)lp);
			return 0;
		case AfxSig.lwl:
			return ((delegate*<void*, uint, int, int>)f)(obj, wParam, (int)lp);
		case AfxSig.vwp:
			((delegate*<void*, uint, CPoint, void>)f)(obj, wParam, pt);
			return 0;
		case AfxSig.iWww:
			return ((delegate*<void*, CWnd*, uint, uint, int>)f)(obj, Wnd_FromHandle(wParam), (uint)lp & 0xFFFF, (uint)lp >> 16);
		case AfxSig.iD:
			return ((delegate*<void*, CDC*, int>)f)(obj, DC_FromHandle((HDC__*)wParam));
		case AfxSig.hDWw:
			return (nint)((delegate*<void*, CDC*, CWnd*, uint, HBRUSH__*>)f)(obj, DC_FromHandle((HDC__*)wParam), Wnd_FromHandle((uint)lp), Msg - 0x132);
		case AfxSig.vwww:
			((delegate*<void*, uint, uint, uint, void>)f)(obj, wParam, (uint)lp & 0xFFFF, (uint)lp >> 16);
			return 0;
		case AfxSig.is_:
			return ((delegate*<void*, tagCREATESTRUCTW*, int>)f)(obj, (tagCREATESTRUCTW*)lp);
		case AfxSig.vwii:
			((delegate*<void*, uint, int, int, void>)f)(obj, wParam, (int)(lp & 0xFFFF), (int)((uint)lp >> 16));
			return 0;
		case AfxSig.vNMHDRpl:
			int* pResult = (int*)@new(4);
			((delegate*<void*, tagNMHDR*, int*, void>)f)(obj, (tagNMHDR*)lp, pResult);
			int r = *pResult;
			delete(pResult);
			return r;
		case AfxSig.viDIS:
			((delegate*<void*, int, tagDRAWITEMSTRUCT*, void>)f)(obj, (int)wParam, (tagDRAWITEMSTRUCT*)lp);
			return 0;
		case AfxSig.hv:
			return (nint)((delegate*<void*, HICON__*>)f)(obj);
		case AfxSig.vMMI:
			((delegate*<void*, tagMINMAXINFO*, void>)f)(obj, (tagMINMAXINFO*)lp);
			return 0;
		default:
			((delegate*<void*, HDROP__*, void>)f)(obj, (HDROP__*)lp);
			return 0;
		}
	}

	static bool IsDialog(int hWnd)
	{
		lock (Afx.Lock)
		{
			return Afx.Dialogs.Contains(hWnd);
		}
	}

	internal static unsafe int Wnd_Default(CWnd* self)
	{
		if (Afx.Current == null || Afx.Current.Count == 0)
		{
			return 0;
		}
		var m = Afx.Current.Peek();
		return (int)DefWindowProcW(*(int*)((nint)self + 32), m.msg, m.wParam, m.lParam);
	}

	internal static unsafe CWnd* Wnd_FromHandle(int hWnd)
	{
		return Wnd_FromHandle((uint)hWnd);
	}

	internal static unsafe CWnd* Wnd_FromHandle(uint hWnd)
	{
		if (hWnd == 0)
		{
			return null;
		}
		lock (Afx.Lock)
		{
			if (Afx.Wnd.TryGetValue((int)hWnd, out nint o) || Afx.TempWnd.TryGetValue((int)hWnd, out o))
			{
				return (CWnd*)o;
			}
			CWnd* w = (CWnd*)@new((uint)sizeof(CWnd));
			*(uint*)((nint)w + 32) = hWnd;
			Afx.TempWnd[(int)hWnd] = (nint)w;
			return w;
		}
	}

	internal static unsafe void DDX_Control(CDataExchange* pDX, int nIDC, CWnd* rControl)
	{
		if (*(int*)((nint)rControl + 32) != 0)
		{
			return;
		}
		int hDlg = *(int*)(*(int*)((nint)pDX + 4) + 32);
		int h;
		lock (Win.Lock)
		{
			h = Win.Windows.Values.FirstOrDefault(w => w.Parent == hDlg && w.Id == nIDC)?.Handle ?? 0;
		}
		// WS_CHILD | WS_VISIBLE, as a dialog template's controls are.
		Attach(rControl, (h != 0) ? h : CreateWindowExW(0u, null, null, 0x50000000u, 0, 0, 0, 0, hDlg, nIDC, null, null));
		// Subclassing hands the control its own exchange (the edit with a button places its button there).
		AFX_CLASSINFO* c = ClassOf(rControl);
		if (c != null && c->DoDataExchange != 0)
		{
			((delegate*<void*, CDataExchange*, void>)c->DoDataExchange)(rControl, pDX);
		}
	}

	internal static unsafe int Dialog_Create(CDialog* self, ushort lpszTemplateName, CWnd* pParentWnd)
	{
		int hParent = (pParentWnd == null) ? 0 : *(int*)((nint)pParentWnd + 32);
		// WS_CHILD under a parent, else WS_POPUP.
		int h = CreateWindowExW(0u, null, null, (hParent != 0) ? 0x40000000u : 0x80000000u, 0, 0, 0, 0, hParent, 0, null, null);
		Attach((CWnd*)self, h);
		lock (Afx.Lock)
		{
			Afx.Dialogs.Add(h);
		}
		AFX_CLASSINFO* c = ClassOf(self);
		if (c != null && c->DoDataExchange != 0)
		{
			CDataExchange* pDX = (CDataExchange*)@new((uint)sizeof(CDataExchange));
			*(int*)((nint)pDX + 4) = (int)self;
			((delegate*<void*, CDataExchange*, void>)c->DoDataExchange)(self, pDX);
			delete(pDX);
		}
		if (c != null && c->OnInitDialog != 0)
		{
			((delegate*<void*, int>)c->OnInitDialog)(self);
		}
		else
		{
			Dialog_OnInitDialog(self);
		}
		return 1;
	}

	internal static unsafe int RunModalLoop(CWnd* self, uint dwFlags)
	{
		int h = *(int*)((nint)self + 32), result = 0;
		tagMSG* msg = (tagMSG*)@new(28);
		while (FindWindowRecord(h) != null)
		{
			if (PeekMessageW(msg, 0, 0u, 0u, 1u) != 0)
			{
				// A WM_CLOSE to the loop's window carries its result (DuiLib's Close(nRet); MFC's carries 0).
				if (*(int*)msg == h && *(int*)((nint)msg + 4) == 16)
				{
					result = *(int*)((nint)msg + 8);
				}
				if (PreTranslate(msg, h) == 0)
				{
					DispatchMessageW(msg);
				}
			}
			else if (!HostPending())
			{
				break;
			}
			else
			{
				System.Threading.Thread.Sleep(2);
			}
		}
		delete(msg);
		lock (Afx.Lock)
		{
			return Afx.Results.Remove(h, out int r) ? r : result;
		}
	}

	// PreTranslateMessage from the message's window up the parent chain to the loop's window.
	static unsafe int PreTranslate(tagMSG* pMsg, int hTop)
	{
		for (int w = *(int*)pMsg; w != 0; )
		{
			void* obj = Permanent(w);
			if (obj != null)
			{
				AFX_CLASSINFO* c = ClassOf(obj);
				int r;
				if (c != null && c->PreTranslateMessage != 0)
				{
					r = ((delegate*<void*, tagMSG*, int>)c->PreTranslateMessage)(obj, pMsg);
				}
				else if (IsDialog(w))
				{
					r = Dialog_PreTranslateMessage((CDialog*)obj, pMsg);
				}
				else
				{
					r = Wnd_PreTranslateMessage((CWnd*)obj, pMsg);
				}
				if (r != 0)
				{
					return r;
				}
			}
			WindowRecord rec = FindWindowRecord(w);
			if (w == hTop || rec == null)
			{
				break;
			}
			w = rec.Parent;
		}
		return 0;
	}

	internal static unsafe int Wnd_EnableWindow(CWnd* self, int bEnable)
	{
		return EnableWindow((HWND__*)(*(int*)((nint)self + 32)), bEnable);
	}

	// IsWindowEnabled.
	internal static unsafe int Wnd_IsWindowEnabled(CWnd* self)
	{
		WindowRecord rec = FindWindowRecord(*(int*)((nint)self + 32));
		return (rec != null && rec.Enabled) ? 1 : 0;
	}

	internal static unsafe int Wnd_ShowWindow(CWnd* self, int nCmdShow)
	{
		WindowRecord rec = FindWindowRecord(*(int*)((nint)self + 32));
		if (rec == null)
		{
			return 0;
		}
		bool was = rec.Visible;
		rec.Visible = nCmdShow != 0;
		return was ? 1 : 0;
	}

	internal static unsafe void Wnd_SetWindowText(CWnd* self, char* lpszString)
	{
		WindowRecord rec = FindWindowRecord(*(int*)((nint)self + 32));
		if (rec != null)
		{
			rec.Text = new string(lpszString);
		}
	}

	internal static unsafe int Wnd_GetWindowTextLength(CWnd* self)
	{
		WindowRecord rec = FindWindowRecord(*(int*)((nint)self + 32));
		return (rec == null) ? 0 : rec.Text.Length;
	}

	internal static unsafe int Wnd_DestroyWindow(CWnd* self)
	{
		return DestroyWindow(*(int*)((nint)self + 32));
	}

	internal static unsafe int Wnd_PreTranslateMessage(CWnd* self, tagMSG* pMsg)
	{
		return 0;
	}

	internal static unsafe int Dialog_PreTranslateMessage(CDialog* self, tagMSG* pMsg)
	{
		int key = *(int*)((nint)pMsg + 8);
		if (*(int*)((nint)pMsg + 4) == 256 && (key == 27 || key == 13))
		{
			SendMessageW(*(int*)((nint)self + 32), 273u, (key == 27) ? 2u : 1u, 0);
			return 1;
		}
		return 0;
	}

	internal static unsafe HBRUSH__* Wnd_OnCtlColor(CWnd* self, CDC* pDC, CWnd* pWnd, uint nCtlColor)
	{
		return (HBRUSH__*)GetStockObject(0);
	}

	// GetDlgCtrlID.
	internal static unsafe int Wnd_GetDlgCtrlID(CWnd* pWnd)
	{
		WindowRecord rec = FindWindowRecord(*(int*)((nint)pWnd + 32));
		return (rec == null) ? 0 : rec.Id;
	}

	internal static unsafe int Dialog_OnInitDialog(CDialog* self)
	{
		return 1;
	}

	internal static unsafe void Dialog_OnDestroy(CWnd* self)
	{
		Wnd_Default(self);
	}

	internal static unsafe void Wnd_OnDestroy(CWnd* self)
	{
		Wnd_Default(self);
	}

	internal static unsafe void Wnd_OnDrawItem(CWnd* self, int nIDCtl, tagDRAWITEMSTRUCT* lpDrawItemStruct)
	{
		Wnd_Default(self);
	}

	internal static unsafe int Wnd_GetScrollInfo(CWnd* self, int nBar, tagSCROLLINFO* lpScrollInfo, uint nMask)
	{
		*(uint*)((nint)lpScrollInfo + 4) = nMask;
		return ScrollInfo(self, (int*)lpScrollInfo, true);
	}

	internal static unsafe int Wnd_SetScrollInfo(CWnd* self, int nBar, tagSCROLLINFO* lpScrollInfo, int bRedraw)
	{
		return ScrollInfo(self, (int*)lpScrollInfo, false);
	}

	// SCROLLINFO: cbSize +0, fMask +4 (SIF_RANGE 1, SIF_PAGE 2, SIF_POS 4), nMin +8, nMax +12, nPage +16, nPos +20.
	// The position is the record's (SetScrollPos's), the range and page are kept here by window.
	static unsafe int ScrollInfo(CWnd* self, int* si, bool get)
	{
		int h = *(int*)((nint)self + 32);
		WindowRecord rec = FindWindowRecord(h);
		if (rec == null)
		{
			return 0;
		}
		int[] s;
		lock (Afx.Lock)
		{
			if (!Afx.Scroll.TryGetValue(h, out s))
			{
				Afx.Scroll[h] = s = new int[4];
			}
		}
		s[3] = rec.ScrollPos;
		si[0] = 28;
		for (int i = 0; i < 4; i++)
		{
			if ((si[1] & (i < 2 ? 1 : 1 << (i - 1))) != 0)
			{
				if (get)
				{
					si[2 + i] = s[i];
				}
				else
				{
					s[i] = si[2 + i];
				}
			}
		}
		rec.ScrollPos = s[3];
		return 1;
	}

	internal static unsafe int Wnd_MessageBoxImpl(CWnd* self, char* lpszText, char* lpszCaption, uint nType)
	{
		fixed (char* title = "Message")
		{
			return MessageBoxW(*(int*)((nint)self + 32), lpszText, (lpszCaption == null) ? title : lpszCaption, nType);
		}
	}

	internal static unsafe int GdiObject_Attach(CGdiObject* self, void* hObject)
	{
		if (hObject == null)
		{
			return 0;
		}
		*(int*)((nint)self + 4) = (int)hObject;
		lock (Afx.Lock)
		{
			Afx.Gdi[(int)hObject] = (nint)self;
		}
		return 1;
	}

	internal static unsafe int GdiObject_DeleteObject(CGdiObject* self)
	{
		int h = *(int*)((nint)self + 4);
		if (h == 0)
		{
			return 0;
		}
		lock (Afx.Lock)
		{
			Afx.Gdi.Remove(h);
		}
		*(int*)((nint)self + 4) = 0;
		return DeleteObject((void*)h);
	}

	internal static unsafe int Bitmap_DeleteObject(CGdiObject* self)
	{
		return GdiObject_DeleteObject(self);
	}

	internal static unsafe CGdiObject* DC_SelectGdiObject(HDC__* hDC, void* hObject)
	{
		return GdiObject_FromHandle((int)SelectObject(hDC, hObject));
	}

	internal static unsafe int DC_Attach(CDC* self, HDC__* hDC)
	{
		if (hDC == null)
		{
			return 0;
		}
		*(int*)((nint)self + 4) = (int)hDC;
		*(int*)((nint)self + 8) = (int)hDC;
		lock (Afx.Lock)
		{
			Afx.Dc[(int)hDC] = (nint)self;
		}
		return 1;
	}

	internal static unsafe CDC* DC_FromHandle(HDC__* hDC)
	{
		return (CDC*)FromHandle(Afx.Dc, (int)hDC, (uint)sizeof(CDC), 2);
	}

	internal static unsafe CGdiObject* GdiObject_FromHandle(HFONT__* hFont)
	{
		return GdiObject_FromHandle((int)hFont);
	}

	internal static unsafe CGdiObject* GdiObject_FromHandle(int hObject)
	{
		return (CGdiObject*)FromHandle(Afx.Gdi, hObject, (uint)sizeof(CGdiObject), 1);
	}

	internal static unsafe CMenu* Menu_FromHandle(uint hMenu)
	{
		return (CMenu*)FromHandle(Afx.Menu, (int)hMenu, (uint)sizeof(CMenu), 1);
	}

	// The attached object for a handle, else a temporary one (kept in the map) with the handle in its first nCopies
	// ints from +4.
	static unsafe void* FromHandle(Dictionary<int, nint> map, int h, uint size, int nCopies)
	{
		if (h == 0)
		{
			return null;
		}
		lock (Afx.Lock)
		{
			if (!map.TryGetValue(h, out nint o))
			{
				o = (nint)@new(size);
				for (int i = 1; i <= nCopies; i++)
				{
					*(int*)(o + 4 * i) = h;
				}
				map[h] = o;
			}
			return (void*)o;
		}
	}

	internal static unsafe int Menu_Attach(CMenu* self, uint hMenu)
	{
		if (hMenu == 0)
		{
			return 0;
		}
		*(uint*)((nint)self + 4) = hMenu;
		lock (Afx.Lock)
		{
			Afx.Menu[(int)hMenu] = (nint)self;
		}
		return 1;
	}

	// TCITEMW: mask +0, pszText +12, iImage +20, lParam +24; sent as TCM_INSERTITEMW.
	internal static unsafe int TabCtrl_InsertItem(CTabCtrl* self, uint nMask, int nItem, char* lpszItem, int nImage, int lParam)
	{
		int* item = (int*)@new(28);
		item[0] = (int)nMask;
		item[3] = (int)lpszItem;
		item[5] = nImage;
		item[6] = lParam;
		int r = SendMessageW(*(int*)((nint)self + 32), 4926u, (uint)nItem, (int)item);
		delete(item);
		return r;
	}

	// CToolTipCtrl::AddTool(pWnd, nIDText): pToolTip is the tooltip object (its window at +32). TOOLINFOW: cbSize +0,
	// uFlags +4 (TTF_IDISHWND | TTF_SUBCLASS), hwnd +8, uId +12, hinst +32, lpszText +36 (the text's resource id).
	internal static unsafe int ToolTipCtrl_AddTool(int pToolTip, CWnd* pWnd, uint nIDText)
	{
		int* ti = (int*)@new(48);
		ti[0] = 44;
		ti[1] = 0x11;
		ti[2] = *(int*)((nint)pWnd + 32);
		ti[3] = ti[2];
		ti[8] = (int)AfxGetInstanceHandle();
		ti[9] = (int)nIDText;
		int r = SendMessageW(*(int*)(pToolTip + 32), 1074u, 0u, (int)ti);
		delete(ti);
		return r;
	}

	internal static unsafe HINSTANCE__* AfxFindResourceHandle(ushort lpszName, int lpszType)
	{
		return AfxGetInstanceHandle();
	}

	// CWinApp's base member that the app hands on to: nothing to do here.
	internal static unsafe void WinApp_Destroy(CWinApp* self)
	{
	}

	internal static unsafe void* AfxGetModuleState()
	{
		lock (Afx.Lock)
		{
			if (Afx.ModuleState == null)
			{
				// +4 the app, +8 the instance handle.
				Afx.ModuleState = @new(16);
				*(int*)((nint)Afx.ModuleState + 8) = 1;
			}
			return Afx.ModuleState;
		}
	}

	internal static unsafe int Main()
	{
		CWinApp* app = AfxGetApp();
		AFX_CLASSINFO* c = ClassOf(app);
		if (c != null && c->InitInstance != 0)
		{
			((delegate*<void*, int>)c->InitInstance)(app);
		}
		return 0;
	}
}

internal sealed class CArchiveException : Exception
{
	internal readonly int m_cause;

	internal CArchiveException(int cause)
	{
		m_cause = cause;
	}
}

internal sealed class CInvalidArgException : Exception
{
}

internal partial class Module1
{
	static readonly unsafe char* s_emptyString = (char*)@new(2);

	// A string holds the address of its characters (0 when empty); its length is the int just before them.
	internal static unsafe int CString_GetLength(ATL.CSimpleStringT* self)
	{
		int p = *(int*)self;
		return (p == 0) ? 0 : *(int*)(p - 4);
	}

	internal static unsafe char CString_GetAt(ATL.CSimpleStringT* self, int iChar)
	{
		return CString_GetString(self)[iChar];
	}

	internal static unsafe char* CString_GetString(ATL.CSimpleStringT* self)
	{
		int p = *(int*)self;
		return (p == 0) ? s_emptyString : (char*)p;
	}

	internal static unsafe int CString_Compare(ATL.CStringT* self, char* psz)
	{
		char* p = CString_GetString((ATL.CSimpleStringT*)self);
		while (*p != 0 && *p == *psz)
		{
			p++;
			psz++;
		}
		return *p - *psz;
	}

	static unsafe void StrFree(int* s)
	{
		if (*s != 0)
		{
			delete((void*)(*s - 4));
		}
		*s = 0;
	}

	internal static unsafe ATL.CStringT* CString_Assign(ATL.CStringT* self, char* psz)
	{
		int n = 0;
		while (psz[n] != 0)
		{
			n++;
		}
		byte* block = (byte*)@new((uint)(n * 2 + 6));
		*(int*)block = n;
		Buffer.MemoryCopy(psz, block + 4, n * 2, n * 2);
		StrFree((int*)self);
		*(int*)self = (int)(block + 4);
		return self;
	}

	internal static unsafe ATL.CStringT* CString_Assign(ATL.CStringT* self, ATL.CStringT* stringSrc)
	{
		return CString_Assign(self, CString_GetString((ATL.CSimpleStringT*)stringSrc));
	}

	internal static unsafe int RuntimeClass_IsDerivedFrom(CRuntimeClass* self, CRuntimeClass* pBaseClass)
	{
		for (; self != null; self = self->m_pBaseClass)
		{
			if (self == pBaseClass)
			{
				return 1;
			}
		}
		return 0;
	}

	// An in-memory archive: +24 the mode (bit 0 set: loading), +28 the current position, +32 the end of the data
	// (32-bit arena pointers). Writing moves +28 on; reading stops at +32.
	internal static unsafe uint Archive_Read(CArchive* self, void* lpBuf, uint nMax)
	{
		int cur = *(int*)((nint)self + 28);
		uint n = Math.Min(nMax, (uint)(*(int*)((nint)self + 32) - cur));
		Buffer.MemoryCopy((void*)cur, lpBuf, n, n);
		*(int*)((nint)self + 28) = cur + (int)n;
		return n;
	}

	internal static unsafe void Archive_Write(CArchive* self, void* lpBuf, uint nMax)
	{
		int cur = *(int*)((nint)self + 28);
		Buffer.MemoryCopy(lpBuf, (void*)cur, nMax, nMax);
		*(int*)((nint)self + 28) = cur + (int)nMax;
	}

	internal static unsafe CArchive* Archive_ExtractLong(CArchive* self, int* i)
	{
		Archive_EnsureRead(self, i, 4u);
		return self;
	}

	// An object goes into the archive as its address (4 bytes, 0 for none) and comes back as the same address.
	internal static unsafe void Archive_WriteObject(CArchive* self, CObject* pOb)
	{
		int p = (int)pOb;
		Archive_Write(self, &p, 4u);
	}

	internal static unsafe int Archive_ReadObject(CArchive* self, CRuntimeClass* pClassRefRequested)
	{
		int p;
		Archive_ExtractLong(self, &p);
		return p;
	}

	// The arrays: +4 the data (32-bit arena pointer), +8 the size, +12 the room allocated, +16 the grow-by.
	static unsafe void ArraySetSize(void* self, int nNewSize, int nGrowBy, int nElement)
	{
		byte* data = (byte*)*(int*)((nint)self + 4);
		int size = *(int*)((nint)self + 8);
		if (nGrowBy >= 0)
		{
			*(int*)((nint)self + 16) = nGrowBy;
		}
		if (nNewSize == 0)
		{
			delete(data);
			*(int*)((nint)self + 4) = 0;
			*(int*)((nint)self + 12) = 0;
		}
		else if (nNewSize > *(int*)((nint)self + 12))
		{
			byte* grown = (byte*)@new((uint)(nNewSize * nElement));
			Buffer.MemoryCopy(data, grown, size * nElement, size * nElement);
			delete(data);
			*(int*)((nint)self + 4) = (int)grown;
			*(int*)((nint)self + 12) = nNewSize;
		}
		else if (nNewSize < size)
		{
			new Span<byte>(data + nNewSize * nElement, (size - nNewSize) * nElement).Clear();
		}
		*(int*)((nint)self + 8) = nNewSize;
	}

	internal static unsafe void StringArray_SetSize(CStringArray* self, int nNewSize, int nGrowBy)
	{
		for (int i = nNewSize; i < *(int*)((nint)self + 8); i++)
		{
			StrFree((int*)(*(int*)((nint)self + 4) + i * 4));
		}
		ArraySetSize(self, nNewSize, nGrowBy, 4);
	}

	internal static unsafe void StringArray_SetAtGrow(CStringArray* self, int nIndex, char* newElement)
	{
		if (nIndex >= *(int*)((nint)self + 8))
		{
			StringArray_SetSize(self, nIndex + 1, -1);
		}
		CString_Assign((ATL.CStringT*)(*(int*)((nint)self + 4) + nIndex * 4), newElement);
	}

	internal static unsafe void DWordArray_SetSize(CDWordArray* self, int nNewSize, int nGrowBy)
	{
		ArraySetSize(self, nNewSize, nGrowBy, 4);
	}

	internal static unsafe void ByteArray_SetSize(CByteArray* self, int nNewSize, int nGrowBy)
	{
		ArraySetSize(self, nNewSize, nGrowBy, 1);
	}

	internal static void AfxThrowArchiveException(int cause, int lpszArchiveName)
	{
		throw new CArchiveException(cause);
	}

	internal static void AfxThrowInvalidArgException()
	{
		throw new CInvalidArgException();
	}

	internal static void AfxTryCleanup()
	{
	}
}
