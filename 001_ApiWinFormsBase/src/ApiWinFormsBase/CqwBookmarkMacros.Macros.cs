using System.Windows.Forms;

namespace ApiWinFormsBase
{
    public partial class CqwBookmarkMacros
    {
        /// <summary>The site's macros (the triggers' list): kept for the wizard, a newer list replacing the one before.</summary>
        public override unsafe void OnReplyGetListOfMacros(e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfMacros* pMoreInfo)
        {
            if (eResult != e_CQ_RESULT.eCQ_SUCCEED || pMoreInfo == null)
                return;
            if (!IsHandleCreated || IsDisposed)
            {
                InteropHeader.FreeMoreInfo(m_pRecorder, (uint)QS_INFO_TYPE.QS_MORE_INFO_GET_ALARM_MACRO_LIST, pMoreInfo);
                return;
            }
            BeginInvoke(new MethodInvoker(() =>
            {
                if (m_pMoreInfoGetListOfMacros != null)
                    InteropHeader.FreeMoreInfo(m_pRecorder, (uint)QS_INFO_TYPE.QS_MORE_INFO_GET_ALARM_MACRO_LIST, m_pMoreInfoGetListOfMacros);
                m_pMoreInfoGetListOfMacros = pMoreInfo;
            }));
        }
    }
}
