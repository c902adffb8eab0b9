/*
 * Wraps a native database handle with managed access: status and site properties are read through
 * Module1 calls on m_pDatabase, while replies go through a DatabaseListener that callers reach as
 * a ReplyManager. The listener's InvokingTarget decides where callbacks run. Dispose tears down
 * the listener and then the native handle, while the finalizer releases only the native handle.
 */
using System;
using System.Threading;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace DalvaTo
{
  public partial class CvnDatabase : IDisposable
  {
    public delegate void GetListOfDbDevicesReplyCallback0(MqsResult result, uint requestContextID, DeviceIdentity[] dbDevices);
    public delegate void GetListOfDbTxsReplyCallback0(MqsResult result, SiteIdentity[] dbTxs);

    private unsafe CqxiDatabase* m_pDatabase;
    private DatabaseListener m_hListener;

    /// <summary>
    /// On the finalizer path only the native handle is released, because the listener is a managed
    /// object that may already have been finalized.
    /// </summary>
    ~CvnDatabase()
    {
      Dispose(false);
    }

    private void DestroyInstance()
    {
      // The listener is disposed only on the explicit Dispose path; the cast leaves it alone if it
      // does not implement IDisposable.
      var listener = m_hListener as IDisposable;
      if (listener != null)
        listener.Dispose();
      ReleaseResources();
    }

    private unsafe void ReleaseResources()
    {
      {
        if (m_pDatabase != null)
        {
          Module1.mad(m_pDatabase);
          // Clearing the field makes a second release call a no-op instead of passing the same
          // pointer to Module1.mad again.
          m_pDatabase = null;
        }
      }
    }

    public void UseCurrentSynchroContextForPostingCallbacks()
    {
      // Captures the calling thread's context; on a thread with none, Current is null, the same
      // value UseCallbacksDirectly stores.
      m_hListener.InvokingTarget = SynchronizationContext.Current;
    }

    public void UseCallbacksDirectly()
    {
      m_hListener.InvokingTarget = null;
    }

    public unsafe Status GetActivationStatus()
    {
      {
        // A released or never-set handle reports Off, and any native status outside the three
        // mapped values also maps to Off.
        if (m_pDatabase != null)
          switch (Module1.CqxDatabase_GetStatus((CqxDatabase*)m_pDatabase))
          {
            case CqxDatabase.Status.Starting:
              return Status.Starting;

            case CqxDatabase.Status.On:
              return Status.On;

            case CqxDatabase.Status.Stopping:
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

    public unsafe MqsSiteType AssistantSiteType
    {
      get
      {
        MqsSiteType retVal = null;
        {
          var cVal = Module1.ntw((CqxDatabase*)m_pDatabase);
          retVal = new MqsSiteType(cVal);
        }
        return retVal;
      }
      private set
      {
        {
          var cValue = value.ToNative();
          Module1.ntq((CqxDatabase*)m_pDatabase, cValue);
        }
      }
    }

    public unsafe MqsSiteID AssistantSiteID
    {
      get
      {
        MqsSiteID retVal = null;
        {
          var pSiteId = Module1.ntx((CqxDatabase*)m_pDatabase);
          retVal = new MqsSiteID(pSiteId);
        }
        return retVal;
      }
    }

    public unsafe MqsDBInformation DbInformation
    {
      get
      {
        MqsDBInformation retVal = null;
        {
          var pDbInfo = Module1.nua((CqxDatabase*)m_pDatabase);
          // A null native pointer gives null rather than a wrapper around nothing.
          retVal = ((pDbInfo == null) ? null : new MqsDBInformation(pDbInfo));
        }
        return retVal;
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
