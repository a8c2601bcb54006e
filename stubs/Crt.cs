// Stand-in for the C runtime and the C++ standard library members that the inlined pieces in src/ call.
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace std
{
	[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct @string
	{
		internal struct allocator_type { }
	}
	[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct wstring
	{
		[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct iterator { }
		[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct const_iterator { }
		internal struct allocator_type { }
	}
	internal struct _String_val<T> { }
	[StructLayout(LayoutKind.Sequential, Size = 72)] internal struct wstringstream { }
	[StructLayout(LayoutKind.Sequential, Size = 68)] internal struct wstringbuf { }
	[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct auto_ptr { }
	[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct ij { }
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct vector
	{
		[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct iterator { }
		[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct const_iterator { }
		internal struct allocator_type { }
	}
	[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct _Vector_val { }
	[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct exception { }
	[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct runtime_error { }
	[StructLayout(LayoutKind.Sequential, Size = 20)] internal struct system_error { }
	internal struct ios_base
	{
		[StructLayout(LayoutKind.Sequential, Size = 20)] internal struct failure { }
	}
	[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct locale
	{
		[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct facet { }
	}
	internal struct _Bool_struct { }
	internal struct _Container_base0 { }
	internal struct _Iterator_base0 { }
	internal struct _Scalar_ptr_iterator_tag { }
	internal sealed class out_of_range : Exception { }
	internal sealed class length_error : Exception { }
}

[StructLayout(LayoutKind.Sequential, Size = 36)] internal struct tm { }

internal partial class Module1
{
	// The low arena: every address the code keeps in a 32-bit field comes from here, zeroed. Its state sits in a class
	// of its own, so it is ready whichever of Module1's static initialisers runs first.
	static class LowArena
	{
		internal static readonly object Lock = new object();
		internal static unsafe byte* Next, End;
		internal static readonly nint[] Free = new nint[32];
	}

	[DllImport("libc")]
	internal static extern unsafe void* memmove(void* _Dst, void* _Src, nuint _Size);

	[DllImport("libc")]
	internal static extern unsafe void* memchr(void* _Buf, int _Val, nuint _MaxCount);

	[DllImport("libc")]
	internal static extern int isdigit(int _C);

	[DllImport("libc")]
	internal static extern int isspace(int _C);

	internal static unsafe char* crt_wcsstr(char* _Str, char* _SubStr)
	{
		for (; ; _Str++)
		{
			int i = 0;
			while (_SubStr[i] != 0 && _Str[i] == _SubStr[i])
			{
				i++;
			}
			if (_SubStr[i] == 0)
			{
				return _Str;
			}
			if (*_Str == 0)
			{
				return null;
			}
		}
	}

	internal static unsafe long _time64(long* _Time)
	{
		long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		if (_Time != null)
		{
			*_Time = now;
		}
		return now;
	}

	[ThreadStatic] static nint s_tm;

	// tm: tm_sec +0, tm_min +4, tm_hour +8, tm_mday +12, tm_mon +16 (0-11), tm_year +20 (since 1900), tm_wday +24,
	// tm_yday +28, tm_isdst +32; one per thread, as the C runtime keeps it.
	internal static unsafe tm* _localtime64(long* _Time)
	{
		if (*_Time < 0)
		{
			return null;
		}
		DateTime d = DateTimeOffset.FromUnixTimeSeconds(*_Time).LocalDateTime;
		if (s_tm == 0)
		{
			s_tm = (nint)@new(36);
		}
		nint t = s_tm;
		*(int*)t = d.Second;
		*(int*)(t + 4) = d.Minute;
		*(int*)(t + 8) = d.Hour;
		*(int*)(t + 12) = d.Day;
		*(int*)(t + 16) = d.Month - 1;
		*(int*)(t + 20) = d.Year - 1900;
		*(int*)(t + 24) = (int)d.DayOfWeek;
		*(int*)(t + 28) = d.DayOfYear - 1;
		*(int*)(t + 32) = TimeZoneInfo.Local.IsDaylightSavingTime(d) ? 1 : 0;
		return (tm*)t;
	}

	internal static unsafe void _atexit_m(delegate*<void> _Func)
	{
		nint f = (nint)_Func;
		// Each function is added as a ProcessExit handler, so the functions run in the order they
		// were registered, whereas the C runtime runs atexit functions in reverse order of
		// registration.
		AppDomain.CurrentDomain.ProcessExit += (sender, e) => ((delegate*<void>)f)();
	}

	internal static unsafe void ___CxxCallUnwindDelDtor(delegate*<void*, void> _Dtor, void* _Obj)
	{
		_Dtor(_Obj);
	}

	// Assign for both string kinds (unit 1 narrow, 2 wide): data at +0 or inline, size +16, capacity +20; inline while the
	// capacity is below 16 bytes' worth. A source inside the string is clipped to its end, and never needs new storage.
	static unsafe void StrAssign(void* self, byte* src, uint count, uint unit)
	{
		uint inl = 16u / unit, size = *(uint*)((nint)self + 16), cap = *(uint*)((nint)self + 20);
		byte* data = cap < inl ? (byte*)self : (byte*)(*(int*)self);
		if (src >= data && src < data + size * unit)
		{
			count = Math.Min(count, size - (uint)(src - data) / unit);
		}
		if (count > (unit == 1 ? 4294967294u : 2147483646u))
		{
			throw new std.length_error();
		}
		if (cap < count)
		{
			// The new capacity is the count with its low bits set to one less than the inline
			// room: 20 narrow characters give 31 (20 | 15) and 20 wide ones give 23 (20 | 7). The
			// C++ library would also grow to at least one and a half times the old capacity, which
			// this stub does not do.
			cap = count | (inl - 1);
			byte* p = (byte*)@new((cap + 1) * unit);
			if (data != self)
			{
				delete(data);
			}
			data = p;
			*(int*)self = (int)p;
			*(int*)((nint)self + 20) = (int)cap;
		}
		memmove(data, src, count * unit);
		*(int*)((nint)self + 16) = (int)count;
		// The terminator: one byte, or two.
		data[count * unit] = 0;
		data[count * unit + unit - 1] = 0;
	}

	static unsafe byte* StrPart(void* s, uint off, uint* count, uint unit)
	{
		uint size = *(uint*)((nint)s + 16);
		if (off > size)
		{
			throw new std.out_of_range();
		}
		*count = Math.Min(*count, size - off);
		return (*(uint*)((nint)s + 20) < 16u / unit ? (byte*)s : (byte*)(*(int*)s)) + off * unit;
	}

	internal static unsafe std.@string* String_Assign(std.@string* self, sbyte* _Ptr, uint _Count)
	{
		StrAssign(self, (byte*)_Ptr, _Count, 1u);
		return self;
	}

	internal static unsafe std.@string* String_Assign(std.@string* self, std.@string* _Right, uint _Roff, uint _Count)
	{
		byte* p = StrPart(_Right, _Roff, &_Count, 1u);
		StrAssign(self, p, _Count, 1u);
		return self;
	}

	internal static unsafe std.wstring* WString_Assign(std.wstring* self, char* _Ptr, uint _Count)
	{
		StrAssign(self, (byte*)_Ptr, _Count, 2u);
		return self;
	}

	internal static unsafe std.wstring* WString_Assign(std.wstring* self, std.wstring* _Right, uint _Roff, uint _Count)
	{
		byte* p = StrPart(_Right, _Roff, &_Count, 2u);
		StrAssign(self, p, _Count, 2u);
		return self;
	}

	internal static unsafe int WString_Compare(std.wstring* self, uint _Off, uint _N0, char* _Ptr, uint _Count)
	{
		char* p = (char*)StrPart(self, _Off, &_N0, 2u);
		for (uint i = 0; i < _N0 && i < _Count; i++)
		{
			if (p[i] != _Ptr[i])
			{
				return p[i] < _Ptr[i] ? -1 : 1;
			}
		}
		return _N0 < _Count ? -1 : (_N0 == _Count ? 0 : 1);
	}

	internal static unsafe char* WChar_Allocate(uint _Count, int _Hint)
	{
		return (char*)@new(_Count * 2);
	}

	internal static unsafe tagCONTROL** ControlPointer_Allocate(uint _Count, int _Hint)
	{
		return (tagCONTROL**)@new(_Count * 4);
	}

	internal static unsafe void ControlVector_Reserve(std.vector* self, uint _Count)
	{
		uint size = ControlVector_Size(self);
		uint cap = ControlVector_GrowTo(self, size + _Count);
		std.vector.allocator_type* al = (std.vector.allocator_type*)((nint)self + 12);
		tagCONTROL** p = ControlAllocator_Allocate(al, cap);
		ControlVector_UMove(self, (tagCONTROL**)(*(int*)self), (tagCONTROL**)(*(int*)((nint)self + 4)), p);
		ControlAllocator_Deallocate(al, (tagCONTROL**)(*(int*)self), ControlVector_Capacity(self));
		*(int*)self = (int)p;
		*(int*)((nint)self + 4) = (int)p + (int)size * 4;
		*(int*)((nint)self + 8) = (int)p + (int)cap * 4;
	}

	internal static unsafe void ContainerBase_OrphanAll(std._Container_base0* self)
	{
	}

	// The string buffer (68 bytes) as used here: the get area's first +8, next +24 and count left +40; the put area's
	// +12, +28, +44; the end of the copy +60; the mode +64 (1 allocated, 2 constant, 4 no read, 16 at end). The copy's
	// start stays at +8 in every mode, so the tidy can free it.
	static unsafe void BufArea(std.wstringbuf* self, int at, char* first, char* next, int count)
	{
		*(int*)((nint)self + at) = (int)first;
		*(int*)((nint)self + at + 16) = (int)next;
		*(int*)((nint)self + at + 32) = count;
	}

	internal static unsafe void StringBuf_Tidy(std.wstringbuf* self)
	{
		if ((*(int*)((nint)self + 64) & 1) != 0)
		{
			delete((void*)(*(int*)((nint)self + 8)));
		}
		BufArea(self, 8, null, null, 0);
		BufArea(self, 12, null, null, 0);
		*(int*)((nint)self + 60) = 0;
		*(int*)((nint)self + 64) &= ~1;
	}

	internal static unsafe void StringBuf_InitBuffer(std.wstringbuf* self, char* _Ptr, uint _Count, int _State)
	{
		*(int*)((nint)self + 60) = 0;
		*(int*)((nint)self + 64) = _State;
		if (_Count == 0 || (_State & 6) == 6)
		{
			return;
		}
		char* p = (char*)@new(_Count * 2);
		memmove(p, _Ptr, _Count * 2);
		*(int*)((nint)self + 60) = (int)(p + _Count);
		*(int*)((nint)self + 8) = (int)p;
		if ((_State & 4) == 0)
		{
			BufArea(self, 8, p, p, (int)_Count);
		}
		if ((_State & 2) == 0)
		{
			bool end = (_State & 16) != 0;
			BufArea(self, 12, p, end ? p + _Count : p, end ? 0 : (int)_Count);
		}
		*(int*)((nint)self + 64) = _State | 1;
	}

	internal static unsafe void Facet_Incref(int _Ptr)
	{
		if (_Ptr != 0)
		{
			Interlocked.Increment(ref *(int*)(_Ptr + 4));
		}
	}

	// std::exception: the message +4, whether it owns it +8.
	internal static unsafe void StdException_Destroy(std.exception* self)
	{
		if (*(byte*)((nint)self + 8) != 0)
		{
			delete((void*)(*(int*)((nint)self + 4)));
		}
		*(int*)((nint)self + 4) = 0;
		*(byte*)((nint)self + 8) = 0;
	}

	internal static unsafe void FacetBase_Destroy(std.locale.facet* self)
	{
	}

	internal static unsafe void operator_delete(uint _Ptr)
	{
		delete((void*)_Ptr);
	}

	[DllImport("libc", SetLastError = true)]
	static extern unsafe void* mmap(void* addr, nuint length, int prot, int flags, int fd, nint offset);

	static unsafe void ArenaMap()
	{
		// MAP_32BIT hands out only the 1 GiB at 0x40000000, its start moved up by as much as 32 MiB under ASLR.
		const nuint size = 1u << 28;
		void* p;
		if (RuntimeInformation.ProcessArchitecture == Architecture.X64)
		{
			// PROT_READ|PROT_WRITE, MAP_PRIVATE|MAP_ANONYMOUS|MAP_NORESERVE|MAP_32BIT
			p = mmap(null, size, 3, 0x02 | 0x20 | 0x4000 | 0x40, -1, 0);
		}
		else
		{
			// No MAP_32BIT on arm64: a fixed low hint that refuses to replace a mapping.
			p = mmap((void*)0x10000000, size, 3, 0x02 | 0x20 | 0x4000 | 0x100000, -1, 0);
		}
		if (p == (void*)-1 || (ulong)p + size > 0x80000000ul)
		{
			throw new OutOfMemoryException("no memory below 2 GiB");
		}
		LowArena.Next = (byte*)p;
		LowArena.End = (byte*)p + size;
	}

	internal static unsafe void* @new(uint size)
	{
		int cls = 4;
		// A block is the smallest power of two of at least 16 bytes that holds the request plus an
		// 8-byte header keeping its class. For example, 36 bytes need 44, so the class is 6 and
		// the block is 64 bytes.
		while ((1u << cls) < size + 8u)
		{
			cls++;
		}
		lock (LowArena.Lock)
		{
			byte* block = (byte*)LowArena.Free[cls];
			if (block != null)
			{
				LowArena.Free[cls] = *(nint*)(block + 8);
				new Span<byte>(block + 8, (1 << cls) - 8).Clear();
			}
			else
			{
				if (LowArena.Next == null)
				{
					ArenaMap();
				}
				if (LowArena.Next + (1L << cls) > LowArena.End)
				{
					// Running out of the 256 MiB arena throws OutOfMemoryException, where C++'s
					// operator new throws std::bad_alloc.
					throw new OutOfMemoryException();
				}
				block = LowArena.Next;
				LowArena.Next += 1L << cls;
			}
			*(int*)block = cls;
			return block + 8;
		}
	}

	internal static unsafe void delete(void* p)
	{
		if (p == null)
		{
			return;
		}
		// The header's class picks the free list, and the block is linked onto it through its
		// first data word for reuse by the next request of that class. Arena memory is never
		// returned to the system.
		byte* block = (byte*)p - 8;
		lock (LowArena.Lock)
		{
			int cls = *(int*)block;
			*(nint*)(block + 8) = LowArena.Free[cls];
			LowArena.Free[cls] = (nint)block;
		}
	}

	internal static unsafe void delete(int p)
	{
		delete((void*)p);
	}

	// Placement delete: the storage belongs to the caller, so nothing is freed.
	internal static unsafe void delete(void* p, void* place)
	{
	}
}
