/*
 * Models received event notifications and runs queued commands on worker threads. TopicsPath,
 * MessageSignature, MessageProducer and EventMessage describe a message as a topic chain plus
 * optional source, key and data item lists. EventListenerHelper turns each received notification
 * into an EventMessage through Module1 and hands the batch to a native eventer pointer.
 * ActionHelper holds a native functor pointer and clears it before releasing it on Dispose or
 * finalization. QueueCommandRunner lets callers enqueue commands while a running flag, kept under
 * a lock, stops a second worker from starting while one drains the queue; subclasses choose
 * whether every command runs or only the newest.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Runtime.InteropServices;
using System.Xml;
using System.Net;
using System.Collections;
using OnvifWcfLib;
using OnvifWcfLib.Event;


/// <summary>
/// Holder for topic-set data that OnNotify gets from Module1.bkt and passes to
/// Module1.BuildEventMessage. The fields start false or null.
/// </summary>
class EventPropertiesInfo
{
    public bool IsTopicSetFixed = false;
    public XmlElement[] Topics = null;
    public string[] TopicNamespaceLocation = null;
}

/// <summary>
/// Holder for a subscription endpoint and a current time. ExpirationTime is nullable and starts
/// null.
/// </summary>
class PullPointSubscriptionInfo
{
    public OnvifWcfLib.Event.EndpointReferenceType Endpoint = null;
    public DateTime? ExpirationTime = null;
    public DateTime CurrentTime = new DateTime();
}

/// <summary>
/// Ordered chain of topics whose Add never changes the instance it is called on. Add returns a copy
/// with the topic appended, so a path shared by several producers or signatures is not affected by
/// later extensions.
/// </summary>
class TopicsPath : IEnumerable<MessageTopic>
{
    private readonly List<MessageTopic> topics_;

    public TopicsPath(IEnumerable<MessageTopic> ts)
    {
        // Copies the sequence, so later changes to the caller's collection do not reach this path.
        topics_ = new List<MessageTopic>(ts);
    }

    public TopicsPath()
    {
        topics_ = new List<MessageTopic>();
    }

    #region IEnumerable<MessageTopic> Members

    public virtual IEnumerator<MessageTopic> GetEnumerator()
    {
        return this.topics_.GetEnumerator();
    }

    #endregion

    #region IEnumerable Members

    /// <summary>
    /// The non-generic enumerator goes through this virtual method to the virtual generic
    /// GetEnumerator, so an override of GetEnumerator also serves non-generic callers.
    /// </summary>
    public virtual IEnumerator GetEnumerator0()
    {
        return GetEnumerator();
    }
    IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return this.GetEnumerator0();
    }
    #endregion

    public int Count
    {
        get { return this.topics_.Count; }
    }

    public MessageTopic this[int i]
    {
        get { return this.topics_[i]; }
    }

    public TopicsPath Add(MessageTopic topic)
    {
        TopicsPath r = null;
        // Adding C to a path A/B yields a new path A/B/C, while this one stays A/B.
        r = new TopicsPath(this.topics_);
        r.topics_.Add(topic);
        return r;
    }
}

/// <summary>
/// Describes a message shape by names only: the topic path, the property flag, and the ordered
/// names expected for source, key and data. The lists are stored as given, not copied.
/// </summary>
class MessageSignature
{
    private readonly TopicsPath topicPath_;
    private readonly bool isProperty_;
    private readonly List<string> sourceName_;
    private readonly List<string> keyName_;
    private readonly List<string> dataName_;

    public MessageSignature(TopicsPath fullTopic, bool isProperty,
        List<string> sourceName, List<string> keyName, List<string> dataName)
    {
        this.topicPath_ = fullTopic;
        this.isProperty_ = isProperty;
        this.sourceName_ = sourceName;
        this.keyName_ = keyName;
        this.dataName_ = dataName;
    }

    public bool IsProperty
    {
        get { return isProperty_; }
    }

    public TopicsPath TopicPath
    {
        get { return this.topicPath_; }
    }

    public List<string> SourceName
    {
        get { return this.sourceName_; }
    }

    public List<string> KeyName
    {
        get { return this.keyName_; }
    }

    public List<string> DataName
    {
        get { return this.dataName_; }
    }
}

/// <summary>
/// Identifies the producer of a message by its topic path, its source and key items (names and
/// values), and its data names.
/// </summary>
class MessageProducer : IEquatable<MessageProducer>
{
    private readonly TopicsPath topics_;
    private readonly MultipleItem source_;
    private readonly MultipleItem key_;
    private readonly List<string> dataName_;

    public MessageProducer(TopicsPath topicPath, MultipleItem source,
        MultipleItem key, List<string> dataName)
    {
        this.topics_ = topicPath;
        this.source_ = source;
        this.key_ = key;
        this.dataName_ = dataName;
    }

    /// <summary>
    /// Equality compares the source and key items themselves, while OfSignature checks only their
    /// names against the signature. Each comparison, including its null handling, is delegated to a
    /// Module1 helper.
    /// </summary>
    public virtual bool Equals(MessageProducer producer)
    {
        return Module1.AreTopicListsEqual(this.topics_, producer.topics_) &&
            Module1.AreMultipleItemsEqual(this.Source, producer.Source) &&
            Module1.AreMultipleItemsEqual(this.Key, producer.Key) &&
            Module1.AreMultipleStringsEqual(this.DataName, producer.DataName);
    }

    /// <summary>
    /// Matches only when the topic path and data names agree and the source and key items pass
    /// Module1.IsMultipleItemNamedOf against the signature's name lists.
    /// </summary>
    public bool OfSignature(MessageSignature signature)
    {
        return Module1.AreTopicListsEqual(this.topics_, signature.TopicPath)
            && Module1.IsMultipleItemNamedOf(source_, signature.SourceName)
            && Module1.IsMultipleItemNamedOf(key_, signature.KeyName)
            && Module1.AreMultipleStringsEqual(this.dataName_, signature.DataName);
    }
    public TopicsPath TopicPath
    {
        get { return this.topics_; }
    }
    public MultipleItem Source
    {
        get { return this.source_; }
    }
    public MultipleItem Key
    {
        get { return this.key_; }
    }
    public List<string> DataName
    {
        get { return this.dataName_; }
    }
}

/// <summary>
/// One received event: a timestamp, an optional property operation, a producer built from the topic
/// chain, source, key and data names, and the data items themselves.
/// </summary>
class EventMessage
{
    private readonly DateTime utcTime_;
    private readonly string propertyOperation_;
    private readonly MessageProducer producer_;
    private readonly MultipleItem data_;

    public EventMessage(TopicsPath topicChain, DateTime utcTime, string propertyOperation,
        MultipleItem source, MultipleItem key, MultipleItem data)
    {
        utcTime_ = utcTime;
        propertyOperation_ = propertyOperation;
        // The producer carries only the data names, never their values. Null data gives a null
        // name list.
        producer_ = new MessageProducer(
            topicChain, source, key, data == null ? null : data.GetName()
        );
        data_ = data;
    }

    public bool OfSignature(MessageSignature s)
    {
        return producer_.OfSignature(s);
    }

    public unsafe void LogRI(string uri, s_DebugEntity* pDbg)
    {
        string s = null;
        MessageProducer p = null;
        IEnumerator<MessageTopic> iter_p = null;
        MessageTopic t = null;
        string prefix = null;
        string presentation_type = null;
        string data = null;
        s = "";
        p = this.producer_;
        // Each topic becomes one segment followed by '/', with "Prefix:" only when its Namespace
        // is non-empty. For example, a namespaced topic with prefix tns and name Device, followed
        // by Trigger with an empty namespace, gives "tns:Device/Trigger/".
        iter_p = p.TopicPath.GetEnumerator();
        try
        {
            while (iter_p.MoveNext())
            {
                t = iter_p.Current;
                prefix = (false == string.IsNullOrEmpty(t.Namespace)) ? (t.Prefix + ":") : string.Empty;
                s += prefix + t.Name + "/";
            }
        }
        finally
        {
            // Disposing in finally matches what foreach would do and releases the enumerator even
            // if building the text throws.
            if (iter_p != null)
            {
                iter_p.Dispose();
            }
        }

        // A null or empty PropertyOperation is logged as NotProperty.
        presentation_type = (this.PropertyOperation != null && this.PropertyOperation.Length > 0) ? "PropertyOperation=" + PropertyOperation : "NotProperty";

        data = "Message: " + presentation_type + "; Uri=" + uri + "\n";
        data += string.Format(" --- Topic: {0};\n", s);
        // The source, key and data lines appear only when present, so a message without them logs
        // just the header and topic lines.
        if (p.Source != null)
            data += " --- Source: " + Module1.GetMultipleItemPresentation(p.Source) + "\n";
        if (p.Key != null)
            data += " --- Key: " + Module1.GetMultipleItemPresentation(p.Key) + "\n";
        if (this.data_ != null)
            data += " --- Data: " + Module1.GetMultipleItemPresentation(this.data_) + "\n";

        // Passes 32u together with the time and host fields read through pDbg, so pDbg must point
        // to a valid s_DebugEntity.
        Module1.ODS_BASIC(32u,
            data, pDbg->time.u_hi, pDbg->time.u_lo, pDbg->hostMachine, pDbg->hostApp);
    }

    public MessageProducer Producer
    {
        get { return this.producer_; }
    }
    public List<string> DataValue
    {
        // Builds a new list of values in item order on each read, or returns null when the message
        // has no data.
        get { return this.data_ != null ? this.data_.GetValue() : null; }
    }
    public string PropertyOperation
    {
        get { return this.propertyOperation_; }
    }
    public DateTime UtcTime
    {
        get { return this.utcTime_; }
    }
}



// helper class to pass received events from C# to C++
//
class EventListenerHelper
{
    /// <summary>
    /// The class stores these native pointers and passes them to Module1 but never frees them. They
    /// must stay valid for as long as notifications or timer events can arrive.
    /// </summary>
    private unsafe OnvifBaseNotifEventer* m_pEventer;
    private unsafe s_DebugEntity* m_pDbg;

    public unsafe EventListenerHelper(OnvifBaseNotifEventer* pEventer, s_DebugEntity* pDbg)
    {
        m_pEventer = pEventer;
        m_pDbg = pDbg;
    }

    public unsafe void OnNotify(IPAddress ip, NotificationMessageHolderType[] messages)
    {
        List<EventMessage> msgs = null;
        msgs = new List<EventMessage>();
        // Each notification is converted on its own, with Module1.bkt called again for every
        // message. Messages for which BuildEventMessage returns null are dropped, and the rest go
        // to Module1.bll in one call, even when the list is empty.
        foreach (NotificationMessageHolderType msg in messages)
        {
            EventPropertiesInfo eventProp = null;
            eventProp = Module1.bkt(m_pEventer);
            EventMessage eventMsg = null;
            eventMsg = Module1.BuildEventMessage(msg, eventProp, m_pDbg);
            if (eventMsg != null)
            {
                msgs.Add(eventMsg);
            }
        }
        Module1.bll(m_pEventer, msgs);
    }

    /// <summary>
    /// Timer Elapsed handler. It ignores source and e and passes only m_pEventer on.
    /// </summary>
    public unsafe void OnUpdateTimerEvent(Object source, System.Timers.ElapsedEventArgs e)
    {
        Module1.bli(m_pEventer);
    }
}



/// <summary>
/// ReleaseFunctor copies pFunc_, sets the field to null and only then passes the old value to
/// Module1.bnk. A later Dispose or finalizer run on the same object therefore finds null and does
/// nothing.
/// </summary>
class ActionHelper : IDisposable
{
    private unsafe std.ke* pFunc_;

    private void DisposeFunctor()
    {
        this.ReleaseFunctor();
    }

    private unsafe void ReleaseFunctor()
    {
        if (pFunc_ != null)
        {
            std.ke* t = pFunc_;
            pFunc_ = null;
            if (t != null)
                Module1.bnk(t, 1u);
        }
    }

    private unsafe void Call0()
    {
        Module1.bob((std.kw*)this.pFunc_);
    }

    private void OnCall(object sender)
    {
        this.Call0();
    }

    /// <summary>
    /// Both branches reach ReleaseFunctor. Dispose() also suppresses finalization, so the finalizer
    /// does not release the functor a second time.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
            this.DisposeFunctor();
        else
            this.ReleaseFunctor();
    }

    public void Dispose()
    {
        this.Dispose(true);
        System.GC.SuppressFinalize(this);
    }

    ~ActionHelper()
    {
        this.Dispose(false);
    }
}



/// <summary>
/// Set to 1 or 0 with Interlocked.Exchange, and any nonzero value reads as assigned. As a struct,
/// each copy holds its own value, so callers share one flag only when it is used in place, for
/// example as a field.
/// </summary>
struct AtomicFlag
{
    int m_value;

    public AtomicFlag(bool initial)
    {
        m_value = initial ? 1 : 0;
    }

    public void Assign()
    {
        Interlocked.Exchange(ref m_value, 1);
    }

    public void Drop()
    {
        Interlocked.Exchange(ref m_value, 0);
    }

    public bool IsAssigned()
    {
        return m_value == 0 ? false : true;
    }
}

/// <summary>
/// Commands go into a concurrent queue, and AddCommand starts a worker thread only when none is
/// marked running. The worker loops over commands and, under m_locker, clears the running flag once
/// the queue is empty, so a command added later starts a new thread. Subclasses decide through
/// ProvideNextCommand which queued command runs next.
/// </summary>
abstract class QueueCommandRunner
{
    bool m_isCurThreadRunning = false;
    object m_locker = null;
    System.Collections.Concurrent.ConcurrentQueue<IQsrCommand> m_commands;
    string m_name;
    uint m_numAddedCommands;
    uint m_numExecutedCommands;

    protected abstract IQsrCommand ProvideNextCommand();

    public unsafe QueueCommandRunner(string runnerName)
    {
        m_locker = new object();
        m_commands = new System.Collections.Concurrent.ConcurrentQueue<IQsrCommand>();
        m_name = runnerName;
        m_numAddedCommands = 0;
        m_numExecutedCommands = 0;
        Module1.ODS_BASIC(128u, string.Format(" ~~ QueueCommandRunner Created: Name={0}\n", m_name), 0, 0, 0, null);
    }

    public void AddCommand(IQsrCommand command)
    {
        // The command is queued before the running check. Either the current worker finds the
        // queue non-empty at its next check, or the worker has already cleared the flag and
        // RunJobIfNeed starts a new one.
        m_commands.Enqueue(command);
        m_numAddedCommands += 1;
        RunJobIfNeed();
    }

    public unsafe void Close()
    {
        IQsrCommand junk = null;
        // Discards queued commands without executing them. It does not stop a worker that is
        // already running.
        while (m_commands.TryDequeue(out junk))
        {
        }
        Module1.ODS_BASIC(128u, string.Format(" ~~ QueueCommandRunner::Close - Stats: added={0}, exec={1}; {2}\n", m_numAddedCommands, m_numExecutedCommands, m_name), 0, 0, 0, null);
    }

    protected virtual void OnCommandExecutionResult(e_QSR_RESULT res)
    {
    }

    protected IQsrCommand ReadNextCommand()
    {
        IQsrCommand res;
        IQsrCommand comm = null;
        res = m_commands.TryDequeue(out comm) ? comm : null;
        return res;
    }

    private static void ThreadProc(Object runner)
    {
        QueueCommandRunner run = null;
        run = runner as QueueCommandRunner;
        run.ExecCommandsProc();
    }

    private void ExecCommandsProc()
    {
        bool done = false;
        while (true != done)
        {
            // The result of ExecuteNextCommand is ignored. The loop ends only when
            // CheckIfJobCompleted reports an empty queue, so a lock timeout there just means
            // another pass.
            ExecuteNextCommand();
            done = CheckIfJobCompleted();
        }
    }

    [return: MarshalAs(UnmanagedType.I1)]
    private unsafe bool ExecuteNextCommand()
    {
        IQsrCommand comm = null;
        comm = ProvideNextCommand();
        if (comm == null)
            return (false);

        e_QSR_RESULT resCode = e_QSR_RESULT.QSR_RES_UNKNOWN;
        Exception ex = null;
        try
        {
            // An exception from Execute is logged and not rethrown. The command still counts as
            // executed, and OnCommandExecutionResult receives QSR_RES_UNKNOWN.
            resCode = comm.Execute();
        }
        catch (Exception e)
        {
            ex = e;
            Module1.ODS_BASIC(001u, string.Format("QueueCommandRunner::ExecuteNextCommand[{0}] - Exception: {1}\n", m_name, ex.Message), 0, 0, 0, null);
        }
        m_numExecutedCommands += 1;
        OnCommandExecutionResult(resCode);
        return true;
    }

    [return: MarshalAs(UnmanagedType.I1)]
    private unsafe bool CheckIfJobCompleted()
    {
        if (!this.m_isCurThreadRunning)
        {
            Module1.ODS_BASIC(001u, " QueueCommandRunner::CheckIfJobCompleted - logic error: CurThreadRunning==TRUE\n", 0, 0, 0, null);
            return true;
        }

        bool completed = false;
        using (msclr.@lock lck = new msclr.@lock(this.m_locker, 500))
        {
            if (!lck.is_locked())
            {
                Module1.ODS_BASIC(001u, " QueueCommandRunner::CheckIfJobCompleted - Lock TIMEOUTed\n", 0, 0, 0, null);
                return false;
            }

            // The flag is cleared under the same lock RunJobIfNeed takes, so the empty check and
            // the flag change cannot interleave with a new command's start decision.
            if (this.m_commands.IsEmpty)
            {
                this.m_isCurThreadRunning = false;
                completed = true;
            }
        }

        return completed;
    }

    private unsafe void RunJobIfNeed()
    {
        bool startThread = false;
        // Waits up to 500 ms for the lock. On timeout no thread is started, and the command stays
        // queued until a later AddCommand or a running worker takes it.
        using (msclr.@lock lck = new msclr.@lock(this.m_locker, 500))
        {
            if (!lck.is_locked())
            {
                Module1.ODS_BASIC(001u, " QueueCommandRunner::RunJobIfNeed - Lock TIMEOUTed\n", 0, 0, 0, null);
                return;
            }

            if (!this.m_isCurThreadRunning)
            {
                startThread = true;
                this.m_isCurThreadRunning = true;
            }
        }

        if (startThread)
        {
            // The thread starts after the lock is released. The flag set above already keeps other
            // callers from starting another thread.
            System.Threading.Thread t = new Thread(ThreadProc);
            t.Start(this);
        }
    }
}

/// <summary>
/// Keeps only the newest command. ProvideNextCommand empties the queue and returns the last command
/// read, so if A, B and C are queued together, only C runs and A and B are discarded.
/// </summary>
class QueueLastCommandRunner : QueueCommandRunner
{
    public QueueLastCommandRunner(string runnerName)
        : base(runnerName)
    {
    }

    protected override IQsrCommand ProvideNextCommand()
    {
        IQsrCommand res;
        IQsrCommand comm = null;
        res = null;
        int skippedCount = 0;
        comm = null;
        res = null;
        while (null != (comm = this.ReadNextCommand()))
        {
            if (res != null)
                skippedCount += 1; // means prev command was removed
            res = comm;
        }
        return res;
    }
}

/// <summary>
/// Runs every command in arrival order, one per call.
/// </summary>
class QueueFifoCommandRunner : QueueCommandRunner
{
    public QueueFifoCommandRunner(string runnerName)
        : base(runnerName)
    {
    }

    protected override IQsrCommand ProvideNextCommand()
    {
        return this.ReadNextCommand();
    }
}
