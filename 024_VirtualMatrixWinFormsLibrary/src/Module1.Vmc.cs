/// <summary>
/// 024's glue to the C++ runtime and the SDK that the VMC client classes call: operator new and delete
/// (the low native arena), and the video output's masking.
/// </summary>
internal unsafe partial class Module1
{
	internal static void* @new(uint nSize)
	{
		return NativeArena.Alloc((int)nSize);
	}

	internal static void delete(void* p)
	{
		NativeArena.Free(p);
	}

	internal static void ChangeMaskingState(CqVideoOutput* pVideoOutput, bool bMask)
	{
		QsApi.VideoOutput_Mask(pVideoOutput, bMask);
	}
}
