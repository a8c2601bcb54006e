/*
 * Exercises the narrow and wide string routines, the string buffer, the control vector and the
 * time functions by reading each object's layout directly. A string holds its size at +16, its
 * capacity at +20, and at offset 0 either the characters inline or a heap pointer. A and W copy
 * .NET text into @new memory. N and Wd read a string back, checking its terminator. Each test
 * builds its inputs with these helpers and asserts on contents, capacity and buffer identity.
 */
using System;
using Xunit;
using static Module1;

public unsafe class CrtTests
{
	static sbyte* A(string s)
	{
		sbyte* p = (sbyte*)@new((uint)s.Length + 1);
		for (int i = 0; i < s.Length; i++)
		{
			p[i] = (sbyte)s[i];
		}
		return p;
	}

	static char* W(string s)
	{
		char* p = (char*)@new((uint)s.Length * 2 + 2);
		for (int i = 0; i < s.Length; i++)
		{
			p[i] = s[i];
		}
		return p;
	}

	static int Size(void* s) => *(int*)((nint)s + 16);
	static int Cap(void* s) => *(int*)((nint)s + 20);

	static string N(std.@string* s)
	{
		// Capacity below 16 means the text is inline in the first 16 bytes (15 characters and a
		// terminator); otherwise the first word points to the heap.
		sbyte* p = Cap(s) < 16 ? (sbyte*)s : (sbyte*)(*(int*)s);
		Assert.Equal(0, p[Size(s)]);
		return new string(p, 0, Size(s));
	}

	static string Wd(std.wstring* s)
	{
		// Wide strings fit 7 two-byte characters and a terminator inline.
		char* p = Cap(s) < 8 ? (char*)s : (char*)(*(int*)s);
		Assert.Equal('\0', p[Size(s)]);
		return new string(p, 0, Size(s));
	}

	[Fact]
	public void NarrowStringsAssignCopyMoveAndFind()
	{
		std.@string* s = (std.@string*)@new(24), l = (std.@string*)@new(24), t = (std.@string*)@new(24);
		String_Init(s, A("hello"));
		Assert.Equal("hello", N(s));
		Assert.Equal(15, Cap(s));
		// s + 4 is the last character of "hello"; s + 5 is the terminator, outside the string.
		Assert.True(String_Inside(s, (sbyte*)s + 4));
		Assert.False(String_Inside(s, (sbyte*)s + 5));
		String_Init(l, A("abcdefghijklmnopqrst"));
		Assert.Equal("abcdefghijklmnopqrst", N(l));
		Assert.True(Cap(l) >= 20);
		sbyte* heap = (sbyte*)(*(int*)l);
		// part of another string, the count clipped to what is there
		String_Init(t, l);
		// From position 17, 10 characters are asked for but only 3 remain, giving "rst".
		String_Assign(t, l, 17u, 10u);
		Assert.Equal("rst", N(t));
		// part of itself, and a pointer into itself with a count past its end
		String_Assign(l, l, 5u, 3u);
		Assert.Equal("fgh", N(l));
		// Shrinking keeps the same heap buffer.
		Assert.Equal((nint)heap, *(int*)l);
		String_Assign(l, (sbyte*)(*(int*)l) + 1, 100u);
		Assert.Equal("gh", N(l));
		String_Assign(s, (sbyte*)s + 2, 2u);
		Assert.Equal("ll", N(s));
		// move: a long string hands over its buffer, a short one is copied
		String_Init(l, A("0123456789abcdefXYZ"));
		heap = (sbyte*)(*(int*)l);
		// The moved-from long string gives up its heap pointer and is left empty; a short source
		// such as s is copied instead.
		String_AssignMove(t, l);
		Assert.Equal((nint)heap, *(int*)t);
		Assert.Equal("0123456789abcdefXYZ", N(t));
		Assert.Equal("", N(l));
		String_AssignMove(t, s);
		Assert.Equal("ll", N(t));
		sbyte* c = A("l");
		sbyte* p = A("hello");
		// The first 'l' of "hello" is at p + 2; within the first 2 characters there is none, so
		// null comes back.
		Assert.Equal((nint)(p + 2), (nint)CharTraits_Find(p, 5u, c));
		Assert.True(CharTraits_Find(p, 2u, c) == null);
	}

	[Fact]
	public void WideStringsAssignCompareAndMove()
	{
		std.wstring* w = (std.wstring*)@new(24), x = (std.wstring*)@new(24), y = (std.wstring*)@new(24);
		WString_Init(w, W("abc"));
		Assert.Equal("abc", Wd(w));
		Assert.Equal(7, Cap(w));
		WString_Init(x, W("abc\u0100efghij"));
		Assert.True(Cap(x) >= 10);
		WString_Init(y);
		// y ends up with x's text in a buffer of its own.
		dep(y, x);
		Assert.Equal("abc\u0100efghij", Wd(y));
		Assert.NotEqual(*(int*)x, *(int*)y);
		ddi(y, w);
		Assert.Equal("abc", Wd(y));
		// Position 8 with count 5 is clipped to the 2 remaining characters.
		WString_Assign(y, x, 8u, 5u);
		Assert.Equal("ij", Wd(y));
		Assert.Equal(0, WString_Compare(x, x));
		// "abc" is less than "ij"; against "ab" it is greater, as the longer of two strings with
		// the same prefix.
		Assert.Equal(-1, WString_Compare(w, y));
		Assert.Equal(1, WString_Compare(y, w));
		WString_Init(y, W("ab"));
		Assert.Equal(1, WString_Compare(w, y));
		Assert.Equal(-1, WString_Compare(y, w));
		Assert.Equal(-1, WString_Compare(w, x));
		Assert.Equal(1, WString_Compare(x, w));
		Assert.Equal(0, WString_Compare(x, 1u, 2u, W("bc"), 2u));
		// From position 9 only "j" remains, which is shorter than "jz" and compares less.
		Assert.Equal(-1, WString_Compare(x, 9u, 5u, W("jz"), 2u));
		int heap = *(int*)x;
		WString_AssignMove(y, x);
		Assert.Equal(heap, *(int*)y);
		Assert.Equal("abc\u0100efghij", Wd(y));
		Assert.Equal("", Wd(x));
		WString_AssignMove(x, w);
		Assert.Equal("abc", Wd(x));
	}

	[Fact]
	public void StringBufferTakesACopy()
	{
		std.wstringbuf* b = (std.wstringbuf*)@new(68);
		std.wstring* s = (std.wstring*)@new(24);
		WString_Init(s, W("abcdefghij"));
		StringBuf_SetString(b, s);
		// The buffer copies the text into memory of its own at +8; +24 holds the same pointer, +40
		// holds the length 10 and bit 0 of +64 is set.
		char* p = (char*)(*(int*)((nint)b + 8));
		Assert.NotEqual(*(int*)s, (int)p);
		Assert.Equal("abcdefghij", new string(p, 0, 10));
		Assert.Equal((int)p, *(int*)((nint)b + 24));
		Assert.Equal(10, *(int*)((nint)b + 40));
		Assert.Equal(1, *(int*)((nint)b + 64) & 1);
		WString_Init(s, W("xy"));
		StringBuf_SetString(b, s);
		p = (char*)(*(int*)((nint)b + 8));
		Assert.Equal("xy", new string(p, 0, 2));
		Assert.Equal(2, *(int*)((nint)b + 40));
		WString_Init(s);
		// An empty string leaves +8 and +64 at 0.
		StringBuf_SetString(b, s);
		Assert.Equal(0, *(int*)((nint)b + 8));
		Assert.Equal(0, *(int*)((nint)b + 64));
	}

	[Fact]
	public void StringsThrowPastTheSizeAndTheLimit()
	{
		std.@string* s = (std.@string*)@new(24), t = (std.@string*)@new(24);
		String_Init(s, A("abc"));
		String_Init(t, A("xy"));
		// A position equal to the size is allowed and gives an empty string; position 4 past a
		// size of 3 throws out_of_range.
		String_Assign(t, s, 3u, 1u);
		Assert.Equal("", N(t));
		Assert.Throws<std.out_of_range>(() => String_Assign(t, s, 4u, 0u));
		// A count past the length limit throws length_error and leaves the target unchanged.
		Assert.Throws<std.length_error>(() => String_Assign(s, A("z"), uint.MaxValue));
		Assert.Equal("abc", N(s));
		std.wstring* w = (std.wstring*)@new(24), v = (std.wstring*)@new(24);
		WString_Init(w, W("abc"));
		WString_Init(v);
		Assert.Throws<std.out_of_range>(() => WString_Assign(v, w, 4u, 0u));
		Assert.Throws<std.out_of_range>(() => WString_Compare(w, 4u, 0u, W(""), 0u));
		Assert.Throws<std.length_error>(() => WString_Assign(w, W("z"), 2147483647u));
		Assert.Equal("abc", Wd(w));
	}

	[Fact]
	public void ControlVectorGrowsByHalfAndPushesItsOwnElement()
	{
		std.vector* v = ControlVector_Init((std.vector*)@new(16));
		tagCONTROL** e = (tagCONTROL**)@new(4);
		for (int i = 0; i < 5; i++)
		{
			*(int*)e = 100 + i;
			ControlVector_PushBack(v, e);
		}
		Assert.Equal(5u, ControlVector_Size(v));
		// Capacity grows by half, but at least to the needed size: 1, 2, 3, 4, then 4 + 2 = 6 on
		// the fifth push.
		Assert.Equal(6u, ControlVector_Capacity(v));
		*(int*)e = 105;
		ControlVector_PushBack(v, e);
		Assert.Equal(6u, ControlVector_Capacity(v));
		// The element pushed lies inside the vector's own storage. Growing to 6 + 3 = 9 must not
		// lose it, so 102 lands at index 6.
		ControlVector_PushBack(v, (tagCONTROL**)(*(int*)v + 8));
		Assert.Equal(7u, ControlVector_Size(v));
		Assert.Equal(9u, ControlVector_Capacity(v));
		for (int i = 0; i < 6; i++)
		{
			Assert.Equal(100 + i, *(int*)(*(int*)v + i * 4));
		}
		Assert.Equal(102, *(int*)(*(int*)v + 24));
		// Destroy frees the storage, leaving size 0 and a null data pointer.
		ControlVector_Destroy(v);
		Assert.Equal(0u, ControlVector_Size(v));
		Assert.Equal(0, *(int*)v);
	}

	[Fact]
	public void TimeIsNowAndLocalTimeFillsTm()
	{
		ATL.CTime* c = (ATL.CTime*)@new(8);
		Time_Init(c);
		// The stored time is the current Unix time, allowing 2 seconds of delay.
		Assert.InRange(*(long*)c, DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 2, DateTimeOffset.UtcNow.ToUnixTimeSeconds());
		long* t = (long*)@new(8);
		*t = 951825600;
		int* tm = (int*)localtime(t);
		DateTime d = DateTimeOffset.FromUnixTimeSeconds(*t).LocalDateTime;
		// The fields come in struct tm order: seconds, minutes, hour, day, zero-based month, years
		// since 1900, weekday and zero-based day of the year.
		Assert.Equal(new[] { d.Second, d.Minute, d.Hour, d.Day, d.Month - 1, d.Year - 1900, (int)d.DayOfWeek, d.DayOfYear - 1 }, new Span<int>(tm, 8).ToArray());
		*t = -1;
		// A time of -1 gives null rather than a filled tm.
		Assert.True(localtime(t) == null);
	}
}
