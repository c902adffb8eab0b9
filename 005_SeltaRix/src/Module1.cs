/*
 * Static helpers that read and write native objects through raw pointers and fixed byte offsets,
 * storing pointers as 32-bit ints. They include field readers and writers for buttons, sites,
 * playback and recorder objects, and many completion and change handlers with empty bodies. A
 * string layout is shared by oid, utt, oic, ois, oit and oji: offset 20 holds the length, offset
 * 24 the capacity, and offset 4 holds either the characters inline or, from capacity 16 up, a
 * pointer to them. The rest are error_code and error_condition checks (same category object, then
 * equal value), allocation helpers with size bounds, a whitespace trimmer and a date-range check.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
    //----------------------------------------------
    // PROPERTY:
    // BackgroundColor
    //----------------------------------------------
    internal static unsafe uint oed(DrawableButton* b)
    {
        // Reads the 4-byte slot at offset 116 and reinterprets its bits as unsigned. oek fills
        // this same slot from bgColor, so the reader and the writer must keep the same offset.
        uint num = (uint)(*(int*)((void*)((nint)b + 116)));
        return num;
    }

    //----------------------------------------------
    // PROPERTY:
    // TextColor
    //----------------------------------------------
    internal static unsafe uint oee(DrawableButton* b)
    {
        // Offset 120 is the slot that oek fills from fgColor.
        uint num = (uint)(*(int*)((void*)((nint)b + 120)));
        return num;
    }

    //----------------------------------------------
    // PROPERTY:
    // DisabledTextColor
    //----------------------------------------------
    internal static unsafe uint oef(DrawableButton* b)
    {
        // Offset 124 is the slot that oek fills from disabledColor.
        uint num = (uint)(*(int*)((void*)((nint)b + 124)));
        return num;
    }

    //----------------------------------------------
    // PROPERTY:
    // BevelDepth
    //----------------------------------------------
    internal static unsafe int oeg(DrawableButton* b)
    {
        // Offset 128 is read as a signed int, because oek stores nBevel with no conversion.
        int num = *(int*)((void*)((nint)b + 128));
        return num;
    }

    /// <summary>
    /// Passes the same address, viewed as a CButton, to ugm. The call therefore works on the
    /// leading part of the object, below the colour slots at 116 to 128.
    /// </summary>
    internal static unsafe void oej(DrawableButton* b)
    {
        ugm((CButton*)b);
    }
    /// <summary>
    /// Writes the four consecutive 4-byte slots that oed, oee, oef and oeg read back. Colours go
    /// through an int cast bit for bit, so 0xFF000000 stored here comes back from oed as
    /// 0xFF000000.
    /// </summary>
    internal static unsafe void oek(DrawableButton* b, uint bgColor, uint fgColor, uint disabledColor, int nBevel)
    {
        *(int*)((nint)b + 116) = (int)bgColor;
        *(int*)((nint)b + 120) = (int)fgColor;
        *(int*)((nint)b + 124) = (int)disabledColor;
        *(int*)((nint)b + 128) = nBevel;
    }

    /// <summary>
    /// These site handlers take a result code and a more-info pointer, read neither, and have no
    /// effect.
    /// </summary>
    internal static unsafe void oer(CqSite* b, e_CQ_RESULT result, s_QS_MoreInfoGetTxDeviceMap* pMoreInfoDeviceMap)
    {
    }
    internal static unsafe void oes(CqSite* b, e_CQ_RESULT result, s_QS_MoreInfoGetSiteDeviceMap* pMoreInfoDeviceMap)
    {
    }

    //------------------------------------------------------
    // CONTROL list has been retrieved.
    //------------------------------------------------------
    internal static unsafe void oet(CqSite* b, e_CQ_RESULT result, s_QS_MoreInfoGetListOfControls* pMoreInfo)
    {
    }

    //--------------------------------------------------
    // Data callback
    //--------------------------------------------------
    internal static unsafe void oeu(CqSite* b, e_CQ_RESULT result, s_QS_MoreInfoGetListOfDBs* pMoreInfo)
    {
    }

    //------------------------------------------------------
    // Data callback
    //------------------------------------------------------
    internal static unsafe void oev(CqSite* b, e_CQ_RESULT result, s_QS_MoreInfoGetDriveInformation* pMoreInfo, uint requestContextId)
    {
    }

    //--------------------------------------------------
    // Data callback
    //--------------------------------------------------
    internal static unsafe void oew(CqSite* b, e_CQ_RESULT result, s_QS_MoreInfoGetListOfMacros* pMoreInfo)
    {
    }

    //------------------------------------------------------
    // INPUTS set list has been retrieved.
    //------------------------------------------------------
    internal static unsafe void oex(CqSite* b, e_CQ_RESULT result, s_QS_MoreInfoGetTxInputSettings* pMoreInfo)
    {
    }
    /// <summary>
    /// The change notifications below also have empty bodies. Nothing in pMoreInfo or
    /// pDeviceAddress is read.
    /// </summary>
    internal static unsafe void oey(CqSite* b, e_CQ_RESULT result, s_QS_MoreInfoUserChanged* pMoreInfo)
    {
    }
    internal static unsafe void oez(CqSite* b, e_CQ_RESULT result, s_QS_MoreInfoGroupChanged* pMoreInfo)
    {
    }
    internal static unsafe void ofa(CqSite* b, e_CQ_RESULT result, s_QS_MoreInfoActionListChanged* pMoreInfo)
    {
    }
    internal static unsafe void ofb(CqSite* b, e_CQ_RESULT result, s_QS_MoreInfoGroupActionsChanged* pMoreInfo)
    {
    }
    internal static unsafe void ofc(CqSite* b, e_CQ_RESULT result, s_QS_MoreInfoTxDeviceMapChanged* pMoreInfo, s_QS_DeviceAddress* pDeviceAddress)
    {
    }
    /// <summary>
    /// Neither handler reads its arguments.
    /// </summary>
    internal static unsafe void ofd(CqSite* b)
    {
    }
    internal static unsafe void ofe(CqSite* b, s_QS_MoreInfoMonitorStopped* pMoreInfo)
    {
    }
    internal static unsafe void off(CqSite* b, e_CQ_RESULT result, s_QS_MoreInfoDBStatusChanged* pMoreInfo)
    {
    }
    /// <summary>
    /// Copies _Rhs into b through __ExceptionPtrCopy and returns b, so assignments can be chained.
    /// </summary>
    [SpecialName]
    internal static unsafe std.exception_ptr* ofg(std.exception_ptr* b, std.exception_ptr* _Rhs)
    {
        __ExceptionPtrCopy(b, _Rhs);
        return b;
    }

    /// <summary>
    /// Checks the first character so that an empty string gives 0 without a strlen call. "abc"
    /// gives 3. _First must point at readable memory, because *_First is read before anything else.
    /// </summary>
    internal static unsafe uint ofh(sbyte* _First)
    {
        int num = ((*_First != 0) ? ((int)strlen(_First)) : 0);
        uint num2 = (uint)num;
        return num2;
    }
    /// <summary>
    /// A zero _Count returns the destination without calling memcpy. memcpy requires the two ranges
    /// not to overlap; ofj is the variant for overlapping ranges.
    /// </summary>
    internal static unsafe sbyte* ofi(sbyte* _First1, sbyte* _First2, uint _Count)
    {
        sbyte* num = ((_Count != 0) ? ((sbyte*)memcpy(_First1, _First2, _Count)) : _First1);
        sbyte* num2 = num;
        return num2;
    }
    /// <summary>
    /// memmove handles overlapping ranges. oji relies on this when it shifts the tail of a string
    /// left within the same buffer.
    /// </summary>
    internal static unsafe sbyte* ofj(sbyte* _First1, sbyte* _First2, uint _Count)
    {
        sbyte* num = ((_Count != 0) ? ((sbyte*)memmove(_First1, _First2, _Count)) : _First1);
        sbyte* num2 = num;
        return num2;
    }
    /// <summary>
    /// Copies one character from _Right to _Left.
    /// </summary>
    internal static unsafe void ofk(sbyte* _Left, sbyte* _Right)
    {
        *_Left = *_Right;
    }

    /// <summary>
    /// Clears both 4-byte words of the proxy and returns it.
    /// </summary>
    internal static unsafe std._Container_proxy* ofm(std._Container_proxy* b)
    {
        *(int*)b = 0;
        *(int*)((nint)b + 4) = 0;
        return b;
    }
    /// <summary>
    /// Clears both words of b before ofo runs with _Right, so ofo always starts from an empty
    /// iterator rather than from whatever b held.
    /// </summary>
    [SpecialName]
    internal static unsafe std._Iterator_base12* ofn(std._Iterator_base12* b, std._Iterator_base12* _Right)
    {
        *(int*)b = 0;
        *(int*)((nint)b + 4) = 0;
        ofo(b, _Right);
        return b;
    }

    //***
    // std::hg::operator=(const std::hg& _Right)
    //***
    [SpecialName]
    internal static unsafe std.hg* oft(std.hg* b, std.hg* A_0)
    {
        // Copies nothing: b is returned with its contents unchanged, and A_0 is unused.
        return b;
    }
    internal static unsafe void ofv(std.runtime_error* b)
    {
        // Passes the object, viewed as its exception base, to uhb.
        uhb((std.exception*)b);
    }

    //***
    //  std::error_category::operator==(const error_category& _Right) const
    //***	
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool oga(std.error_category* b, std.error_category* _Right)
    {
        // Compares the category pointers, not their contents. Two separate category objects never
        // compare equal, even if they behave alike.
        int num = ((b != _Right) ? 0 : 1);
        bool result = num != 0;
        return result;
    }

    internal static unsafe int ogc(std.error_code* b)
    {
        // The error value sits at offset 0 of the code.
        int num = *(int*)b;
        return num;
    }
    internal static unsafe std.error_category* ogd(std.error_code* b)
    {
        // The category pointer is stored as a 32-bit int at offset 4. That is the same layout that
        // oge writes for error_condition.
        std.error_category* num = (std.error_category*)*(int*)((nint)b + 4);
        return num;
    }
    internal static unsafe std.error_condition* oge(std.error_condition* b, int _Val, std.error_category* _Cat)
    {
        *(int*)b = _Val;
        *(int*)((nint)b + 4) = (int)(_Cat);
        // Writes the value at offset 0 and the category at offset 4, mirroring error_code, so ogf
        // and ogg read it exactly as ogc and ogd read a code.
        return b;
    }
    internal static unsafe int ogf(std.error_condition* b)
    {
        int num = *(int*)b;
        return num;
    }
    internal static unsafe std.error_category* ogg(std.error_condition* b)
    {
        std.error_category* num = (std.error_category*)*(int*)((nint)b + 4);
        return num;
    }
    //***
    //std::error_condition::operator==(const error_condition& _Right) const
    //***
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ogh(std.error_condition* b, std.error_condition* _Right)
    {
        // Equal only when both conditions name the same category object and carry the same value.
        // Value 2 in two different categories compares unequal.
        int num = (oga(ogg(b), ogg(_Right)) && ogf(b) == ogf(_Right)) ? 1 : 0;
        bool result = num != 0;
        return result;
    }
    internal static unsafe std.error_condition* ogi(std.error_category* b, std.error_condition* c, int _Errval)
    {    // make an error_condition
        // Builds the condition in caller-provided storage c, with b as its category, and returns
        // c.
        oge(c, _Errval, b);
        std.error_condition* result = c;
        return result;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ogj(std.error_category* b, std.error_code* _Code, int _Errval)
    {    // compare error code to value
        // True only when _Code's category is b itself and its stored value equals _Errval.
        int num = (oga(b, ogd(_Code)) && ogc(_Code) == _Errval) ? 1 : 0;
        bool result = num != 0;
        return result;
    }
    internal static unsafe void ogl(std.system_error* b)
    {
        // Teardown chain: system_error goes to ofv, which passes it on to uhb.
        ofv((std.runtime_error*)b);
    }
    internal static unsafe void ogq(std._Generic_error_category* b)
    {
        // Passes the object, viewed as its error_category base, to ofz.
        ofz((std.error_category*)b);
    }

    internal static unsafe void ogv(std._Iostream_error_category* b)
    {
        // Goes through ogq, and from there to ofz.
        ogq((std._Generic_error_category*)b);
    }
    internal static unsafe std.error_condition* ogz(std._System_error_category* b, std.error_condition* c, int _Errval)
    {
        std.error_condition* result;
        // The category is chosen by whether ugw returns a non-null pointer for _Errval: non-null
        // gives ohc(), null gives ohd(). _Errval is stored unchanged either way, and b is not
        // used.
        if (ugw(_Errval) != null)
        {
            oge(c, _Errval, ohc());
            result = c;
        }
        else
        {
            oge(c, _Errval, ohd());
            result = c;
        }
        return result;
    }
    internal static unsafe void ohb(std._System_error_category* b)
    {
        // Like ogv, reaches ofz through ogq.
        ogq((std._Generic_error_category*)b);
    }

    internal static unsafe void ohf(std.ios_base.failure* b)
    {
        // Passes the object as a system_error to ogl, which continues the chain through ofv to
        // uhb.
        ogl((std.system_error*)b);
    }

    /// <summary>
    /// Enquirer handlers, including the two that take only a result, have empty bodies and ignore
    /// their arguments.
    /// </summary>
    internal static unsafe void ohi(SolvetorEnquirer* b, e_CQ_RESULT result, s_QS_MoreInfoGetListOfConductors* pMoreInfo)
    {
    }

    internal static unsafe void ohj(SolvetorEnquirer* b, e_CQ_RESULT result, s_QS_MoreInfoGetListOfAssistants* pMoreInfo)
    {
    }

    internal static unsafe void ohk(SolvetorEnquirer* b, e_CQ_RESULT result, s_QS_MoreInfoGetListOfWorkstations* pMoreInfo)
    {
    }

    internal static unsafe void ohl(SolvetorEnquirer* b, e_CQ_RESULT result, s_QS_MoreInfoGetListOfTxs* pMoreInfo)
    {
    }

    internal static unsafe void ohm(SolvetorEnquirer* b, e_CQ_RESULT result, s_QS_MoreInfoGetConductorPortsForTx* pMoreInfo)
    {
    }

    internal static unsafe void ohn(SolvetorEnquirer* b, e_CQ_RESULT __unnamed000, s_QS_MoreInfoGetListOfConnections* pMoreInfo)
    {
    }

    internal static unsafe void oho(SolvetorEnquirer* b, e_CQ_RESULT __unnamed000, s_QS_MoreInfoGetRecordingSite* pMoreInfo)
    {
    }

    internal static unsafe void ohp(SolvetorEnquirer* b, e_CQ_RESULT __unnamed000, s_QSI_MoreInfoGetDeviceAdditionalData* pMoreInfo)
    {
    }

    internal static unsafe void ohq(SolvetorEnquirer* b, e_CQ_RESULT result)
    {
    }

    internal static unsafe void ohr(SolvetorEnquirer* b, e_CQ_RESULT result)
    {
    }
    internal static unsafe CqRecorder* ohs(SolvetorRecorder* b)
    {
        // Returns the address of the CqRecorder part that starts 116 bytes into the
        // SolvetorRecorder. A null b maps to null instead of address 116, so null passes through
        // unchanged.
        nint num = ((b != null) ? (((nint)b) + 116) : 0);
        CqRecorder* result = (CqRecorder*)num;
        return result;
    }
    internal static unsafe uint oht(SolvetorRecorder* b)
    {
        // Reads the 4-byte field at offset 52068 of the recorder, as unsigned.
        uint num = (uint)(*(int*)((nint)b + 52068));
        return num;
    }
    internal static unsafe uint oid(std.hh* b)
    {
        // Offset 20 is the length field that oic, ois, oit and oji all treat as the current number
        // of characters.
        uint num = (uint)(*(int*)((nint)b + 20));
        return num;
    }

    internal static unsafe std.jc* oif(std.jc* b)
    {
        // Returns b unchanged.
        std.jc* result = b;
        return result;
    }
    internal static unsafe std.jf* oii(std.je* b, std.jf* c)
    {
        // Prepares c through oip and returns it. b is not used.
        oip(c);
        std.jf* result = c;
        return result;
    }
    internal static unsafe sbyte* oij(std.ji* b)
    {
        // When the capacity at offset 24 is at least 16, the characters live elsewhere and their
        // address is read from offset 4. Otherwise they are stored inline starting at offset 4.
        // Capacity 15 yields b+4, while capacity 31 yields the pointer stored at b+4. ojy returns
        // that pointer unchanged.
        nint num = ((16u <= (uint)(*(int*)((nint)b + 24))) ? ((nint)ojy((sbyte*)*(int*)((nint)b + 4))) : (((nint)b) + 4));
        sbyte* result = (sbyte*)num;
        return result;
    }
    internal static unsafe void oik(std.ji* b)
    {
        // Passes the object, viewed as its container base, to ugp.
        ugp((std._Container_base12*)b);
    }
    internal static unsafe std.jf* oip(std.jf* b)
    {
        // Runs oif on the allocator view and returns b.
        oif((std.jc*)b);
        return b;
    }
    internal static unsafe void oiq(std.jf* b, sbyte* _Ptr, uint _Count)
    {
        // Frees _Ptr through oiv. _Count is passed along, but oiv ignores it.
        oiv((std.jc*)b, _Ptr, _Count);
    }

    //***
    // std::string::assign
    //***
    internal static unsafe std.hh* oic(std.hh* b, std.hh* _Right, uint _Roff, uint _Count)
    {    // assign [_Roff, _Roff + _Count) from _Right
        // _Roff equal to the length is allowed and leaves num at 0. Only a larger _Roff is handed
        // to oim.
        if (oid(_Right) < _Roff)
        {
            oim(b);
        }
        // num is the number of characters available after _Roff, clamped to _Count. With length
        // 10, _Roff 4 and _Count 100, num is 6.
        uint num = oid(_Right) - _Roff;
        if (_Count < num)
        {
            num = _Count;
        }
        // Self-assignment is done by erasing in place instead of copying. For "abcdef" with _Roff
        // 1 and _Count 3, num is 3: the first oji cuts at 4, giving "abcd", and the second removes
        // 1 character at 0, giving "bcd".
        if ((nint)b == (nint)_Right)
        {
            oji(b, _Roff + num);
            oji(b, 0u, _Roff);
        }
        else if (ois(b, num, false))
        {
            // Reached only when ois returns true, that is when num is above 0. For num 0, ois has
            // already called oil with 0. The source is read starting _Roff characters into
            // _Right's buffer, and oil then receives num.
            ofi(utt((std.ji*)b), (sbyte*)((nint)oij((std.ji*)_Right) + (int)_Roff), num);
            oil(b, num);
        }
        std.hh* result = b;
        return result;
    }
    //***
    // std::string::_Grow
    //
    // Change the size of buffer while preserving the contents of the array.
    //***
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ois(std.hh* b, uint _Newsize, [MarshalAs(UnmanagedType.U1)] bool _Trim)
    {    // trim or expand array to length _Newsize (with C_ARRAY_SIZE >= _Newsize >= 0)
        // leave value undefined if C_ARRAY_SIZE < _Newsize or _Newsize == npos
        if (ojj(b) < _Newsize)
        {
            // A size above the value from ojj is handed to oiu before any resizing.
            oiu(b);
        }
        uint num;
        if ((uint)(*(int*)((nint)b + 24)) < _Newsize)
        {
            // Capacity below the new size goes to ojk, which receives the current length from
            // offset 20 along with the new size.
            ojk(b, _Newsize, (uint)(*(int*)((nint)b + 20)));
        }
        else if (_Trim && _Newsize < 16u)
        {    // reallocate array to _Newsize
            // Trimming to an inline size passes min(_Newsize, length) to oie. With length 10 and
            // _Newsize 5, oie gets 5.
            num = ((_Newsize < (uint)(*(int*)((nint)b + 20))) ? _Newsize : ((uint)(*(int*)((nint)b + 20))));
            oie(b, true, num);
        }
        else if (_Newsize == 0u)
        {
            // Only a zero size that needed no growth or trim is handed straight to oil with 0.
            oil(b, 0u);
        }
        // The result is true exactly for a non-zero size. Callers such as oic use this to skip
        // copying when nothing needs to be copied.
        int num2 = ((0u < _Newsize) ? 1 : 0);
        bool result = num2 != 0;
        return result;
    }
    //***
    // std::string::_Inside
    //***
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool oit(std.hh* b, sbyte* _Ptr)
    {    // test if _Ptr in array
        // True when _Ptr lies in [data, data + length), with the length read from offset 20. The
        // address just past the last character counts as outside, and null is false.
        bool result = (_Ptr != null && (nuint)(nint)_Ptr >= (nuint)(nint)(utt((std.ji*)b)) && (nuint)(nint)_Ptr < (nuint)((nint)utt((std.ji*)b) + (*(int*)((nint)b + 20))));
        return result;
    }
    [SpecialName]
    internal static unsafe std.jc* oif(std.jc* b, std.jc* A_0)
    {
        // Returns b without copying anything from A_0.
        std.jc* result = b;
        return result;
    }
    internal static unsafe void oiv(std.jc* b, sbyte* _Ptr, uint __unnamed001)
    {
        // Deletes _Ptr. The count argument is not used.
        delete(_Ptr);
    }
    internal static unsafe sbyte* utt(std.ji* b)
    {
        // Same buffer selection as oij: a capacity of 16 or more reads the pointer at offset 4;
        // otherwise it uses the inline characters at b+4.
        nint num = ((16u <= (uint)(*(int*)((nint)b + 24))) ? ((nint)ojy((sbyte*)*(int*)((nint)b + 4))) : (((nint)b) + 4));
        sbyte* result = (sbyte*)num;
        return result;
    }
    [SpecialName]
    internal static unsafe std.jj* oiw(std.jj* b, std.jj* A_0)
    {
        // Returns b without copying.
        std.jj* result = b;
        return result;
    }
    internal static unsafe std.jq* oix(std.jq* b)
    {
        std.jq* result = b;
        return result;
    }
    internal static unsafe void oiy(std.jq* b, std._Container_proxy* _Ptr, uint __unnamed001)
    {    // deallocate object at _Ptr, ignore size
        // Deletes _Ptr, whatever the count.
        delete(_Ptr);
    }
    internal static unsafe std._Container_proxy* oiz(std.jq* b, uint _Count)
    {    // allocate storage for _Count elements of type T
        // Delegates to okb, whose second argument is only a null hint.
        std._Container_proxy* result = okb(_Count, (std._Container_proxy*)(null));
        return result;
    }
    internal static unsafe void ojb(std.js* b)
    {
        // ojb and ojd each reach ofp through their iterator views.
        ojf((std.jv*)b);
    }
    internal static unsafe void ojd(std.ju* b)
    {
        ojh((std.jw*)b);
    }

    [SpecialName]
    internal static unsafe std.jv* oje(std.jv* b, std.jv* A_0)
    {
        // The copy is done by ofn, which clears b before linking it through ofo.
        ofn((std._Iterator_base12*)b, (std._Iterator_base12*)A_0);
        return b;
    }
    internal static unsafe void ojf(std.jv* b)
    {
        ofp((std._Iterator_base12*)b);
    }
    [SpecialName]
    internal static unsafe std.jw* ojg(std.jw* b, std.jw* A_0)
    {
        ofn((std._Iterator_base12*)b, (std._Iterator_base12*)A_0);
        return b;
    }
    internal static unsafe void ojh(std.jw* b)
    {
        ofp((std._Iterator_base12*)b);
    }

    //***
    //
    // std::string::erase()
    //
    // Erase all or partial sequences.
    //***
    internal static unsafe std.hh* oji(std.hh* b, uint _Off)
    {    // erase elements from _Off to end
        // _Off equal to the length is accepted. Only a larger _Off is handed to oim.
        if ((uint)(*(int*)((nint)b + 20)) < _Off)
        {
            oim(b);
        }
        // Passes _Off to oil, which cuts the string at that position.
        oil(b, _Off);
        std.hh* result = b;
        return result;
    }

    //***
    // std::string::erase()
    //***
    internal static unsafe std.hh* oji(std.hh* b, uint _Off, uint _Count)
    {    // erase _Count elements from _Off
        if ((uint)(*(int*)((nint)b + 20)) < _Off)
        {
            oim(b);
        }
        uint num;
        std.hh* result;
        // If _Count covers everything after _Off, the string is simply cut at _Off. With length
        // 10, _Off 7 and _Count 5, 3 <= 5, so oil receives 7.
        if ((uint)((*(int*)((nint)b + 20)) - (int)_Off) <= _Count)
        {
            oil(b, _Off);
        }
        else if (0u < _Count)
        {    // erase interior
            // For "abcdefgh" (length 8), _Off 2 and _Count 3: num is 5, and the 3 bytes "fgh" are
            // moved to index 2, giving "abfgh" with oil(b, 5). A _Count of 0 falls through and
            // changes nothing.
            sbyte* sbyte1 = ((sbyte*)((nint)((nint)utt((std.ji*)b)) + (int)_Off));
            num = (uint)(*(int*)((nint)b + 20)) - _Count;
            // The source and destination overlap, which is why ofj (memmove) is used rather than
            // ofi.
            ofj(sbyte1,
                          ((sbyte*)((nint)sbyte1 + (int)_Count)), num - _Off);
            oil(b, num);
        }
        result = b;
        return result;
    }
    internal static unsafe sbyte* ojl(std.jf* b, uint _Count)
    {
        // Allocation runs through ojp to okc, one byte per element.
        sbyte* result = ojp((std.jc*)b, _Count);
        return result;
    }
    internal static unsafe uint ojm(std.jf* b)
    {
        // Ends at ojr, so the reported maximum is always uint.MaxValue.
        uint result = ojq((std.jc*)b);
        return result;
    }
    [SpecialName]
    internal static unsafe std.jr* ojn(std.jr* b, std.jr* A_0)
    {
        oja((std.js*)b, (std.js*)A_0);
        return b;
    }
    [SpecialName]
    internal static unsafe std.jt* ojo(std.jt* b, std.jt* A_0)
    {
        ojc((std.ju*)b, (std.ju*)A_0);
        return b;
    }
    internal static unsafe sbyte* ojp(std.jc* b, uint _Count)
    {    // allocate storage for _Count elements
        sbyte* result = (sbyte*)(okc(_Count, null));
        return result;
    }
    internal static unsafe uint ojq(std.jc* _Al)
    {
        uint num = ojr(_Al);
        return num;
    }
    internal static unsafe uint ojr(std.jc* b)
    {
        uint num = uint.MaxValue;
        return num;
    }
    internal static unsafe void ojw(std.jf* b, sbyte** _Ptr, sbyte** _V0)
    {
        // oki passes _V0 through unchanged before okj forwards both pointers to okm.
        sbyte** @void = oki(_V0);
        okj((std.jc*)b, _Ptr, @void);
    }
    internal static unsafe void ojx(std.jf* b, sbyte** _Ptr)
    {
        // okk forwards to okn, which has an empty body, so this call has no effect.
        okk((std.jc*)b, _Ptr);
    }

    internal static unsafe sbyte* ojy(sbyte* _Val)
    {
        // Returns _Val unchanged.
        sbyte* result = _Val;
        return result;
    }
    /// <summary>
    /// Has an empty body; _Ptr is not freed.
    /// </summary>
    internal static unsafe void oka(std.jq* b, std._Container_proxy* _Ptr)
    {
    }

    //***
    // std::jq::allocate() (#2)
    //***
    internal static unsafe std._Container_proxy* okb(uint _Count, std._Container_proxy* __unnamed001)
    {    // allocate array of _Count elements
        void* result = null;
        if (_Count != 0u)
        {
            // Each element takes 8 bytes. 536870911 is the largest count whose byte size fits in
            // 32 bits (536870911 * 8 = 4294967288). A larger count leaves result null, and a null
            // result, like a failed @new, goes to ugs. A zero count returns null without calling
            // ugs.
            if (536870911u >= _Count)
            {
                result = @new(_Count * 8u);
            }
            if (result == null)
            {
                ugs();
            }
        }

        std._Container_proxy* result2 = (std._Container_proxy*)(result);
        return result2;
    }

    //***
    // std::jo::allocate
    //***
    internal static unsafe sbyte* okc(uint _Count, sbyte* __unnamed001)
    {    // allocate array of _Count elements, ignore hint
        void* result = null;
        if (_Count != 0u)
        {
            // Byte-sized elements need no multiplication. A zero _Count returns null without
            // allocating, and a null from @new goes to ugs.
            if (uint.MaxValue >= _Count)
            {
                result = @new(_Count);
            }
            if (result == null)
            {
                ugs();
            }
        }

        sbyte* result2 = (sbyte*)(result);
        return result2;
    }

    internal static unsafe sbyte** oki(sbyte** _Arg)
    {
        // Returns _Arg unchanged.
        sbyte** result = _Arg;
        return result;
    }
    internal static unsafe void okj(std.jc* _Al, sbyte** _Ptr, sbyte** _V0)
    {
        sbyte** @void = oki(_V0);
        // oki passes _V0 through before okm receives it.
        okm(_Al, _Ptr, @void);
    }
    internal static unsafe void okk(std.jc* _Al, sbyte** _Ptr)
    {
        // Forwards to okn, which does nothing.
        okn(_Al, _Ptr);
    }

    internal static unsafe std._Container_proxy* okl(std._Container_proxy* _Arg)
    {
        // Returns _Arg unchanged.
        std._Container_proxy* result = _Arg;
        return result;
    }
    internal static unsafe void okn(std.jc* b, sbyte** _Ptr)
    {
    }

    /// <summary>
    /// Placement delete has an empty body: nothing is freed.
    /// </summary>
    internal static unsafe void delete(void* A_0, void* A_1)
    {
    }
    internal static unsafe void* @new(uint __unnamed000, void* _Where)
    {
        // Placement form: the size is ignored and _Where is returned, so no memory is allocated.
        void* result = (void*)_Where;
        return result;
    }
    internal static unsafe CWnd* oko(SolvetorRecorder* b)
    {
        // Reads the window pointer stored at offset 52072 of the recorder. ope uses it and checks
        // it for null.
        CWnd* num = (CWnd*)*(int*)((nint)b + 52072);
        return num;
    }

    //***
    // _QS_Ptz*        PTZ( void );
    //***
    internal static unsafe s_QS_Ptz* okp(CqLiveVideoStream* b)
    {
        // The PTZ pointer is stored as a 32-bit int at offset 164 of the stream.
        s_QS_Ptz* num = (s_QS_Ptz*)*(int*)((nint)b + 164);
        return num;
    }
    /// <summary>
    /// The video-output, live-video, database and recordable-video handlers here all have empty
    /// bodies.
    /// </summary>
    internal static unsafe void oks(CqVideoOutput* b, e_CQ_RESULT result) { }
    internal static unsafe void okt(CqxLiveVideo* b)
    {
    }
    internal static unsafe void oku(CqxLiveVideo* b, e_CQ_RESULT result, s_QS_MoreInfoChangeLiveCameraParameters* pMoreInfo) { }
    internal static unsafe void okv(CqxLiveVideo* b, e_CQ_RESULT result, s_QS_MoreInfoConvertToFrame* pMoreInfo) { }
    internal static unsafe void okw(CqxLiveVideo* b)
    {
    }
    internal static unsafe void okx(CqxLiveVideo* b, e_CQ_RESULT eResult) { }

    internal static unsafe void oky(CqDatabase* b, e_CQ_RESULT result, s_QS_MoreInfoDBGetListOfTxs* pMoreInfo) { }
    internal static unsafe void okz(CqDatabase* b, e_CQ_RESULT result, s_QS_MoreInfoDBGetListOfDevices* pMoreInfo, uint nRequestContextId) { }
    internal static unsafe void ola(CqDatabase* b, e_CQ_RESULT eResult, s_QS_MoreInfoGetBookmarkDatabaseConfiguration* pMoreInfo) { }
    internal static unsafe void olb(CqDatabase* b, e_CQ_RESULT eResult) { }
    internal static unsafe void olc(CqDatabase* b, e_CQ_RESULT eResult) { }
    internal static unsafe void old(CqDatabase* b, e_CQ_RESULT eResult, s_QS_MoreInfoAddBookmark* pMoreInfoAddBookmark) { }
    internal static unsafe void ole(CqDatabase* b, e_CQ_RESULT eResult, s_QS_MoreInfoGetBookmarkCurrentFields* pMoreInfoGetBookmarkCurrentFields) { }
    internal static unsafe void olf(CqDatabase* b, e_CQ_RESULT eResult) { }
    internal static unsafe void olg(CqDatabase* b, e_CQ_RESULT eResult) { }
    internal static unsafe void olh(CqDatabase* b, e_CQ_RESULT eResult) { }
    internal static unsafe void oli(CqDatabase* b, e_CQ_RESULT eResult, s_QS_MoreInfoIsBookmarkDBAccessible* pMoreInfoIsBookmarkDBAccessible) { }
    internal static unsafe void olj(CqxDatabase* b, e_CQ_RESULT result, s_QS_MoreInfoDBListOfDevicesChanged* pMoreInfo) { }
    internal static unsafe void olk(CqxDatabase* b) { }
    internal static unsafe void oll(CqxRecordableLiveVideo* b, e_CQ_RESULT result) { }
    internal static unsafe void olm(CqxRecordableLiveVideo* b, e_CQ_RESULT result) { }
    internal static unsafe void oln(CqxRecordableLiveVideo* b, e_CQ_RESULT result, s_QS_MoreInfoSetPictureSettings* pMoreInfo) { }
    internal static unsafe void olo(CqxRecordableLiveVideo* b, e_CQ_RESULT result) { }
    internal static unsafe void olp(CqxRecordableLiveVideo* b, e_CQ_RESULT result) { }
    internal static unsafe void olq(CqxRecordableLiveVideo* b, e_CQ_RESULT result) { }
    internal static unsafe void olr(CqxRecordableLiveVideo* b, e_CQ_RESULT result) { }
    internal static unsafe void ols(CqxRecordableLiveVideo* b, e_CQ_RESULT result) { }
    internal static unsafe void olt(CqxRecordableLiveVideo* b, e_CQ_RESULT eResult, s_QS_MoreInfoGetCurrentBitmap* pMoreInfo) { }
    internal static unsafe void olu(CqxRecordableLiveVideo* b, e_CQ_RESULT result) { }
    internal static unsafe void olv(CqxRecordableLiveVideo* b, e_CQ_RESULT result, s_QS_MoreInfoGotRequestToBeMaster* pMoreInfo) { }
    internal static unsafe void olw(CqxRecordableLiveVideo* b, e_CQ_RESULT result, s_QS_MoreInfoLiveFrame* pMoreInfo) { }
    internal static unsafe void olx(CqxRecordableLiveVideo* b, e_CQ_RESULT result, s_QS_MoreInfoPictureSettingsChanged* pMoreInfo) { }
    internal static unsafe void oly(CqxRecordableLiveVideo* b, e_CQ_RESULT result, s_QS_MoreInfoVideoFormatChanged* pMoreInfo) { }
    internal static unsafe void olz(CqxRecordableLiveVideo* b, e_CQ_RESULT result, s_QS_MoreInfoControlModeChanged* pMoreInfo) { }
    internal static unsafe void oma(CqxRecordableLiveVideo* b, e_CQ_RESULT result, sbyte* pszNewCameraName) { }
    internal static unsafe void omb(CqxRecordableLiveVideo* b, s_QS_DB* hDb) { }
    internal static unsafe sbyte* onb(sbyte* aszBuf)
    {
        sbyte* ptr = aszBuf;
        sbyte* ptr2 = null;
        // Skips leading whitespace. The terminator test comes first, so an all-blank buffer stops
        // at its end.
        for (ptr = aszBuf; *ptr != 0 && isspace(*ptr) != 0; ptr = ptr + 1)
        {
        }
        ptr2 = ptr;
        // An all-whitespace or empty input skips trimming and returns a pointer to the terminator,
        // leaving the buffer untouched.
        if (*ptr != 0)
        {
            ptr = ptr + (int)strlen(ptr);
            // Walks back from the terminator until the character before ptr is not whitespace,
            // then writes 0 at ptr. The buffer is changed in place. "  ab  " returns a pointer to
            // "ab", with 0 written at index 4.
            while ((nuint)(nint)ptr > (nuint)(nint)ptr2)
            {
                if (isspace(*(ptr - 1)) == 0)
                {
                    *ptr = 0;
                    break;
                }
                ptr = ptr - 1;
            }
        }
        sbyte* result = ptr2;
        return result;
    }
    //TimeComponentsValid checks if the passed values are sufficient to construct a valid time

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsTimeComponentsValid(int nYear, int nMonth, int nDay, int nHour, int nMin, int nSec)
    {
        // Each field is checked on its own: the year must be at least 1900 with no upper limit,
        // and day 31 is accepted for any month. Second 60 is rejected.
        int num = ((nYear >= 1900 && 1 <= nMonth && nMonth <= 12 && 1 <= nDay && nDay <= 31 && 0 <= nHour && nHour <= 23 && 0 <= nMin && nMin <= 59 && 0 <= nSec && nSec <= 59) ? 1 : 0);
        bool result = num != 0;
        return result;
    }
    internal static unsafe sbyte* strchr(sbyte* _Str, int _Ch)
    {
        // Delegates the search to utu.
        sbyte* result = utu(_Str, _Ch);
        return result;
    }

    internal static unsafe s_QS_LinkToSite* ong(CqSite* b)
    {
        // The site link pointer is stored at offset 776.
        s_QS_LinkToSite* num = (s_QS_LinkToSite*)*(int*)((nint)b + 776);
        return num;
    }
    internal static unsafe void onj(CqDatabase* b, e_CQ_RESULT result, s_QS_MoreInfoDBListOfDevicesChanged* pMoreInfo)
    {
    }
    internal static unsafe CqPlayback.Status onk(CqPlayback* b)
    {
        // The status sits at offset 16 of the playback object, the position pointer at 20 and the
        // stream pointer at 36.
        CqPlayback.Status num = (CqPlayback.Status)(*(int*)((nint)b + 16));
        return num;
    }
    internal static unsafe s_QS_DBPosition* onl(CqPlayback* b)
    {
        s_QS_DBPosition* num = (s_QS_DBPosition*)*(int*)((nint)b + 20);
        return num;
    }
    internal static unsafe s_QS_Stream* onm(CqPlayback* b)
    {
        s_QS_Stream* result = (s_QS_Stream*)*(int*)((nint)b + 36);
        return result;
    }
    internal static unsafe void onn(CqPlayback* b, e_CQ_RESULT result)
    {
    }

    internal static unsafe CqxStream.e_Status onq(CqxPlayback* b)
    {
        // b points 1204 bytes into a larger object. Subtracting 1204 reaches its start, and adding
        // 1156 reads the status there, 48 bytes before b.
        CqxStream.e_Status result = (CqxStream.e_Status)(*(int*)((nint)b - 1204 + 1156));
        return result;
    }
    internal static unsafe s_QS_Stream* onr(CqxPlayback* b)
    {
        // The CqPlayback part is taken at start + 1084, that is b - 120, and onm reads its stream
        // pointer at +36.
        s_QS_Stream* result = onm((CqPlayback*)((nint)((nint)b - 1204 + 1084)));
        return result;
    }
    internal static unsafe s_QS_LinkToSite* ons(CqxPlayback* b)
    {
        // The CqSite part sits at the start of the enclosing object, so the link comes from start
        // + 776.
        s_QS_LinkToSite* result = ong((CqSite*)((nint)b - 1204));
        return result;
    }
    internal static unsafe CqxStream.e_QS_StreamType ont(CqxPlayback* b)
    {
        // Returns the constant 2 for every object.
        CqxStream.e_QS_StreamType result = (CqxStream.e_QS_StreamType)2;
        return result;
    }
    internal static unsafe s_QS_VideoFormat* onu(CqxPlayback* b)
    {
        // The video format is always null here.
        s_QS_VideoFormat* result = null;
        return result;
    }

    internal static unsafe s_QS_AudioFormat* onv(CqxPlayback* b)
    {
        // The audio format is always null here.
        s_QS_AudioFormat* result = null;
        return result;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool onw(CqxPlayback* b)
    {
        // Takes the CqPlayback part at b + 1084 and is true only when onk reports status 4.
        int num = ((onk((CqPlayback*)((nint)((nint)b + 1084))) == (CqPlayback.Status)4) ? 1 : 0);
        bool result = num != 0;
        return result;
    }

    internal static unsafe void onx(CqxPlayback* b, e_CQ_RESULT result, s_QS_MoreInfoDBPointMap* pmi)
    {
    }

    internal static unsafe void ony(CqxPlayback* b, e_CQ_RESULT result, s_QS_MoreInfoGetRecordingSite* pMoreInfo)
    {
    }

    internal static unsafe void onz(CqxPlayback* b, e_CQ_RESULT result)
    {
    }

    internal static unsafe void ooa(CqxPlayback* b, e_CQ_RESULT result)
    {
    }
    internal static unsafe e_CQ_RESULT oob(CqxVisiblePlayback* b, uint A_0, [MarshalAs(UnmanagedType.U1)] bool A_1)
    {
        // Always throws. The message names the operation to call instead.
        throw new System.ApplicationException("CqxVisiblePlayback: RequestActivate (must be RequestActivateVisiblePlayback)");
    }
    internal static unsafe e_CQ_RESULT ooc(CqxVisiblePlayback* b, uint A_0, [MarshalAs(UnmanagedType.U1)] bool A_1)
    {
        // Always throws, like oob.
        throw new System.ApplicationException("CqxVisiblePlayback: RequestDeactivate (must be RequestDeactivateVisiblePlayback)");
    }

    //***
    // void CqxVisiblePlayback::GetTimeLimitsCallback(
    //          e_CQ_RESULT result,
    //          s_QS_MoreInfoDBGetTimeLimits* pMoreInfo,
    //          unsigned long nContextID)
    //***
    internal static unsafe void ood(CqxVisiblePlayback* b, e_CQ_RESULT result, s_QS_MoreInfoDBGetTimeLimits* pMoreInfo, uint nContextID)
    {
    }

    //***
    // void CqxVisiblePlayback::InitCallback(e_CQ_RESULT result,
    //        s_QS_Frame* hFrame, s_QS_DBPosition* pFoundPos, s_QS_Time* pEpisodeEndTime)
    //***
    internal static unsafe void ooe(CqxVisiblePlayback* b, e_CQ_RESULT result, s_QS_Frame* hFrame, s_QS_DBPosition* pFoundPos, s_QS_Time* pEpisodeEndTime)
    {
    }

    //***
    // void GetCurrentBitmapCallback
    //***
    internal static unsafe void oof(CqxVisiblePlayback* b, e_CQ_RESULT A_0, s_QS_MoreInfoGetCurrentBitmap* A_1)
    {
    }

    //***
    // void CqxVisiblePlayback::SeekCallback()
    //***
    internal static unsafe void oog(CqxVisiblePlayback* b, e_CQ_RESULT result)
    {
    }

    //***
    // void CqxVisiblePlayback::PlayCallback()
    //***
    internal static unsafe void ooh(CqxVisiblePlayback* b, e_CQ_RESULT result)
    {
    }
    internal static unsafe SolvetorPlayback.Status ooi(SolvetorPlayback* b)
    {
        // The playback status is stored at offset 1240.
        SolvetorPlayback.Status result = (SolvetorPlayback.Status)(*(int*)((nint)b + 1240));
        return result;
    }

    internal static unsafe void ooj(SolvetorPlayback* b)
    {
        // Zeroes the 8 bytes starting at offset 1252.
        memset((void*)((nint)b + 1252), 0, 8u);
    }

    internal static unsafe void oon(SolvetorPlayback* b)
    {
        // ooo runs first, then ono runs on the CqxStream part at offset 1268.
        ooo(b);
        ono((CqxStream*)((nint)b + 1268));
    }

    internal static unsafe void opb(SolvetorPlayback* b, s_QS_MoreInfoPlaybackFrame* pMoreInfo)
    {
        // A null pMoreInfo or a zero first field skips both steps. Here b points 1084 bytes into
        // the playback object, so the start is b - 1084.
        if (pMoreInfo != null && *(int*)pMoreInfo != 0)
        {
            // Passes the first int of pMoreInfo to opc, then sets the byte at offset 1260 of the
            // object to 1.
            opc((SolvetorPlayback*)((nint)b - 1084), *(int*)pMoreInfo);
            *(sbyte*)((nint)((nint)b - 1084 + 1260)) = 1;
        }
    }

    internal static unsafe void ope(SolvetorPlayback* b)
    {
        // Follows the recorder pointer at offset 1236 to its window through oko. uhc is called
        // with 3127, b and 0 only when that window is non-null.
        CWnd* num = oko((SolvetorRecorder*)*(int*)((nint)b + 1236));
        if (num != null)
        {
            uhc(num, 3127u, b, 0u);
        }
    }
}
