/*
 * Forwards dialog, window, GDI and GDI+ operations to Win32 and GDI+ flat calls by reading native
 * handles at fixed offsets inside each wrapper object. It also implements a vector of control
 * pointers stored as begin, end and capacity-end words followed by an allocator. Dialog helpers
 * bind resource control IDs to member objects, enable or disable controls, and pass unhandled
 * messages to Wnd_Default. The vector routines work as a group: PushBack checks whether the value
 * being pushed lives inside the buffer, ControlVector_Reserve grows storage, and the copy and move
 * helpers memmove four-byte elements. Every GDI+ wrapper that checks a status stores any non-Ok
 * result at offset 4 of the wrapper before returning it, so the last error stays readable from the
 * object.
 */
using System;

internal partial class Module1
{
    /// <summary>
    /// Both toggles pass the control stored at offset 496 to Wnd_EnableWindow, so they must stay in step if that
    /// member moves. The only difference between them is the second argument, 0 here and 1 below.
    /// </summary>
    internal static unsafe void GeneralConfDlg_DisableControl(CGeneralConfDlg* self)
    {
        Wnd_EnableWindow((CWnd*)((nint)self + 496), 0);
    }
    internal static unsafe void GeneralConfDlg_EnableControl(CGeneralConfDlg* self)
    {
        Wnd_EnableWindow((CWnd*)((nint)self + 496), 1);
    }
    /// <summary>
    /// Hands the current message to Wnd_Default without doing any dialog-specific work first.
    /// </summary>
    internal static unsafe void GeneralConfDlg_CallDefault(CGeneralConfDlg* self)
    {
        Wnd_Default((CWnd*)self);
    }
    /// <summary>
    /// Sends 240 (BM_GETCHECK) to the window handle stored at offset 32 and returns the check state
    /// that the button reports.
    /// </summary>
    internal static unsafe int Button_GetCheck(CButton* self)
    {
        return SendMessageW(*(int*)((nint)self + 32), 240u, 0u, 0);
    }
    internal static unsafe void Wnd_CallDefault(CWnd* self)
    {
        Wnd_Default(self);
    }
    /// <summary>
    /// Sends 241 (BM_SETCHECK) with nCheck as wParam. The button's reply is discarded.
    /// </summary>
    internal static unsafe void Button_SetCheck(CButton* self, int nCheck)
    {
        SendMessageW(*(int*)((nint)self + 32), 241u, (uint)nCheck, 0);
    }
    /// <summary>
    /// Sends 337 (CB_SETITEMDATA). The item index goes in wParam and the data value is
    /// reinterpreted as a signed lParam, so a value above 0x7FFFFFFF travels as a negative int with
    /// the same bits.
    /// </summary>
    internal static unsafe int ComboBox_SetItemData(CComboBox* self, int nIndex, uint dwItemData)
    {
        return SendMessageW(*(int*)((nint)self + 32), 337u, (uint)nIndex, (int)dwItemData);
    }
    /// <summary>
    /// Binds the four resource control IDs to member control objects placed 116 bytes apart,
    /// starting at offset 148. The objects at 380 and 496 are the ones that the enable helpers
    /// below switch on and off.
    /// </summary>
    internal static unsafe void ImgResizingSettingDlg_DoDataExchange(CImgResizingSettingDlg* self, CDataExchange* pDX)
    {
        DDX_Control(pDX, 1169, (CWnd*)((nint)self + 148));
        DDX_Control(pDX, 1168, (CWnd*)((nint)self + 264));
        DDX_Control(pDX, 1171, (CWnd*)((nint)self + 380));
        DDX_Control(pDX, 1172, (CWnd*)((nint)self + 496));
    }
    internal static unsafe AFX_MSGMAP* ImgResizingSettingDlg_GetMessageMap(CImgResizingSettingDlg* self)
    {
        return ImgResizingSettingDlg_GetThisMessageMap();
    }
    internal static unsafe void ImgResizingSettingDlg_CallDefault(CImgResizingSettingDlg* self)
    {
        Wnd_Default((CWnd*)self);
    }
    /// <summary>
    /// Exactly one of the two controls ends up enabled, the one at 380. Each helper always writes
    /// both states, so the result does not depend on the earlier state.
    /// </summary>
    internal static unsafe void ImgResizingSettingDlg_EnableFirstOnly(CImgResizingSettingDlg* self)
    {
        Wnd_EnableWindow((CWnd*)((nint)self + 380), 1);
        Wnd_EnableWindow((CWnd*)((nint)self + 496), 0);
    }
    internal static unsafe void ImgResizingSettingDlg_EnableSecondOnly(CImgResizingSettingDlg* self)
    {
        Wnd_EnableWindow((CWnd*)((nint)self + 380), 0);
        Wnd_EnableWindow((CWnd*)((nint)self + 496), 1);
    }
    internal static unsafe void ImgResizingSettingDlg_EnableBoth(CImgResizingSettingDlg* self)
    {
        Wnd_EnableWindow((CWnd*)((nint)self + 380), 1);
        Wnd_EnableWindow((CWnd*)((nint)self + 496), 1);
    }
    /// <summary>
    /// Deletes the native graphics handle stored at offset 0. When bit 1 of flags is set, the
    /// wrapper itself is also freed with GdipFree. Self is returned either way, so after a freeing
    /// call the caller must not touch the returned pointer.
    /// </summary>
    internal static unsafe void* Graphics_Destroy(Gdiplus.Graphics* self, uint flags)
    {
        GdipDeleteGraphics(*(int*)self);
        if ((flags & 1u) != 0u)
        {
            GdipFree(self);
        }
        return self;
    }
    /// <summary>
    /// Binds six control IDs to member objects. The first five are spaced 116 bytes apart; the last
    /// sits at 932, which leaves a wider gap after 612.
    /// </summary>
    internal static unsafe void OutputPreviewDlg_DoDataExchange(COutputPreviewDlg* self, CDataExchange* pDX)
    {
        DDX_Control(pDX, 1142, (CWnd*)((nint)self + 148));
        DDX_Control(pDX, 1143, (CWnd*)((nint)self + 264));
        DDX_Control(pDX, 1144, (CWnd*)((nint)self + 380));
        DDX_Control(pDX, 1139, (CWnd*)((nint)self + 496));
        DDX_Control(pDX, 1140, (CWnd*)((nint)self + 612));
        DDX_Control(pDX, 1141, (CWnd*)((nint)self + 932));
    }
    internal static unsafe AFX_MSGMAP* OutputPreviewDlg_GetMessageMap(COutputPreviewDlg* self)
    {
        return OutputPreviewDlg_GetThisMessageMap();
    }
    internal static unsafe void OutputPreviewDlg_OnDrawItem(COutputPreviewDlg* self, int nIDCtl, tagDRAWITEMSTRUCT* lpDrawItemStruct)
    {
        Wnd_OnDrawItem((CWnd*)self, nIDCtl, lpDrawItemStruct);
    }
    /// <summary>
    /// Stores the width at offset 1324 and the height at offset 1328 without any validation, so
    /// zero or negative sizes are kept as given.
    /// </summary>
    internal static unsafe void OutputPreviewDlg_SetImageSize(COutputPreviewDlg* self, int nWidth, int nHeight)
    {
        *(int*)((nint)self + 1324) = nWidth;
        *(int*)((nint)self + 1328) = nHeight;
    }
    /// <summary>
    /// Zeroes the four ints at offsets 4 through 16 and leaves offset 0 untouched. It returns the
    /// same pointer so the call can be chained.
    /// </summary>
    internal static unsafe tagCONTROL* Control_Init(tagCONTROL* control)
    {
        *(int*)((nint)control + 4) = 0;
        *(int*)((nint)control + 4 + 4) = 0;
        *(int*)((nint)control + 4 + 8) = 0;
        *(int*)((nint)control + 4 + 12) = 0;
        return control;
    }
    internal static unsafe void OutputPreviewDlg_OnSize(COutputPreviewDlg* self, uint nType, int cx, int cy)
    {
        Wnd_Default((CWnd*)self);
    }
    /// <summary>
    /// Releases the mouse capture before the default handling runs, so the dialog stops receiving
    /// mouse input from outside its window once the button comes up.
    /// </summary>
    internal static unsafe void OutputPreviewDlg_OnLButtonUp(COutputPreviewDlg* self, uint nFlags, CPoint point)
    {
        ReleaseCapture();
        Wnd_Default((CWnd*)self);
    }
    internal static unsafe int OutputPreviewDlg_OnEraseBkgnd(COutputPreviewDlg* self, CDC* pDC)
    {
        return Wnd_Default((CWnd*)self);
    }
    /// <summary>
    /// Starts the vector empty: begin at offset 0, end at 4 and capacity-end at 8 are all zero,
    /// which gives ControlVector_Size and ControlVector_Capacity a result of 0.
    /// </summary>
    internal static unsafe std.vector* ControlVector_Init(std.vector* self)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }
    /// <summary>
    /// Frees the buffer only when begin is nonzero, then clears all three pointers. A second call
    /// therefore finds begin 0 and frees nothing. ControlVector_Tidy performs the same steps.
    /// </summary>
    internal static unsafe void ControlVector_Destroy(std.vector* self)
    {
        if (*(int*)self != 0)
        {
            ContainerBase_OrphanAll((std._Container_base0*)self);
            delete(*(int*)self);
        }
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
    }
    internal static unsafe std.vector.iterator* ControlVector_Begin(std.vector* self, std.vector.iterator* result)
    {
        *(int*)result = *(int*)self;
        return result;
    }
    internal static unsafe std.vector.iterator* ControlVector_End(std.vector* self, std.vector.iterator* result)
    {
        *(int*)result = *(int*)((nint)self + 4);
        return result;
    }
    /// <summary>
    /// The element count is the byte distance from begin to end divided by 4, because each element
    /// is a 32-bit pointer. For example, begin 0x1000 and end 0x100C give 12 &gt;&gt; 2 = 3.
    /// </summary>
    internal static unsafe uint ControlVector_Size(std.vector* self)
    {
        return (uint)(*(int*)((nint)self + 4) - *(int*)self >> 2);
    }
    /// <summary>
    /// Appends one pointer. The check for whether _Val lies inside the vector must be made before
    /// any growth, because growing can move the buffer and leave _Val pointing at released memory.
    /// </summary>
    internal static unsafe void ControlVector_PushBack(std.vector* self, tagCONTROL** _Val)
    {
        uint end = (uint)(*(int*)((nint)self + 4));
        int inside;
        // _Val counts as inside when it lies in the half-open range [begin, end). Memory between
        // end and capacity-end does not count.
        if (!((nuint)_Val >= end) && !((uint)(*(int*)self) > (nuint)_Val))
        {
            inside = 1;
        }
        else
        {
            inside = 0;
        }
        if ((byte)inside != 0)
        {
            // The index is taken before ControlVector_Reserve runs. The source is then found again from the begin
            // pointer re-read afterwards, not from its old address.
            uint index = (uint)((nint)_Val - *(int*)self >> 2);
            // A full vector has end equal to capacity end, so ControlVector_Reserve is called to make room for one
            // more element.
            if ((int)end == *(int*)((nint)self + 8))
            {
                ControlVector_Reserve(self, 1u);
            }
            // The source address is rebuilt as the current begin plus index times 4. For index 2
            // and a new begin of 0x2000, the value is copied from 0x2008.
            ControlAllocator_ConstructCopy((std.vector.allocator_type*)((nint)self + 12), (tagCONTROL**)(*(int*)((nint)self + 4)), (tagCONTROL**)((int)(index * 4u) + *(int*)self));
            *(int*)((nint)self + 4) = *(int*)((nint)self + 4) + 4;
        }
        else
        {
            // Here _Val points outside the buffer, so growth cannot invalidate it and it is read
            // directly.
            if ((int)end == *(int*)((nint)self + 8))
            {
                ControlVector_Reserve(self, 1u);
            }
            ControlAllocator_ConstructMove((std.vector.allocator_type*)((nint)self + 12), (tagCONTROL**)(*(int*)((nint)self + 4)), _Val);
            *(int*)((nint)self + 4) = *(int*)((nint)self + 4) + 4;
        }
    }
    internal static unsafe std.vector.iterator* ControlIterator_Init(std.vector.iterator* self)
    {
        *(int*)self = 0;
        return self;
    }
    /// <summary>
    /// An iterator is one word holding an element address. Get returns that address itself, not the
    /// pointer stored there.
    /// </summary>
    internal static unsafe tagCONTROL** ControlIterator_Get(std.vector.iterator* self)
    {
        return (tagCONTROL**)(*(int*)self);
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool ConstControlIterator_NotEquals(std.vector.const_iterator* self, std.vector.const_iterator* _Right)
    {
        // Returns the negation of the equality test on the two stored addresses.
        return (byte)((byte)(*(int*)self == *(int*)_Right ? 1 : 0) == 0 ? 1 : 0) != 0;
    }
    /// <summary>
    /// Has no body. The elements are plain pointers, so a range of them can be dropped without any
    /// per-element work.
    /// </summary>
    internal static unsafe void ControlVector_OrphanRange(std.vector* self, tagCONTROL** _First, tagCONTROL** _Last)
    {
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool ControlVector_Inside(std.vector* self, tagCONTROL** _Ptr)
    {
        int inside;
        // Uses the same half-open [begin, end) test as ControlVector_PushBack. A null vector
        // (begin and end both 0) contains no address.
        if (!((nuint)_Ptr >= (uint)(*(int*)((nint)self + 4))) && !((uint)(*(int*)self) > (nuint)_Ptr))
        {
            inside = 1;
        }
        else
        {
            inside = 0;
        }
        return (byte)inside != 0;
    }
    /// <summary>
    /// Matches ControlVector_Destroy: frees the buffer only when begin is nonzero, then zeroes
    /// begin, end and capacity-end.
    /// </summary>
    internal static unsafe void ControlVector_Tidy(std.vector* self)
    {
        if (*(int*)self != 0)
        {
            ContainerBase_OrphanAll((std._Container_base0*)self);
            delete(*(int*)self);
        }
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
    }
    internal static unsafe void ControlVector_DestroyRange(std.vector* self, tagCONTROL** first, tagCONTROL** last)
    {
    }
    /// <summary>
    /// Zeroes the three pointer words. The allocator argument is not used.
    /// </summary>
    internal static unsafe std._Vector_val* VectorValue_Init(std._Vector_val* self, std.vector.allocator_type* _Al)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }
    internal static unsafe void VectorValue_Destroy(std._Vector_val* self)
    {
    }
    internal static unsafe std.vector.allocator_type* ControlAllocator_Init(std.vector.allocator_type* self)
    {
        return self;
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.vector.allocator_type* ControlAllocator_Init(std.vector.allocator_type* self, std.vector.allocator_type* other)
    {
        return self;
    }
    internal static unsafe std.vector.iterator* ControlIterator_Init(std.vector.iterator* self, tagCONTROL** _Parg, std._Container_base0* _Pvector)
    {
        *(tagCONTROL***)self = _Parg;
        return self;
    }
    /// <summary>
    /// Moves forward by one element, which is 4 bytes.
    /// </summary>
    internal static unsafe std.vector.iterator* ControlIterator_Increment(std.vector.iterator* self)
    {
        *(int*)self = *(int*)self + 4;
        return self;
    }
    internal static unsafe std.vector.const_iterator* ConstControlIterator_Init(std.vector.const_iterator* self)
    {
        *(int*)self = 0;
        return self;
    }
    internal static unsafe tagCONTROL** ConstControlIterator_Get(std.vector.const_iterator* self)
    {
        return (tagCONTROL**)(*(int*)self);
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool ConstControlIterator_Equals(std.vector.const_iterator* self, std.vector.const_iterator* _Right)
    {
        return (byte)(*(int*)self == *(int*)_Right ? 1 : 0) != 0;
    }
    /// <summary>
    /// Counts elements from begin to capacity-end. For example, begin 0x1000 and capacity-end
    /// 0x1020 give 8.
    /// </summary>
    internal static unsafe uint ControlVector_Capacity(std.vector* self)
    {
        return (uint)(*(int*)((nint)self + 8) - *(int*)self >> 2);
    }
    /// <summary>
    /// 1073741823 is 2^30 - 1, the largest element count whose byte size (count times 4) still fits
    /// in 32 bits.
    /// </summary>
    internal static unsafe uint ControlVector_MaxSize(std.vector* self)
    {
        return 1073741823u;
    }
    /// <summary>
    /// Proposes a new capacity of one and a half times the current one, but never less than _Count.
    /// For example, capacity 10 gives 10 + 5 = 15; with _Count 20 the result is 20. Capacity 0
    /// gives 0, so a first request for 1 yields 1.
    /// </summary>
    internal static unsafe uint ControlVector_GrowTo(std.vector* self, uint _Count)
    {
        uint grown;
        uint capacity = (uint)(*(int*)((nint)self + 8) - *(int*)self >> 2);
        uint half = capacity >> 1;
        // If adding half would push the capacity past the maximum, the proposal falls back to 0.
        // The comparison with _Count then makes _Count itself the result.
        if (1073741823u - half < capacity)
        {
            grown = 0u;
        }
        else
        {
            grown = half + capacity;
        }
        uint result = grown;
        if (grown < _Count)
        {
            result = _Count;
        }
        return result;
    }
    /// <summary>
    /// The count is not used. The whole block goes to delete.
    /// </summary>
    internal static unsafe void ControlAllocator_Deallocate(std.vector.allocator_type* self, tagCONTROL** _Ptr, uint count)
    {
        delete(_Ptr);
    }
    internal static unsafe std.vector.const_iterator* ConstControlIterator_Init(std.vector.const_iterator* self, tagCONTROL** _Parg, std._Container_base0* _Pvector)
    {
        *(tagCONTROL***)self = _Parg;
        return self;
    }
    internal static unsafe std.vector.const_iterator* ConstControlIterator_Increment(std.vector.const_iterator* self)
    {
        *(int*)self = *(int*)self + 4;
        return self;
    }
    internal static unsafe void ConstControlIterator_Compat(std.vector.const_iterator* self, std.vector.const_iterator* right)
    {
    }
    /// <summary>
    /// Passes _Count and 0 straight to ControlPointer_Allocate and returns its result unchanged.
    /// </summary>
    internal static unsafe tagCONTROL** ControlAllocator_Allocate(std.vector.allocator_type* self, uint _Count)
    {
        return ControlPointer_Allocate(_Count, 0);
    }
    internal static unsafe uint ControlAllocator_MaxSize(std.vector.allocator_type* self)
    {
        return 1073741823u;
    }
    internal static unsafe tagCONTROL** ControlPointer_Move(tagCONTROL** _Val)
    {
        return _Val;
    }
    /// <summary>
    /// Copies one 4-byte pointer value into the slot at _Pdest and skips the copy when _Pdest is
    /// null. The finally block releases the destination only if flag is still false, meaning the
    /// copy did not finish.
    /// </summary>
    internal static unsafe void ControlAllocator_ConstructCopy(std.vector.allocator_type* _Alval, tagCONTROL** _Pdest, tagCONTROL** _Src)
    {
        tagCONTROL** memory = _Pdest;
        bool flag = false;
        try
        {
            if (_Pdest != null)
            {
                *(int*)_Pdest = *(int*)_Src;
            }
            flag = true;
        }
        finally
        {
            if (!flag)
            {
                delete(memory, _Pdest);
            }
        }
    }
    /// <summary>
    /// Performs the same single-word copy as ControlAllocator_ConstructCopy. Moving a raw pointer
    /// leaves the source unchanged.
    /// </summary>
    internal static unsafe void ControlAllocator_ConstructMove(std.vector.allocator_type* _Alval, tagCONTROL** _Pdest, tagCONTROL** _Src)
    {
        tagCONTROL** memory;
        void* place = _Pdest;
        memory = _Pdest;
        bool flag = false;
        try
        {
            if (_Pdest != null)
            {
                *(int*)_Pdest = *(int*)_Src;
            }
            flag = true;
        }
        finally
        {
            if (!flag)
            {
                delete(memory, place);
            }
        }
    }
    /// <summary>
    /// Converts the pointer distance to a whole element count and back to bytes, then uses memmove
    /// so overlapping ranges copy correctly. The return value is one past the last slot written.
    /// For example, 3 elements give 12 bytes and _Dest + 12.
    /// </summary>
    internal static unsafe tagCONTROL** ControlPointer_UncheckedCopy(tagCONTROL** _First, tagCONTROL** _Last, tagCONTROL** _Dest)
    {
        uint byteCount = (uint)(((nint)_Last - (nint)_First >> 2) * 4);
        memmove(_Dest, _First, byteCount);
        return (tagCONTROL**)((int)byteCount + (nint)_Dest);
    }
    internal static unsafe void ControlPointer_DestroyRange(tagCONTROL** _First, tagCONTROL** _Last, std.vector.allocator_type* _Al)
    {
    }
    /// <summary>
    /// memmove returns its destination, so adding byteCount gives the address just past the moved
    /// elements. That is where the next element would go.
    /// </summary>
    internal static unsafe tagCONTROL** ControlVector_UMove(std.vector* self, tagCONTROL** _First, tagCONTROL** _Last, tagCONTROL** _Ptr)
    {
        uint byteCount = (uint)(((nint)_Last - (nint)_First >> 2) * 4);
        return (tagCONTROL**)((nint)memmove(_Ptr, _First, byteCount) + (int)byteCount);
    }
    /// <summary>
    /// Writes *_Val into the slot at _Ptr when _Ptr is not null. The finally block releases the
    /// slot only if the write did not complete.
    /// </summary>
    internal static unsafe void ControlAllocator_ConstructForwarded(std.vector.allocator_type* self, tagCONTROL** _Ptr, tagCONTROL** _Val)
    {
        tagCONTROL** memory;
        void* place = _Ptr;
        memory = _Ptr;
        bool flag = false;
        try
        {
            if (_Ptr != null)
            {
                *(int*)_Ptr = *(int*)_Val;
            }
            flag = true;
        }
        finally
        {
            if (!flag)
            {
                delete(memory, place);
            }
        }
    }
    internal static unsafe tagCONTROL** ControlPointer_Forward(tagCONTROL** _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Another single-word construct with the same null check and the same cleanup on an unfinished
    /// write.
    /// </summary>
    internal static unsafe void ControlAllocator_ConstructValue(std.vector.allocator_type* self, tagCONTROL** _Ptr, tagCONTROL** _Val)
    {
        tagCONTROL** memory = _Ptr;
        bool flag = false;
        try
        {
            if (_Ptr != null)
            {
                *(int*)_Ptr = *(int*)_Val;
            }
            flag = true;
        }
        finally
        {
            if (!flag)
            {
                delete(memory, _Ptr);
            }
        }
    }
    internal static unsafe tagCONTROL** ControlPointer_Unwrap(tagCONTROL** _Arg)
    {
        return _Arg;
    }
    internal static unsafe std._Scalar_ptr_iterator_tag ControlPointer_IteratorCategory(tagCONTROL** first, tagCONTROL** last)
    {
        return default(std._Scalar_ptr_iterator_tag);
    }
    /// <summary>
    /// The tag argument only selects this overload. The copy is identical to the three-argument
    /// version: a memmove of the element count times 4 bytes, returning _Dest plus that byte count.
    /// </summary>
    internal static unsafe tagCONTROL** ControlPointer_UncheckedCopy(tagCONTROL** _First, tagCONTROL** _Last, tagCONTROL** _Dest, std._Scalar_ptr_iterator_tag tag)
    {
        uint byteCount = (uint)(((nint)_Last - (nint)_First >> 2) * 4);
        memmove(_Dest, _First, byteCount);
        return (tagCONTROL**)((int)byteCount + (nint)_Dest);
    }
    internal static unsafe void ControlPointer_DestroyRange(tagCONTROL** _First, tagCONTROL** _Last, std.vector.allocator_type* _Al, std._Scalar_ptr_iterator_tag tag)
    {
    }
    /// <summary>
    /// Neither the allocator nor the range type affects the result. It is a memmove that returns
    /// the end of the destination.
    /// </summary>
    internal static unsafe tagCONTROL** ControlPointer_UninitializedMove(tagCONTROL** _First, tagCONTROL** _Last, tagCONTROL** _Dest, std.vector.allocator_type* _Al)
    {
        uint byteCount = (uint)(((nint)_Last - (nint)_First >> 2) * 4);
        return (tagCONTROL**)((nint)memmove(_Dest, _First, byteCount) + (int)byteCount);
    }
    /// <summary>
    /// Same guarded single-word copy as the allocator construct helpers, without an allocator
    /// argument.
    /// </summary>
    internal static unsafe void ControlPointer_Construct(tagCONTROL** _Ptr, tagCONTROL** _Val)
    {
        tagCONTROL** memory;
        void* place = _Ptr;
        memory = _Ptr;
        bool flag = false;
        try
        {
            if (_Ptr != null)
            {
                *(int*)_Ptr = *(int*)_Val;
            }
            flag = true;
        }
        finally
        {
            if (!flag)
            {
                delete(memory, place);
            }
        }
    }
    /// <summary>
    /// Always returns null. The value's only use is through its pointer type, which lets it pick an
    /// overload.
    /// </summary>
    internal static unsafe tagCONTROL** ControlPointer_ValueType(tagCONTROL** pointer)
    {
        return null;
    }
    /// <summary>
    /// valueType and tag are not read. The result is a memmove of the range, returning the end of
    /// the destination range.
    /// </summary>
    internal static unsafe tagCONTROL** ControlPointer_UninitializedCopy(tagCONTROL** _First, tagCONTROL** _Last, tagCONTROL** _Dest, std.vector.allocator_type* allocator, tagCONTROL** valueType, std._Scalar_ptr_iterator_tag tag)
    {
        uint byteCount = (uint)(((nint)_Last - (nint)_First >> 2) * 4);
        return (tagCONTROL**)((nint)memmove(_Dest, _First, byteCount) + (int)byteCount);
    }
    internal static unsafe int Wnd_OnEraseBkgnd(CWnd* self, CDC* pDC)
    {
        return Wnd_Default(self);
    }
    /// <summary>
    /// Wraps the window that currently holds the mouse capture with Wnd_FromHandle. What comes back
    /// when no window holds capture depends on how Wnd_FromHandle treats a null handle.
    /// </summary>
    internal static unsafe CWnd* Wnd_GetCapture()
    {
        return Wnd_FromHandle(GetCapture());
    }
    internal static unsafe void Wnd_OnGetMinMaxInfo(CWnd* self, tagMINMAXINFO* lpMMI)
    {
        Wnd_Default(self);
    }
    /// <summary>
    /// Bar type 2 (SB_CTL) addresses the scroll bar control itself through its handle at offset 32.
    /// The previous position returned by SetScrollPos is passed back.
    /// </summary>
    internal static unsafe int ScrollBar_SetScrollPos(CScrollBar* self, int nPos, int bRedraw)
    {
        return SetScrollPos(*(int*)((nint)self + 32), 2, nPos, bRedraw);
    }
    /// <summary>
    /// Like the setter below, uses bar type 2 so the information refers to the scroll bar control
    /// itself, not to a parent window's bar.
    /// </summary>
    internal static unsafe int ScrollBar_GetScrollInfo(CScrollBar* self, tagSCROLLINFO* lpScrollInfo, uint nMask)
    {
        return Wnd_GetScrollInfo((CWnd*)self, 2, lpScrollInfo, nMask);
    }
    internal static unsafe int ScrollBar_SetScrollInfo(CScrollBar* self, tagSCROLLINFO* lpScrollInfo, int bRedraw)
    {
        return Wnd_SetScrollInfo((CWnd*)self, 2, lpScrollInfo, bRedraw);
    }
    /// <summary>
    /// Queues the message for the window handle at offset 32 and returns without waiting for it to
    /// be processed.
    /// </summary>
    internal static unsafe int Wnd_PostMessage(CWnd* self, uint message, uint wParam, int lParam)
    {
        return PostMessageW(*(int*)((nint)self + 32), message, wParam, lParam);
    }
    /// <summary>
    /// The image's native handle is read from offset 4 of the Image wrapper, and a null image
    /// passes a null handle to GdipDrawImageI. A failure status is recorded on the Graphics
    /// wrapper, not on the image.
    /// </summary>
    internal static unsafe Gdiplus.Status Graphics_DrawImage(Gdiplus.Graphics* self, Gdiplus.Image* image, int x, int y)
    {
        Gdiplus.GpImage* gpImage;
        if (image != null)
        {
            gpImage = (Gdiplus.GpImage*)(*(int*)((nint)image + 4));
        }
        else
        {
            gpImage = null;
        }
        Gdiplus.Status result;
        Gdiplus.Status status = GdipDrawImageI(*(int*)self, gpImage, x, y);
        if (status != Gdiplus.Status.Ok)
        {
            *(int*)((nint)self + 4) = (int)status;
            result = status;
        }
        else
        {
            result = Gdiplus.Status.Ok;
        }
        return result;
    }
    /// <summary>
    /// The device context handle comes from offset 4 of the CDC and the brush handle from offset 4
    /// of the CBrush. A null brush object sends a null brush handle to FillRect.
    /// </summary>
    internal static unsafe void DC_FillRect(CDC* self, tagRECT* lpRect, CBrush* pBrush)
    {
        void* brush;
        if (pBrush == null)
        {
            brush = null;
        }
        else
        {
            brush = (void*)(*(int*)((nint)pBrush + 4));
        }
        FillRect(*(int*)((nint)self + 4), lpRect, (HBRUSH__*)brush);
    }
    /// <summary>
    /// Creates a solid brush for the given COLORREF and attaches the new handle to the wrapper. The
    /// attach result becomes the return value.
    /// </summary>
    internal static unsafe int Brush_CreateSolidBrush(CBrush* self, uint crColor)
    {
        return GdiObject_Attach((CGdiObject*)self, (void*)CreateSolidBrush(crColor));
    }
    /// <summary>
    /// Truncates the ID to 16 bits before both calls. Resource type 12 (RT_GROUP_CURSOR) tells
    /// AfxFindResourceHandle which module to search for the cursor.
    /// </summary>
    internal static unsafe HICON__* WinApp_LoadCursor(CWinApp* self, uint nIDResource)
    {
        ushort resourceId = (ushort)nIDResource;
        return LoadCursorW(AfxFindResourceHandle(resourceId, 12), resourceId);
    }
    internal static unsafe void PreferenceDlg_DoDataExchange(CPreferenceDlg* self, CDataExchange* pDX)
    {
        DDX_Control(pDX, 1027, (CWnd*)((nint)self + 152));
    }
    internal static unsafe AFX_MSGMAP* PreferenceDlg_GetMessageMap(CPreferenceDlg* self)
    {
        return PreferenceDlg_GetThisMessageMap();
    }
    internal static unsafe void PreferenceDlg_OnTabSelChange(CPreferenceDlg* self, tagNMHDR* pNMHDR, int* pResult)
    {
        // 4875 is TCM_GETCURSEL on the tab control at offset 184. Only the first tab, index 0,
        // triggers PreferenceDlg_SelectGeneralPage and the Wnd_ShowWindow call. Any other selection is left as it is.
        if (SendMessageW(*(int*)((nint)self + 184), 4875u, 0u, 0) == 0)
        {
            PreferenceDlg_SelectGeneralPage(self);
            Wnd_ShowWindow((CWnd*)((nint)self + 268), 5);
        }
        *pResult = 0;
    }
    /// <summary>
    /// Message 256 (WM_KEYDOWN) is read from offset 4 of the MSG and the key from wParam at offset
    /// 8. Escape and Enter key-downs return 1, which reports them as handled, so
    /// Dialog_PreTranslateMessage never sees them. Every other message goes to the base handling.
    /// </summary>
    internal static unsafe int PreferenceDlg_PreTranslateMessage(CPreferenceDlg* self, tagMSG* pMsg)
    {
        // Casting to char keeps only the low 16 bits of wParam. That is enough to compare against
        // the two virtual-key codes.
        char keyCode = (char)(*(int*)((nint)pMsg + 8));
        if (*(int*)((nint)pMsg + 4) == 256 && (keyCode == '\u001b' || keyCode == '\r'))
        {
            return 1;
        }
        return Dialog_PreTranslateMessage((CDialog*)self, pMsg);
    }
    /// <summary>
    /// Sends 4912 (TCM_SETCURFOCUS) with the tab index in wParam. The reply is discarded.
    /// </summary>
    internal static unsafe void TabCtrl_SetCurFocus(CTabCtrl* self, int nItem)
    {
        SendMessageW(*(int*)((nint)self + 32), 4912u, (uint)nItem, 0);
    }
    /// <summary>
    /// Bit 31 of the GetVersion result is clear on Windows NT-family systems. Negating the shifted
    /// bit sets g_bNT true in that case. For example, 0x80000A04 shifts to 1, and ~1 &amp; 1 gives
    /// 0, so the result is false.
    /// </summary>
    internal static unsafe void DetectWindowsNT()
    {
        g_bNT = (byte)(~(GetVersion() >> 31) & 1u) != 0;
    }
    internal static unsafe AFX_MSGMAP* StarPDFWatermarkApp_GetMessageMap(CStarPDFWatermarkApp* self)
    {
        return StarPDFWatermarkApp_GetThisMessageMap();
    }
    /// <summary>
    /// Runs the CWinApp destruction on the application object. Nothing specific to the derived
    /// class happens first.
    /// </summary>
    internal static unsafe void StarPDFWatermarkApp_CallBase(CStarPDFWatermarkApp* self)
    {
        WinApp_Destroy((CWinApp*)self);
    }
    /// <summary>
    /// Returns a fixed 5000 for every application object.
    /// </summary>
    internal static unsafe uint WinApp_GetRecoveryPingInterval(CWinApp* self)
    {
        return 5000u;
    }
    internal static unsafe void* WinApp_GetRecoveryParameter(CWinApp* self)
    {
        return null;
    }
    internal static unsafe uint WinApp_GetRestartFlags(CWinApp* self)
    {
        return 0u;
    }
    /// <summary>
    /// Each flag query returns the masked bit of the word at offset 172, not 0 or 1. For example, a
    /// word of 0x24 makes this return 32 and WinApp_SupportsAutosaveAtInterval return 4. Callers
    /// should test for nonzero.
    /// </summary>
    internal static unsafe int WinApp_RestoreAutosavedFilesAtRestart(CWinApp* self)
    {
        return *(int*)((nint)self + 172) & 32;
    }
    internal static unsafe int WinApp_ReopenPreviousFilesAtRestart(CWinApp* self)
    {
        return *(int*)((nint)self + 172) & 16;
    }
    internal static unsafe int WinApp_SupportsAutosaveAtRestart(CWinApp* self)
    {
        return *(int*)((nint)self + 172) & 8;
    }
    internal static unsafe int WinApp_SupportsAutosaveAtInterval(CWinApp* self)
    {
        return *(int*)((nint)self + 172) & 4;
    }
    internal static unsafe int WinApp_SupportsApplicationRecovery(CWinApp* self)
    {
        return *(int*)((nint)self + 172) & 2;
    }
    internal static unsafe int WinApp_SupportsRestartManager(CWinApp* self)
    {
        return *(int*)((nint)self + 172) & 1;
    }
    internal static unsafe int WinApp_AlwaysTrue(CWinApp* self)
    {
        return 1;
    }
    internal static int GetStoredValue()
    {
        return g_nStoredValue;
    }
    /// <summary>
    /// Binds control 1159 to the member at offset 152 and control 1004 to the member at offset
    /// 3188.
    /// </summary>
    internal static unsafe void MainDlg_DoDataExchange(CStarPdfWatermarkDlg* self, CDataExchange* pDX)
    {
        DDX_Control(pDX, 1159, (CWnd*)((nint)self + 152));
        DDX_Control(pDX, 1004, (CWnd*)((nint)self + 3188));
    }
    internal static unsafe AFX_MSGMAP* MainDlg_GetMessageMap(CStarPdfWatermarkDlg* self)
    {
        return MainDlg_GetThisMessageMap();
    }
    internal static unsafe void MainDlg_OnSysCommand(CStarPdfWatermarkDlg* self, uint nID, int lParam)
    {
        // Windows uses the low four bits of nID for its own purposes, so they are masked off with
        // 0xFFF0 first. Command 16 gets no default handling here, and every other command goes to
        // Wnd_Default.
        if ((nID & 65520u) != 16u)
        {
            Wnd_Default((CWnd*)self);
            return;
        }
    }
    /// <summary>
    /// Returns 1 without drawing anything. A nonzero reply tells Windows the background has been
    /// erased, so the default erase is skipped.
    /// </summary>
    internal static unsafe int MainDlg_OnEraseBkgnd(CStarPdfWatermarkDlg* self, CDC* pDC)
    {
        return 1;
    }
    /// <summary>
    /// Returns the icon handle stored at offset 6224 of the dialog as the image shown while the
    /// minimized window is dragged.
    /// </summary>
    internal static unsafe HICON__* MainDlg_OnQueryDragIcon(CStarPdfWatermarkDlg* self)
    {
        return (HICON__*)(*(int*)((nint)self + 6224));
    }
    /// <summary>
    /// Runs as a thread procedure. It waits one second and then posts message 5037 to the window
    /// whose handle is at offset 32 of pParameter, so the notification arrives on that window's own
    /// thread. pParameter must still be valid after the delay.
    /// </summary>
    internal static unsafe uint DelayedNotifyProc(void* pParameter)
    {
        Sleep(1000u);
        PostMessageW(*(int*)((nint)pParameter + 32), 5037u, 0u, 0);
        return 0u;
    }
    /// <summary>
    /// Enables three controls through g_pMainDlgUI and ignores both message parameters. The value 0
    /// is the reply to the message.
    /// </summary>
    internal static unsafe int MainDlg_OnEnableControls(CStarPdfWatermarkDlg* self, uint wp, int lp)
    {
        MainDlgUI_EnableFirstControl(g_pMainDlgUI, true);
        MainDlgUI_EnableSecondControl(g_pMainDlgUI, true);
        MainDlgUI_EnableThirdControl(g_pMainDlgUI, true);
        return 0;
    }
    internal static unsafe uint ProcessWatermarkProc(void* pParameter)
    {
        // This runs MainDlg_ProcessWatermark on the thread that started it. The dialog passed in must outlive that
        // work.
        MainDlg_ProcessWatermark((CStarPdfWatermarkDlg*)pParameter);
        return 0u;
    }
    internal static unsafe void MainDlg_OnSize(CStarPdfWatermarkDlg* self, uint nType, int cx, int cy)
    {
        Wnd_Default((CWnd*)self);
    }
    internal static unsafe void MainDlg_OnGetMinMaxInfo(CStarPdfWatermarkDlg* self, tagMINMAXINFO* lpMMI)
    {
        Wnd_Default((CWnd*)self);
    }
    /// <summary>
    /// The string buffer sits 4 bytes into the stream. It is tidied before reinitialization, so its
    /// previous contents are discarded before the new text is copied in.
    /// </summary>
    internal static unsafe void StringStream_SetString(std.wstringstream* self, std.wstring* _Newstr)
    {
        std.wstringbuf* buffer = (std.wstringbuf*)((nint)self + 4);
        StringBuf_Tidy(buffer);
        char* pszSrc;
        // The character count is read from offset 16. When the capacity at offset 20 is 8 or more,
        // the text lives at the pointer stored at offset 0; below 8 it is held inline at the start
        // of the string object.
        uint cchSrc = (uint)(*(int*)((nint)_Newstr + 16));
        if (8u <= (uint)(*(int*)((nint)_Newstr + 20)))
        {
            pszSrc = (char*)(*(int*)_Newstr);
        }
        else
        {
            pszSrc = (char*)_Newstr;
        }
        // The value at offset 64 of the buffer is passed through to StringBuf_InitBuffer unchanged.
        StringBuf_InitBuffer(buffer, pszSrc, cchSrc, *(int*)((nint)buffer + 64));
    }
    /// <summary>
    /// Uses the same steps as StringStream_SetString, applied directly to the buffer: tidy, select
    /// inline or heap characters by the capacity at offset 20, then InitBuffer with the buffer's
    /// own word at offset 64.
    /// </summary>
    internal static unsafe void StringBuf_SetString(std.wstringbuf* self, std.wstring* _Newstr)
    {
        StringBuf_Tidy(self);
        char* pszSrc;
        uint cchSrc = (uint)(*(int*)((nint)_Newstr + 16));
        if (8u <= (uint)(*(int*)((nint)_Newstr + 20)))
        {
            pszSrc = (char*)(*(int*)_Newstr);
        }
        else
        {
            pszSrc = (char*)_Newstr;
        }
        StringBuf_InitBuffer(self, pszSrc, cchSrc, *(int*)((nint)self + 64));
    }
    internal static unsafe void Wnd_OnDropFiles(CWnd* self, HDROP__* hDropInfo)
    {
        Wnd_Default(self);
    }
    /// <summary>
    /// Draws the icon on the device context handle at offset 4 of the CDC and returns DrawIcon's
    /// success value.
    /// </summary>
    internal static unsafe int DC_DrawIcon(CDC* self, int x, int y, HICON__* hIcon)
    {
        return DrawIcon(*(int*)((nint)self + 4), x, y, hIcon);
    }
    internal static unsafe int Wnd_IsIconic(CWnd* self)
    {
        return IsIconic(*(int*)((nint)self + 32));
    }
    internal static unsafe void Wnd_OnSysCommand(CWnd* self, uint nID, int lParam)
    {
        Wnd_Default(self);
    }
    /// <summary>
    /// Sends 128 (WM_SETICON). bBigIcon selects the large or the small icon, and the handle of the
    /// icon it replaces comes back as the return value.
    /// </summary>
    internal static unsafe HICON__* Wnd_SetIcon(CWnd* self, HICON__* hIcon, int bBigIcon)
    {
        return (HICON__*)SendMessageW(*(int*)((nint)self + 32), 128u, (uint)bBigIcon, (int)hIcon);
    }
    /// <summary>
    /// The menu handle is read from offset 4 of the CMenu wrapper, unlike windows, whose handle is
    /// at offset 32.
    /// </summary>
    internal static unsafe int Menu_AppendMenu(CMenu* self, uint nFlags, uint nIDNewItem, char* lpszNewItem)
    {
        return AppendMenuW(*(int*)((nint)self + 4), nFlags, nIDNewItem, lpszNewItem);
    }
    /// <summary>
    /// Passes bRevert through to GetSystemMenu and wraps the returned menu handle with
    /// Menu_FromHandle.
    /// </summary>
    internal static unsafe CMenu* Wnd_GetSystemMenu(CWnd* self, int bRevert)
    {
        return Menu_FromHandle(GetSystemMenu(*(int*)((nint)self + 32), bRevert));
    }
    /// <summary>
    /// Follows the same pattern as WinApp_LoadCursor, but resource type 14 (RT_GROUP_ICON) selects
    /// the module that holds the icon.
    /// </summary>
    internal static unsafe HICON__* WinApp_LoadIcon(CWinApp* self, uint nIDResource)
    {
        ushort resourceId = (ushort)nIDResource;
        return LoadIconW(AfxFindResourceHandle(resourceId, 14), resourceId);
    }
    /// <summary>
    /// Deletes the critical section that the object itself holds and always reports 0.
    /// </summary>
    internal static unsafe int CriticalSection_Term(ATL.CComCriticalSection* self)
    {
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*)self);
        return 0;
    }
    /// <summary>
    /// Stores the current time as a 64-bit count of seconds from _time64.
    /// </summary>
    internal static unsafe ATL.CTime* Time_Init(ATL.CTime* self)
    {
        *(long*)self = _time64(null);
        return self;
    }
    internal static unsafe ATL.CTime* Time_Init(ATL.CTime* self, long time)
    {
        *(long*)self = time;
        return self;
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe ATL.CHandle* Handle_InitMove(ATL.CHandle* self, ATL.CHandle* h)
    {
        void* handle = (void*)(*(int*)h);
        *(int*)h = 0;
        *(int*)self = (int)handle;
        return self;
    }
    internal static unsafe void Handle_Attach(ATL.CHandle* self, void* h)
    {
        *(int*)self = (int)h;
    }
    /// <summary>
    /// Returns the stored handle and clears the field, which leaves the object holding 0 after the
    /// call.
    /// </summary>
    internal static unsafe void* Handle_Detach(ATL.CHandle* self)
    {
        int result = *(int*)self;
        *(int*)self = 0;
        return (void*)result;
    }
    internal static unsafe ATL.CAtlReleaseManagedClassFactories* ReleaseManagedClassFactories_Init(ATL.CAtlReleaseManagedClassFactories* self)
    {
        return self;
    }
    internal static unsafe void RegisterAtExit()
    {
        // DestroyTheApp is registered to run when the process exits.
        _atexit_m(&DestroyTheApp);
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe ATL.CRegKey* RegKey_InitMove(ATL.CRegKey* self, ATL.CRegKey* key)
    {
        HKEY__* hKey = (HKEY__*)(*(int*)key);
        *(int*)key = 0;
        *(int*)((nint)key + 4) = 0;
        *(int*)((nint)key + 8) = 0;
        *(int*)self = (int)hKey;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }
    /// <summary>
    /// Hands the key handle to the caller and resets all three words, leaving an empty object
    /// behind.
    /// </summary>
    internal static unsafe HKEY__* RegKey_Detach(ATL.CRegKey* self)
    {
        int result = *(int*)self;
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return (HKEY__*)result;
    }
    /// <summary>
    /// Stores hKey directly, with no call on any handle held before, and clears the two trailing
    /// words.
    /// </summary>
    internal static unsafe void RegKey_Attach(ATL.CRegKey* self, HKEY__* hKey)
    {
        *(int*)self = (int)hKey;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
    }
    /// <summary>
    /// Zeroes both components, height at offset 4 and width at offset 0.
    /// </summary>
    internal static unsafe Gdiplus.SizeF* SizeF_Init(Gdiplus.SizeF* self)
    {
        *(float*)((nint)self + 4) = 0f;
        *(float*)self = 0f;
        return self;
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe Gdiplus.SizeF* SizeF_Init(Gdiplus.SizeF* self, Gdiplus.SizeF* size)
    {
        *(float*)self = *(float*)size;
        *(float*)((nint)self + 4) = *(float*)((nint)size + 4);
        return self;
    }
    internal static unsafe Gdiplus.SizeF* SizeF_Init(Gdiplus.SizeF* self, float width, float height)
    {
        *(float*)self = width;
        *(float*)((nint)self + 4) = height;
        return self;
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe Gdiplus.Size* Size_Init(Gdiplus.Size* self, Gdiplus.Size* size)
    {
        *(int*)self = *(int*)size;
        *(int*)((nint)self + 4) = *(int*)((nint)size + 4);
        return self;
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe Gdiplus.PointF* PointF_Init(Gdiplus.PointF* self, Gdiplus.PointF* point)
    {
        *(float*)self = *(float*)point;
        *(float*)((nint)self + 4) = *(float*)((nint)point + 4);
        return self;
    }
    internal static unsafe Gdiplus.PointF* PointF_Init(Gdiplus.PointF* self, float x, float y)
    {
        *(float*)self = x;
        *(float*)((nint)self + 4) = y;
        return self;
    }
    /// <summary>
    /// Zeroes all four fields, stored in the order x, y, width, height at offsets 0 to 12.
    /// </summary>
    internal static unsafe Gdiplus.RectF* RectF_Init(Gdiplus.RectF* self)
    {
        *(float*)((nint)self + 12) = 0f;
        *(float*)((nint)self + 8) = 0f;
        *(float*)((nint)self + 4) = 0f;
        *(float*)self = 0f;
        return self;
    }
    internal static unsafe Gdiplus.RectF* RectF_Init(Gdiplus.RectF* self, float x, float y, float width, float height)
    {
        *(float*)self = x;
        *(float*)((nint)self + 4) = y;
        *(float*)((nint)self + 8) = width;
        *(float*)((nint)self + 12) = height;
        return self;
    }
    /// <summary>
    /// The native pointer is cleared first and then filled in by GdipCreateImageAttributes. The
    /// creation status is stored at offset 4 whether or not it succeeded.
    /// </summary>
    internal static unsafe Gdiplus.ImageAttributes* ImageAttributes_Init(Gdiplus.ImageAttributes* self)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = (int)GdipCreateImageAttributes((Gdiplus.GpImageAttributes**)self);
        return self;
    }
    /// <summary>
    /// Passes the native pointer at offset 0 to GdipDisposeImageAttributes. The wrapper's own
    /// memory is not released here.
    /// </summary>
    internal static unsafe void ImageAttributes_Destroy(Gdiplus.ImageAttributes* self)
    {
        GdipDisposeImageAttributes(*(int*)self);
    }
    /// <summary>
    /// Sends 1 to enable the color adjustment for the given type, with null for the grayscale
    /// matrix. A failure status is kept at offset 4.
    /// </summary>
    internal static unsafe Gdiplus.Status ImageAttributes_SetColorMatrix(Gdiplus.ImageAttributes* self, Gdiplus.ColorMatrix* colorMatrix, Gdiplus.ColorMatrixFlags mode, Gdiplus.ColorAdjustType type)
    {
        Gdiplus.Status result;
        Gdiplus.Status status = GdipSetImageAttributesColorMatrix(*(int*)self, type, 1, colorMatrix, null, mode);
        if (status != Gdiplus.Status.Ok)
        {
            *(int*)((nint)self + 4) = (int)status;
            result = status;
        }
        else
        {
            result = Gdiplus.Status.Ok;
        }
        return result;
    }
    /// <summary>
    /// Records a non-Ok status at offset 4 and returns it. Ok leaves the stored status unchanged.
    /// </summary>
    internal static unsafe Gdiplus.Status ImageAttributes_SetStatus(Gdiplus.ImageAttributes* self, Gdiplus.Status status)
    {
        if (status != Gdiplus.Status.Ok)
        {
            *(int*)((nint)self + 4) = (int)status;
            return status;
        }
        return Gdiplus.Status.Ok;
    }
    /// <summary>
    /// Clears the native pointer, then clones the source's native format into it. The clone status
    /// is stored at offset 4 of the new object.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe Gdiplus.StringFormat* StringFormat_InitCopy(Gdiplus.StringFormat* self, Gdiplus.StringFormat* source)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = (int)GdipCloneStringFormat(*(int*)source, (Gdiplus.GpStringFormat**)self);
        return self;
    }
    /// <summary>
    /// Clears the path's figures through the native handle at offset 0. As with the other wrappers,
    /// a failure is stored at offset 4 and returned.
    /// </summary>
    internal static unsafe Gdiplus.Status GraphicsPath_Reset(Gdiplus.GraphicsPath* self)
    {
        Gdiplus.Status result;
        Gdiplus.Status status = GdipResetPath(*(int*)self);
        if (status != Gdiplus.Status.Ok)
        {
            *(int*)((nint)self + 4) = (int)status;
            result = status;
        }
        else
        {
            result = Gdiplus.Status.Ok;
        }
        return result;
    }
    /// <summary>
    /// Replaces the native handle at offset 0 with no call on the handle it held before.
    /// </summary>
    internal static unsafe void GraphicsPath_SetNativePath(Gdiplus.GraphicsPath* self, Gdiplus.GpPath* nativePath)
    {
        *(int*)self = (int)nativePath;
    }
    /// <summary>
    /// Resets the world transform to identity, so transforms set earlier no longer apply. A failure
    /// status is kept at offset 4.
    /// </summary>
    internal static unsafe Gdiplus.Status Graphics_ResetTransform(Gdiplus.Graphics* self)
    {
        Gdiplus.Status result;
        Gdiplus.Status status = GdipResetWorldTransform(*(int*)self);
        if (status != Gdiplus.Status.Ok)
        {
            *(int*)((nint)self + 4) = (int)status;
            result = status;
        }
        else
        {
            result = Gdiplus.Status.Ok;
        }
        return result;
    }
    /// <summary>
    /// Applies a translation by dx and dy to the world transform. order decides whether it is
    /// applied before or after the existing transform. Failures are recorded at offset 4.
    /// </summary>
    internal static unsafe Gdiplus.Status Graphics_TranslateTransform(Gdiplus.Graphics* self, float dx, float dy, Gdiplus.MatrixOrder order)
    {
        Gdiplus.Status result;
        Gdiplus.Status status = GdipTranslateWorldTransform(*(int*)self, dx, dy, order);
        if (status != Gdiplus.Status.Ok)
        {
            *(int*)((nint)self + 4) = (int)status;
            result = status;
        }
        else
        {
            result = Gdiplus.Status.Ok;
        }
        return result;
    }
}
