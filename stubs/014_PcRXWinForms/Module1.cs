using System;

/// <summary>
/// Stand-in for 014's Module1 glue: the C runtime and Win32 calls the PC-RX layer makes, the
/// native renderer's monitor manager (created and released here), the SDK's debug teardown and
/// the native functor helpers.
/// </summary>
internal static unsafe partial class Module1
{
	private static int s_nDebugTerminated;

	internal static uint GetTickCount()
	{
		return (uint)Environment.TickCount;
	}

	internal static uint strlen(sbyte* s)
	{
		uint n = 0;
		while (s[n] != 0)
			n++;
		return n;
	}

	internal static ICqdMonitorManager* CreateMonitorManager()
	{
		return ICqdMonitorManager.Create();
	}

	internal static void ReleaseMonitorManager(ICqdMonitorManager* pMonitors)
	{
		if (pMonitors != null)
			ICqdMonitorManager.Release(pMonitors);
	}

	/// <summary>Ends the SDK's debug output; only the first call of the process does so.</summary>
	internal static void DebugTerminateOnce()
	{
		if (System.Threading.Interlocked.Exchange(ref s_nDebugTerminated, 1) == 0)
			QsLog.Write(0, "Debug output terminated\n", 0, 0, 0, null);
	}

	/// <summary>The 12-byte functor is copied as it stands.</summary>
	internal static void FunctionPointerCopy(FunctionPointer* target, FunctionPointer* source)
	{
		*target = *source;
	}

	internal static void FunctionPointerDestroy(FunctionPointer* target)
	{
		*target = default(FunctionPointer);
	}
}
