static partial class Module1
{
    /// <summary>
    /// Builds the iterator in the caller-supplied __result through pdq, which reinterprets it and
    /// passes the same node and list on to pds, then hands back the same __result pointer so the
    /// call can be chained.
    /// </summary>
    internal static unsafe std.vx* phe(std.vx* __result, std.wv* _Pnode, std.wy* _Plist)
    {
        pdq((std.vy*)__result, _Pnode, _Plist);
        return __result;
    }

    internal static unsafe std.wv* phg(std.vz* _Mycont)
    {
        // Reads the _Ptr field of the container-side struct and reinterprets it as a node pointer;
        // nothing is dereferenced or checked, so a null _Ptr comes back as null.
        std.wv* __result = (std.wv*)_Mycont->_Ptr;
        return __result;
    }

    internal static unsafe std.wz* phh(std.wj* _Al, std.wz* __result)
    {
        // Uses the list's _Myhead node as the position, with the list itself reinterpreted as the
        // owner argument; via pjj and pkj this stores _Myhead in __result->_Ptr and then registers
        // __result with the list through mqf.
        pjj(__result, _Al->_Myhead, (std.xd*)_Al);
        return __result;
    }

    internal static unsafe void phi(std.wj* _Al)
    {
        // Forwards the list to pfn unchanged.
        pfn(_Al);
    }

    internal static unsafe std.wn* phj(std.wn* __result, std.xa* _Al)
    {
        // Initializes __result in place from the allocator argument through pit, then returns the
        // same pointer.
        pit((std.xc*)__result, _Al);
        return __result;
    }

    internal static unsafe std.xa* phl(std.xa* _Left)
    {
        // Identity conversion: returns its argument unchanged, so the caller gets back the very
        // object it passed in.
        return _Left;
    }

    internal static unsafe std.xb** phn(std.xb* _Pnode)
    {
        // Reinterprets the node pointer as a pointer to the pointer-sized field at offset zero of
        // the node, letting callers read or overwrite that link in place.
        return (std.xb**)_Pnode;
    }

    internal static unsafe std.xb** pho(std.xb* _Pnode)
    {
        // Returns the address of the node's _Prev field rather than its value, so the caller can
        // rewrite the link directly.
        return (std.xb**)&_Pnode->_Prev;
    }

    internal static unsafe std.wb* php(std.wb* __result, std.xb* _Pnode, std.xd* _Plist)
    {
        // Same pattern as phe for this node type: delegates to piz and then pka, and returns
        // __result unchanged.
        piz((std.wd*)__result, _Pnode, _Plist);
        return __result;
    }

    internal static unsafe std.xe* pht(std.wk* _Al, std.xe* __result)
    {
        // Mirrors phh for the second list family: positions __result at _Myhead and registers it
        // with the list via pjk and pkk.
        pjk(__result, _Al->_Myhead, (std.xi*)_Al);
        return __result;
    }

    internal static unsafe void phu(std.wk* _Al)
    {
        pfw(_Al);
    }

    internal static unsafe std.wo* phv(std.wo* __result, std.xf* _Al)
    {
        pja((std.xh*)__result, _Al);
        // Initializes __result from the allocator through pja and returns the same pointer.
        return __result;
    }

    internal static unsafe std.xf* phx(std.xf* _Left)
    {
        return _Left;
    }

    internal static unsafe std.xg** phz(std.xg* _Pnode)
    {
        // Same offset-zero reinterpretation as phn, for xg nodes.
        return (std.xg**)_Pnode;
    }

    internal static unsafe std.xg** pia(std.xg* _Pnode)
    {
        // Address of this node type's _Prev link, as in pho.
        return (std.xg**)&_Pnode->_Prev;
    }

    internal static unsafe std.wc* pib(std.wc* __result, std.xg* _Pnode, std.xi* _Plist)
    {
        // Delegates through pjg to pkg, then returns __result so the call can be chained.
        pjg((std.we*)__result, _Pnode, _Plist);
        return __result;
    }

    internal static unsafe void pif(std.wt* _Al)
    {
        // The four functions pif, pig, pih and pii differ only in the list type they accept; each
        // views the list as its _Container_base12 base and passes it to tip.
        tip((std._Container_base12*)_Al);
    }

    internal static unsafe void pig(std.wy* _Al)
    {
        tip((std._Container_base12*)_Al);
    }

    internal static unsafe void pih(std.xd* _Al)
    {
        tip((std._Container_base12*)_Al);
    }

    internal static unsafe void pii(std.xi* _Al)
    {
        tip((std._Container_base12*)_Al);
    }

    internal static unsafe std.xj* pim(std.ws* _Plist, std.xj* __result)
    {
        // _Plist is not used; __result passes through pjn and pko, and pko only returns its
        // argument, so no field of __result is written along this path.
        pjn((std.xj*)__result);
        return __result;
    }

    internal static unsafe void pin(std.xj* _Al, std.wq* _Ptr, uint _Count)
    {
        // Releases storage through pjo, which ignores _Count and hands _Ptr to a single delete
        // call.
        pjo((std.xr*)_Al, _Ptr, _Count);
    }

    internal static unsafe std.xl* pir(std.wx* _Plist, std.xl* __result)
    {
        pjs((std.xl*)__result);
        return __result;
    }

    internal static unsafe void pis(std.xl* _Al, std.wv* _Ptr, uint _Count)
    {
        // Same release path as pin for wv nodes: pjt ignores the count and deletes _Ptr.
        pjt((std.xs*)_Al, _Ptr, _Count);
    }

    internal static unsafe std.vu* pdj(std.vu* __result, std.wq* _Pnode, std.wt* _Plist)
    {
        // Forwards __result, node and list to pdl, then returns __result.
        pdl((std.vv*)__result, _Pnode, _Plist);
        return __result;
    }

    internal static unsafe std.vy* pdq(std.vy* __result, std.wv* _Pnode, std.wy* _Plist)
    {
        // Forwards to pds, which initializes the iterator from the node and its owning list.
        pds((std.vz*)__result, _Pnode, _Plist);
        return __result;
    }

    internal static unsafe std.xn* piw(std.xc* _Plist, std.xn* __result)
    {
        // Like pim, _Plist is ignored and the chain through pjx ends in pks, which only returns
        // its argument.
        pjx((std.xn*)__result);
        return __result;
    }

    internal static unsafe void pix(std.xn* _Al, std.xb* _Ptr, uint _Count)
    {
        pjy((std.xt*)_Al, _Ptr, _Count);
    }

    internal static unsafe std.vt* piy(std.xb* _Pnode)
    {
        // Returns the address of the _Myval payload stored inside the node, reinterpreted as vt*,
        // so the element can be constructed or destroyed in place.
        return (std.vt*)&_Pnode->_Myval;
    }

    internal static unsafe std.wd* piz(std.wd* __result, std.xb* _Pnode, std.xd* _Plist)
    {
        pka((std.wf*)__result, _Pnode, _Plist);
        return __result;
    }

    internal static unsafe std.xp* pjd(std.xh* _Plist, std.xp* __result)
    {
        pkd((std.xp*)__result);
        return __result;
    }

    internal static unsafe void pje(std.xp* _Al, std.xg* _Ptr, uint _Count)
    {
        pke((std.xu*)_Al, _Ptr, _Count);
    }

    internal static unsafe std.vx* pjf(std.xg* _Pnode)
    {
        // Payload address for xg nodes, as piy does for xb nodes.
        return (std.vx*)&_Pnode->_Myval;
    }

    internal static unsafe std.we* pjg(std.we* __result, std.xg* _Pnode, std.xi* _Plist)
    {
        pkg((std.wg*)__result, _Pnode, _Plist);
        return __result;
    }

    internal static unsafe std.wp* pjh(std.wp* __result, std.wq* _Pnode, std.wt* _Plist)
    {
        pkh((std.vj*)__result, _Pnode, _Plist);
        return __result;
    }

    internal static unsafe std.wu* pji(std.wu* __result, std.wv* _Pnode, std.wy* _Plist)
    {
        pki((std.vk*)__result, _Pnode, _Plist);
        return __result;
    }

    internal static unsafe std.wz* pjj(std.wz* __result, std.xb* _Pnode, std.xd* _Plist)
    {
        pkj((std.vo*)__result, _Pnode, _Plist);
        return __result;
    }

    internal static unsafe std.xe* pjk(std.xe* __result, std.xg* _Pnode, std.xi* _Plist)
    {
        pkk((std.vp*)__result, _Pnode, _Plist);
        return __result;
    }

    internal static unsafe std.wq* pjm(std.ws* _Al)
    {
        // Obtains a node pointer from pkn with two zero arguments.
        std.wq* __result = pkn(_Al, 0, 0);
        return __result;
    }

    internal static unsafe std.xj* pjn(std.xj* __result)
    {
        pko((std.xr*)__result);
        return __result;
    }

    internal static unsafe void pjo(std.xr* _Al, std.wq* _Ptr, uint __unnamed001)
    {
        // The count parameter is ignored; one delete of _Ptr releases the whole block, matching
        // the single @new call made by pmk.
        delete(_Ptr);
    }

    internal static unsafe std.wv* pjr(std.wx* _Al)
    {
        std.wv* __result = pkp(_Al, 0, 0);
        return __result;
    }

    internal static unsafe std.xl* pjs(std.xl* __result)
    {
        pkq((std.xs*)__result);
        return __result;
    }

    internal static unsafe void pjt(std.xs* _Al, std.wv* _Ptr, uint __unnamed001)
    {
        delete(_Ptr);
    }

    internal static unsafe std.xb* pjw(std.xc* _Al)
    {
        // Obtains a node pointer from pkr with two zero arguments, as pjm does for its list type.
        std.xb* __result = pkr(_Al, 0, 0);
        return __result;
    }

    internal static unsafe std.xn* pjx(std.xn* __result)
    {
        pks((std.xt*)__result);
        return __result;
    }

    internal static unsafe void pjy(std.xt* _Al, std.xb* _Ptr, uint __unnamed001)
    {
        delete(_Ptr);
    }

    internal static unsafe std.xg* pkc(std.xh* _Al)
    {
        std.xg* __result = pkt(_Al, 0, 0);
        return __result;
    }

    internal static unsafe std.xp* pkd(std.xp* __result)
    {
        pku((std.xu*)__result);
        return __result;
    }

    internal static unsafe void pke(std.xu* _Al, std.xg* _Ptr, uint __unnamed001)
    {
        delete(_Ptr);
    }

    internal static unsafe std.vj* pkh(std.vj* __result, std.wq* _Pnode, std.wt* _Plist)
    {
        // The node pointer is stored before mqf runs, so the iterator already refers to its node
        // when it is attached to _Plist.
        __result->_Ptr = _Pnode;
        mqf((std._Iterator_base0*)__result, _Plist);
        return __result;
    }

    internal static unsafe std.vk* pki(std.vk* __result, std.wv* _Pnode, std.wy* _Plist)
    {
        __result->_Ptr = _Pnode;
        mqf((std._Iterator_base0*)__result, _Plist);
        return __result;
    }

    internal static unsafe std.vo* pkj(std.vo* __result, std.xb* _Pnode, std.xd* _Plist)
    {
        __result->_Ptr = _Pnode;
        mqf((std._Iterator_base0*)__result, _Plist);
        return __result;
    }

    internal static unsafe std.vp* pkk(std.vp* __result, std.xg* _Pnode, std.xi* _Plist)
    {
        __result->_Ptr = _Pnode;
        mqf((std._Iterator_base0*)__result, _Plist);
        return __result;
    }

    internal static unsafe std.vw* pdn(std.vw* __result)
    {
        // Each of pdn, pdu, pkl and pkm runs the _Iterator_base12 initializer mkf on __result and
        // returns it.
        mkf((std._Iterator_base12*)__result);
        return __result;
    }

    internal static unsafe std.wa* pdu(std.wa* __result)
    {
        mkf((std._Iterator_base12*)__result);
        return __result;
    }

    internal static unsafe std.wh* pkl(std.wh* __result)
    {
        mkf((std._Iterator_base12*)__result);
        return __result;
    }

    internal static unsafe std.wi* pkm(std.wi* __result)
    {
        mkf((std._Iterator_base12*)__result);
        return __result;
    }

    internal static unsafe std.xr* pko(std.xr* _Left)
    {
        // Each of pko, pkq, pks and pku returns its argument unchanged.
        return _Left;
    }

    internal static unsafe std.xs* pkq(std.xs* _Left)
    {
        return _Left;
    }

    internal static unsafe std.xt* pks(std.xt* _Left)
    {
        return _Left;
    }

    internal static unsafe std.xu* pku(std.xu* _Left)
    {
        return _Left;
    }

    internal static unsafe std.wq* pkv(std.xj* _Al, uint _Count)
    {
        // Start of an allocation chain: pkv calls pkz, which calls pmk with _Count and a null type
        // tag; the allocator object never reaches the allocation itself.
        std.wq* __result = pkz((std.xr*)_Al, _Count);
        return __result;
    }

    internal static unsafe std.wv* pkw(std.xl* _Al, uint _Count)
    {
        std.wv* __result = pla((std.xs*)_Al, _Count);
        return __result;
    }

    internal static unsafe std.xb* pkx(std.xn* _Al, uint _Count)
    {
        std.xb* __result = plb((std.xt*)_Al, _Count);
        return __result;
    }

    internal static unsafe std.xg* pky(std.xp* _Al, uint _Count)
    {
        std.xg* __result = plc((std.xu*)_Al, _Count);
        return __result;
    }

    internal static unsafe std.wq* pkz(std.xr* _Al, uint _Count)
    {
        // The null second argument only picks the element type of pmk; its value is not read.
        std.wq* __result = pmk(_Count, (std.wq*)0);
        return __result;
    }

    internal static unsafe std.wv* pla(std.xs* _Al, uint _Count)
    {
        std.wv* __result = pml(_Count, (std.wv*)0);
        return __result;
    }

    internal static unsafe std.xb* plb(std.xt* _Al, uint _Count)
    {
        // Node allocation for xb, routed to pmm with its 20-byte element size.
        std.xb* __result = pmm(_Count, (std.xb*)0);
        return __result;
    }

    internal static unsafe std.xg* plc(std.xu* _Al, uint _Count)
    {
        std.xg* __result = pmn(_Count, (std.xg*)0);
        return __result;
    }

    internal static unsafe PlaybackParam* plg(uint Count, sbyte* Desc)
    {
        uint i;
        sbyte* temp;
        sbyte* result;
        PlaybackParam* pResult;
        // The block holds a 4-byte count header followed by Count records of 852 bytes; for Count
        // = 3 that is 4 + 2556 = 2560 bytes, with records at offsets 4, 856 and 1708 from the
        // start of the block.
        uint requestedSize = 4 + Count * 852;
        result = (sbyte*)QSSYS_RawAllocBasic(requestedSize, Desc);
        temp = result + 4;
        for (i = 0; i < Count; ++i)
            @new(852, temp + i * 852);
        *(uint*)result = Count;
        pResult = (PlaybackParam*)temp;
        return pResult;
    }

    internal static unsafe std.wq** plp(std.wq** _Val)
    {
        // Identity helper: the value is passed through unchanged.
        std.wq** __result = _Val;
        return __result;
    }

    internal static unsafe void plq(std.xj* _Al, std.wq** _Ptr)
    {
        // Destroys the element at _Ptr through pnz and pot; pot has an empty body, so for this
        // pointer element type no action is taken.
        pnz((std.xr*)_Al, _Ptr);
    }

    internal static unsafe LorraVel.VirtualMatrix.CqsRxStream** plr(LorraVel.VirtualMatrix.CqsRxStream** _Val)
    {
        LorraVel.VirtualMatrix.CqsRxStream** __result = _Val;
        return __result;
    }

    internal static unsafe void pls(std.xj* _Al, LorraVel.VirtualMatrix.CqsRxStream** _Ptr)
    {
        // Goes through poa to pou, whose body is empty, so no action is taken.
        poa((std.xr*)_Al, _Ptr);
    }

    internal static unsafe std.wv** plt(std.wv** _Val)
    {
        std.wv** __result = _Val;
        return __result;
    }

    internal static unsafe void plu(std.xl* _Al, std.wv** _Ptr)
    {
        // Ends in pov, whose body is empty.
        pob((std.xs*)_Al, _Ptr);
    }

    internal static unsafe LorraVel.VirtualMatrix.pa** plv(LorraVel.VirtualMatrix.pa** _Val)
    {
        LorraVel.VirtualMatrix.pa** __result = _Val;
        return __result;
    }

    internal static unsafe void plw(std.xl* _Al, LorraVel.VirtualMatrix.pa** _Ptr)
    {
        // Ends in pow, whose body is empty.
        poc((std.xs*)_Al, _Ptr);
    }

    internal static unsafe std.xb** plx(std.xb** _Val)
    {
        std.xb** __result = _Val;
        return __result;
    }

    internal static unsafe void ply(std.xn* _Al, std.xb** _Ptr)
    {
        // Ends in pox, whose body is empty.
        pod((std.xt*)_Al, _Ptr);
    }

    internal static unsafe std.vt* plz(std.vt* _Val)
    {
        std.vt* __result = _Val;
        return __result;
    }

    internal static unsafe void pma(std.xn* _Al, std.vt* _Ptr)
    {
        // Unlike the pointer cases, the chain poe, poy, ppf runs pdi on the element; the flags
        // value is 0, so the element is cleaned up in place and its memory is not freed.
        poe((std.xt*)_Al, _Ptr);
    }

    internal static unsafe std.xg** pmb(std.xg** _Val)
    {
        std.xg** __result = _Val;
        return __result;
    }

    internal static unsafe void pmc(std.xp* _Al, std.xg** _Ptr)
    {
        // Ends in poz, whose body is empty.
        pof((std.xu*)_Al, _Ptr);
    }

    internal static unsafe std.vx* pmd(std.vx* _Val)
    {
        std.vx* __result = _Val;
        return __result;
    }

    internal static unsafe void pme(std.xp* _Al, std.vx* _Ptr)
    {
        // Chain pog, ppa, ppg runs pdp on the element with flags 0, so storage is kept.
        pog((std.xu*)_Al, _Ptr);
    }

    internal static unsafe void pmf(std.xj* _Al, std.wq** _Ptr, std.wq** _V0)
    {
        // Constructs at _Ptr from _V0 by way of poi and ppb; the value goes through the identity
        // helper poh twice along this path, so it arrives unchanged.
        poi((std.xr*)_Al, _Ptr, poh(_V0));
    }

    internal static unsafe void pmg(std.xl* _Al, std.wv** _Ptr, std.wv** _V0)
    {
        // Same pattern as pmf for wv pointers: routed via pok and ppc with the identity poj.
        pok((std.xs*)_Al, _Ptr, poj(_V0));
    }

    internal static unsafe void pmh(std.xn* _Al, std.xb** _Ptr, std.xb** _V0)
    {
        // Construction for xb pointers, routed via pom and ppd.
        pom((std.xt*)_Al, _Ptr, pol(_V0));
    }

    internal static unsafe void pmj(std.xp* _Al, std.xg** _Ptr, std.xg** _V0)
    {
        // Construction for xg pointers, routed via poo and ppe.
        poo((std.xu*)_Al, _Ptr, pon(_V0));
    }

    internal static unsafe std.wq* pmk(uint _Count, std.wq* __unnamed001)
    {
        void* _Ptr = null;
        // A zero count returns null at once, without allocating and without calling tiz.
        if (_Count == 0)
            return (std.wq*)0;
        // 357913941 * 12 = 4294967292 still fits in a uint, while 357913942 * 12 would wrap past
        // 4294967295, so this bound keeps the size calculation from overflowing; for example 5
        // elements ask @new for 60 bytes.
        if (_Count <= 357913941)
        {
            _Ptr = @new(_Count * 12);
            if (_Ptr != null)
                return (std.wq*)_Ptr;
        }
        // Reached when the count is over the limit or @new returned null; tiz is called, and if it
        // returns, null is returned.
        tiz();
        return (std.wq*)0;
    }

    internal static unsafe std.wv* pml(uint _Count, std.wv* __unnamed001)
    {
        void* _Ptr = null;
        if (_Count == 0)
            return (std.wv*)0;
        if (_Count <= 357913941)
        {
            // Same 12-byte element size and limit as pmk, here for wv nodes.
            _Ptr = @new(_Count * 12);
            if (_Ptr != null)
                return (std.wv*)_Ptr;
        }
        tiz();
        return (std.wv*)0;
    }

    internal static unsafe std.xb* pmm(uint _Count, std.xb* __unnamed001)
    {
        void* _Ptr = null;
        if (_Count == 0)
            return (std.xb*)0;
        // 214748364 * 20 = 4294967280 fits in a uint, and one more element would wrap, so this is
        // the largest count for 20-byte nodes; for example 3 elements ask for 60 bytes.
        if (_Count <= 214748364)
        {
            _Ptr = @new(_Count * 20);
            if (_Ptr != null)
                return (std.xb*)_Ptr;
        }
        tiz();
        return (std.xb*)0;
    }

    internal static unsafe std.xg* pmn(uint _Count, std.xg* __unnamed001)
    {
        void* _Ptr = null;
        if (_Count == 0)
            return (std.xg*)0;
        if (_Count <= 214748364)
        {
            // Same 20-byte element size and limit as pmm, here for xg nodes.
            _Ptr = @new(_Count * 20);
            if (_Ptr != null)
                return (std.xg*)_Ptr;
        }
        tiz();
        return (std.xg*)0;
    }

    internal static unsafe std.wq* pmv(std.vj* _Left)
    {
        // Returns the node pointer held in the iterator, without checking it or the owning list.
        std.wq* __result = _Left->_Ptr;
        return __result;
    }

    internal static unsafe std.wv* pmw(std.vk* _Left)
    {
        std.wv* __result = _Left->_Ptr;
        return __result;
    }

    internal static unsafe std.xb* pmx(std.vo* _Left)
    {
        std.xb* __result = _Left->_Ptr;
        return __result;
    }

    internal static unsafe std.xg* pmy(std.vp* _Left)
    {
        std.xg* __result = _Left->_Ptr;
        return __result;
    }

    internal static unsafe uint pnd(std.xj* _Left)
    {
        // Each of pnd, pne, pnf and png reaches a constant through two forwarding calls: 357913941
        // for the 12-byte node types and 214748364 for the 20-byte ones, the same limits that pmk
        // through pmn check before allocating.
        uint __result = pnh((std.xr*)_Left);
        return __result;
    }

    internal static unsafe uint pne(std.xl* _Left)
    {
        uint __result = pni((std.xs*)_Left);
        return __result;
    }

    internal static unsafe uint pnf(std.xn* _Left)
    {
        uint __result = pnj((std.xt*)_Left);
        return __result;
    }

    internal static unsafe uint png(std.xp* _Left)
    {
        uint __result = pnk((std.xu*)_Left);
        return __result;
    }

    internal static unsafe uint pnh(std.xr* _Al)
    {
        uint __result = pnl(_Al);
        return __result;
    }

    internal static unsafe uint pni(std.xs* _Al)
    {
        uint __result = pnm(_Al);
        return __result;
    }

    internal static unsafe uint pnj(std.xt* _Al)
    {
        uint __result = pnn(_Al);
        return __result;
    }

    internal static unsafe uint pnk(std.xu* _Al)
    {
        uint __result = pno(_Al);
        return __result;
    }

    internal static unsafe uint pnl(std.xr* __unnamed000)
    {
        uint __result = 357913941;
        return __result;
    }

    internal static unsafe uint pnm(std.xs* __unnamed000)
    {
        uint __result = 357913941;
        return __result;
    }

    internal static unsafe uint pnn(std.xt* __unnamed000)
    {
        uint __result = 214748364;
        return __result;
    }

    internal static unsafe uint pno(std.xu* __unnamed000)
    {
        uint __result = 214748364;
        return __result;
    }

    internal static unsafe LorraVel.VirtualMatrix.CqsRxStream** pnr(LorraVel.VirtualMatrix.CqsRxStream** _Arg)
    {
        // Identity forwarding: the argument is returned unchanged.
        LorraVel.VirtualMatrix.CqsRxStream** __result = _Arg;
        return __result;
    }

    internal static unsafe LorraVel.VirtualMatrix.pa** pnt(LorraVel.VirtualMatrix.pa** _Arg)
    {
        LorraVel.VirtualMatrix.pa** __result = _Arg;
        return __result;
    }

    internal static unsafe std.vt* pnv(std.vt* _Arg)
    {
        std.vt* __result = _Arg;
        return __result;
    }

    internal static unsafe std.vx* pnx(std.vx* _Arg)
    {
        std.vx* __result = _Arg;
        return __result;
    }

    internal static unsafe void pnz(std.xr* _Al, std.wq** _Ptr)
    {
        pot(_Al, _Ptr);
    }

    internal static unsafe void poa(std.xr* _Al, LorraVel.VirtualMatrix.CqsRxStream** _Ptr)
    {
        pou(_Al, _Ptr);
    }

    internal static unsafe void pob(std.xs* _Al, std.wv** _Ptr)
    {
        pov(_Al, _Ptr);
    }

    internal static unsafe void poc(std.xs* _Al, LorraVel.VirtualMatrix.pa** _Ptr)
    {
        pow(_Al, _Ptr);
    }

    internal static unsafe void pod(std.xt* _Al, std.xb** _Ptr)
    {
        pox(_Al, _Ptr);
    }

    internal static unsafe void poe(std.xt* _Al, std.vt* _Ptr)
    {
        poy(_Al, _Ptr);
    }

    internal static unsafe void pof(std.xu* _Al, std.xg** _Ptr)
    {
        poz(_Al, _Ptr);
    }

    internal static unsafe void pog(std.xu* _Al, std.vx* _Ptr)
    {
        ppa(_Al, _Ptr);
    }

    internal static unsafe std.wq** poh(std.wq** _Arg)
    {
        std.wq** __result = _Arg;
        return __result;
    }

    internal static unsafe void poi(std.xr* _Al, std.wq** _Ptr, std.wq** _V0)
    {
        // ppb receives _V0 through poh, which does not change the value.
        ppb(_Al, _Ptr, poh(_V0));
    }

    internal static unsafe std.wv** poj(std.wv** _Arg)
    {
        std.wv** __result = _Arg;
        return __result;
    }

    internal static unsafe void pok(std.xs* _Al, std.wv** _Ptr, std.wv** _V0)
    {
        ppc(_Al, _Ptr, poj(_V0));
    }

    internal static unsafe std.xb** pol(std.xb** _Arg)
    {
        std.xb** __result = _Arg;
        return __result;
    }

    internal static unsafe void pom(std.xt* _Al, std.xb** _Ptr, std.xb** _V0)
    {
        ppd(_Al, _Ptr, pol(_V0));
    }

    internal static unsafe std.xg** pon(std.xg** _Arg)
    {
        std.xg** __result = _Arg;
        return __result;
    }

    internal static unsafe void poo(std.xu* _Al, std.xg** _Ptr, std.xg** _V0)
    {
        ppe(_Al, _Ptr, pon(_V0));
    }

    internal static unsafe void pop(std.xj* _Al, LorraVel.VirtualMatrix.CqsRxStream** _Ptr, LorraVel.VirtualMatrix.CqsRxStream** _V0)
    {
        // Routed via pph, then ppl, with _V0 passed through the identity pnr.
        pph((std.xr*)_Al, _Ptr, pnr(_V0));
    }

    internal static unsafe void poq(std.xl* _Al, LorraVel.VirtualMatrix.pa** _Ptr, LorraVel.VirtualMatrix.pa** _V0)
    {
        ppi((std.xs*)_Al, _Ptr, pnt(_V0));
    }

    internal static unsafe void por(std.xn* _Al, std.vt* _Ptr, std.vt* _V0)
    {
        // Routed via ppj, then ppn, with the identity pnv.
        ppj((std.xt*)_Al, _Ptr, pnv(_V0));
    }

    internal static unsafe void pos(std.xp* _Al, std.vx* _Ptr, std.vx* _V0)
    {
        ppk((std.xu*)_Al, _Ptr, pnx(_V0));
    }

    internal static unsafe void pot(std.xr* __unnamed000, std.wq** _Ptr)
    {
    }

    internal static unsafe void pou(std.xr* __unnamed000, LorraVel.VirtualMatrix.CqsRxStream** _Ptr)
    {
    }

    internal static unsafe void pov(std.xs* __unnamed000, std.wv** _Ptr)
    {
    }

    internal static unsafe void pow(std.xs* __unnamed000, LorraVel.VirtualMatrix.pa** _Ptr)
    {
    }

    internal static unsafe void pox(std.xt* __unnamed000, std.xb** _Ptr)
    {
    }

    internal static unsafe void poy(std.xt* __unnamed000, std.vt* _Ptr)
    {
        // Flags 0 tells ppf to clean up the element without deleting it.
        ppf(_Ptr, 0);
    }

    internal static unsafe void poz(std.xu* __unnamed000, std.xg** _Ptr)
    {
    }

    internal static unsafe void ppa(std.xu* __unnamed000, std.vx* _Ptr)
    {
        ppg(_Ptr, 0);
    }

    internal static unsafe void* ppf(std.vt* _This, uint _Flags)
    {
        // pdi always runs first; bit 0 of _Flags then decides whether the memory is also freed, so
        // 1 cleans up and frees while 0 only cleans up.
        pdi(_This);
        if ((_Flags & 1) != 0)
            delete(_This);
        // The same address is returned whether or not it was freed, so after a call with bit 0 set
        // it must not be dereferenced.
        return _This;
    }

    internal static unsafe void* ppg(std.vx* _This, uint _Flags)
    {
        // Same two-step teardown as ppf, with pdp and the bit 0 delete.
        pdp(_This);
        if ((_Flags & 1) != 0)
            delete(_This);
        return _This;
    }

    internal static unsafe void pph(std.xr* _Al, LorraVel.VirtualMatrix.CqsRxStream** _Ptr, LorraVel.VirtualMatrix.CqsRxStream** _V0)
    {
        ppl(_Al, _Ptr, pnr(_V0));
    }

    internal static unsafe void ppi(std.xs* _Al, LorraVel.VirtualMatrix.pa** _Ptr, LorraVel.VirtualMatrix.pa** _V0)
    {
        ppm(_Al, _Ptr, pnt(_V0));
    }

    internal static unsafe void ppj(std.xt* _Al, std.vt* _Ptr, std.vt* _V0)
    {
        ppn(_Al, _Ptr, pnv(_V0));
    }

    internal static unsafe void ppk(std.xu* _Al, std.vx* _Ptr, std.vx* _V0)
    {
        ppo(_Al, _Ptr, pnx(_V0));
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.vt* phb(std.vt* __result, std.vt* A_0)
    {
        // Copies from A_0 into __result through the two-argument pdj, with both viewed as the base
        // type vu, and returns __result.
        pdj((std.vu*)__result, (std.vu*)A_0);
        return __result;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.vx* phe(std.vx* __result, std.vx* A_0)
    {
        // Copies A_0 into __result through the two-argument pdq and returns __result.
        pdq((std.vy*)__result, (std.vy*)A_0);
        return __result;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool pps(LorraVel.VirtualMatrix.CqsSynchronize* _Handle, int timeOut)
    {
        // The handle is opened again through quz on every call, using mName and two false flags,
        // and stored in _mHandle before the wait, so later calls such as ppt act on the newest
        // handle.
        _Handle->_mHandle = quz(false, false, _Handle->mName);
        // timeOut is cast to uint, so -1 becomes 4294967295; the result of qvd on the stored
        // handle is returned unchanged.
        bool __result = qvd(_Handle->_mHandle, (uint)timeOut);
        return __result;
    }

    internal static unsafe void ppt(LorraVel.VirtualMatrix.CqsSynchronize* _Handle)
    {
        // qva is called on the handle before qve, and both run before the field is cleared.
        qva(_Handle->_mHandle);
        qve(_Handle->_mHandle);
        // Zeroing _mHandle after use means the next pps call starts from a cleared field.
        _Handle->_mHandle = 0;
    }

    internal static unsafe s_QS_MoreInfoInitialize* ppu(CqRecorder* _this)
    {
        // Plain accessor returning the stored _PlaybackRecorderMoreInitPos pointer.
        s_QS_MoreInfoInitialize* __result = _this->_PlaybackRecorderMoreInitPos;
        return __result;
    }

    internal static unsafe void ppx(LorraVel.VirtualMatrix.CqsRecorder* _this, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool toForward)
    {
        // Stores the flag as given, with no other side effect.
        _this->_IsRunInJX = toForward;
    }

    internal static unsafe sbyte* ppy(LorraVel.VirtualMatrix.CqsRecorder* _this)
    {
        sbyte* __result = _this->mName2;
        // Returns the internal mName2 pointer itself, not a copy, so the caller sees later changes
        // to that buffer.
        return __result;
    }

    internal static unsafe ulong ppz(LorraVel.VirtualMatrix.CqsRecorder* _this)
    {
        ulong __result = _this->_StartPtsOffsetPosition;
        return __result;
    }

    internal static unsafe LorraVel.VirtualMatrix.CqsMonitor* pqa(LorraVel.VirtualMatrix.CqsRect* _this)
    {
        LorraVel.VirtualMatrix.CqsMonitor* __result = _this->mMonitor;
        return __result;
    }

    internal static unsafe LorraVel.VirtualMatrix.CqsLogin.Status pqb(LorraVel.VirtualMatrix.CqsLogin* _This)
    {
        LorraVel.VirtualMatrix.CqsLogin.Status __result = _This->_Status;
        return __result;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool pqc(LorraVel.VirtualMatrix.devaddcomp* __unnamed000, s_QS_DeviceAddress* lhs, s_QS_DeviceAddress* rhs)
    {
        // Compares the first 20 bytes of the two addresses as unsigned bytes; if the first
        // differing byte is 0x01 on the left and 0x02 on the right, the result is true, and equal
        // addresses give false in both directions, so this acts as a strict less-than for
        // ordering.
        bool __result = memcmp(lhs, rhs, 20) < 0;
        return __result;
    }

    internal static unsafe void pqd(std.yl* A_0)
    {
        // Views A_0 as yu and passes it to pqs.
        pqs((std.yu*)A_0);
    }

    internal static unsafe void pqe(std.ym* A_0)
    {
        // pqe, pqg and pqi, and likewise pqf, pqh and pqj, form chains of casts that end in pqk or
        // pql, each of which calls mkh on the _Iterator_base12 view.
        pqg((std.yo*)A_0);
    }

    internal static unsafe void pqf(std.yn* A_0)
    {
        pqh((std.yp*)A_0);
    }

    internal static unsafe void pqg(std.yo* A_0)
    {
        pqi((std.yq*)A_0);
    }

    internal static unsafe void pqh(std.yp* A_0)
    {
        pqj((std.yr*)A_0);
    }

    internal static unsafe void pqi(std.yq* A_0)
    {
        pqk((std.ys*)A_0);
    }

    internal static unsafe void pqj(std.yr* A_0)
    {
        pql((std.yt*)A_0);
    }

    internal static unsafe void pqk(std.ys* A_0)
    {
        mkh((std._Iterator_base12*)A_0);
    }

    internal static unsafe void pql(std.yt* A_0)
    {
        mkh((std._Iterator_base12*)A_0);
    }

    internal static unsafe LorraVel.VirtualMatrix.MacroCommandForRestart* pqu(std.ym* A_0)
    {
        // Obtains the MacroCommandForRestart pointer by passing the iterator to prs as yo.
        LorraVel.VirtualMatrix.MacroCommandForRestart* __result = prs((std.yo*)A_0);
        return __result;
    }

    internal static unsafe std.ym* pqv(std.ym* A_0)
    {
        // Moves A_0 in place through prt and then returns A_0 itself rather than a copy.
        prt((std.yo*)A_0);
        std.ym* __result = A_0;
        return __result;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool pqw(std.yo* A_0, std.yo* _Right)
    {
        // Returns the logical negation of pru for the same pair of arguments.
        bool __result = !pru(A_0, _Right);
        return __result;
    }

    internal static unsafe void pqz(std.oy* A_0)
    {
        // Forwards A_0, viewed as op, to prk.
        prk((std.op*)A_0);
    }

    internal static unsafe void pra(std.yv* A_0)
    {
        pre((std.yx*)A_0);
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.yp* prc(std.yp* __result, std.yp* A_0)
    {
        // Copies A_0 into __result through prf, with both viewed as yr.
        prf((std.yr*)__result, (std.yr*)A_0);
        return __result;
    }

    internal static unsafe void prd(std.lk* A_0)
    {
        pry((std.le*)A_0);
    }

    internal static unsafe void pre(std.yx* A_0)
    {
        prq((std.za*)A_0);
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.yt* prg(std.yt* __result, std.yt* A_0)
    {
        // Copies the _Iterator_base12 part from A_0 into __result through the two-argument mkf.
        mkf((std._Iterator_base12*)__result, (std._Iterator_base12*)A_0);
        return __result;
    }

    internal static unsafe void prh(std.lz* A_0)
    {
        psc((std.lz*)A_0);
    }

    internal static unsafe std.oy* pri(std.oy* __result, std.yy* _Al)
    {
        // Builds __result from the allocator through psd, then returns it.
        psd((std.op*)__result, _Al);
        return __result;
    }

    internal static unsafe std.yy* prj(std.yy* _Left)
    {
        return _Left;
    }

    internal static unsafe std.yu* prl(std.yu* __result, LorraVel.VirtualMatrix.devaddcomp* _Parg, std.yz* _Al)
    {
        // The comparator argument reaches psk, but psk ignores it and builds __result only from
        // _Al through ptb.
        psk((std.yv*)__result, _Parg, _Al);
        return __result;
    }

    internal static unsafe std.yz* prp(std.yz* _Left)
    {
        return _Left;
    }

    internal static unsafe std.ym* prr(std.ym* __result, std.oi* _Pnode, std.oj* _Plist)
    {
        // Initializes the iterator with the node and its owner through psn, then pti.
        psn((std.yo*)__result, _Pnode, _Plist);
        return __result;
    }

    internal static unsafe void prv(std.jf* A_0)
    {
        pso((std.jf*)A_0);
    }

    internal static unsafe std.lk* prw(std.lk* __result, std.zb* _Al)
    {
        psp((std.le*)__result, _Al);
        return __result;
    }

    internal static unsafe std.zb* prx(std.zb* _Left)
    {
        return _Left;
    }

    internal static unsafe void prz(std.oj* A_0)
    {
        // prz, psa and psb each pass their container, as _Container_base12, to tip.
        tip((std._Container_base12*)A_0);
    }

    internal static unsafe void psa(std.zc* A_0)
    {
        tip((std._Container_base12*)A_0);
    }

    internal static unsafe void psb(std.lb* A_0)
    {
        tip((std._Container_base12*)A_0);
    }

    internal static unsafe void psc(std.lz* A_0)
    {
        // tiq runs on the container before any link or size is touched.
        tiq((std._Container_base12*)A_0);
        std.oi* erased;
        // Keeps the first node after the head, then points both head links back at the head and
        // sets the size to zero, so the container is already empty before any node is released.
        erased = *nfp((std.oi*)A_0->_Myhead);
        *nfp((std.oi*)A_0->_Myhead) = A_0->_Myhead;
        *nfq((std.oi*)A_0->_Myhead) = A_0->_Myhead;
        A_0->_Mysize = 0;
        // Walks the detached ring until it returns to the head; for head, A, B the loop releases A
        // and then B, and an empty list releases nothing.
        while (!(erased == A_0->_Myhead))
        {
            // The next link is read before pss releases the current node, so the walk never reads
            // a link from a node that has already been released.
            std.oi* next = *nfp((std.oi*)erased);
            pss((std.oy*)A_0, erased);
            erased = next;
        }
    }

    internal static unsafe std.yv* psk(std.yv* __result, LorraVel.VirtualMatrix.devaddcomp* __unnamed000, std.yz* _Al)
    {
        ptb((std.yx*)__result, _Al);
        return __result;
    }

    internal static unsafe std.yo* psn(std.yo* __result, std.oi* _Pnode, std.oj* _Plist)
    {
        pti((std.yq*)__result, _Pnode, _Plist);
        return __result;
    }

    internal static unsafe void pso(std.jf* A_0)
    {
        // Same clear pattern as psc, using mus and mut for the head links and ptm to release each
        // node.
        tiq((std._Container_base12*)A_0);
        std.la* erased;
        erased = *mus((std.la*)A_0->_Myhead);
        *mus((std.la*)A_0->_Myhead) = A_0->_Myhead;
        *mut((std.la*)A_0->_Myhead) = A_0->_Myhead;
        A_0->_Mysize = 0;
        while (!(erased == A_0->_Myhead))
        {
            // The successor is taken before ptm releases the node.
            std.la* next = *mus((std.la*)erased);
            ptm((std.lk*)A_0, erased);
            erased = next;
        }
    }

    internal static unsafe std.oi* psu(std.op* _Al)
    {
        // Gets a node pointer from nhe with two zero arguments.
        std.oi* __result = nhe(_Al, 0, 0);
        return __result;
    }

}
