// Stand-in for MFC and ATL (continued): the string class, archives, collections, runtime classes and exceptions.
using System;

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
	internal static unsafe int fzt(ATL.gr* a)
	{
		int p = *(int*)a;
		return (p == 0) ? 0 : *(int*)(p - 4);
	}

	internal static unsafe char gax(ATL.gr* a, int iChar)
	{
		return fzv(a)[iChar];
	}

	internal static unsafe char* fzv(ATL.gr* a)
	{
		int p = *(int*)a;
		return (p == 0) ? s_emptyString : (char*)p;
	}

	internal static unsafe int gca(ATL.gq* a, char* psz)
	{
		char* p = fzv((ATL.gr*)a);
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

	internal static unsafe ATL.gq* gcx(ATL.gq* a, char* psz)
	{
		int n = 0;
		while (psz[n] != 0)
		{
			n++;
		}
		byte* block = (byte*)@new((uint)(n * 2 + 6));
		*(int*)block = n;
		Buffer.MemoryCopy(psz, block + 4, n * 2, n * 2);
		StrFree((int*)a);
		*(int*)a = (int)(block + 4);
		return a;
	}

	internal static unsafe ATL.gq* gcx(ATL.gq* a, ATL.gq* stringSrc)
	{
		return gcx(a, fzv((ATL.gr*)stringSrc));
	}

	internal static unsafe int gdx(CRuntimeClass* a, CRuntimeClass* pBaseClass)
	{
		for (; a != null; a = a->m_pBaseClass)
		{
			if (a == pBaseClass)
			{
				return 1;
			}
		}
		return 0;
	}

	// An in-memory archive: +24 the mode (bit 0 set: loading), +28 the current position, +32 the end of the data
	// (32-bit arena pointers). Writing moves +28 on; reading stops at +32.
	internal static unsafe uint geb(CArchive* a, void* lpBuf, uint nMax)
	{
		int cur = *(int*)((nint)a + 28);
		uint n = Math.Min(nMax, (uint)(*(int*)((nint)a + 32) - cur));
		Buffer.MemoryCopy((void*)cur, lpBuf, n, n);
		*(int*)((nint)a + 28) = cur + (int)n;
		return n;
	}

	internal static unsafe void gen(CArchive* a, void* lpBuf, uint nMax)
	{
		int cur = *(int*)((nint)a + 28);
		Buffer.MemoryCopy(lpBuf, (void*)cur, nMax, nMax);
		*(int*)((nint)a + 28) = cur + (int)nMax;
	}

	internal static unsafe CArchive* esy(CArchive* a, int* i)
	{
		esw(a, i, 4u);
		return a;
	}

	// An object goes into the archive as its address (4 bytes, 0 for none) and comes back as the same address.
	internal static unsafe void geo(CArchive* a, CObject* pOb)
	{
		int p = (int)pOb;
		gen(a, &p, 4u);
	}

	internal static unsafe int gdz(CArchive* a, CRuntimeClass* pClassRefRequested)
	{
		int p;
		esy(a, &p);
		return p;
	}

	// The arrays: +4 the data (32-bit arena pointer), +8 the size, +12 the room allocated, +16 the grow-by.
	static unsafe void ArraySetSize(void* a, int nNewSize, int nGrowBy, int nElement)
	{
		byte* data = (byte*)*(int*)((nint)a + 4);
		int size = *(int*)((nint)a + 8);
		if (nGrowBy >= 0)
		{
			*(int*)((nint)a + 16) = nGrowBy;
		}
		if (nNewSize == 0)
		{
			delete(data);
			*(int*)((nint)a + 4) = 0;
			*(int*)((nint)a + 12) = 0;
		}
		else if (nNewSize > *(int*)((nint)a + 12))
		{
			byte* grown = (byte*)@new((uint)(nNewSize * nElement));
			Buffer.MemoryCopy(data, grown, size * nElement, size * nElement);
			delete(data);
			*(int*)((nint)a + 4) = (int)grown;
			*(int*)((nint)a + 12) = nNewSize;
		}
		else if (nNewSize < size)
		{
			new Span<byte>(data + nNewSize * nElement, (size - nNewSize) * nElement).Clear();
		}
		*(int*)((nint)a + 8) = nNewSize;
	}

	internal static unsafe void gec(CStringArray* a, int nNewSize, int nGrowBy)
	{
		for (int i = nNewSize; i < *(int*)((nint)a + 8); i++)
		{
			StrFree((int*)(*(int*)((nint)a + 4) + i * 4));
		}
		ArraySetSize(a, nNewSize, nGrowBy, 4);
	}

	internal static unsafe void gdy(CStringArray* a, int nIndex, char* newElement)
	{
		if (nIndex >= *(int*)((nint)a + 8))
		{
			gec(a, nIndex + 1, -1);
		}
		gcx((ATL.gq*)(*(int*)((nint)a + 4) + nIndex * 4), newElement);
	}

	internal static unsafe void gek(CDWordArray* a, int nNewSize, int nGrowBy)
	{
		ArraySetSize(a, nNewSize, nGrowBy, 4);
	}

	internal static unsafe void gef(CByteArray* a, int nNewSize, int nGrowBy)
	{
		ArraySetSize(a, nNewSize, nGrowBy, 1);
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
