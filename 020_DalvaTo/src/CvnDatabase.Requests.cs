/*
 * Issues native database requests, each after registering its callback with the listener under its
 * reply kind. When that registration fails, the method returns false and makes no native call. The
 * native database is created once in the constructor from the recorder and cast to the pointer
 * type each native call takes. The listener's handlers passed with each call route the replies
 * back to the registered callbacks.
 */
using System.Threading;

namespace DalvaTo
{
  public partial class CvnDatabase
  {
    public unsafe CvnDatabase(ICvnRecorder hRecorder, bool postCallbacks)
    {
      m_hListener = new DatabaseListener();
      // A null current context gives a null InvokingTarget, the same as postCallbacks false.
      m_hListener.InvokingTarget = postCallbacks ? SynchronizationContext.Current : null;
      m_pDatabase = (CqxiDatabase*)QsApi.Database_Create(hRecorder.GetRecorderPtr().ToPointer());
    }

    protected ReplyManager GetListener()
    {
      return m_hListener;
    }

    public unsafe bool RequestActivate(DatabaseDescriptor dbParam, ActionReplyCallback callback)
    {
      if (!m_hListener.PrepareReply(DatabaseListener.ReplyKind.Activate, callback))
        return false;
      s_QS_SiteAddress site;
      s_QS_DBInformation dbInfo;
      dbParam.Site.GetNative(&site);
      dbParam.DBInfo.GetNative(&dbInfo);
      return QsApi.Database_Activate((CqxDatabase*)m_pDatabase, &site, &dbInfo, m_hListener.OnActivateDatabaseReply);
    }

    public unsafe bool RequestDeactivate(ActionReplyCallback callback)
    {
      if (!m_hListener.PrepareReply(DatabaseListener.ReplyKind.Deactivate, callback))
        return false;
      return QsApi.Object_Deactivate(m_pDatabase, m_hListener.OnDeactivateDatabaseReply);
    }

    public unsafe bool RequestGetListOfDbTxs(GetListOfDbTxsReplyCallback0 callback)
    {
      if (!m_hListener.PrepareReply(DatabaseListener.ReplyKind.GetListOfDbTxs, callback))
        return false;
      return QsApi.Database_GetListOfDbTxs((CqxDatabase*)m_pDatabase, m_hListener.OnGetListOfDbTxsReply);
    }

    /// <summary>
    /// Unlike the other requests, the registration takes requestContextID as well as the kind, and
    /// the same ID goes to the native call.
    /// </summary>
    public unsafe bool RequestGetListOfDbDevices(MqsSiteAddress dbTx, uint requestContextID, GetListOfDbDevicesReplyCallback0 callback)
    {
      if (!m_hListener.PrepgarneLioextReply(DatabaseListener.ReplyKind.GetListOfDbDevices, requestContextID, callback))
        return false;
      s_QS_SiteAddress tx;
      dbTx.GetNative(&tx);
      return QsApi.Database_GetListOfDbDevices((CqxDatabase*)m_pDatabase, &tx, requestContextID, m_hListener.OnGetListOfDbDevicesReply);
    }
  }
}
