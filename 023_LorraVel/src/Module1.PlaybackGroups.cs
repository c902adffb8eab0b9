/*
 * Gives managed code direct access to native playback, monitor and recorder objects by reading
 * fields at fixed byte offsets, and keeps the doubly linked ring lists that hold monitor pointers
 * and other entries. Each list object holds its head node pointer at byte 4 and its element count
 * at byte 8. Each node holds its next link at byte 0, its previous link at byte 4 and its payload
 * from byte 8. The clear routines, the node allocators with their size limits and the element
 * teardown go through chains of casting wrappers that end in shared helpers such as mkh, mkf, tiq
 * and @delete. Recorder helpers copy strings into fixed buffers and hand termination results to
 * the thread pool.
 */
#pragma warning disable 1591

    using System;
    using System.Runtime.InteropServices;
    using LorraVel.ManagedUtil;
    using LorraVel.VirtualMatrix;

    internal unsafe partial class Module1
    {
        // Methods
        internal static uint nqt(CqsRect* self)
        {
            // Reads the 32-bit integer at byte offset 0x30 and reinterprets its bits as unsigned,
            // so a stored -1 comes back as 0xFFFFFFFF rather than failing.
            return (uint) *(((int*) ((byte*) self + 0x30)));
        }

        /// <summary>
        /// Same unsigned reinterpretation as nqt, but for the field at 0x57c; no check is made that
        /// self is non-null before dereferencing.
        /// </summary>
        internal static uint nqu(CqsRect* self)
        {
            return (uint) *(((int*) ((byte*) self + 0x57c)));
        }

        /// <summary>
        /// nqv and nqw read neighbouring 4-byte fields at 0x4e0 and 0x4e4; nqv keeps the sign of
        /// the stored value while nqw returns the same bits as unsigned.
        /// </summary>
        internal static int nqv(CqsRxPlayback* self)
        {
            return *(((int*) ((byte*) self + 0x4e0)));
        }

        internal static uint nqw(CqsRxPlayback* self)
        {
            return (uint) *(((int*) ((byte*) self + 0x4e4)));
        }

        /// <summary>
        /// Indexes a table of rect pointers that starts at 0x454 with a 4-byte stride, so a rect
        /// value of 2 reads the pointer at 0x454 + 8 = 0x45c; the enum value is not range-checked
        /// and must stay inside the table.
        /// </summary>
        internal static CqsRect* nqx(CqsMonitor* self, e_QS_MonitorRect rect)
        {
            return *(((CqsRect**) ((byte*) self + 0x454 + (((int) rect) * 4))));
        }

        /// <summary>
        /// Treats a single byte at 0x884 as a flag, so any nonzero value, not only 1, yields true.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool nqy(CqsMonitor* self)
        {
            return (*((byte*) self + 0x884) != 0);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool nqz(CqsRxLiveVideo* self)
        {
            return (*((byte*) self + 0x5a9) != 0);
        }

        /// <summary>
        /// Each step of this chain only casts self to the next type and forwards it, so nrb, nrc,
        /// nrd and nre all end in one mkh call on the same address.
        /// </summary>
        internal static void nrb(std.qq* self)
        {
            nrc((std.qr*) self);
        }

        internal static void nrc(std.qr* self)
        {
            nrd((std.qs*) self);
        }

        internal static void nrd(std.qs* self)
        {
            nre((std.qt*) self);
        }

        internal static void nre(std.qt* self)
        {
            mkh((std._Iterator_base12*) self);
        }

        /// <summary>
        /// Forwards through nrh, nrj and nrl to mkh, the same cast-only pattern as the nrb chain.
        /// </summary>
        internal static void nrf(std.qu* self)
        {
            nrh((std.qv*) self);
        }

        /// <summary>
        /// Forwards self and other to nri and returns self so calls can be chained; an overload
        /// with the same name at a different signature takes a node and list instead.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal static std.qv* nrg(std.qv* self, std.qv* other)
        {
            nri((std.qw*) self, (std.qw*) other);
            return self;
        }

        internal static void nrh(std.qv* self)
        {
            nrj((std.qw*) self);
        }

        internal static void nrj(std.qw* self)
        {
            nrl((std.qx*) self);
        }

        /// <summary>
        /// Passes both objects to mkf and returns self; the single-argument overload further down
        /// passes only self to mkf.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal static std.qx* nrk(std.qx* self, std.qx* other)
        {
            mkf((std._Iterator_base12*) self, (std._Iterator_base12*) other);
            return self;
        }

        internal static void nrl(std.qx* self)
        {
            mkh((std._Iterator_base12*) self);
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal static std.qr* nrm(std.qr* self, std.qr* other)
        {
            nrn((std.qs*) self, (std.qs*) other);
            return self;
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal static std.qt* nro(std.qt* self, std.qt* other)
        {
            mkf((std._Iterator_base12*) self, (std._Iterator_base12*) other);
            return self;
        }

        /// <summary>
        /// Another cast-only chain, through nrq, nrr and nrs, ending in mkh on the unchanged
        /// address.
        /// </summary>
        internal static void nrp(std.qy* self)
        {
            nrq((std.qz*) self);
        }

        internal static void nrq(std.qz* self)
        {
            nrr((std.ra*) self);
        }

        internal static void nrr(std.ra* self)
        {
            nrs((std.rb*) self);
        }

        internal static void nrs(std.rb* self)
        {
            mkh((std._Iterator_base12*) self);
        }

        /// <summary>
        /// Returns the element count kept at byte 8 of the list, the same field nsa sets to zero
        /// when clearing.
        /// </summary>
        internal static uint nrx(std.qh* self)
        {
            return (uint) *(((int*) ((byte*) self + 8)));
        }

        /// <summary>
        /// Empties the list in two phases: it first detaches every node by pointing the head's next
        /// and previous links back at the head and zeroing the count, then walks the detached chain
        /// and frees each node through ntd.
        /// </summary>
        internal static void nsa(std.qh* self)
        {
            // tiq runs before any link is changed, so it sees the list still fully populated.
            tiq((std._Container_base12*) self);
            // The first real node is captured before the head is reset, because after the reset
            // the head no longer leads to the old chain.
            std.rg* node = *ntg(*((std.rg**) ((byte*) self + 4)));
            *ntg(*((std.rg**) ((byte*) self + 4))) = *((std.rg**) ((byte*) self + 4));
            *nth(*((std.rg**) ((byte*) self + 4))) = *((std.rg**) ((byte*) self + 4));
            *((int*) ((byte*) self + 8)) = 0;
            // The old nodes still end with a link back to the head, so the walk stops on reaching
            // it; for an empty list the head's next is the head itself and the loop body never
            // runs.
            while (node != *((std.rg**) ((byte*) self + 4)))
            {
                // next is read before ntd releases node, since the node's memory cannot be read
                // after it is freed.
                std.rg* next = *ntg(node);
                ntd((std.rd*) self, node);
                node = next;
            }
        }

        internal static CqsMonitor** nsb(std.qq* self)
        {
            return nsd((std.qr*) self);
        }

        internal static std.qq* nsc(std.qq* self)
        {
            nse((std.qr*) self);
            return self;
        }

        /// <summary>
        /// Returns the logical negation of ntk(self, _Right): true exactly when ntk returns false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool nsf(std.qr* self, std.qr* _Right)
        {
            int differs;
            if (!ntk(self, _Right))
            {
                differs = 1;
            }
            else
            {
                differs = 0;
            }
            return (differs != 0);
        }

        /// <summary>
        /// Reads the unsigned count at byte 8 of a std.jf object, the same offset the list types
        /// use for their element count.
        /// </summary>
        internal static uint nsi(std.jf* self)
        {
            return (uint) *(((int*) ((byte*) self + 8)));
        }

        /// <summary>
        /// Negates ntm(self, _Right) in the same way nsf negates ntk.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool nsl(std.qv* self, std.qv* _Right)
        {
            int differs;
            if (!ntm(self, _Right))
            {
                differs = 1;
            }
            else
            {
                differs = 0;
            }
            return (differs != 0);
        }

        internal static s_QS_MonitorTextSettings* nsm(std.qu* self)
        {
            return nsj((std.qv*) self);
        }

        internal static std.qu* nsn(std.qu* self)
        {
            nsk((std.qv*) self);
            return self;
        }

        internal static std.qq* nst(std.qy* self)
        {
            return ntv((std.qz*) self);
        }

        internal static std.qy* nsu(std.qy* self)
        {
            ntw((std.qz*) self);
            return self;
        }

        /// <summary>
        /// Negates ntx(self, _Right), following the nsf pattern.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool nsv(std.qz* self, std.qz* _Right)
        {
            int differs;
            if (!ntx(self, _Right))
            {
                differs = 1;
            }
            else
            {
                differs = 0;
            }
            return (differs != 0);
        }

        internal static void nsw(std.rd* self)
        {
            ntf((std.ri*) self);
        }

        internal static void nsx(std.re* self)
        {
            nts((std.rm*) self);
        }

        /// <summary>
        /// Fills result with the head node read from byte 4 and with self as the owning container,
        /// so the returned object starts at the same node nsa treats as the ring's head.
        /// </summary>
        internal static std.rf* nsy(std.qh* self, std.rf* result)
        {
            nul(result, *((std.rg**) ((byte*) self + 4)), (std.rj*) self);
            return result;
        }

        /// <summary>
        /// Only delegates to nsa, so it has the same two-phase clearing behaviour and leaves the
        /// count at zero.
        /// </summary>
        internal static void nta(std.qh* self)
        {
            nsa(self);
        }

        internal static std.rd* ntc(std.rd* self, std.rh* _Al)
        {
            nua((std.ri*) self, _Al);
            return self;
        }

        internal static std.rh* nte(std.rh* self)
        {
            return self;
        }

        /// <summary>
        /// A node's next link lives at byte 0, so the node address itself is returned reinterpreted
        /// as the address of that link.
        /// </summary>
        internal static std.rg** ntg(std.rg* _Pnode)
        {
            return (std.rg**) _Pnode;
        }

        /// <summary>
        /// Returns the address of the previous link at byte 4, which nsa rewrites to point at the
        /// head.
        /// </summary>
        internal static std.rg** nth(std.rg* _Pnode)
        {
            return (std.rg**) ((byte*) _Pnode + 4);
        }

        /// <summary>
        /// The payload slot of a monitor-list node starts at byte 8, after the two 4-byte links;
        /// with one 4-byte pointer this gives the 12-byte node that nwd allocates per element.
        /// </summary>
        internal static CqsMonitor** nti(std.rg* _Pnode)
        {
            return (CqsMonitor**) ((byte*) _Pnode + 8);
        }

        /// <summary>
        /// Overload that takes a node and list and forwards them, with self, to the matching nrm
        /// overload, returning self.
        /// </summary>
        internal static std.qq* ntj(std.qq* self, std.rg* _Pnode, std.rj* _Plist)
        {
            nrm((std.qr*) self, _Pnode, _Plist);
            return self;
        }

        internal static std.rg* ntl(std.qs* self)
        {
            return *(((std.rg**) ((byte*) self + 8)));
        }

        internal static std.qu* ntn(std.qu* self, std.la* _Pnode, std.lb* _Plist)
        {
            nrg((std.qv*) self, _Pnode, _Plist);
            return self;
        }

        /// <summary>
        /// Same construction as nsy, but for the list type whose nodes are read through ntt and
        /// nuy; the head is again taken from byte 4.
        /// </summary>
        internal static std.rk* nto(std.rc* self, std.rk* result)
        {
            num(result, *((std.ro**) ((byte*) self + 4)), (std.rn*) self);
            return result;
        }

        internal static void ntp(std.rc* self)
        {
            nuf(self);
        }

        internal static std.re* ntq(std.re* self, std.rl* _Al)
        {
            nug((std.rm*) self, _Al);
            return self;
        }

        internal static std.rl* ntr(std.rl* self)
        {
            return self;
        }

        /// <summary>
        /// ntt and nuy mirror ntg and nth for this node type, with the next link at byte 0 and the
        /// previous link at byte 4.
        /// </summary>
        internal static std.ro** ntt(std.ro* _Pnode)
        {
            return (std.ro**) _Pnode;
        }

        internal static std.qy* ntu(std.qy* self, std.ro* _Pnode, std.rn* _Plist)
        {
            nuk((std.qz*) self, _Pnode, _Plist);
            return self;
        }

        internal static void nty(std.rj* self)
        {
            tip((std._Container_base12*) self);
        }

        internal static void ntz(std.rn* self)
        {
            tip((std._Container_base12*) self);
        }

        internal static std.rp* nud(std.ri* self, std.rp* result)
        {
            nup(result);
            return result;
        }

        internal static void nue(std.rp* self, std.rg* _Ptr, uint _Count)
        {
            nuq((std.rr*) self, _Ptr, _Count);
        }

        /// <summary>
        /// Node-and-list overload of nrm; it forwards to nrn and returns self, unlike the
        /// two-argument overload that copies from another object.
        /// </summary>
        internal static std.qr* nrm(std.qr* self, std.rg* _Pnode, std.rj* _Plist)
        {
            nrn((std.qs*) self, _Pnode, _Plist);
            return self;
        }

        internal static std.qv* nrg(std.qv* self, std.la* _Pnode, std.lb* _Plist)
        {
            nri((std.qw*) self, _Pnode, _Plist);
            return self;
        }

        /// <summary>
        /// Clears its list with the same detach-then-free order as nsa, using ntt, nuy and nus in
        /// place of ntg, nth and ntd.
        /// </summary>
        internal static void nuf(std.rc* self)
        {
            tiq((std._Container_base12*) self);
            std.ro* node = *ntt(*((std.ro**) ((byte*) self + 4)));
            *ntt(*((std.ro**) ((byte*) self + 4))) = *((std.ro**) ((byte*) self + 4));
            *nuy(*((std.ro**) ((byte*) self + 4))) = *((std.ro**) ((byte*) self + 4));
            *((int*) ((byte*) self + 8)) = 0;
            while (node != *((std.ro**) ((byte*) self + 4)))
            {
                std.ro* next = *ntt(node);
                nus((std.re*) self, node);
                node = next;
            }
        }

        /// <summary>
        /// The payload of these nodes is an embedded object starting at byte 8, returned by address
        /// rather than read as a pointer.
        /// </summary>
        internal static std.qq* nuj(std.ro* _Pnode)
        {
            return (std.qq*) ((byte*) _Pnode + 8);
        }

        internal static std.qz* nuk(std.qz* self, std.ro* _Pnode, std.rn* _Plist)
        {
            nuz((std.ra*) self, _Pnode, _Plist);
            return self;
        }

        internal static std.rf* nul(std.rf* self, std.rg* _Pnode, std.rj* _Plist)
        {
            nva((std.qi*) self, _Pnode, _Plist);
            return self;
        }

        internal static std.rk* num(std.rk* self, std.ro* _Pnode, std.rn* _Plist)
        {
            nvb((std.qn*) self, _Pnode, _Plist);
            return self;
        }

        /// <summary>
        /// Calls nvd with both extra arguments null and returns the node it produces.
        /// </summary>
        internal static std.rg* nuo(std.ri* self)
        {
            return nvd(self, null, null);
        }

        internal static std.rp* nup(std.rp* self)
        {
            nve((std.rr*) self);
            return self;
        }

        internal static void nuq(std.rr* self, std.rg* _Ptr, uint UNREFERENCED_PARAMETER)
        {
            @delete((void*) _Ptr);
        }

        internal static std.ro* nuu(std.rm* self)
        {
            return nvf(self, null, null);
        }

        internal static std.rs* nuv(std.rm* self, std.rs* result)
        {
            nvg(result);
            return result;
        }

        internal static void nuw(std.rs* self, std.ro* _Ptr, uint _Count)
        {
            nvh((std.ru*) self, _Ptr, _Count);
        }

        internal static std.ro** nuy(std.ro* _Pnode)
        {
            return (std.ro**) ((byte*) _Pnode + 4);
        }

        /// <summary>
        /// Stores the node pointer in the first field before calling mqf with the list, so nwk
        /// later reads back exactly this node.
        /// </summary>
        internal static std.qi* nva(std.qi* self, std.rg* _Pnode, std.rj* _Plist)
        {
            *((std.rg**) self) = _Pnode;
            mqf((std._Iterator_base0*) self, (void*) _Plist);
            return self;
        }

        /// <summary>
        /// Same two steps as nva, for the other node type; nwl reads the stored node back from byte
        /// 0.
        /// </summary>
        internal static std.qn* nvb(std.qn* self, std.ro* _Pnode, std.rn* _Plist)
        {
            *((std.ro**) self) = _Pnode;
            mqf((std._Iterator_base0*) self, (void*) _Plist);
            return self;
        }

        /// <summary>
        /// Single-argument overload that passes only self to mkf, unlike the two-argument nro that
        /// also passes the source object.
        /// </summary>
        internal static std.qt* nro(std.qt* self)
        {
            mkf((std._Iterator_base12*) self);
            return self;
        }

        internal static std.qx* nrk(std.qx* self)
        {
            mkf((std._Iterator_base12*) self);
            return self;
        }

        internal static std.rb* nvc(std.rb* self)
        {
            mkf((std._Iterator_base12*) self);
            return self;
        }

        internal static std.rr* nve(std.rr* self)
        {
            return self;
        }

        internal static std.rs* nvg(std.rs* self)
        {
            nvk((std.ru*) self);
            return self;
        }

        internal static void nvh(std.ru* self, std.ro* _Ptr, uint UNREFERENCED_PARAMETER)
        {
            @delete((void*) _Ptr);
        }

        internal static std.rg* nvi(std.rp* self, uint _Count)
        {
            return nvl((std.rr*) self, _Count);
        }

        internal static std.ro* nvj(std.rs* self, uint _Count)
        {
            return nvm((std.ru*) self, _Count);
        }

        internal static std.ru* nvk(std.ru* self)
        {
            return self;
        }

        /// <summary>
        /// Ignores self and asks nwd for _Count nodes; nvm does the same through nwe.
        /// </summary>
        internal static std.rg* nvl(std.rr* self, uint _Count)
        {
            return nwd(_Count, null);
        }

        internal static std.ro* nvm(std.ru* self, uint _Count)
        {
            return nwe(_Count, null);
        }

        internal static std.rg** nvt(std.rg** _Val)
        {
            return _Val;
        }

        internal static void nvu(std.rp* self, std.rg** _Ptr)
        {
            nxa((std.rr*) self, _Ptr);
        }

        internal static CqsMonitor** nvv(CqsMonitor** _Val)
        {
            return _Val;
        }

        internal static void nvw(std.rp* self, CqsMonitor** _Ptr)
        {
            nxb((std.rr*) self, _Ptr);
        }

        internal static std.ro** nvx(std.ro** _Val)
        {
            return _Val;
        }

        internal static void nvy(std.rs* self, std.ro** _Ptr)
        {
            nxc((std.ru*) self, _Ptr);
        }

        internal static std.qq* nvz(std.qq* _Val)
        {
            return _Val;
        }

        internal static void nwa(std.rs* self, std.qq* _Ptr)
        {
            nxd((std.ru*) self, _Ptr);
        }

        internal static void nwb(std.rp* self, std.rg** _Ptr, std.rg** _V0)
        {
            nxf((std.rr*) self, _Ptr, nxe(_V0));
        }

        internal static void nwc(std.rs* self, std.ro** _Ptr, std.ro** _V0)
        {
            nxh((std.ru*) self, _Ptr, nxg(_V0));
        }

        /// <summary>
        /// Allocates _Count 12-byte nodes. A count of zero returns null without allocating, and
        /// counts above 0x15555555 go to tiz because 0x15555555 × 12 = 0xFFFFFFFC is the largest
        /// product that fits in 32 bits.
        /// </summary>
        internal static std.rg* nwd(uint _Count, std.rg* UNREFERENCED_PARAMETER)
        {
            void* memory = null;
            if (_Count != 0)
            {
                // With _Count = 0x15555556 the product would be 0x100000008, which would wrap to 8
                // and allocate far too little; this check sends such counts to tiz instead.
                if (0x15555555 < _Count)
                {
                    tiz();
                }
                else
                {
                    // The multiplication is done in uint, which is why the bound above must be
                    // checked first.
                    memory = @new(_Count * 12u);
                    if (memory == null)
                    {
                        tiz();
                    }
                }
            }
            return (std.rg*) memory;
        }

        /// <summary>
        /// Same scheme as nwd for 20-byte nodes: 0x0ccccccc × 20 = 0xFFFFFFF0 still fits, while
        /// 0x0ccccccd × 20 would wrap to 4.
        /// </summary>
        internal static std.ro* nwe(uint _Count, std.ro* UNREFERENCED_PARAMETER)
        {
            void* memory = null;
            if (_Count != 0)
            {
                if (0x0ccccccc < _Count)
                {
                    tiz();
                }
                else
                {
                    memory = @new(_Count * 20u);
                    if (memory == null)
                    {
                        tiz();
                    }
                }
            }
            return (std.ro*) memory;
        }

        internal static std.rg* nwk(std.qi* self)
        {
            return *((std.rg**) self);
        }

        internal static std.ro* nwl(std.qn* self)
        {
            return *((std.ro**) self);
        }

        internal static uint nwo(std.rp* self)
        {
            return nwq((std.rr*) self);
        }

        internal static uint nwp(std.rs* self)
        {
            return nwr((std.ru*) self);
        }

        internal static uint nwq(std.rr* _Al)
        {
            return nws(_Al);
        }

        internal static uint nwr(std.ru* _Al)
        {
            return nwt(_Al);
        }

        /// <summary>
        /// nws and nwt return the same limits that nwd and nwe check, so callers asking for the
        /// maximum size get a count that passes the allocator's test.
        /// </summary>
        internal static uint nws(std.rr* self)
        {
            return 0x15555555;
        }

        internal static uint nwt(std.ru* self)
        {
            return 0x0ccccccc;
        }

        internal static CqsMonitor** nww(CqsMonitor** _Arg)
        {
            return _Arg;
        }

        internal static std.qq* nwy(std.qq* _Arg)
        {
            return _Arg;
        }

        internal static void nxa(std.rr* _Al, std.rg** _Ptr)
        {
            nxk(_Al, _Ptr);
        }

        internal static void nxb(std.rr* _Al, CqsMonitor** _Ptr)
        {
            nxl(_Al, _Ptr);
        }

        internal static void nxc(std.ru* _Al, std.ro** _Ptr)
        {
            nxm(_Al, _Ptr);
        }

        internal static void nxd(std.ru* _Al, std.qq* _Ptr)
        {
            nxn(_Al, _Ptr);
        }

        internal static std.rg** nxe(std.rg** _Arg)
        {
            return _Arg;
        }

        internal static void nxf(std.rr* _Al, std.rg** _Ptr, std.rg** _V0)
        {
            nxo(_Al, _Ptr, nxe(_V0));
        }

        internal static std.ro** nxg(std.ro** _Arg)
        {
            return _Arg;
        }

        internal static void nxh(std.ru* _Al, std.ro** _Ptr, std.ro** _V0)
        {
            nxp(_Al, _Ptr, nxg(_V0));
        }

        internal static void nxi(std.rp* self, CqsMonitor** _Ptr, CqsMonitor** _V0)
        {
            nxr((std.rr*) self, _Ptr, nww(_V0));
        }

        internal static void nxj(std.rs* self, std.qq* _Ptr, std.qq* _V0)
        {
            nxs((std.ru*) self, _Ptr, nwy(_V0));
        }

        /// <summary>
        /// nxk, nxl and nxm take no action on the slot they receive, unlike nxn, which tears down
        /// its element.
        /// </summary>
        internal static void nxk(std.rr* self, std.rg** _Ptr)
        {
        }

        internal static void nxl(std.rr* self, CqsMonitor** _Ptr)
        {
        }

        internal static void nxm(std.ru* self, std.ro** _Ptr)
        {
        }

        /// <summary>
        /// Passes flags 0 to nxq, so the element at _Ptr has nrb run on it but its memory is not
        /// released here.
        /// </summary>
        internal static void nxn(std.ru* self, std.qq* _Ptr)
        {
            nxq(_Ptr, 0u);
        }

        internal static void* nxq(std.qq* self, uint flags)
        {
            nrb(self);
            if (((1 & flags) != 0))
            {
                @delete((void*) self);
            }
            return (void*) self;
        }

        internal static void nxr(std.rr* _Al, CqsMonitor** _Ptr, CqsMonitor** _V0)
        {
            nxt(_Al, _Ptr, nww(_V0));
        }

        internal static void nxs(std.ru* _Al, std.qq* _Ptr, std.qq* _V0)
        {
            nxu(_Al, _Ptr, nwy(_V0));
        }

        /// <summary>
        /// Two-argument overload that forwards to nrm with both objects cast and returns self for
        /// chaining.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal static std.qq* ntj(std.qq* self, std.qq* other)
        {
            nrm((std.qr*) self, (std.qr*) other);
            return self;
        }

        /// <summary>
        /// This handler and every other CqxPlaybackGroup handler through nyq have empty bodies, so
        /// they return immediately with any arguments, including null pointers, and change no
        /// state.
        /// </summary>
        internal static void nxz(CqxPlaybackGroup* self, e_CQ_RESULT result)
        {
        }

        internal static void nya(CqxPlaybackGroup* self)
        {
        }

        internal static void nyb(CqxPlaybackGroup* self)
        {
        }

        internal static void nyc(CqxPlaybackGroup* self, e_CQ_RESULT result)
        {
        }

        internal static void nyd(CqxPlaybackGroup* self)
        {
        }

        internal static void nye(CqxPlaybackGroup* self, uint nPlaybackId, e_CQ_RESULT result)
        {
        }

        internal static void nyf(CqxPlaybackGroup* self, uint nPlaybackId, e_CQ_RESULT result, s_QS_Frame* hPlaybackCurFrame, s_QS_DBPosition* pFoundPos, s_QS_Time* pEpisodeEndTime, s_QS_Time* pStartFromHereToSearchForNextEpisode)
        {
        }

        internal static void nyg(CqxPlaybackGroup* self, uint nPlaybackId, e_CQ_RESULT result, s_QS_Frame* hPlaybackCurFrame, [MarshalAs(UnmanagedType.U1)] bool bFoundExact, s_QS_DBPosition* pFoundPos)
        {
        }

        internal static void nyh(CqxPlaybackGroup* self, uint nPlaybackId, e_CQ_RESULT result, s_QS_Frame* hPlaybackCurFrame, [MarshalAs(UnmanagedType.U1)] bool bFoundExact, s_QS_DBPosition* pFoundPos)
        {
        }

        internal static void nyi(CqxPlaybackGroup* self, uint nPlaybackId, e_CQ_RESULT result)
        {
        }

        internal static void nyj(CqxPlaybackGroup* self, uint nPlaybackId, e_CQ_RESULT result)
        {
        }

        internal static void nyk(CqxPlaybackGroup* self, uint nPlaybackId, s_QS_VideoFormat* pNewVideoFormat)
        {
        }

        internal static void nyl(CqxPlaybackGroup* self, uint nPlaybackId, s_QS_Time* pTimeBeingAnalyzed, s_QS_DBPosition* pPositionBeingAnalyzed)
        {
        }

        internal static void nym(CqxPlaybackGroup* self, uint nPlaybackId, s_QS_MoreInfoPlaybackFrame* pMoreInfo)
        {
        }

        internal static void nyn(CqxPlaybackGroup* self, uint nPlaybackId, s_QS_MoreInfoConvertToFrame* pMoreInfo)
        {
        }

        internal static void nyo(CqxPlaybackGroup* self, uint nPlaybackId, PlaybackCurrentState eNewState)
        {
        }

        internal static void nyp(CqxPlaybackGroup* self)
        {
        }

        internal static void nyq(CqxPlaybackGroup* self)
        {
        }

        /// <summary>
        /// Reads the 4-byte field at 0x488 of the playback object and reinterprets it as unsigned.
        /// </summary>
        internal static uint nys(CqxPlayback* self)
        {
            return (uint) *(((int*) ((byte*) self + 0x488)));
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool nyt(CqsRxPlayback* self)
        {
            return (*((byte*) self + 0x4cd) != 0);
        }

        /// <summary>
        /// Returns the object's own address as an unsigned number rather than any field stored in
        /// it.
        /// </summary>
        internal static uint nyu(CqsPlaybackGroup* self)
        {
            return (uint) self;
        }

        /// <summary>
        /// nyv and nyw have empty bodies and ignore their playback and result arguments.
        /// </summary>
        internal static void nyv(CqsPlaybackGroup* self, CqxPlayback* pPlayback, e_CQ_RESULT result)
        {
        }

        internal static void nyw(CqsPlaybackGroup* self, CqxPlayback* pPlayback, e_CQ_RESULT result)
        {
        }

        /// <summary>
        /// Reads the output pointer stored at byte offset 20 of the audio output object.
        /// </summary>
        internal static s_QS_AudioOutput* nyx(CqAudioOutput* self)
        {
            return *(((s_QS_AudioOutput**) ((byte*) self + 20)));
        }

        /// <summary>
        /// Reads the playback pointer stored at 0x13c of the group and hands it, with the frame, to
        /// ovu, returning ovu's result unchanged.
        /// </summary>
        internal static e_CQ_RESULT nzf(CqsPlaybackGroup* self, CqsRxPlayback.Frame* pFrame)
        {
            return ovu(*((CqsRxPlayback**) ((byte*) self + 0x13c)), pFrame);
        }

        internal static void nzh(CqsPlaybackGroup* self, CqxPlayback* pPlayback)
        {
        }

        internal static void nzu(CqsPlaybackGroup* self, e_CQ_RESULT result)
        {
        }

        /// <summary>
        /// Builds a fresh result object from the group's native fields; nObjectContext and
        /// pNativePointer both carry the group's own address, and bDirectCallback is always set.
        /// </summary>
        internal static CqsInnerResult oaf(CqsPlaybackGroup* self, MQS_RESULT result)
        {
            CqsInnerResult innerResult = null;
            innerResult = new CqsInnerResult();
            innerResult.eReturnValue = result;
            innerResult.nObjectContext = (uint) self;
            // The handled request id comes from the 4-byte field at 0x138.
            innerResult.nHandledRequest = (uint) *(((int*) ((byte*) self + 0x138)));
            innerResult.pNativePointer = new IntPtr((void*) self);
            innerResult.bDirectCallback = true;
            // Any nonzero byte at 0xe0 marks the request as coming from a monitor; the monitor
            // context beside it at 0xe4 is copied whether or not the flag is set.
            innerResult.bInnerRequestByMonitor = (*((byte*) self + 0xe0) != 0);
            innerResult.nMonitorContext = (uint) *(((int*) ((byte*) self + 0xe4)));
            return innerResult;
        }

        internal static e_QS_GetFrameData oax(CqsRxPlayback* self)
        {
            return ((e_QS_GetFrameData) *(((int*) ((byte*) self + 0x558))));
        }

        /// <summary>
        /// Offset 300 is decimal, that is 0x12c, between the group fields at 0xe4 and 0x138 used by
        /// oaf.
        /// </summary>
        internal static e_QS_GetFrameData oay(CqsPlaybackGroup* self)
        {
            return ((e_QS_GetFrameData) *(((int*) ((byte*) self + 300))));
        }

        /// <summary>
        /// Reinterprets the int at 0xa4 as a Status value without checking that it is a defined
        /// member.
        /// </summary>
        internal static CqxPlaybackGroup.Status oaz(CqsPlaybackGroup* self)
        {
            return ((CqxPlaybackGroup.Status) *(((int*) ((byte*) self + 0xa4))));
        }

        /// <summary>
        /// Always returns 0 and never writes to lpszBuf, whatever nMsgID or nBufSize is.
        /// </summary>
        internal static int obk(CqRecorder* self, uint nMsgID, sbyte* lpszBuf, int nBufSize)
        {
            return 0;
        }

        internal static void obl(CqRecorder* self, e_QS_RESULT Result, s_QS_MoreInfoAlarm* pMoreInfo)
        {
        }

        internal static void ocp(CqRecorder* self, e_CQ_RESULT result)
        {
        }

        internal static void ocs(CqsRecorder* self, e_QS_RESULT Result)
        {
        }

        internal static void oct(CqsRecorder* self, s_QS_MoreInfoMonitorStopped* UNREFERENCED_PARAMETER)
        {
        }

        /// <summary>
        /// Copies the managed string into unmanaged memory as ANSI text and hands that pointer,
        /// with the buffer at 0xcac0, to nea; a null string gives a zero pointer, which is passed
        /// on unchanged.
        /// </summary>
        internal static void ocy(CqsRecorder* self, string srcChannelName)
        {
            sbyte* channelName = (sbyte*) Marshal.StringToHGlobalAnsi(srcChannelName).ToPointer();
            nea((a.lo*) ((byte*) self + 0xcac0), channelName);
        }

        /// <summary>
        /// Reads back an ANSI string from the same 0xcac0 buffer that ocy writes to, so it returns
        /// what nea stored there.
        /// </summary>
        internal static string ocz(CqsRecorder* self)
        {
            return Marshal.PtrToStringAnsi(new IntPtr((void*) ((byte*) self + 0xcac0)));
        }

        /// <summary>
        /// Same marshalling as ocy, but the target buffer is at 0xcbc5.
        /// </summary>
        internal static void oda(CqsRecorder* self, string dir)
        {
            nea((a.lo*) ((byte*) self + 0xcbc5), ((sbyte*) Marshal.StringToHGlobalAnsi(dir).ToPointer()));
        }

        /// <summary>
        /// Sets the int at 0xc9b0 to 3 on the caller's thread, then hands the result to the thread
        /// pool, so OnTerminate runs later and asynchronously.
        /// </summary>
        internal static void odi(CqsRecorder* self, e_QS_RESULT Result)
        {
            CqsInnerResult result = null;
            *(((int*) ((byte*) self + 0xc9b0))) = 3;
            // Only eReturnValue is filled; every other field of the result keeps its default value
            // when OnTerminate receives it.
            result = new CqsInnerResult();
            result.eReturnValue = Result;
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(CqsRemoteCallbacks.OnTerminate), result);
        }

        /// <summary>
        /// Cast-only chain through odl, odm and odn that ends in one mkh call on the same address.
        /// </summary>
        internal static void odk(std.sm* self)
        {
            odl((std.sn*) self);
        }

        internal static void odl(std.sn* self)
        {
            odm((std.so*) self);
        }

        internal static void odm(std.so* self)
        {
            odn((std.sp*) self);
        }

        internal static void odn(std.sp* self)
        {
            mkh((std._Iterator_base12*) self);
        }

        /// <summary>
        /// Forwards the macro completion with the handle from qtq(mmn(ocx())) and a trailing 0, and
        /// reinterprets the returned code as e_CQ_RESULT; self is not read.
        /// </summary>
        internal static e_CQ_RESULT odr(CqsRecorder* self, uint nMacroContextID, s_QS_DeviceAddress* pCameraDevAddr, e_QS_RESULT eResult)
        {
            return ((e_CQ_RESULT) QS_MacroCommandCompleted(qtq(mmn(ocx())), nMacroContextID, pCameraDevAddr, eResult, 0u));
        }

        /// <summary>
        /// Returns the element count at byte 8, the field oef resets to zero.
        /// </summary>
        internal static uint oed(std.sq* self)
        {
            return (uint) *(((int*) ((byte*) self + 8)));
        }

        /// <summary>
        /// Clears this list with the same order as nsa: tiq, capture the first node, point the head
        /// back at itself, zero the count, then free the saved chain node by node through oen.
        /// </summary>
        internal static void oef(std.sq* self)
        {
            tiq((std._Container_base12*) self);
            std.su* node = *oeq(*((std.su**) ((byte*) self + 4)));
            *oeq(*((std.su**) ((byte*) self + 4))) = *((std.su**) ((byte*) self + 4));
            *oer(*((std.su**) ((byte*) self + 4))) = *((std.su**) ((byte*) self + 4));
            *((int*) ((byte*) self + 8)) = 0;
            while (node != *((std.su**) ((byte*) self + 4)))
            {
                std.su* next = *oeq(node);
                oen((std.sr*) self, node);
                node = next;
            }
        }

        /// <summary>
        /// Runs oet on self and passes its result straight to oew, returning the event pointer oew
        /// produces.
        /// </summary>
        internal static CqsRecorder.Event* oeg(std.sm* self)
        {
            return oew(oet(self));
        }

        /// <summary>
        /// Forwards self to oeu after casting it and returns self so the call can be chained.
        /// </summary>
        internal static std.sm* oeh(std.sm* self)
        {
            oeu((std.sn*) self);
            return self;
        }
    }
