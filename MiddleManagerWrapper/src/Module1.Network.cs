/*
 * Supplies low-level helpers that work on native memory through raw pointers and fixed byte
 * offsets. Each addressed value is treated as a 32-bit int. The growable buffers keep three
 * addresses: the first element at offset 12, one past the last used element at 16, and the end of
 * storage at 20, with an allocator member at offset 8. Size and capacity come from dividing byte
 * distances by the element stride, which is 4 for pointer-sized items and 36 for
 * CommunicationException. Iterators store the owning container via iyh and their current address
 * at offset 4. Every iterator construction, step, subtraction and comparison first checks position
 * and validity, calling _invalid_parameter_noinfo when a check fails. The file also has fill and
 * copy loops, release hooks for pointers held at offset 12, field accessors for ConnectionData,
 * ManagerInternetClient and Project, and thin wrappers over the C runtime time functions.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
    [SpecialName]
    internal unsafe static RequestTooBigException* mkc(RequestTooBigException* self, RequestTooBigException* other)
    {
        // The caller's pointer is returned unchanged; all of the work is done by kmw on the same
        // two addresses cast to CommunicationException.
        RequestTooBigException* result = self;
        kmw((CommunicationException*)self, (CommunicationException*)other);
        return result;
    }

    internal unsafe static void mks(Manager* self, Project* project)
    {
        // Forwards to mkr with a fixed trailing argument of zero.
        mkr(self, project, 0L);
    }

    internal unsafe static void mlb(std.ads* self)
    {
        mli((std.adt*)self);
    }

    internal unsafe static std.ado* mlc(std.gl* self, std.ado* iterator)
    {
        std.ado* result = iterator;
        // Builds an iterator at the buffer's first element (offset 12). mlq range-checks that
        // address against the same buffer before storing it.
        mlq(iterator, (Project.NeedsAcknowledgeFromFlag*)(*(int*)((byte*)self + 12)), (std._Container_base_aux*)self);
        return result;
    }

    internal unsafe static std.ado* mld(std.gl* self, std.ado* iterator)
    {
        std.ado* result = iterator;
        // Builds an iterator at the one-past-last address (offset 16). It passes mlq's inclusive
        // upper-bound check, so the iterator is valid but must not be dereferenced.
        mlq(iterator, (Project.NeedsAcknowledgeFromFlag*)(*(int*)((byte*)self + 16)), (std._Container_base_aux*)self);
        return result;
    }

    internal unsafe static uint mle(std.gl* self)
    {
        // Gives the element count for 4-byte items: (last - first) >> 2. For example, first 0x1000
        // and last 0x100C give 12 bytes, which is 3 elements. An unallocated buffer has both
        // fields at 0, so the count is 0.
        uint result = (uint)((*(int*)((byte*)self + 16) - *(int*)((byte*)self + 12)) >> 2);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool mlf(std.gl* self, uint _Capacity)
    {
        *(int*)((byte*)self + 12) = 0;
        *(int*)((byte*)self + 16) = 0;
        *(int*)((byte*)self + 20) = 0;
        // All three address fields are zeroed first, so the buffer reads as empty on every return
        // path, including when no allocation happens.
        bool result;
        // A zero capacity allocates nothing and reports false.
        if (_Capacity != 0U)
        {
            // mlk returns the fixed ceiling from mlt. Requests above it go to mlm, and the three
            // fields stay zero.
            if (mlk(self) < _Capacity)
            {
                mlm();
            }
            else
            {
                // For capacity n, first and last both start at the new block (size 0), and the end
                // of storage is block + n*4. For example, n = 5 at 0x2000 gives an end of 0x2014.
                Project.NeedsAcknowledgeFromFlag* num = mlp((std.adp*)((byte*)self + 8), _Capacity);
                *(int*)((byte*)self + 12) = (int)num;
                *(int*)((byte*)self + 16) = (int)num;
                *(int*)((byte*)self + 20) = (int)num + (int)_Capacity * 4;
            }
            // True is returned for any nonzero capacity, including the over-ceiling case handled
            // by mlm.
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }

    internal unsafe static void mlg(std.gl* self)
    {
        // A zero first-element address means nothing was allocated, so both the per-element pass
        // and the release are skipped.
        if (*(int*)((byte*)self + 12) != 0)
        {
            // Runs mll over the used range [first, last) before the storage is returned. The
            // capacity handed to mlo is (end - first) >> 2.
            mll(self, (Project.NeedsAcknowledgeFromFlag*)(*(int*)((byte*)self + 12)), (Project.NeedsAcknowledgeFromFlag*)(*(int*)((byte*)self + 16)));
            mlo((std.adp*)((byte*)self + 8), (Project.NeedsAcknowledgeFromFlag*)(*(int*)((byte*)self + 12)), (uint)((*(int*)((byte*)self + 20) - *(int*)((byte*)self + 12)) >> 2));
        }
        *(int*)((byte*)self + 12) = 0;
        *(int*)((byte*)self + 16) = 0;
        *(int*)((byte*)self + 20) = 0;
    }

    /// <summary>
    /// Returns the left operand without reading the right one; the object at offset 8 has no state
    /// that needs copying here.
    /// </summary>
    [SpecialName]
    internal unsafe static std.adp* mlj(std.adp* self, std.adp* other)
    {
        return self;
    }

    internal unsafe static uint mlk(std.gl* self)
    {
        // The ceiling comes from the allocator member at offset 8 via mlt.
        return mlt((std.adp*)((byte*)self + 8));
    }

    internal unsafe static void mll(std.gl* self, Project.NeedsAcknowledgeFromFlag* _First, Project.NeedsAcknowledgeFromFlag* _Last)
    {
        // Passes the used range and the allocator to mlv, which visits each 4-byte slot.
        mlv(_First, _Last, (std.adp*)((byte*)self + 8));
    }

    internal unsafe static void mlo(std.adp* self, Project.NeedsAcknowledgeFromFlag* _Ptr, uint count)
    {
        // The element count is not used; the whole block is released with a single delete on its
        // start address.
        delete(_Ptr);
    }

    internal unsafe static Project.NeedsAcknowledgeFromFlag* mlp(std.adp* self, uint _Count)
    {
        // Forwards the requested count to mlx with a second argument of zero. The allocator is not
        // read.
        return mlx(_Count, 0);
    }

    internal unsafe static std.ado* mlq(std.ado* self, Project.NeedsAcknowledgeFromFlag* _Ptr, std._Container_base_aux* _Pvector)
    {
        // Resets the iterator's base part before attaching it to a container, so no earlier link
        // survives.
        mlr((std.adu*)self);
        // The address must lie in the inclusive range [first, last] of a non-null container.
        // Equality with last is accepted so that end iterators can be built.
        if (_Pvector == null || (ulong)((uint)(*(int*)((byte*)_Pvector + 12))) > (ulong)_Ptr || (ulong)_Ptr > (ulong)((uint)(*(int*)((byte*)_Pvector + 16))))
        {
            _invalid_parameter_noinfo();
        }
        // Registers the iterator with the container first, then records the position at offset 4.
        iyh((std._Iterator_base_aux*)self, _Pvector);
        *(int*)((byte*)self + 4) = (int)_Ptr;
        return self;
    }

    internal unsafe static std.adu* mlr(std.adu* self)
    {
        mls((std.adv*)self);
        return self;
    }

    internal unsafe static std.adv* mls(std.adv* self)
    {
        // The iterator's base part is set up by iyg; the step at mlr adds nothing else.
        iyg((std._Iterator_base_aux*)self);
        return self;
    }

    internal unsafe static uint mlt(std.adp* self)
    {
        // The ceiling is the constant 1073741823, which is 2^30 - 1. Because it is greater than
        // zero, the fallback of 1 is never taken.
        uint num = 1073741823U;
        uint result;
        if (0U < num)
        {
            result = num;
        }
        else
        {
            result = 1U;
        }
        return result;
    }

    internal unsafe static Project.NeedsAcknowledgeFromFlag* mlu(std.gl* self, std.ado _First, std.ado _Last, Project.NeedsAcknowledgeFromFlag* _Ptr)
    {
        // Copies the iterator range [_First, _Last) into raw storage at _Ptr through mly, using
        // the allocator at offset 8.
        return mly(_First, _Last, _Ptr, (std.adp*)((byte*)self + 8));
    }

    internal unsafe static std.ed* mlw(std.ed* self, std.adp* allocator)
    {
        // Returns self unchanged; the allocator argument is ignored.
        return self;
    }

    internal unsafe static std._Nonscalar_ptr_iterator_tag mlz(Project.NeedsAcknowledgeFromFlag** first, Project.NeedsAcknowledgeFromFlag** last)
    {
        // Yields a default tag value for overload selection; neither pointer argument is read.
        std._Nonscalar_ptr_iterator_tag result = default(std._Nonscalar_ptr_iterator_tag);
        return result;
    }

    internal unsafe static void mlv(Project.NeedsAcknowledgeFromFlag* _First, Project.NeedsAcknowledgeFromFlag* _Last, std.adp* _Al, std._Nonscalar_ptr_iterator_tag tag)
    {
        // Steps through the range in 4-byte strides and hands each slot to mma. An empty range
        // (_First == _Last) does no work.
        while (_First != _Last)
        {
            mma(_Al, _First);
            _First = (Project.NeedsAcknowledgeFromFlag*)((byte*)_First + 4);
        }
    }

    internal unsafe static void mma(std.adp* self, Project.NeedsAcknowledgeFromFlag* _Ptr)
    {
        // Delegates to mme, whose body is empty, so visiting an element changes nothing.
        mme(_Ptr);
    }

    internal unsafe static Project.NeedsAcknowledgeFromFlag* mmb(std.ado* _It)
    {
        // Builds a fresh tag and dispatches to mmg, which reads the iterator's raw address.
        std._Different_checked_iterator_base_type_tag tag = new std._Different_checked_iterator_base_type_tag();
        return mmg(_It, tag);
    }

    internal unsafe static std._Nonscalar_ptr_iterator_tag mmc(std.ado* iterator, Project.NeedsAcknowledgeFromFlag** pointer)
    {
        // Returns a default tag without reading either argument.
        std._Nonscalar_ptr_iterator_tag result = default(std._Nonscalar_ptr_iterator_tag);
        return result;
    }

    internal unsafe static void mme(Project.NeedsAcknowledgeFromFlag* _Ptr)
    {
    }

    internal unsafe static void mmf(std.adp* self, Project.NeedsAcknowledgeFromFlag* _Ptr, Project.NeedsAcknowledgeFromFlag* _Val)
    {
        // Constructs the value at _Ptr by going through mmh; the allocator is not consulted.
        mmh(_Ptr, _Val);
    }

    internal unsafe static Project.NeedsAcknowledgeFromFlag* mmg(std.ado* _It, std._Different_checked_iterator_base_type_tag tag)
    {
        // Ignores the tag and reads the position straight from the iterator.
        return mmi(_It);
    }

    internal unsafe static void mmh(Project.NeedsAcknowledgeFromFlag* _Ptr, Project.NeedsAcknowledgeFromFlag* _Val)
    {
        // Placement form of new at _Ptr for 4 bytes. The value is copied only when the returned
        // address is non-null.
        Project.NeedsAcknowledgeFromFlag* ptr = (Project.NeedsAcknowledgeFromFlag*)@new(4U, _Ptr);
        if (ptr != null)
        {
            *(int*)ptr = *(int*)_Val;
        }
    }

    internal unsafe static Project.NeedsAcknowledgeFromFlag* mmi(std.ado* self)
    {
        // Reads the stored position at offset 4 without any validity or range check, unlike mri
        // and mqr.
        return (Project.NeedsAcknowledgeFromFlag*)(*(int*)((byte*)self + 4));
    }

    internal unsafe static long mmj(long* _Time)
    {
        // Thin wrapper over the C runtime _time64. It returns the current time as seconds since
        // the epoch and also writes that value through _Time when it is non-null.
        long result = _time64(_Time);
        return result;
    }

    internal unsafe static uint mmk(ConnectionData* self)
    {
        // ConnectionData keeps an unsigned value at offset 0, a Crypto pointer at offset 4, and
        // another unsigned value at offset 8.
        return (uint)(*(int*)self);
    }

    internal unsafe static void mml(ConnectionData* self, uint value)
    {
        *(int*)self = (int)value;
    }

    internal unsafe static Crypto* mmm(ConnectionData* self)
    {
        return (Crypto*)(*(int*)((byte*)self + 4));
    }

    internal unsafe static void mmn(ConnectionData* self, Crypto* value)
    {
        *(int*)((byte*)self + 4) = (int)value;
    }

    internal unsafe static uint* mmo(ConnectionData* self)
    {
        // Returns the address of the offset-8 field rather than its value, so the caller can write
        // to it directly.
        return (uint*)((byte*)self + 8);
    }

    internal unsafe static void mmp(ConnectionData* self, uint value)
    {
        *(int*)((byte*)self + 8) = (int)value;
    }

    /// <summary>
    /// The port is stored at offset 8, which is a different slot from the int returned by mng at
    /// offset 16.
    /// </summary>
    internal unsafe static void mmx(ManagerInternetClient* self, int port)
    {
        *(int*)((byte*)self + 8) = port;
    }

    internal unsafe static void mna(ManagerInternetClient* self)
    {
        // Winsock is shut down before the two held objects are handled.
        WSACleanup();
        // Each of the two slots at offsets 0 and 4 is checked for zero independently, and jdy is
        // called with 1 only for a slot that holds an address.
        if (*(int*)self != 0)
        {
            std.ap* first = (std.ap*)(*(int*)self);
            if (first != null)
            {
                jdy(first, 1U);
            }
        }
        if (*(int*)((byte*)self + 4) != 0)
        {
            std.ap* second = (std.ap*)(*(int*)((byte*)self + 4));
            if (second != null)
            {
                jdy(second, 1U);
            }
        }
    }

    internal unsafe static void mnf(boost.aga* self)
    {
        // Hands the counter member at offset 4 to jjs; the slot at offset 0 is not touched.
        jjs((boost.detail.shared_count*)((byte*)self + 4));
    }

    internal unsafe static int mng(ManagerInternetClient* self)
    {
        return *(int*)((byte*)self + 16);
    }

    internal unsafe static void mnt(boost.agb* self)
    {
        jjs((boost.detail.shared_count*)((byte*)self + 4));
    }

    internal unsafe static void* mov(ConnectionData* self, uint _Flags)
    {
        // Runs jii on the object first. Bit 0 of _Flags then decides whether the storage is also
        // freed with delete. The same address is returned either way, so with bit 0 set it no
        // longer refers to live memory.
        jii(self);
        if ((_Flags & 1U) != 0U)
        {
            delete(self);
        }
        return self;
    }

    internal unsafe static NetRequest** mpa(std.agd* self, uint _Pos)
    {
        // The index must be below the current size from mpn, not the capacity. For example, with 3
        // elements, index 3 is reported.
        if (_Pos >= mpn(self))
        {
            _invalid_parameter_noinfo();
        }
        // The slot address is first + pos*4; pos 2 on a buffer at 0x3000 gives 0x3008.
        return (NetRequest**)(*(int*)((byte*)self + 12) + (int)(_Pos * 4U));
    }

    internal unsafe static std.ap* mpg(boost.vb* self)
    {
        return (std.ap*)(*(int*)self);
    }

    internal unsafe static long* mpi(boost.vl* self)
    {
        // Reinterprets the first 32-bit slot as a pointer to 64-bit values.
        return (long*)(*(int*)self);
    }

    internal unsafe static void mpj(std.agh* self)
    {
        mpt((std.agj*)self);
    }

    internal unsafe static uint mpk(std.agd* self)
    {
        uint result;
        // An unallocated buffer (first == 0) reports a capacity of 0 without doing the
        // subtraction.
        if (*(int*)((byte*)self + 12) == 0)
        {
            result = 0U;
        }
        else
        {
            // Capacity counts whole storage, up to the end at offset 20, not only the used part.
            // For example, first 0x1000 and end 0x1020 give 8.
            result = (uint)((*(int*)((byte*)self + 20) - *(int*)((byte*)self + 12)) >> 2);
        }
        return result;
    }

    internal unsafe static std.agi* mpm(std.agd* self, std.agi* iterator)
    {
        std.agi* result = iterator;
        // End iterator built from offset 16; see mqz for the inclusive bound that admits it.
        mqp(iterator, (NetRequest**)(*(int*)((byte*)self + 16)), (std._Container_base_aux*)self);
        return result;
    }

    internal unsafe static uint mpn(std.agd* self)
    {
        // The used count uses the last address at offset 16, unlike mpk, which uses the storage
        // end at 20.
        uint result = (uint)((*(int*)((byte*)self + 16) - *(int*)((byte*)self + 12)) >> 2);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool mpp(std.agd* self, uint _Capacity)
    {
        *(int*)((byte*)self + 12) = 0;
        *(int*)((byte*)self + 16) = 0;
        *(int*)((byte*)self + 20) = 0;
        // Same allocation sequence as mlf, for pointer-sized NetRequest slots. The fields are
        // zeroed first, zero returns false, a request above mqf's ceiling goes to mqi, and
        // otherwise first = last = block and end = block + n*4.
        bool result;
        if (_Capacity != 0U)
        {
            if (mqf(self) < _Capacity)
            {
                mqi();
            }
            else
            {
                NetRequest** num = mql((std.age*)((byte*)self + 8), _Capacity);
                *(int*)((byte*)self + 12) = (int)num;
                *(int*)((byte*)self + 16) = (int)num;
                *(int*)((byte*)self + 20) = (int)num + (int)_Capacity * 4;
            }
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }

    internal unsafe static void mpq(std.agd* self)
    {
        // Tears down only when storage exists: mqg visits [first, last), mqk frees the block, and
        // then all three fields are cleared so a second call does nothing.
        if (*(int*)((byte*)self + 12) != 0)
        {
            mqg(self, (NetRequest**)(*(int*)((byte*)self + 12)), (NetRequest**)(*(int*)((byte*)self + 16)));
            mqk((std.age*)((byte*)self + 8), (NetRequest**)(*(int*)((byte*)self + 12)), (uint)((*(int*)((byte*)self + 20) - *(int*)((byte*)self + 12)) >> 2));
        }
        *(int*)((byte*)self + 12) = 0;
        *(int*)((byte*)self + 16) = 0;
        *(int*)((byte*)self + 20) = 0;
    }

    internal unsafe static NetRequest** mpr(std.agd* self, NetRequest** _Ptr, uint _Count, NetRequest** _Val)
    {
        // Fills _Count slots from *_Val via mrl and returns the first address after them. For
        // example, _Ptr at 0x4000 with _Count 3 gives 0x400C.
        mrl(_Ptr, _Count, _Val, (std.age*)((byte*)self + 8));
        return (NetRequest**)((byte*)_Ptr + (ulong)_Count * 4UL);
    }

    internal unsafe static std.age* mpu(std.age* self)
    {
        // Returns self unchanged; there is no state to set up.
        return self;
    }

    [SpecialName]
    internal unsafe static std.age* mpu(std.age* self, std.age* other)
    {
        // Returns the left operand without reading the right one.
        return self;
    }

    internal unsafe static uint mpv(std.we* self)
    {
        uint result;
        // Capacity for 36-byte CommunicationException elements, with 0 when nothing is allocated.
        // For example, first 0x1000 and end 0x1090 span 144 bytes, which is 4 elements.
        if (*(int*)((byte*)self + 12) == 0)
        {
            result = 0U;
        }
        else
        {
            result = (uint)((*(int*)((byte*)self + 20) - *(int*)((byte*)self + 12)) / 36);
        }
        return result;
    }

    internal unsafe static std.agk* mpw(std.we* self, std.agk* iterator)
    {
        std.agk* result = iterator;
        // Begin iterator from offset 12, range-checked by mrb.
        mqs(iterator, (CommunicationException*)(*(int*)((byte*)self + 12)), (std._Container_base_aux*)self);
        return result;
    }

    internal unsafe static std.agk* mpx(std.we* self, std.agk* iterator)
    {
        std.agk* result = iterator;
        // End iterator from offset 16; mrb's inclusive check accepts it.
        mqs(iterator, (CommunicationException*)(*(int*)((byte*)self + 16)), (std._Container_base_aux*)self);
        return result;
    }

    internal unsafe static CommunicationException* mqa(std.we* self, CommunicationException* _Ptr, uint _Count, CommunicationException* _Val)
    {
        // Fills _Count 36-byte elements from *_Val via mrn and returns the address after the last
        // one; a count of 2 advances by 72 bytes.
        mrn(_Ptr, _Count, _Val, (std.xx*)((byte*)self + 8));
        return (CommunicationException*)((byte*)_Ptr + (ulong)_Count * 36UL);
    }

    internal unsafe static void mqc(boost.vb* self, boost.vb* other)
    {
        // Exchanges the pointer slots at offset 0 through jeg and then the counter members at
        // offset 4 through kle, so the two halves move together.
        jeg((std.ap**)self, (std.ap**)other);
        kle((boost.detail.shared_count*)((byte*)self + 4), (boost.detail.shared_count*)((byte*)other + 4));
    }

    internal unsafe static void mqd(boost.vl* self, boost.vl* other)
    {
        // Same two-step exchange as mqc, using mrp for the pointer slots.
        mrp((long**)self, (long**)other);
        kle((boost.detail.shared_count*)((byte*)self + 4), (boost.detail.shared_count*)((byte*)other + 4));
    }

    internal unsafe static std.agi* mqe(std.agd* self, std.agi* iterator)
    {
        std.agi* result = iterator;
        // Begin iterator from the first-element address at offset 12.
        mqp(iterator, (NetRequest**)(*(int*)((byte*)self + 12)), (std._Container_base_aux*)self);
        return result;
    }

    internal unsafe static uint mqf(std.agd* self)
    {
        // Returns the ceiling from mqx via the allocator at offset 8.
        return mqx((std.age*)((byte*)self + 8));
    }

    internal unsafe static void mqg(std.agd* self, NetRequest** _First, NetRequest** _Last)
    {
        // mrq's body is empty, so teardown of the NetRequest slots does nothing per element before
        // the block is freed.
        mrq(_First, _Last, (std.age*)((byte*)self + 8));
    }

    internal unsafe static void mqk(std.age* self, NetRequest** _Ptr, uint count)
    {
        // The count is ignored; a single delete releases the block.
        delete(_Ptr);
    }

    internal unsafe static NetRequest** mql(std.age* self, uint _Count)
    {
        // Forwards the count to mrv with a trailing zero.
        return mrv(_Count, 0);
    }

    internal unsafe static std.agi* mqp(std.agi* self, NetRequest** _Ptr, std._Container_base_aux* _Pvector)
    {
        // All of the checking and attaching happens in mqz.
        mqz((std.afy*)self, _Ptr, _Pvector);
        return self;
    }

    internal unsafe static int mqr(std.afy* self, std.afy* _Right)
    {
        // Both iterators must pass iyk on the left operand and the iyj pairing check before the
        // distance is taken.
        if (!iyk((std._Iterator_base_aux*)self) || !iyj((std._Iterator_base_aux*)self, (std._Iterator_base_aux*)_Right))
        {
            _invalid_parameter_noinfo();
        }
        // The distance is measured in 4-byte elements: (0x3010 - 0x3004) >> 2 = 3. A negative
        // result means _Right lies after self.
        return (*(int*)((byte*)self + 4) - *(int*)((byte*)_Right + 4)) >> 2;
    }

    internal unsafe static std.agk* mqs(std.agk* self, CommunicationException* _Ptr, std._Container_base_aux* _Pvector)
    {
        // All of the checking and attaching happens in mrb.
        mrb((std.afz*)self, _Ptr, _Pvector);
        return self;
    }

    internal unsafe static int mqu(std.afz* self, std.afz* _Right)
    {
        // Same validity and pairing checks as mqr, applied to 36-byte elements.
        if (!iyk((std._Iterator_base_aux*)self) || !iyj((std._Iterator_base_aux*)self, (std._Iterator_base_aux*)_Right))
        {
            _invalid_parameter_noinfo();
        }
        // The distance uses a 36-byte stride: (0x1048 - 0x1000) / 36 = 2.
        return (*(int*)((byte*)self + 4) - *(int*)((byte*)_Right + 4)) / 36;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool mqv(std.afz* self, std.afz* _Right)
    {
        // Inequality is the negation of mrc, so it goes through the same validity checks.
        return !mrc(self, _Right);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool mqw(std.ms* self, std.ms* _Right)
    {
        // Inequality is the negation of mrd.
        return !mrd(self, _Right);
    }

    internal unsafe static uint mqx(std.age* self)
    {
        // Same fixed ceiling of 2^30 - 1 as mlt; the fallback of 1 is never reached.
        uint num = 1073741823U;
        uint result;
        if (0U < num)
        {
            result = num;
        }
        else
        {
            result = 1U;
        }
        return result;
    }

    internal unsafe static std.agi* mqy(std.agi* self, int _Off)
    {
        std.agi* result = self;
        // Moves the iterator in place through mri and returns the same iterator.
        mri((std.afy*)self, _Off);
        return result;
    }

    internal unsafe static std.afy* mqz(std.afy* self, NetRequest** _Ptr, std._Container_base_aux* _Pvector)
    {
        // Resets the base part via mre and iyg before the container link is set.
        mre((std.agl*)self);
        // The container must be non-null and _Ptr must lie within [first, last] inclusive, read at
        // offsets 12 and 16 of the container.
        if (_Pvector == null || (ulong)((uint)(*(int*)((byte*)_Pvector + 12))) > (ulong)_Ptr || (ulong)_Ptr > (ulong)((uint)(*(int*)((byte*)_Pvector + 16))))
        {
            _invalid_parameter_noinfo();
        }
        // Registers the iterator with the container, then stores the position.
        iyh((std._Iterator_base_aux*)self, _Pvector);
        *(int*)((byte*)self + 4) = (int)_Ptr;
        return self;
    }

    internal unsafe static std.agk* mra(std.agk* self, int _Off)
    {
        std.agk* result = self;
        // Moves the iterator in place through mrj.
        mrj((std.afz*)self, _Off);
        return result;
    }

    internal unsafe static std.afz* mrb(std.afz* self, CommunicationException* _Ptr, std._Container_base_aux* _Pvector)
    {
        // Same construction as mqz, for 36-byte elements: reset, inclusive range check, register,
        // then store the position.
        mrf((std.agm*)self);
        if (_Pvector == null || (ulong)((uint)(*(int*)((byte*)_Pvector + 12))) > (ulong)_Ptr || (ulong)_Ptr > (ulong)((uint)(*(int*)((byte*)_Pvector + 16))))
        {
            _invalid_parameter_noinfo();
        }
        iyh((std._Iterator_base_aux*)self, _Pvector);
        *(int*)((byte*)self + 4) = (int)_Ptr;
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool mrc(std.afz* self, std.afz* _Right)
    {
        // Both iterators must pass the validity and pairing checks before their positions are
        // compared.
        if (!iyk((std._Iterator_base_aux*)self) || !iyj((std._Iterator_base_aux*)self, (std._Iterator_base_aux*)_Right))
        {
            _invalid_parameter_noinfo();
        }
        // Two iterators are equal when their stored addresses at offset 4 match.
        return *(int*)((byte*)self + 4) == *(int*)((byte*)_Right + 4);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool mrd(std.ms* self, std.ms* _Right)
    {
        // Same equality test as mrc, with identical checks.
        if (!iyk((std._Iterator_base_aux*)self) || !iyj((std._Iterator_base_aux*)self, (std._Iterator_base_aux*)_Right))
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((byte*)self + 4) == *(int*)((byte*)_Right + 4);
    }

    internal unsafe static std.agl* mre(std.agl* self)
    {
        mrg((std.agn*)self);
        return self;
    }

    internal unsafe static std.agm* mrf(std.agm* self)
    {
        mrh((std.ago*)self);
        return self;
    }

    internal unsafe static std.agn* mrg(std.agn* self)
    {
        // The base part is set up by iyg; the wrapper layers add nothing.
        iyg((std._Iterator_base_aux*)self);
        return self;
    }

    internal unsafe static std.ago* mrh(std.ago* self)
    {
        iyg((std._Iterator_base_aux*)self);
        return self;
    }

    internal unsafe static std.afy* mri(std.afy* self, int _Off)
    {
        // The iterator must be valid (iyk) before it can move.
        if (!iyk((std._Iterator_base_aux*)self))
        {
            _invalid_parameter_noinfo();
        }
        // The target address is pos + off*4, and it must stay within [first, last] of the
        // container returned by iyi. For example, pos 0x1004 with off -1 gives 0x1000, which is
        // allowed, while off -2 would fall below first and is reported.
        if ((ulong)((uint)(*(int*)((byte*)self + 4) + _Off * 4)) > (ulong)((uint)(*(int*)((byte*)iyi((std._Iterator_base_aux*)self) + 16))) || (ulong)((uint)(*(int*)((byte*)self + 4) + _Off * 4)) < (ulong)((uint)(*(int*)((byte*)iyi((std._Iterator_base_aux*)self) + 12))))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)((byte*)self + 4) = *(int*)((byte*)self + 4) + _Off * 4;
        return self;
    }

    internal unsafe static std.afz* mrj(std.afz* self, int _Off)
    {
        // Same checks as mri, with a 36-byte stride.
        if (!iyk((std._Iterator_base_aux*)self))
        {
            _invalid_parameter_noinfo();
        }
        // The target is pos + off*36. From 0x1000 with off 2 it reaches 0x1048, which must not
        // exceed last.
        if ((ulong)((uint)(*(int*)((byte*)self + 4) + _Off * 36)) > (ulong)((uint)(*(int*)((byte*)iyi((std._Iterator_base_aux*)self) + 16))) || (ulong)((uint)(*(int*)((byte*)self + 4) + _Off * 36)) < (ulong)((uint)(*(int*)((byte*)iyi((std._Iterator_base_aux*)self) + 12))))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)((byte*)self + 4) = *(int*)((byte*)self + 4) + _Off * 36;
        return self;
    }

    internal unsafe static void mrp(long** _Left, long** _Right)
    {
        // Identical addresses are skipped. Otherwise the two 32-bit pointer values are exchanged
        // through a temporary.
        if (_Left != _Right)
        {
            long* num = (long*)(*(int*)_Left);
            *(int*)_Left = *(int*)_Right;
            *(int*)_Right = (int)num;
        }
    }

    internal unsafe static NetRequest** mrr(std.agd* self, NetRequest** _First, NetRequest** _Last, NetRequest** _Ptr)
    {
        // Copies [_First, _Last) of NetRequest slots into raw storage at _Ptr through mso.
        return mso(_First, _Last, _Ptr, (std.age*)((byte*)self + 8));
    }

    internal unsafe static std.ed* mru(std.ed* self, std.age* allocator)
    {
        // Returns self; the allocator is ignored.
        return self;
    }

    internal unsafe static CommunicationException* mrw(std.we* self, CommunicationException* _First, CommunicationException* _Last, CommunicationException* _Ptr)
    {
        // Copies 36-byte elements from [_First, _Last) into raw storage at _Ptr through msu.
        return msu(_First, _Last, _Ptr, (std.xx*)((byte*)self + 8));
    }

    internal unsafe static void mrz(boost.afx* self, sbyte* x)
    {
        // Ignores self and passes the pointer on to msy.
        msy(x);
    }

    internal unsafe static void msb(boost.detail.agp* self)
    {
        // Takes the pointer held at offset 12 and hands it to the helper member at offset 16.
        mrz((boost.afx*)((byte*)self + 16), (sbyte*)(*(int*)((byte*)self + 12)));
    }

    internal unsafe static void mse(boost.detail.agp* self)
    {
        // Hands the whole object to jjn as its counted base.
        jjn((boost.detail.sp_counted_base*)self);
    }

    internal unsafe static std._Scalar_ptr_iterator_tag msh(NetRequest*** first, NetRequest*** last)
    {
        // Returns a default tag; the arguments are not read.
        std._Scalar_ptr_iterator_tag result = default(std._Scalar_ptr_iterator_tag);
        return result;
    }

    internal unsafe static void msi(NetRequest** _First, uint _Count, NetRequest** _Val, std.age* allocator, std._Scalar_ptr_iterator_tag iteratorTag, std._Range_checked_iterator_tag checkedTag)
    {
        // Drops the allocator and tags, and fills _Count slots from *_Val through mtm.
        mtm(_First, _Count, _Val);
    }

    internal unsafe static CommunicationException* msj(CommunicationException** _It)
    {
        std._Unchanged_checked_iterator_base_type_tag tag = new std._Unchanged_checked_iterator_base_type_tag();
        // Dispatches to the two-argument overload, which reads the pointer stored in *_It.
        return msj(_It, tag);
    }

    internal unsafe static std.random_access_iterator_tag* msk(std.random_access_iterator_tag* tag, CommunicationException** first, CommunicationException** last)
    {
        // Returns the tag pointer it was given; the range is not read.
        return tag;
    }

    internal unsafe static long* msn(long* _First, long* _Last, long* _Dest, std.random_access_iterator_tag iteratorCategory, std._Scalar_ptr_iterator_tag iteratorTag, std._Range_checked_iterator_tag checkedTag)
    {
        // Copies 8-byte values forward. The count is the byte span >> 3, so 24 bytes gives 3
        // values, and the returned address is _Dest + 3*8.
        int num = (int)(((byte*)_Last - (byte*)_First) >> 3);
        long* result = (long*)((byte*)_Dest + (long)num * 8L);
        // An empty or reversed range copies nothing but still returns _Dest + num*8.
        if (num > 0)
        {
            // memmove_s is used, which handles overlapping ranges correctly. The buffer size and
            // the copy size are both num*8.
            memmove_s(_Dest, (uint)((ulong)((long)num) * 8UL), _First, (uint)((ulong)((long)num) * 8UL));
        }
        return result;
    }

    internal unsafe static void mrq(NetRequest** _First, NetRequest** _Last, std.age* _Al, std._Scalar_ptr_iterator_tag tag)
    {
    }

    internal unsafe static NetRequest** msp(NetRequest*** _It)
    {
        std._Unchanged_checked_iterator_base_type_tag tag = new std._Unchanged_checked_iterator_base_type_tag();
        // Dispatches to the two-argument overload, which reads the stored pointer.
        return msp(_It, tag);
    }

    internal unsafe static void msq(NetRequest** _First, NetRequest** _Last, NetRequest** _Val)
    {
        // Writes the same 4-byte value into every slot of [_First, _Last); *_Val is reread on each
        // step.
        while (_First != _Last)
        {
            *(int*)_First = *(int*)_Val;
            _First = (NetRequest**)((byte*)_First + 4);
        }
    }

    internal unsafe static std.random_access_iterator_tag* msr(std.random_access_iterator_tag* tag, NetRequest*** first, NetRequest*** last)
    {
        // Returns the tag pointer unchanged.
        return tag;
    }

    internal unsafe static std._Undefined_move_tag mss(NetRequest*** iterator)
    {
        // Default tag for overload selection; the iterator is not read.
        std._Undefined_move_tag result = default(std._Undefined_move_tag);
        return result;
    }

    internal unsafe static void msv(CommunicationException* _First, CommunicationException* _Last, CommunicationException* _Val)
    {
        // Passes each 36-byte slot in [_First, _Last) to krg along with _Val.
        while (_First != _Last)
        {
            krg(_First, _Val);
            _First = (CommunicationException*)((byte*)_First + 36);
        }
    }

    internal unsafe static std._Undefined_move_tag msw(CommunicationException** iterator)
    {
        // Default tag; the argument is not read.
        std._Undefined_move_tag result = default(std._Undefined_move_tag);
        return result;
    }

    internal unsafe static void msy(sbyte* x)
    {
        // Forwards to rfv.
        rfv(x);
    }

    internal unsafe static void msz(std.xx* self, CommunicationException* _Ptr, CommunicationException* _Val)
    {
        // Passes the slot and the value to mts; the allocator is ignored.
        mts(_Ptr, _Val);
    }

    internal unsafe static void mtb(boost.detail.agq* self)
    {
        // Takes the NetRequest pointer held at offset 12 and passes it to mtk.
        mtk((NetRequest*)(*(int*)((byte*)self + 12)));
    }

    internal unsafe static void* mtc(boost.detail.agq* self, type_info* type)
    {
        // Returns null for every type query.
        return null;
    }

    internal unsafe static void mte(boost.detail.agr* self)
    {
        // Takes the pointer held at offset 12 and releases it with delete through mtl.
        mtl((sbyte*)(*(int*)((byte*)self + 12)));
    }

    internal unsafe static void* mtf(boost.detail.agr* self, type_info* type)
    {
        // Returns null for any type.
        return null;
    }

    internal unsafe static void mti(boost.detail.agq* self)
    {
        jjn((boost.detail.sp_counted_base*)self);
    }

    internal unsafe static void mtj(boost.detail.agr* self)
    {
        jjn((boost.detail.sp_counted_base*)self);
    }

    internal unsafe static void mtk(NetRequest* x)
    {
        NetRequest* ptr = x;
        // A null pointer is skipped; otherwise mho is called with 1.
        if (ptr != null)
        {
            mho(ptr, 1U);
        }
    }

    internal unsafe static void mtl(sbyte* x)
    {
        delete(x);
    }

    internal unsafe static CommunicationException* msj(CommunicationException** _It, std._Unchanged_checked_iterator_base_type_tag tag)
    {
        // Reads the 32-bit address stored in the slot that _It points to.
        return (CommunicationException*)(*(int*)_It);
    }

    internal unsafe static CommunicationException* mtn(CommunicationException* _First, CommunicationException* _Last, CommunicationException* _Dest, std.forward_iterator_tag iteratorCategory, std._Nonscalar_ptr_iterator_tag iteratorTag, std._Range_checked_iterator_tag checkedTag)
    {
        // Works from front to back, passing each destination and source pair to krg. It returns
        // the address just past the last destination slot, so 2 elements from 0x5000 end at
        // 0x5048.
        while (_First != _Last)
        {
            krg(_Dest, _First);
            _Dest = (CommunicationException*)((byte*)_Dest + 36);
            _First = (CommunicationException*)((byte*)_First + 36);
        }
        return _Dest;
    }

    internal unsafe static NetRequest** mto(NetRequest** _First, NetRequest** _Last, NetRequest** _Dest, std.age* _Al, std._Undefined_move_tag moveTag, std._Range_checked_iterator_tag checkedTag)
    {
        // Forwards to mtv; the move and checked tags only select this overload.
        return mtv(_First, _Last, _Dest, _Al);
    }

    internal unsafe static NetRequest** msp(NetRequest*** _It, std._Unchanged_checked_iterator_base_type_tag tag)
    {
        // Reads the address stored at *_It.
        return (NetRequest**)(*(int*)_It);
    }

    internal unsafe static NetRequest** mtp(NetRequest** _First, NetRequest** _Last, NetRequest** _Dest, std.random_access_iterator_tag iteratorCategory, std._Scalar_ptr_iterator_tag iteratorTag, std._Range_checked_iterator_tag checkedTag)
    {
        // Copies backward by block. _Dest marks the end of the target, so the block starts at
        // _Dest - num*4. For example, 3 slots with _Dest at 0x100 start at 0xF4, which is also the
        // return value.
        int num = (int)(((byte*)_Last - (byte*)_First) >> 2);
        NetRequest** result = (NetRequest**)((byte*)_Dest - (long)num * 4L);
        if (num > 0)
        {
            // memmove_s keeps the copy correct when the source and target overlap, which is the
            // usual case when shifting elements toward the end.
            memmove_s(result, (uint)((ulong)((long)num) * 4UL), _First, (uint)((ulong)((long)num) * 4UL));
        }
        return result;
    }

    internal unsafe static CommunicationException* mtq(CommunicationException* _First, CommunicationException* _Last, CommunicationException* _Dest, std.xx* _Al, std._Undefined_move_tag moveTag, std._Range_checked_iterator_tag checkedTag)
    {
        // Forwards to mtw.
        return mtw(_First, _Last, _Dest, _Al);
    }

    internal unsafe static std.random_access_iterator_tag* mtt(std.random_access_iterator_tag* tag, NetRequest*** iterator)
    {
        // Returns the tag pointer unchanged.
        return tag;
    }

    internal unsafe static CommunicationException* mtx(CommunicationException* _First, CommunicationException* _Last, CommunicationException* _Dest, std.forward_iterator_tag iteratorCategory, std._Nonscalar_ptr_iterator_tag iteratorTag, std._Range_checked_iterator_tag checkedTag)
    {
        // Works from back to front: both ends are stepped back 36 bytes before each krg call, so
        // overlapping shifts toward higher addresses do not overwrite unread source elements. It
        // returns the new start of the target range.
        while (_First != _Last)
        {
            _Last = (CommunicationException*)((byte*)_Last - 36);
            _Dest = (CommunicationException*)((byte*)_Dest - 36);
            krg(_Dest, _Last);
        }
        return _Dest;
    }

    internal unsafe static void mtu(NetRequest** _First, uint _Count, NetRequest** _Val, std._Range_checked_iterator_tag checkedTag)
    {
        // Writes *_Val into _Count consecutive 4-byte slots; a count of 0 writes nothing.
        while (_Count > 0)
        {
            *(int*)_First = *(int*)_Val;
            _Count -= 1U;
            _First = (NetRequest**)((byte*)_First + 4);
        }
    }

    internal unsafe static NetRequest** mty(NetRequest** _First, NetRequest** _Last, NetRequest** _Dest, std.age* allocator, std._Scalar_ptr_iterator_tag iteratorTag, std._Range_checked_iterator_tag checkedTag)
    {
        // Forward block copy of 4-byte slots. It returns _Dest + num*4, so 4 slots from 0x6000
        // return 0x6010.
        uint num = (uint)(((byte*)_Last - (byte*)_First) >> 2);
        NetRequest** result = (NetRequest**)((byte*)_Dest + (ulong)num * 4UL);
        if (num > 0U)
        {
            memmove_s(_Dest, num * 4U, _First, num * 4U);
        }
        return result;
    }

    internal unsafe static int mua(tm* _Tm, long* _Time)
    {
        // Thin wrapper over _gmtime64_s, which fills _Tm with the UTC breakdown of *_Time and
        // returns 0 on success or an error code otherwise.
        int result = _gmtime64_s(_Tm, _Time);
        return result;
    }

    internal unsafe static uint muc(Project* self)
    {
        // Passes the member at byte offset 332 of Project to izp.
        uint result = izp((std.ds*)((byte*)self + 332));
        return result;
    }

    internal unsafe static int mue(Project* self)
    {
        // Reads the int at offset 8 of Project.
        return *(int*)((byte*)self + 8);
    }

    internal unsafe static uint mum(std.ahf* self)
    {
        // Used count for 36-byte elements, as (last - first) / 36. Unlike mpv, there is no
        // zero-address guard, but an unallocated object still yields 0 because both fields are 0.
        uint result = (uint)((*(int*)((byte*)self + 16) - *(int*)((byte*)self + 12)) / 36);
        return result;
    }
}
