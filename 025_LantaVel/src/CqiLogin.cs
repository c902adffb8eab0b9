/*
 * Declares a 20-byte value type with no managed fields, plus a listener for login, logout,
 * file-conversion and user-details replies; only login and user details carry a pointer.
 */
using System.Runtime.InteropServices;

using VirtualMatrixWinFormsLibrary;

[StructLayout(LayoutKind.Sequential, Size = 20)]
public struct CqiLogin
{
	public interface ILoginListener
	{
		unsafe void OnLoginReply(e_CQ_RESULT result, s_QS_MoreInfoLogin* pMoreInfoLogin);
		
		void OnLogoutReply(e_CQ_RESULT result);
		
		void OnConvertValnebexFilesToCurrentNucleusIDReply(e_CQ_RESULT result);
		
		unsafe void OnGetCurrentUserDetailsReply(e_CQ_RESULT Result, s_QS_MoreInfoGetCurrentUserDetails* pMoreInfo);
	}
}
