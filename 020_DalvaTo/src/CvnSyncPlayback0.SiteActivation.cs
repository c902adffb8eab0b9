/*
 * Copies the site, database, device and start time onto the wrapped playback, then runs its
 * activation through the sync performer and returns the first reply value as the result.
 */
using System;
using System.Net;

namespace DalvaTo
{
  public partial class CvnSyncPlayback0
  {
    /// <summary>
    /// Sets the playback's database site, database, device and start time, and activates it,
    /// waiting for the reply.
    /// </summary>
    public MqsResult Activate(MqsSiteType dbSiteType, MqsSiteID dbSiteID, IPAddress dbSiteIP, MqsDBInformation dbInfo, MqsDeviceAddress deviceAddress, ValueType initTime, IntPtr targetWinHandle, MqsWinRect targetRectangle)
    {
      // These are set first because RequestActivate receives only the window handle, rectangle and
      // callback.
      m_playback.AssistantSiteType = dbSiteType;
      m_playback.AssistantSiteID = dbSiteID;
      m_playback.AssistantSiteIP = dbSiteIP;
      m_playback.DbInformation = dbInfo;
      m_playback.DeviceAddress = deviceAddress;
      m_playback.InitTime = initTime;
      var request = new Func<IntPtr, MqsWinRect, ActionReplyCallback, bool>(m_playback.RequestActivate);
      object[] reply = m_syncPerformer.PerformSyncCall(request, new object[] { targetWinHandle, targetRectangle, new ActionReplyCallback(OnSyncActionReply) }, 20000);
      return (MqsResult)reply[0];
    }
  }
}
