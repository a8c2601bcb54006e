/*
 * Supplies the low-level helpers a native Windows program runs on: byte and UTF-16 character
 * primitives, a small-buffer string layout, move-only pointer holders, child-process and thread
 * cleanup, hover-button and tooltip state, and thin wrappers over GDI, window and file calls. Both
 * string kinds keep a data word at offset 0 that is either the inline characters or a heap
 * pointer, the length at offset 16 and the capacity at offset 20. Capacity decides which reading
 * of offset 0 applies, so the init, move and tidy routines reset all three together. Window types
 * keep their handle at offset 32, and device contexts and GDI objects keep theirs at offset 4.
 * Pointers are read and written as 32-bit ints.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// Compares _Count bytes as unsigned values and returns -1, 0 or 1, the sign of the first
	/// differing pair; a zero count gives 0. Example: "abd" against "abc" with count 3 matches a
	/// and b, then d &gt; c gives 1.
	/// </summary>
	internal static unsafe int CharTraits_Compare(sbyte* _First1, sbyte* _First2, uint _Count)
	{
		sbyte* current = _First2;
		int result = 0;
		if (_Count != 0)
		{
			int left = *(byte*)_First1;
			// Distance between the two ranges, so one advancing pointer reads both: current walks
			// _First2 and current + offset reads the matching byte of _First1.
			int offset = (int)(_First1 - _First2);
			int right = *(byte*)current;
			if (left < right)
			{
				result = -1;
			}
			else
			{
				while (left == right)
				{
					// Counts down before advancing, so a match on the last allowed byte returns 0
					// without reading past _Count bytes.
					uint remaining = _Count - 1u;
					if (remaining == 0u)
					{
						return 0;
					}
					_Count = remaining;
					current += 1;
					left = *(byte*)(current + offset);
					right = *(byte*)current;
				}
				// Reached only on a mismatch, because equal bytes never leave the loop.
				result = (left < right) ? -1 : 1;
			}
		}
		return result;
	}

	internal static unsafe sbyte* CharTraits_Find(sbyte* _First, uint _Count, sbyte* _Ch)
	{
		// memchr gives null when the byte is absent from the first _Count bytes, otherwise a
		// pointer to its first occurrence.
		return (sbyte*)memchr(_First, *_Ch, _Count);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool WCharTraits_Eq(char* _Left, char* _Right)
	{
		return *(short*)_Left == *(short*)_Right;
	}

	[SpecialName]
	internal static unsafe std.locale* Locale_Init(std.locale* self, std.locale* _Right)
	{
		// The locale is one word naming its facet; the copy shares that facet and passes it to
		// Facet_Incref so the extra holder is counted.
		int facet = *(int*)_Right;
		*(int*)self = facet;
		Facet_Incref(facet);
		return self;
	}

	internal static unsafe void Failure_Destroy(std.ios_base.failure* self)
	{
		StdException_Destroy((std.exception*)self);
	}

	internal static unsafe void SystemError_Destroy(std.system_error* self)
	{
		StdException_Destroy((std.exception*)self);
	}

	internal static unsafe void RuntimeError_Destroy(std.runtime_error* self)
	{
		StdException_Destroy((std.exception*)self);
	}

	internal static unsafe std.@string.allocator_type* CharAllocator_Init(std.@string.allocator_type* self)
	{
		return self;
	}

	/// <summary>
	/// Tells whether _Ptr points into the current characters, from the first up to but not
	/// including the terminator. Capacity 16 or more means offset 0 holds a heap pointer; below
	/// that the characters sit inline in the object. Example: inline "abc" at address A gives true
	/// for A to A+2 and false for A+3, the terminator.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool String_Inside(std.@string* self, sbyte* _Ptr)
	{
		if (_Ptr != null)
		{
			uint capacity = (uint)(*(int*)((byte*)self + 20));
			sbyte* data = (16u <= capacity) ? (sbyte*)(*(int*)self) : (sbyte*)self;
			if ((nuint)_Ptr >= (nuint)data)
			{
				if (16u <= capacity)
				{
					data = (sbyte*)(*(int*)self);
				}
				else
				{
					data = (sbyte*)self;
				}
				if ((nuint)(data + *(int*)((byte*)self + 16)) > (nuint)_Ptr)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Counts bytes up to the first zero byte, so _First must be terminated.
	/// </summary>
	internal static unsafe uint CharTraits_Length(sbyte* _First)
	{
		sbyte* end = _First;
		while (*end != 0)
		{
			end += 1;
		}
		return (uint)(end - _First);
	}

	/// <summary>
	/// Measures the text the same way as CharTraits_Length, then passes pointer and length to the
	/// three-argument overload.
	/// </summary>
	internal static unsafe std.@string* String_Assign(std.@string* self, sbyte* _Ptr)
	{
		sbyte* end = _Ptr;
		while (*end != 0)
		{
			end += 1;
		}
		return String_Assign(self, _Ptr, (uint)(end - _Ptr));
	}

	/// <summary>
	/// Puts the object into the empty inline state (capacity 15, length 0, zero first byte) before
	/// assigning, so the assign overload sees a valid string with no stale heap pointer to free.
	/// </summary>
	internal static unsafe std.@string* String_Init(std.@string* self, sbyte* _Ptr)
	{
		*(int*)((byte*)self + 20) = 15;
		*(int*)((byte*)self + 16) = 0;
		*(sbyte*)self = 0;
		String_Assign(self, _Ptr, CharTraits_Length(_Ptr));
		return self;
	}

	/// <summary>
	/// Forwards to the wide-character Windows call and returns its nonzero-on-success result
	/// unchanged; CreateDirectory does the same.
	/// </summary>
	internal static unsafe int DeleteFile(char* lpFileName)
	{
		return DeleteFileW(lpFileName);
	}

	internal static unsafe tm* localtime(long* _Time)
	{
		return _localtime64(_Time);
	}

	/// <summary>
	/// The end iterator is the data address chosen by capacity (heap at 8 or more, inline below)
	/// plus the length in chars, stored as a raw pointer. Example: inline "hi" at address A gives A
	/// plus 4 bytes, where the terminator sits.
	/// </summary>
	internal static unsafe std.wstring.iterator* WString_End(std.wstring* self, std.wstring.iterator* iterator)
	{
		uint capacity = (uint)(*(int*)((byte*)self + 20));
		char* end = (8u <= capacity) ? (char*)(*(int*)self) : (char*)self;
		end += *(int*)((byte*)self + 16);
		*(int*)iterator = (int)end;
		return iterator;
	}

	/// <summary>
	/// Does nothing: these iterators hold no link back to their container.
	/// </summary>
	internal static unsafe void IteratorBase_Adopt(std._Iterator_base0* self, void* parent)
	{
	}

	/// <summary>
	/// The container argument is ignored; the iterator is only the raw character pointer.
	/// </summary>
	internal static unsafe std.wstring.const_iterator* ConstWStringIterator_Init(std.wstring.const_iterator* self, char* _Parg, std._Container_base0* _Pstring)
	{
		*(int*)self = (int)_Parg;
		return self;
	}

	internal static unsafe std.wstring.iterator* WStringIterator_Init(std.wstring.iterator* self, char* _Parg, std._Container_base0* _Pstring)
	{
		*(int*)self = (int)_Parg;
		return self;
	}

	/// <summary>
	/// The begin iterator is the first character, taken from the heap pointer at capacity 8 or
	/// more, otherwise from the object's own address.
	/// </summary>
	internal static unsafe std.wstring.iterator* WString_Begin(std.wstring* self, std.wstring.iterator* iterator)
	{
		if (8u <= (uint)(*(int*)((byte*)self + 20)))
		{
			*(int*)iterator = *(int*)self;
		}
		else
		{
			*(int*)iterator = (int)self;
		}
		return iterator;
	}

	/// <summary>
	/// Copies all of _Right by passing start 0 and the largest possible count to the four-argument
	/// WString_Assign.
	/// </summary>
	internal static unsafe std.wstring* dep(std.wstring* self, std.wstring* _Right)
	{
		return WString_Assign(self, _Right, 0u, uint.MaxValue);
	}

	/// <summary>
	/// Same whole-string copy as dep.
	/// </summary>
	internal static unsafe std.wstring* ddi(std.wstring* self, std.wstring* _Right)
	{
		return WString_Assign(self, _Right, 0u, uint.MaxValue);
	}

	/// <summary>
	/// Empty wide string: capacity 7 marks inline storage, length 0, and one zero UTF-16 unit
	/// terminates it.
	/// </summary>
	internal static unsafe std.wstring* WString_Init(std.wstring* self)
	{
		*(int*)((byte*)self + 20) = 7;
		*(int*)((byte*)self + 16) = 0;
		*(short*)self = 0;
		return self;
	}

	internal static unsafe int CreateDirectory(char* lpPathName, _SECURITY_ATTRIBUTES* lpSecurityAttributes)
	{
		return CreateDirectoryW(lpPathName, lpSecurityAttributes);
	}

	/// <summary>
	/// Copy-constructs: first the empty inline state so WString_Assign starts from a valid string,
	/// then a whole-string copy of _Right.
	/// </summary>
	[SpecialName]
	internal static unsafe std.wstring* WString_Init(std.wstring* self, std.wstring* _Right)
	{
		*(int*)((byte*)self + 20) = 7;
		*(int*)((byte*)self + 16) = 0;
		*(short*)self = 0;
		WString_Assign(self, _Right, 0u, uint.MaxValue);
		return self;
	}

	internal static unsafe std.wstring.allocator_type* WCharAllocator_Init(std.wstring.allocator_type* self)
	{
		return self;
	}

	/// <summary>
	/// Wide form of String_Inside: the inline/heap threshold is capacity 8 instead of 16, and
	/// because the length counts chars, the end bound lies length times two bytes past the data.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool WString_Inside(std.wstring* self, char* _Ptr)
	{
		if (_Ptr != null)
		{
			uint capacity = (uint)(*(int*)((byte*)self + 20));
			if ((nuint)_Ptr >= (nuint)((8u <= capacity) ? (char*)(*(int*)self) : (char*)self))
			{
				char* data = (8u <= capacity) ? (char*)(*(int*)self) : (char*)self;
				if ((nuint)(data + *(int*)((byte*)self + 16)) > (nuint)_Ptr)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Counts UTF-16 units up to the first zero unit; the result is a char count, not bytes.
	/// </summary>
	internal static unsafe uint WCharTraits_Length(char* _First)
	{
		char* end = _First;
		while (*(short*)end != 0)
		{
			end += 1;
		}
		return (uint)(end - _First);
	}

	internal static unsafe std.wstring* WString_Assign(std.wstring* self, char* _Ptr)
	{
		char* end = _Ptr;
		while (*(short*)end != 0)
		{
			end += 1;
		}
		return WString_Assign(self, _Ptr, (uint)(end - _Ptr));
	}

	/// <summary>
	/// Same reset as the default constructor, then measures _Ptr up to its zero unit and assigns
	/// that many chars.
	/// </summary>
	internal static unsafe std.wstring* WString_Init(std.wstring* self, char* _Ptr)
	{
		*(int*)((byte*)self + 20) = 7;
		*(int*)((byte*)self + 16) = 0;
		*(short*)self = 0;
		char* end = _Ptr;
		while (*(short*)end != 0)
		{
			end += 1;
		}
		WString_Assign(self, _Ptr, (uint)(end - _Ptr));
		return self;
	}

	internal static unsafe std.wstring* WString_OperatorAssignMove(std.wstring* self, std.wstring* _Right)
	{
		return WString_AssignMove(self, _Right);
	}

	internal static unsafe std._String_val<sbyte>* StringValue_Init(std._String_val<sbyte>* self, std.@string.allocator_type* _Al)
	{
		return self;
	}

	internal static unsafe std.@string.allocator_type* CharAllocator_Forward(std.@string.allocator_type* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// These allocators hold no state, so every pair compares equal and CharAllocator_NotEquals
	/// always returns false; deallocation is a plain delete whichever one is used.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CharAllocator_Equals(std.@string.allocator_type* self, std.@string.allocator_type* other)
	{
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CharAllocator_NotEquals(std.@string.allocator_type* _Left, std.@string.allocator_type* _Right)
	{
		return false;
	}

	[SpecialName]
	internal static unsafe std.@string.allocator_type* CharAllocator_Init(std.@string.allocator_type* self, std.@string.allocator_type* other)
	{
		return self;
	}

	internal static unsafe std.@string.allocator_type* String_GetAllocator(std.@string* self, std.@string.allocator_type* allocator)
	{
		return allocator;
	}

	/// <summary>
	/// Length from offset 16, which excludes the terminator.
	/// </summary>
	internal static unsafe uint String_Size(std.@string* self)
	{
		return *(uint*)((byte*)self + 16);
	}

	internal static unsafe uint CharAllocator_MaxSize(std.@string.allocator_type* self)
	{
		return uint.MaxValue;
	}

	/// <summary>
	/// One below the allocator's uint.MaxValue limit.
	/// </summary>
	internal static unsafe uint String_MaxSize(std.@string* self)
	{
		return 4294967294u;
	}

	internal static unsafe std.@string* String_Assign(std.@string* self, std.@string* _Right)
	{
		return String_Assign(self, _Right, 0u, uint.MaxValue);
	}

	internal static unsafe std.@string* String_OperatorAssign(std.@string* self, std.@string* _Right)
	{
		return String_Assign(self, _Right, 0u, uint.MaxValue);
	}

	/// <summary>
	/// memmove handles overlapping ranges, so the copy holds even when source and target share a
	/// buffer.
	/// </summary>
	internal static unsafe sbyte* CharTraits_Move(sbyte* _First1, sbyte* _First2, uint _Count)
	{
		return (sbyte*)memmove(_First1, _First2, _Count);
	}

	/// <summary>
	/// Moves _Right into self and leaves _Right empty but valid. Self-assignment is skipped, since
	/// freeing self's buffer would also free _Right's.
	/// </summary>
	internal static unsafe std.@string* String_AssignMove(std.@string* self, std.@string* _Right)
	{
		if (self != _Right)
		{
			// Self's own heap buffer is freed first, because once the move replaces the pointer
			// nothing would own it.
			if (16u <= (uint)(*(int*)((byte*)self + 20)))
			{
				delete((void*)(*(int*)self));
			}
			*(int*)((byte*)self + 20) = 15;
			*(int*)((byte*)self + 16) = 0;
			*(sbyte*)self = 0;
			// Inline contents are copied byte by byte, length plus one for the terminator, so "hi"
			// copies 3 bytes. A heap buffer is not copied: its pointer is taken and _Right's slot
			// is zeroed, so the buffer keeps one owner. Length and capacity then follow, and
			// _Right is reset to the empty inline state.
			if ((uint)(*(int*)((byte*)_Right + 20)) < 16u)
			{
				memmove(self, _Right, (uint)(*(int*)((byte*)_Right + 16) + 1));
			}
			else
			{
				*(int*)self = *(int*)_Right;
				*(int*)_Right = 0;
			}
			*(int*)((byte*)self + 16) = *(int*)((byte*)_Right + 16);
			*(int*)((byte*)self + 20) = *(int*)((byte*)_Right + 20);
			*(int*)((byte*)_Right + 20) = 15;
			*(int*)((byte*)_Right + 16) = 0;
			*(sbyte*)_Right = 0;
		}
		return self;
	}

	internal static unsafe std.@string* String_Move(std.@string* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Gives self the empty inline state first, so String_AssignMove, which frees self's buffer at
	/// capacity 16 or more, reads a known capacity instead of whatever the memory held.
	/// </summary>
	internal static unsafe std.@string* String_InitMove(std.@string* self, std.@string* _Right)
	{
		*(int*)((byte*)self + 20) = 15;
		*(int*)((byte*)self + 16) = 0;
		*(sbyte*)self = 0;
		String_AssignMove(self, _Right);
		return self;
	}

	internal static unsafe void StringValue_Destroy(std._String_val<sbyte>* self)
	{
	}

	/// <summary>
	/// The size argument is unused; delete needs only the pointer.
	/// </summary>
	internal static unsafe void CharAllocator_Deallocate(std.@string.allocator_type* self, sbyte* _Ptr, uint __unnamed001)
	{
		delete(_Ptr);
	}

	internal static unsafe void CharTraits_Assign(sbyte* _Left, sbyte* _Right)
	{
		*_Left = *_Right;
	}

	/// <summary>
	/// Frees any heap buffer and returns the object to the empty inline state. A second call is
	/// harmless because the first one sets capacity to 15.
	/// </summary>
	internal static unsafe void String_Tidy(std.@string* self)
	{
		if (16u <= (uint)(*(int*)((byte*)self + 20)))
		{
			delete((void*)(*(int*)self));
		}
		*(int*)((byte*)self + 20) = 15;
		*(int*)((byte*)self + 16) = 0;
		*(sbyte*)self = 0;
	}

	internal static unsafe std._String_val<char>* WStringValue_Init(std._String_val<char>* self, std.wstring.allocator_type* _Al)
	{
		return self;
	}

	internal static unsafe std.wstring.allocator_type* WCharAllocator_Forward(std.wstring.allocator_type* _Arg)
	{
		return _Arg;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool WCharAllocator_Equals(std.wstring.allocator_type* self, std.wstring.allocator_type* other)
	{
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool WCharAllocator_NotEquals(std.wstring.allocator_type* _Left, std.wstring.allocator_type* _Right)
	{
		return false;
	}

	[SpecialName]
	internal static unsafe std.wstring.allocator_type* WCharAllocator_Init(std.wstring.allocator_type* self, std.wstring.allocator_type* other)
	{
		return self;
	}

	internal static unsafe std.wstring.allocator_type* WString_GetAllocator(std.wstring* self, std.wstring.allocator_type* allocator)
	{
		return allocator;
	}

	internal static unsafe uint WString_Size(std.wstring* self)
	{
		// Length in chars from offset 16, excluding the terminator.
		return *(uint*)((byte*)self + 16);
	}

	/// <summary>
	/// int.MaxValue chars; WString_MaxSize is one less.
	/// </summary>
	internal static unsafe uint WCharAllocator_MaxSize(std.wstring.allocator_type* self)
	{
		return 2147483647u;
	}

	internal static unsafe uint WString_MaxSize(std.wstring* self)
	{
		return 2147483646u;
	}

	/// <summary>
	/// Forwards the char count to WChar_Allocate with 0 as its second argument.
	/// </summary>
	internal static unsafe char* WCharAllocator_Allocate(std.wstring.allocator_type* self, uint _Count)
	{
		return WChar_Allocate(_Count, 0);
	}

	internal static unsafe std.wstring* WString_Assign(std.wstring* self, std.wstring* _Right)
	{
		return WString_Assign(self, _Right, 0u, uint.MaxValue);
	}

	internal static unsafe std.wstring* WString_OperatorAssign(std.wstring* self, std.wstring* _Right)
	{
		return WString_Assign(self, _Right, 0u, uint.MaxValue);
	}

	/// <summary>
	/// _N &lt;&lt; 1 turns a char count into bytes, so 5 chars move 10 bytes; overlapping ranges
	/// are handled as with memmove.
	/// </summary>
	internal unsafe static char* wmemmove(char* _S1, char* _S2, uint _N)
	{
		return (char*)memmove(_S1, _S2, _N << 1);
	}

	internal static unsafe char* WCharTraits_Move(char* _First1, char* _First2, uint _Count)
	{
		return (char*)memmove(_First1, _First2, _Count << 1);
	}

	/// <summary>
	/// Same move as String_AssignMove with the wide thresholds. Storage is inline below capacity 8,
	/// and an inline copy moves length times two plus two bytes, so "hi" copies 6 bytes including
	/// the terminator. Heap buffers change owner by pointer, and _Right ends as an empty inline
	/// string with capacity 7.
	/// </summary>
	internal static unsafe std.wstring* WString_AssignMove(std.wstring* self, std.wstring* _Right)
	{
		if (self != _Right)
		{
			if (8u <= (uint)(*(int*)((byte*)self + 20)))
			{
				delete((void*)(*(int*)self));
			}
			*(int*)((byte*)self + 20) = 7;
			*(int*)((byte*)self + 16) = 0;
			*(short*)self = 0;
			if ((uint)(*(int*)((byte*)_Right + 20)) < 8u)
			{
				memmove(self, _Right, (uint)((*(int*)((byte*)_Right + 16) << 1) + 2));
			}
			else
			{
				*(int*)self = *(int*)_Right;
				*(int*)_Right = 0;
			}
			*(int*)((byte*)self + 16) = *(int*)((byte*)_Right + 16);
			*(int*)((byte*)self + 20) = *(int*)((byte*)_Right + 20);
			*(int*)((byte*)_Right + 20) = 7;
			*(int*)((byte*)_Right + 16) = 0;
			*(short*)_Right = 0;
		}
		return self;
	}

	internal static unsafe std.wstring* WString_Move(std.wstring* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Sets the empty inline state first so WString_AssignMove reads a known capacity before
	/// deciding whether to free.
	/// </summary>
	internal static unsafe std.wstring* WString_InitMove(std.wstring* self, std.wstring* _Right)
	{
		*(int*)((byte*)self + 20) = 7;
		*(int*)((byte*)self + 16) = 0;
		*(short*)self = 0;
		WString_AssignMove(self, _Right);
		return self;
	}

	internal static unsafe void WStringValue_Destroy(std._String_val<char>* self)
	{
	}

	internal static unsafe void WCharAllocator_Deallocate(std.wstring.allocator_type* self, char* _Ptr, uint __unnamed001)
	{
		delete(_Ptr);
	}

	internal static unsafe void WCharTraits_Assign(char* _Left, char* _Right)
	{
		*(short*)_Left = *(short*)_Right;
	}

	/// <summary>
	/// Sets the length and writes a zero unit right after it, so the buffer must already hold
	/// _Newsize chars plus one. Example: _Newsize 3 writes the terminator at data + 3 chars.
	/// </summary>
	internal static unsafe void WString_Eos(std.wstring* self, uint _Newsize)
	{
		*(int*)((byte*)self + 16) = (int)_Newsize;
		char* data = (8u <= (uint)(*(int*)((byte*)self + 20))) ? (char*)(*(int*)self) : (char*)self;
		*(short*)(data + _Newsize) = 0;
	}

	/// <summary>
	/// Wide counterpart of String_Tidy: heap storage starts at capacity 8, and the reset state is
	/// capacity 7.
	/// </summary>
	internal static unsafe void WString_Tidy(std.wstring* self)
	{
		if (8u <= (uint)(*(int*)((byte*)self + 20)))
		{
			delete((void*)(*(int*)self));
		}
		*(int*)((byte*)self + 20) = 7;
		*(int*)((byte*)self + 16) = 0;
		*(short*)self = 0;
	}

	internal static unsafe LogUtil* LogUtil_Init(LogUtil* self)
	{
		return self;
	}

	internal static unsafe void LogUtil_Destroy(LogUtil* self)
	{
	}

	internal static void ShutdownLog4cplus()
	{
		Logger_Shutdown();
	}

	/// <summary>
	/// Takes ownership of _Ptr by storing it as the holder's only word.
	/// </summary>
	internal static unsafe std.auto_ptr* AutoPtr_Init(std.auto_ptr* self, log4cplus.Layout* _Ptr)
	{
		*(int*)self = (int)_Ptr;
		return self;
	}

	/// <summary>
	/// Transfers ownership: the source is cleared, and its pointer is moved into self, so only one
	/// holder names the layout.
	/// </summary>
	[SpecialName]
	internal static unsafe std.auto_ptr* AutoPtr_Init(std.auto_ptr* self, std.auto_ptr* _Right)
	{
		log4cplus.Layout* layout = (log4cplus.Layout*)(*(int*)_Right);
		*(int*)_Right = 0;
		*(int*)self = (int)layout;
		return self;
	}

	/// <summary>
	/// Reads the shared pointer's first word and returns it typed as a FileAppender without
	/// touching any count; SharedObjectPtr_OperatorArrow does the same.
	/// </summary>
	internal static unsafe log4cplus.FileAppender* SharedObjectPtr_Get(log4cplus.helpers.SharedObjectPtr* self)
	{
		return (log4cplus.FileAppender*)(*(int*)self);
	}

	internal static unsafe log4cplus.FileAppender* SharedObjectPtr_OperatorArrow(log4cplus.helpers.SharedObjectPtr* self)
	{
		return (log4cplus.FileAppender*)(*(int*)self);
	}

	/// <summary>
	/// Returns the held layout and clears the holder, so the caller now owns it.
	/// </summary>
	internal static unsafe log4cplus.Layout* AutoPtr_Release(std.auto_ptr* self)
	{
		int layout = *(int*)self;
		*(int*)self = 0;
		return (log4cplus.Layout*)layout;
	}

	internal static unsafe log4cplus.Logger* Logger_Move(log4cplus.Logger* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void Facet_Destroy(std.locale.facet* self)
	{
		FacetBase_Destroy(self);
	}

	internal static unsafe void dme(std._Bool_struct* self)
	{
	}

	/// <summary>
	/// ushort.MaxValue is the end-of-file value for wide characters, and WCharTraits_EqIntType
	/// compares such values directly.
	/// </summary>
	internal static ushort WCharTraits_Eof()
	{
		return ushort.MaxValue;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool WCharTraits_EqIntType(ushort* _Left, ushort* _Right)
	{
		return *_Left == *_Right;
	}

	/// <summary>
	/// Copy-constructs a narrow string: empty inline state first, then a whole-string copy of
	/// _Right.
	/// </summary>
	[SpecialName]
	internal static unsafe std.@string* String_Init(std.@string* self, std.@string* _Right)
	{
		*(int*)((byte*)self + 20) = 15;
		*(int*)((byte*)self + 16) = 0;
		*(sbyte*)self = 0;
		String_Assign(self, _Right, 0u, uint.MaxValue);
		return self;
	}

	/// <summary>
	/// The paint manager sits inside the dialog at byte offset 24. The returned pointer points into
	/// self, so it stays valid only as long as the dialog does.
	/// </summary>
	internal static unsafe DuiLib.CPaintManagerUI* AboutDlgUI_GetPaintManager(CAboutDlgUI* self)
	{
		return (DuiLib.CPaintManagerUI*)((byte*)self + 24);
	}

	internal static unsafe void AboutDlgUI_Destroy(CAboutDlgUI* self)
	{
	}

	internal static unsafe uint BaseDlgUI_GetClassStyle(CBaseDlgUI* self)
	{
		return 8u;
	}

	/// <summary>
	/// When the window is minimized, bHandled is cleared; otherwise it keeps the caller's value.
	/// Returns 1 when wParam is zero and 0 otherwise.
	/// </summary>
	internal static unsafe int BaseDlgUI_OnNcActivate(CBaseDlgUI* self, uint uMsg, uint wParam, int lParam, int* bHandled)
	{
		if (IsIconic(WindowWnd_OperatorHWND((DuiLib.CWindowWnd*)self)) != 0)
		{
			*bHandled = 0;
		}
		return (wParam == 0) ? 1 : 0;
	}

	/// <summary>
	/// The paint manager pointer at offset 16 must be set by BaseDlgUI_SetPaintManager before this
	/// runs. It receives the main monitor's DPI, then the window is centered and shown modally, and
	/// the result of WindowWnd_ShowModal is returned.
	/// </summary>
	internal static unsafe uint BaseDlgUI_DoModal(CBaseDlgUI* self)
	{
		PaintManagerUI_SetDPI((DuiLib.CPaintManagerUI*)(*(int*)((byte*)self + 16)), DPI_GetMainMonitorDPI());
		WindowWnd_CenterWindow((DuiLib.CWindowWnd*)self);
		return WindowWnd_ShowModal((DuiLib.CWindowWnd*)self);
	}

	internal static unsafe CRect* InitRect(CRect* self, tagRECT* srcRect)
	{
		CopyRect((tagRECT*)self, srcRect);
		return self;
	}

	internal static unsafe DuiLib.CPaintManagerUI* dnp(CEvalutionDlgUI* self)
	{
		return (DuiLib.CPaintManagerUI*)((byte*)self + 24);
	}

	internal static unsafe void dnr(CEvalutionDlgUI* self)
	{
	}

	/// <summary>
	/// Parses decimal digits from position iBegin until a non-digit or the end of the string,
	/// subtracting 48, the code of '0', from each. No digits, or only zeros, give -1, so a parsed 0
	/// also comes back as -1. Example: "ab123x" with iBegin 2 gives 123; "x0" with iBegin 1 gives
	/// -1.
	/// </summary>
	internal static unsafe int GetInt(ATL.CStringT* sTemp, int iBegin)
	{
		int value = 0;
		int i;
		for (i = iBegin; i < CString_GetLength((ATL.CSimpleStringT*)sTemp); i++)
		{
			if (isdigit(CString_GetAt((ATL.CSimpleStringT*)sTemp, i)) == 0)
			{
				break;
			}
			value = value * 10 + CString_GetAt((ATL.CSimpleStringT*)sTemp, i) - 48;
		}
		return (value > 0) ? value : (-1);
	}

	internal static unsafe void MyRedir_WriteStdError(CMyRedir* self, sbyte* pszError)
	{
	}

	/// <summary>
	/// Shuts down in a fixed order: the thread at offset 4, the event at 8, the process at 32, then
	/// the handles at 24 and 28, and last it clears the thread id at 12. Every slot is closed
	/// through Redirector_DestroyHandle, which zeroes it, so a second Close finds nothing left to
	/// close.
	/// </summary>
	internal static unsafe void Redirector_Close(CRedirector* self)
	{
		CRedirector* slot = (CRedirector*)((byte*)self + 4);
		if (*(int*)slot != 0)
		{
			// The wait is skipped when the caller is that thread, since a thread cannot end while
			// it waits on its own handle. Otherwise the event at offset 8 is signalled and the
			// thread gets 5000 ms; a result of 258 leads to TerminateThread.
			if ((int)GetCurrentThreadId() != *(int*)((byte*)self + 12))
			{
				SetEvent((void*)(*(int*)((byte*)self + 8)));
				if (WaitForSingleObject((void*)(*(int*)slot), 5000u) == 258u)
				{
					TerminateThread((void*)(*(int*)slot), 4294967294u);
				}
			}
			Redirector_DestroyHandle(self, (void**)slot);
		}
		Redirector_DestroyHandle(self, (void**)((byte*)self + 8));
		// The process at offset 32 is terminated with exit code 0 before its handle is closed.
		uint process = (uint)(*(int*)((byte*)self + 32));
		if (process != 0)
		{
			TerminateProcess((void*)process, 0);
		}
		if (*(int*)((byte*)self + 32) != 0)
		{
			Redirector_DestroyHandle(self, (void**)((byte*)self + 32));
		}
		slot = (CRedirector*)((byte*)self + 24);
		if (*(int*)slot != 0)
		{
			Redirector_DestroyHandle(self, (void**)slot);
		}
		slot = (CRedirector*)((byte*)self + 28);
		if (*(int*)slot != 0)
		{
			Redirector_DestroyHandle(self, (void**)slot);
		}
		*(int*)((byte*)self + 12) = 0;
	}

	/// <summary>
	/// Closes the handle in the slot and zeroes the slot. An empty slot is left alone, so repeat
	/// calls do nothing.
	/// </summary>
	internal static unsafe void Redirector_DestroyHandle(CRedirector* self, void** rhObject)
	{
		uint handle = (uint)(*(int*)rhObject);
		if (handle != 0)
		{
			CloseHandle((void*)handle);
			*(int*)rhObject = 0;
		}
	}

	/// <summary>
	/// Returns the raw WaitForSingleObject result for the thread handle at offset 4.
	/// </summary>
	internal static unsafe int Redirector_WaitForThread(CRedirector* self, uint dwTimeout)
	{
		return (int)WaitForSingleObject((void*)(*(int*)((byte*)self + 4)), dwTimeout);
	}

	internal static uint dok()
	{
		return 3u;
	}

	internal static unsafe CRuntimeClass* HoverButton_GetThisClass()
	{
		return HoverButton_GetClassRecord();
	}

	internal static unsafe AFX_MSGMAP* HoverButton_GetMessageMap(CHoverButton* self)
	{
		return HoverButton_GetThisMessageMap();
	}

	/// <summary>
	/// The tooltip is initialized first so the control at offset 208 exists. It then gets pMsg
	/// through the same message ToolTipCtrl_RelayEvent sends, and the base window processes the
	/// message as usual.
	/// </summary>
	internal static unsafe int HoverButton_PreTranslateMessage(CHoverButton* self, tagMSG* pMsg)
	{
		HoverButton_InitToolTip(self);
		SendMessageW((HWND__*)(*(int*)((byte*)self + 208)), 1031u, 0u, (int)pMsg);
		return Wnd_PreTranslateMessage((CWnd*)self, pMsg);
	}

	/// <summary>
	/// Activation is sent only when the tooltip answers the message ToolTipCtrl_GetToolCount uses
	/// with a nonzero count, so a tooltip with no tools is left unchanged.
	/// </summary>
	internal static unsafe void HoverButton_ActivateTooltip(CHoverButton* self, int bActivate)
	{
		if (SendMessageW((HWND__*)(*(int*)((byte*)self + 208)), 1037u, 0u, 0) != 0)
		{
			SendMessageW((HWND__*)(*(int*)((byte*)self + 208)), 1025u, (uint)bActivate, 0);
		}
	}

	/// <summary>
	/// The flags at offsets 148 and 172 drive drawing. Hover sets 148 and clears 172, then the
	/// window at offset 32 is repainted without erasing its background.
	/// </summary>
	internal static unsafe int HoverButton_OnMouseHover(CHoverButton* self, uint wparam, int lparam)
	{
		*(int*)((byte*)self + 172) = 0;
		*(int*)((byte*)self + 148) = 1;
		InvalidateRect((HWND__*)(*(int*)((byte*)self + 32)), null, 0);
		return 0;
	}

	/// <summary>
	/// A disabled button ignores the leave, so after OnLButtonDown disables it the flag at 172
	/// stays set until OnLButtonUp. Otherwise the flags at 148, 168 and 172 are cleared and the
	/// button is repainted.
	/// </summary>
	internal static unsafe int HoverButton_OnMouseLeave(CHoverButton* self, uint wparam, int lparam)
	{
		if (Wnd_IsWindowEnabled((CWnd*)self) == 0)
		{
			return 0;
		}
		*(int*)((byte*)self + 168) = 0;
		*(int*)((byte*)self + 172) = 0;
		*(int*)((byte*)self + 148) = 0;
		InvalidateRect((HWND__*)(*(int*)((byte*)self + 32)), null, 0);
		return 0;
	}

	/// <summary>
	/// Sets the flag at 172, clears the one at 148, and disables the window until OnLButtonUp
	/// enables it again.
	/// </summary>
	internal static unsafe int HoverButton_OnLButtonDown(CHoverButton* self)
	{
		*(int*)((byte*)self + 172) = 1;
		*(int*)((byte*)self + 148) = 0;
		Wnd_EnableWindow((CWnd*)self, 0);
		InvalidateRect((HWND__*)(*(int*)((byte*)self + 32)), null, 0);
		return 0;
	}

	/// <summary>
	/// Clears all three flags and re-enables the window that OnLButtonDown disabled, then repaints.
	/// </summary>
	internal static unsafe int HoverButton_OnLButtonUp(CHoverButton* self)
	{
		*(int*)((byte*)self + 168) = 0;
		*(int*)((byte*)self + 172) = 0;
		*(int*)((byte*)self + 148) = 0;
		Wnd_EnableWindow((CWnd*)self, 1);
		InvalidateRect((HWND__*)(*(int*)((byte*)self + 32)), null, 0);
		return 0;
	}

	internal static unsafe void Wnd_Invalidate(CWnd* self, int bErase)
	{
		InvalidateRect((HWND__*)(*(int*)((byte*)self + 32)), null, bErase);
	}

	internal static unsafe int GetObject(void* h, int c, void* pv)
	{
		return GetObjectW(h, c, pv);
	}

	/// <summary>
	/// Reads the bitmap handle at offset 4 into pBitMap, passing 24 as the buffer size.
	/// </summary>
	internal static unsafe int Bitmap_GetBitmap(CBitmap* self, tagBITMAP* pBitMap)
	{
		return GetObjectW((void*)(*(int*)((byte*)self + 4)), 24, pBitMap);
	}

	/// <summary>
	/// The instance handle sits at offset 8 of the module state.
	/// </summary>
	internal static unsafe HINSTANCE__* AfxGetInstanceHandle()
	{
		return (HINSTANCE__*)(*(int*)((byte*)AfxGetModuleState() + 8));
	}

	/// <summary>
	/// A null pSrcDC becomes a null source HDC instead of being dereferenced.
	/// </summary>
	internal static unsafe int DC_BitBlt(CDC* self, int x, int y, int nWidth, int nHeight, CDC* pSrcDC, int xSrc, int ySrc, uint dwRop)
	{
		HDC__* sourceHdc = (pSrcDC == null) ? null : (HDC__*)(*(int*)((byte*)pSrcDC + 4));
		return BitBlt((HDC__*)(*(int*)((byte*)self + 4)), x, y, nWidth, nHeight, sourceHdc, xSrc, ySrc, dwRop);
	}

	internal static unsafe CPoint* InitPoint(CPoint* self, int initX, int initY)
	{
		*(int*)self = initX;
		*(int*)((byte*)self + 4) = initY;
		return self;
	}

	/// <summary>
	/// Returns null for a null object, otherwise the handle at offset 4; DC_GetSafeHdc follows the
	/// same rule.
	/// </summary>
	internal static unsafe void* GdiObject_GetSafeHandle(CGdiObject* self)
	{
		return (self == null) ? null : (void*)(*(int*)((byte*)self + 4));
	}

	/// <summary>
	/// Selects the bitmap's handle, or null, into the DC at offset 4, and returns
	/// DC_SelectGdiObject's result cast to CBitmap.
	/// </summary>
	internal static unsafe CBitmap* DC_SelectObject(CDC* self, CBitmap* pBitmap)
	{
		return (CBitmap*)DC_SelectGdiObject((HDC__*)(*(int*)((byte*)self + 4)), (pBitmap == null) ? null : (void*)(*(int*)((byte*)pBitmap + 4)));
	}

	internal static unsafe HDC__* DC_GetSafeHdc(CDC* self)
	{
		return (self == null) ? null : (HDC__*)(*(int*)((byte*)self + 4));
	}

	/// <summary>
	/// A null pDC passes a null HDC to CreateCompatibleDC, and the new DC is attached to self.
	/// </summary>
	internal static unsafe int DC_CreateCompatibleDC(CDC* self, CDC* pDC)
	{
		return DC_Attach(self, CreateCompatibleDC((pDC == null) ? null : (HDC__*)(*(int*)((byte*)pDC + 4))));
	}

	internal static unsafe void* Object_OperatorNew(uint nSize)
	{
		return @new(nSize);
	}

	internal static unsafe void ToolTipCtrl_Activate(CToolTipCtrl* self, int bActivate)
	{
		SendMessageW((HWND__*)(*(int*)((byte*)self + 32)), 1025u, (uint)bActivate, 0);
	}

	internal static unsafe tagRECT* Rect_OperatorLPRECT(CRect* self)
	{
		return (tagRECT*)self;
	}

	internal static unsafe void Wnd_GetClientRect(CWnd* self, tagRECT* lpRect)
	{
		GetClientRect((HWND__*)(*(int*)((byte*)self + 32)), lpRect);
	}

	/// <summary>
	/// Zeroes all four coordinates.
	/// </summary>
	internal static unsafe CRect* InitRect(CRect* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		*(int*)((byte*)self + 12) = 0;
		return self;
	}

	internal static unsafe int ToolTipCtrl_GetToolCount(CToolTipCtrl* self)
	{
		return SendMessageW((HWND__*)(*(int*)((byte*)self + 32)), 1037u, 0u, 0);
	}

	internal static unsafe int SendMessage(HWND__* hWnd, uint Msg, uint wParam, int lParam)
	{
		return SendMessageW(hWnd, Msg, wParam, lParam);
	}

	internal static unsafe void ToolTipCtrl_RelayEvent(CToolTipCtrl* self, tagMSG* lpMsg)
	{
		SendMessageW((HWND__*)(*(int*)((byte*)self + 32)), 1031u, 0u, (int)lpMsg);
	}

	internal static unsafe void dps(CWnd* self, uint nFlags, CPoint point)
	{
		Wnd_Default(self);
	}

	internal static unsafe CSize* InitSize(CSize* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		return self;
	}

	internal static unsafe void Wnd_DoDataExchange(CWnd* self, CDataExchange* pDX)
	{
	}

	internal static unsafe void Wnd_Disable(CWnd* self)
	{
		EnableWindow((HWND__*)(*(int*)((byte*)self + 32)), 0);
	}

	internal static unsafe void Wnd_Enable(CWnd* self)
	{
		EnableWindow((HWND__*)(*(int*)((byte*)self + 32)), 1);
	}

	internal static unsafe CObject* Object_Init(CObject* self)
	{
		return self;
	}

	internal static unsafe void Object_Serialize(CObject* self, CArchive* ar)
	{
	}

	internal static unsafe void dqh(CObject* self)
	{
	}

	internal static unsafe void Object_Dump(CObject* self, CDumpContext* dc)
	{
	}

	internal static unsafe void dqj(CObject* self)
	{
	}

	internal static unsafe void Object_OperatorDelete(void* p)
	{
		delete(p);
	}

	/// <summary>
	/// Stores the paint manager pointer at offset 16, where BaseDlgUI_DoModal reads it.
	/// </summary>
	internal static unsafe void BaseDlgUI_SetPaintManager(CBaseDlgUI* self, DuiLib.CPaintManagerUI* pPaintMgr)
	{
		*(int*)((byte*)self + 16) = (int)pPaintMgr;
	}

	/// <summary>
	/// Cleans up a wide string embedded at offset 4, with its length at 20 and capacity at 24. A
	/// heap buffer is freed when capacity is 8 or more, and the string is reset to empty inline.
	/// Bit 0 of flags also frees the object itself; self is returned either way.
	/// </summary>
	internal static unsafe void* SrcFileInfo_Destroy(SrcFileInfo* self, uint flags)
	{
		int capacity = *(int*)((byte*)self + 24);
		if (8u <= (uint)capacity)
		{
			delete((void*)(*(int*)((byte*)self + 4)));
		}
		*(int*)((byte*)self + 24) = 7;
		*(int*)((byte*)self + 20) = 0;
		*(short*)((byte*)self + 4) = 0;
		if ((flags & 1u) != 0)
		{
			delete(self);
		}
		return self;
	}

	/// <summary>
	/// Same cleanup as the flags overload of SrcFileInfo_Destroy, for TempInfo.
	/// </summary>
	internal static unsafe void* TempInfo_Destroy(TempInfo* self, uint flags)
	{
		int capacity = *(int*)((byte*)self + 24);
		if (8u <= (uint)capacity)
		{
			delete((void*)(*(int*)((byte*)self + 4)));
		}
		*(int*)((byte*)self + 24) = 7;
		*(int*)((byte*)self + 20) = 0;
		*(short*)((byte*)self + 4) = 0;
		if ((flags & 1u) != 0)
		{
			delete(self);
		}
		return self;
	}

	/// <summary>
	/// Same string cleanup, but the object itself is not freed.
	/// </summary>
	internal static unsafe void SrcFileInfo_Destroy(SrcFileInfo* self)
	{
		int capacity = *(int*)((byte*)self + 24);
		if (8u <= (uint)capacity)
		{
			delete((void*)(*(int*)((byte*)self + 4)));
		}
		*(int*)((byte*)self + 24) = 7;
		*(int*)((byte*)self + 20) = 0;
		*(short*)((byte*)self + 4) = 0;
	}

	internal static unsafe void TempInfo_Destroy(TempInfo* self)
	{
		int capacity = *(int*)((byte*)self + 24);
		if (8u <= (uint)capacity)
		{
			delete((void*)(*(int*)((byte*)self + 4)));
		}
		*(int*)((byte*)self + 24) = 7;
		*(int*)((byte*)self + 20) = 0;
		*(short*)((byte*)self + 4) = 0;
	}

	internal static unsafe void MainDlgUI_CenterWindow(CMainDlgUI* self)
	{
		WindowWnd_CenterWindow((DuiLib.CWindowWnd*)self);
	}

	/// <summary>
	/// The main dialog holds its paint manager inline at offset 48, whereas CBaseDlgUI stores a
	/// pointer at offset 16.
	/// </summary>
	internal static unsafe void MainDlgUI_SetDPI(CMainDlgUI* self, int DPI)
	{
		PaintManagerUI_SetDPI((DuiLib.CPaintManagerUI*)((byte*)self + 48), DPI);
	}

	/// <summary>
	/// Clears offset 1888 and starts timer 1002, firing every 600 ms on the global main dialog's
	/// window rather than self's; MainDlgUI_EndWatermark kills the timer by the same id.
	/// </summary>
	internal static unsafe void MainDlgUI_BeginWatermark(CMainDlgUI* self)
	{
		*(int*)((byte*)self + 1888) = 0;
		SetTimer(WindowWnd_GetHWND((DuiLib.CWindowWnd*)g_pMainDlgUI), 1002u, 600u, null);
	}

	/// <summary>
	/// Kills the timer first, then passes wm_res to MainDlgUI_SetWatermarkResult, and clears offset
	/// 1888 again.
	/// </summary>
	internal unsafe static void MainDlgUI_EndWatermark(CMainDlgUI* self, int wm_res)
	{
		KillTimer(WindowWnd_GetHWND((DuiLib.CWindowWnd*)g_pMainDlgUI), 1002u);
		MainDlgUI_SetWatermarkResult(self, wm_res);
		*(int*)((byte*)self + 1888) = 0;
	}

	/// <summary>
	/// True when CString_Compare of str1 against str2's text returns 0.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CString_Equals(ATL.CStringT* str1, ATL.CStringT* str2)
	{
		return CString_Compare(str1, CString_GetString((ATL.CSimpleStringT*)str2)) == 0;
	}

	/// <summary>
	/// Compares all of self against all of _Right, whose data is inline below capacity 8 and behind
	/// the heap pointer otherwise.
	/// </summary>
	internal static unsafe int WString_Compare(std.wstring* self, std.wstring* _Right)
	{
		uint count = (uint)(*(int*)((byte*)_Right + 16));
		char* data = (8u <= (uint)(*(int*)((byte*)_Right + 20))) ? (char*)(*(int*)_Right) : (char*)_Right;
		return WString_Compare(self, 0u, (uint)(*(int*)((byte*)self + 16)), data, count);
	}

	internal static unsafe std.ij* dsy(std.ij* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		return self;
	}
}
