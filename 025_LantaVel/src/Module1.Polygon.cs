/*
 * Low-level helpers that work on raw memory at fixed byte offsets: position comparisons, capacity
 * growth and overflow-checked allocation, copy, fill and rotate loops over 4-byte and 28-byte
 * element buffers, an integer power for floats, and message handlers for a file dialog, a
 * report-control edit and a selection rectangle. Many wrappers build an empty iterator-tag value
 * and pass it on, so the tag only picks which overload runs. State lives in the objects passed in,
 * at fixed offsets. One handler reads what another stored: bkgd writes the window pointer at
 * offset 4 that bkgg later compares against.
 */
using std;
using System.Runtime.InteropServices;

unsafe internal partial class Module1
{
        [return: MarshalAs(UnmanagedType.U1)]
    internal static bool bjxq(bmy * b, bmy * _Right)
    {
        bool c;
        // bjyd gets both objects before the comparison. The result is true only when the 32-bit
        // values at offset 8 of the two objects are equal.
        bjyd(b, _Right);
        if (*(int *)((uint) b + 8) == *(int *)((uint) _Right + 8))
        {
            c = true;
        }
        else
        {
            c = false;
        }
        return c;
    }
    
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool bjxr(bmy * b, bmy * _Right)
    {
        bool c;
        // Inequality is the negation of bjxq, so it also goes through bjyd.
        if (!bjxq(b, _Right))
        {
            c = true;
        }
        else
        {
            c = false;
        }
        return c;
    }
    
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool bjxs(bmy * b, bmy * _Right)
    {
        bool c;
        bjyd(b, _Right);
        // The offset-8 values are compared as unsigned 32-bit numbers, so the ordering follows the
        // raw addresses even when the top bit is set.
        if ((uint) *(int *)((uint) b + 8) < (uint) *(int *)((uint) _Right + 8))
        {
            c = true;
        }
        else
        {
            c = false;
        }
        return c;
    }
    
    internal static uint bjxt(bmt * b)
    {
        // Counts 4-byte elements between the pointer at offset 8 and the one at offset 12. For
        // example, 0x1000 and 0x1010 give 16 bytes >> 2 = 4.
        return (uint) (*(int *)((uint) b + 12) - *(int *)((uint) b + 8) >> 2);
    }
    
    internal static uint bjxu(bmt * b, uint _Count)
    {
        uint cap = bjwy(b);
        ulong num;
        // Grows by half of the current value unless bjxa's value minus that half is already below
        // it, which would overflow the limit. In that case num becomes 0, and the check below
        // makes _Count the result. Example: a current value of 10 with bjxa far larger gives 15.
        if (bjxa(b) - cap / 2U < cap)
        {
            num = 0UL;
        }
        else
        {
            num = (ulong) (cap + cap / 2U);
        }
        cap = (uint) num;
        // The result is never below the requested count. With 15 proposed and _Count 20, the
        // result is 20.
        if (cap < _Count)
        {
            cap = _Count;
        }
        return cap;
    }
    
    internal static bnc * bjxw(bnc * b)
    {
        bjye((bni *) b);
        return b;
    }
    
    internal static uint * bjxx(bnc * b, uint _Count)
    {
        return bjyf((bni *) b, _Count);
    }
    
    internal static uint bjxy(bnc * b)
    {
        return bjyg((bni *) b);
    }
    
    internal static void bjxz(bni * b, uint * _Ptr, uint count)
    {
        // The element count is ignored; the whole block goes to delete in one call.
        delete((void *) _Ptr);
    }
    
    internal static uint bjya(bmd * b)
    {
        // This is the largest count whose size in 28-byte elements still fits in 32 bits
        // (153391689 * 28 = 4294967292). It is the same limit that bjzi checks.
        return 153391689U;
    }
    
    internal static uint bjyb(bmj * b)
    {
        // This is the largest count of 4-byte elements whose byte size fits in 32 bits (1073741823
        // * 4 = 4294967292). It matches the check in bjzp and bjzq.
        return 1073741823U;
    }
    
    internal static bmz * bjvt(bmz * b)
    {
        athx((_Iterator_base12 *) b);
        return b;
    }
    
    internal static bni * bjye(bni * b)
    {
        return b;
    }
    
    internal static uint * bjyf(bni * b, uint _Count)
    {
        // The allocator object is not used. The block comes from bjzq, so a zero count gives null
        // and an oversized count goes to bkkk.
        return bjzq(_Count, (uint *) null);
    }
    
    internal static uint bjyg(bni * _Al)
    {
        return bjyh(_Al);
    }
    
    internal static uint bjyh(bni * b)
    {
        return 1073741823U;
    }
    
    internal static float bjyi(float _X, int _Y)
    {
        // Works on the absolute value of the exponent. A negative exponent is turned into a
        // reciprocal at the end.
        uint posY;
        if (_Y >= 0)
        {
            posY = (uint) _Y;
        }
        else
        {
            posY = (uint) -_Y;
        }
        float fX = 1.0F;
        while (true)
        {
            // This is exponentiation by squaring. For each set bit of posY, the current square is
            // multiplied in. For 2^5 (binary 101): fX = 2, then _X = 4, then _X = 16, and fX = 2 *
            // 16 = 32.
            if ((posY & 1U) != 0U)
            {
                fX = (float) (fX * _X);
            }
            posY = posY >> 1;
            if (posY == 0U)
            {
                break;
            }
            // The loop ends before squaring when no bits remain, so it never does one extra
            // multiplication that could overflow. An exponent of 0 exits at once with 1.0.
            _X = (float) (_X * _X);
        }
        double f;
        // The reciprocal is taken in double. For _Y = -2 and _X = 2: fX = 4, and 1.0 / 4 gives
        // 0.25.
        if (_Y < 0)
        {
            f = 1.0 / fX;
        }
        else
        {
            f = (double) fX;
        }
        return (float) f;
    }
    
    internal static CmxPolygon.PointPositionInfo * bjyk(CmxPolygon.PointPositionInfo * _Val)
    {
        return _Val;
    }
    
    internal static void bjyl(bmg * b, CmxPolygon.PointPositionInfo * _Ptr, CmxPolygon.PointPositionInfo * _V0)
    {
        bjzx((bmd *) b, _Ptr, bjzw(_V0));
    }
    
    internal static void bjym(bmg * b, CmxPolygon.PointPositionInfo * _Ptr, CmxPolygon.PointPositionInfo * _V0)
    {
        bjzz((bmd *) b, _Ptr, bjzy(_V0));
    }
    
    internal static CmxPolygon.PointPositionInfo * bjyn(CmxPolygon.PointPositionInfo * _First, CmxPolygon.PointPositionInfo * _Last, CmxPolygon.PointPositionInfo * _Dest)
    {
        // The tag is a default value that only selects the four-argument overload. Neither pointer
        // is read by bkaa.
        _Nonscalar_ptr_iterator_tag fromDispatchTag = bkaa(_First, _Dest);
        return bjyn(_First, _Last, _Dest, fromDispatchTag);
    }
    
    internal static HRGN__ ** bjyo(HRGN__ ** _Val)
    {
        return _Val;
    }
    
    internal static HRGN__ ** bjyp(HRGN__ ** _Arg)
    {
        return _Arg;
    }
    
    internal static void bjyq(bmm * b, HRGN__ ** _Ptr, HRGN__ ** _V0)
    {
        bkab((bmj *) b, _Ptr, bjyp(_V0));
    }
    
    internal static HRGN__ ** bjyr(HRGN__ ** _Arg)
    {
        return _Arg;
    }
    
    internal static void bjyv(CmxPolygon.PointPositionInfo * _First, CmxPolygon.PointPositionInfo * _Last, bmg * _Al)
    {
        // Both ends of the range go to bkaa only to obtain the non-scalar tag that routes to the
        // element-by-element loop overload.
        _Nonscalar_ptr_iterator_tag fromDispatchTag = bkaa(_First, _Last);
        bjyv(_First, _Last, _Al, fromDispatchTag);
    }
    
    internal static CmxPolygon.PointPositionInfo * bjyx(CmxPolygon.PointPositionInfo * _Val)
    {
        return _Val;
    }
    
    internal static CmxPolygon.PointPositionInfo * bjyz(CmxPolygon.PointPositionInfo * _First, CmxPolygon.PointPositionInfo * _Last, CmxPolygon.PointPositionInfo * _Dest)
    {
        _Nonscalar_ptr_iterator_tag fromDispatchTag = bkaa(_First, _Dest);
        return bjyz(_First, _Last, _Dest, fromDispatchTag);
    }
    
    internal static void bjza(HRGN__ ** _First, HRGN__ ** _Last, bmm * _Al)
    {
        // The scalar tag routes HRGN pointer ranges to the overload with an empty body, so no
        // per-element work is done here.
        _Scalar_ptr_iterator_tag fromDispatchTag = bkao(_First, _Last);
        bjza(_First, _Last, _Al, fromDispatchTag);
    }
    
    internal static lv * bjzc(lv * b, bmb * other)
    {
        return b;
    }
    
    internal static uint * bjzd(uint * _Val)
    {
        return _Val;
    }
    
    internal static void bjze(CmxPolygon.PointPositionInfo * _First, uint _Count, CmxPolygon.PointPositionInfo * _Pval, bmg * _Al)
    {
        // Passing _First twice only yields the tag. bkaq adds a null type hint, and bkar fills
        // _Count elements from *_Pval.
        _Nonscalar_ptr_iterator_tag fromDispatchTag = bkaa(_First, _First);
        bkar(_First, _Count, _Pval, _Al, bkaq(_First), fromDispatchTag);
    }
    
    internal static bmb * bjzg(bmb * b, bni * allocator)
    {
        return b;
    }
    
    internal static uint * bjzh(uint * _First, uint * _Last, uint * _Dest)
    {
        // The scalar tag sends the copy to the memmove overload below.
        _Scalar_ptr_iterator_tag fromDispatchTag = bkat(_First, _Dest);
        return bjzh(_First, _Last, _Dest, fromDispatchTag);
    }
    
    internal static CmxPolygon.PointPositionInfo * bjzi(uint _Count, CmxPolygon.PointPositionInfo * typeHint)
    {
        // A zero count returns null without allocating and without calling bkkk.
        void * dest = null;
        if (_Count != 0U)
        {
            // Counts above the limit skip the allocation, so dest stays null and bkkk is called
            // instead of computing a product that wraps around.
            if (153391689U >= _Count)
            {
                dest = @new((uint) (_Count * 28U));
            }
            if (dest == null)
            {
                bkkk();
            }
        }
        return (CmxPolygon.PointPositionInfo *) dest;
    }
    
    internal static void bjzj(uint * _First, uint * _Last, bnc * _Al)
    {
        _Scalar_ptr_iterator_tag fromDispatchTag = bkat(_First, _Last);
        bjzj(_First, _Last, _Al, fromDispatchTag);
    }
    
    internal static uint * bjzl(uint * _Val)
    {
        return _Val;
    }
    
    internal static uint * bjzn(uint * _First, uint * _Last, uint * _Dest)
    {
        _Scalar_ptr_iterator_tag fromDispatchTag = bkat(_First, _Dest);
        return bjzn(_First, _Last, _Dest, fromDispatchTag);
    }
    
    internal static void bjzo(uint * _First, uint _Count, uint * _Pval, bnc * _Al)
    {
        _Scalar_ptr_iterator_tag fromDispatchTag = bkat(_First, _First);
        // The element-fill path for uint ends in bkcd, which writes *_Pval into _Count slots
        // starting at _First.
        bkaz(_First, _Count, _Pval, _Al, bkay(_First), fromDispatchTag);
    }
    
    internal static HRGN__ ** bjzp(uint _Count, HRGN__ ** typeHint)
    {
        void * dest = null;
        if (_Count != 0U)
        {
            // Same pattern as bjzi for 4-byte elements: zero gives null, and a count above
            // 1073741823 or a failed allocation reaches bkkk.
            if (1073741823U >= _Count)
            {
                dest = @new((uint) (_Count * 4U));
            }
            if (dest == null)
            {
                bkkk();
            }
        }
        return (HRGN__ **) dest;
    }
    
    internal static uint * bjzq(uint _Count, uint * typeHint)
    {
        void * dest = null;
        if (_Count != 0U)
        {
            if (1073741823U >= _Count)
            {
                dest = @new((uint) (_Count * 4U));
            }
            if (dest == null)
            {
                bkkk();
            }
        }
        return (uint *) dest;
    }
    
        [System.Runtime.CompilerServices.SpecialName]
    internal static blu * bjty(blu * b, blu * other)
    {
        // Assignment copies through the blw-level bjqd and returns the left operand, so
        // assignments can be chained.
        bjqd((blw *) b, (blw *) other);
        return b;
    }
    
    internal static blu * bjzu(blu * b, int _Off)
    {
        // Moving backward by _Off is done as a forward move by -_Off through bjsc.
        return bjsc(b, -_Off);
    }
    
    internal static CmxPolygon.PointPositionInfo * bjzw(CmxPolygon.PointPositionInfo * _Arg)
    {
        return _Arg;
    }
    
    internal static void bjzx(bmd * _Al, CmxPolygon.PointPositionInfo * _Ptr, CmxPolygon.PointPositionInfo * _V0)
    {
        bkbj(_Al, _Ptr, bjzw(_V0));
    }
    
    internal static CmxPolygon.PointPositionInfo * bjzy(CmxPolygon.PointPositionInfo * _Arg)
    {
        return _Arg;
    }
    
    internal static void bjzz(bmd * _Al, CmxPolygon.PointPositionInfo * _Ptr, CmxPolygon.PointPositionInfo * _V0)
    {
        bkba(_Al, _Ptr, bjzy(_V0));
    }
    
    internal static _Nonscalar_ptr_iterator_tag bkaa(CmxPolygon.PointPositionInfo * first, CmxPolygon.PointPositionInfo * second)
    {
        // Tag values carry no data; a default instance is enough for overload selection.
        _Nonscalar_ptr_iterator_tag fromDispatchTag = default(_Nonscalar_ptr_iterator_tag);
        return fromDispatchTag;
    }
    
    internal static void bkab(bmj * _Al, HRGN__ ** _Ptr, HRGN__ ** _V0)
    {
        bkbl(_Al, _Ptr, bjyp(_V0));
    }
    
    internal static void bkaf(blt * iterator, char * message, uint line)
    {
    }
    
    internal static void bjyv(CmxPolygon.PointPositionInfo * _First, CmxPolygon.PointPositionInfo * _Last, bmg * _Al, _Nonscalar_ptr_iterator_tag tag)
    {
        // Steps through the range 28 bytes at a time, the same element size bjzi allocates. Each
        // element goes to bkbu, which ends in the empty bkdb.
        while (_First != _Last)
        {
            bkbu(_Al, _First);
            _First = (CmxPolygon.PointPositionInfo *) ((uint) _First + 28);
        }
    }
    
    internal static CmxPolygon.PointPositionInfo * bkak(CmxPolygon.PointPositionInfo * _First, CmxPolygon.PointPositionInfo * _Last, CmxPolygon.PointPositionInfo * _Dest, bmg * _Al)
    {
        _Nonscalar_ptr_iterator_tag fromDispatchTag = bkaa(_First, _Dest);
        // bkaq supplies a null pointer used only as a type hint, and the tag chooses the bkbv
        // overload.
        return bkbv(_First, _Last, _Dest, _Al, bkaq(_First), fromDispatchTag);
    }
    
    internal static CmxPolygon.PointPositionInfo * bkam(CmxPolygon.PointPositionInfo * _Src)
    {
        return _Src;
    }
    
    internal static _Scalar_ptr_iterator_tag bkao(HRGN__ ** first, HRGN__ ** second)
    {
        _Scalar_ptr_iterator_tag fromDispatchTag = default(_Scalar_ptr_iterator_tag);
        return fromDispatchTag;
    }
    
    internal static void bjza(HRGN__ ** _First, HRGN__ ** _Last, bmm * _Al, _Scalar_ptr_iterator_tag tag)
    {
    }
    
    internal static CmxPolygon.PointPositionInfo * bkaq(CmxPolygon.PointPositionInfo * typeHint)
    {
        // Returns null on purpose; callers use the value only for its pointer type.
        return null;
    }
    
    internal static HRGN__ ** bkas(HRGN__ ** _First, HRGN__ ** _Last, HRGN__ ** _Dest, bmm * _Al)
    {
        _Scalar_ptr_iterator_tag fromDispatchTag = bkao(_First, _Dest);
        return bkbz(_First, _Last, _Dest, _Al, bkby(_First), fromDispatchTag);
    }
    
    internal static _Scalar_ptr_iterator_tag bkat(uint * first, uint * second)
    {
        _Scalar_ptr_iterator_tag fromDispatchTag = default(_Scalar_ptr_iterator_tag);
        return fromDispatchTag;
    }
    
    internal static uint * bjzh(uint * _First, uint * _Last, uint * _Dest, _Scalar_ptr_iterator_tag tag)
    {
        // The range length in 4-byte elements. memmove handles overlap, and an empty range copies
        // nothing and returns _Dest unchanged.
        int size = (int) ((uint) _Last - (uint) _First >> 2);
        memmove((void *) _Dest, (void *) _First, (uint) (size * 4));
        // Returns one past the last written element, so calls can be chained to append ranges.
        return (uint *) ((uint) _Dest + size * 4);
    }
    
    internal static void bjzj(uint * _First, uint * _Last, bnc * _Al, _Scalar_ptr_iterator_tag tag)
    {
    }
    
    internal static uint * bkau(uint * _First, uint * _Last, uint * _Dest, bnc * _Al)
    {
        _Scalar_ptr_iterator_tag fromDispatchTag = bkat(_First, _Dest);
        // bkay's null hint and the scalar tag pick the bkca overload for uint ranges.
        return bkca(_First, _Last, _Dest, _Al, bkay(_First), fromDispatchTag);
    }
    
    internal static uint * bkaw(uint * _Src)
    {
        return _Src;
    }
    
    internal static void bkax(uint * _First, uint * _Last, uint * _Val)
    {
        // Writes the same 32-bit value into every slot of [_First, _Last). *_Val is re-read each
        // time, so a _Val inside the range changes later writes.
        while (_First != _Last)
        {
            *(int *) _First = *(int *) _Val;
            _First = (uint *) ((uint) _First + 4);
        }
    }
    
    internal static uint * bjzn(uint * _First, uint * _Last, uint * _Dest, _Scalar_ptr_iterator_tag tag)
    {
        // Backward copy: the block is placed so that it ends exactly at _Dest. This suits moves
        // toward higher addresses within the same buffer.
        int size = (int) ((uint) _Last - (uint) _First >> 2);
        memmove((void *) ((uint) _Dest - size * 4), (void *) _First, (uint) (size * 4));
        // Returns the new start of the copied block. For 3 elements and _Dest at 0x2010, the block
        // occupies 0x2004 up to 0x2010, and 0x2004 is returned.
        return (uint *) ((uint) _Dest - size * 4);
    }
    
    internal static uint * bkay(uint * typeHint)
    {
        return null;
    }
    
    internal static void bkaz(uint * _First, uint _Count, uint * _Pval, bnc * allocator, uint * typeHint, _Scalar_ptr_iterator_tag tag)
    {
        bkcd(_First, _Count, _Pval);
    }
    
    internal static blt * bkbb(blt * b)
    {
        // Construction is handed down to the blv base through bkbd and then bkbf, and the same
        // object is returned.
        bkbd((blv *) b);
        return b;
    }
    
        [return: MarshalAs(UnmanagedType.U1)]
    internal static bool bkbc(blw * b, blw * _Right)
    {
        bool c;
        // Inequality is the negation of bkbe, which compares the offset-8 values after bkbg.
        if (!bkbe(b, _Right))
        {
            c = true;
        }
        else
        {
            c = false;
        }
        return c;
    }
    
    internal static blv * bkbd(blv * b)
    {
        bkbf(b);
        return b;
    }
    
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool bkbe(blw * b, blw * _Right)
    {
        bool c;
        bkbg(b, _Right);
        if (*(int *)((uint) b + 8) == *(int *)((uint) _Right + 8))
        {
            c = true;
        }
        else
        {
            c = false;
        }
        return c;
    }
    
    internal static _Nonscalar_ptr_iterator_tag bkbh(bln * first, CmxPolygon.PointPositionInfo ** second)
    {
        _Nonscalar_ptr_iterator_tag fromDispatchTag = default(_Nonscalar_ptr_iterator_tag);
        return fromDispatchTag;
    }
    
    internal static CmxPolygon.PointPositionInfo * bkbk(CmxPolygon.PointPositionInfo * _Arg)
    {
        return _Arg;
    }
    
    internal static void bkbp(HRGN__ ** _First, HRGN__ ** _Mid, HRGN__ ** _Last, random_access_iterator_tag tag)
    {
        // Random-access rotate: both null hints only fix the pointer types for bkcj.
        bkcj(_First, _Mid, _Last, bkci(_First), bkby(_First));
    }
    
    internal static void bkbu(bmg * b, CmxPolygon.PointPositionInfo * _Ptr)
    {
        bkcm((bmd *) b, _Ptr);
    }
    
    internal static HRGN__ ** bkby(HRGN__ ** typeHint)
    {
        return null;
    }
    
    internal static uint * bkcd(uint * _Dest, uint _Count, uint * _Val)
    {
        // Fills exactly _Count slots and returns the position after the last one, so a zero count
        // returns _Dest untouched.
        while (0U < _Count)
        {
            *(int *) _Dest = *(int *) _Val;
            _Count = _Count - 1U;
            _Dest = (uint *) ((uint) _Dest + 4);
        }
        return _Dest;
    }
    
    internal static HRGN__ ** bkce(blu * b)
    {
        // Reads the 32-bit value at offset 8 and treats it as the current HRGN slot pointer.
        return (HRGN__ **) *(int *)((uint) b + 8);
    }
    
    internal static int * bkci(HRGN__ ** typeHint)
    {
        return null;
    }
    
    internal static void bkcj(HRGN__ ** _First, HRGN__ ** _Mid, HRGN__ ** _Last, int * diffHint, HRGN__ ** typeHint)
    {
        // Both distances are measured in 4-byte elements: the shift (_First to _Mid) and the whole
        // length (_First to _Last).
        int dif_first_mid = (int) ((uint) _Mid - (uint) _First >> 2);
        int dif_first_last = (int) ((uint) _Last - (uint) _First >> 2);
        int div = dif_first_mid;
        int next_div = dif_first_last;
        // Euclid's algorithm. next_div ends as the GCD of the length and the shift, which is the
        // number of independent cycles. For length 6 and shift 2, gcd = 2.
        while (div != 0)
        {
            int mod = next_div % div;
            next_div = div;
            div = mod;
        }
        // When the GCD equals the length, nothing is done. This happens for a shift of 0, where
        // the loop never runs, and for a shift equal to the length.
        if (next_div < (uint) _Last - (uint) _First >> 2)
        {
            // Each cycle is started once, at indices gcd down to 1. Together these cover every
            // residue modulo gcd.
            for (; 0 < next_div; next_div = next_div - 1)
            {
                int i_2 = next_div * 4;
                HRGN__ ** p_1 = (HRGN__ **) ((uint) _First + i_2);
                HRGN__ ** p_2 = p_1;
                HRGN__ ** p_3;
                // The next position in the cycle is the start plus the shift, wrapped to _First
                // when it lands exactly on _Last.
                if (p_1 + dif_first_mid == _Last)
                {
                    p_3 = _First;
                }
                else
                {
                    p_3 = p_1 + dif_first_mid;
                }
                HRGN__ ** p_4 = p_3;
                while (true)
                {
                    // Exchanges the current pair through bkda, then moves to the next position.
                    // For length 6 and shift 2, the cycle from index 2 pairs (2,4) and then (4,0),
                    // so position 0 ends up holding the old element 2.
                    bkda(p_1, p_4);
                    p_1 = p_4;
                    uint mid;
                    // Steps forward by the shift if that stays before _Last. Otherwise it wraps
                    // around by the remaining distance measured from _First.
                    if (dif_first_mid < (uint) _Last - (uint) p_4 >> 2)
                    {
                        mid = (uint) p_4 + (uint) (dif_first_mid * 4);
                    }
                    else
                    {
                        mid = (uint) _First + (uint) ((dif_first_mid - ((uint) _Last - (uint) p_4 >> 2)) * 4);
                    }
                    p_4 = (HRGN__ **) mid;
                    // The cycle is complete when it returns to its starting slot.
                    if (p_4 == p_2)
                    {
                        break;
                    }
                }
            }
        }
    }
    
    internal static void bkcl(blu * _Where, int _Off, random_access_iterator_tag tag)
    {
        // The iterator tag is ignored; the offset is applied through bjsc.
        bjsc(_Where, _Off);
    }
    
    internal static void bkcm(bmd * _Al, CmxPolygon.PointPositionInfo * _Ptr)
    {
        bkdb(_Al, _Ptr);
    }
    
    internal static void bkcn(bmg * b, CmxPolygon.PointPositionInfo * _Ptr, CmxPolygon.PointPositionInfo * _V0)
    {
        bkdd((bmd *) b, _Ptr, bkdc(_V0));
    }
    
    internal static _Nonscalar_ptr_iterator_tag bkco(blt * first, blt * second)
    {
        _Nonscalar_ptr_iterator_tag fromDispatchTag = default(_Nonscalar_ptr_iterator_tag);
        return fromDispatchTag;
    }
    
    internal static blp * bjrz(blp * b, blp * _Right)
    {
        return bjrz(b, bjsa(_Right));
    }
    
    internal static blt * bkcs(blt * b)
    {
        bkcu((blv *) b);
        return b;
    }
    
    internal static int bjzt(blu * b, blw * _Right)
    {
        // Distance between two positions, in 4-byte elements, computed by bkcv.
        return bkcv((blw *) b, _Right);
    }
    
        [return: MarshalAs(UnmanagedType.U1)]
    internal static bool bkct(blw * b, blw * _Right)
    {
        bool c;
        bkbg(b, _Right);
        // Unsigned less-than on the offset-8 values, checked through bkbg first, like bjxs.
        if ((uint) *(int *)((uint) b + 8) < (uint) *(int *)((uint) _Right + 8))
        {
            c = true;
        }
        else
        {
            c = false;
        }
        return c;
    }
    
    internal static blv * bkcu(blv * b)
    {
        bkcw(b);
        return b;
    }
    
    internal static int bkcv(blw * b, blw * _Right)
    {
        bkbg(b, _Right);
        // Pointer difference in bytes, shifted right by 2 to give a count of 4-byte elements. The
        // arithmetic shift keeps negative distances negative.
        return *(int *)((uint) b + 8) - *(int *)((uint) _Right + 8) >> 2;
    }
    
    internal static void bkcz(blu * iterator, char * message, uint line)
    {
    }
    
    internal static void bkda(HRGN__ ** _Left, HRGN__ ** _Right)
    {
        bkdh(_Left, _Right);
    }
    
    internal static void bkdb(bmd * b, CmxPolygon.PointPositionInfo * _Ptr)
    {
    }
    
    internal static CmxPolygon.PointPositionInfo * bkdc(CmxPolygon.PointPositionInfo * _Arg)
    {
        return _Arg;
    }
    
    internal static void bkdd(bmd * _Al, CmxPolygon.PointPositionInfo * _Ptr, CmxPolygon.PointPositionInfo * _V0)
    {
        bkdi(_Al, _Ptr, bkdc(_V0));
    }
    
    internal static void bkdg(bln * iterator, char * message, uint line)
    {
    }
    
    internal static HRGN__ ** bkdj(HRGN__ ** _Arg)
    {
        return _Arg;
    }
    
    internal static int MessageBox(HWND__ * hWnd, sbyte * lpText, sbyte * lpCaption, uint uType)
    {
        // Passes the strings through unchanged as ANSI (sbyte) text to MessageBoxA and returns its
        // result.
        int num = MessageBoxA(hWnd, lpText, lpCaption, uType);
        return num;
    }
    
    internal static unsafe CRuntimeClass * bkdl()
    {
        CRuntimeClass * fromDispatchTag = bbpk();
        return fromDispatchTag;
    }
    
    internal static void bkdr(CmxFileDialogChild * b)
    {
        // Teardown goes through the CmxDialogBox-level atrm.
        atrm((CmxDialogBox *) b);
    }
    
    internal static uint bkdt(CmxFileDialog * b)
    {
        return 1070U;
    }
    
    internal static AFX_MSGMAP * bkdv(CmxFileDialog * b)
    {
        AFX_MSGMAP * fromDispatchTag = bkdw();
        return fromDispatchTag;
    }
    
    internal static void bkdy(CmxFileDialog * b)
    {
        bkrz((CWnd *) b);
    }
    
    internal static void bkdz(CmxFileDialog * b)
    {
        bkrz((CWnd *) b);
    }
    
    internal static uint bkeh(CmxFileDialog * b, sbyte * lpszPathName)
    {
        return 0U;
    }
    
    internal static void bkei(CmxFileDialog * b)
    {
    }
    
    internal static int bkej(CmxFileDialog * b)
    {
        return 0;
    }
    
    internal static int bkeq(CmxFileDialog * b, int bActive)
    {
        return 1;
    }
    
    internal static void bker(CmxFileDialog * b, int bCalcValidRects, tagNCCALCSIZE_PARAMS * lpncsp)
    {
        // Two system metrics give the horizontal and vertical border thickness.
        int xBorder = GetSystemMetrics(7);
        int yBorder = GetSystemMetrics(8);
        // NCCALCSIZE_PARAMS begins with its proposed rectangle, so the cast targets that
        // rectangle. Negative inflation shrinks each side, so the client width loses 2 * xBorder
        // and the height loses 2 * yBorder.
        InflateRect((tagRECT *) lpncsp, -xBorder, -yBorder);
    }
    
    internal static int bkeu(CmxFileDialog * b, uint wParam, int lParam)
    {
        // Calls bket and always reports 0 to the sender.
        bket(b);
        return 0;
    }
    
    internal static AFX_MSGMAP * bkev(CmxFileDialogChild * b)
    {
        AFX_MSGMAP * fromDispatchTag = bkew();
        return fromDispatchTag;
    }
    
    internal static sbyte * _tcsrchr(sbyte * _s1, uint _c)
    {
        // The generic-text string helpers map to the multibyte _mbs functions, so searches and
        // comparisons respect multibyte character boundaries.
        sbyte * fromDispatchTag = (sbyte *) _mbsrchr((byte *) _s1, _c);
        return fromDispatchTag;
    }
    
    internal static sbyte * _tcsinc(sbyte * _s1)
    {
        sbyte * fromDispatchTag = (sbyte *) _mbsinc((byte *) _s1);
        return fromDispatchTag;
    }
    
    internal static int _tcsicmp(sbyte * _String1, sbyte * _String2)
    {
        int fromDispatchTag = _mbsicmp((byte *) _String1, (byte *) _String2);
        return fromDispatchTag;
    }
    
    internal static sbyte * _tcschr(sbyte * _s1, uint _c)
    {
        sbyte * fromDispatchTag = (sbyte *) _mbschr((byte *) _s1, _c);
        return fromDispatchTag;
    }
    
    internal static sbyte *  blnx(sbyte * _S, uint _C)
    {
        sbyte * str = _tcschr(_S, _C);
        return (sbyte *) str;
    }
    
    internal static AFX_MSGMAP * bkey(CmxReportCtrlEdit.CFixedRectEdit * b)
    {
        AFX_MSGMAP * fromDispatchTag = bkez();
        return fromDispatchTag;
    }
    
    internal static void bkfc(CmxReportCtrlEdit.CFixedRectEdit * b)
    {
        bkwd((CEdit *) b);
    }
    
    /// <summary>
    /// Overrides the proposed position and size with the rectangle stored at offset 116. Its first
    /// two ints become x and y, and bkkw and bkkx supply cx and cy. The result is then forwarded to
    /// bkol, so outside moves cannot change the edit's placement.
    /// </summary>
    internal static void bkfe(CmxReportCtrlEdit.CFixedRectEdit * b, tagWINDOWPOS * lpwndpos)
    {
        *(int *)((uint) lpwndpos + 8) = *(int *) ((uint) b + 116);
        *(int *)((uint) lpwndpos + 12) = *(int *)((uint) b + 116 + 4);
        *(int *)((uint) lpwndpos + 16) = bkkw((CRect *)((uint) b + 116));
        *(int *)((uint) lpwndpos + 20) = bkkx((CRect *)((uint) b + 116));
        bkol((CWnd *) b, lpwndpos);
    }
    
    internal static void bkff(CmxReportCtrlEdit.CFixedRectEdit * b, CWnd * pNewWnd)
    {
        CWnd * pFocusWnd = bklq((CWnd *) b);
        // When focus moves to a window whose field at offset 32 differs from that of the window
        // bklq returns, the flag at offset 132 is cleared and the normal handling in bkuf runs.
        if (((pFocusWnd != null) && (pNewWnd != null)) && (*(int *)((uint) pFocusWnd + 32) != *(int *)((uint) pNewWnd + 32)))
        {
            *(sbyte *)((uint) b + 132) = (sbyte) 0;
            bkuf((CWnd *) b, pNewWnd);
        }
        else
        {
            // When both the flag at offset 133 and the flag at offset 132 are set, bkrx runs on
            // this edit instead of the normal handling. Flag 132 is cleared afterwards, so this
            // happens once per setting.
            if ((*(byte *)((uint) b + 133) != 0) && (*(byte *)((uint) b + 132) != 0))
            {
                bkrx((CWnd *) b);
                *(sbyte *)((uint) b + 132) = (sbyte) 0;
            }
            else
            {
                bkuf((CWnd *) b, pNewWnd);
            }
        }
    }
    
    internal static void bkfg(CmxReportCtrlEdit.CFixedRectEdit * b, uint nChar, uint nRepCnt, uint nFlags)
    {
        // Key codes 38 and 40 are also sent to the window from bklq as message 2209, with the key
        // in wParam, before the edit's own handling in bkue.
        if ((nChar == 38U) || (nChar == 40U))
        {
            CWnd * pFocusWnd = bklq((CWnd *) b);
            if (pFocusWnd != null)
            {
                bkko(pFocusWnd, 2209U, nChar, 0);
            }
        }
        bkue((CWnd *) b, nChar, nRepCnt, nFlags);
    }
    
    /// <summary>
    /// Stores the text limit and the two style values at offsets 896, 900 and 904 for later use by
    /// the control.
    /// </summary>
    internal static void bkfj(CmxReportCtrlEdit * b, int iLimitText, uint dwEditStyle, uint dwEditStyleEx)
    {
        *(int *)((uint) b + 896) = iLimitText;
        *(int *)((uint) b + 900) = (int) dwEditStyle;
        *(int *)((uint) b + 904) = (int) dwEditStyleEx;
    }
    
    internal static AFX_MSGMAP * bkfl(CmxReportCtrlEdit * b)
    {
        AFX_MSGMAP * fromDispatchTag = bkfm();
        return fromDispatchTag;
    }
    
    internal static void bkfp(CmxReportCtrlEdit * b, tagNMHDR * pNMHDR, int * pResult)
    {
        tagLVDISPINFO * plvDispInfo = (tagLVDISPINFO *) pNMHDR;
        // The byte at offset 917 decides the result: when it is set, *pResult is 0; otherwise it
        // is 1.
        if (*(byte *)((uint) b + 917) != 0)
        {
            *pResult = 0;
        }
        else
        {
            *pResult = 1;
        }
    }
    
    internal static void bkfr(CmxReportCtrlEdit * b, uint nChar, uint nRepCnt, uint nFlags)
    {
        // Hands the key to bkfs with lParam 0, then calls bkrx on the control, whatever the key
        // was.
        bkfs(b, nChar, 0);
        bkrx((CWnd *) b);
    }
    
    internal static int bkfs(CmxReportCtrlEdit * b, uint wParam, int lParam)
    {
        int iItemPos;
        int iReturnVal;
        // Only the low byte of wParam is looked at.
        sbyte ucKeyCode = (sbyte) wParam;
        // Codes 0x26 and 0x28 move the selection one item back or forward. Any other code only
        // returns 0.
        if ((ucKeyCode == 0x26) || (ucKeyCode == 0x28))
        {
            CWnd * focusWnd = bklq((CWnd *) b);
            if (focusWnd != null)
            {
                bkrx(focusWnd);
            }
            // A negative position from bkfn stops here, as does 0x26 on item 0, so the selection
            // never goes before the first item.
            iItemPos = bkfn(b);
            if (iItemPos < 0)
            {
                iReturnVal = 0;
            }
            else if ((ucKeyCode == 0x26) && (0 == iItemPos))
            {
                iReturnVal = 0;
            }
            else
            {
                // For 0x26 the position is decremented before the count check. For 0x28 the check
                // uses the current position, so 0x28 on the last item (count - 1) does nothing.
                if (ucKeyCode == 0x26)
                {
                    iItemPos = iItemPos - 1;
                }
                int itemCount = bkyh((CListCtrl *) b);
                if ((ucKeyCode == 0x28) && ((itemCount - 1) == iItemPos))
                {
                    iReturnVal = 0;
                }
                else
                {
                    if (ucKeyCode == 0x28)
                    {
                        iItemPos = iItemPos + 1;
                    }
                    // With 5 items, 0x28 on item 3 selects item 4. The same state values, 3U and
                    // 3U, are passed to bkyj as mask and state.
                    bkyj((CListCtrl *) b, iItemPos, 3U, 3U);
                    iReturnVal = 0;
                }
            }
        }
        else
        {
            // Every path returns 0; the visible effect is only the selection change in bkyj.
            iReturnVal = 0;
        }
        return iReturnVal;
    }
    
    internal static void bkft(CmxSelectionRect * b, CWnd * pNewItemWnd, CWnd * pPrevItemWnd)
    {
    }
    
    internal static void bkfu(CmxSelectionRect * b, CWnd * pItemWnd)
    {
    }
    
    internal static void bkfx(CmxRectTracker * b)
    {
        blks((CRectTracker *) b);
    }
    
    /// <summary>
    /// Width and frame style for one frame kind are kept at offsets 28 and 32; bkgc keeps a second
    /// pair at offsets 36 and 40.
    /// </summary>
    internal static void bkgb(CmxSelectionRect * b, uint nWidth, uint nFrameStyle)
    {
        *(int *)((uint) b + 28) = (int) nWidth;
        *(int *)((uint) b + 32) = (int) nFrameStyle;
    }
    
    internal static void bkgc(CmxSelectionRect * b, uint nWidth, uint nFrameStyle)
    {
        *(int *)((uint) b + 36) = (int) nWidth;
        *(int *)((uint) b + 40) = (int) nFrameStyle;
    }
    
    /// <summary>
    /// The drawing window goes to offset 4, which bkgg later compares against, and the clip region
    /// handle goes to offset 20.
    /// </summary>
    internal static void bkgd(CmxSelectionRect * b, CWnd * pSelectionDrawWnd, HRGN__ * hClipRegion)
    {
        *(int *)((uint) b + 4) = (int) pSelectionDrawWnd;
        *(int *)((uint) b + 20) = (int) hClipRegion;
    }
    
    internal static CWnd * bkgf(CmxSelectionRect * b)
    {
        // Returns the window pointer at offset 8, the same field that bkgh checks.
        return (CWnd *) *(int *)((uint) b + 8);
    }
    
    internal static int bkgg(CmxSelectionRect * b, CWnd * pWnd, uint nHitTest, uint message)
    {
        int iHitResult;
        // Hit tests from any window other than the one stored by bkgd give 0 without calling bkgi.
        if (pWnd != (CWnd *) *(int *)((uint) b + 4))
        {
            iHitResult = 0;
        }
        else
        {
            iHitResult = bkgi(b, pWnd, nHitTest, message);
        }
        return iHitResult;
    }
    
    internal static int bkgh(CmxSelectionRect * b, CWnd * pWnd, uint nHitTest, uint message)
    {
        int iHitResult;
        if (pWnd != (CWnd *) *(int *)((uint) b + 8))
        {
            iHitResult = 0;
        }
        else
        {
            // For the window at offset 8, the caller's hit-test code is replaced by 1 before bkgi
            // runs.
            iHitResult = bkgi(b, pWnd, 1U, message);
        }
        return iHitResult;
    }
}
