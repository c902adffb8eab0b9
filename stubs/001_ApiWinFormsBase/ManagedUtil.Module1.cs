// Stand-in for the native SDK's ManagedUtil glue that the bookmark settings dialog names: the
// release of its reply buffers and of its bookmark database object (handed to 001's Module1).
namespace ManagedUtil
{
	internal static unsafe class Module1
	{
		internal static void qna(CqRecorder* pRecorder, uint nMoreInfoType, void* pMoreInfo)
		{
			global::Module1.ReleaseBookmarkMoreInfo(nMoreInfoType, pMoreInfo);
		}

		internal static void lrl(CqxBookmarkDatabase* p)
		{
			global::Module1.lrl(p);
		}

		internal static int nnp(CqxSettings* p, bool bReadOnly)
		{
			return (int)global::Module1.GetBookmarkSettingsRecord(p, bReadOnly);
		}

		internal static int nnq(CqxSettings* p, sbyte* pXml, e_QS_SetRequest eSetRequest)
		{
			return (int)global::Module1.SetBookmarkSettingsRecord(p, pXml, eSetRequest);
		}
	}
}
