/*
 * Tests data and helper code the program builds on: DuiLib dialog placement and DPI, CArchive
 * storing and loading, the CString, DWORD, byte and word arrays with their bounds checks, and
 * small string utilities. Str copies a .NET string into a newly allocated CString and Text reads
 * one back. At reads an int at a byte offset, which is how buffer pointers, sizes and other
 * internal fields are checked.
 */
using System;
using Xunit;
using static Module1;

public unsafe class MfcDataTests
{
	static ATL.CStringT* Str(string s)
	{
		ATL.CStringT* a = (ATL.CStringT*)@new(4);
		fixed (char* p = s)
		{
			CString_Assign(a, p);
		}
		return a;
	}

	static string Text(void* a) => new string(CString_GetString((ATL.CSimpleStringT*)a));

	static int At(void* p, int offset) => *(int*)((nint)p + offset);

	[Fact]
	public void DuiLibDialogsRunModalAtTheMonitorDpiAndCentre()
	{
		CBaseDlgUI* dlg = (CBaseDlgUI*)@new((uint)sizeof(CBaseDlgUI));
		DuiLib.CPaintManagerUI* pm = (DuiLib.CPaintManagerUI*)@new((uint)sizeof(DuiLib.CPaintManagerUI));
		BaseDlgUI_SetPaintManager(dlg, pm);
		int h = (int)WindowWnd_Create((DuiLib.CWindowWnd*)dlg, null, CString_GetString((ATL.CSimpleStringT*)Str("base")));
		WindowRecord w = FindWindowRecord(h);
		// The size is set by hand so the centring below has known numbers.
		w.Width = 400;
		w.Height = 300;
		int* handled = (int*)@new(4);
		*handled = 1;
		// Before the window is minimized, the handler returns 0 and leaves *handled at 1. Once a
		// real SC_MINIMIZE (0xF020) has gone through, a call with wParam 0 returns 1 and clears
		// *handled.
		Assert.Equal(0, BaseDlgUI_OnNcActivate(dlg, 274u, 0xF020u, 0, handled));
		Assert.Equal(1, *handled);
		SendMessageW(h, 274u, 0xF020u, 0);
		Assert.Equal(1, BaseDlgUI_OnNcActivate(dlg, 274u, 0u, 0, handled));
		Assert.Equal(0, *handled);
		// Close(2): the loop answers 2 once WM_CLOSE has destroyed the window.
		PostMessageW(h, 16u, 2u, 0);
		Assert.Equal(2u, BaseDlgUI_DoModal(dlg));
		// DoModal set the paint manager's +20 to 96 and centred the 400x300 window at (760, 390),
		// which is (1920-400)/2 and (1080-300)/2 for a 1920x1080 screen.
		Assert.Equal(96, At(pm, 20));
		Assert.Equal((760, 390), (w.X, w.Y));
		Assert.True(w.Visible);
		Assert.Null(FindWindowRecord(h));

		CMainDlgUI* ui = (CMainDlgUI*)@new((uint)sizeof(CMainDlgUI));
		int owner = (int)WindowWnd_Create((DuiLib.CWindowWnd*)@new(16), null, CString_GetString((ATL.CSimpleStringT*)Str("owner")));
		FindWindowRecord(owner).X = 100;
		FindWindowRecord(owner).Width = 600;
		FindWindowRecord(owner).Height = 400;
		int main = (int)WindowWnd_Create((DuiLib.CWindowWnd*)ui, (HWND__*)owner, CString_GetString((ATL.CSimpleStringT*)Str("main")));
		FindWindowRecord(main).Width = 200;
		FindWindowRecord(main).Height = 100;
		// The centred result is unscaled: with the owner at x 100 and 600x400, the 200x100 window
		// lands at 100 + (600-200)/2 = 300 and (400-100)/2 = 150.
		MainDlgUI_SetDPI(ui, 144);
		MainDlgUI_CenterWindow(ui);
		Assert.Equal(144, At(ui, 68));
		Assert.Equal((300, 150), (FindWindowRecord(main).X, FindWindowRecord(main).Y));
		DestroyWindow(main);
		DestroyWindow(owner);

		CAboutDlgUI* about = (CAboutDlgUI*)@new(48);
		CEvalutionDlgUI* eval = (CEvalutionDlgUI*)@new(48);
		// Both objects return the paint manager embedded 24 bytes in.
		Assert.Equal((nint)about + 24, (nint)AboutDlgUI_GetPaintManager(about));
		Assert.Equal((nint)eval + 24, (nint)dnp(eval));
	}

	[Fact]
	public void ArchivesWriteAndReadRectanglesObjectsAndInts()
	{
		CArchive* ar = (CArchive*)@new((uint)sizeof(CArchive));
		byte* buf = (byte*)@new(64);
		*(int*)((nint)ar + 28) = (int)buf;
		Assert.Equal((0, 1), (Archive_IsLoading(ar), Archive_IsStoring(ar)));
		int* r = (int*)@new(16);
		r[0] = 1; r[1] = 2; r[2] = -3; r[3] = 4;
		CObject* ob = (CObject*)@new(4);
		// The rect fills bytes 0 to 15, and ob and the null each take 4 bytes at 16 and 20. The
		// int 7 put at 24 and the end set at buf + 28 make the read cover exactly that.
		Assert.True(Archive_Insert(ar, (tagRECT*)r) == ar);
		Archive_Insert(ar, ob);
		Archive_Insert(ar, (CObject*)null);
		*(int*)(buf + 24) = 7;

		*(int*)((nint)ar + 24) = 1;
		*(int*)((nint)ar + 28) = (int)buf;
		*(int*)((nint)ar + 32) = (int)(buf + 28);
		Assert.Equal((1, 0), (Archive_IsLoading(ar), Archive_IsStoring(ar)));
		int* back = (int*)@new(16);
		Assert.True(Archive_Extract(ar, (tagRECT*)back) == ar);
		Assert.Equal(new[] { 1, 2, -3, 4 }, new ReadOnlySpan<int>(back, 4).ToArray());
		CObject** pOb = (CObject**)@new(4);
		Archive_Extract(ar, pOb);
		// An object comes back as the same pointer that was stored, and null comes back as 0.
		Assert.Equal((int)ob, *(int*)pOb);
		Archive_Extract(ar, pOb);
		Assert.Equal(0, *(int*)pOb);
		int* i = (int*)@new(4);
		Assert.True(Archive_ExtractInt(ar, i) == ar);
		Assert.Equal(7, *i);
	}

	[Fact]
	public void ShortReadsRaiseEndOfFile()
	{
		CArchive* ar = (CArchive*)@new((uint)sizeof(CArchive));
		byte* buf = (byte*)@new(16);
		*(int*)((nint)ar + 24) = 1;
		*(int*)((nint)ar + 28) = (int)buf;
		*(int*)((nint)ar + 32) = (int)(buf + 10);
		// Only 10 bytes are readable, fewer than a rect's 16. m_cause 3 is the cause the test name
		// calls end of file, and the int and pointer reads that follow throw too.
		void* into = @new(16);
		Assert.Equal(3, Assert.Throws<CArchiveException>(() => Archive_Extract(ar, (tagRECT*)into)).m_cause);
		Assert.Throws<CArchiveException>(() => Archive_ExtractInt(ar, (int*)into));
		Assert.Throws<CArchiveException>(() => Archive_Extract(ar, (CObject**)into));
	}

	[Fact]
	public void CollectionsAddGetCountAndRemoveAll()
	{
		CStringArray* sa = (CStringArray*)@new((uint)sizeof(CStringArray));
		fixed (char* a = "a", bc = "bc")
		{
			// Add returns the new element's index.
			Assert.Equal(0, StringArray_Add(sa, a));
			Assert.Equal(1, StringArray_Add(sa, bc));
		}
		Assert.Equal(2, StringArray_GetSize(sa));
		Assert.Equal("a", Text(StringArray_GetAt(sa, 0)));
		Assert.Equal("bc", Text(StringArray_GetAt(sa, 1)));
		StringArray_RemoveAll(sa);
		// RemoveAll leaves the size and the data pointer at +4 both 0, and the DWORD and byte
		// arrays below behave the same at +4 and +8.
		Assert.Equal((0, 0), (StringArray_GetSize(sa), At(sa, 4)));

		CDWordArray* dw = (CDWordArray*)@new(20);
		DWordArray_SetSize(dw, 3, -1);
		DWordArray_RemoveAll(dw);
		CByteArray* by = (CByteArray*)@new(20);
		ByteArray_SetSize(by, 5, -1);
		ByteArray_RemoveAll(by);
		Assert.Equal((0, 0, 0, 0), (At(dw, 8), At(dw, 4), At(by, 8), At(by, 4)));

		// The word array is set up by hand: +4 gets a 6-byte buffer for three 2-byte words and +8
		// the size 3, so index 2 is the last word.
		CWordArray* wa = (CWordArray*)@new(20);
		*(int*)((nint)wa + 4) = (int)@new(6);
		*(int*)((nint)wa + 8) = 3;
		*WordArray_ElementAt(wa, 2) = 9;
		Assert.Equal(9, *WordArray_GetAt(wa, 2));
		Assert.Equal(3, WordArray_GetSize(wa));
	}

	[Fact]
	public void IndexesOutOfRangeRaiseInvalidArgument()
	{
		CStringArray* sa = (CStringArray*)@new(20);
		fixed (char* a = "a")
		{
			StringArray_Add(sa, a);
		}
		// An index equal to the size and a negative index both raise CInvalidArgException.
		Assert.Throws<CInvalidArgException>(() => StringArray_GetAt(sa, 1));
		Assert.Throws<CInvalidArgException>(() => StringArray_GetAt(sa, -1));
		CWordArray* wa = (CWordArray*)@new(20);
		*(int*)((nint)wa + 4) = (int)@new(4);
		*(int*)((nint)wa + 8) = 2;
		Assert.Throws<CInvalidArgException>(() => WordArray_ElementAt(wa, 2));
		Assert.Throws<CInvalidArgException>(() => WordArray_GetAt(wa, -1));
	}

	[Fact]
	public void StringHelpers()
	{
		ATL.CStringT* empty = (ATL.CStringT*)@new(4);
		// GetInt reads digits from the given index: from 1 in "x123abc" it gets 123, and in "42x"
		// it stops at x. No digits and "0" both give -1, so a parsed 0 also reports -1.
		Assert.Equal(123, GetInt(Str("x123abc"), 1));
		Assert.Equal(42, GetInt(Str("42x"), 0));
		Assert.Equal(-1, GetInt(Str("x"), 0));
		Assert.Equal(-1, GetInt(Str("0"), 0));
		Assert.Equal(-1, GetInt(empty, 0));

		// Length is compared as well as characters, so a prefix is not equal.
		Assert.True(CString_Equals(Str("ab"), Str("ab")));
		Assert.False(CString_Equals(Str("ab"), Str("abc")));
		Assert.False(CString_Equals(Str("abc"), Str("ab")));
		Assert.True(CString_Equals(empty, Str("")));

		// Against a single char, not-equal is false only when the string is exactly that char.
		Assert.False(CString_NotEquals(Str("a"), 'a'));
		Assert.True(CString_NotEquals(Str("a"), 'b'));
		Assert.True(CString_NotEquals(Str("ab"), 'a'));
		Assert.True(CString_NotEquals(empty, 'a'));

		Assert.True(Str_IsSpace((sbyte)' ') && Str_IsSpace((sbyte)'\t'));
		// -96 is the signed byte 0xA0 and is not counted as space.
		Assert.False(Str_IsSpace((sbyte)'x') || Str_IsSpace(-96));

		char* hay = CString_GetString((ATL.CSimpleStringT*)Str("hello"));
		Assert.True(wcsstr(hay, CString_GetString((ATL.CSimpleStringT*)Str("lo"))) == hay + 3);
		Assert.True(wcsstr(hay, CString_GetString((ATL.CSimpleStringT*)Str("ol"))) == null);

		CFolderDlg* dlg = (CFolderDlg*)@new((uint)sizeof(CFolderDlg));
		ATL.CStringT* title = Str("Pick");
		// Setting the same title twice keeps "Pick" at +12 in a buffer of its own, not the one
		// title holds.
		SetTitle(dlg, title);
		SetTitle(dlg, title);
		Assert.Equal("Pick", Text((byte*)dlg + 12));
		Assert.NotEqual(At(title, 0), At(dlg, 12));
	}
}
