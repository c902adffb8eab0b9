// Stand-in for the native SDK's creation of the listener-attached objects (see QsApi.cs). Each
// object keeps the recorder that it was made for.
public static unsafe partial class QsApi
{
    /// <summary>A listener-attached object (login, Nucleus, ...) made for the recorder's session.</summary>
    public static void* CreateFor(void* pRecorder, int size)
    {
        return NativeObject.New(size, (System.IntPtr)pRecorder);
    }
}
