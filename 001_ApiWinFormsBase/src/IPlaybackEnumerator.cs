/*
 * Enumerates playbacks: MoveNext steps forward, then the getters read the current ID and pointer.
 */
using System.Runtime.InteropServices;

	public unsafe interface IPlaybackEnumerator
	{
		[return:MarshalAs(UnmanagedType.U1)]
		bool MoveNext();
		uint GetPlaybackId();
		CqxAVPlayback * GetPlaybackPtr();
	} // IPlaybackEnumerator
