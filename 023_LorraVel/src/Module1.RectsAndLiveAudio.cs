/*
 * Gives pointer-level helpers over native memory layouts: two doubly linked lists, one holding
 * recorder Event values and one holding rect TextState values, plus field accessors for rect, live
 * audio, live video, database and playback objects. The list helpers build end iterators from a
 * head node stored at offset 4 of the list. They walk nodes whose next link is at offset 0,
 * previous link at offset 4 and payload at offset 8. They allocate nodes as fixed-size blocks,
 * checking the count against a limit before multiplying so the byte size cannot wrap. Many
 * accessors read a 32-bit field at a fixed byte offset, often after moving the passed pointer back
 * by a fixed amount to an enclosing object; others return constants or null, and many callbacks
 * have empty bodies.
 */
using System;

internal partial class Module1
{
    // Recorder event list helpers

    internal static unsafe bool EventListConstIteratorNotEqual(std.sn* left, std.sn* right)
    {
        // The result is the inverse of oev applied to the same two iterator pointers.
        return !oev(left, right);
    }

    internal static unsafe void EventListDestroy(std.sr* list)
    {
        // The list is handed to oep through the std.sv view, the same view EventListConstruct
        // passes to oey.
        oep((std.sv*)list);
    }

    internal static unsafe std.ss* EventListEnd(std.sq* list, std.ss* result)
    {
        // The head node pointer at offset 4 is wrapped, with the list as owner, in an unchecked
        // iterator; TextStateListClear shows the head linking back to itself when empty, so the
        // head serves as the end position.
        EventUncheckedIteratorConstruct(result, *(std.su**)((byte*)list + 4), (std.sw*)list);
        return result;
    }

    internal static unsafe void EventListDispose(std.sq* list)
    {
        oef(list);
    }

    internal static unsafe std.sr* EventListConstruct(std.sr* list, std.st* allocator)
    {
        // Initialises the list through oey with the given allocator and returns the same pointer
        // so the call can be chained.
        oey((std.sv*)list, allocator);
        return list;
    }

    internal static unsafe std.st* EventAllocatorConstruct(std.st* allocator)
    {
        // The allocators carry no state, so construction just returns the pointer it was given;
        // the same holds for the other allocator constructors here.
        return allocator;
    }

    internal static unsafe std.su** EventNodeNext(std.su* node)
    {
        // The next link sits at offset 0, so the node address is also the address of that link.
        return (std.su**)node;
    }

    internal static unsafe std.su** EventNodePrev(std.su* node)
    {
        // The previous link follows the 4-byte next link; with both links 4 bytes wide the payload
        // starts at offset 8, as EventNodeValue assumes.
        return (std.su**)((byte*)node + 4);
    }

    internal static unsafe std.sm* EventIteratorConstruct(std.sm* iterator, std.su* node, std.sw* list)
    {
        // A mutable iterator is built through the const-iterator path with the same node and
        // owning list.
        EventConstIteratorConstruct((std.sn*)iterator, node, list);
        return iterator;
    }

    internal static unsafe LorraVel.VirtualMatrix.CqsRecorder.Event* EventIteratorDereference(std.sm* iterator)
    {
        return off((std.sn*)iterator);
    }

    internal static unsafe LorraVel.VirtualMatrix.CqsRecorder.Event* EventMove(LorraVel.VirtualMatrix.CqsRecorder.Event* value)
    {
        // Both EventMove and EventForward return the pointer unchanged; no Event data is moved.
        return EventForward(value);
    }

    internal static unsafe void EventListValDestroy(std.sw* list)
    {
        // Passes the list to tip as a _Container_base12, the same call TextStateListValDestroy
        // makes.
        tip((std._Container_base12*)list);
    }

    internal static unsafe std.sy* EventListGetAllocator(std.sv* list, std.sy* result)
    {
        // The list argument is not read; a fresh stateless allocator is built in result.
        EventNodeAllocatorConstruct(result);
        return result;
    }

    internal static unsafe void EventNodeAllocatorDeallocate(std.sy* allocator, std.su* node, uint count)
    {
        // The count is forwarded, but EventAllocatorDeallocate never reads it.
        EventAllocatorDeallocate((std.ta*)allocator, node, count);
    }

    internal static unsafe LorraVel.VirtualMatrix.CqsRecorder.Event* EventNodeValue(std.su* node)
    {
        // The payload follows the two 4-byte links; each node is 16 bytes (see EventAllocate),
        // which leaves 8 bytes for the Event.
        return (LorraVel.VirtualMatrix.CqsRecorder.Event*)((byte*)node + 8);
    }

    internal static unsafe std.sn* EventConstIteratorConstruct(std.sn* iterator, std.su* node, std.sw* list)
    {
        // Construction is delegated to ofm with the node and owning list.
        ofm((std.so*)iterator, node, list);
        return iterator;
    }

    internal static unsafe std.ss* EventUncheckedIteratorConstruct(std.ss* iterator, std.su* node, std.sw* list)
    {
        // Goes through the base constructor, which stores the node pointer first and then calls
        // mqf with the list.
        EventIteratorBaseConstruct((std.sj*)iterator, node, list);
        return iterator;
    }

    internal static unsafe std.su* EventListBuyHeadNode(std.sv* list)
    {
        // Requests the head node from ofp with both extra arguments null.
        return ofp(list, null, null);
    }

    internal static unsafe std.sy* EventNodeAllocatorConstruct(std.sy* allocator)
    {
        EventAllocatorDefault((std.ta*)allocator);
        return allocator;
    }

    internal static unsafe void EventAllocatorDeallocate(std.ta* allocator, std.su* node, uint count)
    {
        // The whole node goes to @delete whatever the count is, matching the single @new block
        // made by EventAllocate.
        @delete((void*)node);
    }

    internal static unsafe std.sj* EventIteratorBaseConstruct(std.sj* iterator, std.su* node, std.sw* list)
    {
        *(std.su**)iterator = node;
        // The node is stored before mqf runs; EventIteratorNode later reads it back from offset 0.
        mqf((std._Iterator_base0*)iterator, (void*)list);
        return iterator;
    }

    internal static unsafe std.sp* EventIteratorBaseDefault(std.sp* iterator)
    {
        // Default construction only runs mkf on the iterator.
        mkf((std._Iterator_base12*)iterator);
        return iterator;
    }

    internal static unsafe std.ta* EventAllocatorDefault(std.ta* allocator)
    {
        return allocator;
    }

    internal static unsafe std.su* EventNodeAllocate(std.sy* allocator, uint count)
    {
        return EventAllocatorAllocate((std.ta*)allocator, count);
    }

    internal static unsafe std.su* EventAllocatorAllocate(std.ta* allocator, uint count)
    {
        // The allocator is not consulted; sizing and the overflow check happen in EventAllocate.
        return EventAllocate(count, null);
    }

    internal static unsafe int AppendName(a.lo* destination, sbyte* source)
    {
        // strcat_s treats destination as a 256-byte buffer including the terminator, so the
        // combined text may hold at most 255 characters; 250 existing characters plus a
        // 10-character source makes strcat_s return a nonzero error code instead of writing past
        // the end.
        return strcat_s((sbyte*)destination, 256u, source);
    }

    internal static unsafe std.su** EventNodePtrForward(std.su** value)
    {
        // The Forward and ForwardArgument helpers are identity pass-throughs for pointers.
        return value;
    }

    internal static unsafe void EventNodePtrDestroy(std.sy* allocator, std.su** pointer)
    {
        // The node-pointer destroy chain ends in EventAllocatorDestroyNodePtr, which has no body.
        EventNodePtrDestroyWith((std.ta*)allocator, pointer);
    }

    internal static unsafe LorraVel.VirtualMatrix.CqsRecorder.Event* EventForward(LorraVel.VirtualMatrix.CqsRecorder.Event* value)
    {
        return value;
    }

    internal static unsafe void EventDestroy(std.sy* allocator, LorraVel.VirtualMatrix.CqsRecorder.Event* pointer)
    {
        EventDestroyWith((std.ta*)allocator, pointer);
    }

    internal static unsafe void EventNodePtrConstructAt(std.sy* allocator, std.su** pointer, std.su** value)
    {
        // Construction of a node pointer slot ends in ogy with the target and the unchanged source
        // pointer.
        EventNodePtrConstructWith((std.ta*)allocator, pointer, EventNodePtrForwardArgument(value));
    }

    internal static unsafe std.su* EventAllocate(uint count, std.su* unused)
    {
        void* block = null;
        // A zero count skips allocation and returns null without calling tiz.
        if (count != 0u)
        {
            // The limit keeps count * 16 inside uint: 268435455 * 16 = 4294967280 fits, while
            // 268435456 * 16 would wrap to 0.
            if (count <= 268435455u)
            {
                // Each node is 16 bytes; count 3 requests 48 bytes.
                block = @new(count * 16u);
            }
            // block is still null both when @new returns null and when count is over the limit, so
            // either case reaches tiz.
            if (block == null)
            {
                tiz();
            }
        }
        return (std.su*)block;
    }

    internal static unsafe std.su* EventIteratorNode(std.sj* iterator)
    {
        // Reads the node pointer that EventIteratorBaseConstruct stored at offset 0.
        return *(std.su**)iterator;
    }

    internal static unsafe uint EventNodeMaxSize(std.sy* allocator)
    {
        // The maximum comes from EventAllocatorMaxSize through two pass-through calls.
        return EventAllocatorMaxSizeOf((std.ta*)allocator);
    }

    internal static unsafe uint EventAllocatorMaxSizeOf(std.ta* allocator)
    {
        return EventAllocatorMaxSize(allocator);
    }

    internal static unsafe uint EventAllocatorMaxSize(std.ta* allocator)
    {
        // This is the same bound EventAllocate checks, so a count at or below this value passes
        // its limit test.
        return 268435455u;
    }

    internal static unsafe LorraVel.VirtualMatrix.CqsRecorder.Event* EventForwardArgument(LorraVel.VirtualMatrix.CqsRecorder.Event* argument)
    {
        return argument;
    }

    internal static unsafe void EventNodePtrDestroyWith(std.ta* allocator, std.su** pointer)
    {
        EventAllocatorDestroyNodePtr(allocator, pointer);
    }

    internal static unsafe void EventDestroyWith(std.ta* allocator, LorraVel.VirtualMatrix.CqsRecorder.Event* pointer)
    {
        // The Event destroy chain ends in EventAllocatorDestroy, which has no body, so no Event
        // cleanup runs.
        EventAllocatorDestroy(allocator, pointer);
    }

    internal static unsafe std.su** EventNodePtrForwardArgument(std.su** argument)
    {
        return argument;
    }

    internal static unsafe void EventNodePtrConstructWith(std.ta* allocator, std.su** pointer, std.su** value)
    {
        // The node pointer slot is filled by ogy.
        ogy(allocator, pointer, EventNodePtrForwardArgument(value));
    }

    internal static unsafe void EventConstructAt(std.sy* allocator, LorraVel.VirtualMatrix.CqsRecorder.Event* pointer, LorraVel.VirtualMatrix.CqsRecorder.Event* value)
    {
        EventConstructWith((std.ta*)allocator, pointer, EventForwardArgument(value));
    }

    /// <summary>
    /// There is no body, so destroying a node pointer through the allocator does nothing.
    /// </summary>
    internal static unsafe void EventAllocatorDestroyNodePtr(std.ta* allocator, std.su** pointer)
    {
    }

    /// <summary>
    /// There is no body, so destroying an Event through the allocator leaves its memory untouched.
    /// </summary>
    internal static unsafe void EventAllocatorDestroy(std.ta* allocator, LorraVel.VirtualMatrix.CqsRecorder.Event* pointer)
    {
    }

    internal static unsafe void EventConstructWith(std.ta* allocator, LorraVel.VirtualMatrix.CqsRecorder.Event* pointer, LorraVel.VirtualMatrix.CqsRecorder.Event* value)
    {
        // The Event is constructed in place by oha from the forwarded source pointer.
        oha(allocator, pointer, EventForwardArgument(value));
    }

    // Rectangle state

    internal static unsafe CqRect.Status GetRectStatus(CqRect* rect)
    {
        // Status is held as an int at offset 4 and cast to the enum without a range check, so any
        // stored int comes back as an enum value.
        return (CqRect.Status)(*(int*)((byte*)rect + 4));
    }

    /// <summary>
    /// Status is written at offset 4, where GetRectStatus reads it.
    /// </summary>
    internal static unsafe void SetRectStatus(CqRect* rect, CqRect.Status status)
    {
        *(int*)((byte*)rect + 4) = (int)status;
    }

    internal static unsafe void CqxRectIgnoreNotification(CqxRect* rect)
    {
    }

    internal static unsafe void RectIgnoreResult(LorraVel.VirtualMatrix.CqsRect* rect, e_CQ_RESULT result)
    {
    }

    internal static unsafe void RectIgnoreSecondResult(LorraVel.VirtualMatrix.CqsRect* rect, e_CQ_RESULT result)
    {
    }

    internal static unsafe bool RectIsBelowLimit(LorraVel.VirtualMatrix.CqsRect* rect)
    {
        // Both fields are read as int but compared as uint, so a negative value counts as very
        // large; -1 at offset 108 is never below the field at 136.
        return (uint)(*(int*)((byte*)rect + 108)) < (uint)(*(int*)((byte*)rect + 136));
    }

    internal static unsafe bool RectIsActive(LorraVel.VirtualMatrix.CqsRect* rect)
    {
        // A nonzero int at offset 104 means active.
        return *(int*)((byte*)rect + 104) != 0;
    }

    internal static unsafe bool RectIsEnabled(LorraVel.VirtualMatrix.CqsRect* rect)
    {
        // A nonzero int at offset 132 means enabled.
        return *(int*)((byte*)rect + 132) != 0;
    }

    internal static unsafe bool RectIsInFinalState(LorraVel.VirtualMatrix.CqsRect* rect)
    {
        // The current state is read from offset 88 and the pending state from offset 172.
        int currentState = *(int*)((byte*)rect + 88);
        int pendingState = *(int*)((byte*)rect + 172);
        // A current state of 8 counts as final outright.
        if (currentState == 8)
        {
            return true;
        }
        // Otherwise the rect is final only when 8 is pending and not already current; current 3
        // with pending 8 gives true, and current 3 with pending 5 gives false.
        return currentState != pendingState && pendingState == 8;
    }

    // A text with a start time stays visible for its duration in seconds; a zero duration keeps it visible
    internal static unsafe bool IsTextStateVisible(LorraVel.VirtualMatrix.CqsRect* rect, LorraVel.VirtualMatrix.CqsRect.TextState* textState)
    {
        // The start time is a DateTime tick count at offset 272; a zero start falls through to
        // false.
        long startTicks = *(long*)((byte*)textState + 272);
        if (startTicks != 0L)
        {
            // Duration in seconds is read from offset 260 of the text state.
            int durationSeconds = *(int*)((byte*)textState + 260);
            if (durationSeconds == 0)
            {
                return true;
            }
            // DateTime.Now is local time, so the stored start ticks must also be local-time ticks
            // for the difference to measure real elapsed time.
            long elapsedTicks = DateTime.Now.Ticks - startTicks;
            // Duration is widened through uint and scaled by 10,000,000 ticks per second; 5
            // seconds gives 50,000,000 ticks, so a text started 3 seconds ago (30,000,000 ticks)
            // is still visible.
            if (elapsedTicks < (long)(uint)durationSeconds * 10000000L)
            {
                return true;
            }
        }
        return false;
    }

    internal static unsafe uint TextStateListSize(std.to* list)
    {
        // The element count is kept as an int at offset 8, the field TextStateListClear resets to
        // 0.
        return (uint)(*(int*)((byte*)list + 8));
    }

    internal static unsafe bool IsSameSpObject(LorraVel.VirtualMatrix.lq* spObject, LorraVel.VirtualMatrix.lq* otherSpObject)
    {
        // A null second object never matches.
        if (otherSpObject == null)
        {
            return false;
        }
        // Identity is the first 32-bit field of each object, so two distinct objects with equal
        // first fields compare as the same.
        return *(int*)spObject == *(int*)otherSpObject;
    }

    // Text state list helpers

    internal static unsafe void TextStateListDestroy(std.tp* list)
    {
        // Destruction is delegated to okn.
        okn((std.tw*)list);
    }

    internal static unsafe void TextStateIteratorDestroy(std.tq* iterator)
    {
        // Iterator destruction cascades from const to unchecked to base, ending in mkh.
        TextStateConstIteratorDestroy((std.tr*)iterator);
    }

    internal static unsafe std.tr* TextStateConstIteratorAssign(std.tr* iterator, std.tr* other)
    {
        // Assignment copies other into iterator through okd and returns the target for chaining.
        okd((std.ts*)iterator, (std.ts*)other);
        return iterator;
    }

    internal static unsafe void TextStateConstIteratorDestroy(std.tr* iterator)
    {
        TextStateUncheckedIteratorDestroy((std.ts*)iterator);
    }

    internal static unsafe void TextStateUncheckedIteratorDestroy(std.ts* iterator)
    {
        TextStateIteratorBaseDestroy((std.tt*)iterator);
    }

    internal static unsafe std.tt* TextStateIteratorBaseAssign(std.tt* iterator, std.tt* other)
    {
        // mkf is called with both iterators, unlike the one-argument call in the default
        // constructors.
        mkf((std._Iterator_base12*)iterator, (std._Iterator_base12*)other);
        return iterator;
    }

    internal static unsafe void TextStateIteratorBaseDestroy(std.tt* iterator)
    {
        mkh((std._Iterator_base12*)iterator);
    }

    internal static unsafe std.tu* TextStateListEnd(std.to* list, std.tu* result)
    {
        // Same layout as EventListEnd: the head node at offset 4 becomes the end iterator's node.
        TextStateUncheckedIteratorConstruct(result, *(std.ty**)((byte*)list + 4), (std.tx*)list);
        return result;
    }

    internal static unsafe void TextStateListDispose(std.to* list)
    {
        // Disposal is a full clear; the head node itself is not released by TextStateListClear.
        TextStateListClear(list);
    }

    internal static unsafe std.tp* TextStateListConstruct(std.tp* list, std.tv* allocator)
    {
        // Initialises the list through oku with the given allocator.
        oku((std.tw*)list, allocator);
        return list;
    }

    internal static unsafe std.tv* TextStateAllocatorConstruct(std.tv* allocator)
    {
        return allocator;
    }

    internal static unsafe LorraVel.VirtualMatrix.CqsRect.TextState* TextStateIteratorDereference(std.tq* iterator)
    {
        // Dereference is delegated to ola on the const view of the iterator.
        return ola((std.tr*)iterator);
    }

    internal static unsafe void TextStateListValDestroy(std.tx* list)
    {
        tip((std._Container_base12*)list);
    }

    internal static unsafe void TextStateListClear(std.to* list)
    {
        // tiq runs on the container before any link is changed.
        tiq((std._Container_base12*)list);
        // The first real node is taken before the head is relinked, so the old chain can still be
        // walked afterwards.
        std.ty* head = *(std.ty**)((byte*)list + 4);
        std.ty* node = *TextStateNodeNext(head);
        *TextStateNodeNext(head) = head;
        *TextStateNodePrev(head) = head;
        *(int*)((byte*)list + 8) = 0;
        // With the head already looped onto itself and the count at 0, the list reads as empty
        // while the detached chain is handed to okt; the walk stops when it gets back to head, so
        // an empty list passes nothing to okt.
        while (node != head)
        {
            // The successor is read before okt gets the node, so the walk never reads a node after
            // handing it off.
            std.ty* next = *TextStateNodeNext(node);
            okt((std.tp*)list, node);
            node = next;
        }
    }

    internal static unsafe std.ty** TextStateNodeNext(std.ty* node)
    {
        // Same layout as the Event nodes: next link at offset 0.
        return (std.ty**)node;
    }

    internal static unsafe std.ty** TextStateNodePrev(std.ty* node)
    {
        // Previous link at offset 4, after the 4-byte next link.
        return (std.ty**)((byte*)node + 4);
    }

    internal static unsafe std.tq* TextStateIteratorConstruct(std.tq* iterator, std.ty* node, std.tx* list)
    {
        TextStateConstIteratorConstruct((std.tr*)iterator, node, list);
        return iterator;
    }

    internal static unsafe std.ty* TextStateIteratorNode(std.ts* iterator)
    {
        // This iterator kind keeps its node at offset 8, while the base iterator keeps it at
        // offset 0 (see TextStateIteratorBaseNode).
        return *(std.ty**)((byte*)iterator + 8);
    }

    internal static unsafe std.tu* TextStateUncheckedIteratorConstruct(std.tu* iterator, std.ty* node, std.tx* list)
    {
        TextStateIteratorBaseConstruct((std.tn*)iterator, node, list);
        return iterator;
    }

    internal static unsafe std.ty* TextStateListBuyHeadNode(std.tw* list)
    {
        // Requests the head node from oll with both extra arguments null.
        return oll(list, null, null);
    }

    internal static unsafe std.tz* TextStateListGetAllocator(std.tw* list, std.tz* result)
    {
        // The list is not read; a fresh stateless allocator is built in result.
        TextStateNodeAllocatorConstruct(result);
        return result;
    }

    internal static unsafe void TextStateNodeAllocatorDeallocate(std.tz* allocator, std.ty* node, uint count)
    {
        // The count is forwarded but never read; the node is released as one block.
        TextStateAllocatorDeallocate((std.ub*)allocator, node, count);
    }

    internal static unsafe LorraVel.VirtualMatrix.CqsRect.TextState* TextStateNodeValue(std.ty* node)
    {
        // The payload follows the two 4-byte links; nodes are 296 bytes (see TextStateAllocate),
        // leaving 288 bytes, which covers the long at 272 that IsTextStateVisible reads.
        return (LorraVel.VirtualMatrix.CqsRect.TextState*)((byte*)node + 8);
    }

    internal static unsafe std.tr* TextStateConstIteratorConstruct(std.tr* iterator, std.ty* node, std.tx* list)
    {
        // Construction is delegated to okd with the node and owning list.
        okd((std.ts*)iterator, node, list);
        return iterator;
    }

    internal static unsafe std.tn* TextStateIteratorBaseConstruct(std.tn* iterator, std.ty* node, std.tx* list)
    {
        *(std.ty**)iterator = node;
        // The node is stored at offset 0 before mqf runs, where TextStateIteratorBaseNode reads
        // it.
        mqf((std._Iterator_base0*)iterator, (void*)list);
        return iterator;
    }

    internal static unsafe std.tz* TextStateNodeAllocatorConstruct(std.tz* allocator)
    {
        TextStateAllocatorDefault((std.ub*)allocator);
        return allocator;
    }

    internal static unsafe void TextStateAllocatorDeallocate(std.ub* allocator, std.ty* node, uint count)
    {
        // The whole node goes to @delete, matching the single @new block from TextStateAllocate.
        @delete((void*)node);
    }

    internal static unsafe std.tt* TextStateIteratorBaseDefault(std.tt* iterator)
    {
        // Default construction only runs mkf on the iterator.
        mkf((std._Iterator_base12*)iterator);
        return iterator;
    }

    internal static unsafe std.ty* TextStateNodeAllocate(std.tz* allocator, uint count)
    {
        return TextStateAllocatorAllocate((std.ub*)allocator, count);
    }

    internal static unsafe std.ub* TextStateAllocatorDefault(std.ub* allocator)
    {
        return allocator;
    }

    internal static unsafe std.ty* TextStateAllocatorAllocate(std.ub* allocator, uint count)
    {
        // The allocator is not consulted; sizing and the overflow check happen in
        // TextStateAllocate.
        return TextStateAllocate(count, null);
    }

    // The element count is stored in front of the returned buffer
    internal static unsafe sbyte* AllocateCountedBuffer(uint count, sbyte* description)
    {
        // Four header bytes plus one byte per element come from QSSYS_RawAllocBasic with the
        // description; for count 10 the block is 14 bytes and the caller receives block + 4.
        sbyte* block = (sbyte*)QSSYS_RawAllocBasic(4u + count, description);
        sbyte* buffer = block + 4;
        for (uint index = 0u; index < count; index++)
        {
            // @new is called with size 1 and each element's address, once per byte, before the
            // count is written.
            @new(1u, (void*)(buffer + index));
        }
        *(int*)block = (int)count;
        // The count sits in the 4 bytes just before the returned pointer, so code that sizes or
        // frees the buffer must step back 4 bytes to reach the block start.
        return buffer;
    }

    internal static unsafe std.ty** TextStateNodePtrForward(std.ty** value)
    {
        return value;
    }

    internal static unsafe void TextStateNodePtrDestroy(std.tz* allocator, std.ty** pointer)
    {
        // The node-pointer destroy chain ends in TextStateAllocatorDestroyNodePtr, which has no
        // body.
        TextStateNodePtrDestroyWith((std.ub*)allocator, pointer);
    }

    internal static unsafe LorraVel.VirtualMatrix.CqsRect.TextState* TextStateForward(LorraVel.VirtualMatrix.CqsRect.TextState* value)
    {
        return value;
    }

    internal static unsafe void TextStateDestroy(std.tz* allocator, LorraVel.VirtualMatrix.CqsRect.TextState* pointer)
    {
        // The destroy chain ends in TextStateAllocatorDestroy, which has no body, so no TextState
        // cleanup runs.
        TextStateDestroyWith((std.ub*)allocator, pointer);
    }

    internal static unsafe void TextStateNodePtrConstructAt(std.tz* allocator, std.ty** pointer, std.ty** value)
    {
        // Construction of a node pointer slot ends in omx with the unchanged source pointer.
        TextStateNodePtrConstructWith((std.ub*)allocator, pointer, TextStateNodePtrForwardArgument(value));
    }

    internal static unsafe std.ty* TextStateAllocate(uint count, std.ty* unused)
    {
        void* block = null;
        // A zero count skips allocation and returns null without calling tiz.
        if (count != 0u)
        {
            // 14510024 * 296 = 4294967104 still fits in uint, while 14510025 * 296 = 4294967400
            // would overflow.
            if (count <= 14510024u)
            {
                // Each TextState node takes 296 bytes; count 2 requests 592.
                block = @new(count * 296u);
            }
            // block is still null both when @new fails and when count is over the limit, so either
            // case reaches tiz.
            if (block == null)
            {
                tiz();
            }
        }
        return (std.ty*)block;
    }

    internal static unsafe std.ty* TextStateIteratorBaseNode(std.tn* iterator)
    {
        // Reads the node pointer stored at offset 0 by TextStateIteratorBaseConstruct.
        return *(std.ty**)iterator;
    }

    internal static unsafe uint TextStateNodeMaxSize(std.tz* allocator)
    {
        return TextStateAllocatorMaxSizeOf((std.ub*)allocator);
    }

    internal static unsafe uint TextStateAllocatorMaxSizeOf(std.ub* allocator)
    {
        return TextStateAllocatorMaxSize(allocator);
    }

    internal static unsafe uint TextStateAllocatorMaxSize(std.ub* allocator)
    {
        // This is the same bound TextStateAllocate checks before multiplying by 296.
        return 14510024u;
    }

    internal static unsafe LorraVel.VirtualMatrix.CqsRect.TextState* TextStateForwardArgument(LorraVel.VirtualMatrix.CqsRect.TextState* argument)
    {
        return argument;
    }

    internal static unsafe void TextStateNodePtrDestroyWith(std.ub* allocator, std.ty** pointer)
    {
        TextStateAllocatorDestroyNodePtr(allocator, pointer);
    }

    internal static unsafe void TextStateDestroyWith(std.ub* allocator, LorraVel.VirtualMatrix.CqsRect.TextState* pointer)
    {
        TextStateAllocatorDestroy(allocator, pointer);
    }

    internal static unsafe std.ty** TextStateNodePtrForwardArgument(std.ty** argument)
    {
        return argument;
    }

    internal static unsafe void TextStateNodePtrConstructWith(std.ub* allocator, std.ty** pointer, std.ty** value)
    {
        // The node pointer slot is filled by omx.
        omx(allocator, pointer, TextStateNodePtrForwardArgument(value));
    }

    internal static unsafe void TextStateConstructAt(std.tz* allocator, LorraVel.VirtualMatrix.CqsRect.TextState* pointer, LorraVel.VirtualMatrix.CqsRect.TextState* value)
    {
        TextStateConstructWith((std.ub*)allocator, pointer, TextStateForwardArgument(value));
    }

    internal static unsafe void TextStateAllocatorDestroyNodePtr(std.ub* allocator, std.ty** pointer)
    {
    }

    internal static unsafe void TextStateAllocatorDestroy(std.ub* allocator, LorraVel.VirtualMatrix.CqsRect.TextState* pointer)
    {
    }

    internal static unsafe void TextStateConstructWith(std.ub* allocator, LorraVel.VirtualMatrix.CqsRect.TextState* pointer, LorraVel.VirtualMatrix.CqsRect.TextState* value)
    {
        // The TextState is constructed in place by omz from the forwarded source pointer.
        omz(allocator, pointer, TextStateForwardArgument(value));
    }

    // Live audio

    internal static unsafe s_QS_Stream* GetLiveAudioStreamHandle(CqLiveAudioStream* stream)
    {
        // The stream handle is a pointer stored at offset 20 of the stream object.
        return *(s_QS_Stream**)((byte*)stream + 20);
    }

    internal static unsafe void SiteIgnoreNotification(CqSite* site)
    {
    }

    internal static unsafe s_QS_Stream* GetLiveAudioStream(CqxLiveAudio* liveAudio)
    {
        // Moving back 1152 and forward 1060 lands 92 bytes before the passed pointer; the handle
        // is then read 20 bytes further on, at liveAudio - 72.
        return GetLiveAudioStreamHandle((CqLiveAudioStream*)((byte*)liveAudio - 1152 + 1060));
    }

    internal static unsafe s_QS_LinkToSite* GetLiveAudioLinkToSite(CqxLiveAudio* liveAudio)
    {
        // The object 1152 bytes before the passed pointer is treated as the CqSite given to njr.
        return njr((CqSite*)((byte*)liveAudio - 1152));
    }

    internal static unsafe CqxStream.e_QS_StreamType GetLiveAudioStreamType(CqxLiveAudio* liveAudio)
    {
        // The type is the constant Audio whatever object is passed.
        return CqxStream.e_QS_StreamType.k_QS_StreamType_Audio;
    }

    internal static unsafe s_QS_VideoFormat* GetLiveAudioVideoFormat(CqxLiveAudio* liveAudio)
    {
        // No format is looked up; both format getters return null.
        return null;
    }

    internal static unsafe s_QS_AudioFormat* GetLiveAudioAudioFormat(CqxLiveAudio* liveAudio)
    {
        return null;
    }

    internal static unsafe CqxStream.e_Status GetLiveAudioStatus(CqxLiveAudio* liveAudio)
    {
        // The net offset is 1124 - 1152 = -28 from the passed pointer.
        return (CqxStream.e_Status)(*(int*)((byte*)liveAudio - 1152 + 1124));
    }

    internal static unsafe uint GetLiveAudioId(CqxLiveAudio* liveAudio)
    {
        // Unlike the other live-audio getters, the id is read forward at offset 1132 from the
        // passed pointer.
        return (uint)(*(int*)((byte*)liveAudio + 1132));
    }

    internal static unsafe void LiveAudioIgnoreResult(CqxLiveAudio* liveAudio, e_CQ_RESULT result)
    {
    }

    internal static unsafe void LiveAudioIgnoreNotification(CqxLiveAudio* liveAudio)
    {
    }

    internal static unsafe void LiveAudioIgnoreLiveFrame(CqxLiveAudio* liveAudio, e_CQ_RESULT result, s_QS_MoreInfoLiveFrame* moreInfo)
    {
    }

    internal static unsafe s_QS_Frame* GetRxLiveAudioFrame(LorraVel.VirtualMatrix.CqsRxLiveAudio* rxLiveAudio)
    {
        // The frame, context and output getters return null, control mode is None and HasControl
        // is false, whatever object is passed.
        return null;
    }

    internal static unsafe uint GetRxLiveAudioNativeAddress(LorraVel.VirtualMatrix.CqsRxLiveAudio* rxLiveAudio)
    {
        // The address is the pointer moved back 1148 bytes and cast to uint, which keeps the full
        // value only where pointers are 32 bits.
        return (uint)((byte*)rxLiveAudio - 1148);
    }

    internal static unsafe uint GetRxLiveAudioId(LorraVel.VirtualMatrix.CqsRxLiveAudio* rxLiveAudio)
    {
        // The id getter is applied to the same base as the native address, so the field read sits
        // at -1148 + 1132 = -16 from the passed pointer.
        return GetLiveAudioId((CqxLiveAudio*)((byte*)rxLiveAudio - 1148));
    }

    internal static unsafe e_QS_ControlMode GetRxLiveAudioControlMode(LorraVel.VirtualMatrix.CqsRxLiveAudio* rxLiveAudio)
    {
        return e_QS_ControlMode.k_QS_ControlMode_None;
    }

    internal static unsafe bool RxLiveAudioHasControl(LorraVel.VirtualMatrix.CqsRxLiveAudio* rxLiveAudio)
    {
        return false;
    }

    internal static unsafe void* GetRxLiveAudioContext(LorraVel.VirtualMatrix.CqsRxLiveAudio* rxLiveAudio)
    {
        return null;
    }

    internal static unsafe void RxLiveAudioIgnoreOutput(LorraVel.VirtualMatrix.CqsRxLiveAudio* rxLiveAudio, LorraVel.VirtualMatrix.CqsRect* output)
    {
    }

    internal static unsafe void RxLiveAudioIgnoreNotification(LorraVel.VirtualMatrix.CqsRxLiveAudio* rxLiveAudio)
    {
    }

    internal static unsafe LorraVel.VirtualMatrix.CqsRect* GetRxLiveAudioOutput(LorraVel.VirtualMatrix.CqsRxLiveAudio* rxLiveAudio)
    {
        return null;
    }

    internal static unsafe void RxLiveAudioIgnoreFrame(LorraVel.VirtualMatrix.CqsRxLiveAudio* rxLiveAudio, s_QS_Frame* frame)
    {
    }

    internal static unsafe void RxLiveAudioIgnoreStartRecording(LorraVel.VirtualMatrix.CqsRxLiveAudio* rxLiveAudio, e_CQ_RESULT result, s_QS_Stream* stream, s_QS_MoreInfoStartRecording* moreInfo)
    {
    }

    internal static unsafe void RxLiveAudioIgnoreStopRecording(LorraVel.VirtualMatrix.CqsRxLiveAudio* rxLiveAudio, e_CQ_RESULT result, s_QS_Stream* stream, s_QS_MoreInfoStopRecording* moreInfo)
    {
    }

    internal static unsafe void DestroyRxLiveAudio(LorraVel.VirtualMatrix.CqsRxLiveAudio* rxLiveAudio)
    {
        // ooo runs on the object before mmo runs on the stream embedded at offset 1188.
        ooo(rxLiveAudio);
        mmo((CqxStream*)((byte*)rxLiveAudio + 1188));
    }

    internal static unsafe LorraVel.VirtualMatrix.CqsInnerResult CreateRxLiveAudioResult(LorraVel.VirtualMatrix.CqsRxLiveAudio* rxLiveAudio, LorraVel.ManagedUtil.MQS_RESULT result)
    {
        LorraVel.VirtualMatrix.CqsInnerResult innerResult = new LorraVel.VirtualMatrix.CqsInnerResult();
        LorraVel.VirtualMatrix.CqsRxLiveAudio* nativePointer = null;
        // A null input leaves nativePointer null, which becomes IntPtr.Zero; otherwise the stored
        // pointer is 1148 bytes past the input.
        if (rxLiveAudio != null)
        {
            nativePointer = (LorraVel.VirtualMatrix.CqsRxLiveAudio*)((byte*)rxLiveAudio + 1148);
        }
        innerResult.pNativePointer = new IntPtr((void*)nativePointer);
        // The handled-request count is the int at offset 1180, read back as uint.
        innerResult.nHandledRequest = (uint)(*(int*)((byte*)rxLiveAudio + 1180));
        innerResult.eReturnValue = result;
        // The context field receives the unadjusted pointer, so the result carries both the offset
        // and the raw address.
        innerResult.nObjectContext = rxLiveAudio;
        return innerResult;
    }

    // Live video

    internal static unsafe s_QS_Stream* GetLiveVideoStreamHandle(CqLiveVideoStream* stream)
    {
        // The stream handle is a pointer stored at offset 160 of the video stream object.
        return *(s_QS_Stream**)((byte*)stream + 160);
    }

    internal static unsafe s_QS_FrameDetails* GetLiveVideoFrameDetails(CqLiveVideoStream* stream)
    {
        // Returns the address of the details block at offset 4; nothing is read.
        return (s_QS_FrameDetails*)((byte*)stream + 4);
    }

    internal static unsafe void LiveVideoIgnoreResult(CqLiveVideoStream* stream, e_CQ_RESULT result)
    {
    }

    internal static unsafe void LiveVideoIgnoreCurrentBitmap(CqLiveVideoStream* stream, e_CQ_RESULT result, s_QS_MoreInfoGetCurrentBitmap* moreInfo)
    {
    }

    internal static unsafe s_QS_AudioFormat* GetRxLiveVideoAudioFormat(CqxRxLiveVideo* rxLiveVideo)
    {
        return null;
    }

    internal static unsafe CqxStream.e_Status GetRxLiveVideoStatus(CqxRxLiveVideo* rxLiveVideo)
    {
        // The net offset is 1288 - 1312 = -24 from the passed pointer.
        return (CqxStream.e_Status)(*(int*)((byte*)rxLiveVideo - 1312 + 1288));
    }

    internal static unsafe CqxStream.e_QS_StreamType GetRxLiveVideoStreamType(CqxRxLiveVideo* rxLiveVideo)
    {
        // The type is the constant Video; the audio format getter likewise returns null.
        return CqxStream.e_QS_StreamType.k_QS_StreamType_Video;
    }

    internal static unsafe s_QS_Stream* GetRxLiveVideoStream(CqxRxLiveVideo* rxLiveVideo)
    {
        // Moving back 1312 reaches the CqLiveVideoStream, whose handle field at 160 puts the read
        // at rxLiveVideo - 1152.
        return GetLiveVideoStreamHandle((CqLiveVideoStream*)((byte*)rxLiveVideo - 1312));
    }

    internal static unsafe s_QS_LinkToSite* GetRxLiveVideoLinkToSite(CqxRxLiveVideo* rxLiveVideo)
    {
        // -1312 + 224 = -1088 from the passed pointer is handed to njr as the CqSite.
        return njr((CqSite*)((byte*)rxLiveVideo - 1312 + 224));
    }

    internal static unsafe void RxLiveVideoIgnoreNotification(CqxRxLiveVideo* rxLiveVideo)
    {
    }

    internal static unsafe void RxLiveVideoIgnoreSetPictureSettings(CqxRxLiveVideo* rxLiveVideo, e_CQ_RESULT result, s_QS_MoreInfoSetPictureSettings* moreInfo)
    {
    }

    internal static unsafe void RxLiveVideoIgnorePictureSettingsChanged(CqxRxLiveVideo* rxLiveVideo, e_CQ_RESULT result, s_QS_MoreInfoPictureSettingsChanged* moreInfo)
    {
    }

    internal static unsafe void RxLiveVideoIgnoreVideoFormatChanged(CqxRxLiveVideo* rxLiveVideo, e_CQ_RESULT result, s_QS_MoreInfoVideoFormatChanged* moreInfo)
    {
    }

    internal static unsafe void RxLiveVideoIgnoreCameraNameChanged(CqxRxLiveVideo* rxLiveVideo, e_CQ_RESULT result, sbyte* newCameraName)
    {
    }

    internal static unsafe void RxLiveVideoIgnoreSecondNotification(CqxRxLiveVideo* rxLiveVideo)
    {
    }

    internal static unsafe void RxLiveVideoIgnoreResult(CqxRxLiveVideo* rxLiveVideo, e_CQ_RESULT result)
    {
    }

    internal static unsafe void RxLiveVideoIgnoreSecondResult(CqxRxLiveVideo* rxLiveVideo, e_CQ_RESULT result)
    {
    }

    internal static unsafe s_QS_Frame* GetCqsRxLiveVideoFrame(LorraVel.VirtualMatrix.CqsRxLiveVideo* rxLiveVideo)
    {
        return null;
    }

    internal static unsafe uint GetCqsRxLiveVideoId(LorraVel.VirtualMatrix.CqsRxLiveVideo* rxLiveVideo)
    {
        // The net offset is 1436 - 1308 = +128 from the passed pointer.
        return (uint)(*(int*)((byte*)rxLiveVideo - 1308 + 1436));
    }

    internal static unsafe uint GetCqsRxLiveVideoNativeAddress(LorraVel.VirtualMatrix.CqsRxLiveVideo* rxLiveVideo)
    {
        // The address is the pointer moved back 1308 bytes and cast to uint.
        return (uint)((byte*)rxLiveVideo - 1308);
    }

    internal static unsafe e_QS_ControlMode GetCqsRxLiveVideoControlMode(LorraVel.VirtualMatrix.CqsRxLiveVideo* rxLiveVideo)
    {
        // The net offset is 1444 - 1308 = +136, cast to the enum without a range check.
        return (e_QS_ControlMode)(*(int*)((byte*)rxLiveVideo - 1308 + 1444));
    }

    internal static unsafe bool CqsRxLiveVideoHasControl(LorraVel.VirtualMatrix.CqsRxLiveVideo* rxLiveVideo)
    {
        // HasControl is false, and the frame and context getters return null, whatever object is
        // passed.
        return false;
    }

    internal static unsafe void* GetCqsRxLiveVideoContext(LorraVel.VirtualMatrix.CqsRxLiveVideo* rxLiveVideo)
    {
        return null;
    }

    internal static unsafe void CqsRxLiveVideoIgnoreFrame(LorraVel.VirtualMatrix.CqsRxLiveVideo* rxLiveVideo, s_QS_Frame* frame)
    {
    }

    internal static unsafe s_QS_DB* GetDatabaseHandle(CqDatabase* database)
    {
        // The database handle is a pointer stored at offset 20.
        return *(s_QS_DB**)((byte*)database + 20);
    }

    internal static unsafe void DestroyCqsRxLiveVideo(LorraVel.VirtualMatrix.CqsRxLiveVideo* rxLiveVideo)
    {
        // orr runs on the object before mmo runs on the stream embedded at offset 1460.
        orr(rxLiveVideo);
        mmo((CqxStream*)((byte*)rxLiveVideo + 1460));
    }

    internal static unsafe bool IsCqsRxLiveVideoIdle(LorraVel.VirtualMatrix.CqsRxLiveVideo* rxLiveVideo)
    {
        // Idle means the int at offset 1436 from this pointer is zero; GetCqsRxLiveVideoId reads
        // offset 1436 relative to the pointer moved back 1308, so the two read different fields.
        return *(int*)((byte*)rxLiveVideo + 1436) == 0;
    }

    internal static unsafe LorraVel.VirtualMatrix.CqsInnerResult CreateRxLiveVideoResult(LorraVel.VirtualMatrix.CqsRxLiveVideo* rxLiveVideo, LorraVel.ManagedUtil.MQS_RESULT result)
    {
        LorraVel.VirtualMatrix.CqsInnerResult innerResult = new LorraVel.VirtualMatrix.CqsInnerResult();
        LorraVel.VirtualMatrix.CqsRxLiveVideo* nativePointer = null;
        // A null input leaves nativePointer null, which becomes IntPtr.Zero; otherwise the stored
        // pointer is 1308 bytes past the input.
        if (rxLiveVideo != null)
        {
            nativePointer = (LorraVel.VirtualMatrix.CqsRxLiveVideo*)((byte*)rxLiveVideo + 1308);
        }
        innerResult.pNativePointer = new IntPtr((void*)nativePointer);
        // The handled-request count is the int at offset 1432, read back as uint.
        innerResult.nHandledRequest = (uint)(*(int*)((byte*)rxLiveVideo + 1432));
        innerResult.eReturnValue = result;
        innerResult.nObjectContext = rxLiveVideo;
        return innerResult;
    }

    // Database and playback

    internal static unsafe void DatabaseIgnoreListOfDevicesChanged(CqDatabase* database, e_CQ_RESULT result, s_QS_MoreInfoDBListOfDevicesChanged* moreInfo)
    {
    }

    internal static unsafe s_QS_Stream* GetPlaybackStreamHandle(CqPlayback* playback)
    {
        // The playback stream handle is a pointer stored at offset 36.
        return *(s_QS_Stream**)((byte*)playback + 36);
    }

    internal static unsafe void PlaybackIgnoreResult(CqPlayback* playback, e_CQ_RESULT result)
    {
    }

    internal static unsafe CqxStream.e_Status GetPlaybackStatus(CqxPlayback* playback)
    {
        // The net offset is 1156 - 1204 = -48 from the passed pointer.
        return (CqxStream.e_Status)(*(int*)((byte*)playback - 1204 + 1156));
    }

    internal static unsafe s_QS_Stream* GetPlaybackStream(CqxPlayback* playback)
    {
        // -1204 + 1084 = -120 reaches the CqPlayback, whose handle field at 36 puts the read at
        // playback - 84.
        return GetPlaybackStreamHandle((CqPlayback*)((byte*)playback - 1204 + 1084));
    }
}
