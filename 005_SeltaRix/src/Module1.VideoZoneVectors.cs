internal unsafe partial class Module1
{
internal static unsafe CRect* ozq(CRect* _Arg)
{
    CRect* b = _Arg;
    return b;
}

internal static unsafe std.pj* ozr(std.pj* _Arg)
{
    std.pj* b = &*_Arg;
    return b;
}

internal static unsafe std.jq* ozu(std.jq* b, std.pi* A_0)
{
    return b;
}

internal static unsafe void ozv(std.jq* _Al, std._Container_proxy* _Ptr)
{
    oka(_Al, _Ptr);
}

internal static unsafe void ozw(std.pi* _Al, std.pa** _Ptr)
{
    pan(_Al, _Ptr);
}

internal static unsafe sbyte* ozx(sbyte* _Arg)
{
    sbyte* b = _Arg;
    return b;
}

internal static unsafe void ozy(std.pi* _Al, std.ow* _Ptr)
{
    pao(_Al, _Ptr);
}

internal static unsafe void ozz(std.jq* _Al, std._Container_proxy* _Ptr, std._Container_proxy* _V0)
{
    ojz(_Al, _Ptr, okl(_V0));
}

internal static unsafe std.pa** paa(std.pa** _Arg)
{
    std.pa** b = _Arg;
    return b;
}

internal static unsafe void pab(std.pi* _Al, std.pa** _Ptr, std.pa** _V0)
{
    pap(_Al, _Ptr, paa(_V0));
}

internal static unsafe void pac(std.po* b)
{
    ovl((std.oq*)b);
}

internal static unsafe std.oq* oxa(std.oq* b, std.oq* A_0)
{
    ovm((std.os*)b, (std.os*)A_0);
    return b;
}

internal static unsafe uint pad(std.ov* b)
{
    uint c = (uint)b->_Minsize;
    return c;
}

internal static unsafe std.os* ovm(std.os* b)
{
    ovo((std.ot*)b);
    return b;
}

/// <summary>
/// Steps the node cursor, viewed through std.os, one position backward and returns b. From the nil
/// head it takes the head's _Right link. If the node has a non-nil left child, it takes oyg of that
/// child. Otherwise it climbs _Parent links while the current node is its parent's left child.
/// </summary>
internal static unsafe std.ot* pai(std.ot* b)
{
std.os* _Myptr = (std.os*)b;
std.pa* _Ptr = _Myptr->_Ptr;
    // _Isnil marks the sentinel head, so the head case is settled before any child link of it is
    // read.
    if (_Ptr->_Isnil != 0)
    {
    _Ptr = _Ptr->_Right;
    }
    else if (_Ptr->_Left->_Isnil == 0)
    {
    _Ptr = oyg(_Ptr->_Left);
    }
    else
    {
    std.pa* _Pnode;
        // The climb stops at the first parent reached from its right child, or when the parent is
        // the nil head.
        while(true)
        {
        _Pnode = _Ptr->_Parent;
            if (_Pnode->_Isnil != 0 || _Ptr != _Pnode->_Left)
            {
            break;
            }

        _Ptr = _Pnode;
        }
        // _Ptr is never the head at this point, because it starts on a real node and only moves to
        // non-nil parents. So it always moves to _Pnode: either the ancestor whose right subtree
        // held the start, or the head when no such ancestor exists.
        if (_Ptr->_Isnil == 0)
        {
        _Ptr = _Pnode;
        }
    }

    // The new node is written back into the cursor, so the returned b reflects the step.
    _Myptr->_Ptr = _Ptr;
    std.ot* g = b;
    return g;
}

internal static unsafe void paj(std.pf* b, std.ow* _Ptr, std.pj* _V0)
{
    pav((std.pi*)b, _Ptr, ozr(_V0));
}

internal static unsafe std.ow* pak(std.ow* _Arg)
{
    std.ow* b = _Arg;
    return b;
}

internal static unsafe void pan(std.pi* b, std.pa** _Ptr)
{
}

internal static unsafe void pao(std.pi* b, std.ow* _Ptr)
{
}

internal static unsafe std.oq* par(std.oq* b)
{
    pah((std.os*)b);
    std.oq* c = b;
    return c;
}

/// <summary>
/// pas hands off to pat, which hands off to pau, so the result is the constant 119304647 whatever b
/// holds.
/// </summary>
internal static unsafe uint pas(std.pf* b)
{
uint c = pat((std.pi*)b);
    return c;
}

internal static unsafe uint pat(std.pi* _Al)
{
uint b = pau(_Al);
    return b;
}

internal static unsafe uint pau(std.pi* b)
{
    uint c = 119304647;
    return c;
}

internal static unsafe void pav(std.pi* _Al, std.ow* _Ptr, std.pj* _V0)
{
    paz(_Al, _Ptr, ozr(_V0));
}

internal static unsafe std.pa* paw(std.ov* b, std.pa* _Node, std.ow* __unnamed001)
{
    std.pa* c = _Node;
    return c;
}

internal static unsafe std.oq* pba(std.oq* _Arg)
{
    std.oq* b = _Arg;
    return b;
}

internal static unsafe bool* pbb(bool* _Arg)
{
    bool* b = _Arg;
    return b;
}

internal static unsafe std.oq* pbc(std.oq* _Arg)
{
    std.oq* b = _Arg;
    return b;
}

internal static unsafe uint* pbe(uint* _Arg)
{
    uint* b = _Arg;
    return b;
}

/// <summary>
/// Forwards to the ANSI DeleteFileA and returns its result unchanged: nonzero when the file was
/// deleted, zero on failure.
/// </summary>
internal static unsafe int DeleteFile(sbyte* lpFileName)
{
    int b = DeleteFileA(lpFileName);
    return b;
}

internal static unsafe sbyte* strrchr(sbyte* _Str, int _Ch)
{
sbyte* b = utv(_Str, _Ch);
    return b;
}

internal static unsafe sbyte* strstr(sbyte* _Str, sbyte* _SubStr)
{
sbyte* b = utw(_Str, _SubStr);
    return b;
}

internal static unsafe CqSync.Status pbf(CqSync* b)
{
    CqSync.Status c = (CqSync.Status)b->_status;
    return c;
}

internal static unsafe uint pbi(VideoZoneSizer* b)
{
uint num0 = (uint)b->_numVideosPerRow;
    uint c = num0;
    return c;
}

internal static unsafe uint pbj(VideoZoneSizer* b)
{
uint _normalRect__right = (uint)b->_normalRect.right;
    uint c = _normalRect__right;
    return c;
}

internal static unsafe void pbk(SolvetorVideoModel* b, e_CQ_RESULT result)
{
}

internal static unsafe void pbl(SolvetorVideoModel* b, e_CQ_RESULT result)
{
}

internal static unsafe SolvetorLiveVideo.Status pbm(SolvetorLiveVideo* b)
{
    SolvetorLiveVideo.Status c = (SolvetorLiveVideo.Status)b->_status;
    return c;
}

internal static unsafe s_QS_DBQuery* pbn(CqPlayback* b)
{
s_QS_DBQuery* num0 = b->_playbackInfo;
    s_QS_DBQuery* c = num0;
    return c;
}

/// <summary>
/// Copies four playback settings out through the pointer parameters in one call, so every pointer
/// must be writable. _nPlaybackSpeedPercent is cast to unsigned, and _bEpisodesOnly becomes true
/// for any nonzero value.
/// </summary>
internal static unsafe void pbo(CqPlayback* b, int* nStep, uint* nSpeedPercent, e_QS_GetFrameData* eGetFrameData, bool* bEpisodesOnly)
{
    *nStep = b->_nPlaybackDir;
    *nSpeedPercent = (uint)b->_nPlaybackSpeedPercent;
    *eGetFrameData = (e_QS_GetFrameData)b->_eGetFrameData;
    *bEpisodesOnly = b->_bEpisodesOnly != 0;
}

/// <summary>
/// Issues three drawing calls on dc: uje on the video rectangle, uje on the text rectangle, then
/// ugd with pszText. The text length comes from strlen, so pszText must be zero-terminated.
/// </summary>
internal static unsafe void pbw(SolvetorVideoModel* b, CClientDC* dc, CRect* rectVideo, CRect* rectText, uint i, sbyte* pszText)
{
    uje((CDC*)dc, (tagRECT*)rectVideo, 0);
    uje((CDC*)dc, (tagRECT*)rectText, 0);
    ugd((CDC*)dc, pszText, (int)strlen(pszText), (tagRECT*)rectText, 32805);
    // Only the entry whose index i equals _nCurrentIndex gets the extra ujd and ujc calls. The
    // comparison is signed, so a negative _nCurrentIndex matches no entry.
    if ((int)i == b->_nCurrentIndex)
    {
        ujd(rectVideo, 1, 1);
        ujc((CDC*)dc, ufv(rectVideo), 255, 255);
    }
}

/// <summary>
/// Dispatches on the raw integer value of _mode: 1 runs pcc, 2 runs pce, and any other value does
/// nothing.
/// </summary>
internal static unsafe void pcb(SolvetorVideoModel* b)
{
    switch (*(int*)&b->_mode)
    {
    case 1:
        pcc(b);
        break;
    case 2:
        pce(b);
        break;
    }
}

/// <summary>
/// Reports whether any playback zone answers true to onw. Outside Playback mode, or when
/// _nPlaybackZones is zero, it returns false without reading any zone.
/// </summary>
internal static unsafe bool pcf(SolvetorVideoModel* b)
{
uint i;
    if (phb(b) != SolvetorVideoModel.Mode.Playback)
    {
    return false;
    }

    // The loop returns at the first zone that answers true, so later zones are not checked.
    for(i = 0; i < (uint)b->_nPlaybackZones; i++)
    {
    // pcr yields a pointer to the i-th slot of _playbackZone, and dereferencing it gives that
    // zone.
    SolvetorPlayback* SolvetorPlayback_ = *pcr(&b->_playbackZone, i);

        if (onw((CqxPlayback*)SolvetorPlayback_))
        {
        return true;
        }
    }

    return false;
}

/// <summary>
/// Limits the number of videos to 16, and also to the rectangle count when one is given. Examples:
/// (20, 0) gives 16; (5, 0) gives 5; (10, 6) gives 6; (20, 30) caps the rectangles to 16 and gives
/// 16.
/// </summary>
internal static uint pcn(uint nRequestedVideos, uint nRequestedRects)
{
    uint b;
    if (nRequestedRects == 0)
    {
        if (nRequestedVideos > 16)
        {
        b = 16;
        }
        else
        {
        b = nRequestedVideos;
        }
    }
    else
    {
        if (nRequestedRects > 16)
        {
        nRequestedRects = 16;
        }

        if (nRequestedVideos > nRequestedRects)
        {
        b = nRequestedRects;
        }
        else
        {
        b = nRequestedVideos;
        }
    }

    return b;
}

/// <summary>
/// Counts the elements between _Myfirst and _Mylast. It takes the byte distance between the two
/// addresses and shifts it right by 2 to divide by 4, the slot size pfq allocates per element.
/// Example: first 0x1000 and last 0x1010 are 16 bytes apart, giving 4.
/// </summary>
internal static unsafe uint pcx(std.qm* b)
{
uint c_last_ = (uint)b->_Mylast;
uint c_first_ = (uint)b->_Myfirst;
    return c_last_ - c_first_ >> 2;
}

/// <summary>
/// True only when _Ptr lies in the half-open range [_Myfirst, _Mylast). An address equal to
/// _Mylast, or one in unused capacity, counts as outside.
/// </summary>
internal static unsafe bool pcy(std.qm* b, SolvetorPlayback** _Ptr)
{
    if (((uint)_Ptr < (uint)b->_Mylast) && ((uint)b->_Myfirst <= (uint)_Ptr))
    {
    return true;
    }

    return false;
}

/// <summary>
/// Makes room for _Count more elements and does nothing when the unused slots (pdr) already
/// suffice. Otherwise, pdw runs first if pds minus the current count is below _Count. Then pdv
/// receives the capacity that pdu picks for the current count plus _Count.
/// </summary>
internal static unsafe void pcz(std.qm* b, uint _Count)
{
    if (pdr(b) < _Count)
    {
        if (pds(b) - pcx(b) < _Count)
        {
        pdw(b);
        }

    pdv(b, pdu(b, pcx(b) + _Count));
    }
}

internal static unsafe std.qo* pdc(std.qo* b)
{
    return b;
}

internal static unsafe std.qr* pdf(std.qq* b, std.qr* c)
{
    pdz(c);
    std.qr* g = c;
    return g;
}

internal static unsafe uint pdg(std.qn* b)
{
uint c_last_ = (uint)b->_Mylast;
uint c_first_ = (uint)b->_Myfirst;
    return c_last_ - c_first_ >> 2;
}

internal static unsafe bool pdh(std.qn* b, SolvetorLiveVideo** _Ptr)
{
    if (((uint)_Ptr < (uint)b->_Mylast) && ((uint)b->_Myfirst <= (uint)_Ptr))
    {
    return true;
    }

    return false;
}

/// <summary>
/// Same reservation steps as pcz, for std.qn, using pec, ped, peh, pef and peg.
/// </summary>
internal static unsafe void pdi(std.qn* b, uint _Count)
{
    if (pec(b) < _Count)
    {
        if (ped(b) - pdg(b) < _Count)
        {
        peh(b);
        }

    peg(b, pef(b, pdg(b) + _Count));
    }
}

internal static unsafe std.qu* pdl(std.qu* b)
{
    return b;
}

internal static unsafe std.qx* pdo(std.qw* b, std.qx* c)
{
    pek(c);
    std.qx* g = c;
    return g;
}

internal static unsafe void pdp(std.ra* b)
{
    ugp((std._Container_base12*)b);
}

internal static unsafe void pdq(std.rb* b)
{
    ugp((std._Container_base12*)b);
}

/// <summary>
/// Unused capacity, in slots: the bytes from _Mylast to _Myend divided by 4.
/// </summary>
internal static unsafe uint pdr(std.qm* b)
{
uint c_end = (uint)b->_Myend;
uint c_last = (uint)b->_Mylast;
    return c_end - c_last >> 2;
}

/// <summary>
/// Picks a new capacity by growing the current capacity c by half, but never below _Count.
/// Examples: c 8 with _Count 10 gives 12; c 8 with _Count 15 gives 15; c 0 gives 0, which is then
/// raised to _Count.
/// </summary>
internal static unsafe uint pdu(std.qm* b, uint _Count)
{
    uint c = pen(b);
    int h;
    // This test stands for c + c/2 > pds(b) without forming the sum. When it holds, h is 0 and the
    // result falls back to _Count.
    if (pds(b) - c / 2 < c)
    {
    h = 0;
    }
    else
    {
    h = (int)(c + c / 2);
    }

    c = (uint)h;
    if (c < _Count)
    {
    c = _Count;
    }

    uint g = c;
    return g;
}

internal static unsafe std.qr* pdz(std.qr* b)
{
    pdc((std.qo*)b);
    return b;
}

internal static unsafe void pea(std.qr* b, SolvetorPlayback** _Ptr, uint _Count)
{
    peo((std.qo*)b, _Ptr, _Count);
}

/// <summary>
/// Unused capacity of the std.qn buffer, computed as in pdr.
/// </summary>
internal static unsafe uint pec(std.qn* b)
{
uint c_end = (uint)b->_Myend;
uint c_last = (uint)b->_Mylast;
    return c_end - c_last >> 2;
}

/// <summary>
/// Same growth rule as pdu, with per giving the capacity and ped giving the bound.
/// </summary>
internal static unsafe uint pef(std.qn* b, uint _Count)
{
    uint c = per(b);
    int h;
    if (ped(b) - c / 2 < c)
    {
    h = 0;
    }
    else
    {
    h = (int)(c + c / 2);
    }

    c = (uint)h;
    if (c < _Count)
    {
    c = _Count;
    }

    uint g = c;
    return g;
}

internal static unsafe std.qx* pek(std.qx* b)
{
    pdl((std.qu*)b);
    return b;
}

internal static unsafe void pel(std.qx* b, SolvetorLiveVideo** _Ptr, uint _Count)
{
    pes((std.qu*)b, _Ptr, _Count);
}

/// <summary>
/// Total capacity in slots: the bytes from _Myfirst to _Myend divided by 4.
/// </summary>
internal static unsafe uint pen(std.qm* b)
{
uint c_end = (uint)b->_Myend;
uint c_first = (uint)b->_Myfirst;
    return c_end - c_first >> 2;
}

/// <summary>
/// Releases the block at _Ptr with delete; the slot count is not passed on.
/// </summary>
internal static unsafe void peo(std.qo* b, SolvetorPlayback** _Ptr, uint __unnamed001)
{
    delete(_Ptr);
}

/// <summary>
/// Allocation goes from pep to pev to pfq, which does the size check.
/// </summary>
internal static unsafe SolvetorPlayback** pep(std.qr* b, uint _Count)
{
SolvetorPlayback** c = pev((std.qo*)b, _Count);
    return c;
}

internal static unsafe uint peq(std.qr* b)
{
uint c = pew((std.qo*)b);
    return c;
}

internal static unsafe uint per(std.qn* b)
{
uint c_end = (uint)b->_Myend;
uint c_first = (uint)b->_Myfirst;
    return c_end - c_first >> 2;
}

internal static unsafe void pes(std.qu* b, SolvetorLiveVideo** _Ptr, uint __unnamed001)
{
    delete(_Ptr);
}

internal static unsafe SolvetorLiveVideo** pet(std.qx* b, uint _Count)
{
SolvetorLiveVideo** c = pex((std.qu*)b, _Count);
    return c;
}

internal static unsafe uint peu(std.qx* b)
{
uint c = pey((std.qu*)b);
    return c;
}

/// <summary>
/// Passes a null hint, so pfq receives only the count.
/// </summary>
internal static unsafe SolvetorPlayback** pev(std.qo* b, uint _Count)
{
SolvetorPlayback** c = pfq(_Count, null);
    return c;
}

internal static unsafe uint pew(std.qo* _Al)
{
uint b = pez(_Al);
    return b;
}

internal static unsafe SolvetorLiveVideo** pex(std.qu* b, uint _Count)
{
SolvetorLiveVideo** c = pfr(_Count, null);
    return c;
}

internal static unsafe uint pey(std.qu* _Al)
{
uint b = pfa(_Al);
    return b;
}

/// <summary>
/// 1073741823 is the same limit pfq checks before allocating. It is the largest count whose byte
/// size, count times 4 (4294967292), still fits in a uint.
/// </summary>
internal static unsafe uint pez(std.qo* b)
{
    uint c = 1073741823;
    return c;
}

internal static unsafe uint pfa(std.qu* b)
{
    uint c = 1073741823;
    return c;
}

internal static unsafe SolvetorPlayback** pfg(SolvetorPlayback** _Val)
{
    SolvetorPlayback** b = _Val;
    return b;
}

internal static unsafe void pfh(std.qr* b, SolvetorPlayback** _Ptr, SolvetorPlayback** _V0)
{
    pfy((std.qo*)b, _Ptr, pfx(_V0));
}

internal static unsafe void pfi(std.qr* b, SolvetorPlayback** _Ptr, SolvetorPlayback** _V0)
{
    pga((std.qo*)b, _Ptr, pfz(_V0));
}

internal static unsafe SolvetorLiveVideo** pfj(SolvetorLiveVideo** _Val)
{
    SolvetorLiveVideo** b = _Val;
    return b;
}

internal static unsafe void pfk(std.qx* b, SolvetorLiveVideo** _Ptr, SolvetorLiveVideo** _V0)
{
    pgc((std.qu*)b, _Ptr, pgb(_V0));
}

internal static unsafe void pfl(std.qx* b, SolvetorLiveVideo** _Ptr, SolvetorLiveVideo** _V0)
{
    pge((std.qu*)b, _Ptr, pgd(_V0));
}

internal static unsafe void pfm(SolvetorPlayback** _First, SolvetorPlayback** _Last, std.qr* _Al)
{
std._Scalar_ptr_iterator_tag b = pgf(_First, _Last);
    pfm(_First, _Last, _Al, b);
}

internal static unsafe void pfo(SolvetorLiveVideo** _First, SolvetorLiveVideo** _Last, std.qx* _Al)
{
std._Scalar_ptr_iterator_tag b = pgh(_First, _Last);
    pfo(_First, _Last, _Al, b);
}

internal static unsafe SolvetorPlayback** pfq(uint _Count, SolvetorPlayback** __unnamed001)
{
void* num = null;
    if (_Count != 0)
    {
        if (1073741823 >= _Count)
        {
            num = @new(_Count * 4U);
        }

        if (num == null)
        {
            ugs();
        }
    }

SolvetorPlayback** _Ptr = (SolvetorPlayback**)num;
    return _Ptr;
}

/// <summary>
/// Same allocation and limit rules as pfq, for SolvetorLiveVideo pointers.
/// </summary>
internal static unsafe SolvetorLiveVideo** pfr(uint _Count, SolvetorLiveVideo** __unnamed001)
{
void* num = null;
    if (_Count != 0)
    {
        if (1073741823 >= _Count)
        {
            num = @new(_Count * 4U);
        }

        if (num == null)
        {
            ugs();
        }
    }

SolvetorLiveVideo** b = (SolvetorLiveVideo**)num;
    return b;
}

internal static unsafe SolvetorPlayback** pfx(SolvetorPlayback** _Arg)
{
    SolvetorPlayback** b = _Arg;
    return b;
}

internal static unsafe void pfy(std.qo* _Al, SolvetorPlayback** _Ptr, SolvetorPlayback** _V0)
{
    pgl(_Al, _Ptr, pfx(_V0));
}

internal static unsafe SolvetorPlayback** pfz(SolvetorPlayback** _Arg)
{
    SolvetorPlayback** b = _Arg;
    return b;
}

internal static unsafe void pga(std.qo* _Al, SolvetorPlayback** _Ptr, SolvetorPlayback** _V0)
{
    pgj(_Al, _Ptr, pfz(_V0));
}

internal static unsafe SolvetorLiveVideo** pgb(SolvetorLiveVideo** _Arg)
{
    SolvetorLiveVideo** b = _Arg;
    return b;
}

internal static unsafe void pgc(std.qu* _Al, SolvetorLiveVideo** _Ptr, SolvetorLiveVideo** _V0)
{
    pgm(_Al, _Ptr, pgb(_V0));
}

internal static unsafe SolvetorLiveVideo** pgd(SolvetorLiveVideo** _Arg)
{
    SolvetorLiveVideo** b = _Arg;
    return b;
}

internal static unsafe void pge(std.qu* _Al, SolvetorLiveVideo** _Ptr, SolvetorLiveVideo** _V0)
{
    pgk(_Al, _Ptr, pgd(_V0));
}

internal static unsafe std._Scalar_ptr_iterator_tag pgf(SolvetorPlayback** A_0, SolvetorPlayback** A_1)
{
    std._Scalar_ptr_iterator_tag b = default(std._Scalar_ptr_iterator_tag);
    return b;
}

/// <summary>
/// This four-argument overload is the one the three-argument pfm reaches with the tag from pgf.
/// </summary>
internal static unsafe void pfm(SolvetorPlayback** _First, SolvetorPlayback** _Last, std.qr* _Al, std._Scalar_ptr_iterator_tag __unnamed003)
{
}

/// <summary>
/// pgn always returns null, so pgo receives null as its fifth argument. The tag comes from pgf
/// applied to _First and _Dest.
/// </summary>
internal static unsafe SolvetorPlayback** pgg(SolvetorPlayback** _First, SolvetorPlayback** _Last, SolvetorPlayback** _Dest, std.qr* _Al)
{
SolvetorPlayback** b;
std._Scalar_ptr_iterator_tag c = pgf(_First, _Dest);
    b = pgo(_First, _Last, _Dest, _Al, pgn(_First), c);
    return b;
}

internal static unsafe std._Scalar_ptr_iterator_tag pgh(SolvetorLiveVideo** A_0, SolvetorLiveVideo** A_1)
{
    std._Scalar_ptr_iterator_tag b = default(std._Scalar_ptr_iterator_tag);
    return b;
}

internal static unsafe void pfo(SolvetorLiveVideo** _First, SolvetorLiveVideo** _Last, std.qx* _Al, std._Scalar_ptr_iterator_tag __unnamed003)
{
}

internal static unsafe SolvetorLiveVideo** pgi(SolvetorLiveVideo** _First, SolvetorLiveVideo** _Last, SolvetorLiveVideo** _Dest, std.qx* _Al)
{
SolvetorLiveVideo** b;
std._Scalar_ptr_iterator_tag c = pgh(_First, _Dest);
    b = pgq(_First, _Last, _Dest, _Al, pgp(_First), c);
    return b;
}

internal static unsafe void pgj(std.qo* b, SolvetorPlayback** _Ptr, SolvetorPlayback** _Val)
{
SolvetorPlayback** _Ptr_ = (SolvetorPlayback**)@new(4, _Ptr);

    if (_Ptr_ != null)
    {
    *_Ptr_ = *_Val;
    }
}

internal static unsafe void pgk(std.qu* b, SolvetorLiveVideo** _Ptr, SolvetorLiveVideo** _Val)
{
SolvetorLiveVideo** _Ptr_ = (SolvetorLiveVideo**)@new(4, _Ptr);

    if (_Ptr_ != null)
    {
    *_Ptr_ = *_Val;
    }
}

internal static unsafe SolvetorPlayback** pgn(SolvetorPlayback** A_0)
{
    SolvetorPlayback** b = null;
    return b;
}

internal static unsafe SolvetorLiveVideo** pgp(SolvetorLiveVideo** A_0)
{
    SolvetorLiveVideo** b = null;
    return b;
}

internal static unsafe SolvetorVideoModel.Mode phb(SolvetorVideoModel* b)
{
    SolvetorVideoModel.Mode c = (SolvetorVideoModel.Mode)b->_mode;
    return c;
}

internal static unsafe uint phc(SolvetorVideoModel* b)
{
uint num0 = (uint)b->_eThreadStatus;
    uint c = num0;
    return c;
}

internal static unsafe bool phd(SolvetorVideoModel* b)
{
    bool c = b->_bEpisodesOnly != 0;
    return c;
}

internal static unsafe void phe(SolvetorVideoModel* b, e_SolvetorDlgVolume eVolume)
{
    b->_eVolume = eVolume;
}

internal static unsafe int phf(SolvetorVideoModel* b)
{
    int c = b->_nCurrentIndex;
    return c;
}

internal static unsafe AFX_MSGMAP* phj(SolvetorVideoZone* b)
{
    AFX_MSGMAP* c = phk();
    return c;
}

/// <summary>
/// Releases the model through pid and then clears the field, so a second call sees null and does
/// nothing.
/// </summary>
internal static unsafe void phm(SolvetorVideoZone* b)
{
    if (b->_pVideoModel != null)
    {
        pid(b->_pVideoModel);
        b->_pVideoModel = null;
    }
}

/// <summary>
/// The CWnd handler ujl always runs first. If a model is set, pby then gets this window and
/// _nZoneId.
/// </summary>
internal static unsafe void phn(SolvetorVideoZone* b)
{
    ujl((CWnd*)b);
    if (b->_pVideoModel != null)
    {
        pby(b->_pVideoModel, (CWnd*)b, b->_nZoneId);
    }
}

/// <summary>
/// The base handler ujk runs first. The point reaches pbz only when a model is set.
/// </summary>
internal static unsafe void pho(SolvetorVideoZone* b, uint nFlags, CPoint point)
{
    ujk((CWnd*)b, nFlags, point);
    if (b->_pVideoModel != null)
    {
        pbz(b->_pVideoModel, (CWnd*)b, point);
    }
}

/// <summary>
/// Uses _pVideoModel without checking it, so a model must be set before this call; the same holds
/// for phs, pht, phv and pib.
/// </summary>
internal static unsafe void phq(SolvetorVideoZone* b, e_QS_PtzCommand eAction, uint nParam1, uint nParam2)
{
    pcd(b->_pVideoModel, eAction, nParam1, nParam2);
}

internal static unsafe int phs(SolvetorVideoZone* b)
{
    int c = phf(b->_pVideoModel);
    return c;
}

/// <summary>
/// pbs fills the caller's CSize at c, and the same pointer is returned.
/// </summary>
internal static unsafe CSize* pht(SolvetorVideoZone* b, CSize* c, e_SolvetorDlgVolume eVolume)
{
    pbs(b->_pVideoModel, c, eVolume);
    CSize* g = c;
    return g;
}

/// <summary>
/// Returns 0 when no model is set; otherwise returns the model's _eThreadStatus through phc.
/// </summary>
internal static unsafe uint phu(SolvetorVideoZone* b)
{
uint c;

    if (b->_pVideoModel != null)
    {
    c = phc(b->_pVideoModel);
    }
    else
    {
    c = 0;
    }

    return c;
}

internal static unsafe void phv(SolvetorVideoZone* b, e_SolvetorDlgVolume eVolume)
{
    phe(b->_pVideoModel, eVolume);
}

/// <summary>
/// Returns false when no model is set; otherwise returns the model's episodes-only flag.
/// </summary>
internal static unsafe bool phw(SolvetorVideoZone* b)
{
bool c;

    if (b->_pVideoModel != null)
    {
    c = phd(b->_pVideoModel);
    }
    else
    {
    c = false;
    }

    return c;
}

/// <summary>
/// True only when a model is set and its mode is Playback.
/// </summary>
internal static unsafe bool phx(SolvetorVideoZone* b)
{
bool c;

    if (b->_pVideoModel != null)
    {
        int g;
        if (phb(b->_pVideoModel) == SolvetorVideoModel.Mode.Playback)
        {
        g = 1;
        }
        else
        {
        g = 0;
        }

    c = g != 0;
    }
    else
    {
    c = false;
    }

    return c;
}

/// <summary>
/// Does nothing when no model is set; otherwise passes this window to pci along with the other
/// arguments.
/// </summary>
internal static unsafe void phy(SolvetorVideoZone* b, RunParams* runParam, bool bUseTimeFilter, uint numOfRects)
{
    if (b->_pVideoModel != null)
    {
        pci(b->_pVideoModel, runParam, (CWnd*)b, bUseTimeFilter, numOfRects);
    }
}

internal static unsafe void pib(SolvetorVideoZone* b, uint cameraParam)
{
    pbx(b->_pVideoModel, (CWnd*)b, cameraParam);
}

internal static unsafe void pic(SolvetorVideoZone* b)
{
    ujj((CWnd*)b, 0, 0, 261);
}

/// <summary>
/// Adds b's module id, m_dwModule, in front of the caller's arguments to AtlTraceVA.
/// </summary>
internal static unsafe void pie(ATL.CTrace* b, sbyte* pszFileName, int nLine, uint dwCategory, uint nLevel, sbyte* pszFmt, sbyte* args)
{
    AtlTraceVA((uint)b->m_dwModule, pszFileName, nLine, dwCategory, nLevel, pszFmt, args);
}

internal static unsafe ATL.CTraceFileAndLineInfo* pif(ATL.CTraceFileAndLineInfo* b, sbyte* pszFileName, int nLineNo)
{
    b->pszFileName = pszFileName;
    b->nLineNo = nLineNo;
    return b;
}

internal static unsafe uint pig(ATL.CTraceCategory* b)
{
    uint c = b->nActive;
    return c;
}

/// <summary>
/// Frees the critical section's system resources and always reports 0.
/// </summary>
internal static unsafe int pii(ATL.CComCriticalSection* b)
{
    DeleteCriticalSection((_RTL_CRITICAL_SECTION*)b);
    int c = 0;
    return c;
}

internal static unsafe ATL.ro* pij(ATL.ro* b, ATL.ro* lp)
{
    pkk((ATL.sz*)b, lp->_Obj);
    return b;
}

internal static unsafe ATL.rp* pik(ATL.rp* b, ATL.rp* lp)
{
    pkm((ATL.rq*)b, lp->_Obj);
    return b;
}

internal static unsafe void pil(ATL.rq* b)
{
    pkn((ATL.ta*)b);
}

/// <summary>
/// Copies src into b through pin. If src held a string but the copy came back null, pih is called
/// with the failure code. The check runs after the assignment, so b already holds the null.
/// </summary>
internal static unsafe ATL.CComBSTR* pim(ATL.CComBSTR* b, ATL.CComBSTR* src)
{
    b->m_str = pin(src);
    if (!pio(src) && pio(b))
    {
    pih(-2147024882);
    }

    ATL.CComBSTR* c = b;
    return c;
}

/// <summary>
/// A null source gives null. Otherwise the string is duplicated with SysAllocStringByteLen using
/// the source's byte length, so embedded zero characters and odd byte counts are kept.
/// </summary>
internal static unsafe char* pin(ATL.CComBSTR* b)
{
char* c;

    if (pio(b))
    {
    c = null;
    }
    else if (b->m_str != null)
    {
    c = SysAllocStringByteLen((sbyte*)b->m_str, SysStringByteLen(b->m_str));
    }
    else
    {
    c = SysAllocStringByteLen(null, 0);
    }

    return c;
}

internal static unsafe bool pio(ATL.CComBSTR* b)
{
    int g;
    if (b->m_str == null)
    {
    g = 1;
    }
    else
    {
    g = 0;
    }

    bool c = g != 0;
    return c;
}

/// <summary>
/// vt is set to 0 before copying because VariantCopy clears its destination first. Without this, it
/// would act on whatever the uninitialized variant held.
/// </summary>
internal static unsafe ATL.CComVariant* pjv(ATL.CComVariant* b, ATL.CComVariant* varSrc)
{
    b->vt = 0;
    pjx(b, (tagVARIANT*)varSrc);
    return b;
}

internal static unsafe int pjw(ATL.CComVariant* b, tagVARIANT* pSrc)
{
    int c = VariantCopy((tagVARIANT*)b, pSrc);
    return c;
}

/// <summary>
/// A negative result from VariantCopy leaves b with vt 10 and the error code in the first four
/// bytes of its value. pih is then called with that code.
/// </summary>
internal static unsafe void pjx(ATL.CComVariant* b, tagVARIANT* pSrc)
{
    int c = pjw(b, pSrc);
    if (c < 0)
    {
    b->vt = 10;
    *(int*)&b->_llVal = c;
    pih(c);
    }
}

internal static int _AfxInitManaged()
{
    int b = 0;
    return b;
}

/// <summary>
/// Takes ownership of h's handle. b's field is nulled first, then pjz gets the handle that pka
/// detached, so h holds null afterwards.
/// </summary>
internal static unsafe ATL.CHandle* pjy(ATL.CHandle* b, ATL.CHandle* h)
{
    b->_Handle = null;
    pjz(b, pka(h));
    return b;
}

/// <summary>
/// Returns the stored handle and clears the field, so only one owner keeps it.
/// </summary>
internal static unsafe void* pka(ATL.CHandle* b)
{
void* c;
void* g = b->_Handle;
    b->_Handle = null;
    c = g;
    return c;
}

internal static unsafe ATL.CAtlReleaseManagedClassFactories* pkc(ATL.CAtlReleaseManagedClassFactories* b)
{
    return b;
}

/// <summary>
/// Moves key into b. m_samWOW64 and the transaction manager are read before pkh runs, because pkh
/// clears both on key. Reading them afterwards would copy 0 and null.
/// </summary>
internal static unsafe ATL.CRegKey* pkg(ATL.CRegKey* b, ATL.CRegKey* key)
{
    b->m_hKey = null;
ATL.CAtlTransactionManager* g;
uint _samWOW64 = key->m_samWOW64;
    g = key->m_spTransactionManager;
    pki(b, pkh(key));
    b->m_samWOW64 = _samWOW64;
    b->m_spTransactionManager = g;
    return b;
}

/// <summary>
/// Detaches the key handle and resets the WOW64 mask and the transaction manager on b, leaving it
/// empty.
/// </summary>
internal static unsafe HKEY__* pkh(ATL.CRegKey* b)
{
HKEY__* c;
HKEY__* g = b->m_hKey;
    b->m_hKey = null;
    b->m_samWOW64 = 0;
    b->m_spTransactionManager = null;
    c = g;
    return c;
}

internal static unsafe sx* pkj(sx* b, sx* cp)
{
    pko((uh*)b, (uh*)cp);
    return b;
}

internal static unsafe ATL.rq* pkm(ATL.rq* b, IUnknown* lp)
{
    pkp((ATL.ta*)b, lp);
    return b;
}

/// <summary>
/// Copies the pointer p first, then calls pkq on b, which now holds it.
/// </summary>
internal static unsafe uh* pko(uh* b, uh* cp)
{
    b->p = cp->p;
    pkq(b);
    return b;
}

internal static unsafe void pks(uh* b)
{
    pkr(b);
}

/// <summary>
/// When eDivision is 0, the count is twice _numVideosPerRow; any other value returns
/// _numVideosPerRow. With 3 per row, that gives 6 or 3.
/// </summary>
internal static unsafe uint plq(VideoZoneSizer* b, e_SolvetorDlgVolume eVolume, VideoZoneSizer.e_Division eDivision)
{
uint c;
    if (eDivision == 0)
    {
    uint num0 = (uint)b->_numVideosPerRow;
    c = num0 * 2;
    }
    else
    {
    uint num1 = (uint)b->_numVideosPerRow;
    c = num1;
    }

    return c;
}

internal static unsafe uint plt(CmxDib* b)
{
uint num0 = (uint)b->_Width;
    uint c = num0;
    return c;
}

internal static unsafe uint plu(CmxDib* b)
{
uint num0 = (uint)b->_Height;
    uint c = num0;
    return c;
}

internal static unsafe uint plv(CmxDib* b)
{
uint num0 = (uint)b->_SizeImage;
    uint c = num0;
    return c;
}

/// <summary>
/// The length passed to pwc comes from strlen, so str must be zero-terminated.
/// </summary>
internal static unsafe CmxString* plw(CmxString* b, sbyte* str)
{
    pwc(b, (int)strlen(str), str);
    CmxString* c = b;
    return c;
}

internal static unsafe eDisabledTextStyle plx(CmxAttributes* b)
{
    eDisabledTextStyle c = (eDisabledTextStyle)b->_disabledTextStyle;
    return c;
}

}
