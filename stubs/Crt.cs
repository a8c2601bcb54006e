// Stand-in for the C runtime and the C++ standard library members that the inlined pieces in src/ call.
using System;
using System.Runtime.InteropServices;

namespace std
{
	[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct bg { }
	[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct bn { }
	[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct bs { }
	[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct bt { }
	[StructLayout(LayoutKind.Sequential, Size = 72)] internal struct bu { }
	[StructLayout(LayoutKind.Sequential, Size = 68)] internal struct bz { }
	internal struct cd { }
	internal struct ck { }
	internal struct fq { }
	internal struct fr { }
	[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct fv { }
	[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct ij { }
	[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct st { }
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct su { }
	[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct sv { }
	internal struct sw { }
	[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct sy { }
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

	[DllImport("libc", SetLastError = true)]
	static extern unsafe void* mmap(void* addr, nuint length, int prot, int flags, int fd, nint offset);

	static unsafe void ArenaMap()
	{
		const nuint size = 1u << 30;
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
