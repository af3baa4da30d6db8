/*
 * Hands out communication channel services keyed by connection string, resolving the concrete
 * channel from the signature stored in that string. GetWhenAvailable gives each connection string
 * its own blocking queue and background consumer task, and requests are served one at a time. The
 * consumer waits until a handed-out channel raises ObjectDisposed before it takes the next
 * request, so a caller must dispose its channel to release the next waiter. The caller opens the
 * delivered channel with a short retry loop and then starts listening, while Create is a
 * synchronous path that skips the queue. Disposing the factory cancels every consumer, waits
 * briefly for them and cancels requests still queued.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.Device.Communication.Model;
using QuareVel.Device.Communication.Model.TransportLayer.CommunicationLayer;
using QuareVel.IoC.Contracts.Model;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Settings.Contracts.Services;

namespace QuareVel.Device.Communication.TransportLayer.CommunicationLayer.Services;

internal class CommunicationChannelFactoryService :
    IProvideCommunicationChannelFactoryService,
    IDisposable
{
    #region Fields

    private readonly ILogger _logger;

    private readonly ITypeResolverService _typeResolverService;
    /// <summary>
    /// Load replaces the parsed connection string held by this service, so each Load and the
    /// indexer read that follows it happen inside _settingStringBuilderLockObject.
    /// </summary>
    private readonly IProvideSettingStringBuilderService _settingSettingStringBuilderService;
    private bool _isInitialized;
    private bool _isDisposed;

    /// <summary>
    /// Holds one consumer entry per exact connection string, so two strings that differ only in
    /// case or spacing get separate queues.
    /// </summary>
    private ConcurrentDictionary<string, CommunicationChannelServiceConsumerInfo>
        _communicationChannelServiceConsumerInfoDictionary = new();

    /// <summary>
    /// Shared by all consumer tasks, so cancelling it stops every queue at once.
    /// </summary>
    private CancellationTokenSource _consumerTaskCancellationTokenSource = new();
    /// <summary>
    /// Guards Initialize and the creation of consumer entries, and StopQueueConsumerTasks holds it
    /// while it drains the queues.
    /// </summary>
    private readonly object _lockObject = new();
    private readonly object _settingStringBuilderLockObject = new();

    #endregion

    #region Requests Info

    /// <summary>
    /// A queued request: the completion source delivers the channel, a cancellation or an exception
    /// to the awaiting caller. IsCancellationRequested is set from the caller's token so the
    /// consumer can skip the request.
    /// </summary>
    private class RequestInfo
    {
        public TaskCompletionSource<ICommunicationChannelService> TaskCompletionSource { get; set; } = null!;
        public bool IsCancellationRequested { get; set; }
    }

    #endregion

    #region Constructors

    public CommunicationChannelFactoryService(
        ILogFactoryService logFactoryService,
        ITypeResolverService typeResolverService,
        IProvideSettingStringBuilderService settingSettingStringBuilderService)
    {
        if (logFactoryService is null) throw new ArgumentNullException(nameof(logFactoryService));
        _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
        _settingSettingStringBuilderService = settingSettingStringBuilderService ??
                                              throw new ArgumentNullException(nameof(settingSettingStringBuilderService));
        _logger = logFactoryService.Create(DeviceCommunicationConstants.LoggerName);
        // Replaces the field-initialized token source and dictionary with fresh ones. Because it
        // runs in the constructor, this happens before any request can reach the factory.
        Initialize();
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Resolves and opens a channel immediately, without queuing behind other users of the same
    /// connection string. It makes a single TryOpen attempt and returns null when that fails, and
    /// it starts listening only on success.
    /// </summary>
    public ICommunicationChannelService? Create(string connectionString)
    {
        if (string.IsNullOrWhiteSpace(connectionString))
        {
            throw new ArgumentNullException(nameof(connectionString));
        }

        string signature;
        // Load and the Signature read must stay paired under the lock; otherwise a concurrent call
        // could load another string between them and this call would resolve the wrong channel
        // type.
        lock (_settingStringBuilderLockObject)
        {
            _settingSettingStringBuilderService.Load(connectionString);
            signature = _settingSettingStringBuilderService[ConnectionStringKey.Signature];
        }

        // The signature is the resolver key, and an unregistered signature throws, so a null
        // result from Create means only that the open failed.
        if (!_typeResolverService.IsResolvable<ICommunicationChannelService>(signature))
        {
            throw new InvalidOperationException($"A communication channel service with ID {signature} hasn't been registered.");
        }

        var communicationChannel = _typeResolverService.Resolve<ICommunicationChannelService>(signature);
        communicationChannel.ConnectionString = connectionString;
        bool wasOpen = communicationChannel.TryOpen();

        if (!wasOpen)
        {
            return null;
        }

        communicationChannel.StartListening();

        return communicationChannel;
    }

    #endregion

    #region Private Methods

    private void Initialize()
    {
        // Double-checked: the fast path skips the lock once initialized, and the second check
        // inside the lock stops two threads from both resetting the fields.
        if (_isInitialized)
        {
            return;
        }

        lock (_lockObject)
        {
            if (_isInitialized)
            {
                return;
            }

            _consumerTaskCancellationTokenSource = new CancellationTokenSource();
            _communicationChannelServiceConsumerInfoDictionary = new ConcurrentDictionary<string, CommunicationChannelServiceConsumerInfo>();
            _isInitialized = true;
        }
    }

    /// <summary>
    /// Returns the existing consumer entry for this connection string or creates one. Entries are
    /// added only here, under the lock and after a second lookup, so there is at most one queue and
    /// consumer task per string.
    /// </summary>
    private CommunicationChannelServiceConsumerInfo GetConsumerInfo(string connectionString)
    {
        _logger.Debug($"[CommunicationChannelFactoryService] Getting communication channel consumer info.");
        if (_communicationChannelServiceConsumerInfoDictionary.TryGetValue(connectionString, out var info) && info is not null)
        {
            _logger.Debug($"[CommunicationChannelFactoryService] Communication channel consumer info found.");
            return info;
        }
        lock (_lockObject)
        {
            if (_communicationChannelServiceConsumerInfoDictionary.TryGetValue(connectionString, out var existingInfo) && existingInfo is not null)
            {
                _logger.Debug($"[CommunicationChannelFactoryService] Communication channel consumer info found.");
                return existingInfo;
            }

            _logger.Debug($"[CommunicationChannelFactoryService] Communication channel consumer info not found. Creating it now.");
            var communicationChannelServiceQueue = new BlockingCollection<RequestInfo>();
            // The consumer runs on the thread pool and blocks its thread for its whole life, both
            // in Take and while it waits for a handed-out channel to be disposed.
            Task consumerTask = Task.Run(() => ConsumeCommunicationChannelServiceInformation(communicationChannelServiceQueue, connectionString),
                _consumerTaskCancellationTokenSource.Token);
            var consumerInfo = new CommunicationChannelServiceConsumerInfo(consumerTask, communicationChannelServiceQueue);
            // TryAdd cannot fail here, because the lookup above ran under the same lock and no
            // other code adds entries.
            _communicationChannelServiceConsumerInfoDictionary.TryAdd(connectionString, consumerInfo);
            return consumerInfo;
        }
    }

    /// <summary>
    /// Serves requests for one connection string strictly in order: each request gets a freshly
    /// resolved channel, and the next one is not taken until that channel raises ObjectDisposed.
    /// For example, if caller A queues before caller B, B's await stays pending until A disposes
    /// its channel.
    /// </summary>
    private void ConsumeCommunicationChannelServiceInformation(
        BlockingCollection<RequestInfo> communicationChannelServiceQueue,
        string connectionString)
    {
        // Taking the token once lets both Take and the dispose wait end with
        // OperationCanceledException when the factory is disposed.
        var cancellationToken = _consumerTaskCancellationTokenSource.Token;
        try
        {
            while (!_consumerTaskCancellationTokenSource.IsCancellationRequested)
            {
                // Blocks until a request arrives or the shared token is cancelled.
                RequestInfo requestInfo = communicationChannelServiceQueue.Take(cancellationToken);

                _logger.Debug($"[CommunicationChannelFactoryService] Dequeued from communication channel queue.");
                // A request whose caller cancelled while it was queued is completed as cancelled
                // without creating a channel.
                if (requestInfo?.IsCancellationRequested == true)
                {
                    _logger.Debug($"[CommunicationChannelFactoryService] Dequeue get communication channel request is canceled.");
                    requestInfo.TaskCompletionSource?.TrySetCanceled();
                    continue;
                }

                // Create a TaskCompletionSource to track when the communication channel ends spending time with the communication task
                var internalTcs = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);

                _logger.Debug($"[CommunicationChannelFactoryService] Creating requested communication channel.");
                ICommunicationChannelService communicationChannel;
                try
                {
                    // A failure from Load or Resolve is passed to the caller's await, and the
                    // consumer moves straight on, because no channel exists whose disposal it
                    // would need to wait for.
                    communicationChannel = GetCommunicationChannel(connectionString);
                }
                catch (Exception ex)
                {
                    requestInfo?.TaskCompletionSource?.TrySetException(ex);
                    continue;
                }

                // Declared before it is assigned so the lambda can unsubscribe itself; it fires
                // once, removes itself and releases the wait below.
                EventHandler<EventArgs>? handler = null;
                handler = (sender, args) =>
                {
                    _logger.Debug($"[CommunicationChannelFactoryService] Requested communication channel was disposed.");
                    communicationChannel.ObjectDisposed -= handler;
                    internalTcs.TrySetResult(true);
                };
                // Subscribed before the channel is handed out, so a dispose by the caller is not
                // missed even if it happens immediately.
                communicationChannel.ObjectDisposed += handler;
                _logger.Debug($"[CommunicationChannelFactoryService] Returning requested communication channel.");

                // Propagates the cancellation to the calling method
                if (requestInfo?.IsCancellationRequested == true)
                {
                    // Cancellation noticed after resolution: the channel is disposed, which also
                    // completes internalTcs when it raises ObjectDisposed, and the caller's await
                    // is cancelled.
                    communicationChannel.Dispose();
                    requestInfo.TaskCompletionSource?.TrySetCanceled();
                    continue;
                }

                // Allow the caller to await the response
                requestInfo?.TaskCompletionSource?.TrySetResult(communicationChannel);

                // Wait for the caller to finish before processing next request.
                _logger.Debug($"[CommunicationChannelFactoryService] Waiting for requested communication channel to be disposed.");
                // Blocks this consumer until the channel is disposed or the factory cancels the
                // shared token. A caller that keeps its channel therefore keeps every later
                // request for this connection string waiting.
                internalTcs.Task?.Wait(cancellationToken);
            }
        }
        catch (OperationCanceledException)
        {
            // Task was cancelled
        }

        // Mark the collection as finished: No new items will arrive, and existing consumers can exit when done
        communicationChannelServiceQueue.CompleteAdding();
    }

    /// <summary>
    /// Called only from Dispose. It cancels the shared token first so every consumer leaves Take or
    /// its dispose wait, then waits for them before touching their queues.
    /// </summary>
    private void StopQueueConsumerTasks()
    {
        _logger.Debug($"[CommunicationChannelFactoryService] Stopping.");
        // Signal all tasks to stop
        if (_consumerTaskCancellationTokenSource != null)
        {
            _consumerTaskCancellationTokenSource.Cancel(); // This will cause Take() to throw OperationCanceledException
        }

        // Wait for all queue-consumer tasks to complete
        lock (_lockObject)
        {
            if (_communicationChannelServiceConsumerInfoDictionary != null)
            {
                try
                {
                    // Takes a snapshot of the consumer tasks and filters out entries that have no
                    // task.
                    Task[] tasks = _communicationChannelServiceConsumerInfoDictionary.Values.Select(info => info?.ConsumerTask).
                        Where(info => info is not null).ToArray()!;
                    // Waits at most five seconds; WaitAll with a timeout returns false rather than
                    // throwing while tasks are still running, and shutdown proceeds either way.
                    Task.WaitAll(tasks, 5000); // timeout in ms
                }
                catch (AggregateException ex) when (ex.InnerException is TaskCanceledException)
                {
                    // Expected on cancellation
                }
                // A consumer that has exited has already called CompleteAdding, so
                // GetConsumingEnumerable drains the requests left in its queue and then ends, and
                // each drained request is cancelled for its waiting caller.
                foreach (var consumerInfo in _communicationChannelServiceConsumerInfoDictionary.Values)
                {
                    if (consumerInfo?.CommunicationChannelServiceQueue != null)
                    {
                        // Cancel any remaining requests
                        foreach (RequestInfo request in consumerInfo.CommunicationChannelServiceQueue.GetConsumingEnumerable())
                        {
                            if (request?.TaskCompletionSource != null)
                            {
                                request.TaskCompletionSource.TrySetCanceled();
                                request.IsCancellationRequested = true;
                            }
                        }
                        consumerInfo.ConsumerTask?.Dispose();
                        consumerInfo.CommunicationChannelServiceQueue?.Dispose();
                    }
                }
            }
        }
        _consumerTaskCancellationTokenSource?.Dispose();
    }

    /// <summary>
    /// Pairs a connection string's consumer task with its request queue, so shutdown can wait on
    /// the task and then drain the queue.
    /// </summary>
    private class CommunicationChannelServiceConsumerInfo
    {
        public readonly Task ConsumerTask;
        public readonly BlockingCollection<RequestInfo> CommunicationChannelServiceQueue;

        public CommunicationChannelServiceConsumerInfo(
            Task consumerTask,
            BlockingCollection<RequestInfo> communicationChannelServiceQueue
        )
        {
            ConsumerTask = consumerTask;
            CommunicationChannelServiceQueue = communicationChannelServiceQueue;
        }
    }

    #endregion

    #region IProvideCommunicationChannelFactoryService Implementation
    

    /// <summary>
    /// Queues a request for the connection string, waits its turn, then opens the delivered channel
    /// with retries and starts listening. It returns the channel, or null when the channel could
    /// not be opened, in which case it has already been disposed and the queue has moved on.
    /// </summary>
    public async Task<ICommunicationChannelService?> GetWhenAvailable(string connectionString,
        CancellationToken cancellationToken)
    {
        if (string.IsNullOrWhiteSpace(connectionString))
        {
            throw new ArgumentNullException(nameof(connectionString));
        }

        try
        {
            _logger.Debug($"[CommunicationChannelFactoryService] Getting communication channel when available. {connectionString}.");
            CommunicationChannelServiceConsumerInfo consumerInfo = GetConsumerInfo(connectionString);
            var requestInfo = new RequestInfo { TaskCompletionSource = new TaskCompletionSource<ICommunicationChannelService>() };

            // Queue the request
            _logger.Debug($"[CommunicationChannelFactoryService] Queuing to communication channel queue.");
            // Add with the caller's token throws OperationCanceledException if that token is
            // already cancelled, and the catch below logs and rethrows it.
            consumerInfo.CommunicationChannelServiceQueue?.Add(requestInfo, cancellationToken);

            // Wait for the result or cancellation
            _logger.Debug($"[CommunicationChannelFactoryService] Waiting for communication channel to be returned.");
            ICommunicationChannelService? communicationChannel = null;
            // The token does not cancel the await directly; it only flags the request, and the
            // consumer completes it as cancelled when it checks the flag at dequeue or after
            // resolving. A cancelled caller whose request sits behind a busy channel therefore
            // keeps waiting until that channel is disposed.
            using (CancellationTokenRegistration ctr = cancellationToken.Register(() =>
            {
                requestInfo.IsCancellationRequested = true;
            }))
            {
                if (requestInfo.TaskCompletionSource?.Task is not null)
                {
                    // Completes with the channel, or rethrows what the consumer set:
                    // TrySetCanceled surfaces as TaskCanceledException, which the catch below
                    // takes as OperationCanceledException, while resolver errors propagate
                    // unchanged.
                    communicationChannel = await requestInfo.TaskCompletionSource.Task;
                }
            }
            _logger.Debug($"[CommunicationChannelFactoryService] Waiting for communication channel to be opened.");
            var isChannelOpen = false;
            if (communicationChannel is not null)
            {
                isChannelOpen = await StartCommunicationChannel(communicationChannel, cancellationToken);
            }
            _logger.Debug($"[CommunicationChannelFactoryService] Communication channel was " + (isChannelOpen ? "" : "not ") + $"opened.");
            // A channel that failed to open was already disposed in StartCommunicationChannel, so
            // a null result here also means the queue has been released.
            return isChannelOpen ? communicationChannel : null;
        }
        catch (OperationCanceledException)
        {
            _logger.Debug($"[CommunicationChannelFactoryService] Request for communication channel was canceled.");
            throw;
        }
    }


    #endregion

    /// <summary>
    /// Resolves a new channel instance from the connection string's signature and assigns the
    /// connection string without opening the channel. It is called only from the consumer task.
    /// </summary>
    private ICommunicationChannelService GetCommunicationChannel(
        string connectionString)
    {
        if (string.IsNullOrWhiteSpace(connectionString))
        {
            throw new ArgumentNullException(nameof(connectionString));
        }

        string signature;
        // Uses the same Load-then-read pairing as Create, under the same lock.
        lock (_settingStringBuilderLockObject)
        {
            _settingSettingStringBuilderService.Load(connectionString);
            signature = _settingSettingStringBuilderService[ConnectionStringKey.Signature];
        }

        if (!_typeResolverService.IsResolvable<ICommunicationChannelService>(signature))
        {
            throw new InvalidOperationException($"A communication channel service with ID {signature} hasn't been registered.");
        }

        var communicationChannel = _typeResolverService.Resolve<ICommunicationChannelService>(signature);

        _logger.Debug($"[CommunicationChannelFactoryService] Communication channel resolved.");
        _logger.Debug($"[CommunicationChannelFactoryService] Setting communication channel connection string to {connectionString}.");
        communicationChannel.ConnectionString = connectionString;

        return communicationChannel;
    }

    /// <summary>
    /// Tries to open the channel repeatedly until it opens or more than 750 ms have passed since
    /// the first attempt, pausing 250 ms after each failure.
    /// </summary>
    private async Task<bool> StartCommunicationChannel(ICommunicationChannelService communicationChannel,
        CancellationToken cancellationToken)
    {
        if (communicationChannel is null)
        {
            return false;
        }

        _logger.Debug($"[CommunicationChannelFactoryService] Trying to open communication channel {communicationChannel.ConnectionString}.");

        const int queryRetryWait = 250; //ms
        const int retryQueryTimeout = 750; //ms
        bool isPortOpen = false;
        var attempts = 0;
        var stopWatch = new Stopwatch();
        stopWatch.Start();
        while (true)
        {
            // Example: if every TryOpenAsync returns false at once, attempts start near 0, 250,
            // 500 and 750 ms, and the check before the fourth may already see more than 750 ms.
            // That gives three or four attempts in total, and fewer when TryOpenAsync is slow.
            bool isTime2Quit = stopWatch.ElapsedMilliseconds > retryQueryTimeout;
            if (isTime2Quit)
            {
                break;
            }

            attempts++;
            try
            {
                // Only this call observes the cancellation token, and a cancellation exception
                // from it goes to the catch below.
                isPortOpen = await communicationChannel.TryOpenAsync(cancellationToken);
            }
            catch (Exception)
            {
                // Any exception, including cancellation, disposes the channel before rethrowing,
                // which releases the consumer waiting on its disposal.
                communicationChannel.Dispose();
                throw;
            }

            if (isPortOpen)
            {
                _logger.Debug($"[CommunicationChannelFactoryService] Tried to open communication channel and port was opened.");
                break;
            }

            _logger.Debug($"[CommunicationChannelFactoryService] Tried to open communication channel but port was not opened. Retrying in {queryRetryWait} ms.");
            // The pause is not interrupted by cancellation; only the next TryOpenAsync receives
            // the token.
            await Task.Delay(queryRetryWait, CancellationToken.None);
        }
        stopWatch.Stop();
        _logger.Debug($"[CommunicationChannelFactoryService] Open communication channel took {stopWatch.ElapsedMilliseconds} ms and {attempts} tries.");
        _logger.Debug($"[CommunicationChannelFactoryService] Open communication channel result is {isPortOpen}.");
        if (!isPortOpen)
        {
            // Disposing a channel that never opened releases the consumer, so the next queued
            // request can try.
            communicationChannel.Dispose();
            return false;
        }

        _logger.Debug($"[CommunicationChannelFactoryService] Start listening communication channel " + communicationChannel.ConnectionString + ".");
        // Listening starts only after a successful open, the same order Create uses.
        communicationChannel.StartListening();

        return true;
    }

    public void Dispose()
    {
        Dispose(true);

        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Guarded by _isDisposed so repeated calls do nothing; with disposing false only the flag is
    /// set.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (_isDisposed)
        {
            return;
        }

        // dispose managed state (managed objects).
        if (disposing)
        {
            StopQueueConsumerTasks();
        }

        _isDisposed = true;
    }
}
