/*
 * Static helpers that read and write native structures through raw pointers and fixed byte
 * offsets: allocator and iterator shims, a reference-counted client pointer, GCHandle slots that
 * let native memory refer to managed objects, eventer and runner status flags, and PTZ command
 * entry points. Each handle slot keeps a GCHandle in its first word. An Init method creates the
 * handle, Set (where present) replaces its target, Get casts the target back, and Free releases it
 * and zeroes the word, so a slot must be initialised before any other call and freed at most once.
 * The PTZ methods turn native strings and credentials into managed values and queue a command on
 * the PtzLastCommandRunner held in a slot of the performer's holder. Offsets such as 4, 8, 72 and
 * 176 assume a fixed native layout and must change together with it.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Text.RegularExpressions;
using System.Xml;
using OnvifWcfLib;
using OnvifWcfLib.Ptz;

internal partial class Module1
{
	internal static unsafe void CharAllocatorDeallocate(std.eu* d, sbyte* _Ptr, uint __unnamed001)
	{
		delete(_Ptr);
	}
	[SpecialName]
	internal static unsafe std.fc* AssignFc(std.fc* d, std.fc* A_0)
	{
		return d;
	}
	internal static unsafe std.fj* CopyRectAllocator(std.fj* d, std.fj* e)
	{
		std.fj* _g = AssignRectAllocator(e, d);
		return _g;
	}
	[SpecialName]
	internal static unsafe std.fj* AssignRectAllocator(std.fj* d, std.fj* A_0)
	{
		return d;
	}
	/// <summary>
	/// Counterpart of RectAllocatorAllocate; the count is ignored.
	/// </summary>
	internal static unsafe void RectAllocatorDeallocate(std.fj* d, ResolutionRect* _Ptr, uint __unnamed001)
	{
		delete(_Ptr);
	}
	/// <summary>
	/// Allocation goes through AllocateRects, which returns null for a count of zero.
	/// </summary>
	internal static unsafe ResolutionRect* RectAllocatorAllocate(std.fj* d, uint _Count)
	{
		ResolutionRect* _g = AllocateRects(_Count, null);
		return _g;
	}
	/// <summary>
	/// The wrapper and the inner allocator share an address, so after the cast the traits report
	/// RectAllocatorMaxSize, 536870911.
	/// </summary>
	internal static unsafe uint WrappedRectAllocatorMaxSize(std.fm* d)
	{
		uint _g = RectAllocatorTraitsMaxSize((std.fj*)d);
		return _g;
	}
	internal static unsafe std.fz* InitProxyAllocator(std.fz* d)
	{
		return d;
	}
	/// <summary>
	/// Releases a block from AllocateProxies; the count is ignored.
	/// </summary>
	internal static unsafe void ProxyAllocatorDeallocate(std.fz* d, std._Container_proxy* _Ptr, uint __unnamed001)
	{
		delete(_Ptr);
	}
	internal static unsafe std._Container_proxy* ProxyAllocatorAllocate(std.fz* d, uint _Count)
	{
		std._Container_proxy* _g = AllocateProxies(_Count, null);
		return _g;
	}
	/// <summary>
	/// Delegates to DestroyIteratorGe at the same address, so the cast treats a gb as beginning
	/// with a ge.
	/// </summary>
	internal static unsafe void DestroyIteratorGb(std.gb* d)
	{
		DestroyIteratorGe((std.ge*)d);
	}
	internal static unsafe void DestroyIteratorGd(std.gd* d)
	{
		DestroyIteratorGf((std.gf*)d);
	}
	/// <summary>
	/// Both assign and destroy treat the iterator as an _Iterator_base12 at its own address; bda
	/// receives the target first and the source second, and the target is returned so assignments
	/// can be chained.
	/// </summary>
	[SpecialName]
	internal static unsafe std.ge* AssignIteratorGe(std.ge* d, std.ge* A_0)
	{
		bda((std._Iterator_base12*)(void*)d, (std._Iterator_base12*)(void*)A_0);
		return d;
	}
	internal static unsafe void DestroyIteratorGe(std.ge* d)
	{
		bdc((std._Iterator_base12*)(void*)d);
	}
	[SpecialName]
	internal static unsafe std.gf* AssignIteratorGf(std.gf* d, std.gf* A_0)
	{
		bda((std._Iterator_base12*)(void*)d, (std._Iterator_base12*)(void*)A_0);
		return d;
	}
	internal static unsafe void DestroyIteratorGf(std.gf* d)
	{
		bdc((std._Iterator_base12*)(void*)d);
	}
	/// <summary>
	/// Forwards to the inner char allocator, which the cast treats as living at the wrapper's
	/// address.
	/// </summary>
	internal static unsafe sbyte* WrappedCharAllocatorAllocate(std.ey* d, uint _Count)
	{
		sbyte* _g = CharAllocatorAllocate((std.eu*)d, _Count);
		return _g;
	}
	internal static unsafe uint WrappedCharAllocatorMaxSize(std.ey* d)
	{
		uint _g = CharAllocatorTraitsMaxSize((std.eu*)d);
		return _g;
	}
	internal static unsafe uint RectAllocatorTraitsMaxSize(std.fj* _Al)
	{
		uint _g = RectAllocatorMaxSize(_Al);
		return _g;
	}
	internal static unsafe sbyte* CharAllocatorAllocate(std.eu* d, uint _Count)
	{
		sbyte* _g = AllocateChars(_Count, null);
		return _g;
	}
	internal static unsafe uint CharAllocatorTraitsMaxSize(std.eu* _Al)
	{
		uint _g = CharAllocatorMaxSize(_Al);
		return _g;
	}
	/// <summary>
	/// 536870911 is the largest count whose byte size, count times 8, fits in a 32-bit unsigned
	/// value: 536870911 × 8 = 4294967288. It matches the limit AllocateRects checks.
	/// </summary>
	internal static unsafe uint RectAllocatorMaxSize(std.fj* d)
	{
		uint _g = 536870911;
		return _g;
	}
	/// <summary>
	/// Assignment of ga goes through bht on the gb at the same address; AssignIteratorGc does the
	/// same for gc through bhv.
	/// </summary>
	[SpecialName]
	internal static unsafe std.ga* AssignIteratorGa(std.ga* d, std.ga* A_0)
	{
		bht((std.gb*)d, (std.gb*)A_0);
		return d;
	}
	[SpecialName]
	internal static unsafe std.gc* AssignIteratorGc(std.gc* d, std.gc* A_0)
	{
		bhv((std.gd*)d, (std.gd*)A_0);
		return d;
	}
	/// <summary>
	/// A char is one byte, so the whole uint range is allowed; AllocateChars checks the same bound.
	/// </summary>
	internal static unsafe uint CharAllocatorMaxSize(std.eu* d)
	{
		uint _g = uint.MaxValue;
		return _g;
	}
	/// <summary>
	/// The forwarding helpers pass the pointer on unchanged; the construction itself is done by
	/// bjn.
	/// </summary>
	internal static unsafe void WrappedCharAllocatorConstruct(std.ey* d, sbyte** _Ptr, sbyte** _V0)
	{
		CharAllocatorTraitsConstruct((std.eu*)d, _Ptr, ForwardCharPointerPointer(_V0));
	}
	internal static unsafe void WrappedCharAllocatorDestroy(std.ey* d, sbyte** _Ptr)
	{
		CharAllocatorTraitsDestroy((std.eu*)d, _Ptr);
	}
	internal static unsafe sbyte* ForwardCharPointer(sbyte* _Val)
	{
		sbyte* _g = _Val;
		return _g;
	}
	/// <summary>
	/// No per-object teardown happens here; proxy memory goes back only through
	/// ProxyAllocatorDeallocate.
	/// </summary>
	internal static unsafe void ProxyAllocatorDestroy(std.fz* d, std._Container_proxy* _Ptr)
	{
	}
	/// <summary>
	/// Picks the overload by the tag that RectIteratorCategory returns; the four-argument
	/// DestroyRectRange then walks the range.
	/// </summary>
	internal static unsafe void DestroyRectRange(ResolutionRect* _First, ResolutionRect* _Last, std.fm* _Al)
	{
		std._Nonscalar_ptr_iterator_tag d = RectIteratorCategory(_First, _Last);
		DestroyRectRange(_First, _Last, _Al, d);
	}
	internal static unsafe ResolutionRect* AllocateRects(uint _Count, ResolutionRect* __unnamed001)
	{
		void* d = null;
		if (_Count != 0)
		{
			if (536870911 >= _Count)
			{
				d = @new(_Count * 8);
			}
			if (d == null)
			{
				dls();
			}
		}
		ResolutionRect* _g = (ResolutionRect*)d;
		return _g;
	}
	/// <summary>
	/// Same checks as AllocateRects, with 8-byte elements and the same 536870911 limit.
	/// </summary>
	internal static unsafe std._Container_proxy* AllocateProxies(uint _Count, std._Container_proxy* __unnamed001)
	{
		void* d = null;
		if (_Count != 0)
		{
			if (536870911 >= _Count)
			{
				d = @new(_Count * 8);
			}
			if (d == null)
			{
				dls();
			}
		}
		std._Container_proxy* _g = (std._Container_proxy*)d;
		return _g;
	}
	internal static unsafe sbyte* AllocateChars(uint _Count, sbyte* __unnamed001)
	{
		void* d = null;
		if (_Count != 0)
		{
			if (uint.MaxValue >= _Count)
			{
				d = @new(_Count);
			}
			if (d == null)
			{
				dls();
			}
		}
		sbyte* _g = (sbyte*)d;
		return _g;
	}
	internal static unsafe sbyte** ForwardCharPointerPointer(sbyte** _Arg)
	{
		sbyte** _g = _Arg;
		return _g;
	}
	internal static unsafe void CharAllocatorTraitsConstruct(std.eu* _Al, sbyte** _Ptr, sbyte** _V0)
	{
		bjn(_Al, _Ptr, ForwardCharPointerPointer(_V0));
	}
	internal static unsafe void CharAllocatorTraitsDestroy(std.eu* _Al, sbyte** _Ptr)
	{
		CharAllocatorDestroy(_Al, _Ptr);
	}
	internal static unsafe std._Container_proxy* ForwardProxyPointer(std._Container_proxy* _Arg)
	{
		std._Container_proxy* _g = _Arg;
		return _g;
	}
	/// <summary>
	/// Returns an empty tag value; only its type matters, because it selects the overload.
	/// </summary>
	internal static unsafe std._Nonscalar_ptr_iterator_tag RectIteratorCategory(ResolutionRect* A_0, ResolutionRect* A_1)
	{
		std._Nonscalar_ptr_iterator_tag d = default(std._Nonscalar_ptr_iterator_tag);
		return d;
	}
	/// <summary>
	/// Visits each element from _First up to but not including _Last, and an empty range with equal
	/// pointers does nothing. Each element goes through the allocator chain that ends in
	/// RectAllocatorDestroy, which does no work.
	/// </summary>
	internal static unsafe void DestroyRectRange(ResolutionRect* _First, ResolutionRect* _Last, std.fm* _Al, std._Nonscalar_ptr_iterator_tag __unnamed003)
	{
		for (; _First != _Last; _First++)
		{
			WrappedRectAllocatorDestroy(_Al, _First);
		}
	}
	internal static unsafe void DebugCheckIterator(std.es* A_0, char* A_1, uint A_2)
	{
	}
	internal static unsafe std._Nonscalar_ptr_iterator_tag RectPointerIteratorCategory(std.es* A_0, ResolutionRect** A_1)
	{
		std._Nonscalar_ptr_iterator_tag d = default(std._Nonscalar_ptr_iterator_tag);
		return d;
	}
	internal static unsafe void CharAllocatorDestroy(std.eu* d, sbyte** _Ptr)
	{
	}
	internal static unsafe void WrappedRectAllocatorDestroy(std.fm* d, ResolutionRect* _Ptr)
	{
		RectAllocatorTraitsDestroy((std.fj*)d, _Ptr);
	}
	/// <summary>
	/// Defined as the negation of IteratorsEqual, so it runs the same bju call first.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IteratorsDiffer(std.es* d, std.es* _Right)
	{
		return IteratorsEqual(d, _Right) == false;
	}
	/// <summary>
	/// bju is given both iterators before the int at offset 8 of each is compared; two iterators
	/// are equal when those values match.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IteratorsEqual(std.es* d, std.es* _Right)
	{
		bju(d, _Right);
		return *(int*)((nint)d + 8) == *(int*)((nint)_Right + 8);
	}
	internal static unsafe void WrappedRectAllocatorConstruct(std.fm* d, ResolutionRect* _Ptr, ResolutionRect* _V0)
	{
		RectAllocatorTraitsConstruct((std.fj*)d, _Ptr, ForwardRectPointer(_V0));
	}
	internal static unsafe void RectAllocatorTraitsDestroy(std.fj* _Al, ResolutionRect* _Ptr)
	{
		RectAllocatorDestroy(_Al, _Ptr);
	}
	/// <summary>
	/// Orders by the same int at offset 8 read as unsigned, so -1 (0xFFFFFFFF) sorts after 5 and
	/// after every other nonnegative value.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IteratorLess(std.es* d, std.es* _Right)
	{
		bju(d, _Right);
		return unchecked((uint)(*(int*)((nint)d + 8))) < unchecked((uint)(*(int*)((nint)_Right + 8)));
	}
	internal static unsafe ResolutionRect* ForwardRectPointer(ResolutionRect* _Arg)
	{
		ResolutionRect* _g = _Arg;
		return _g;
	}
	/// <summary>
	/// Construction is done by bke; the source pointer passes through ForwardRectPointer unchanged.
	/// </summary>
	internal static unsafe void RectAllocatorTraitsConstruct(std.fj* _Al, ResolutionRect* _Ptr, ResolutionRect* _V0)
	{
		bke(_Al, _Ptr, ForwardRectPointer(_V0));
	}
	internal static unsafe void RectAllocatorDestroy(std.fj* d, ResolutionRect* _Ptr)
	{
	}
	/// <summary>
	/// Treats the holder as an ep at its own address, the type that SetHolderData and GetHolderData
	/// work on, and hands it to bln.
	/// </summary>
	internal static unsafe void DestroyEventPropertiesInfoHolder(EventPropertiesInfoHolder* d)
	{
		bln((ep*)(void*)d);
	}
	/// <summary>
	/// Layout: the checker pointer sits at offset 0, where GetTimePassChecker reads it back, and
	/// the level is an int at offset 4.
	/// </summary>
	internal static unsafe TimePassCheckerRef* InitTimePassCheckerRef(TimePassCheckerRef* d, TimePassChecker* pChecker, int refLevel)
	{
		*(TimePassChecker**)d = pChecker;
		*(int*)((nint)d + 4) = refLevel;
		return d;
	}
	/// <summary>
	/// Reads the byte at offset 73; EventerIsRunning reads the neighbouring byte at offset 72.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool EventerShouldExit(OnvifBaseNotifEventer* d)
	{
		return *(bool*)((nint)d + 73);
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool EventerIsRunning(OnvifBaseNotifEventer* d)
	{
		return *(bool*)((nint)d + 72);
	}
	/// <summary>
	/// Reads the holder pointer stored at offset 176 and returns it without a check.
	/// </summary>
	internal static unsafe EventPropertiesInfoHolder* GetEventerHolderData(OnvifBaseNotifEventer* d)
	{
		EventPropertiesInfoHolder* _g = *(EventPropertiesInfoHolder**)((nint)d + 176);
		return _g;
	}
	internal static IPAddress GetIPFromUri(string uri)
	{
		System.Text.RegularExpressions.Match m = null;
		string[] str_fours = null;
		m = Regex.Match(uri, @"http://(\d+).(\d+).(\d+).(\d+)");
		if (m.Success)
		{
			str_fours = new string[] { m.Groups[1].ToString(), m.Groups[2].ToString(), m.Groups[3].ToString(), m.Groups[4].ToString() };
			// IPAddress takes the bytes in network order, so fours[0] becomes the first dotted
			// part.
			byte[] fours = new byte[4];
			fours[0] = byte.Parse(str_fours[0]);
			fours[1] = byte.Parse(str_fours[1]);
			fours[2] = byte.Parse(str_fours[2]);
			fours[3] = byte.Parse(str_fours[3]);

			return new IPAddress(fours);
		}
		
		return null;
	}
	/// <summary>
	/// Only the member at offset 8 is torn down, through bfj.
	/// </summary>
	internal static unsafe void DestroyEventMessageHandler(EventMessageHandler* d)
	{
		bfj((er*)((nint)d + 8));
	}
	/// <summary>
	/// The holder's GCHandle slot is at offset 4. Setting it replaces the target of the existing
	/// handle, so InitInfoRoot must already have run on that slot.
	/// </summary>
	internal static unsafe void SetHolderData(ep* d, EventPropertiesInfo data)
	{
		SetInfoRoot((fq*)((nint)d + 4), data);
	}
	/// <summary>
	/// Returns null while no data has been set, since InitInfoRoot creates the handle with a null
	/// target.
	/// </summary>
	internal static unsafe EventPropertiesInfo GetHolderData(ep* d)
	{
		EventPropertiesInfo _g = GetInfoRoot((fq*)((nint)d + 4));
		return _g;
	}
	[SpecialName]
	internal static unsafe std.jo* AssignClientPtr(std.jo* d, std.jo* _Other)
	{
		// ResetClientPtrBase releases the client that the target held, so the target must hold a
		// pointer, if only a null one.
		ResetClientPtrBase((std.jt*)d, (std.jt*)_Other);
		return d;
	}
	/// <summary>
	/// Passes only the count slot on; the two slots themselves are left as they were.
	/// </summary>
	internal static unsafe void DestroyClientPtr(std.jo* d)
	{
		DecrementClientPtrBase((std.jt*)d);
	}
	internal static unsafe WcfOnvifClient* GetClient(std.jo* d)
	{
		WcfOnvifClient* _g = GetClientPtrBase((std.jt*)d);
		return _g;
	}
	/// <summary>
	/// The handle is allocated with a null target and its value is kept in the first word, and
	/// SetGateRoot fills in the target later. The handle keeps its target alive until FreeGateRoot
	/// runs.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe jp* InitGateRoot(jp* d)
	{
		IntPtr _g = (IntPtr)GCHandle.Alloc(null);
		*(nint*)d = (nint)_g.ToPointer();
		return d;
	}
	/// <summary>
	/// Frees the handle and zeroes the word. After that, any Get, Set or Free on this slot converts
	/// 0 into a GCHandle, which throws InvalidOperationException.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeGateRoot(jp* d)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(nint*)d);
		handle.Free();
		*(nint*)d = 0;
	}
	/// <summary>
	/// Changes the target of the existing handle instead of allocating a new one, so the slot word
	/// stays the same.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe jp* SetGateRoot(jp* d, OnvifWcfLib.BaseNotificationGate t)
	{
		jp* _g;
		GCHandle handle = (GCHandle)new IntPtr(*(nint*)d);
		handle.Target = t;
		_g = d;
		return _g;
	}
	/// <summary>
	/// The cast throws InvalidCastException if the target is not a BaseNotificationGate;
	/// GateRootTarget below reads the slot the same way.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe OnvifWcfLib.BaseNotificationGate GetGateRoot(jp* d)
	{
		OnvifWcfLib.BaseNotificationGate _g;
		GCHandle handle = (GCHandle)new IntPtr(*(nint*)d);
		_g = (OnvifWcfLib.BaseNotificationGate)handle.Target;
		return _g;
	}
	[SecuritySafeCritical]
	internal static unsafe OnvifWcfLib.BaseNotificationGate GateRootTarget(jp* d)
	{
		OnvifWcfLib.BaseNotificationGate _g;
		GCHandle handle = (GCHandle)new IntPtr(*(nint*)d);
		_g = (OnvifWcfLib.BaseNotificationGate)handle.Target;
		return _g;
	}
	/// <summary>
	/// Unlike the gate and event slots, this handle is created with its target at once.
	/// </summary>
	internal static unsafe jq* InitListenerRoot(jq* d, EventListenerHelper t)
	{
		IntPtr _g = (IntPtr)GCHandle.Alloc(t);
		*(nint*)d = (nint)_g.ToPointer();
		return d;
	}
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeListenerRoot(jq* d)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(nint*)d);
		handle.Free();
		*(nint*)d = 0;
	}
	[SecuritySafeCritical]
	internal static unsafe EventListenerHelper GetListenerRoot(jq* d)
	{
		EventListenerHelper _g;
		GCHandle handle = (GCHandle)new IntPtr(*(nint*)d);
		_g = (EventListenerHelper)handle.Target;
		return _g;
	}
	/// <summary>
	/// Same handle pattern with the timer as the initial target; FreeTimerRoot must run before the
	/// timer can be collected.
	/// </summary>
	internal static unsafe jr* InitTimerRoot(jr* d, System.Timers.Timer t)
	{
		IntPtr _g = (IntPtr)GCHandle.Alloc(t);
		*(nint*)d = (nint)_g.ToPointer();
		return d;
	}
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeTimerRoot(jr* d)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(nint*)d);
		handle.Free();
		*(nint*)d = 0;
	}
	[SecuritySafeCritical]
	internal static unsafe System.Timers.Timer GetTimerRoot(jr* d)
	{
		System.Timers.Timer _g;
		GCHandle handle = (GCHandle)new IntPtr(*(nint*)d);
		_g = (System.Timers.Timer)handle.Target;
		return _g;
	}
	[SecuritySafeCritical]
	internal static unsafe System.Timers.Timer TimerRootTarget(jr* d)
	{
		System.Timers.Timer _g;
		GCHandle handle = (GCHandle)new IntPtr(*(nint*)d);
		_g = (System.Timers.Timer)handle.Target;
		return _g;
	}
	/// <summary>
	/// The event slot is created empty, filled by SetEventRoot and read by GetEventRoot.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe js* InitEventRoot(js* d)
	{
		IntPtr _g = (IntPtr)GCHandle.Alloc(null);
		*(nint*)d = (nint)_g.ToPointer();
		return d;
	}
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeEventRoot(js* d)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(nint*)d);
		handle.Free();
		*(nint*)d = 0;
	}
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe js* SetEventRoot(js* d, System.Threading.ManualResetEvent t)
	{
		js* _g;
		GCHandle handle = (GCHandle)new IntPtr(*(nint*)d);
		handle.Target = t;
		_g = d;
		return _g;
	}
	[SecuritySafeCritical]
	internal static unsafe System.Threading.ManualResetEvent GetEventRoot(js* d)
	{
		System.Threading.ManualResetEvent _g;
		GCHandle handle = (GCHandle)new IntPtr(*(nint*)d);
		_g = (System.Threading.ManualResetEvent)handle.Target;
		return _g;
	}
	/// <summary>
	/// This is the slot that SetHolderData and GetHolderData use at offset 4 of ep.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe fq* InitInfoRoot(fq* d)
	{
		IntPtr _g = (IntPtr)GCHandle.Alloc(null);
		*(nint*)d = (nint)_g.ToPointer();
		return d;
	}
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeInfoRoot(fq* d)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(nint*)d);
		handle.Free();
		*(nint*)d = 0;
	}
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe fq* SetInfoRoot(fq* d, EventPropertiesInfo t)
	{
		fq* _g;
		GCHandle handle = (GCHandle)new IntPtr(*(nint*)d);
		handle.Target = t;
		_g = d;
		return _g;
	}
	[SecuritySafeCritical]
	internal static unsafe EventPropertiesInfo GetInfoRoot(fq* d)
	{
		EventPropertiesInfo _g;
		GCHandle handle = (GCHandle)new IntPtr(*(nint*)d);
		_g = (EventPropertiesInfo)handle.Target;
		return _g;
	}
	/// <summary>
	/// Sets the client pointer at offset 0 and the count block pointer at offset 4 to zero, the
	/// empty state that DecrementClientPtrBase skips.
	/// </summary>
	internal static unsafe std.jt* InitClientPtrBase(std.jt* d)
	{
		*(int*)d = 0;
		*(int*)((nint)d + 4) = 0;
		return d;
	}
	/// <summary>
	/// Both slots are 32-bit ints, so the pointer value is read from an int.
	/// </summary>
	internal static unsafe WcfOnvifClient* GetClientPtrBase(std.jt* d)
	{
		WcfOnvifClient* _g = (WcfOnvifClient*)*(int*)d;
		return _g;
	}
	/// <summary>
	/// A zero count slot means an empty pointer, so bki is not called.
	/// </summary>
	internal static unsafe void DecrementClientPtrBase(std.jt* d)
	{
		if (*(int*)((nint)d + 4) != 0)
		{
			bki((std._Ref_count_base*)*(int*)((nint)d + 4));
		}
	}
	/// <summary>
	/// Reads the other pointer's two slots and passes them to ResetClientPtrRaw; _Other itself is
	/// not changed.
	/// </summary>
	internal static unsafe void ResetClientPtrBase(std.jt* d, std.jt* _Other)
	{
		ResetClientPtrRaw(d, (WcfOnvifClient*)*(int*)_Other, (std._Ref_count_base*)*(int*)((nint)_Other + 4));
	}
	/// <summary>
	/// bkh is applied to the incoming count block before ReplaceClientPtr hands the held one to
	/// bki. That order matters when both are the same block, as when a pointer is assigned to
	/// itself. A null block, which comes from an empty source, skips bkh.
	/// </summary>
	internal static unsafe void ResetClientPtrRaw(std.jt* d, WcfOnvifClient* _Other_ptr, std._Ref_count_base* _Other_rep)
	{
		if (_Other_rep != null)
		{
			bkh(_Other_rep);
		}
		ReplaceClientPtr(d, _Other_ptr, _Other_rep);
	}
	/// <summary>
	/// Releases the held block only if there is one, then stores the new block and the new pointer.
	/// </summary>
	internal static unsafe void ReplaceClientPtr(std.jt* d, WcfOnvifClient* _Other_ptr, std._Ref_count_base* _Other_rep)
	{
		if (*(int*)((nint)d + 4) != 0)
		{
			bki((std._Ref_count_base*)*(int*)((nint)d + 4));
		}
		*(int*)((nint)d + 4) = (int)_Other_rep;
		*(int*)d = (int)_Other_ptr;
	}
	internal static unsafe TimePassChecker* GetTimePassChecker(TimePassCheckerRef* d)
	{
		TimePassChecker* _g = *(TimePassChecker**)d;
		return _g;
	}
	internal static unsafe std._Ignore* InitIgnore(std._Ignore* d)
	{
		std._Ignore* _g = d;
		return _g;
	}
	[SpecialName]
	internal static unsafe std.ku* AssignKu(std.ku* d, std.ku* A_0)
	{
		return d;
	}
	/// <summary>
	/// boa runs on every call, but the memory is freed only when bit 0 of A_0 is set: 1 frees and 0
	/// does not. d is returned in both cases, so after a freeing call the result must not be used.
	/// </summary>
	internal static unsafe void* DeletingDestructorKe(std.ke* d, uint A_0)
	{
		boa(d);
		if ((A_0 & 1) != 0)
		{
			delete(d);
		}
		void* _g = d;
		return _g;
	}
	/// <summary>
	/// Reads the byte flag at offset 120 of the runner.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool RunnerIsRunning(OnvifEventerRunner* d)
	{
		return *(bool*)((nint)d + 120);
	}
	/// <summary>
	/// The lambda's only state is the runner pointer at offset 0, which InvokeRunnerLambda passes
	/// to bny.
	/// </summary>
	internal static unsafe c.__l3.kv* InitRunnerLambda(c.__l3.kv* d, OnvifEventerRunner* _This)
	{
		*(OnvifEventerRunner**)d = _This;
		return d;
	}
	internal static unsafe void InvokeRunnerLambda(c.__l3.kv* d)
	{
		bny(*(OnvifEventerRunner**)d);
	}
	/// <summary>
	/// Both destroy helpers call bor with the same pointer.
	/// </summary>
	internal static unsafe void DestroyOnvifEventer(IOnvifEventer* pEventer)
	{
		bor(pEventer);
	}
	internal static unsafe void DestroyConcreteEventer(IOnvifEventer* pEventer)
	{
		bor(pEventer);
	}
	/// <summary>
	/// Same slot pattern for a System.Threading.Timer: the handle starts empty and
	/// SetThreadTimerRoot fills it.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe ky* InitThreadTimerRoot(ky* d)
	{
		IntPtr _g = (IntPtr)GCHandle.Alloc(null);
		*(nint*)d = (nint)_g.ToPointer();
		return d;
	}
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeThreadTimerRoot(ky* d)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(nint*)d);
		handle.Free();
		*(nint*)d = 0;
	}
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe ky* SetThreadTimerRoot(ky* d, System.Threading.Timer t)
	{
		ky* _g;
		GCHandle handle = (GCHandle)new IntPtr(*(nint*)d);
		handle.Target = t;
		_g = d;
		return _g;
	}
	[SecuritySafeCritical]
	internal static unsafe System.Threading.Timer GetThreadTimerRoot(ky* d)
	{
		System.Threading.Timer _g;
		GCHandle handle = (GCHandle)new IntPtr(*(nint*)d);
		_g = (System.Threading.Timer)handle.Target;
		return _g;
	}
	internal static unsafe void DestroyFunctionKw(std.kw* d)
	{
		boi(d);
	}
	/// <summary>
	/// The impl pointer sits at offset 16; FunctionIsLocal compares it with the object's own
	/// address.
	/// </summary>
	internal static unsafe void SetFunctionImpl(std.kw* d, std.kz* _Ptr)
	{
		*(std.kz**)((nint)d + 16) = _Ptr;
	}
	/// <summary>
	/// True when the stored impl pointer equals d itself.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool FunctionIsLocal(std.kw* d)
	{
		return (std.kw*)(void*)(uint)(*(std.kz**)((nint)d + 16)) == d;
	}
	internal static unsafe c.__l3.kv* ForwardRunnerLambda(c.__l3.kv* _Arg)
	{
		c.__l3.kv* _g = _Arg;
		return _g;
	}
	internal static unsafe std.la* InitAllocatorLa(std.la* d)
	{
		return d;
	}
	[SpecialName]
	internal static unsafe std.la* AssignAllocatorLa(std.la* d, std.la* A_0)
	{
		return d;
	}
	/// <summary>
	/// lc holds its lambda at offset 4, and AllocateFuncImpls gives each lc 12 bytes.
	/// </summary>
	internal static unsafe void DestroyFuncImplLambda(std.lc* d)
	{
		DestroyCompressedLambda((std.lf*)((nint)d + 4));
	}
	internal static unsafe void* GetFuncImplTarget(std.lc* d)
	{
		void* _g = CompressedLambdaTarget((std.le*)((nint)d + 4));
		return _g;
	}
	internal static unsafe std.ld* InitFuncAllocatorLd(std.ld* d)
	{
		return d;
	}
	internal static unsafe std.lc* FuncAllocatorAllocate(std.ld* d, uint _Count)
	{
		std.lc* _g = AllocateFuncImpls(_Count, null);
		return _g;
	}
	/// <summary>
	/// The lambda sits at the start of le, so the same address is reused without copying.
	/// </summary>
	internal static unsafe c.__l3.kv* CompressedLambdaTarget(std.le* d)
	{
		c.__l3.kv* _g = (c.__l3.kv*)(void*)d;
		return _g;
	}
	[SpecialName]
	internal static unsafe std.ld* AssignFuncAllocatorLd(std.ld* d, std.ld* A_0)
	{
		return d;
	}
	internal static unsafe void FuncAllocatorDeallocate(std.ld* d, std.lc* _Ptr, uint __unnamed001)
	{
		delete(_Ptr);
	}
	internal static unsafe std.ld* ConvertFuncAllocator(std.ld* d, std.la* A_0)
	{
		return d;
	}
	internal static unsafe std.lf* InitCompressedLambda(std.lf* d, c.__l3.kv* _Val)
	{
		bpz((std.le*)d, ForwardRunnerLambda(_Val));
		return d;
	}
	internal static unsafe std.lf* ForwardCompressedLambda(std.lf* _Arg)
	{
		std.lf* _g = _Arg;
		return _g;
	}
	internal static unsafe void DestroyCompressedLambda(std.lf* d)
	{
		// The stored lambda holds only the runner's pointer (InitRunnerLambda), so destroying it
		// releases nothing and does not call it.
	}
	internal static unsafe std.lc* AllocateFuncImpls(uint _Count, std.lc* __unnamed001)
	{
		void* d = null;
		if (_Count != 0)
		{
			if (357913941 >= _Count)
			{
				d = @new(_Count * 12);
			}
			if (d == null)
			{
				dls();
			}
		}
		std.lc* _g = (std.lc*)d;
		return _g;
	}
	/// <summary>
	/// Copies the source's stored lambda into this one through bqc, whereas CopyCompressedLambda
	/// uses bpz, as InitCompressedLambda does.
	/// </summary>
	[SpecialName]
	internal static unsafe std.lf* AssignCompressedLambda(std.lf* d, std.lf* _Right)
	{
		bqc((std.le*)d, GetCompressedLambda((std.le*)_Right));
		return d;
	}
	internal static unsafe std.lf* CopyCompressedLambda(std.lf* d, std.lf* _Right)
	{
		bpz((std.le*)d, ForwardRunnerLambda(GetCompressedLambda((std.le*)_Right)));
		return d;
	}
	internal static unsafe c.__l3.kv* GetCompressedLambda(std.le* d)
	{
		c.__l3.kv* _g = (c.__l3.kv*)(void*)d;
		return _g;
	}
	internal static unsafe std.lf* MoveCompressedLambda(std.lf* _Arg)
	{
		std.lf* _g = _Arg;
		return _g;
	}
	internal static unsafe std.lf* ForwardCompressedLambdaRef(std.lf* _Arg)
	{
		std.lf* _g = _Arg;
		return _g;
	}
	internal static unsafe c.__l3.kv* MoveRunnerLambda(c.__l3.kv* _Arg)
	{
		c.__l3.kv* _g = _Arg;
		return _g;
	}
	/// <summary>
	/// A missing Zoom or PanTilt counts as zero. Example: Zoom null and PanTilt (0.5, -0.25) give
	/// "Z=0; PT=(0.5, -0.25)". The floats are formatted with the current culture, so the decimal
	/// separator can differ.
	/// </summary>
	internal static string BuildPTZSpeedStr(PTZSpeed s)
	{
		string str = null;
		float z = (s.Zoom != null) ? s.Zoom.x : 0f;
		float x = (s.PanTilt != null) ? s.PanTilt.x : 0f;
		float y = (s.PanTilt != null) ? s.PanTilt.y : 0f;
		str = String.Format("Z={0}; PT=({1}, {2})", z, x, y);
		return str;
	}
	internal static unsafe void DestroyPtzCommandRunnerHolder(PtzCommandRunnerHolder* d)
	{
		bqp((lr*)(void*)d);
	}
	/// <summary>
	/// The runner is found through the performer's first field, a pointer to the holder whose slot
	/// at offset 4 holds the PtzLastCommandRunner. A negative timeout sends no timeout string,
	/// while zero or more becomes an XML duration: 5 gives "PT5S". The move is only queued with
	/// AddCommand, not run here.
	/// </summary>
	internal static unsafe void StartContinuousMove(OnvifPtzPerformer* d, std.cz* sPtzServiceUri, std.cz* sMediaProfileToken, OnvifPtzParam* ptzMoveSpeed, UserCredentials* credentials, int timeoutSeconds)
	{
		string serviceUri = new string(bff(sPtzServiceUri));
		OnvifWcfLib.WcfCredentials wcfCred = GetWcfCredentials(credentials);
		string profileToken = new string(bff(sMediaProfileToken));
		PTZSpeed speed = BuildPTZSpeed(ptzMoveSpeed);
		string tmpTimeoutStr = null;
		if (timeoutSeconds >= 0)
			tmpTimeoutStr = XmlConvert.ToString(TimeSpan.FromSeconds(timeoutSeconds));
		PtzContinuousMoveCommand cmd = new PtzContinuousMoveCommand(serviceUri, profileToken, speed, wcfCred, tmpTimeoutStr);
		PtzLastCommandRunner runner = GetLastCommandRunner(*(lr**)d);
		runner.AddCommand(cmd);
	}
	/// <summary>
	/// Builds a stop command from the same service URI, profile token and credentials, and queues
	/// it on the same runner as the moves.
	/// </summary>
	internal static unsafe void StopMove(OnvifPtzPerformer* d, std.cz* sPtzServiceUri, std.cz* sMediaProfileToken, UserCredentials* credentials)
	{
		string serviceUri = new string(bff(sPtzServiceUri));
		OnvifWcfLib.WcfCredentials wcfCred = GetWcfCredentials(credentials);
		string profileToken = new string(bff(sMediaProfileToken));
		PtzStopCommand cmd = new PtzStopCommand(serviceUri, profileToken, wcfCred);
		PtzLastCommandRunner runner = GetLastCommandRunner(*(lr**)d);
		runner.AddCommand(cmd);
	}
	/// <summary>
	/// The preset name comes from a null-terminated native string, read through the sbyte pointer
	/// constructor.
	/// </summary>
	internal static unsafe void GotoPreset(OnvifPtzPerformer* d, std.cz* sPtzServiceUri, std.cz* sMediaProfileToken, sbyte* pszPresetName, UserCredentials* credentials)
	{
		string serviceUri = new string(bff(sPtzServiceUri));
		OnvifWcfLib.WcfCredentials wcfCred = GetWcfCredentials(credentials);
		string profileToken = new string(bff(sMediaProfileToken));
		string presetName = new string(pszPresetName);
		PtzGotoPresetCommand cmd = new PtzGotoPresetCommand(serviceUri, profileToken, presetName, wcfCred);
		PtzLastCommandRunner runner = GetLastCommandRunner(*(lr**)d);
		runner.AddCommand(cmd);
	}
	/// <summary>
	/// The runner lives in a GCHandle slot at offset 4 of the holder, and GetLastCommandRunner
	/// reads the same slot.
	/// </summary>
	internal static unsafe void SetLastCommandRunner(lr* d, PtzLastCommandRunner data)
	{
		bqv((ls*)((nint)d + 4), data);
	}
	internal static unsafe PtzLastCommandRunner GetLastCommandRunner(lr* d)
	{
		PtzLastCommandRunner _g = bqw((ls*)((nint)d + 4));
		return _g;
	}
	/// <summary>
	/// The handle is created with a null target, and a runner is stored later through
	/// SetLastCommandRunner.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe ls* InitRunnerRoot(ls* d)
	{
		IntPtr _g = (IntPtr)GCHandle.Alloc(null);
		*(nint*)d = (nint)_g.ToPointer();
		return d;
	}
	/// <summary>
	/// Frees the handle and zeroes the word; the runner slot must not be read after this.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeRunnerRoot(ls* d)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(nint*)d);
		handle.Free();
		*(nint*)d = 0;
	}
}
