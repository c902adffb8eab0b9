// Stand-in for the native SDK's creation of the listener-attached objects (see QsApi.cs). Each
// object keeps the recorder that it was made for.
public static unsafe partial class QsApi
{
    /// <summary>A listener-attached object (login, Nucleus, ...) made for the recorder's session.</summary>
    public static void* CreateFor(void* pRecorder, int size)
    {
        return NativeObject.New(size, (System.IntPtr)pRecorder);
    }

    /// <summary>The recorder that an object made by a *_Create call belongs to.</summary>
    public static void* GetRecorderOf(void* p)
    {
        object state = NativeObject.State<object>(p);
        if (state is System.IntPtr) return (void*)(System.IntPtr)state;
        StreamState stream = state as StreamState;
        return stream == null ? null : (void*)stream.Recorder;
    }
}

/// <summary>
/// Stand-in for the state behind the SDK's stream objects (live video and audio, playback,
/// database, site): the recorder they were made for and the reply delegates of their listener.
/// </summary>
public class StreamState
{
    public System.IntPtr Recorder;
    public System.Delegate[] Listeners;
}
