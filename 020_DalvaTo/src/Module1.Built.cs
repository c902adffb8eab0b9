/*
 * Reads native SDK objects and manages managed-object slots in native memory. Three families of
 * slot functions store a GCHandle's value as a 32-bit int in the slot's first four bytes. One
 * family allocates a handle with no target, one sets its target, one reads the target back as a
 * typed replier, and one frees the handle and zeroes the slot. The other accessors read fields at
 * fixed byte offsets of native structures. The tree searches walk CvnTreeItem children
 * depth-first.
 */
using System;
using System.Runtime.InteropServices;
using DalvaTo;

/// <summary>
/// The Module1 functions of the first commit that built code calls, moved here from the glue files
/// that stay out of the build: the reply-slot accessors of the native playback performer, the SDK
/// objects' accessors and the play parameters (Module1Native10.cs), the settings' state and the
/// tree searches (Module1Extern.cs), the log mask and the database status (Module1.cs).
/// </summary>
internal unsafe partial class Module1
{
    /// <summary>
    /// Rebuilds the GCHandle from the int in the slot and casts its target. A slot whose target was
    /// never set gives null; a target of another type throws InvalidCastException.
    /// </summary>
    internal static CbkKeyReplier<uint, ContextDataReply<TimePair, uint>> mlq(lb* c)
    {
        var GCHandleObj = new System.IntPtr(*(int*)c);
        var handle = (System.Runtime.InteropServices.GCHandle)GCHandleObj;
        CbkKeyReplier<uint, ContextDataReply<TimePair, uint>> ret = (CbkKeyReplier<uint, ContextDataReply<TimePair, uint>>)handle.Target;
        return ret;
    }

    /// <summary>
    /// Frees the handle and writes 0 into the slot. A later accessor call needs a newly allocated
    /// handle, since turning a zero IntPtr into a GCHandle throws.
    /// </summary>
    internal static void mlo(lb* c)
    {
        var GCHandleObj = new System.IntPtr(*(int*)c);
        var handle = (System.Runtime.InteropServices.GCHandle)GCHandleObj;
        handle.Free();
        *(int*)c = 0;
    }

    /// <summary>
    /// Replaces the target of the handle already in the slot; the slot keeps the same handle value.
    /// </summary>
    internal static lb* mlp(lb* c, CbkKeyReplier<uint, ContextDataReply<TimePair, uint>> t)
    {
        var handle = (System.Runtime.InteropServices.GCHandle)(new System.IntPtr(*(int*)c));
        handle.Target = t;
        return c;
    }

    /// <summary>
    /// Allocates a GCHandle with a null target and stores its value in the slot. The replier is
    /// attached later through mlt.
    /// </summary>
    internal static lc* mlr(lc* c)
    {
        var handle = System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)c = (int)((System.IntPtr)handle).ToPointer();
        return c;
    }

    /// <summary>
    /// Reads the byte-array replier back from the handle in the slot; null until mlt has set a
    /// target.
    /// </summary>
    internal static CbkReplier<DataReply<byte[]>> mlu(lc* c)
    {
        var GCHandleObj = new System.IntPtr(*(int*)c);
        var handle = (System.Runtime.InteropServices.GCHandle)GCHandleObj;
        CbkReplier<DataReply<byte[]>> ret = (CbkReplier<DataReply<byte[]>>)handle.Target;
        return ret;
    }

    internal static void mls(lc* c)
    {
        var GCHandleObj = new System.IntPtr(*(int*)c);
        var handle = (System.Runtime.InteropServices.GCHandle)GCHandleObj;
        handle.Free();
        *(int*)c = 0;
    }

    internal static lc* mlt(lc* c, CbkReplier<DataReply<byte[]>> t)
    {
        var handle = (System.Runtime.InteropServices.GCHandle)(new System.IntPtr(*(int*)c));
        handle.Target = t;
        return c;
    }

    /// <summary>
    /// Same life cycle as the byte-array slot (allocate, set, read, free), but for the episode-end
    /// replier.
    /// </summary>
    internal static ld* mlv(ld* c)
    {
        var handle = System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)c = (int)((System.IntPtr)handle).ToPointer();
        return c;
    }

    internal static CbkReplier<DataReply<EpisodeEndData>> mly(ld* c)
    {
        var GCHandleObj = new System.IntPtr(*(int*)c);
        var handle = (System.Runtime.InteropServices.GCHandle)GCHandleObj;
        CbkReplier<DataReply<EpisodeEndData>> ret = (CbkReplier<DataReply<EpisodeEndData>>)handle.Target;
        return ret;
    }

    internal static void mlw(ld* c)
    {
        var GCHandleObj = new System.IntPtr(*(int*)c);
        var handle = (System.Runtime.InteropServices.GCHandle)GCHandleObj;
        handle.Free();
        *(int*)c = 0;
    }

    internal static ld* mlx(ld* c, CbkReplier<DataReply<EpisodeEndData>> t)
    {
        var handle = (System.Runtime.InteropServices.GCHandle)(new System.IntPtr(*(int*)c));
        handle.Target = t;
        return c;
    }

    /// <summary>
    /// Reads the 32-bit value at byte offset 24 of the native site and casts it to the status enum.
    /// </summary>
    internal static CqSite.Status mrb(CqSite* c)
    {
        CqSite.Status ret = (CqSite.Status)(*(int*)((nint)c + 24));
        return ret;
    }

    /// <summary>
    /// Returns a pointer into the item itself, not a copy, so writes through it change the native
    /// item.
    /// </summary>
    internal static s_QS_DeviceAddress* mul(CqxDeviceItem* c)
    {
        s_QS_DeviceAddress* result = (s_QS_DeviceAddress*)((nint)c + 108);
        return result;
    }

    /// <summary>
    /// Copies four fields at offsets 40, 44, 48 and 52 into the caller's outputs. The bool is
    /// copied as a single byte.
    /// </summary>
    internal static void mvn(CqPlayback* c, int* nStep, uint* nSpeedPercent, e_QS_GetFrameData* eGetFrameData, bool* bEpisodesOnly)
    {
        *(int*)nStep = *(int*)((nint)c + 40);
        *(int*)nSpeedPercent = *(int*)((nint)c + 44);
        *(int*)eGetFrameData = *(int*)((nint)c + 48);
        *(byte*)bEpisodesOnly = *(byte*)((nint)c + 52);
    }

    internal static s_QS_FrameDetails* mvo(CqPlayback* c)
    {
        // The int at offset 24 is used as a pointer, so the frame details stay owned by the native
        // playback.
        s_QS_FrameDetails* result = (s_QS_FrameDetails*)*(int*)((nint)c + 24);
        return result;
    }

	internal	unsafe static	CqxSettings.eCurrentState GetSettingsCurrentState ( CqxSettings * self )
	{
		// Reads the 32-bit value at byte offset 1420 of the settings object as its current state.
		CqxSettings.eCurrentState state = ( CqxSettings.eCurrentState ) ( * ( ( int * ) ( ( ( byte * ) self ) + 1420 ) ) ) ;
		return state ;
	}

	/// <summary>
	/// Pre-order depth-first search: the base item is tested before its children, and the first
	/// match found is returned. An item whose Children is null counts as a leaf.
	/// </summary>
	internal	static	CvnTreeItem SearchByPredicate ( CvnTreeItem baseItem , TreeUtil.TreeItemPredicate predicate )
	{
		if ( baseItem == null )
		{
			return null ;
		}

		if ( predicate.Invoke ( baseItem ) )
		{
			return baseItem ;
		}

		if ( baseItem.Children != null )
		{
			System.Collections.Generic.IEnumerator < CvnTreeItem > enumerator = baseItem.Children.GetEnumerator ( ) ;
			try
			{
				while ( enumerator.MoveNext ( ) )
				{
					CvnTreeItem child = enumerator.Current ;
					CvnTreeItem found = SearchByPredicate ( child , predicate ) ;
					if ( found != null )
					{
						return found ;
					}
				}
			}
			finally
			{
				// Disposing the enumerator in finally does what foreach would, even when a match
				// returns early.
				System.IDisposable disposable = enumerator ;
				if ( disposable != null )
				{
					disposable.Dispose ( ) ;
				}
			}
		}

		return null ;
	}

	/// <summary>
	/// Same walk as SearchByPredicate, matching on UniqueID. If IDs repeat, the item met first in
	/// pre-order wins.
	/// </summary>
	internal	static	CvnTreeItem SearchByUniqueID ( CvnTreeItem baseItem , uint id )
	{
		if ( baseItem == null )
		{
			return null ;
		}

		if ( baseItem.UniqueID == id )
		{
			return baseItem ;
		}

		if ( baseItem.Children != null )
		{
			System.Collections.Generic.IEnumerator < CvnTreeItem > enumerator = baseItem.Children.GetEnumerator ( ) ;
			try
			{
				while ( enumerator.MoveNext ( ) )
				{
					CvnTreeItem child = enumerator.Current ;
					CvnTreeItem found = SearchByUniqueID ( child , id ) ;
					if ( found != null )
					{
						return found ;
					}
				}
			}
			finally
			{
				System.IDisposable disposable = enumerator ;
				if ( disposable != null )
				{
					disposable.Dispose ( ) ;
				}
			}
		}

		return null ;
	}

	/// <summary>
	/// The base item's own ID is never compared, only its children's. Example: root R has children
	/// A (5) and B, and B has child C (7). Searching for 7 checks A, descends into A, checks B,
	/// descends into B, finds C and returns B.
	/// </summary>
	internal	static	CvnTreeItem SearchParentByChildUniqueID ( CvnTreeItem baseItem , uint childID )
	{
		if ( baseItem != null && baseItem.Children != null )
		{
			System.Collections.Generic.IEnumerator < CvnTreeItem > enumerator = baseItem.Children.GetEnumerator ( ) ;
			try
			{
				while ( enumerator.MoveNext ( ) )
				{
					CvnTreeItem child = enumerator.Current ;
					if ( child.UniqueID == childID )
					{
						return baseItem ;
					}

					CvnTreeItem found = SearchParentByChildUniqueID ( child , childID ) ;
					if ( found != null )
					{
						return found ;
					}
				}
			}
			finally
			{
				System.IDisposable disposable = enumerator ;
				if ( disposable != null )
				{
					disposable.Dispose ( ) ;
				}
			}
		}

		return null ;
	}

    /// <summary>
    /// Each level maps to one bit of the native mask, for example Warning to 2. Any level not
    /// listed gives 0.
    /// </summary>
    internal static uint ToNativeLogMask(DalvaTo.PrivenexLogLevel level)
    {
        switch (level)
        {
            case DalvaTo.PrivenexLogLevel.Error:
                return 1u;

            case DalvaTo.PrivenexLogLevel.ErrorInfo:
                return 128u;

            case DalvaTo.PrivenexLogLevel.Warning:
                return 2u;

            case DalvaTo.PrivenexLogLevel.Info:
                return 16u;

            case DalvaTo.PrivenexLogLevel.RepeatedInfo:
                return 32u;

            default:
                return 0u;
        }
    }

    internal static unsafe CqxDatabase.Status CqxDatabase_GetStatus(CqxDatabase* cqxDatabase)
    {
        // Reads the 32-bit value at byte offset 1084 of the native database object as its status.
        return (CqxDatabase.Status)(*(int*)((byte*)cqxDatabase + 1084));
    }
}
