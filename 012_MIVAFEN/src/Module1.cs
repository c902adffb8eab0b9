/*
 * Holds process-wide static fields. Each is marked FixedAddressValueType, so the runtime keeps
 * that field at one address for its lifetime, and a pointer taken to it stays valid.
 */
using System;

internal partial class Module1
{
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int ExitCounter;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static d.Progress.State ActiveProgressState;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool IsInitialized;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static d.Progress.State PendingProgressState;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int RetryCount;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static d.Progress.State CompletedProgressState;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static d.Progress.State CancelledProgressState;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe void* UnmanagedHandle;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int LastErrorCode;
}
