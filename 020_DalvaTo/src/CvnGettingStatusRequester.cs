/*
 * Exposes site, alarm and device status events from a recorder and lets callers choose which of
 * them are requested. It builds a GettingStatusPerformer that holds a reference back to this
 * object. The performer's native callbacks call the internal FireEvent methods, which raise the
 * public events. Requests go through the performer either with a reply callback or as a Task.
 */
using System;
using System.Threading.Tasks;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace DalvaTo
{
  public class CvnGettingStatusRequester : IDisposable
  {
    private GettingStatusPerformer m_performer;

    public event SiteStatusEventHandler SiteStatusEvent;
    public event AlarmStatusEventHandler AlarmStatusEvent;
    public event DeviceStatusEventHandler DeviceStatusEvent;

    public CvnGettingStatusRequester(ICvnRecorder hRecorder)
      : base()
    {
      // Passing this gives the performer the owner it calls the FireEvent methods on.
      m_performer = new GettingStatusPerformer(hRecorder, this);
    }

    ~CvnGettingStatusRequester()
    {
      Dispose(false);
    }

    private void DestroyInstance()
    {
      ReleaseResources();
    }

    private void ReleaseResources()
    {
      // The performer is disposed on both the Dispose and the finalizer paths.
      if (m_performer != null)
        ((IDisposable)m_performer).Dispose();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool RequestSetGettingStatus(MqsStatusEventFlags eventFlags, ReplyCbk<MqsResult> callback)
    {
      return m_performer.RequestSetGettingStatus(eventFlags, callback);
    }

    public Task<MqsResult> SetGettingStatus(MqsStatusEventFlags eventFlags)
    {
      // TaskDoer.Run receives the flags, the performer's callback-based request method and
      // MqsResult.Error, and turns the callback reply into a Task result.
      var task = TaskDoer<MqsResult>.Run<MqsStatusEventFlags>(eventFlags, new Func<MqsStatusEventFlags, ReplyCbk<MqsResult>, bool>(m_performer.RequestSetGettingStatus), MqsResult.Error);
      return task;
    }

    protected void raise_SiteStatusEvent(MqsWhatHappened value0, MqsSite value1)
    {
      // Copying the delegate to a local keeps a concurrent unsubscribe between the null check and
      // the call from causing a NullReferenceException.
      var handler = SiteStatusEvent;
      if ( handler != null )
        handler(value0, value1);
    }

    protected void raise_AlarmStatusEvent(MqsAlarm value0)
    {
      var handler = AlarmStatusEvent;
      if ( handler != null )
        handler(value0);
    }

    protected void raise_DeviceStatusEvent(MqsDeviceAddress value0, MqsDeviceStatusInfo value1)
    {
      var handler = DeviceStatusEvent;
      if ( handler != null )
        handler(value0, value1);
    }

    /// <summary>
    /// Called from GettingStatusPerformer when a native site status event arrives with a zero
    /// result and detail data.
    /// </summary>
    internal void FireEvent_SiteStatus(MqsWhatHappened what, MqsSite site)
    {
      raise_SiteStatusEvent(what, site);
    }

    internal void FireEvent_AlarmStatus(MqsAlarm alarm)
    {
      raise_AlarmStatusEvent(alarm);
    }

    internal void FireEvent_DeviceStatus(MqsDeviceAddress devAddr, MqsDeviceStatusInfo statInfo)
    {
      raise_DeviceStatusEvent(devAddr, statInfo);
    }

    [HandleProcessCorruptedStateExceptions()]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if ( disposing )
      {
        DestroyInstance();
      }
      else
      {
        ReleaseResources();
      }
    }

    public void Dispose()
    {
      Dispose(true);
      System.GC.SuppressFinalize(this);
    }
  }
}
