/*
 * Starts and stops live audio from a recorder and republishes each received frame as
 * NewLiveFrameEvent. All work is delegated to a LiveAudioPerformer created with a reference to
 * this object, which calls FireEvent_LiveFrame back. Activate and Deactivate wrap the performer's
 * callback requests in Tasks.
 */
using System;
using System.Threading.Tasks;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace DalvaTo
{
  public class CvnLiveAudioRequester : IDisposable
  {
    private LiveAudioPerformer m_performer;

    public event Action<IValnebexFrame> NewLiveFrameEvent;

    public unsafe CvnLiveAudioRequester(ICvnRecorder hRecorder, [MarshalAs(UnmanagedType.U1)] bool withAudioOutput)
      : base()
    {
      // The performer receives this as its owner so it can raise frame events here.
      m_performer = new LiveAudioPerformer(hRecorder, 0, withAudioOutput, this);
    }

    ~CvnLiveAudioRequester()
    {
      Dispose(false);
    }

    private void DestroyInstance()
    {
      ReleaseResources();
    }

    private void ReleaseResources()
    {
      if (m_performer != null)
        ((IDisposable)m_performer).Dispose();
    }

    public Status GetActivationStatus()
    {
      return m_performer.GetActivationStatus();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool RequestDeactivate(ReplyCbk<MqsResult> callback)
    {
      return m_performer.RequestDeactivate(callback);
    }

    public Task<MqsResult> Activate(MqsDeviceAddress audioDeviceAddress)
    {
      TaskDoer<MqsResult> doer = null;
      ReplyCbk<MqsResult> callback = null;
      doer = new TaskDoer<MqsResult>();
      // The callback completes the task through doer.SetResult when the reply arrives.
      callback = new ReplyCbk<MqsResult>(doer.SetResult);
      // If the request is refused (false), the task is completed with Error at once instead of
      // waiting on the callback.
      if ( !m_performer.RequestActivate(audioDeviceAddress, callback) )
      {
        doer.SetResult(MqsResult.Error);
      }
      Task<MqsResult> task;
      task = doer.GetTask();
      return task;
    }

    public Task<MqsResult> Deactivate()
    {
      TaskDoer<MqsResult> doer = null;
      ReplyCbk<MqsResult> callback = null;
      doer = new TaskDoer<MqsResult>();
      callback = new ReplyCbk<MqsResult>(doer.SetResult);
      // Same pattern as Activate: a refused request completes the task with Error right away.
      if ( !m_performer.RequestDeactivate(callback) )
      {
        doer.SetResult(MqsResult.Error);
      }
      Task<MqsResult> task;
      task = doer.GetTask();
      return task;
    }

    protected void raise_NewLiveFrameEvent(IValnebexFrame value0)
    {
      // The local copy guards against the handler list changing between the check and the call.
      var handler = NewLiveFrameEvent;
      if ( handler != null )
        handler(value0);
    }

    internal void FireEvent_LiveFrame(IValnebexFrame frame)
    {
      raise_NewLiveFrameEvent(frame);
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
