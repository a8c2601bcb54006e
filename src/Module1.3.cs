internal partial class Module1
{
	/// <summary>
	/// Mouse-move handler. The hover flag at +128 is set before any work, so later moves while
	/// still hovering skip the font swap and do not restart the timer. The timer fires every 100 ms
	/// under the id stored at +312.
	/// </summary>
	internal static unsafe void eqq(CHyperLink* a, uint nFlags, CPoint point)
	{
		if (*(int*)((nint)a + 128) == 0)
		{
			*(int*)((nint)a + 128) = 1;
			// An underline mode of -1 means the link is underlined only while hovered, so the font
			// at +148 is applied here with WM_SETFONT and redraw on.
			if (*(int*)((nint)a + 136) == -1)
			{
				void* b;
				CFont* pFont = (CFont*)((nint)a + 148);
				b = ((pFont == null) ? ((void*)0) : ((void*)(*(int*)((nint)pFont + 4))));
				SendMessageW(*(int*)((nint)a + 32), 48u, b, 1);
			}
			InvalidateRect(*(int*)((nint)a + 32), null, 1);
			SetTimer(*(int*)((nint)a + 32), (uint)(*(int*)((nint)a + 312)), 100u, null);
		}
		gbq((CWnd*)a);
	}

	internal static unsafe int eqs(CHyperLink* a, CWnd* pWnd, uint nHitTest, uint message)
	{
		// Returns 1 only when a cursor handle is stored at +164. Returning 0 leaves the default
		// cursor handling in place.
		uint num = (uint)(*(int*)((nint)a + 164));
		if (num != 0)
		{
			SetCursor(num);
			return 1;
		}
		return 0;
	}

	internal static unsafe void eqw(CHyperLink* a, uint crLinkColour, uint crVisitedColour, uint crHoverColour)
	{
		*(int*)((nint)a + 116) = (int)crLinkColour;
		*(int*)((nint)a + 120) = (int)crVisitedColour;
		// uint.MaxValue as the hover colour means "use system colour 13" instead of a fixed value.
		if (crHoverColour == uint.MaxValue)
		{
			*(int*)((nint)a + 124) = (int)GetSysColor(13);
		}
		else
		{
			*(int*)((nint)a + 124) = (int)crHoverColour;
		}
		// Colours may be set before the window exists. The repaint is skipped then, and the stored
		// colours are used once it is created.
		if (IsWindow(*(int*)((nint)a + 32)) != 0)
		{
			InvalidateRect(*(int*)((nint)a + 32), null, 1);
		}
	}

	internal static unsafe uint eqx(CHyperLink* a)
	{
		return (uint)(*(int*)((nint)a + 116));
	}

	internal static unsafe uint eqy(CHyperLink* a)
	{
		return (uint)(*(int*)((nint)a + 120));
	}

	internal static unsafe uint eqz(CHyperLink* a)
	{
		return (uint)(*(int*)((nint)a + 124));
	}

	internal static unsafe void era(CHyperLink* a, int bVisited)
	{
		*(int*)((nint)a + 132) = bVisited;
		if (IsWindow(*(int*)((nint)a + 32)) != 0)
		{
			InvalidateRect(*(int*)((nint)a + 32), null, 1);
		}
	}

	internal static unsafe int erb(CHyperLink* a)
	{
		return *(int*)((nint)a + 132);
	}

	internal static unsafe void erc(CHyperLink* a, HICON__* hCursor)
	{
		*(int*)((nint)a + 164) = (int)hCursor;
		// Clearing the cursor to null also calls erj.
		if (hCursor == null)
		{
			erj(a);
		}
	}

	internal static unsafe HICON__* erd(CHyperLink* a)
	{
		return (HICON__*)(*(int*)((nint)a + 164));
	}

	internal static unsafe void ere(CHyperLink* a, int nUnderline)
	{
		// Nothing happens when the mode is unchanged. Without a window, the new mode is only
		// stored and no font is sent.
		if (*(int*)((nint)a + 136) != nUnderline)
		{
			if (IsWindow(*(int*)((nint)a + 32)) != 0)
			{
				void* b;
				void* b2;
				// Mode 1 uses the font at +148. Every other value, including the hover mode -1,
				// uses the font at +156.
				if (nUnderline == 1)
				{
					CFont* pFont2 = (CFont*)((nint)a + 148);
					b = ((pFont2 == null) ? ((void*)0) : ((void*)(*(int*)((nint)pFont2 + 4))));
					SendMessageW(*(int*)((nint)a + 32), 48u, b, 1);
				}
				else
				{
					CFont* pFont = (CFont*)((nint)a + 156);
					b2 = ((pFont == null) ? ((void*)0) : ((void*)(*(int*)((nint)pFont + 4))));
					SendMessageW(*(int*)((nint)a + 32), 48u, b2, 1);
				}
				InvalidateRect(*(int*)((nint)a + 32), null, 1);
			}
			*(int*)((nint)a + 136) = nUnderline;
		}
	}

	internal static unsafe int erf(CHyperLink* a)
	{
		return *(int*)((nint)a + 136);
	}

	internal static unsafe void erg(CHyperLink* a, int bAutoSize)
	{
		*(int*)((nint)a + 140) = bAutoSize;
		if (IsWindow(*(int*)((nint)a + 32)) != 0)
		{
			eri(a);
		}
	}

	internal static unsafe int erh(CHyperLink* a)
	{
		return *(int*)((nint)a + 140);
	}

	internal static unsafe char* wcsstr(char* _Str, char* _SubStr)
	{
		return gjc(_Str, _SubStr);
	}

	internal static unsafe void ern(CRect* a, int x, int y)
	{
		InflateRect((tagRECT*)a, -x, -y);
	}

	internal static unsafe void ero(CWnd* a, tagRECT* lpRect)
	{
		GetWindowRect(*(int*)((nint)a + 32), lpRect);
	}

	internal static unsafe void erp(CWnd* a, uint nIDEvent)
	{
		gbq(a);
	}

	/// <summary>
	/// Splits a packed point into signed 16-bit halves. The short casts sign-extend, so 0x0005FFFE
	/// gives x = -2 and y = 5 rather than 65534.
	/// </summary>
	internal static unsafe CPoint* dph(CPoint* a, int dwPoint)
	{
		*(int*)a = (short)dwPoint;
		*(int*)((nint)a + 4) = (short)((uint)dwPoint >> 16);
		return a;
	}

	internal static unsafe void err(CWnd* a, CFont* pFont, int bRedraw)
	{
		void* b;
		b = ((pFont == null) ? ((void*)0) : ((void*)(*(int*)((nint)pFont + 4))));
		SendMessageW(*(int*)((nint)a + 32), 48u, b, bRedraw);
	}

	internal static unsafe int ers(CFont* a, tagLOGFONTW* pLogFont)
	{
		// 92 bytes is the size of a LOGFONTW: 28 bytes of fixed fields plus 32 wide characters for
		// the face name.
		return GetObjectW(*(int*)((nint)a + 4), 92, pLogFont);
	}

	internal static unsafe CFont* ert(HFONT__* hFont)
	{
		return (CFont*)gdr(hFont);
	}

	internal static unsafe CFont* eru(CWnd* a)
	{
		return (CFont*)gdr(SendMessageW(*(int*)((nint)a + 32), 49u, 0u, 0));
	}

	internal static unsafe int erv(CWnd* a, uint nIDEvent)
	{
		return KillTimer(*(int*)((nint)a + 32), nIDEvent);
	}

	internal static unsafe CObject* ery()
	{
		// If the constructor throws, `constructed` stays false and the finally block frees the
		// 40-byte allocation. A failed allocation yields null without any constructor call.
		CARRegistry* obj = (CARRegistry*)@new(40u);
		bool constructed = false;
		CARRegistry* result;
		try
		{
			if (obj != null)
			{
				result = esc(obj);
			}
			else
			{
				result = null;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor((delegate*<void*, void>)(&dqk), obj);
			}
		}
		return (CObject*)result;
	}

	internal static unsafe CRuntimeClass* erz()
	{
		return gew();
	}

	internal static unsafe int esg(CARRegistry* a, char* pszValue)
	{
		// Passing null for every output only tests whether the value exists. The error code is
		// kept at +4, and the type and size fields are cleared because no data was read.
		int num = RegQueryValueExW(*(int*)((nint)a + 16), pszValue, null, null, null, null);
		*(int*)((nint)a + 4) = num;
		*(int*)((nint)a + 12) = 0;
		*(int*)((nint)a + 8) = 0;
		if (num != 0)
		{
			return 0;
		}
		return 1;
	}

	internal static unsafe int esk(CARRegistry* a, char* pszKey, char* pszVal)
	{
		// While the flag at +28 is nonzero, nothing is written and the last-result fields keep
		// their previous values.
		if (*(int*)((nint)a + 28) != 0)
		{
			return 0;
		}
		char* ptr = pszVal;
		if (*(short*)pszVal != 0)
		{
			do
			{
				ptr++;
			}
			while (*(short*)ptr != 0);
		}
		// The byte distance divided by two is the character count without the terminator.
		int num = (int)((nint)ptr - (nint)pszVal) >> 1;
		// REG_SZ data must include the terminating null, so "abc" is stored as (3 * 2 + 2) = 8
		// bytes.
		uint cbData = (uint)(num * 2 + 2);
		int num2 = RegSetValueExW(*(int*)((nint)a + 16), pszKey, 0u, 1u, (byte*)pszVal, cbData);
		*(int*)((nint)a + 4) = num2;
		char* ptr2 = pszVal;
		if (*(short*)pszVal != 0)
		{
			do
			{
				ptr2++;
			}
			while (*(short*)ptr2 != 0);
		}
		int num4 = (int)((nint)ptr2 - (nint)pszVal) >> 1;
		*(int*)((nint)a + 12) = num4 + 1;
		*(int*)((nint)a + 8) = 1;
		return (num2 == 0) ? 1 : 0;
	}

	internal static unsafe int esk(CARRegistry* a, char* pszKey, byte* pData, uint nBytes)
	{
		if (*(int*)((nint)a + 28) != 0)
		{
			return 0;
		}
		int num = RegSetValueExW(*(int*)((nint)a + 16), pszKey, 0u, 3u, pData, nBytes);
		*(int*)((nint)a + 4) = num;
		*(int*)((nint)a + 12) = (int)nBytes;
		*(int*)((nint)a + 8) = 3;
		return (num == 0) ? 1 : 0;
	}

	internal static unsafe int esm(CARRegistry* a, char* pszValue)
	{
		int num = RegDeleteValueW(*(int*)((nint)a + 16), pszValue);
		*(int*)((nint)a + 4) = num;
		*(int*)((nint)a + 8) = 0;
		*(int*)((nint)a + 12) = 0;
		return (num == 0) ? 1 : 0;
	}

	internal static unsafe int esq(CRuntimeClass* pRTI)
	{
		// A null class is accepted and stored. A non-null class that the check against esa()
		// rejects leaves bvq unchanged and returns 0.
		if (pRTI != null && gdx(pRTI, esa()) == 0)
		{
			return 0;
		}
		bvq = pRTI;
		return 1;
	}

	internal static unsafe int ess(CStringArray* a, char* newElement)
	{
		// The new element goes at the old size, and that index is returned.
		int num = *(int*)((nint)a + 8);
		gdy(a, num, newElement);
		return num;
	}

	internal static unsafe CArchive* est(CArchive* ar, CObject** pOb)
	{
		*(int*)pOb = gdz(ar, null);
		return ar;
	}

	internal static unsafe int esu(CObList* a)
	{
		return (*(int*)((nint)a + 12) == 0) ? 1 : 0;
	}

	internal static unsafe void esw(CArchive* a, void* lpBuf, uint nCount)
	{
		// A short read raises an archive exception, so callers never see partial data.
		if (geb(a, lpBuf, nCount) != nCount)
		{
			AfxThrowArchiveException(3, 0);
		}
	}

	internal static unsafe CArchive* est(CArchive* ar, tagRECT* rect)
	{
		// A RECT is four 32-bit ints, i.e. 16 bytes. A short read throws instead of returning a
		// partly filled rectangle.
		if (geb(ar, rect, 16u) != 16)
		{
			AfxThrowArchiveException(3, 0);
		}
		return ar;
	}

	internal static unsafe void esx(CStringArray* a)
	{
		gec(a, 0, -1);
	}

	internal static unsafe int esz(CArchive* a)
	{
		// Bit 0 of the mode field at +24. eti returns its complement, so exactly one of the two is
		// 1.
		return *(int*)((nint)a + 24) & 1;
	}

	internal static unsafe CArchive* gje(CArchive* a, int* i)
	{
		return esy(a, i);
	}

	internal static unsafe void eta(CDWordArray* a)
	{
		gek(a, 0, -1);
	}

	internal static unsafe void etb(CByteArray* a)
	{
		gef(a, 0, -1);
	}

	internal static unsafe CArchive* etd(CArchive* ar, tagRECT* rect)
	{
		gen(ar, rect, 16u);
		return ar;
	}

	internal static unsafe ushort* ete(CWordArray* a, int nIndex)
	{
		// Indexes outside 0..count-1 throw. Elements are 2 bytes wide here and 4 bytes (one string
		// pointer) in ewa.
		if (nIndex >= 0 && nIndex < *(int*)((nint)a + 8))
		{
			return (ushort*)(nIndex * 2 + *(int*)((nint)a + 4));
		}
		AfxThrowInvalidArgException();
		return null;
	}

	internal static unsafe ushort* etf(CWordArray* a, int nIndex)
	{
		if (nIndex >= 0 && nIndex < *(int*)((nint)a + 8))
		{
			return (ushort*)(nIndex * 2 + *(int*)((nint)a + 4));
		}
		AfxThrowInvalidArgException();
		return null;
	}

	internal static unsafe int eth(CWordArray* a)
	{
		return *(int*)((nint)a + 8);
	}

	internal static unsafe int eti(CArchive* a)
	{
		return ~*(int*)((nint)a + 24) & 1;
	}

	internal static unsafe CArchive* etd(CArchive* ar, CObject* pOb)
	{
		geo(ar, pOb);
		return ar;
	}

	internal static unsafe AFX_MSGMAP* etm(CCoolButtonBar* a)
	{
		return etn();
	}

	internal static unsafe void eto(CCoolButtonBar* a, int nMaxButtons, _COOLBUTTONBAR_DATA* pData, int* nBitmapID, sbyte* resDllFile)
	{
		// The four bitmap ids are loaded here and also saved at +3016..+3028, so eui can reload
		// the same resources later.
		LoadBitmap((CBitmap*)((nint)a + 2932), (uint)(*nBitmapID));
		LoadBitmap((CBitmap*)((nint)a + 2924), (uint)(*(int*)((nint)nBitmapID + 4)));
		LoadBitmap((CBitmap*)((nint)a + 2940), (uint)(*(int*)((nint)nBitmapID + 8)));
		LoadBitmap((CBitmap*)((nint)a + 2948), (uint)(*(int*)((nint)nBitmapID + 12)));
		*(int*)((nint)a + 3016) = *nBitmapID;
		*(int*)((nint)a + 3020) = *(int*)((nint)nBitmapID + 4);
		*(int*)((nint)a + 3024) = *(int*)((nint)nBitmapID + 8);
		*(int*)((nint)a + 3028) = *(int*)((nint)nBitmapID + 12);
		*(int*)((nint)a + 3032) = 1;
		// Reads the 24-byte BITMAP of the first bitmap's handle into +2956. etv returns its width
		// and height from +2960 and +2964.
		GetObjectW(*(int*)((nint)a + 2936), 24, (void*)((nint)a + 2956));
		*(int*)((nint)a + 2980) = -1;
		*(int*)((nint)a + 2984) = -1;
		*(int*)((nint)a + 120) = nMaxButtons;
		etp(a, pData);
	}

	internal static unsafe void etq(CCoolButtonBar* a, HWND__* hNotifyWnd, uint nMsg)
	{
		*(int*)((nint)a + 2988) = (int)hNotifyWnd;
		*(int*)((nint)a + 2992) = (int)nMsg;
	}

	/// <summary>
	/// Button entries are 28 bytes apart, with the id at +128 and a one-byte flag at +124 in each.
	/// An id that is not found returns without any redraw.
	/// </summary>
	internal static unsafe void etr(CCoolButtonBar* a, int buttonID, int bRedraw)
	{
		int num = 0;
		if (0 < *(int*)((nint)a + 120))
		{
			CCoolButtonBar* ptr = (CCoolButtonBar*)((nint)a + 128);
			while (*(int*)ptr != buttonID)
			{
				num++;
				ptr = (CCoolButtonBar*)((nint)ptr + 28);
				if (num >= *(int*)((nint)a + 120))
				{
					return;
				}
			}
			*(sbyte*)((nint)a + num * 28 + 124) = 0;
			int num2 = bRedraw;
			if (num2 != 0)
			{
				// The erase argument is false, so only the flagged buttons repaint and the
				// background is not cleared.
				InvalidateRect(*(int*)((nint)a + 32), null, 0);
			}
		}
	}

	internal static unsafe void ets(CCoolButtonBar* a, int buttonID, int bRedraw)
	{
		int num = 0;
		if (0 < *(int*)((nint)a + 120))
		{
			CCoolButtonBar* ptr = (CCoolButtonBar*)((nint)a + 128);
			while (*(int*)ptr != buttonID)
			{
				num++;
				ptr = (CCoolButtonBar*)((nint)ptr + 28);
				if (num >= *(int*)((nint)a + 120))
				{
					return;
				}
			}
			*(sbyte*)((nint)a + num * 28 + 124) = 1;
			int num2 = bRedraw;
			if (num2 != 0)
			{
				InvalidateRect(*(int*)((nint)a + 32), null, 0);
			}
		}
	}

	internal static unsafe void ett(CCoolButtonBar* a, int bRedraw)
	{
		int num = 0;
		if (0 < *(int*)((nint)a + 120))
		{
			for (CCoolButtonBar* ptr = (CCoolButtonBar*)((nint)a + 124); true; ptr = (CCoolButtonBar*)((nint)ptr + 28))
			{
				*(sbyte*)ptr = 0;
				num++;
				if (num >= *(int*)((nint)a + 120))
				{
					break;
				}
			}
		}
		int num2 = bRedraw;
		if (num2 != 0)
		{
			InvalidateRect(*(int*)((nint)a + 32), null, 0);
		}
	}

	internal static unsafe void etu(CCoolButtonBar* a, int bRedraw)
	{
		int num = 0;
		if (0 < *(int*)((nint)a + 120))
		{
			for (CCoolButtonBar* ptr = (CCoolButtonBar*)((nint)a + 124); true; ptr = (CCoolButtonBar*)((nint)ptr + 28))
			{
				*(sbyte*)ptr = 1;
				num++;
				if (num >= *(int*)((nint)a + 120))
				{
					break;
				}
			}
		}
		int num2 = bRedraw;
		if (num2 != 0)
		{
			InvalidateRect(*(int*)((nint)a + 32), null, 0);
		}
	}

	internal static unsafe CSize* etv(CCoolButtonBar* a, CSize* b)
	{
		*(int*)b = *(int*)((nint)a + 2960);
		*(int*)((nint)b + 4) = *(int*)((nint)a + 2964);
		return b;
	}

	internal static unsafe int etw(CCoolButtonBar* a, CDC* pDC)
	{
		return 1;
	}

	internal static unsafe void euf(CCoolButtonBar* a)
	{
		gdu((CWnd*)a);
	}

	internal static unsafe int eui(CCoolButtonBar* a, uint wp, int lp)
	{
		// Each bitmap is released before it is reloaded from its saved id, so each CBitmap object
		// can take a new handle. The size cache at +2956 is then refreshed, because a reloaded
		// bitmap may differ in size.
		gbi((CGdiObject*)((nint)a + 2932));
		CCoolButtonBar* a2 = (CCoolButtonBar*)((nint)a + 2924);
		gbi((CGdiObject*)a2);
		CCoolButtonBar* a3 = (CCoolButtonBar*)((nint)a + 2940);
		gbi((CGdiObject*)a3);
		CCoolButtonBar* a4 = (CCoolButtonBar*)((nint)a + 2948);
		gbi((CGdiObject*)a4);
		LoadBitmap((CBitmap*)((nint)a + 2932), (uint)(*(int*)((nint)a + 3016)));
		LoadBitmap((CBitmap*)a2, (uint)(*(int*)((nint)a + 3020)));
		LoadBitmap((CBitmap*)a3, (uint)(*(int*)((nint)a + 3024)));
		LoadBitmap((CBitmap*)a4, (uint)(*(int*)((nint)a + 3028)));
		*(int*)((nint)a + 3032) = 1;
		GetObjectW(*(int*)((nint)a + 2936), 24, (void*)((nint)a + 2956));
		if (*(int*)((nint)a + 3000) != 0)
		{
			int num = 0;
			if (0 < *(int*)((nint)a + 120))
			{
				for (CCoolButtonBar* ptr = (CCoolButtonBar*)((nint)a + 128); true; ptr = (CCoolButtonBar*)((nint)ptr + 28))
				{
					// Each button gets an entry under its id plus 100. With no object at +3000,
					// this step is skipped entirely.
					gex(*(int*)((nint)a + 3000), (CWnd*)a, (uint)(*(int*)ptr + 100));
					num++;
					if (num >= *(int*)((nint)a + 120))
					{
						break;
					}
				}
			}
		}
		eug(a);
		InvalidateRect(*(int*)((nint)a + 32), null, 1);
		return 0;
	}

	internal static unsafe CWnd* euj(CWnd* a)
	{
		return gcr(SetCapture(*(int*)((nint)a + 32)));
	}

	internal static unsafe CMenu* eux(CMenu* a, int nPos)
	{
		return gfa(GetSubMenu(*(int*)((nint)a + 4), nPos));
	}

	internal static unsafe uint euy(CMenu* a, uint nIDCheckItem, uint nCheck)
	{
		return CheckMenuItem(*(int*)((nint)a + 4), nIDCheckItem, nCheck);
	}

	internal static unsafe int euz(CMenu* a, uint nPosition, uint nFlags, uint nIDNewItem, char* lpszNewItem)
	{
		return ModifyMenuW(*(int*)((nint)a + 4), nPosition, nFlags, nIDNewItem, lpszNewItem);
	}

	internal static unsafe uint eva(CMenu* a, int nPos)
	{
		return GetMenuItemID(*(int*)((nint)a + 4), nPos);
	}

	internal static unsafe int evb(CMenu* a)
	{
		return GetMenuItemCount(*(int*)((nint)a + 4));
	}

	internal static unsafe uint GetPrivateProfileString(char* lpAppName, char* lpKeyName, char* lpDefault, char* lpReturnedString, uint nSize, char* lpFileName)
	{
		return GetPrivateProfileStringW(lpAppName, lpKeyName, lpDefault, lpReturnedString, nSize, lpFileName);
	}

	internal static unsafe CARRegistrySP* evc(CARRegistrySP* a, int bAbsolutePath, uint dwUserData)
	{
		*(int*)a = 0;
		*(int*)((nint)a + 4) = (int)dwUserData;
		*(int*)((nint)a + 8) = bAbsolutePath;
		return a;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool ego(ATL.gq* str1, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] char ch2)
	{
		// True unless the string is exactly the single character ch2. An empty or longer string is
		// always true.
		return fzt((ATL.gr*)str1) != 1 || gax((ATL.gr*)str1, 0) != ch2;
	}

	internal static unsafe void evr(CAddNewLayerDlg* a, CDataExchange* pDX)
	{
		DDX_Control(pDX, 1, (CWnd*)((nint)a + 148));
	}

	internal static unsafe AFX_MSGMAP* evs(CAddNewLayerDlg* a)
	{
		return evt();
	}

	internal static unsafe int evv(CAddNewLayerDlg* a)
	{
		gff((CDialog*)a);
		gds((CWnd*)a, fzv((ATL.gr*)((nint)a + 264)));
		return 1;
	}

	internal static unsafe HBRUSH__* evx(CAddNewLayerDlg* a, CDC* pDC, CWnd* pWnd, uint nCtlColor)
	{
		HBRUSH__* result = gfe((CWnd*)a, pDC, pWnd, nCtlColor);
		gfd(pWnd);
		return result;
	}

	internal static unsafe void evy(CAddNewLayerDlg* a, int nIDCtl, tagDRAWITEMSTRUCT* lpDrawItemStruct)
	{
	}

	internal static unsafe int evz(CDialog* a, uint nIDTemplate, CWnd* pParentWnd)
	{
		return evz(a, (ushort)nIDTemplate, pParentWnd);
	}

	internal static unsafe ATL.gq* ewa(CStringArray* a, int nIndex)
	{
		if (nIndex >= 0 && nIndex < *(int*)((nint)a + 8))
		{
			return (ATL.gq*)(nIndex * 4 + *(int*)((nint)a + 4));
		}
		AfxThrowInvalidArgException();
		return null;
	}

	internal static unsafe int ewb(CStringArray* a)
	{
		return *(int*)((nint)a + 8);
	}

	internal static unsafe int ewc(CWnd* a, char* lpszText, char* lpszCaption, uint nType)
	{
		return gfh(a, lpszText, lpszCaption, nType);
	}

	internal static unsafe void ewf(CAddNewTempDlg* a, CDataExchange* pDX)
	{
		DDX_Control(pDX, 1, (CWnd*)((nint)a + 148));
	}

	internal static unsafe AFX_MSGMAP* ewg(CAddNewTempDlg* a)
	{
		return ewh();
	}

	internal static unsafe int ewj(CAddNewTempDlg* a)
	{
		gff((CDialog*)a);
		gds((CWnd*)a, fzv((ATL.gr*)((nint)a + 264)));
		return 1;
	}

	internal static unsafe HBRUSH__* ewl(CAddNewTempDlg* a, CDC* pDC, CWnd* pWnd, uint nCtlColor)
	{
		HBRUSH__* result = gfe((CWnd*)a, pDC, pWnd, nCtlColor);
		gfd(pWnd);
		return result;
	}

	internal static unsafe void ewm(CAddNewTempDlg* a, int nIDCtl, tagDRAWITEMSTRUCT* lpDrawItemStruct)
	{
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool Str_IsSpace(sbyte ch)
	{
		// Negative chars other than EOF are undefined for isspace, so anything outside 0..127
		// counts as not a space.
		if (ch >= 0 && ch < 128)
		{
			return isspace(ch) != 0;
		}
		return false;
	}

	internal static unsafe CFileStatus* fbx(CFileStatus* a)
	{
		*(long*)((nint)a + 16) = 0L;
		*(long*)((nint)a + 8) = 0L;
		*(long*)a = 0L;
		return a;
	}

	internal static unsafe ATL.CTime* fca(ATL.CTime* a)
	{
		*(long*)a = 0L;
		return a;
	}

	internal static unsafe void fcb(CException* a)
	{
	}

	internal static unsafe void fcf(AFX_EXCEPTION_LINK* a)
	{
		AfxTryCleanup();
	}

	internal static unsafe void fcj(CCustomMsgBoxDlg* a, CDataExchange* pDX)
	{
		DDX_Control(pDX, 1152, (CWnd*)((nint)a + 148));
		DDX_Control(pDX, 1151, (CWnd*)((nint)a + 264));
		DDX_Control(pDX, 1, (CWnd*)((nint)a + 380));
		DDX_Control(pDX, 1150, (CWnd*)((nint)a + 496));
	}

	internal static unsafe AFX_MSGMAP* fck(CCustomMsgBoxDlg* a)
	{
		return fcl();
	}

	internal static unsafe HBRUSH__* fco(CCustomMsgBoxDlg* a, CDC* pDC, CWnd* pWnd, uint nCtlColor)
	{
		HBRUSH__* result = gfe((CWnd*)a, pDC, pWnd, nCtlColor);
		gfd(pWnd);
		return result;
	}

	internal static unsafe void fcp(CCustomMsgBoxDlg* a, int nIDCtl, tagDRAWITEMSTRUCT* lpDrawItemStruct)
	{
	}

	internal static unsafe void fcq(CCustomMsgBoxDlg* a)
	{
		ggg((CWnd*)a);
		gby((CGdiObject*)((nint)a + 612));
	}

	internal static unsafe void fcv(CEditTempImgDlg* a, CDataExchange* pDX)
	{
		DDX_Control(pDX, 1125, (CWnd*)((nint)a + 148));
		DDX_Control(pDX, 1157, (CWnd*)((nint)a + 264));
		DDX_Control(pDX, 1094, (CWnd*)((nint)a + 380));
		DDX_Control(pDX, 1055, (CWnd*)((nint)a + 496));
		DDX_Control(pDX, 1090, (CWnd*)((nint)a + 612));
		DDX_Control(pDX, 1089, (CWnd*)((nint)a + 728));
		DDX_Control(pDX, 1084, (CWnd*)((nint)a + 844));
		DDX_Control(pDX, 1088, (CWnd*)((nint)a + 1032));
		DDX_Control(pDX, 1086, (CWnd*)((nint)a + 1148));
		DDX_Control(pDX, 1111, (CWnd*)((nint)a + 1264));
	}

	internal static unsafe AFX_MSGMAP* fcw(CEditTempImgDlg* a)
	{
		return fcx();
	}

	internal static unsafe int fdb(CEditTempImgDlg* a, tagMSG* pMsg)
	{
		// Only the low 16 bits of wParam are kept, which is enough to compare against the Escape
		// (27) and Enter key codes.
		char c = (char)(*(int*)((nint)pMsg + 8));
		if (*(int*)((nint)pMsg + 4) == 256)
		{
			// Swallowing Escape and Enter on WM_KEYDOWN keeps the dialog from closing. Returning 1
			// reports the message as handled.
			if (c == 27 || c == '\r')
			{
				return 1;
			}
		}
		return ggm((CDialog*)a, pMsg);
	}

	internal static unsafe void fdg(CEditTempImgDlg* a)
	{
		// Forwards a WM_COMMAND with this id to the global text template dialog, which acts on it.
		SendMessageW(*(int*)((nint)g_CpTextEditTempDlg + 32), 273u, 32774u, 0);
	}

	internal static unsafe void fdh(CEditTempImgDlg* a)
	{
		SendMessageW(*(int*)((nint)g_CpTextEditTempDlg + 32), 273u, 32775u, 0);
	}

	internal static unsafe void fdi(CEditTempImgDlg* a)
	{
		SendMessageW(*(int*)((nint)g_CpTextEditTempDlg + 32), 273u, 32776u, 0);
	}

	internal static unsafe void fdk(CEditTempImgDlg* a)
	{
		// The handle sits 32 bytes into the combo box at +1148, so this reads the selection of
		// control 1086. With no selection the value is -1, and it is passed on unchanged.
		int nVal = SendMessageW(*(int*)((nint)a + 1180), 327u, 0u, 0);
		ftm(g_CpTextEditTempDlg, nVal);
	}

	internal static unsafe void fdn(CEditTempImgDlg* a)
	{
		// This reads the selection of the combo box at +1032 (control 1088). The global is set
		// before fds runs, so fds sees the new value.
		int num = SendMessageW(*(int*)((nint)a + 1064), 327u, 0u, 0);
		g_nImageLocationVal = num;
		fds(a);
	}

	internal static unsafe void fdr(CEditTempImgDlg* a, tagNMHDR* pNMHDR, int* pResult)
	{
		// This reads the slider position of the control at +380 (control 1094). The global is
		// updated before fds runs.
		int num = SendMessageW(*(int*)((nint)a + 412), 1024u, 0u, 0);
		g_nImageTransparencyVal = num;
		fds(a);
		*pResult = 0;
	}

	internal static unsafe int fdt(CSliderCtrl* a)
	{
		return SendMessageW(*(int*)((nint)a + 32), 1024u, 0u, 0);
	}

	internal static unsafe int fdu(CComboBox* a)
	{
		return SendMessageW(*(int*)((nint)a + 32), 327u, 0u, 0);
	}

	internal static unsafe int fdv(CMenu* a, uint nIDResource)
	{
		// The resource id is truncated to 16 bits for both the resource lookup and the menu load.
		ushort num = (ushort)nIDResource;
		return ggl(a, LoadMenuW(AfxFindResourceHandle(num, 4), num));
	}

	internal static unsafe void fdw(CSliderCtrl* a, int nPos)
	{
		// A wParam of 1 moves the thumb and redraws in the same call.
		SendMessageW(*(int*)((nint)a + 32), 1029u, 1u, nPos);
	}

	internal static unsafe int fdx(CComboBox* a, int nSelect)
	{
		return SendMessageW(*(int*)((nint)a + 32), 334u, (uint)nSelect, 0);
	}

	internal static unsafe void fdy(CComboBox* a)
	{
		SendMessageW(*(int*)((nint)a + 32), 331u, 0u, 0);
	}

	internal static unsafe void fdz(CWnd* a, CWnd* pOwnerWnd)
	{
		int num;
		// A null owner stores a zero handle.
		if (pOwnerWnd != null)
		{
			num = *(int*)((nint)pOwnerWnd + 32);
		}
		else
		{
			num = 0;
		}
		*(int*)((nint)a + 84) = num;
	}

	internal static unsafe void fea(CSpinButtonCtrl* a, int nLower, int nUpper)
	{
		// The lower bound goes in wParam and the upper bound in lParam, both as full 32-bit
		// values.
		SendMessageW(*(int*)((nint)a + 32), 1135u, (uint)nLower, nUpper);
	}

	internal static unsafe void feb(CSliderCtrl* a, int nFreq)
	{
		SendMessageW(*(int*)((nint)a + 32), 1044u, (uint)nFreq, 0);
	}

	internal static unsafe int fec(CComboBox* a, char* lpszString)
	{
		return SendMessageW(*(int*)((nint)a + 32), 323u, 0u, lpszString);
	}

	internal static unsafe int fed(CComboBox* a, uint nIndex)
	{
		return SendMessageW(*(int*)((nint)a + 32), 324u, nIndex, 0);
	}

	internal static unsafe int fee(CComboBox* a)
	{
		return SendMessageW(*(int*)((nint)a + 32), 326u, 0u, 0);
	}

	internal static unsafe void fel(CEditTemplateDlg* a, CDataExchange* pDX)
	{
		DDX_Control(pDX, 1125, (CWnd*)((nint)a + 148));
		DDX_Control(pDX, 1027, (CWnd*)((nint)a + 264));
	}

	internal static unsafe AFX_MSGMAP* fem(CEditTemplateDlg* a)
	{
		return fen();
	}

	internal static unsafe HBRUSH__* feq(CEditTemplateDlg* a, CDC* pDC, CWnd* pWnd, uint nCtlColor)
	{
		HBRUSH__* result = gfe((CWnd*)a, pDC, pWnd, nCtlColor);
		DoWatermark(null, null, null, 0, 1);
		return result;
	}

	internal static unsafe void fer(CEditTemplateDlg* a, tagNMHDR* pNMHDR, int* pResult)
	{
		// The tab selection decides which template dialog is visible: 0 shows the text dialog and
		// hides the image one, and 1 does the reverse. Any other value, including -1 when no tab
		// is selected, changes nothing.
		int num = SendMessageW(*(int*)((nint)a + 296), 4875u, 0u, 0);
		switch (num)
		{
		case 0:
			fet(a);
			// A show command of 5 displays the window and 0 hides it.
			ggq((CWnd*)g_CpTextEditTempDlg, 5);
			ggq((CWnd*)g_CpImgEditTempDlg, 0);
			break;
		case 1:
			feu(a);
			ggq((CWnd*)g_CpTextEditTempDlg, 0);
			ggq((CWnd*)g_CpImgEditTempDlg, 5);
			break;
		}
		*pResult = 0;
	}

	internal static unsafe int fev(CTabCtrl* a)
	{
		return SendMessageW(*(int*)((nint)a + 32), 4875u, 0u, 0);
	}

	internal static unsafe int few(CTabCtrl* a, int nItem, char* lpszItem, int nImage)
	{
		return few(a, 3u, nItem, lpszItem, nImage, 0);
	}

	internal static unsafe void ffc(CGeneralConfDlg* a, CDataExchange* pDX)
	{
		DDX_Control(pDX, 1022, (CWnd*)((nint)a + 148));
		DDX_Control(pDX, 1018, (CWnd*)((nint)a + 264));
		DDX_Control(pDX, 1020, (CWnd*)((nint)a + 380));
		DDX_Control(pDX, 1025, (CWnd*)((nint)a + 496));
		DDX_Control(pDX, 1026, (CWnd*)((nint)a + 612));
		DDX_Control(pDX, 1021, (CWnd*)((nint)a + 728));
	}

	internal static unsafe AFX_MSGMAP* ffd(CGeneralConfDlg* a)
	{
		return ffe();
	}

	internal static unsafe int ffi(CGeneralConfDlg* a, tagMSG* pMsg)
	{
		char c = (char)(*(int*)((nint)pMsg + 8));
		if (*(int*)((nint)pMsg + 4) == 256)
		{
			if (c == 27 || c == '\r')
			{
				return 1;
			}
		}
		return ggm((CDialog*)a, pMsg);
	}

	internal static unsafe void ffk(CGeneralConfDlg* a)
	{
		gbe((CWnd*)((nint)a + 728), 0);
	}

	internal static unsafe void ffl(CGeneralConfDlg* a)
	{
		gbe((CWnd*)((nint)a + 728), 1);
	}
}
