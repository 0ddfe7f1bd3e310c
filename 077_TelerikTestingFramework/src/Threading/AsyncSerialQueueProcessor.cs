/*
 * Runs a single-consumer message pump on a thread-pool thread. PostMessage enqueues messages,
 * timers mark their IDs as signalled, and Unsafe_StartTaskIfNotRunning queues ThreadEntryPoint
 * only when no pump is active and work is pending. The pump takes one item at a time under
 * _objCoreDataLock and hands it to DoHandleMessage or OnIdle under _objCallbackLock. CallMessage
 * holds that same lock while it runs a message on the caller's thread, so handlers never overlap.
 * All queue, timer and flag fields are read and written under _objCoreDataLock. An installed
 * SynchronizationContext sends Post and Send back into this queue, and a manual-reset event
 * reports when the pump has been stopped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Diagnostics;
using Telerik.TestingFramework.Interop.Win32;
using System.Timers;

namespace Telerik.TestingFramework.Threading
{
  /// <summary>
  /// This class provides features commonly necessary to write a background processing thread
  /// that receives messages from other foreground threads that must be processed sequentially and atomically.
  /// It is similar in concept to a message pump in a GUI thread that pumps events from the message subsystem
  /// to events within the application, with one minor difference--messages in the queue are passed to a foreground callback
  /// that's executed from another background thread.
  /// </summary>
  /// <remarks>
  /// One noteworthy caveat is that any instantiated grouping of objects may only have one instance of this class
  /// against it at a time, because otherwise there would be nothing enforcing message order between the separate AsyncSerialQueueProcessor objects.
  /// </remarks>
  public class AsyncSerialQueueProcessor : FinalizedDisposableObject, IAsyncSerialQueueProcessor
  {
    #region Events
    /// <summary>
    /// Occurs when the queue processor dequeues a message and requests it to be processed.
    /// </summary>
    public event EventHandler<AsyncSerialQueueProcessor, MessageEventArgs> HandleMessage;
    /// <summary>
    /// Occurs when the message pump goes into an idle state, when the processor has been requested to stop, or when a starvation interval has elapsed.
    /// </summary>
    public event EventHandler<AsyncSerialQueueProcessor, EventArgs> EnterIdle;
    /// <summary>
    /// Occurs when the message pump exits an idle state and starts pumping messages.
    /// </summary>
    public event EventHandler<AsyncSerialQueueProcessor, EventArgs> ExitIdle;
    #endregion // Events

    #region Public interface
    private object _objCoreDataLock = new object(); // Used to provide mutual exclusion on all members within this class with the exception of the callback lock. An additional state-checking lock is needed in both Dispose and the finalizer method.
    /// <summary>
    /// Monitor locks are reentrant. A handler already running under this lock on the pump thread
    /// can therefore call CallMessage, or Send through the context, without blocking itself.
    /// </summary>
    private object _objCallbackLock = new object(); // Used as an extra mutual exclusion lock to guarantee sequential performance of the callback functions, since any dual core requests tend to violate this quality.
    /// <summary>
    /// The message queue. Each instance and instance type of this class uses its own queue and environment.
    /// </summary>
    Queue<MessageBase> _queue = new Queue<MessageBase>();
    /// <summary>
    /// During an operation that processes an item out of the queue, the queue processor ensures that
    /// destination objects are protected from simultaneous cross-thread access by locking the queue as well as checking
    /// this value. It is guaranteed to be null when the message pump is idle.
    /// </summary>
    int? _iActiveThreadId = 0;
    /// <summary>
    /// A collection of locally-generated timers for the purposes of generating periodic timer events synchronously with the rest of
    /// the queue messages.
    /// </summary>
    SortedDictionary<int, TimerDesc> _timerDictionary = new SortedDictionary<int, TimerDesc>();
    /// <summary>
    /// This member is used by CallMessage because the lock on the queue is insufficient, as it releases itself during wait within a lock call.
    /// </summary>
    SynchronizationContext _synchronizationContext;
    /// <summary>
    /// Hash of the timers that have been triggered since the queue was most recently emptied.
    /// </summary>
    HashSet<int> _signalledTimerIdSet = new HashSet<int>();

    /// <summary>
    /// Singleton event IAsyncSerialQueueProcessor.ProcessCompleteEvent if it is used.
    /// </summary>
    ManualResetEvent _processingCompleteEventInternal = new ManualResetEvent(false);
    /// <summary>
    /// Singleton event IAsyncSerialQueueProcessor.ProcessCompleteEvent wrapper if it is used.
    /// </summary>
    ManualResetEvent _processingCompleteEventExternal = null;
    /// <summary>
    /// The last time this processor went into an idle state, determining the service availability timeout start time.
    /// </summary>
    DateTime _lastOnIdleLocalCallTime = DateTime.UtcNow;
    /// <summary>
    /// If true, the processor is tagged to discontinue and exit when the queue always becomes empty.
    /// </summary>
    bool _bDiscontinueWhenQueueEmpty = false;
    /// <summary>
    /// If true, the processor is allowed to service requests. When set to false, the message-pump thread
    /// will exit immediately without empyting the queue. This value is true upon construction.
    /// </summary>
    bool _bContinue = true;
    /// <summary>
    /// Backs MaxIdleStarvationTimeSpan.
    /// </summary>
    TimeSpan _maxIdleStarvationTimeSpan = TimeSpan.FromSeconds(30);

    /// <summary>
    /// Enables or disables the idle timeout feature of the message pump. Set to Timeout.InfiniteTimeSpan to disable.
    /// Each time the message pump goes into an idle state, the timeout period is restarted.
    /// </summary>
    protected TimeSpan MaxIdleStarvationTimeSpan
    {
      get
      {
        lock (_objCoreDataLock)
          return _maxIdleStarvationTimeSpan;
      }
      // Negative values, such as Timeout.InfiniteTimeSpan, turn off starvation checks, because the
      // pump compares against the span only when it is zero or more.
      set
      {
        lock (_objCoreDataLock)
          _maxIdleStarvationTimeSpan = value;
      }
    }

    /// <summary>
    /// Gets or sets a boolean that determines whether the queue processor should continue servicing requests and pumping messages.
    /// If this is turned to true, and the instance is in the stopped state, the queue processing will be restarted when a new message is posted or timer is started.
    /// If this is turned to false, the queue processor object will immediately stop queue processing of all messages currently in the queue. If necessary, this functionality can 
    /// be combined with IAsyncSerialQueueProcessor.EmptyQueue in order to efficiently discard all unprocessed messages before they would be dispatched and delay the remainder of the process.
    /// </summary>
    public bool Continue
    {
      get
      {
        EnforceNotDisposed();
        lock (_objCoreDataLock)
          return _bContinue;
      }
      set
      {
        EnforceNotDisposed();
        lock (_objCoreDataLock)
        {
          // Setting false does not clear the queue; a running pump sees the flag at its next loop
          // check, exits without draining and sets the complete event itself. If no pump is
          // active, the event is set here. Setting true again restarts the pump, but only if
          // messages or timer signals are already pending.
          _bContinue = value;
          if (_bContinue)
          {
            Unsafe_StartTaskIfNotRunning();
            // Continue has been set to true, so we must reset the wait handle in case it was already signaled.
            _processingCompleteEventInternal.Reset();
          }
          else
          {
            // This could either have paused us because we were running, or because we were already idle.
            if (!_bPoolThreadIsReadyForMessages)
              _processingCompleteEventInternal.Set();
          }
        }
      }
    }

    /// <summary>
    /// The getter and setter value of this boolean tells the queue processor instance to stop servicing requests when the queue
    /// becomes emtpy. Setting this function to true does not stop servicing request immediately, but rather when the queue becomes empty.
    /// Once this is called, IAsyncSerialQueueProcessor.Continue will return false regardless of its previously set status.
    /// Note that the queue status is checked even when OnEnterIdle is called, so this can be a convenient way of stopping the servicer
    /// in the event that the OnEnterIdle mechanism is prepared to regenerate messages and start the queue up again.
    /// </summary>
    public bool DiscontinueWhenQueueEmpty
    {
      get
      {
        EnforceNotDisposed();
        lock (_objCoreDataLock)
          return _bDiscontinueWhenQueueEmpty;
      }
      set
      {
        EnforceNotDisposed();
        // The pump acts on this only when an idle pass with an empty queue is followed by a second
        // empty check. OnIdle therefore always gets one chance to post more work before _bContinue
        // is cleared.
        lock (_objCoreDataLock)
          _bDiscontinueWhenQueueEmpty = value;
      }
    }

    /// <summary>
    /// Expose the number of queued messages, to facilitate debugging.
    /// </summary>
    /// <remarks>
    /// The count is not locked, as stale data is unsuitable for any purpose but debugging, and the risk of trieing to obtain the lock would produce states outside debugging environments.
    /// </remarks>
    protected int QueuedMessageCount
    {
      get
      {
        // A signalled timer counts once however many times it fired, since the set holds each ID
        // once. Unsafe_StartTaskIfNotRunning and the pump read this while holding
        // _objCoreDataLock.
        return _queue.Count + _signalledTimerIdSet.Count;
      }
    }

    /// <summary>
    /// Gets the processing complete wait handle which signals when the instance has completed processing all messages from the queue and has exited *or* becomes idle.
    /// Note that this event will return signalled state and the queue will process remaining messages if a newly posted message that starts the queue processor takes it out of idle state.
    /// This event resets if either the IAsyncSerialQueueProcessor.Continue property is set to true or if a timer is created that is then allowed to expire.
    /// </summary>
    public WaitHandle ProcessingCompleteWaitHandle
    {
      get
      {
        EnforceNotDisposed();
        // The first call duplicates the internal event's Win32 handle within this process and
        // wraps the copy in a separate ManualResetEvent that owns it. Both handles refer to the
        // same kernel event, so Set and Reset on the internal event show through the returned
        // handle. The wrapper is cached; if duplication fails, null is returned.
        lock (_objCoreDataLock)
          if (_processingCompleteEventExternal == null && _processingCompleteEventInternal != null)
          {
            // Win32 raw handle duplication mechanics for a one-way transfer of ownership only, because the
            // ManualResetEvent class does not expose its Win32 handle for duplication for background queues.
            HANDLE hDuplicateOwnerProcess = KERNEL32.GetCurrentProcess();
            HANDLE hDuplicatedProcessHandle = new HANDLE();
            // With DUPLICATE_SAME_ACCESS the new handle gets the same rights as the source, so the
            // SYNCHRONIZE mask passed here is not used.
            if (KERNEL32.DuplicateHandle(hDuplicateOwnerProcess, (HANDLE)_processingCompleteEventInternal.Handle, hDuplicateOwnerProcess, out hDuplicatedProcessHandle, (uint)ACCESS_MASK.SYNCHRONIZE, false, DuplicateHandleOptions.DUPLICATE_SAME_ACCESS))
              _processingCompleteEventExternal = new ManualResetEvent(false) { SafeWaitHandle = new Microsoft.Win32.SafeHandles.SafeWaitHandle((IntPtr)hDuplicatedProcessHandle, true) };
          }
        return _processingCompleteEventExternal;
      }
    }

    /// <summary>
    /// Gets whether processing is complete.
    /// </summary>
    public bool ProcessingComplete
    {
      get
      {
        EnforceNotDisposed();
        // Waiting with a zero timeout checks the event without blocking.
        lock (_objCoreDataLock)
          return _processingCompleteEventInternal.WaitOne(0, false);
      }
      private set
      {
        lock (_objCoreDataLock)
        {
          if (value)
            _processingCompleteEventInternal.Set();
          else
            _processingCompleteEventInternal.Reset();
        }
      }
    }
    #endregion

    #region Timer Description
    /// <summary>
    /// An abstraction of a timer, which is slightly different from the standard timer abstraction in .NET because it only allocates resources when
    /// it is created rather than wasting single-shot timer resources.
    /// </summary>
    private class TimerDesc
    {
      /// <summary>
      /// The publically-defined timer ID, a user-defined value used as the key in the hash of timers.
      /// </summary>
      public int _iTimerID;
      /// <summary>
      /// The internal timer resource created by the AsyncSerialQueueProcessor.CreateTimer method.
      /// </summary>
      public System.Timers.Timer _timer;
      /// <summary>
      /// The timer's owner queue processor object which created the timer.
      /// </summary>
      public AsyncSerialQueueProcessor _ownerProcessor;
      /// <summary>
      /// Any user-defined value to tag the timer with, or null if no additional information is stored in the timer.
      /// </summary>
      public object _objTag;

      /// <summary>
      /// The constructor which stores the ID, timeout interval, and timer message to post upon timer expiration.
      /// </summary>
      /// <param name="iTimerID">User-defined timer identifier</param>
      /// <param name="timer">The underlying base IAsyncSerialQueueProcessor.CreateTimer timer that generates the asynchronous signalling message.</param>
      /// <param name="ownerProcessor">The timer's owner queue processor object which created the timer</param>
      /// <param name="objTag">Any user-defined value to tag the timer with, or null if no additional information is stored in the timer</param>
      public TimerDesc(int iTimerID, System.Timers.Timer timer, AsyncSerialQueueProcessor ownerProcessor, object objTag)
      {
        _iTimerID = iTimerID;
        _timer = timer;
        _ownerProcessor = ownerProcessor;
        _objTag = objTag;
      }

      /// <summary>
      /// Call-back function to invoke when the internal timer fires.
      /// </summary>
      /// <param name="SourceObject">Unused parameter that contains the timer object if the signatures were to be retained from the lower abstraction.</param>
      /// <param name="e">Unused parameter that contains a structure with the arguments of the timer event.</param>
      public void OnTimedEvent(Object SourceObject, ElapsedEventArgs e)
      {
        // Runs on a thread-pool thread each time System.Timers.Timer raises Elapsed. It only flags
        // the ID; the TimerMessage is built and handled later on the pump.
        _ownerProcessor.SetTimerTriggeredFlag(_iTimerID);
      }
    }
    #endregion

    #region Custom event arguments
    /// <summary>
    /// Arguments to the message pump OnHandleMessage event.
    /// </summary>
    public class MessageEventArgs : EventArgs
    {
      /// <summary>
      /// The next message to process.
      /// </summary>
      public MessageBase NextMessage { get; private set; }

      /// <summary>
      /// Constructor.
      /// </summary>
      /// <param name="newMessage">The next message to process.</param>
      public MessageEventArgs(MessageBase newMessage)
      {
        NextMessage = newMessage;
      }
    }
    #endregion

    #region Messages
    /// <summary>
    /// Messages posted to this queue typically just derive from here.
    /// </summary>
    public class MessageBase
    {
      /// <summary>
      /// When the message was posted.
      /// </summary>
      public DateTime PostTime
      {
        get;
        // PostMessage and CallMessage stamp this in UTC just before the message is queued or
        // handled.
        internal set;
      }
    }

    /// <summary>
    /// Timer messages are generated internally by the message pump and are never stored in the message queue.
    /// They are dispatched synchronously with other messages.
    /// </summary>
    protected class TimerMessage : MessageBase
    {
      /// <summary>
      /// The timer ID for the timer.
      /// </summary>
      public int TimerID
      {
        get;
        private set;
      }
      /// <summary>
      /// The user-defined tag.
      /// </summary>
      public object Tag
      {
        get;
        private set;
      }
      /// <summary>
      /// The timer expiration interval.
      /// </summary>
      public TimeSpan Interval
      {
        get;
        private set;
      }

      /// <summary>
      /// Constructor.
      /// </summary>
      /// <param name="iTimerID">The timer ID for the timer.</param>
      /// <param name="objTag">The user-defined tag.</param>
      /// <param name="fIntervalMilliseconds">The timer expiration interval in milliseconds.</param>
      internal TimerMessage(int iTimerID, object objTag, double fIntervalMilliseconds)
      {
        TimerID = iTimerID;
        Tag = objTag;
        // The interval is rebuilt from the timer's millisecond value, so 1500.0 becomes 1.5
        // seconds.
        Interval = TimeSpan.FromMilliseconds(fIntervalMilliseconds);
      }
    }

    /// <summary>
    /// Local message representing a SynchronizationContext.Send or SynchronizationContext.Post call.
    /// </summary>
    private class SynchronizationContextCallbackMessage : MessageBase
    {
      SendOrPostCallback _callback;
      object _objState;

      /// <summary>
      /// The callback function for the Send or Post call.
      /// </summary>
      public SendOrPostCallback Callback { get { return _callback; } }

      /// <summary>
      /// The context state object to pass to the callback function.
      /// </summary>
      public object State { get { return _objState; } }

      /// <summary>
      /// Constructor.
      /// </summary>
      /// <param name="callback">The callback function for the Send or Post call.</param>
      /// <param name="objState">The context state object to pass to the callback function.</param>
      public SynchronizationContextCallbackMessage(SendOrPostCallback callback, object objState)
      {
        _callback = callback;
        _objState = objState;
      }
    }
    #endregion // Messages

    #region SynchronizationContext
    /// <summary>
    /// A local class that enables use of the SynchronizationContext.Current static property by implementing a SynchronizationContext for this queue processor.
    /// </summary>
    private class ASQPSynchronizationContext : SynchronizationContext
    {
      /// <summary>
      /// Instance of the message pump to forward messages to.
      /// </summary>
      AsyncSerialQueueProcessor _asqp;

      /// <summary>
      /// Constructor.
      /// </summary>
      /// <param name="asqp">The queue processor object to use to post callback messages to the message queue.</param>
      public ASQPSynchronizationContext(AsyncSerialQueueProcessor asqp)
      {
        _asqp = asqp;
      }

      /// <summary>
      /// Forwards the request to the queue processor instance to copy itself.
      /// </summary>
      public override SynchronizationContext CreateCopy()
      {
        // The copy shares the same processor, so work posted through any copy lands in one queue.
        return new ASQPSynchronizationContext(_asqp);
      }

      /// <summary>
      /// Overrided as a no-op, familiar method from the base class.
      /// </summary>
      public override void OperationCompleted()
      {
        base.OperationCompleted();
      }

      /// <summary>
      /// Overrided as a no-op, familiar method from the base class.
      /// </summary>
      public override void OperationStarted()
      {
        base.OperationStarted();
      }

      /// <summary>
      /// Forwards the request to the queue processor instance to post a message.
      /// </summary>
      /// <param name="d">The delegate to execute.</param>
      /// <param name="state">Context-specific call state</param>
      public override void Post(SendOrPostCallback d, Object state)
      {
        // Post returns at once. If Continue is false, PostMessage returns false and the callback
        // is dropped without notice.
        _asqp.PostMessage(new SynchronizationContextCallbackMessage(d, state));
      }

      /// <summary>
      /// Forwards the request to the queue processor instance to send a message.
      /// </summary>
      /// <param name="d">The delegate to execute.</param>
      /// <param name="state">Context-specific call state</param>
      public override void Send(SendOrPostCallback d, Object state)
      {
        // Send runs the callback on the calling thread, not the pump thread, and waits with no
        // timeout for the callback lock. If Continue is false it returns without running the
        // callback.
        _asqp.CallMessage(new SynchronizationContextCallbackMessage(d, state), null);
      }

      /// <summary>
      /// Always throws the NotSupportedException.
      /// </summary>
      public override int Wait(IntPtr[] waitHandles, bool waitAll, int millisecondsTimeout)
      {
        throw new NotSupportedException();
      }
    }
    #endregion

    #region Implementation helpers
    /// <summary>
    /// Constructor.
    /// </summary>
    public AsyncSerialQueueProcessor()
    {
      // One context is created per processor and installed on the pump thread and for the duration
      // of each CallMessage.
      _synchronizationContext = new ASQPSynchronizationContext(this);
    }

    /// <summary>
    /// Internal Dispose function must be implemented to close any handles. It will be called both at instance Dispose and at Finalization.
    /// </summary>
    protected override void Dispose(bool bFinalizer)
    {
      // Dispose does not interrupt a running pump. Clearing the queue and _bContinue makes the
      // pump exit at its next loop check, and nulling the internal event makes that check skip
      // setting it.
      lock (_objCoreDataLock)
      {
        if (_processingCompleteEventInternal != null)
        {
          _processingCompleteEventInternal.Close();
          _processingCompleteEventInternal = null;
        }

        if (_processingCompleteEventExternal != null)
          _processingCompleteEventExternal.Close();

        // Dispose of timer resources.
        foreach (TimerDesc i in _timerDictionary.Values)
          i._timer.Dispose();
        // Timers are disposed before the dictionary is cleared. An Elapsed callback already under
        // way then finds no entry in SetTimerTriggeredFlag and flags nothing.
        _timerDictionary.Clear();

        // Running of these functions implies disposal stopping, therefore reset the triggered of the timer signalled hash, clear the queue and empty the hash of timers.
        _signalledTimerIdSet.Clear();
        _queue.Clear();
        _bContinue = false;
      }
    }

    /// <summary>
    /// Callback invoked by the timer message generator, routed through the instance method because of mixed instance and static requirements.
    /// Attempts to set the timer trigger flag and post a resulting timer message to the global message queue if the specified
    /// timer ID is valid.
    /// Has no effect if this instance has already been disposed or is already waiting to dispatch a particular timer signal message.
    /// Thus, the caller should only rely on this not happening, rather than success/failure return information.
    /// </summary>
    /// <param name="iTimerID">Timer ID to attempt to trigger the signal for.</param>
    private void SetTimerTriggeredFlag(int iTimerID)
    {
      if (!Disposed)
      {
        lock (_objCoreDataLock)
        {
          // IDs already removed by KillTimer or Dispose are ignored. This covers an Elapsed event
          // that was running when its timer was removed.
          if (_timerDictionary.ContainsKey(iTimerID))
          {
            // Adding to a set merges repeats. A 100 ms timer that fires three times during one
            // long handler yields one TimerMessage, not three.
            _signalledTimerIdSet.Add(iTimerID);
            // Timer signals count toward QueuedMessageCount, so this starts the pump if none is
            // running.
            Unsafe_StartTaskIfNotRunning();
          }
        }
      }
    }

    /// <summary>
    /// Posts a message synchronously to the queue. This function is inherently safe for cross-thread access.
    /// </summary>
    /// <param name="newMessage">The object that will be received by IAsyncSerialQueueProcessor.HandleMessage when the message pump dequeues it.</param>
    /// <returns>The function will return false if no message was added to the queue. This may be because the instance is in the process of
    /// being shutdown because the application is exiting. In regular non-exiting operation this function will always return true, that is, success.</returns>
    public bool PostMessage(MessageBase newMessage)
    {
      EnforceNotDisposed();

      lock (_objCoreDataLock)
      {
        // Only the pump builds TimerMessage, from _signalledTimerIdSet, so posted ones are
        // rejected.
        if (newMessage is TimerMessage)
          throw new InvalidOperationException("Timer messages can only be generated internally.");

        // With Continue false nothing is queued and false is returned; the message is not kept for
        // later.
        if (!_bContinue)
          return false;
        newMessage.PostTime = DateTime.UtcNow;
        _queue.Enqueue(newMessage);
        // Enqueuing and the start check run under the same lock the pump holds when it decides to
        // exit. A message posted just as the pump quits is therefore either seen by that pump or
        // starts a new one.
        Unsafe_StartTaskIfNotRunning();
      }
      return true;
    }

    /// <summary>
    /// Call a function synchronously through the queue. 
    /// </summary>
    /// <param name="newMessage">The message to forward to IAsyncSerialQueueProcessor.HandleMessage on the message pump thread.</param>
    /// <param name="waitSpan">Data structure describing the time behavior of the call. If set to null, the function will wait indefinitely. If set
    /// to 0 milliseconds, the function will only succeed if the lock is immediately available. Otherwise, the function will wait the specified amount of time for the lock
    /// to become available, giving up and returning false upon timeout.</param>
    /// <returns>The function will return false if it could not successfully call the message because that message pump is already in the process of shutting down. This might happen if one background thread waits for the completion
    /// of the processor to exit while another thread tries to getnew work to process. This function might also return false in the event of a wait timeout instead of
    /// being able to wait indefinitely. The function returns true if the call successfully completes.</returns>
    public bool CallMessage(MessageBase newMessage, TimeSpan? waitSpan)
    {
      EnforceNotDisposed();

      // Continue is checked before the callback lock is taken, so the message is still handled if
      // Continue turns false while this call waits.
      lock (_objCoreDataLock)
        if (!_bContinue)
          return false;

      // Make this call synchronous all the way up the call chain.
      if (waitSpan == null)
        Monitor.Enter(_objCallbackLock);
      else
        if (!Monitor.TryEnter(_objCallbackLock, waitSpan.Value))
          return false;
      // Avoid using a default context SynchronizationContext because it can wind up in a state that produces a deadlock.
      SynchronizationContext contextSave = SynchronizationContext.Current;
      // A null waitSpan blocks until the lock is free. TimeSpan.Zero tries once, and any other
      // span waits that long and returns false on timeout without handling the message.
      try
      {
        // With this processor's context installed while the handler runs,
        // SynchronizationContext.Post inside the handler queues work here. The finally block
        // restores the caller's own context.
        SynchronizationContext.SetSynchronizationContext(_synchronizationContext);

        newMessage.PostTime = DateTime.UtcNow;
        // The handler runs on the calling thread. Its exceptions reach the caller once the lock is
        // released and the context restored, unlike on the pump, which discards them.
        DoHandleMessage(newMessage);
      }
      finally
      {
        Monitor.Exit(_objCallbackLock);
        SynchronizationContext.SetSynchronizationContext(contextSave);
      }

      return true;
    }

    /// <summary>
    /// Empties the queue synchronously with respect to the other members of this class. IAsyncSerialQueueProcessor.ProcessingComplete event will
    /// not be signalled until the message pump enters the idle state again.
    /// </summary>
    public void ClearMessageQueue()
    {
      EnforceNotDisposed();

      lock (_objCoreDataLock)
      {
        // Timers keep running, so a later Elapsed still produces a TimerMessage. Continue is not
        // changed.
        _queue.Clear();
        _signalledTimerIdSet.Clear();
      }
    }

    /// <summary>
    /// Creates a timer whose message will be posted through the message queue.
    /// The first message is guaranteed not to fire until the interval has passed, and the interval
    /// is able to represent time periods absolutely independently of the system and timer resolution.
    /// This overload is intended to make it convenient to call from code that already has a timespan or TimeOut.
    /// </summary>
    /// <param name="iNewTimerID">User-specified timer ID.</param>
    /// <param name="interval">The interval between when the timer message is posted.</param>
    /// <param name="objTag">Any value that should be stored on the timer and provided in the timer message.</param>
    public void CreateTimer(int iNewTimerID, TimeSpan interval, object objTag = null)
    {
      // TotalMilliseconds keeps fractions, so TimeSpan.FromSeconds(1.5) becomes 1500.0.
      CreateTimer(iNewTimerID, interval.TotalMilliseconds, objTag);
    }

    /// <summary>
    /// Creates a timer whose message will be posted through the message queue.
    /// The first message is guaranteed not to fire until the interval has passed.
    /// </summary>
    /// <param name="iNewTimerID">User-specified timer ID.</param>
    /// <param name="fIntervalMilliseconds">The number of milliseconds between when the timer message is posted.</param>
    /// <param name="objTag">Any value that should be stored on the timer and provided in the timer message.</param>
    public void CreateTimer(int iNewTimerID, double fIntervalMilliseconds = 1000, object objTag = null)
    {
      EnforceNotDisposed();

      lock (_objCoreDataLock)
      {
        // The ID is the dictionary key and the only handle KillTimer takes, so duplicates are
        // refused.
        if (_timerDictionary.ContainsKey(iNewTimerID))
          throw new Exception("Cannot create timers with duplicate ID's.");
        // System.Timers.Timer repeats by default, so the timer signals every interval until
        // KillTimer or Dispose. Its Interval setter throws for zero or negative values.
        System.Timers.Timer timer = new System.Timers.Timer() { Interval = fIntervalMilliseconds };
        TimerDesc objTimerDesc = new TimerDesc(iNewTimerID, timer, this, objTag);
        _timerDictionary.Add(iNewTimerID, objTimerDesc);
        // The timer callback is now set up to generate a timer message that will do all of the work from within the context of the message pump.
        timer.Elapsed += objTimerDesc.OnTimedEvent;
        // The timer is added to the dictionary before it starts, so its first Elapsed always finds
        // its entry.
        timer.Start();
      }
    }

    /// <summary>
    /// Kills a timer or has no effect if the timer ID does not correspond to a valid timer.
    /// </summary>
    /// <param name="iTimerID">The user-specified timer ID of a timer to kill.</param>
    protected void KillTimer(int iTimerID)
    {
      EnforceNotDisposed();

      lock (_objCoreDataLock)
      {
        TimerDesc objTimerDesc = null;
        // Unknown IDs return without doing anything.
        if (!_timerDictionary.TryGetValue(iTimerID, out objTimerDesc))
          return;
        _timerDictionary.Remove(iTimerID);
        objTimerDesc._timer.Stop();
        objTimerDesc._timer.Dispose();
        // Removing the pending signal means a fire that came before the kill is never delivered as
        // a TimerMessage.
        _signalledTimerIdSet.Remove(iTimerID);
      }
    }

    /// <summary>
    /// Starts the message-processing thread or increments the queue if the previous thread was still in the process of exiting.
    /// _messageQueue is assumed to be locked at this point by the calling object, typically from within the recursive loop or through the message receipt path.
    /// </summary>
    private void Unsafe_StartTaskIfNotRunning()
    {
      // The pool thread is either exiting, or was never started.
      if (!_bPoolThreadIsReadyForMessages && QueuedMessageCount > 0)
      {
        // The flag is set while the caller still holds the lock, before the work item runs, so
        // further posts do not queue a second pump. Only the pump clears it, under the same lock,
        // when it exits.
        ThreadPool.QueueUserWorkItem(ThreadEntryPoint);
        _bPoolThreadIsReadyForMessages = true;
      }
    }

    /// <summary>
    /// True from the moment a pump is queued until that pump decides to exit; guarded by
    /// _objCoreDataLock.
    /// </summary>
    bool _bPoolThreadIsReadyForMessages = false;

    /// <summary>
    /// Message-processing thread main loop.
    /// </summary>
    /// <param name="obj">Unused parameter passed to a background pool thread ot kick off the message-processing task.</param>
    void ThreadEntryPoint(object obj)
    {
      // Avoid using a default context SynchronizationContext because it can wind up in a state that produces a deadlock.
      SynchronizationContext contextSave = SynchronizationContext.Current;
      try
      {
        // Note that this is done on all threads, and is in any case already done in the Call() path. However, we must ensure that callbacks
        // behave correctly even if they are generated through handles provided to DOM instances in other contexts, such as via QueryStateComplete callbacks.
        SynchronizationContext.SetSynchronizationContext(_synchronizationContext);
        lock (_objCoreDataLock)
          _iActiveThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;

        // Recursively wait for messages and forward them, starting the wait again after completion, until the queue is empty.
        try
        {
          // OnExitIdle runs once per pump start, before any message, and the callback lock keeps
          // it from overlapping handlers. Exceptions from it are discarded.
          lock (_objCallbackLock)
            OnExitIdle();
        }
        catch
        {
        }
        // The pump exits only after two consecutive empty checks. The OnIdle call between them can
        // post more work and keep the pump running.
        bool bWasIdleAlready = false;
        while (true)
        {
          MessageBase nextMessage = null;
          bool bIsIdle = false;
          bool bFromIdleSignal = false;
          lock (_objCoreDataLock)
          {
            // Service any requests that people tried to make, and return if the caller asked for the queue processing to stop.
            bIsIdle = (QueuedMessageCount == 0);
            // Example: after the last message, pass one finds the queue empty and calls OnIdle.
            // Pass two finds it still empty with bWasIdleAlready true, clears _bContinue here if
            // DiscontinueWhenQueueEmpty is set, and exits below.
            if (_bDiscontinueWhenQueueEmpty && bWasIdleAlready && bIsIdle)
              _bContinue = false;
            // If requested to stop by DiscontinueWhenQueueEmpty or Continue == false, exit the thread, but only AFTER all messages are processed.
            if (!_bContinue || (bWasIdleAlready && bIsIdle))
            {
              // Clearing the flag under the lock lets the next PostMessage or timer signal queue a
              // new pump.
              _bPoolThreadIsReadyForMessages = false;
              // The complete event is set on exit only when _bContinue is false; an ordinary exit
              // after an empty queue leaves it unchanged. The null test covers an event already
              // closed by Dispose.
              _iActiveThreadId = null;
              // When shutting down, make sure any waiters on ProcessingCompleteWaitHandle are unblocked.
              if (!_bContinue && _processingCompleteEventInternal != null)
                _processingCompleteEventInternal.Set();
              return;
            }

            // Check if we're starved.
            DateTime currentTime = DateTime.UtcNow;
            // Idle is also forced while work is waiting. With the default 30 seconds, if more than
            // 30 seconds have passed since the last OnIdle call, the next pass calls OnIdle
            // instead of dequeuing. Such a pass leaves bIsIdle false, so it never counts toward
            // exit.
            bFromIdleSignal = bIsIdle || (MaxIdleStarvationTimeSpan >= TimeSpan.Zero && currentTime - _lastOnIdleLocalCallTime > MaxIdleStarvationTimeSpan);
            if (bFromIdleSignal)
            {
              // Ensure that the host does not receive idle events any more often than the specified starvation interval to prevent stack overflow.
              _lastOnIdleLocalCallTime = currentTime;
            }
            else
            {
              // Normal message.
              if (_queue.Count > 0)
                nextMessage = _queue.Dequeue();
              // No incoming messages, but perhaps a timer signal was triggered.
              else 
                // The nature of the memory model guarantees that we don't see partial timer states in here.
                if (_signalledTimerIdSet.Count > 0)
                {
                  // Queued messages always go before timers, and at most one timer is delivered
                  // per pass. The ID taken is whichever the set enumerates first, not necessarily
                  // the lowest.
                  int iHashedTimerID = System.Linq.Enumerable.First(_signalledTimerIdSet);
                  _signalledTimerIdSet.Remove(iHashedTimerID);
                  // The ID is still in _timerDictionary, because KillTimer and Dispose remove a
                  // timer's signal together with the timer, under this same lock.
                  TimerDesc timerDesc = _timerDictionary[iHashedTimerID];
                  nextMessage = new TimerMessage(iHashedTimerID, timerDesc._objTag, timerDesc._timer.Interval);
                }
                else // Never reached.
                  Debugger.Break();
            }
          }

          // Allow this thread to become busy or idle according to the presence of the message and take appropriate action.
          try
          {
            // Send the next message to the host, or tell the host the queue is empty.
            lock (_objCallbackLock)
            {
              // The item was chosen under the core lock but is handled after that lock is
              // released, so other threads can post while a handler runs. The callback lock keeps
              // handlers and CallMessage from overlapping.
              if (bFromIdleSignal)
                OnIdle();
              else
                DoHandleMessage(nextMessage);
            }
          }
          catch
          { 
            // Exceptions thrown by host callbacks are ignored.
          }

          // A handled message sets this to false, so the next empty check is a new idle pass
          // rather than an exit.
          bWasIdleAlready = bIsIdle;

          // Go around again for the next message. There are no state changes at this point.
        }
      }
      finally
      {
        // Always leave the singleton context reset to avoid some cross-thread resource reentrancy issues in WPF.
        // One way to demonstrate the problem with SendMessage is to call it from one main window, which produces
        // SynchronizationContext.Current == null, and then call back from QueryStateComplete in another main window
        // which results in a DispatcherSynchronizationContext, and, then execution of the dependent StateChangedComplete
        // event with matching context happens from the context of the original AsyncSerialQueueProcessor.
        SynchronizationContext.SetSynchronizationContext(contextSave);
      }
    }

    /// <summary>
    /// Dispatches a message to the respective protected derived class OnHandleMessage function, or else invokes the function directly and the derived
    /// classes are responsible for knowing the structure of the objects they post in the first place.
    /// </summary>
    /// <param name="newMessage">The message received from a call to PostMessage.</param>
    protected void DoHandleMessage(MessageBase newMessage)
    {
      // Context callbacks skip OnHandleMessage and the HandleMessage event, so derived classes
      // never see SynchronizationContextCallbackMessage.
      if (newMessage is SynchronizationContextCallbackMessage)
      {
        SynchronizationContextCallbackMessage syncContextMessage = newMessage as SynchronizationContextCallbackMessage;
        syncContextMessage.Callback.Invoke(syncContextMessage.State);
      }
      else
      {
        OnHandleMessage(newMessage);
      }
    }
    #endregion // Implementation helpers

    #region Overridable members
    /// <summary>
    /// Virtual function that a derived class overrides to handle a message posted to the queue.
    /// </summary>
    /// <param name="newMessage">The objec that was previously posted by calling PostMessage.</param>
    protected virtual void OnHandleMessage(MessageBase newMessage) 
    {
      // With no subscribers, the message is discarded.
      if (HandleMessage != null)
        HandleMessage(this, new MessageEventArgs(newMessage));
    }

    /// <summary>
    /// Virtual function that a derived class overrides if it needs to be notified when the message pump goes into an
    /// idle state, meaning that it is no longer starving other message consumers for their word. This means that
    /// the queue processor is either completely out of messages, the IAsyncSerialQueueProcessor.Continue property has been set to false, or the IAsyncSerialQueueProcessor.DiscontinueWhenQueueEmpty property is true and
    /// the queue has emptied with no new work being added to the queue (because derived classes need the message pump to continue as long as they are busy, even if it means entering the idle state periodically).
    /// </summary>
    protected virtual void OnIdle()
    {
      // Raised on the pump thread under the callback lock. The cause is either an empty queue or
      // the starvation interval running out while messages still wait.
      if (EnterIdle != null)
        EnterIdle(this, EventArgs.Empty);
    }

    /// <summary>
    /// Virtual function that a derived class overrides if it is needs to operate on the boundary between idle state and service.
    /// </summary>
    protected virtual void OnExitIdle()
    {
      if (ExitIdle != null)
        ExitIdle(this, EventArgs.Empty);
    }
    #endregion // Overridable members
  }
}
