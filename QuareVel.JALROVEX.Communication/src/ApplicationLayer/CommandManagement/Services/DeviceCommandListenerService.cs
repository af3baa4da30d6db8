/*
 * Receives a command that the device sends over a communication channel, block by block, and
 * answers each block with a response package. Raw bytes from the channel's data event are buffered
 * across chunks and trimmed of leading invalid protocol bytes. They are then parsed into a package
 * and validated against the command named by the first parsable package. Incomplete packages wait
 * for more bytes; a bad block is refused once and a second failure aborts the exchange. Valid
 * blocks have their payload appended, decrypted when the command says so, and are acknowledged
 * through SendPackageResponse and Transmit, which also drive the shared State. When the last block
 * arrives, DeviceCommandReceivedEventHandler carries the assembled command to subscribers; the
 * channel events are only subscribed if CommunicationChannelService is set before Start.
 */
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model;
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Services;
using QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Model;
using QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Model.DataPackage;
using QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Model.Validation;
using QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Services;
using QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Services.Converter;
using QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Services.Package;
using QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Services.Validation;
using QuareVel.JALROVEX.Communication.Model;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using CommunicationChannelException = QuareVel.Device.Communication.Model.TransportLayer.CommunicationLayer.CommunicationChannelException;
using QuareVel.Encryption.Aes.Contracts.Services;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Timer.Contracts.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace QuareVel.JALROVEX.Communication.ApplicationLayer.CommandManagement.Services
{
    /// <summary>
    /// Service to listen for incoming device commands.
    /// </summary>
    internal class DeviceCommandListenerService : IProvideDeviceCommandListenerService
    {
        private readonly ILogger _logger;
        private readonly IProvideDeviceCommandService _deviceCommandProviderService;
        private readonly ICreateBinaryBlockDataPackageService _packageCreationService;
        private readonly ICreateBinaryBlockResponsePackageService _packageResponseCreationService;
        private readonly IBinaryBlockDataPackageValidateService _dataPackageValidationService;
        private readonly IAdjustProtocolRawDataService _communicationDataAdjustmentService;
        private readonly ICreateCommunicationRawDataService _communicationRawDataCreationCreationService;
        private readonly IProvideRijndaelEncryptionService _symmetricEncryptionService;
        private readonly IProvideRijndaelEncryptionKeyService _symmetricEncryptionKeyService;
        private readonly IProvideHexDumpService _hexDumpService;
        /// <summary>
        /// Nullable so the service can be built before a channel exists. The public property throws
        /// on read while it is unset, whereas Start, Stop and Transmit use the field and skip a
        /// missing channel without error.
        /// </summary>
        private ICommunicationChannelService? _communicationChannelService;
        /// <summary>
        /// True between Start and Stop; Stop returns at once when it is false, so a second Stop
        /// does nothing.
        /// </summary>
        private bool _isInListeningMode;
        /// <summary>
        /// When present, it is restarted on every incoming chunk with the command's acknowledge
        /// timeout and before every write. It is deactivated and dropped once the last block of a
        /// command arrives.
        /// </summary>
        private IWatchdogService? _watchdogService;

        private readonly string _logPrefix = "[DeviceCommandListenerService]";
        /// <summary>
        /// The command being received. It is set from the Command text of the first parsable
        /// package and cleared only when a PackageRequested transfer finishes with its subscribers
        /// notified; until then every package is validated against it.
        /// </summary>
        private DeviceCommand? _lastReceivedCommand;
        /// <summary>
        /// Payload bytes of all valid blocks of the current command, in arrival order, already
        /// decrypted where needed.
        /// </summary>
        private List<byte>? _receivedCommandPayLoadData = new List<byte>();
        /// <summary>
        /// Response most recently passed to SendPackageResponse past its command check, replayed
        /// when the device reports it did not receive it.
        /// </summary>
        private PackageState _lastSentPackageResponse;
        /// <summary>
        /// Unparsed channel bytes carried between data events, so a package split over several
        /// chunks is assembled before parsing; cleared after each valid, checksum-failed or invalid
        /// package.
        /// </summary>
        private List<byte>? _incompleteReceivedData;
        /// <summary>
        /// One retry per block: a first failure sends PackageNotAcknowledged (counter 1, 1 &lt;=
        /// 1), and a second failure in a row (counter 2) aborts the communication.
        /// </summary>
        private readonly int _maximumRetransmissionAttempts = 1;
        /// <summary>
        /// Shared by receive-side block refusals and send-side timeout retries; only a valid
        /// package resets it to zero.
        /// </summary>
        private int _blockRetransmissionAttempts;

        /// <summary>
        /// Guards only the write in the State setter; reads of State take no lock.
        /// </summary>
        private readonly object _stateLocker = new();
        private DeviceCommandState _state;

        private DeviceCommandState State
        {
            get => _state;
            set
            {
                // Assigning the current value again is a no-op and logs nothing.
                if (!_state.Equals(value))
                {
                    _logger.Debug($"{_logPrefix} {_lastReceivedCommand?.ExecutionCommand} - Changing command state from [{_state}] to [{value}]");
                    lock (_stateLocker)
                        _state = value;
                }
            }
        }

        /// <summary>
        /// Every dependency is required and a null argument throws ArgumentNullException; the
        /// logger is created last from the factory under the shared logger name.
        /// </summary>
        public DeviceCommandListenerService(
                ILogFactoryService logFactoryService,
                IProvideDeviceCommandService deviceCommandProviderService,
                ICreateBinaryBlockDataPackageService packageCreationService,
                ICreateBinaryBlockResponsePackageService packageResponseCreationService,
                IBinaryBlockDataPackageValidateService dataPackageValidationService,
                IAdjustProtocolRawDataService communicationDataAdjustmentService,
                ICreateCommunicationRawDataService communicationRawDataCreationService,
                IProvideRijndaelEncryptionService symmetricEncryptionService,
                IProvideRijndaelEncryptionKeyService symmetricEncryptionKeyProviderService,
                IProvideHexDumpService hexDumpService)
        {
            if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));
            _packageCreationService = packageCreationService ?? throw new ArgumentNullException(nameof(packageCreationService));
            _packageResponseCreationService = packageResponseCreationService ?? throw new ArgumentNullException(nameof(packageResponseCreationService));
            _communicationRawDataCreationCreationService = communicationRawDataCreationService ?? throw new ArgumentNullException(nameof(communicationRawDataCreationService));
            _dataPackageValidationService = dataPackageValidationService ?? throw new ArgumentNullException(nameof(dataPackageValidationService));
            _deviceCommandProviderService = deviceCommandProviderService ?? throw new ArgumentNullException(nameof(deviceCommandProviderService));
            _communicationDataAdjustmentService = communicationDataAdjustmentService ?? throw new ArgumentNullException(nameof(communicationDataAdjustmentService));
            _symmetricEncryptionService = symmetricEncryptionService ?? throw new ArgumentNullException(nameof(symmetricEncryptionService));
            _symmetricEncryptionKeyService = symmetricEncryptionKeyProviderService ?? throw new ArgumentNullException(nameof(symmetricEncryptionKeyProviderService));
            _hexDumpService = hexDumpService ?? throw new ArgumentNullException(nameof(hexDumpService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>
        /// Raised synchronously from within the channel's data event once per completed command,
        /// carrying the command with its assembled payload; exceptions thrown by subscribers are
        /// caught and logged.
        /// </summary>
        public event EventHandler<DeviceCommandEventArgs>? DeviceCommandReceivedEventHandler;

        public ICommunicationChannelService CommunicationChannelService
        {
            get
            {
                // Reading before a channel is assigned throws InvalidOperationException rather
                // than returning null.
                return _communicationChannelService
                       ?? throw new InvalidOperationException("Communication channel is undefined.");
            }
            set
            {
                // The setter rejects null, so once assigned the channel can be replaced but not
                // cleared.
                _communicationChannelService = value
                                               ?? throw new ArgumentNullException();
            }
        }

        /// <summary>
        /// Sets listening mode first, then subscribes to the channel's three events. With no
        /// channel assigned yet the flag is still set but nothing is subscribed, and a later Stop
        /// only clears the flag.
        /// </summary>
        public void Start()
        {
            try
            {
                _isInListeningMode = true;

                if (_communicationChannelService is { })
                {
                    _communicationChannelService.ChannelDataReceivedEventHandler += OnDataReceived;
                    _communicationChannelService.ChannelStateChangedEventHandler += OnCommunicationChannelStateChanged;
                    _communicationChannelService.ChannelTimeOutEventHandler += OnCommunicationChannelTimedOut;
                }
            }
            catch (Exception)
            {
                // An exception while subscribing is swallowed and leaves the service not
                // listening, though any handler attached before the failure stays attached.
                _isInListeningMode = false;
            }
        }

        public void Stop()
        {
            if (!_isInListeningMode)
            {
                return;
            }

            try
            {
                if (_communicationChannelService is { })
                {
                    // Handlers are removed with the same method groups added in Start, so each
                    // subscription made there is undone.
                    _communicationChannelService.ChannelDataReceivedEventHandler -= OnDataReceived;
                    _communicationChannelService.ChannelStateChangedEventHandler -= OnCommunicationChannelStateChanged;
                    _communicationChannelService.ChannelTimeOutEventHandler -= OnCommunicationChannelTimedOut;
                }
            }
            finally
            {
                // The flag is cleared even if detaching a handler throws, and that exception still
                // propagates.
                _isInListeningMode = false;
            }
        }

        /// <summary>
        /// Runs for every chunk the channel delivers. Each call either waits for more bytes,
        /// answers the current block, or finishes the command, and all state it needs lives in the
        /// fields above.
        /// </summary>
        private void OnDataReceived(object? sender, ChannelDataReceivedEventArgs e)
        {
            // A null event or an empty chunk leaves the buffer untouched.
            if (e is null || !e.RawData.Any())
            {
                return;
            }

            // The buffer starts as null, so it is created on the first chunk and reused
            // afterwards.
            _incompleteReceivedData ??= new List<byte>();
            _incompleteReceivedData.AddRange(e.RawData);

            // extracts the valid asag protocol data
            byte[] validProtocolData = _communicationDataAdjustmentService.SkipLeadingInvalidProtocolData(_incompleteReceivedData.ToArray());
            // The list is rebuilt only when trimming dropped bytes; if nothing was skipped the
            // existing buffer is kept.
            if (validProtocolData.Length != _incompleteReceivedData.Count)
            {
                _incompleteReceivedData = new List<byte>(validProtocolData);
            }

            // If every buffered byte was invalid, the buffer is now empty and there is nothing to
            // parse.
            if (_incompleteReceivedData is not { Count: > 0 })
            {
                return;
            }

            // The watchdog is restarted on any arriving bytes, before parsing, but only once a
            // command is known, using that command's acknowledge timeout cast to int.
            if (_watchdogService is { } 
                && _lastReceivedCommand is { })
            {
                _watchdogService.Restart((int)_lastReceivedCommand.AcknowledgeTimeout);
            }

            // When no package can be built yet, the bytes stay buffered and the next chunk is
            // appended to them.
            if (!_packageCreationService.TryCreate(_incompleteReceivedData.ToArray(), out BinaryBlockDataPackage? package)
                || package == null)
            {
                return;
            }

            // `_lastReceivedCommand` get defined upon getting the first data package
            if (_lastReceivedCommand is null)
            {
                // A first package without command text, or with a command the provider does not
                // know, is ignored and its bytes stay in the buffer.
                if (string.IsNullOrWhiteSpace(package.Command))
                {
                    return;
                }

                // Lookup is by the package's command text; the provider decides which texts are
                // known.
                DeviceCommand? command = _deviceCommandProviderService.Get(package.Command);

                if (command is null)
                {
                    return;
                }

                // know the command received is `_lastReceivedCommand`
                _lastReceivedCommand = command;
            }

            if (_lastReceivedCommand is null)
            {
                return;
            }

            // Validation runs before the completed-state check below, so its result is computed
            // even for data that is then dropped.
            var validationResult = _dataPackageValidationService.Validate(_lastReceivedCommand, package, incomingPackage: true);
            string commandText = _lastReceivedCommand is { } ? _lastReceivedCommand.ExecutionCommand : "<Unknown>";
            string commandName = _lastReceivedCommand is { } ? _lastReceivedCommand.Name : "<Unknown>";

            // Once the command has ended in TransmissionError, Failed or Performed, later packages
            // get no response; the dump shows only this chunk, not the whole buffer.
            if (State == DeviceCommandState.TransmissionError
                    || State == DeviceCommandState.Failed
                    || State == DeviceCommandState.Performed)
            {
                if (_logger.IsDebugEnabled)
                {
                    var sb = new StringBuilder();
                    sb.Append($"The command {commandName} ({commandText}) has received data but is already marked as done (status {State}). ");
                    sb.Append($"The following data won't be processed. Data Dump [{_hexDumpService.GetHexDump(e.RawData, null)}]");
                    _logger.Debug($"{_logPrefix} {sb}");
                }

                return;
            }

            switch (validationResult)
            {
                // The buffer is kept, so the next chunk is appended and the whole package is
                // parsed and validated again.
                case DataPackageValidationResult.NotEnoughData:
                {
                    // wait for more data
                    _logger.Debug($"{_logPrefix} Received incomplete data package for block. {package}");
                    break;
                }
                // The buffered bytes are discarded because the device is asked to send the whole
                // block again.
                case DataPackageValidationResult.ChecksumMismatch:
                {
                    if (_incompleteReceivedData is { })
                    {
                        _incompleteReceivedData.Clear();
                    }

                    _blockRetransmissionAttempts++;

                    if (_blockRetransmissionAttempts <= _maximumRetransmissionAttempts)
                    {
                        if (_logger.IsInfoEnabled)
                        {
                            var sb = new StringBuilder();
                            sb.AppendFormat("Received data package with wrong checksum. {0}", package);
                            sb.AppendFormat("Starting retransmission {0}/{1} ", _blockRetransmissionAttempts, _maximumRetransmissionAttempts);

                            _logger.Info("{0} {1}", _logPrefix, sb.ToString());
                        }

                        // invalid state, let the device transmit the current block again.
                        // by setting to PackageNotAcknowledged, we do not increment our BlockPointer!
                        SendPackageResponse(PackageState.PackageNotAcknowledged);
                    }
                    else
                    {
                        if (_logger.IsErrorEnabled)
                        {
                            var sb = new StringBuilder();
                            sb.AppendFormat("Received data package with wrong checksum. {0}", package);
                            sb.AppendFormat("The maximum number of {0} retransmission for this package has been reached. ", _maximumRetransmissionAttempts);
                            sb.Append("Sending request to abort communication.");

                            _logger.Error("{0} {1}", _logPrefix, sb.ToString());
                        }

                        // let the device know that there is a problem
                        SendPackageResponse(PackageState.CommunicationAborted);

                        // State is set after SendPackageResponse because Transmit moves State
                        // through SendingOut to SentOut; in the other order TransmissionError
                        // would be overwritten and later data would not be ignored.
                        State = DeviceCommandState.TransmissionError;
                    }

                    break;
                }
                // Handled exactly like a checksum mismatch, on the same response and state path.
                case DataPackageValidationResult.InvalidData:
                {
                    if (_incompleteReceivedData is { })
                    {
                        _incompleteReceivedData.Clear();
                    }

                    // Counted on the same counter as checksum failures: a checksum failure
                    // (counter 1) followed by invalid data for the same block (counter 2) aborts.
                    _blockRetransmissionAttempts++;

                    if (_blockRetransmissionAttempts <= _maximumRetransmissionAttempts)
                    {
                        if (_logger.IsInfoEnabled)
                        {
                            var sb = new StringBuilder();
                            sb.AppendFormat("Received an invalid data package. {0}", package);
                            sb.AppendFormat("Starting retransmission {0}/{1}.", _blockRetransmissionAttempts, _maximumRetransmissionAttempts);

                            _logger.Info("{0} {1}", _logPrefix, sb.ToString());
                        }

                        // invalid state, let the device transmit the current block again.
                        // by setting to PackageNotAcknowledged, we do not increment our BlockPointer!
                        SendPackageResponse(PackageState.PackageNotAcknowledged);
                    }
                    else
                    {
                        if (_logger.IsErrorEnabled)
                        {
                            var sb = new StringBuilder();
                            sb.AppendFormat("Received an invalid data package. {0}", package);
                            sb.AppendFormat("The maximum number of {0} retransmission for this package has been reached. ", _maximumRetransmissionAttempts);
                            sb.AppendFormat("Requesting to abort communication.");

                            _logger.Error("{0} {1}", _logPrefix, sb.ToString());
                        }

                        // let the device know that there is a problem
                        SendPackageResponse(PackageState.CommunicationAborted);

                        State = DeviceCommandState.TransmissionError;
                    }

                    break;
                }
                case DataPackageValidationResult.Valid:
                {
                    // a valid datablock has been received, reset the current (re)transmitted blockretry number
                    if (_incompleteReceivedData is { })
                    {
                        _incompleteReceivedData.Clear();
                    }

                    // Resetting here gives each block its own single retry, so failures on
                    // different blocks do not add up.
                    _blockRetransmissionAttempts = 0;

                    if (_logger.IsDebugEnabled)
                    {
                        _logger.Debug("{0} Received a valid data package. {1}", _logPrefix, package);
                    }

                    // Only commands the device sends to us are handled. A SendingDataCommand
                    // throws NotSupportedException out of the channel's event handler, and a null
                    // type does nothing.
                    switch (_lastReceivedCommand?.ExecutionCommandType)
                    {
                        case DeviceCommandType.SendingDataCommand:
                            throw new NotSupportedException();
                        case DeviceCommandType.ReceivingDataCommand:
                            // Each state of the device's package selects one branch; any state not
                            // listed is ignored without a response.
                            switch (package.State)
                            {
                                case PackageState.PackageNotAcknowledged:
                                {
                                    // The device reports it did not get our last response, so that
                                    // same response is sent again and nothing from this package is
                                    // appended.
                                    ResendLastPackageResponse();

                                    break;
                                }
                                case PackageState.PackageAcknowledged:
                                {   
                                    // Unencrypted commands append the payload as is. An encrypted
                                    // command, or any block with an empty payload, goes to the
                                    // else branch, where an empty payload appends nothing.
                                    if (_lastReceivedCommand is { IsPayLoadEncrypted: false }
                                            && package.PayLoad is { Length: > 0 })
                                    {
                                        // The accumulator exists from construction, so the
                                        // first transaction's blocks are collected too.
                                        _receivedCommandPayLoadData?.AddRange(package.PayLoad);
                                    }
                                    else
                                    {
                                        // A decryption failure is logged and the transaction is
                                        // aborted as for a block with a wrong checksum, so the
                                        // block is neither acknowledged nor reported complete.
                                        try
                                        {
                                            if (package.PayLoad is { Length: > 0 })
                                            {
                                                // Each block is decrypted on its own with the key
                                                // service's current Iv and Key, and the plaintext
                                                // blocks are concatenated in arrival order.
                                                byte[] decryptData = _symmetricEncryptionService.Decrypt(package.PayLoad, _symmetricEncryptionKeyService.Iv, _symmetricEncryptionKeyService.Key);
                                                _receivedCommandPayLoadData?.AddRange(decryptData);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            _logger.Error(ex, "Failure while decrypting data");
                                            SendPackageResponse(PackageState.CommunicationAborted);
                                            State = DeviceCommandState.TransmissionError;
                                            break;
                                        }
                                    }

                                    // Blocks are numbered from zero: with TotalBlocks 3, blocks 0,
                                    // 1 and 2 are each acknowledged and block 2 also completes the
                                    // command, while a BlockNumber of 3 or more gets no
                                    // acknowledge.
                                    if (package.BlockNumber < package.TotalBlocks)
                                    {
                                        SendPackageResponse(PackageState.PackageAcknowledged);
                                    }

                                    // Completion is judged only by the block number, not by having
                                    // seen every earlier block.
                                    if (package.BlockNumber == package.TotalBlocks - 1)
                                    {
                                        if (_watchdogService is { })
                                        {
                                            // Dropped so that late chunks no longer restart it.
                                            _watchdogService.DeActivate();
                                            _watchdogService = null;
                                        }
                                                                    
                                        // The dump covers the whole accumulated payload, after
                                        // decryption.
                                        _logger.Debug("{0} Command [{1}] has been completed. Received data [{2}]",
                                                _logPrefix, _lastReceivedCommand, _hexDumpService.GetHexDump(_receivedCommandPayLoadData?.ToArray()));

                                        // inform subscribes about new data
                                        try
                                        {
                                            _logger.Debug("{0} Informing subscribers about new data.", _logPrefix);

                                            if (_lastReceivedCommand is { })
                                            {
                                                // An empty accumulator is not assigned, so the
                                                // command keeps whatever payload it already had.
                                                if (_receivedCommandPayLoadData is { Count: > 0 })
                                                {
                                                    _lastReceivedCommand.DeviceRawDataPayLoad = _receivedCommandPayLoadData;
                                                }

                                                // Subscribers run synchronously here, before State
                                                // becomes Performed.
                                                DeviceCommandReceivedEventHandler?.Invoke(this, new DeviceCommandEventArgs(_lastReceivedCommand));
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            _logger.Error(ex, "{0} Failure while informing subscribers about command data.", _logPrefix);
                                            // This is overwritten by Performed just below, so a
                                            // subscriber failure still ends as Performed.
                                            State = DeviceCommandState.Failed;
                                        }

                                        // The command, payload and buffer are not reset on this
                                        // path, so the service stays Performed and ignores all
                                        // later data.
                                        State = DeviceCommandState.Performed;
                                    }     

                                    break;
                                }
                                // The device cancelled the transaction; InstrumentAbort is not one of
                                // the states that block later data.
                                case PackageState.CommunicationAborted:
                                {
                                    // No response is sent and the command, payload and buffer stay
                                    // as they are, so further blocks keep being appended for the
                                    // same command.
                                    State = DeviceCommandState.InstrumentAbort;
                                    break;
                                }
                                // Same assembly and acknowledge steps as PackageAcknowledged, but on
                                // completion the state returns to Unknown so a new command can start.
                                case PackageState.PackageRequested:
                                {
                                    if (_lastReceivedCommand is { IsPayLoadEncrypted: false }
                                            && package.PayLoad is { Length: > 0 })
                                    {
                                        _receivedCommandPayLoadData?.AddRange(package.PayLoad);
                                    }
                                    else
                                    {
                                        try
                                        {
                                            if (package.PayLoad is { Length: > 0 })
                                            {
                                                // Same per-block decryption as in the acknowledged
                                                // path.
                                                byte[] decryptData = _symmetricEncryptionService.Decrypt(package.PayLoad, _symmetricEncryptionKeyService.Iv, _symmetricEncryptionKeyService.Key);
                                                _receivedCommandPayLoadData?.AddRange(decryptData);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            _logger.Error(ex, "Failure while decrypting data");
                                            SendPackageResponse(PackageState.CommunicationAborted);
                                            State = DeviceCommandState.TransmissionError;
                                            break;
                                        }
                                    }

                                    if (package.BlockNumber < package.TotalBlocks)
                                    {
                                        SendPackageResponse(PackageState.PackageAcknowledged);
                                    }

                                    if (package.BlockNumber == package.TotalBlocks - 1)
                                    {
                                        if (_watchdogService is { })
                                        {
                                            _watchdogService.DeActivate();
                                            _watchdogService = null;
                                        }

                                        _logger.Debug("{0} Command [{1}] has been completed. Received data [{2}]",
                                                _logPrefix, _lastReceivedCommand, _hexDumpService.GetHexDump(_receivedCommandPayLoadData?.ToArray()));

                                        // Performed is set before notifying subscribers and
                                        // replaced by Unknown only if notification succeeds.
                                        State = DeviceCommandState.Performed;

                                        // inform subscribes about new data
                                        try
                                        {
                                            _logger.Debug("{0} Informing subscribers about new data.", _logPrefix);

                                            if (_lastReceivedCommand is { })
                                            {
                                                // Unlike the PackageAcknowledged path, an empty
                                                // accumulator is still assigned to the command.
                                                if (_receivedCommandPayLoadData is not null)
                                                {
                                                    _lastReceivedCommand.DeviceRawDataPayLoad = _receivedCommandPayLoadData;
                                                }

                                                DeviceCommandReceivedEventHandler?.Invoke(this, new DeviceCommandEventArgs(_lastReceivedCommand));
                                            }

                                            // Forgetting the command means the next first package
                                            // is looked up again, so a new command can begin with
                                            // empty buffers.
                                            State = DeviceCommandState.Unknown;
                                            _lastReceivedCommand = null;
                                            // Replacing the lists rather than clearing them leaves
                                            // the instance just assigned to DeviceRawDataPayLoad
                                            // untouched.
                                            _receivedCommandPayLoadData = new List<byte>();
                                            _incompleteReceivedData = new List<byte>();

                                        }
                                        catch (Exception ex)
                                        {
                                            _logger.Error(ex, "{0} Failure while informing subscribers about command data.", _logPrefix);
                                            // On a subscriber failure the command, payload and
                                            // buffer are kept, and Failed makes all later data be
                                            // ignored.
                                            State = DeviceCommandState.Failed;
                                        }
                                    }

                                    break;
                                }
                                default:
                                {
                                    break;
                                }
                            }

                            break;
                        case null:
                            break;
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Channel timeouts and channel state changes reach these handlers but change nothing here.
        /// </summary>
        private void OnCommunicationChannelTimedOut(object? sender, EventArgs e)
        {
        }

        private void OnCommunicationChannelStateChanged(object? sender, ChannelStateEventArgs e)
        {
        }

        /// <summary>
        /// Writes one block to the channel and moves the state from SendingOut to
        /// SentOut; a null block is a programming error and throws.
        /// </summary>
        private void Transmit(byte[] dataBlock)
        {
            if (dataBlock is null)
                throw new InvalidOperationException();

            try
            {
                // SendingOut marks the write in progress; the check after Write shows whether
                // State was changed meanwhile.
                State = DeviceCommandState.SendingOut;

                if (_watchdogService is { })
                {
                    _logger.Debug(_logPrefix + " Restarting watchdog before sending out data.");
                    // Restarted with its default timeout, unlike the receive side, which passes
                    // the command's acknowledge timeout.
                    _watchdogService.Restart();
                }

                // With no channel the write is skipped and State still moves to SentOut.
                _communicationChannelService?.Write(dataBlock);

                bool retransmit = false;

                // If the state changed while writing, only TimedOut triggers a retry; any other
                // state is left as it is.
                if (State == DeviceCommandState.SendingOut)
                {
                    State = DeviceCommandState.SentOut;
                }
                else if (State == DeviceCommandState.TimedOut)
                {
                    _logger.Debug(_logPrefix + " A timeout occurred while sending out data");
                    retransmit = true;
                }

                if (retransmit)
                {
                    if (_maximumRetransmissionAttempts > 0)
                    {
                        _logger.Debug(_logPrefix + " Retransmitting because of a timeout");
                        // The counter is shared with block refusals: after one
                        // PackageNotAcknowledged for a bad checksum it is already 1, so a timeout
                        // while sending that response is not retried.
                        if (_blockRetransmissionAttempts < _maximumRetransmissionAttempts)
                        {
                            _blockRetransmissionAttempts++;
                            // The retry re-enters Transmit, which sets SendingOut again and
                            // restarts the watchdog.
                            Transmit(dataBlock);
                        }
                    }
                    else
                    {
                        _logger.Debug(_logPrefix + " Retransmitting disabled");
                    }
                }
            }
            catch (CommunicationChannelException ex)
            {
                // Only channel exceptions are caught and turned into Failed; any other exception
                // propagates to SendPackageResponse and from there out of the data handler.
                _logger.Error(ex, $"{_logPrefix} Failure while writing data to [{_communicationChannelService}]");
                State = DeviceCommandState.Failed;
            }
        }

        /// <summary>
        /// Builds a response package for the current command's execution text with the given state,
        /// turns it into raw channel bytes and transmits it.
        /// </summary>
        private void SendPackageResponse(PackageState packageState)
        {
            // Without an active command there is no command text to address the response to, so
            // the request is dropped and the last sent state is not updated.
            string executionCommand = _lastReceivedCommand is { } ? _lastReceivedCommand.ExecutionCommand : string.Empty;

            if (string.IsNullOrWhiteSpace(executionCommand))
            {
                _logger.Debug("{0} Request to send status to instrument refused because no command is active that requires to send an acknowledge", _logPrefix);

                return;
            }

            try
            {
                _logger.Info($"{_logPrefix} Sending [{packageState}] data block for command [{executionCommand}] to instrument.");

                // If the response package cannot be built nothing is sent, but the finally block
                // still records the state.
                if (!_packageResponseCreationService.TryCreate(
                        executionCommand,
                        packageState,
                        out BinaryBlockDataPackage? response))
                {
                    return;
                }

                byte[] rawData = _communicationRawDataCreationCreationService.Create(response);

                Transmit(rawData);
            }
            finally
            {
                // Recorded after any attempt past the command check, including a failed creation
                // or a throwing write, so a resend repeats the requested state rather than the
                // last one actually delivered.
                _lastSentPackageResponse = packageState;
            }
        }

        private void ResendLastPackageResponse()
        {
            // Goes through the same checks, so it is refused when no command is active.
            SendPackageResponse(_lastSentPackageResponse);
        }
    }
}
