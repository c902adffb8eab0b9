/*
 * Wraps a native site handle. Connection status is read through Module1.mrb, and replies flow
 * through a SiteListener exposed as a ReplyManager. The listener's InvokingTarget picks where
 * callbacks run. Dispose releases the listener and then the native handle, while the finalizer
 * releases only the handle.
 */
using System;
using System.Threading;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace DalvaTo
{
  public partial class CvnSite : IDisposable
  {
    public delegate void GetListOfDrivesReplyCallback0(MqsResult result, MqsDriveInformation[] __unnamed001);

    private unsafe CqiSite* m_pSite;
    private SiteListener m_hListener;

    ~CvnSite()
    {
      Dispose(false);
    }

    private void DestroyInstance()
    {
      var listener = m_hListener as IDisposable;
      // Disposed only on the explicit Dispose path, not from the finalizer.
      if (listener != null)
        listener.Dispose();
      ReleaseResources();
    }

    private unsafe void ReleaseResources()
    {
      {
        if (m_pSite != null)
        {
          Module1.mrt(m_pSite);
          // Clearing the pointer makes repeated release calls do nothing.
          m_pSite = null;
        }
      }
    }

    public void UseCurrentSynchroContextForPostingCallbacks()
    {
      // On a thread without a context this stores null, the same value UseCallbacksDirectly
      // stores.
      m_hListener.InvokingTarget = SynchronizationContext.Current;
    }

    public void UseCallbacksDirectly()
    {
      m_hListener.InvokingTarget = null;
    }

    public unsafe Status GetConnectionStatus()
    {
      {
        // A null handle and any native status other than Starting, On or Stopping both report Off.
        if (m_pSite != null)
          switch (Module1.mrb((CqSite*)m_pSite))
          {
            case CqSite.Status.Starting:
              return Status.Starting;

            case CqSite.Status.On:
              return Status.On;

            case CqSite.Status.Stopping:
              return Status.Stopping;

            default:
              return Status.Off;
          }
        else
        {
          return Status.Off;
        }
      }
    }

    internal ReplyManager GetReplyManager()
    {
      return m_hListener;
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
