// Stand-in for MFC and ATL: windows attached to their objects, message dispatch through the program's message maps, dialogs, a message loop, the string class, archives and collections.
using System;
using System.Collections.Generic;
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
	[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct gr { }
	[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct gq { }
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
}
