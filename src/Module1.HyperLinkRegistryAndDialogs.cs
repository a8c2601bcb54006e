internal partial class Module1
{
	/// <summary>
	/// Hover tracking starts only on the first move after the flag at +128 is cleared. The flag is
	/// set to 1 here, so later moves skip the block until something resets it. The timer uses the
	/// id stored at +312, with a 100 ms period, and goes to the window handle at +32.
	/// </summary>
	internal static unsafe void HyperLink_OnMouseMove(CHyperLink* self, uint nFlags, CPoint point)
	{
		if (*(int*)((nint)self + 128) == 0)
		{
			*(int*)((nint)self + 128) = 1;
			// An underline mode of -1 at +136 means the underline font is applied only while the
			// pointer hovers. Modes 0 and 1 keep the font that HyperLink_SetUnderline already
			// selected.
			if (*(int*)((nint)self + 136) == -1)
			{
				CFont* pFont = (CFont*)((nint)self + 148);
				// Message 48 is WM_SETFONT. It passes the underline font's GDI handle, read from
				// offset 4 of the CFont at +148, and asks the control to redraw.
				SendMessageW(*(int*)((nint)self + 32), 48u, (pFont == null) ? ((void*)0) : ((void*)(*(int*)((nint)pFont + 4))), 1);
			}
			// Repaints the whole control with erase, so the hover colour at +124 can take effect.
			InvalidateRect(*(int*)((nint)self + 32), null, 1);
			SetTimer(*(int*)((nint)self + 32), (uint)(*(int*)((nint)self + 312)), 100u, null);
		}
		Wnd_Default((CWnd*)self);
	}

	internal static unsafe int HyperLink_OnSetCursor(CHyperLink* self, CWnd* pWnd, uint nHitTest, uint message)
	{
		// A zero cursor handle at +164 means no link cursor is set. The method then returns 0 and
		// leaves the cursor unchanged.
		uint hCursor = (uint)(*(int*)((nint)self + 164));
		if (hCursor != 0)
		{
			SetCursor(hCursor);
			// Returning 1 reports the cursor as handled, so the caller does not apply the default
			// class cursor afterwards.
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Stores the normal, visited and hover colours at +116, +120 and +124. The getters below read
	/// back exactly these three fields.
	/// </summary>
	internal static unsafe void HyperLink_SetColours(CHyperLink* self, uint crLinkColour, uint crVisitedColour, uint crHoverColour)
	{
		*(int*)((nint)self + 116) = (int)crLinkColour;
		*(int*)((nint)self + 120) = (int)crVisitedColour;
		// uint.MaxValue means no hover colour was given. The system colour with index 13
		// (COLOR_HIGHLIGHT) is used instead, read once at this call.
		if (crHoverColour == uint.MaxValue)
		{
			*(int*)((nint)self + 124) = (int)GetSysColor(13);
		}
		else
		{
			*(int*)((nint)self + 124) = (int)crHoverColour;
		}
		// Before the window exists, only the fields are updated. They take effect when the control
		// is first painted.
		if (IsWindow(*(int*)((nint)self + 32)) != 0)
		{
			InvalidateRect(*(int*)((nint)self + 32), null, 1);
		}
	}

	internal static unsafe uint HyperLink_GetLinkColour(CHyperLink* self)
	{
		return (uint)(*(int*)((nint)self + 116));
	}

	internal static unsafe uint HyperLink_GetVisitedColour(CHyperLink* self)
	{
		return (uint)(*(int*)((nint)self + 120));
	}

	internal static unsafe uint HyperLink_GetHoverColour(CHyperLink* self)
	{
		return (uint)(*(int*)((nint)self + 124));
	}

	/// <summary>
	/// The visited flag at +132 is stored as given. Any nonzero value counts as visited for
	/// HyperLink_GetVisited.
	/// </summary>
	internal static unsafe void HyperLink_SetVisited(CHyperLink* self, int bVisited)
	{
		*(int*)((nint)self + 132) = bVisited;
		if (IsWindow(*(int*)((nint)self + 32)) != 0)
		{
			InvalidateRect(*(int*)((nint)self + 32), null, 1);
		}
	}

	internal static unsafe int HyperLink_GetVisited(CHyperLink* self)
	{
		return *(int*)((nint)self + 132);
	}

	internal static unsafe void HyperLink_SetLinkCursor(CHyperLink* self, HICON__* hCursor)
	{
		*(int*)((nint)self + 164) = (int)hCursor;
		// Clearing the cursor to null also calls HyperLink_SetDefaultCursor.
		if (hCursor == null)
		{
			HyperLink_SetDefaultCursor(self);
		}
	}

	internal static unsafe HICON__* HyperLink_GetLinkCursor(CHyperLink* self)
	{
		return (HICON__*)(*(int*)((nint)self + 164));
	}

	/// <summary>
	/// The underline mode at +136 changes only when the new value differs, so repeated calls with
	/// the same mode send no messages.
	/// </summary>
	internal static unsafe void HyperLink_SetUnderline(CHyperLink* self, int nUnderline)
	{
		if (*(int*)((nint)self + 136) != nUnderline)
		{
			if (IsWindow(*(int*)((nint)self + 32)) != 0)
			{
				// Mode 1 selects the underline font at +148. Any other value, including -1 for
				// hover-only underline, selects the standard font at +156. So with -1 the link
				// starts plain until HyperLink_OnMouseMove swaps fonts.
				if (nUnderline == 1)
				{
					CFont* pUnderlineFont = (CFont*)((nint)self + 148);
					SendMessageW(*(int*)((nint)self + 32), 48u, (pUnderlineFont == null) ? ((void*)0) : ((void*)(*(int*)((nint)pUnderlineFont + 4))), 1);
				}
				else
				{
					CFont* pStdFont = (CFont*)((nint)self + 156);
					SendMessageW(*(int*)((nint)self + 32), 48u, (pStdFont == null) ? ((void*)0) : ((void*)(*(int*)((nint)pStdFont + 4))), 1);
				}
				InvalidateRect(*(int*)((nint)self + 32), null, 1);
			}
			*(int*)((nint)self + 136) = nUnderline;
		}
	}

	internal static unsafe int HyperLink_GetUnderline(CHyperLink* self)
	{
		return *(int*)((nint)self + 136);
	}

	/// <summary>
	/// The flag is stored first because HyperLink_SizeToText runs right after it and can read it.
	/// The resize happens only once a window handle exists.
	/// </summary>
	internal static unsafe void HyperLink_SetAutoSize(CHyperLink* self, int bAutoSize)
	{
		*(int*)((nint)self + 140) = bAutoSize;
		if (IsWindow(*(int*)((nint)self + 32)) != 0)
		{
			HyperLink_SizeToText(self);
		}
	}

	internal static unsafe int HyperLink_GetAutoSize(CHyperLink* self)
	{
		return *(int*)((nint)self + 140);
	}

	internal static unsafe char* wcsstr(char* _Str, char* _SubStr)
	{
		return crt_wcsstr(_Str, _SubStr);
	}

	internal static unsafe void Rect_DeflateRect(CRect* self, int x, int y)
	{
		// Shrinks each side by the given amounts through a negative inflate. For x=2 and y=3 a
		// 10×10 rectangle becomes 6×4.
		InflateRect((tagRECT*)self, -x, -y);
	}

	internal static unsafe void Wnd_GetWindowRect(CWnd* self, tagRECT* lpRect)
	{
		GetWindowRect(*(int*)((nint)self + 32), lpRect);
	}

	internal static unsafe void Wnd_OnTimer(CWnd* self, uint nIDEvent)
	{
		Wnd_Default(self);
	}

	/// <summary>
	/// Splits a packed 32-bit point into two sign-extended 16-bit halves. For example, 0xFFFF0005
	/// gives x=5 and y=-1, so negative coordinates from mouse messages survive.
	/// </summary>
	internal static unsafe CPoint* InitPoint(CPoint* self, int dwPoint)
	{
		*(int*)self = (short)dwPoint;
		*(int*)((nint)self + 4) = (short)((uint)dwPoint >> 16);
		return self;
	}

	internal static unsafe void Wnd_SetFont(CWnd* self, CFont* pFont, int bRedraw)
	{
		SendMessageW(*(int*)((nint)self + 32), 48u, (pFont == null) ? ((void*)0) : ((void*)(*(int*)((nint)pFont + 4))), bRedraw);
	}

	internal static unsafe int Font_GetLogFont(CFont* self, tagLOGFONTW* pLogFont)
	{
		// 92 bytes is the size of LOGFONTW. The handle is the font's GDI handle at +4. The result
		// is the number of bytes written, or 0 on failure.
		return GetObjectW(*(int*)((nint)self + 4), 92, pLogFont);
	}

	internal static unsafe CFont* Font_FromHandle(HFONT__* hFont)
	{
		return (CFont*)GdiObject_FromHandle(hFont);
	}

	internal static unsafe CFont* Wnd_GetFont(CWnd* self)
	{
		// Message 49 is WM_GETFONT. The returned font handle is wrapped in a CFont through the GDI
		// handle map.
		return (CFont*)GdiObject_FromHandle(SendMessageW(*(int*)((nint)self + 32), 49u, 0u, 0));
	}

	internal static unsafe int Wnd_KillTimer(CWnd* self, uint nIDEvent)
	{
		return KillTimer(*(int*)((nint)self + 32), nIDEvent);
	}

	/// <summary>
	/// Allocates the 40-byte object and runs ARRegistry_Init on it. If Init throws, constructed
	/// stays false and the finally block frees the raw memory, so a failed construction does not
	/// leak.
	/// </summary>
	internal static unsafe CObject* ARRegistry_CreateObject()
	{
		CARRegistry* obj = (CARRegistry*)@new(40u);
		bool constructed = false;
		CARRegistry* result;
		try
		{
			if (obj != null)
			{
				result = ARRegistry_Init(obj);
			}
			else
			{
				// A failed allocation gives null, and null is returned without calling Init.
				result = null;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor((delegate*<void*, void>)(&Object_OperatorDelete), obj);
			}
		}
		return (CObject*)result;
	}

	internal static unsafe CRuntimeClass* ARRegistry_GetThisClass()
	{
		return ARRegistry_GetClassRecord();
	}

	/// <summary>
	/// Checks only whether the value exists. No buffers are passed, so no data is read. The status
	/// is saved at +4, and the type and size fields at +8 and +12 are cleared whether or not the
	/// value is found.
	/// </summary>
	internal static unsafe int ARRegistry_VerifyValue(CARRegistry* self, char* pszValue)
	{
		int status = RegQueryValueExW(*(int*)((nint)self + 16), pszValue, null, null, null, null);
		*(int*)((nint)self + 4) = status;
		*(int*)((nint)self + 12) = 0;
		*(int*)((nint)self + 8) = 0;
		if (status != 0)
		{
			return 0;
		}
		return 1;
	}

	internal static unsafe int ARRegistry_Write(CARRegistry* self, char* pszKey, char* pszVal)
	{
		// A nonzero field at +28 blocks every write. The method returns 0 without calling the
		// registry, and the status fields stay unchanged.
		if (*(int*)((nint)self + 28) != 0)
		{
			return 0;
		}
		char* end = pszVal;
		if (*(short*)pszVal != 0)
		{
			do
			{
				end++;
			}
			while (*(short*)end != 0);
		}
		// The byte distance is halved to get the character count. The size passed on includes the
		// terminating null: "abc" gives 3 characters and cbData 8.
		int length = (int)((nint)end - (nint)pszVal) >> 1;
		uint cbData = (uint)(length * 2 + 2);
		// Type 1 is REG_SZ. The key handle is the one stored at +16.
		int status = RegSetValueExW(*(int*)((nint)self + 16), pszKey, 0u, 1u, (byte*)pszVal, cbData);
		*(int*)((nint)self + 4) = status;
		char* storedEnd = pszVal;
		if (*(short*)pszVal != 0)
		{
			do
			{
				storedEnd++;
			}
			while (*(short*)storedEnd != 0);
		}
		// The string is measured a second time for the stored size. +12 receives the character
		// count including the terminator (4 for "abc"), and +8 the type code 1.
		int storedLength = (int)((nint)storedEnd - (nint)pszVal) >> 1;
		*(int*)((nint)self + 12) = storedLength + 1;
		*(int*)((nint)self + 8) = 1;
		return (status == 0) ? 1 : 0;
	}

	internal static unsafe int ARRegistry_Write(CARRegistry* self, char* pszKey, byte* pData, uint nBytes)
	{
		if (*(int*)((nint)self + 28) != 0)
		{
			return 0;
		}
		// Type 3 is REG_BINARY. nBytes is written as given, and the same count is stored at +12 as
		// the last data size.
		int status = RegSetValueExW(*(int*)((nint)self + 16), pszKey, 0u, 3u, pData, nBytes);
		*(int*)((nint)self + 4) = status;
		*(int*)((nint)self + 12) = (int)nBytes;
		*(int*)((nint)self + 8) = 3;
		return (status == 0) ? 1 : 0;
	}

	internal static unsafe int ARRegistry_DeleteValue(CARRegistry* self, char* pszValue)
	{
		// After a delete, whether or not it succeeds, the type and size fields are cleared and the
		// status at +4 holds the registry result.
		int status = RegDeleteValueW(*(int*)((nint)self + 16), pszValue);
		*(int*)((nint)self + 4) = status;
		*(int*)((nint)self + 8) = 0;
		*(int*)((nint)self + 12) = 0;
		return (status == 0) ? 1 : 0;
	}

	internal static unsafe int ARRegistrySP_SetRuntimeClass(CRuntimeClass* pRTI)
	{
		// A null class is accepted and stored. A non-null class that the check against ARRegistry_GetRuntimeClass()
		// rejects leaves s_pRegistryClass unchanged and returns 0.
		if (pRTI != null && RuntimeClass_IsDerivedFrom(pRTI, ARRegistry_GetRuntimeClass()) == 0)
		{
			return 0;
		}
		s_pRegistryClass = pRTI;
		return 1;
	}

	internal static unsafe int StringArray_Add(CStringArray* self, char* newElement)
	{
		// The current element count at +8 is the index one past the end. SetAtGrow therefore
		// appends. With 3 elements the new string goes to index 3, and 3 is returned.
		int index = *(int*)((nint)self + 8);
		StringArray_SetAtGrow(self, index, newElement);
		return index;
	}

	internal static unsafe CArchive* Archive_Extract(CArchive* ar, CObject** pOb)
	{
		*(int*)pOb = Archive_ReadObject(ar, null);
		return ar;
	}

	internal static unsafe int ObList_IsEmpty(CObList* self)
	{
		// The element count at +12 decides emptiness. The list nodes are not inspected.
		return (*(int*)((nint)self + 12) == 0) ? 1 : 0;
	}

	internal static unsafe void Archive_EnsureRead(CArchive* self, void* lpBuf, uint nCount)
	{
		// A short read throws an archive exception with cause 3 (end of file) instead of returning
		// partial data.
		if (Archive_Read(self, lpBuf, nCount) != nCount)
		{
			AfxThrowArchiveException(3, 0);
		}
	}

	internal static unsafe CArchive* Archive_Extract(CArchive* ar, tagRECT* rect)
	{
		// A tagRECT is four 32-bit ints, 16 bytes, read in one block. A short read raises the same
		// end-of-file exception as Archive_EnsureRead.
		if (Archive_Read(ar, rect, 16u) != 16)
		{
			AfxThrowArchiveException(3, 0);
		}
		return ar;
	}

	internal static unsafe void StringArray_RemoveAll(CStringArray* self)
	{
		// Size 0 empties the array. A grow-by of -1 keeps the array's existing growth setting.
		StringArray_SetSize(self, 0, -1);
	}

	internal static unsafe int Archive_IsLoading(CArchive* self)
	{
		// Bit 0 of the mode field at +24. Archive_IsStoring returns its complement, so exactly one of the two is
		// 1.
		return *(int*)((nint)self + 24) & 1;
	}

	internal static unsafe CArchive* Archive_ExtractInt(CArchive* self, int* i)
	{
		return Archive_ExtractLong(self, i);
	}

	internal static unsafe void DWordArray_RemoveAll(CDWordArray* self)
	{
		DWordArray_SetSize(self, 0, -1);
	}

	internal static unsafe void ByteArray_RemoveAll(CByteArray* self)
	{
		ByteArray_SetSize(self, 0, -1);
	}

	internal static unsafe CArchive* Archive_Insert(CArchive* ar, tagRECT* rect)
	{
		// Writes the same 16-byte layout that Archive_Extract for a rectangle reads back.
		Archive_Write(ar, rect, 16u);
		return ar;
	}

	internal static unsafe ushort* WordArray_ElementAt(CWordArray* self, int nIndex)
	{
		// Indexes outside 0..count-1 throw. Elements are 2 bytes wide here and 4 bytes (one string
		// pointer) in StringArray_GetAt.
		if (nIndex >= 0 && nIndex < *(int*)((nint)self + 8))
		{
			return (ushort*)(nIndex * 2 + *(int*)((nint)self + 4));
		}
		AfxThrowInvalidArgException();
		return null;
	}

	/// <summary>
	/// Same bounds check as WordArray_ElementAt. The address is the data pointer at +4 plus twice
	/// the index, so index 3 points 6 bytes in.
	/// </summary>
	internal static unsafe ushort* WordArray_GetAt(CWordArray* self, int nIndex)
	{
		if (nIndex >= 0 && nIndex < *(int*)((nint)self + 8))
		{
			return (ushort*)(nIndex * 2 + *(int*)((nint)self + 4));
		}
		AfxThrowInvalidArgException();
		return null;
	}

	internal static unsafe int WordArray_GetSize(CWordArray* self)
	{
		return *(int*)((nint)self + 8);
	}

	internal static unsafe int Archive_IsStoring(CArchive* self)
	{
		return ~*(int*)((nint)self + 24) & 1;
	}

	internal static unsafe CArchive* Archive_Insert(CArchive* ar, CObject* pOb)
	{
		Archive_WriteObject(ar, pOb);
		return ar;
	}

	internal static unsafe AFX_MSGMAP* CoolButtonBar_GetMessageMap(CCoolButtonBar* self)
	{
		return CoolButtonBar_GetThisMessageMap();
	}

	/// <summary>
	/// nBitmapID must point to four consecutive ints. Offsets 0, 4, 8 and 12 are loaded into the
	/// bitmaps at +2932, +2924, +2940 and +2948, in that order.
	/// </summary>
	internal static unsafe void CoolButtonBar_Setup(CCoolButtonBar* self, int nMaxButtons, _COOLBUTTONBAR_DATA* pData, int* nBitmapID, sbyte* resDllFile)
	{
		// The four bitmap ids are loaded here and also saved at +3016..+3028, so CoolButtonBar_OnSysColorChange can reload
		// the same resources later.
		LoadBitmap((CBitmap*)((nint)self + 2932), (uint)(*nBitmapID));
		LoadBitmap((CBitmap*)((nint)self + 2924), (uint)(*(int*)((nint)nBitmapID + 4)));
		LoadBitmap((CBitmap*)((nint)self + 2940), (uint)(*(int*)((nint)nBitmapID + 8)));
		LoadBitmap((CBitmap*)((nint)self + 2948), (uint)(*(int*)((nint)nBitmapID + 12)));
		*(int*)((nint)self + 3016) = *nBitmapID;
		*(int*)((nint)self + 3020) = *(int*)((nint)nBitmapID + 4);
		*(int*)((nint)self + 3024) = *(int*)((nint)nBitmapID + 8);
		*(int*)((nint)self + 3028) = *(int*)((nint)nBitmapID + 12);
		*(int*)((nint)self + 3032) = 1;
		// Reads the 24-byte BITMAP of the first bitmap's handle into +2956. CoolButtonBar_GetBitmapSize returns its width
		// and height from +2960 and +2964.
		GetObjectW(*(int*)((nint)self + 2936), 24, (void*)((nint)self + 2956));
		*(int*)((nint)self + 2980) = -1;
		*(int*)((nint)self + 2984) = -1;
		*(int*)((nint)self + 120) = nMaxButtons;
		// nMaxButtons becomes the count at +120. Every loop over the 28-byte button records uses
		// this count, so it must not exceed the records passed in pData.
		CoolButtonBar_SetButtonData(self, pData);
	}

	/// <summary>
	/// Both values are only stored. No check is made that the window exists, and either may be
	/// zero.
	/// </summary>
	internal static unsafe void CoolButtonBar_SetNotifyWindow(CCoolButtonBar* self, HWND__* hNotifyWnd, uint nMsg)
	{
		*(int*)((nint)self + 2988) = (int)hNotifyWnd;
		*(int*)((nint)self + 2992) = (int)nMsg;
	}

	/// <summary>
	/// Button records are 28 bytes each, starting at +124. The selection byte is at record offset 0
	/// and the button id at offset 4. The search stops at the first matching id. For index 2 the
	/// flag is at +180 and the id at +184.
	/// </summary>
	internal static unsafe void CoolButtonBar_DeselectButton(CCoolButtonBar* self, int buttonID, int bRedraw)
	{
		int index = 0;
		if (0 < *(int*)((nint)self + 120))
		{
			CCoolButtonBar* pId = (CCoolButtonBar*)((nint)self + 128);
			while (*(int*)pId != buttonID)
			{
				index++;
				pId = (CCoolButtonBar*)((nint)pId + 28);
				if (index >= *(int*)((nint)self + 120))
				{
					// An id that is not found returns without changing any flag and without a
					// redraw.
					return;
				}
			}
			*(sbyte*)((nint)self + index * 28 + 124) = 0;
			if (bRedraw != 0)
			{
				// The repaint is requested without erasing the background, which matches
				// CoolButtonBar_OnEraseBkgnd doing no erasing.
				InvalidateRect(*(int*)((nint)self + 32), null, 0);
			}
		}
	}

	internal static unsafe void CoolButtonBar_SelectButton(CCoolButtonBar* self, int buttonID, int bRedraw)
	{
		int index = 0;
		if (0 < *(int*)((nint)self + 120))
		{
			CCoolButtonBar* pId = (CCoolButtonBar*)((nint)self + 128);
			while (*(int*)pId != buttonID)
			{
				index++;
				pId = (CCoolButtonBar*)((nint)pId + 28);
				if (index >= *(int*)((nint)self + 120))
				{
					return;
				}
			}
			*(sbyte*)((nint)self + index * 28 + 124) = 1;
			if (bRedraw != 0)
			{
				InvalidateRect(*(int*)((nint)self + 32), null, 0);
			}
		}
	}

	internal static unsafe void CoolButtonBar_DeselectAll(CCoolButtonBar* self, int bRedraw)
	{
		int index = 0;
		if (0 < *(int*)((nint)self + 120))
		{
			// Clears the selection byte of every record up to the count at +120. With a count of 0
			// no record is touched, but the redraw below still happens when requested.
			for (CCoolButtonBar* pFlag = (CCoolButtonBar*)((nint)self + 124); true; pFlag = (CCoolButtonBar*)((nint)pFlag + 28))
			{
				*(sbyte*)pFlag = 0;
				index++;
				if (index >= *(int*)((nint)self + 120))
				{
					break;
				}
			}
		}
		if (bRedraw != 0)
		{
			InvalidateRect(*(int*)((nint)self + 32), null, 0);
		}
	}

	internal static unsafe void CoolButtonBar_SelectAll(CCoolButtonBar* self, int bRedraw)
	{
		int index = 0;
		if (0 < *(int*)((nint)self + 120))
		{
			// Sets every record's selection byte to 1, walking the same 28-byte stride as
			// CoolButtonBar_DeselectAll.
			for (CCoolButtonBar* pFlag = (CCoolButtonBar*)((nint)self + 124); true; pFlag = (CCoolButtonBar*)((nint)pFlag + 28))
			{
				*(sbyte*)pFlag = 1;
				index++;
				if (index >= *(int*)((nint)self + 120))
				{
					break;
				}
			}
		}
		if (bRedraw != 0)
		{
			InvalidateRect(*(int*)((nint)self + 32), null, 0);
		}
	}

	/// <summary>
	/// Width and height come from the bmWidth and bmHeight fields of the BITMAP copied at +2956.
	/// They stay zero-sized or stale until CoolButtonBar_Setup or CoolButtonBar_OnSysColorChange
	/// fills them.
	/// </summary>
	internal static unsafe CSize* CoolButtonBar_GetBitmapSize(CCoolButtonBar* self, CSize* result)
	{
		*(int*)result = *(int*)((nint)self + 2960);
		*(int*)((nint)result + 4) = *(int*)((nint)self + 2964);
		return result;
	}

	internal static unsafe int CoolButtonBar_OnEraseBkgnd(CCoolButtonBar* self, CDC* pDC)
	{
		// A nonzero return tells Windows the background is already erased, so no default erase
		// happens before painting.
		return 1;
	}

	internal static unsafe void CoolButtonBar_OnDestroy(CCoolButtonBar* self)
	{
		Wnd_OnDestroy((CWnd*)self);
	}

	internal static unsafe int CoolButtonBar_OnSysColorChange(CCoolButtonBar* self, uint wp, int lp)
	{
		// The four bitmaps are deleted and reloaded from the ids saved at +3016..+3028. This only
		// works after CoolButtonBar_Setup has stored those ids.
		Bitmap_DeleteObject((CGdiObject*)((nint)self + 2932));
		CCoolButtonBar* pSecondBitmap = (CCoolButtonBar*)((nint)self + 2924);
		Bitmap_DeleteObject((CGdiObject*)pSecondBitmap);
		CCoolButtonBar* pThirdBitmap = (CCoolButtonBar*)((nint)self + 2940);
		Bitmap_DeleteObject((CGdiObject*)pThirdBitmap);
		CCoolButtonBar* pFourthBitmap = (CCoolButtonBar*)((nint)self + 2948);
		Bitmap_DeleteObject((CGdiObject*)pFourthBitmap);
		LoadBitmap((CBitmap*)((nint)self + 2932), (uint)(*(int*)((nint)self + 3016)));
		LoadBitmap((CBitmap*)pSecondBitmap, (uint)(*(int*)((nint)self + 3020)));
		LoadBitmap((CBitmap*)pThirdBitmap, (uint)(*(int*)((nint)self + 3024)));
		LoadBitmap((CBitmap*)pFourthBitmap, (uint)(*(int*)((nint)self + 3028)));
		*(int*)((nint)self + 3032) = 1;
		// The BITMAP info is read again, because the reloaded first bitmap may differ in size.
		// CoolButtonBar_SizeToBitmap below depends on it.
		GetObjectW(*(int*)((nint)self + 2936), 24, (void*)((nint)self + 2956));
		// A nonzero pointer at +3000 means a tooltip control exists. Each button is registered
		// again under its id plus 100.
		if (*(int*)((nint)self + 3000) != 0)
		{
			int index = 0;
			if (0 < *(int*)((nint)self + 120))
			{
				for (CCoolButtonBar* pId = (CCoolButtonBar*)((nint)self + 128); true; pId = (CCoolButtonBar*)((nint)pId + 28))
				{
					ToolTipCtrl_AddTool(*(int*)((nint)self + 3000), (CWnd*)self, (uint)(*(int*)pId + 100));
					index++;
					if (index >= *(int*)((nint)self + 120))
					{
						break;
					}
				}
			}
		}
		// The bar is resized to the reloaded bitmaps before the full erase-and-repaint request.
		CoolButtonBar_SizeToBitmap(self);
		InvalidateRect(*(int*)((nint)self + 32), null, 1);
		return 0;
	}

	internal static unsafe CWnd* Wnd_SetCapture(CWnd* self)
	{
		// The previous capture window is returned, wrapped as a CWnd, or whatever the handle map
		// gives for no previous capture.
		return Wnd_FromHandle(SetCapture(*(int*)((nint)self + 32)));
	}

	internal static unsafe CMenu* Menu_GetSubMenu(CMenu* self, int nPos)
	{
		// The menu handle is at +4 in CMenu. All the menu wrappers here pass it straight to the
		// Win32 call.
		return Menu_FromHandle(GetSubMenu(*(int*)((nint)self + 4), nPos));
	}

	internal static unsafe uint Menu_CheckMenuItem(CMenu* self, uint nIDCheckItem, uint nCheck)
	{
		return CheckMenuItem(*(int*)((nint)self + 4), nIDCheckItem, nCheck);
	}

	internal static unsafe int Menu_ModifyMenu(CMenu* self, uint nPosition, uint nFlags, uint nIDNewItem, char* lpszNewItem)
	{
		return ModifyMenuW(*(int*)((nint)self + 4), nPosition, nFlags, nIDNewItem, lpszNewItem);
	}

	internal static unsafe uint Menu_GetMenuItemID(CMenu* self, int nPos)
	{
		return GetMenuItemID(*(int*)((nint)self + 4), nPos);
	}

	internal static unsafe int Menu_GetMenuItemCount(CMenu* self)
	{
		return GetMenuItemCount(*(int*)((nint)self + 4));
	}

	internal static unsafe uint GetPrivateProfileString(char* lpAppName, char* lpKeyName, char* lpDefault, char* lpReturnedString, uint nSize, char* lpFileName)
	{
		return GetPrivateProfileStringW(lpAppName, lpKeyName, lpDefault, lpReturnedString, nSize, lpFileName);
	}

	/// <summary>
	/// The first field is cleared to 0. The user data goes to +4 and the absolute-path flag to +8,
	/// both as given.
	/// </summary>
	internal static unsafe CARRegistrySP* ARRegistrySP_Init(CARRegistrySP* self, int bAbsolutePath, uint dwUserData)
	{
		*(int*)self = 0;
		*(int*)((nint)self + 4) = (int)dwUserData;
		*(int*)((nint)self + 8) = bAbsolutePath;
		return self;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool CString_NotEquals(ATL.CStringT* str1, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] char ch2)
	{
		// Returns false only for a string of exactly one character equal to ch2. Length is checked
		// first, so an empty string returns true without indexing. For example "a" vs 'a' gives
		// false, and "ab" vs 'a' gives true.
		return CString_GetLength((ATL.CSimpleStringT*)str1) != 1 || CString_GetAt((ATL.CSimpleStringT*)str1, 0) != ch2;
	}

	internal static unsafe void AddNewLayerDlg_DoDataExchange(CAddNewLayerDlg* self, CDataExchange* pDX)
	{
		// Binds dialog control id 1 to the control member at +148.
		DDX_Control(pDX, 1, (CWnd*)((nint)self + 148));
	}

	internal static unsafe AFX_MSGMAP* AddNewLayerDlg_GetMessageMap(CAddNewLayerDlg* self)
	{
		return AddNewLayerDlg_GetThisMessageMap();
	}

	internal static unsafe int AddNewLayerDlg_OnInitDialog(CAddNewLayerDlg* self)
	{
		// The base handler runs first so the window exists. Then the title is set from the CString
		// member at +264, which must already be filled. Returning 1 lets Windows set the default
		// focus.
		Dialog_OnInitDialog((CDialog*)self);
		Wnd_SetWindowText((CWnd*)self, CString_GetString((ATL.CSimpleStringT*)((nint)self + 264)));
		return 1;
	}

	internal static unsafe HBRUSH__* AddNewLayerDlg_OnCtlColor(CAddNewLayerDlg* self, CDC* pDC, CWnd* pWnd, uint nCtlColor)
	{
		// The brush from the base handler is returned unchanged for every control.
		HBRUSH__* result = Wnd_OnCtlColor((CWnd*)self, pDC, pWnd, nCtlColor);
		Wnd_GetDlgCtrlID(pWnd);
		return result;
	}

	internal static unsafe void AddNewLayerDlg_OnDrawItem(CAddNewLayerDlg* self, int nIDCtl, tagDRAWITEMSTRUCT* lpDrawItemStruct)
	{
	}

	internal static unsafe int Dialog_Create(CDialog* self, uint nIDTemplate, CWnd* pParentWnd)
	{
		// Only the low 16 bits of the template id are kept. Ids above 65535 wrap.
		return Dialog_Create(self, (ushort)nIDTemplate, pParentWnd);
	}

	internal static unsafe ATL.CStringT* StringArray_GetAt(CStringArray* self, int nIndex)
	{
		if (nIndex >= 0 && nIndex < *(int*)((nint)self + 8))
		{
			// Elements are 4-byte string pointers. The address is the data pointer at +4 plus four
			// times the index. Indexes outside 0..count-1 throw.
			return (ATL.CStringT*)(nIndex * 4 + *(int*)((nint)self + 4));
		}
		AfxThrowInvalidArgException();
		return null;
	}

	internal static unsafe int StringArray_GetSize(CStringArray* self)
	{
		return *(int*)((nint)self + 8);
	}

	internal static unsafe int Wnd_MessageBox(CWnd* self, char* lpszText, char* lpszCaption, uint nType)
	{
		return Wnd_MessageBoxImpl(self, lpszText, lpszCaption, nType);
	}

	internal static unsafe void AddNewTempDlg_DoDataExchange(CAddNewTempDlg* self, CDataExchange* pDX)
	{
		DDX_Control(pDX, 1, (CWnd*)((nint)self + 148));
	}

	internal static unsafe AFX_MSGMAP* AddNewTempDlg_GetMessageMap(CAddNewTempDlg* self)
	{
		return AddNewTempDlg_GetThisMessageMap();
	}

	internal static unsafe int AddNewTempDlg_OnInitDialog(CAddNewTempDlg* self)
	{
		Dialog_OnInitDialog((CDialog*)self);
		// Same sequence as AddNewLayerDlg_OnInitDialog: the base initialisation runs first, then
		// the title comes from the CString at +264.
		Wnd_SetWindowText((CWnd*)self, CString_GetString((ATL.CSimpleStringT*)((nint)self + 264)));
		return 1;
	}

	internal static unsafe HBRUSH__* AddNewTempDlg_OnCtlColor(CAddNewTempDlg* self, CDC* pDC, CWnd* pWnd, uint nCtlColor)
	{
		HBRUSH__* result = Wnd_OnCtlColor((CWnd*)self, pDC, pWnd, nCtlColor);
		Wnd_GetDlgCtrlID(pWnd);
		return result;
	}

	internal static unsafe void AddNewTempDlg_OnDrawItem(CAddNewTempDlg* self, int nIDCtl, tagDRAWITEMSTRUCT* lpDrawItemStruct)
	{
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool Str_IsSpace(sbyte ch)
	{
		// Only 0..127 reach isspace. Negative signed bytes, which are byte values 128..255, return
		// false without calling it.
		if (ch >= 0 && ch < 128)
		{
			return isspace(ch) != 0;
		}
		return false;
	}

	/// <summary>
	/// Zeroes the first 24 bytes as three 8-byte fields.
	/// </summary>
	internal static unsafe CFileStatus* FileStatus_Init(CFileStatus* self)
	{
		*(long*)((nint)self + 16) = 0L;
		*(long*)((nint)self + 8) = 0L;
		*(long*)self = 0L;
		return self;
	}

	internal static unsafe ATL.CTime* Time_InitZero(ATL.CTime* self)
	{
		*(long*)self = 0L;
		return self;
	}

	internal static unsafe void Exception_Destroy(CException* self)
	{
	}

	internal static unsafe void AfxExceptionLink_Destroy(AFX_EXCEPTION_LINK* self)
	{
		AfxTryCleanup();
	}

	internal static unsafe void CustomMsgBoxDlg_DoDataExchange(CCustomMsgBoxDlg* self, CDataExchange* pDX)
	{
		// Binds four controls, ids 1152, 1151, 1 and 1150, to members 116 bytes apart starting at
		// +148.
		DDX_Control(pDX, 1152, (CWnd*)((nint)self + 148));
		DDX_Control(pDX, 1151, (CWnd*)((nint)self + 264));
		DDX_Control(pDX, 1, (CWnd*)((nint)self + 380));
		DDX_Control(pDX, 1150, (CWnd*)((nint)self + 496));
	}

	internal static unsafe AFX_MSGMAP* CustomMsgBoxDlg_GetMessageMap(CCustomMsgBoxDlg* self)
	{
		return CustomMsgBoxDlg_GetThisMessageMap();
	}

	internal static unsafe HBRUSH__* CustomMsgBoxDlg_OnCtlColor(CCustomMsgBoxDlg* self, CDC* pDC, CWnd* pWnd, uint nCtlColor)
	{
		HBRUSH__* result = Wnd_OnCtlColor((CWnd*)self, pDC, pWnd, nCtlColor);
		Wnd_GetDlgCtrlID(pWnd);
		return result;
	}

	internal static unsafe void CustomMsgBoxDlg_OnDrawItem(CCustomMsgBoxDlg* self, int nIDCtl, tagDRAWITEMSTRUCT* lpDrawItemStruct)
	{
	}

	internal static unsafe void CustomMsgBoxDlg_OnDestroy(CCustomMsgBoxDlg* self)
	{
		// The base destroy handling runs first. Then the GDI object at +612, just past the four
		// bound controls, is deleted.
		Dialog_OnDestroy((CWnd*)self);
		GdiObject_DeleteObject((CGdiObject*)((nint)self + 612));
	}

	internal static unsafe void EditTempImgDlg_DoDataExchange(CEditTempImgDlg* self, CDataExchange* pDX)
	{
		// The ten bound controls sit 116 bytes apart, except the 188-byte step from +844 to +1032.
		// Later handlers read window handles at member+32: +412 for the slider, +1064 and +1180
		// for the combos.
		DDX_Control(pDX, 1125, (CWnd*)((nint)self + 148));
		DDX_Control(pDX, 1157, (CWnd*)((nint)self + 264));
		DDX_Control(pDX, 1094, (CWnd*)((nint)self + 380));
		DDX_Control(pDX, 1055, (CWnd*)((nint)self + 496));
		DDX_Control(pDX, 1090, (CWnd*)((nint)self + 612));
		DDX_Control(pDX, 1089, (CWnd*)((nint)self + 728));
		DDX_Control(pDX, 1084, (CWnd*)((nint)self + 844));
		DDX_Control(pDX, 1088, (CWnd*)((nint)self + 1032));
		DDX_Control(pDX, 1086, (CWnd*)((nint)self + 1148));
		DDX_Control(pDX, 1111, (CWnd*)((nint)self + 1264));
	}

	internal static unsafe AFX_MSGMAP* EditTempImgDlg_GetMessageMap(CEditTempImgDlg* self)
	{
		return EditTempImgDlg_GetThisMessageMap();
	}

	internal static unsafe int EditTempImgDlg_PreTranslateMessage(CEditTempImgDlg* self, tagMSG* pMsg)
	{
		// The MSG message is at +4 and wParam at +8. wParam is truncated to 16 bits for the key
		// comparison.
		char c = (char)(*(int*)((nint)pMsg + 8));
		if (*(int*)((nint)pMsg + 4) == 256)
		{
			// Key-down (256) for Escape (27) or Enter (13) returns 1 before the base dialog
			// handling sees it. These keys therefore never reach the default dialog key handling.
			if (c == 27 || c == '\r')
			{
				return 1;
			}
		}
		return Dialog_PreTranslateMessage((CDialog*)self, pMsg);
	}

	internal static unsafe void EditTempImgDlg_ForwardCommand32774(CEditTempImgDlg* self)
	{
		// Sends WM_COMMAND (273) with this command id to the text page dialog in
		// g_CpTextEditTempDlg, using that dialog's window handle at +32. The two handlers below do
		// the same with their own ids.
		SendMessageW(*(int*)((nint)g_CpTextEditTempDlg + 32), 273u, 32774u, 0);
	}

	internal static unsafe void EditTempImgDlg_ForwardCommand32775(CEditTempImgDlg* self)
	{
		SendMessageW(*(int*)((nint)g_CpTextEditTempDlg + 32), 273u, 32775u, 0);
	}

	internal static unsafe void EditTempImgDlg_ForwardCommand32776(CEditTempImgDlg* self)
	{
		SendMessageW(*(int*)((nint)g_CpTextEditTempDlg + 32), 273u, 32776u, 0);
	}

	internal static unsafe void EditTempImgDlg_OnCombo1086Changed(CEditTempImgDlg* self)
	{
		// Message 327 is CB_GETCURSEL on the combo at +1148 (control 1086). It returns -1 when
		// nothing is selected, and that value is passed on as is.
		int nVal = SendMessageW(*(int*)((nint)self + 1180), 327u, 0u, 0);
		EditTempTextDlg_SetComboSelection(g_CpTextEditTempDlg, nVal);
	}

	internal static unsafe void EditTempImgDlg_OnImageLocationChanged(CEditTempImgDlg* self)
	{
		// This reads the selection of the combo box at +1032 (control 1088). The global is set
		// before EditTempImgDlg_UpdatePreview runs, so EditTempImgDlg_UpdatePreview sees the new value.
		g_nImageLocationVal = SendMessageW(*(int*)((nint)self + 1064), 327u, 0u, 0);
		EditTempImgDlg_UpdatePreview(self);
	}

	internal static unsafe void EditTempImgDlg_OnTransparencyChanged(CEditTempImgDlg* self, tagNMHDR* pNMHDR, int* pResult)
	{
		// This reads the slider position of the control at +380 (control 1094). The global is
		// updated before EditTempImgDlg_UpdatePreview runs.
		g_nImageTransparencyVal = SendMessageW(*(int*)((nint)self + 412), 1024u, 0u, 0);
		EditTempImgDlg_UpdatePreview(self);
		*pResult = 0;
	}

	internal static unsafe int SliderCtrl_GetPos(CSliderCtrl* self)
	{
		return SendMessageW(*(int*)((nint)self + 32), 1024u, 0u, 0);
	}

	internal static unsafe int ComboBox_GetCurSel(CComboBox* self)
	{
		return SendMessageW(*(int*)((nint)self + 32), 327u, 0u, 0);
	}

	internal static unsafe int Menu_LoadMenu(CMenu* self, uint nIDResource)
	{
		ushort resourceId = (ushort)nIDResource;
		return Menu_Attach(self, LoadMenuW(AfxFindResourceHandle(resourceId, 4), resourceId));
	}

	internal static unsafe void SliderCtrl_SetPos(CSliderCtrl* self, int nPos)
	{
		// Message 1029 is TBM_SETPOS. A wParam of 1 asks the slider to redraw at the new position.
		SendMessageW(*(int*)((nint)self + 32), 1029u, 1u, nPos);
	}

	internal static unsafe int ComboBox_SetCurSel(CComboBox* self, int nSelect)
	{
		// Message 334 is CB_SETCURSEL. An index of -1 clears the selection, and the result is the
		// selected index or an error value.
		return SendMessageW(*(int*)((nint)self + 32), 334u, (uint)nSelect, 0);
	}

	internal static unsafe void ComboBox_ResetContent(CComboBox* self)
	{
		SendMessageW(*(int*)((nint)self + 32), 331u, 0u, 0);
	}

	/// <summary>
	/// Only the owner handle field at +84 is set. No Windows call is made. A null owner stores 0.
	/// </summary>
	internal static unsafe void Wnd_SetOwner(CWnd* self, CWnd* pOwnerWnd)
	{
		int hOwner;
		if (pOwnerWnd != null)
		{
			hOwner = *(int*)((nint)pOwnerWnd + 32);
		}
		else
		{
			hOwner = 0;
		}
		*(int*)((nint)self + 84) = hOwner;
	}

	internal static unsafe void SpinButtonCtrl_SetRange32(CSpinButtonCtrl* self, int nLower, int nUpper)
	{
		// Message 1135 is UDM_SETRANGE32, with the lower limit in wParam and the upper in lParam.
		SendMessageW(*(int*)((nint)self + 32), 1135u, (uint)nLower, nUpper);
	}

	internal static unsafe void SliderCtrl_SetTicFreq(CSliderCtrl* self, int nFreq)
	{
		SendMessageW(*(int*)((nint)self + 32), 1044u, (uint)nFreq, 0);
	}

	internal static unsafe int ComboBox_AddString(CComboBox* self, char* lpszString)
	{
		// Message 323 is CB_ADDSTRING. The return is the new item's index, or a negative error
		// code.
		return SendMessageW(*(int*)((nint)self + 32), 323u, 0u, lpszString);
	}

	internal static unsafe int ComboBox_DeleteString(CComboBox* self, uint nIndex)
	{
		return SendMessageW(*(int*)((nint)self + 32), 324u, nIndex, 0);
	}

	internal static unsafe int ComboBox_GetCount(CComboBox* self)
	{
		return SendMessageW(*(int*)((nint)self + 32), 326u, 0u, 0);
	}

	internal static unsafe void EditTemplateDlg_DoDataExchange(CEditTemplateDlg* self, CDataExchange* pDX)
	{
		DDX_Control(pDX, 1125, (CWnd*)((nint)self + 148));
		DDX_Control(pDX, 1027, (CWnd*)((nint)self + 264));
	}

	internal static unsafe AFX_MSGMAP* EditTemplateDlg_GetMessageMap(CEditTemplateDlg* self)
	{
		return EditTemplateDlg_GetThisMessageMap();
	}

	internal static unsafe HBRUSH__* EditTemplateDlg_OnCtlColor(CEditTemplateDlg* self, CDC* pDC, CWnd* pWnd, uint nCtlColor)
	{
		HBRUSH__* result = Wnd_OnCtlColor((CWnd*)self, pDC, pWnd, nCtlColor);
		// DoWatermark is called with null pointers on every control-colour message, before the
		// base brush is returned.
		DoWatermark(null, null, null, 0, 1);
		return result;
	}

	internal static unsafe void EditTemplateDlg_OnTabSelChange(CEditTemplateDlg* self, tagNMHDR* pNMHDR, int* pResult)
	{
		// Message 4875 is TCM_GETCURSEL on the tab control at +264. Index 0 shows the text page
		// and hides the image page, and index 1 does the reverse. Any other result, such as -1 for
		// no tab, changes nothing.
		switch (SendMessageW(*(int*)((nint)self + 296), 4875u, 0u, 0))
		{
		case 0:
			EditTemplateDlg_SelectTextPage(self);
			Wnd_ShowWindow((CWnd*)g_CpTextEditTempDlg, 5);
			Wnd_ShowWindow((CWnd*)g_CpImgEditTempDlg, 0);
			break;
		case 1:
			EditTemplateDlg_SelectImagePage(self);
			Wnd_ShowWindow((CWnd*)g_CpTextEditTempDlg, 0);
			Wnd_ShowWindow((CWnd*)g_CpImgEditTempDlg, 5);
			break;
		}
		*pResult = 0;
	}

	internal static unsafe int TabCtrl_GetCurSel(CTabCtrl* self)
	{
		return SendMessageW(*(int*)((nint)self + 32), 4875u, 0u, 0);
	}

	internal static unsafe int TabCtrl_InsertItem(CTabCtrl* self, int nItem, char* lpszItem, int nImage)
	{
		// Mask 3 asks for both the text and the image index to be set. The item data is 0.
		return TabCtrl_InsertItem(self, 3u, nItem, lpszItem, nImage, 0);
	}

	internal static unsafe void GeneralConfDlg_DoDataExchange(CGeneralConfDlg* self, CDataExchange* pDX)
	{
		// Binds six controls, 116 bytes apart, starting at +148. Control 1021 lands at +728, the
		// member the enable and disable handlers below act on.
		DDX_Control(pDX, 1022, (CWnd*)((nint)self + 148));
		DDX_Control(pDX, 1018, (CWnd*)((nint)self + 264));
		DDX_Control(pDX, 1020, (CWnd*)((nint)self + 380));
		DDX_Control(pDX, 1025, (CWnd*)((nint)self + 496));
		DDX_Control(pDX, 1026, (CWnd*)((nint)self + 612));
		DDX_Control(pDX, 1021, (CWnd*)((nint)self + 728));
	}

	internal static unsafe AFX_MSGMAP* GeneralConfDlg_GetMessageMap(CGeneralConfDlg* self)
	{
		return GeneralConfDlg_GetThisMessageMap();
	}

	internal static unsafe int GeneralConfDlg_PreTranslateMessage(CGeneralConfDlg* self, tagMSG* pMsg)
	{
		char c = (char)(*(int*)((nint)pMsg + 8));
		// Same Escape and Enter filtering as EditTempImgDlg_PreTranslateMessage.
		if (*(int*)((nint)pMsg + 4) == 256)
		{
			if (c == 27 || c == '\r')
			{
				return 1;
			}
		}
		return Dialog_PreTranslateMessage((CDialog*)self, pMsg);
	}

	internal static unsafe void GeneralConfDlg_DisableControl1021(CGeneralConfDlg* self)
	{
		// Disables control 1021 through its member at +728. GeneralConfDlg_EnableControl1021
		// reverses it with the same member.
		Wnd_EnableWindow((CWnd*)((nint)self + 728), 0);
	}

	internal static unsafe void GeneralConfDlg_EnableControl1021(CGeneralConfDlg* self)
	{
		Wnd_EnableWindow((CWnd*)((nint)self + 728), 1);
	}
}
