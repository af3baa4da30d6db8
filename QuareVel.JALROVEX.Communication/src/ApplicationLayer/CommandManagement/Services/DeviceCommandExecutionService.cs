using QuareVel.Encryption.Aes.Contracts.Model;
using QuareVel.Extensions;
using QuareVel.IoC;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model;
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Services;
using QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Model.DataPackage;
using QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Model.Validation;
using QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Services.Converter;
using QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Services.Package;
using QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Services.Validation;
using QuareVel.JALROVEX.Communication.Model;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Timer.Contracts.Services;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.Encryption.Aes.Contracts.Services;
using QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Services.Dump;
using CommunicationChannelException = QuareVel.Device.Communication.Model.TransportLayer.CommunicationLayer.CommunicationChannelException;

namespace QuareVel.JALROVEX.Communication.ApplicationLayer.CommandManagement.Services
{
    internal class DeviceCommandExecutionService : IDeviceCommandExecutionService
    {
        #region Events

        public event EventHandler<DeviceCommandEventArgs>? CommandDataAvailable;

        #endregion
        #region Properties

        public Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel.ICommunicationChannelService?
            CommunicationChannelService
        {
            // Assigning null is rejected. A channel must be set before ExecuteAsync is called.
            set => _communicationChannelService = value ?? throw new InvalidOperationException();
        }

        #endregion
        #region Private Fields
        private 
            readonly Logger.Contracts.Services.ILogger _logger;
        private readonly string _logPrefix = "[DeviceCommandExecutionService]";
        /// <summary>
        /// The value -1 is not a real channel state, so the first state change that arrives always
        /// differs from it and is always processed.
        /// </summary>
        private Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel.CommunicationChannelState _lastCommunicationChannelState = (Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel.CommunicationChannelState)(-1);

        private readonly ICreateCommunicationRawDataService _communicationRawDataCreationService;
        private readonly ICreateBinaryDataPackageFromDeviceCommandService _commandDataPackageCreationService;
        private readonly ICreateBinaryBlockDataPackageService _packageCreationService;
        private readonly ICreateBinaryBlockResponsePackageService _packageResponseCreationService;
        private readonly IBinaryBlockDataPackageValidateService _dataPackageValidationService;
        private readonly IProvideRijndaelEncryptionService _symmetricEncryptionService;
        private readonly IProvideRijndaelEncryptionKeyService _symmetricEncryptionKeyService;
        private readonly ILogBinaryDataPackageService _logBinaryDataPackageService;
        private readonly IWatchdogFactoryService _watchdogFactoryService;
        private readonly Extensions.Contracts.Services.IProvideHexDumpService _hexDumpService;

        private Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel.ICommunicationChannelService? _communicationChannelService;

        private readonly object _receivedDataPackageInProcessLocker = new object();

        private byte[]? _communicationRawDataPackage;
        private BinaryBlockDataPackage[]? _allBinaryBlockDataPackagesToTransmit;
        private int _currentDataPackageNumber;
        private PackageState _lastDataPackageState;
        private int _maxDataPackageRetransmissionAttempts = 1;
        private int _dataPackageRetransmissionAttempts = 0;

        private DeviceCommand? _deviceCommand = null;
        private DeviceCommandState _currentDeviceCommandState;
        private readonly object _deviceCommandStateLocker = new();
        private List<byte>? _receivedDeviceCommandRawDataBuffer;
        private readonly object _receivedDeviceCommandRawDataBufferLocker = new();
        private IWatchdogService? _deviceCommandExecutionWatchDog;

        private CancellationToken _cancellationToken = default(CancellationToken);

        #endregion
        #region Constructor

        /// <summary>
        /// Creates a new instance of <see cref="DeviceCommandExecutionService"/> class.
        /// </summary>
        /// <param name="logFactoryService">The <see cref="Logger.Contracts.Services.ILogFactoryService"/> instance.</param>
        /// <param name="communicationRawDataCreationService">The <see cref="ICreateCommunicationRawDataService"/> instance.</param>
        /// <param name="packageCreationService">The <see cref="ICreateBinaryBlockDataPackageService"/> instance.</param>
        /// <param name="commandDataPackageCreationService">The <see cref="ICreateBinaryDataPackageFromDeviceCommandService"/> instance.</param>
        /// <param name="packageResponseCreationService">The <see cref="ICreateBinaryBlockResponsePackageService"/> instance.</param>
        /// <param name="dataPackageValidationService">The <see cref="IBinaryBlockDataPackageValidateService"/> instance.</param>
        /// <param name="symmetricEncryptionService">The <see cref="IProvideRijndaelEncryptionService"/> instance.</param>
        /// <param name="symmetricEncryptionKeyProviderService">The <see cref="IProvideRijndaelEncryptionKeyService"/> instance.</param>
        /// <param name="logBinaryDataPackageService">The <see cref="ILogBinaryDataPackageService"/> instance.</param>
        /// <param name="watchdogFactoryService">The <see cref="IWatchdogFactoryService"/> instance.</param>
        public DeviceCommandExecutionService(Logger.Contracts.Services.ILogFactoryService logFactoryService, ICreateCommunicationRawDataService communicationRawDataCreationService, ICreateBinaryDataPackageFromDeviceCommandService commandDataPackageCreationService, ICreateBinaryBlockDataPackageService packageCreationService, ICreateBinaryBlockResponsePackageService packageResponseCreationService, IBinaryBlockDataPackageValidateService dataPackageValidationService,
            IProvideRijndaelEncryptionService symmetricEncryptionService, IProvideRijndaelEncryptionKeyService symmetricEncryptionKeyProviderService, ILogBinaryDataPackageService logBinaryDataPackageService, IWatchdogFactoryService watchdogFactoryService, Extensions.Contracts.Services.IProvideHexDumpService hexDumpService)
        {
            if (logFactoryService == null)
                throw new ArgumentNullException(nameof(logFactoryService));

            _communicationRawDataCreationService = communicationRawDataCreationService ?? throw new ArgumentNullException(nameof(communicationRawDataCreationService));
            _commandDataPackageCreationService = commandDataPackageCreationService ?? throw new ArgumentNullException(nameof(commandDataPackageCreationService));
            _packageResponseCreationService = packageResponseCreationService ?? throw new ArgumentNullException(nameof(packageResponseCreationService));
            _packageCreationService = packageCreationService ?? throw new ArgumentNullException(nameof(packageCreationService));
            _dataPackageValidationService = dataPackageValidationService ?? throw new ArgumentNullException(nameof(dataPackageValidationService));
            _symmetricEncryptionService = symmetricEncryptionService ?? throw new ArgumentNullException(nameof(symmetricEncryptionService));
            _symmetricEncryptionKeyService = symmetricEncryptionKeyProviderService ?? throw new ArgumentNullException(nameof(symmetricEncryptionKeyProviderService));
            _logBinaryDataPackageService = logBinaryDataPackageService ?? throw new ArgumentNullException(nameof(logBinaryDataPackageService));
            _watchdogFactoryService = watchdogFactoryService ?? throw new ArgumentNullException(nameof(watchdogFactoryService));
            _hexDumpService = hexDumpService ?? throw new ArgumentNullException(nameof(hexDumpService));

            // The logger is created last, after every dependency has been checked for null.
            _logger = logFactoryService.Create(Constants.LoggerName);
        }
        #endregion
        #region Methods

        /// <summary>
        /// Executes the <paramref name="deviceCommand"/> asynchronously.
        /// </summary>
        /// <param name="deviceCommand">The <see cref="DeviceCommand"/> instance holding information about the command to execute.</param>
        /// <param name="cancellationToken">The <see cref="CancellationToken"/> instance to allow cancellations of the operation.</param>
        /// <returns>The awaitable <see cref="Task"/> instance.</returns>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="InvalidOperationException"></exception>
        public async Task ExecuteAsync(DeviceCommand deviceCommand, CancellationToken cancellationToken)
        {
            if (deviceCommand == null)
                throw new ArgumentNullException(nameof(deviceCommand));

            if (_communicationChannelService == null)
                throw new InvalidOperationException("Communication channel is not open!");

            try
            {
                _deviceCommand = deviceCommand;

                // The DTR signal is checked only when DTR control is enabled and the channel
                // supports that signal. If DTR is not set, the command ends before anything is
                // sent.
                if (_communicationChannelService.DeviceControlOptions.HasFlag(
                        Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel.DeviceControlOptions.DTRControlEnable)
                    && _communicationChannelService.SupportedCommunicationChannelSignals.HasFlag(
                        Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel.CommunicationChannelSignals.DataTerminalReady))
                {
                    if (!await _communicationChannelService.TryGetCommunicationChannelSignalAsync(
                            Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel.CommunicationChannelSignals.DataTerminalReady, cancellationToken))
                    {
                        SetDeviceCommandState(DeviceCommandState.CommunicationChannelIsNotAvailable);
                        return;
                    }
                }
                
                // The handlers are attached only for the time this command runs. The finally block
                // detaches them again, including after early returns and exceptions.
                _communicationChannelService.ChannelDataReceivedEventHandler += OnChannelDataReceived;
                _communicationChannelService.ChannelStateChangedEventHandler += OnCommunicationChannelStateChanged;
                _cancellationToken = cancellationToken;
                // The retry limit applies per block and comes from the command being executed.
                _maxDataPackageRetransmissionAttempts = _deviceCommand.MaximumNumberOfPackageRetransmissions;
                await ExecuteCommandAsync(cancellationToken);
            }
            finally
            {
                _communicationChannelService.ChannelDataReceivedEventHandler -= OnChannelDataReceived;
                _communicationChannelService.ChannelStateChangedEventHandler -= OnCommunicationChannelStateChanged;
            }
        }

        /// <summary>
        /// Determines how the command gets executed by the communication process.
        /// Creates binary data packages based on passed command and sends them to the device.
        /// Received responses (binary packages) included into result packages.
        /// </summary>
        /// <param name="cancellationToken">The <see cref="CancellationToken"/> to cancel async operations.</param>
        /// <returns>Returns the awaitable <see cref="Task" />.</returns>
        private async Task ExecuteCommandAsync(CancellationToken cancellationToken)
        {
            // Terminate watchdog to avoid timeouts
            // from previously executed commands.
            if (_deviceCommandExecutionWatchDog != null)
            {
                // A watchdog left over from an earlier command is stopped so that its timeout
                // cannot affect this command.
                _deviceCommandExecutionWatchDog.DeActivate();
                _deviceCommandExecutionWatchDog = null;
            }

            cancellationToken.ThrowIfCancellationRequested();

            SetDeviceCommandState(DeviceCommandState.Unknown);

            // Each command starts with an empty receive buffer.
            lock (_receivedDeviceCommandRawDataBufferLocker)
                _receivedDeviceCommandRawDataBuffer = new List<byte>();

            // DeviceRawDataPayLoad must not be null, because it is converted to an array without a
            // null check.
            if (!_commandDataPackageCreationService.TryCreate(_deviceCommand.ExecutionCommand, _deviceCommand.BlockSize, _deviceCommand.DeviceRawDataPayLoad!.ToArray(), _deviceCommand.IsPayLoadEncrypted, out BinaryBlockDataPackage[]? allBinaryBlockDataPackages))
            {
                SetDeviceCommandState(DeviceCommandState.Failed);
                return;
            }

            _allBinaryBlockDataPackagesToTransmit = allBinaryBlockDataPackages;

            // No data packages have been created so no communication is needed. Leaving method.
            if (!_allBinaryBlockDataPackagesToTransmit.Any())
                return;

            // Setting up communication
            _currentDataPackageNumber = 0;
            _dataPackageRetransmissionAttempts = 0;

            // This is the first block. When the package list is empty, the command returns without
            // sending anything.
            if (_currentDataPackageNumber >= _allBinaryBlockDataPackagesToTransmit.Length)
                return;

            BinaryBlockDataPackage? dataPackageToTransmit = _allBinaryBlockDataPackagesToTransmit[_currentDataPackageNumber];

            if (dataPackageToTransmit == null)
                return;

            _communicationRawDataPackage = _communicationRawDataCreationService.Create(dataPackageToTransmit);

            #region Dump to log

            _logBinaryDataPackageService.Log(dataPackageToTransmit, PackageRecipient.Device,
                _deviceCommand.IsPayLoadEncrypted);

            #endregion

            // The callback only flags the abort request. Canceled is not one of
            // the states the wait loop below keeps polling on, so cancelling makes that loop end
            // on its next 1 ms check. Sending the actual Abort package is left to
            // OnChannelDataReceived.
            cancellationToken.Register(() => { SetDeviceCommandState(DeviceCommandState.Canceled); });

            // Starting communication by transmitting first block of data.
            _deviceCommandExecutionWatchDog = _watchdogFactoryService.Create(_deviceCommand.FirstAcknowledgeTimeout,
                HandleChannelTimeout, reportTimeouts: true, autoReset: false);
            
            // The watchdog is activated before the first write, so a write that blocks is also
            // covered by the timeout.
            _deviceCommandExecutionWatchDog.Activate();
            
            if (_communicationRawDataPackage == null)
                return;

            Transmit(_communicationRawDataPackage);            

            try
            {
                // This task polls the state, which the data, timeout and cancellation handlers
                // change on other threads.
                await Task.Run(() =>
                {
                    // The loop keeps waiting only while the state is one of these six. Every other
                    // state ends the command, whether finished, failed, aborted by either side or
                    // channel lost. Any new state that means "still running" has to be added here,
                    // or the loop will stop early.
                    while (_currentDeviceCommandState == DeviceCommandState.Unknown ||
                           _currentDeviceCommandState == DeviceCommandState.SendingOut ||
                           _currentDeviceCommandState == DeviceCommandState.SentOut ||
                           _currentDeviceCommandState == DeviceCommandState.Acknowledged ||
                           _currentDeviceCommandState == DeviceCommandState.AbortingCommandExecution ||
                           _currentDeviceCommandState == DeviceCommandState.NotAcknowledged)
                    {
                        // Waiting until the command execution is completed or
                        // communication aborted.
                        // Checking every 1ms if state has changed.
                        Thread.Sleep(1);
                    }
                }, cancellationToken);
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failure while executing command");
                throw;
            }
            finally
            {
                if (_deviceCommandExecutionWatchDog != null)
                {
                    _deviceCommandExecutionWatchDog.DeActivate();
                    _deviceCommandExecutionWatchDog = null;
                }

                // The final state is always copied to the command, even when the wait ends with an
                // exception.
                _deviceCommand.ExecutionState = _currentDeviceCommandState;
            }

            // The optional pause after execution blocks the calling thread.
            if (_deviceCommand.WaitPeriodAfterExecution > 0)
                Thread.Sleep((int) _deviceCommand.WaitPeriodAfterExecution);
        }

        /// <summary>
        /// Transmits a data package based on the raw data presented. An Abort package still goes
        /// out once cancellation is requested; any other package is refused then.
        /// </summary>
        private void Transmit(byte[] rawDataPackage, bool isAbortPackage = false)
        {
            _logger.Debug($"{_logPrefix} Sending data package block.");

            try
            {
                SetDeviceCommandState(DeviceCommandState.SendingOut);

                if (_deviceCommandExecutionWatchDog != null)
                {
                    _logger.Debug($"{_logPrefix} Restarting watchdog before sending out data.");
                    _deviceCommandExecutionWatchDog.Restart();
                }
                
                if (!isAbortPackage)
                    _cancellationToken.ThrowIfCancellationRequested();
                _communicationChannelService!.Write(rawDataPackage);
                
                bool handleRetransmission = false;

                // While Write runs, the state can be changed from another thread, for example by
                // the watchdog timeout handler or an answer. Only if it is still SendingOut does
                // the command move on to waiting for an answer; check and write are one step
                // under the lock, so an answer arriving in between is not overwritten.
                lock (_deviceCommandStateLocker)
                {
                    if (_currentDeviceCommandState == DeviceCommandState.SendingOut)
                        SetDeviceCommandState(DeviceCommandState.SentOut);
                    else if (_currentDeviceCommandState == DeviceCommandState.CommunicationChannelIsNotAvailable)
                    {
                        _logger.Debug($"{_logPrefix} A timeout occurred while sending out data");

                        // A timeout has occurred while sending out data.
                        handleRetransmission = true;
                    }
                }

                if (handleRetransmission)
                {
                    // A timeout has occurred. Now checking if retransmission is enabled and retransmission attempts
                    // are available.
                    if (_maxDataPackageRetransmissionAttempts > 0)
                    {
                        _logger.Debug($"{_logPrefix} Retransmitting because of a timeout");
                        
                        // Attempt to retransmit a data package as response from channel hasn't
                        // be received in time.
                        if (_dataPackageRetransmissionAttempts < _maxDataPackageRetransmissionAttempts)
                        {
                            _dataPackageRetransmissionAttempts++;

                            Transmit(rawDataPackage, isAbortPackage);
                        }
                    }
                    else
                    {
                        _logger.Debug($"{_logPrefix} Retransmitting disabled");
                    }
                }
                        
            }
            catch (CommunicationChannelException communicationChannelException)
            {
                _logger.Error(communicationChannelException,
                    $"{_logPrefix} Failure while writing data to [{_communicationChannelService}]");
                // A write failure on the channel is reported as Failed. That state
                // ends the wait loop in ExecuteCommandAsync.
                SetDeviceCommandState(DeviceCommandState.Failed);
            }
        }

        /// <summary>
        /// Method creates a package response of type <paramref name="packageState" /> and sends it
        /// to the serial port.
        /// </summary>
        /// <param name="packageState">The <see cref="PackageState" /> to define response status code.</param>
        private void SendPackageResponse(PackageState packageState)
        {
            string commandToExecute = String.Empty;
            _lastDataPackageState = packageState;
            BinaryBlockDataPackage? binaryBlockDataPackage = null;

            // Abort responses are always built. Any other response is built only when there is a
            // block at the current index. Without one, binaryBlockDataPackage stays null and
            // nothing is sent.
            if (packageState != PackageState.CommunicationAborted)
            {
               if (_allBinaryBlockDataPackagesToTransmit is { Length: > 0 } && _allBinaryBlockDataPackagesToTransmit[_currentDataPackageNumber] != null)
               {
                   commandToExecute =
                       _allBinaryBlockDataPackagesToTransmit[_currentDataPackageNumber].Command!;
                   if (!_packageResponseCreationService.TryCreate(_deviceCommand.ExecutionCommand, packageState,
                           out binaryBlockDataPackage))
                       return;
               }
            }
            else if (!_packageResponseCreationService.TryCreate(_deviceCommand.ExecutionCommand, packageState,
                         out binaryBlockDataPackage))
                return;

            if (binaryBlockDataPackage == null)
            {
                _logger.Debug($"{_logPrefix} Request to send status to instrument refused because no command is active that requires to send an acknowledge");
                return;
            }

            if (packageState != PackageState.PackageAcknowledged && packageState != PackageState.PackageRequested)
                _logger.Debug(
                    $"{_communicationChannelService} Sending [{binaryBlockDataPackage.State}] data block for command [{commandToExecute}] (block [{_currentDataPackageNumber + 1}] of [{_allBinaryBlockDataPackagesToTransmit?.Length ?? 0}]) to instrument.");
            else
                _logger.Debug(
                    $"{_logPrefix} Sending [{binaryBlockDataPackage.State}] data block for command [{commandToExecute}] (block [{_currentDataPackageNumber + 1}] of [{_allBinaryBlockDataPackagesToTransmit?.Length ?? 0}]) to instrument.");

            #region Dump to log

            _logBinaryDataPackageService.Log(binaryBlockDataPackage, PackageRecipient.Device,
                _deviceCommand!.IsPayLoadEncrypted);

            #endregion

            byte[] convertedPackageResponse = _communicationRawDataCreationService.Create(binaryBlockDataPackage);

            Transmit(convertedPackageResponse, binaryBlockDataPackage.State == PackageState.CommunicationAborted);

            // If result state is send to communication channel then the instrument has to exit
            // the communication channel mode because it has been aborted from the PC side.
            if (binaryBlockDataPackage.State == PackageState.CommunicationAborted)
                SetDeviceCommandState(DeviceCommandState.Canceled);
        }

        private void OnChannelDataReceived(object? sender, ChannelDataReceivedEventArgs e)
        {
            // Once cancellation is requested, any incoming data is answered with an Abort package
            // instead of being processed.
            if (_cancellationToken.IsCancellationRequested)
            {
                SendPackageResponse(PackageState.CommunicationAborted);
                return;
            }

            if (_deviceCommandExecutionWatchDog != null)
            {
                _logger.Debug("{0} Restarting watchdog since data has been received.", _logPrefix);
                // The watchdog is restarted for any arrival, even empty data, using the timeout
                // that belongs to the current block.
                _deviceCommandExecutionWatchDog.Restart(GetCurrentAcknowledgeTimeout());
            }

            if (e?.RawData == null || !e.RawData.Any())
                return;

            string? commandName = _deviceCommand!.ExecutionCommand;
            string? commandDescription = _deviceCommand.Name;

            // Data that arrives after the command has reached a final state is logged and
            // discarded. It is not added to the buffer.
            if (_currentDeviceCommandState == DeviceCommandState.Failed
                || _currentDeviceCommandState == DeviceCommandState.Failed
                || _currentDeviceCommandState == DeviceCommandState.Performed
                || _currentDeviceCommandState == DeviceCommandState.CommunicationChannelIsNotAvailable)
            {
                if (_logger.IsDebugEnabled)
                {
                    StringBuilder message = new StringBuilder();
                    message.AppendFormat("The command {0} ({1}) has received data but is already marked as done (status {2}). ", commandDescription,
                        commandName, _currentDeviceCommandState);
                    message.AppendFormat("The following data won't be processed. Data Dump [{0}]",
                        _hexDumpService.GetHexDump(e.RawData));
                    _logger.Debug("{0} {1}", _logPrefix, message.ToString());
                }
                return;
            }

            // Incoming bytes are appended to the buffer because one package may arrive spread
            // across several events, or several packages may arrive in one event.
            lock (_receivedDeviceCommandRawDataBufferLocker)
                _receivedDeviceCommandRawDataBuffer?.AddRange(e.RawData);

            ProcessReceivedDataPackage();
        }
        
        /// <summary>
        /// Creates <see cref="BinaryBlockDataPackage" /> instances out of the contents
        /// received, validates them and processes them according to the validation result.
        /// </summary>
        private void ProcessReceivedDataPackage()
        {
            // This lock serialises processing when data events arrive on more than one thread.
            // Adding bytes to the buffer uses the separate buffer lock, so data can still be
            // appended while a package is being processed.
            lock (_receivedDataPackageInProcessLocker)
            {
                bool unprocessedPackagesExist = true;

                while (unprocessedPackagesExist)
                {
                    // No data available? Just ignore and return
                    if (_receivedDeviceCommandRawDataBuffer == null)
                        break;

                    if (_receivedDeviceCommandRawDataBuffer.Any() == false)
                        return;

                    string? commandName = _deviceCommand!.ExecutionCommand;
                    string? commandDescription = _deviceCommand.Name ?? "<Unknown>";

                    // Trying to convert buffered data to known data format and to create a
                    // valid result package out of it.
                    // In case of not enough data available or conversion failure, processing stops.
                    if (!_packageCreationService.TryCreate(_receivedDeviceCommandRawDataBuffer.ToArray(),
                            out BinaryBlockDataPackage? receivedDataPackage))
                        break;

                    if (receivedDataPackage == null)
                        return;

                    DataPackageValidationResult dataPackageValidationResult =
                        _dataPackageValidationService.Validate(_deviceCommand, receivedDataPackage,
                            incomingPackage: true);

                    #region Logging Data Packages

                    _logBinaryDataPackageService.Log(receivedDataPackage,
                        PackageRecipient.Pc,
                        _deviceCommand!.IsPayLoadEncrypted);

                    #endregion

                    switch (dataPackageValidationResult)
                    {
                        // The bytes are not removed here. The loop stops until the next data event
                        // adds more bytes.
                        case DataPackageValidationResult.NotEnoughData:
                        {
                            // Not enough data has been received so fat.
                            // Just ignore and return
                            unprocessedPackagesExist = false;
                            break;
                        }
                        case DataPackageValidationResult.ChecksumMismatch:
                        {
                            // The handler removes the package from the buffer. The loop then
                            // stops, so any remaining bytes wait for the next data event.
                            HandleChecksumMismatch(commandName, commandDescription, receivedDataPackage);
                            unprocessedPackagesExist = false;
                            break;
                        }
                        case DataPackageValidationResult.InvalidData:
                        {
                            HandleInvalidDataPackageReceived(commandName, commandDescription, receivedDataPackage);
                            unprocessedPackagesExist = false;
                            break;
                        }
                        // A debug message is removed from the buffer and the loop goes on, since a
                        // real answer may follow it in the same buffer.
                        case DataPackageValidationResult.DebugInformation:
                        {
                            // Remove any data from cache
                            CleanReceivingBuffer(receivedDataPackage);
                            
                            if (_logger.IsDebugEnabled)
                            {
                                string debugMessage =
                                    Encoding.ASCII.GetString(receivedDataPackage.PayLoad ?? new byte[0]).TrimEnd('\0');
                                _logger.Debug($"Received device debug message: " + debugMessage);
                            }
                            
                            // Restart watchdog to let the instrument
                            // send all remaining messages. The ASA/G-L instrument
                            // might be busy for a while before sending the actual response
                            // to pending command.
                            _deviceCommandExecutionWatchDog?.Restart(GetCurrentAcknowledgeTimeout());

                            break;
                        }
                        // This case does not set unprocessedPackagesExist to false. The loop
                        // continues with whatever bytes remain after this package.
                        case DataPackageValidationResult.Valid:
                        {
                            // Remove any data from cache
                            CleanReceivingBuffer(receivedDataPackage);

                            if (_logger.IsDebugEnabled)
                            {
                                StringBuilder message = new StringBuilder();
                                message.AppendFormat("{0} ", _logPrefix);
                                message.AppendFormat(
                                    "Received a valid data package while executing command {0} ({1}). ",
                                    commandDescription, commandName);
                                message.AppendFormat("Number of received blocks is {0}. ",
                                    receivedDataPackage.BlockNumber + 1);
                                message.AppendFormat(
                                    "The data package is in status {0} and has a block size of {1} bytes.",
                                    receivedDataPackage.State, receivedDataPackage.PayLoadSize);
                                _logger.Debug(message.ToString());
                            }

                            // The command type selects the handler. A type other than Send or
                            // Receive removes the package from the buffer without any further
                            // action.
                            if (_deviceCommand!.ExecutionCommandType == DeviceCommandType.SendingDataCommand)
                                HandleValidDataPackageInSendingCommandMode(receivedDataPackage);

                            if (_deviceCommand.ExecutionCommandType == DeviceCommandType.ReceivingDataCommand)
                                HandleValidDataPackageInReceivingCommandMode(receivedDataPackage);

                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Processes a data package with wrong checksum information.
        /// </summary>
        /// <param name="receivedDataPackage">
        /// The <see cref="BinaryBlockDataPackage" /> instance that bas been
        /// received from DUT.
        /// </param>
        /// <param name="commandName">The name of the command currently executed that caused the failure.</param>
        /// <param name="commandDescription">
        /// The name of the command currently executed that caused the
        /// failure.
        /// </param>
        private void HandleChecksumMismatch(string commandName, string commandDescription, 
            BinaryBlockDataPackage receivedDataPackage)
        {
            if (receivedDataPackage == null)
                throw new ArgumentNullException(nameof(receivedDataPackage));

            // Remove any data from cache
            CleanReceivingBuffer(receivedDataPackage);
            
            // The counter is increased before the comparison. With a maximum of 2, the first and
            // second bad packages each trigger a retransmission and the third aborts. With a
            // maximum of 0, the first bad package aborts at once.
            _dataPackageRetransmissionAttempts++;

            if (_dataPackageRetransmissionAttempts <= _maxDataPackageRetransmissionAttempts)
            {
                if (_logger.IsInfoEnabled)
                {
                    StringBuilder message = new StringBuilder();
                    message.AppendFormat("{0} ", _logPrefix);
                    message.AppendFormat("Received data package with wrong checksum while executing command {0} ({1}). ",
                        commandDescription, commandName);
                    message.AppendFormat("Starting retransmission {0}/{1} ", _dataPackageRetransmissionAttempts,
                        _maxDataPackageRetransmissionAttempts);
                    message.AppendFormat("for block {0}/{1}. ", receivedDataPackage.BlockNumber + 1,
                        receivedDataPackage.TotalBlocks);
                    message.AppendFormat("The current data package is in status {0} and has a block size of {1} bytes.",
                        receivedDataPackage.State, receivedDataPackage.PayLoadSize);
                    _logger.Info(message.ToString());
                }

                // Data received from instrument for currently active command.
                // Sending package state Retransmitting to request the package again.
                SendPackageResponse(PackageState.PackageNotAcknowledged);
            }
            else
            {
                if (_logger.IsErrorEnabled)
                {
                    StringBuilder message = new StringBuilder();
                    message.AppendFormat("{0} ", _logPrefix);
                    message.AppendFormat("Received data package with wrong checksum while executing command {0} ({1}). ",
                        commandDescription, commandName);
                    message.AppendFormat(
                        "The maximum number of {0} retransmission for this package has been reached. ",
                        _maxDataPackageRetransmissionAttempts);
                    message.AppendFormat(
                        "Requesting to abort communication. Last received data package has had status {0}.",
                        receivedDataPackage.State);
                    _logger.Error(message.ToString());
                }

                SendPackageResponse(PackageState.CommunicationAborted);
                SetDeviceCommandState(DeviceCommandState.Failed);
            }
        }
        
        /// <summary>
        /// Processes a data package with wrong data (i.e. invalid data header)
        /// </summary>
        /// <param name="commandName">The name of the command currently executed that caused the failure.</param>
        /// <param name="commandDescription">The name of the command currently executed that caused the failure.</param>
        /// <param name="receivedDataPackage">The <see cref="BinaryBlockDataPackage" /> instance that bas been received from DUT.</param>
        private void HandleInvalidDataPackageReceived(string commandName, string commandDescription, 
            BinaryBlockDataPackage receivedDataPackage)
        {
            if (receivedDataPackage == null)
                throw new ArgumentNullException(nameof(receivedDataPackage));

            // Remove any data from cache
            CleanReceivingBuffer(receivedDataPackage);
            
            // This uses the same counting as for checksum errors: the counter is increased first,
            // and the command aborts once it goes above the maximum.
            _dataPackageRetransmissionAttempts++;

            if (_dataPackageRetransmissionAttempts <= _maxDataPackageRetransmissionAttempts)
            {
                if (_logger.IsInfoEnabled)
                {
                    StringBuilder message = new StringBuilder();
                    message.AppendFormat("{0} ", _logPrefix);
                    message.AppendFormat(
                        "Received an invalid data package while executing command {0} ({1}). ",
                        commandDescription, commandName);
                    message.AppendFormat("Starting retransmission {0}/{1} ",
                        _dataPackageRetransmissionAttempts, _maxDataPackageRetransmissionAttempts);
                    message.AppendFormat("for block {0}/{1}. ", receivedDataPackage.BlockNumber + 1,
                        receivedDataPackage.TotalBlocks);
                    message.AppendFormat(
                        "The current data package is in status {0} and has a block size of {1} bytes.",
                        receivedDataPackage.State, receivedDataPackage.PayLoadSize);
                    _logger.Info(message.ToString());
                }

                // When in receive mode: Send a package response requesting
                // a retransmission of the data package.
                // When in send mode: Repeat sending the same command that was sent
                // earlier. Needs to be done to let the device recognize that the command
                // is still the one to be executed. State must not be send for data to send.
                if (_deviceCommand.ExecutionCommandType == DeviceCommandType.ReceivingDataCommand)
                {
                    // Data received from instrument for currently active command.
                    // Sending package state Retransmitting to request the package again.
                    SendPackageResponse(PackageState.PackageNotAcknowledged);
                }
                else if (_deviceCommand.ExecutionCommandType == DeviceCommandType.SendingDataCommand)
                {
                    // Reteansmitting requested knowing that an error had occurred.
                    // Repeating last send operation.
                    if (_allBinaryBlockDataPackagesToTransmit != null && _communicationRawDataPackage != null)
                        Transmit(_communicationRawDataPackage);
                }
            }
            else
            {
                if (_logger.IsErrorEnabled)
                {
                    StringBuilder message = new StringBuilder();
                    message.AppendFormat("{0} ", _logPrefix);
                    message.AppendFormat("Received an invalid data package while executing command {0} ({1}). ",
                        commandDescription, commandName);
                    message.AppendFormat(
                        "The maximum number of {0} retransmission for this package has been reached. ",
                        _maxDataPackageRetransmissionAttempts);
                    message.AppendFormat(
                        "Requesting to abort communication. Last received data package has had status {0}.",
                        receivedDataPackage.State);
                    _logger.Error(message.ToString());
                }

                SendPackageResponse(PackageState.CommunicationAborted);
                SetDeviceCommandState(DeviceCommandState.Failed);

                return;
            }
        }
        
        /// <summary>
        /// Evaluates how to proceed when a <see cref="BinaryBlockDataPackage" />
        /// has been received while instrument is in command send mode.
        /// Happens when a command shall get executed by sending instructions to the device
        /// to change settings. Now it has to be evaluated how to proceed according to whether
        /// if it is an acknowledge, timeout, transmitting, retransmitting, abort or any other event.
        /// </summary>
        /// <param name="dataPackageToProcess">The <see cref="BinaryBlockDataPackage" /> to process.</param>
        private void HandleValidDataPackageInSendingCommandMode(BinaryBlockDataPackage dataPackageToProcess)
        {
            if (dataPackageToProcess == null)
                throw new ArgumentNullException(nameof(dataPackageToProcess));

            switch (dataPackageToProcess.State)
            {
                case PackageState.PackageNotAcknowledged:
                {
                    // The instrument asked for the block again. The counter is increased before
                    // the check, so at most the maximum number of repeats are sent before the
                    // command fails.
                    _dataPackageRetransmissionAttempts++;

                    // _communicationRawDataPackage always holds the raw bytes of the block that
                    // was sent last, so a retransmission repeats exactly that block.
                    if (_dataPackageRetransmissionAttempts <= _maxDataPackageRetransmissionAttempts
                        && _communicationRawDataPackage != null)
                    {
                        Transmit(_communicationRawDataPackage);
                    }
                    else
                    {
                        _logger.Info(
                            $"{_logPrefix} PC is aborting communication due to retransmissions errors while exchanging block [{dataPackageToProcess.BlockNumber + 1}] of [{dataPackageToProcess.TotalBlocks}] play load size [{dataPackageToProcess.PayLoadSize}] [retransmission {_dataPackageRetransmissionAttempts}/{_maxDataPackageRetransmissionAttempts}]. Received status code for block is [{dataPackageToProcess.State}].");
                        SetDeviceCommandState(DeviceCommandState.Failed);
                        return;
                    }
                    break;
                }
                case PackageState.PackageAcknowledged:
                {
                    // An acknowledged block resets the retry budget, so every block gets the full
                    // number of retransmissions.
                    _dataPackageRetransmissionAttempts = 0;
                    _currentDataPackageNumber++;

                    // Only acknowledge transmitted with success. Processing payload if any.
                    if (dataPackageToProcess.PayLoad != null && dataPackageToProcess.PayLoad.Length != 0)
                    {
                        // An unencrypted payload is stored as it is. An encrypted one is decrypted
                        // with the IV and key held by the key service before it is stored.
                        if (!_deviceCommand!.IsPayLoadEncrypted)
                            _deviceCommand.ReceivedPayloadData.AddRange(dataPackageToProcess.PayLoad);
                        else if (dataPackageToProcess.PayLoad?.Any() ?? false)
                        {
                            try
                            {
                                byte[]? decryptedPayLoad = _symmetricEncryptionService.Decrypt(
                                    dataPackageToProcess.PayLoad,
                                    _symmetricEncryptionKeyService.Iv, _symmetricEncryptionKeyService.Key);

                                if (decryptedPayLoad?.Any() ?? false)
                                    _deviceCommand.ReceivedPayloadData.AddRange(decryptedPayLoad);
                            }
                            catch (Exception e)
                            {
                                _logger.Error(e, $"Failure while decrypting data");
                                // A decryption failure is passed on to the caller and leaves the
                                // command state unchanged.
                                throw;
                            }
                        }
                    }

                    // Here _currentDataPackageNumber has already been moved on to the next block.
                    // If it is still below the block count, there is more to send. Otherwise every
                    // block has been acknowledged.
                    if (_currentDataPackageNumber < (_allBinaryBlockDataPackagesToTransmit?.Length ?? 0))
                    {
                        if (_deviceCommandExecutionWatchDog != null)
                        {
                            // Restart the watchdog when the last block is about to send to
                            // change the acknowledge timeout to the last block acknowledge value.
                            if (_currentDataPackageNumber ==
                                ((_allBinaryBlockDataPackagesToTransmit?.Length ?? 0) - 1))
                                _deviceCommandExecutionWatchDog.Restart(GetCurrentAcknowledgeTimeout());
                        }

                        // Sending the next data package.
                        BinaryBlockDataPackage? binaryBlockDataPackage =
                            _allBinaryBlockDataPackagesToTransmit?[_currentDataPackageNumber];

                        if (binaryBlockDataPackage == null) 
                            break;

                        _communicationRawDataPackage = _communicationRawDataCreationService.Create(binaryBlockDataPackage);

                        #region Sending Data Package

                        _logBinaryDataPackageService.Log(binaryBlockDataPackage, PackageRecipient.Device,
                            _deviceCommand!.IsPayLoadEncrypted);

                        #endregion

                        Transmit(_communicationRawDataPackage);
                    }
                    else
                    {
                        // No more data to send.
                        // Raising event to let command sub-classes or callers know that
                        // the command has been processed.
                        _logger.Debug($"{_logPrefix} Command [{_deviceCommand.ExecutionCommand}] has been completed. Received data [{_hexDumpService.GetHexDump(_receivedDeviceCommandRawDataBuffer?.ToArray())}]");
                        // Subscribers are notified before the state becomes successful. An
                        // exception thrown by a subscriber here is not caught in this method.
                        CommandDataAvailable?.Invoke(this, new DeviceCommandEventArgs(_deviceCommand));
                        SetDeviceCommandState(DeviceCommandState.Performed);
                    }

                    break;
                }
                case PackageState.CommunicationAborted:
                {
                    _logger.Info(
                        $"{_logPrefix} Instrument is signaling an communication abort while exchanging block [{dataPackageToProcess.BlockNumber + 1}] of [{dataPackageToProcess.TotalBlocks}] block size [{dataPackageToProcess.PayLoadSize}] [retransmission {_dataPackageRetransmissionAttempts}/{_maxDataPackageRetransmissionAttempts}]. Received status code for block is [{dataPackageToProcess.State}].");
                    SetDeviceCommandState(DeviceCommandState.InstrumentAbort);
                    break;
                }
                case PackageState.DeviceProcessingHeartBeat:
                {
                    _logger.Debug(
                        $"{_logPrefix} Instrument is signaling that previous command is still processing command [{dataPackageToProcess.BlockNumber + 1}] of [{dataPackageToProcess.TotalBlocks}] block size [{dataPackageToProcess.PayLoadSize}] [retransmission {_dataPackageRetransmissionAttempts}/{_maxDataPackageRetransmissionAttempts}]. Received status code for block is [{dataPackageToProcess.State}].");
                    // Restarting watchdog when instrument is transmitting yet.
                    _deviceCommandExecutionWatchDog?.Restart(GetCurrentAcknowledgeTimeout());
                    break;
                }
                case PackageState.CommunicationKilled:
                {
                    _logger.Info(
                        $"{_logPrefix} Instrument is signaling that its about to shutdown an communication abort while exchanging block [{dataPackageToProcess.BlockNumber + 1}] of [{dataPackageToProcess.TotalBlocks}] block size [{dataPackageToProcess.PayLoadSize}] [retransmission {_dataPackageRetransmissionAttempts}/{_maxDataPackageRetransmissionAttempts}]. Received status code for block is [{dataPackageToProcess.State}].");
                    SetDeviceCommandState(DeviceCommandState.Failed);
                    break;
                }
                case PackageState.PackageRequested:
                {
                    // Instrument is requesting client to send commands.
                    // This state isn't supported yet and leads to the cancellation of the communication because it is not expected.
                    _logger.Info(
                        $"{_logPrefix} Stopping communication. Got a command request from instrument while exchanging block [{dataPackageToProcess.BlockNumber + 1}] of [{dataPackageToProcess.TotalBlocks}] block size [{dataPackageToProcess.PayLoadSize}] [retransmission {_dataPackageRetransmissionAttempts}/{_maxDataPackageRetransmissionAttempts}]. Received status code for block is [{dataPackageToProcess.State}]. A request from an instrument insn't supported.");
                    SetDeviceCommandState(DeviceCommandState.Failed);
                    break;
                }
            }
        }

        /// <summary>
        /// Evaluates how to proceed when a <see cref="BinaryBlockDataPackage" />
        /// has been received while instrument is in command receive mode.
        /// Happens when a command shall get executed receiving data.
        /// Now it has to be evaluated how to proceed according to whether
        /// if it is an acknowledge, timeout, transmitting, retransmitting, abort or any other event.
        /// </summary>
        /// <param name="receivedDataPackage">The <see cref="BinaryBlockDataPackage" /> to process.</param>
        private void HandleValidDataPackageInReceivingCommandMode(BinaryBlockDataPackage? receivedDataPackage)
        {
            if (receivedDataPackage == null)
                return;

            switch (receivedDataPackage.State)
            {
                case PackageState.PackageNotAcknowledged:
                {
                    // The instrument asks for a repeat. For any block before its last one, the
                    // block at the current index is sent again. For its last block, the last
                    // response state is repeated.
                    if (receivedDataPackage.BlockNumber < receivedDataPackage.TotalBlocks - 1)
                    {
                        BinaryBlockDataPackage? currentDataPackageBlock =
                            _allBinaryBlockDataPackagesToTransmit?[_currentDataPackageNumber];
                        if (currentDataPackageBlock == null) 
                            break;

                        #region Sending Data Package

                        _logBinaryDataPackageService.Log(currentDataPackageBlock, PackageRecipient.Device,
                            _deviceCommand!.IsPayLoadEncrypted);

                        #endregion

                        Transmit(_communicationRawDataCreationService.Create(currentDataPackageBlock));
                    }
                    else
                    {
                        // _lastDataPackageState is recorded in SendPackageResponse, so this
                        // repeats whatever response was sent to the instrument last.
                        SendPackageResponse(_lastDataPackageState);
                    }

                    break;
                }
                case PackageState.PackageAcknowledged:
                {
                    // For a block number inside the range 0 to TotalBlocks - 1, every acknowledged
                    // block is answered with an Acknowledge before its payload is stored.
                    if (receivedDataPackage.BlockNumber <= receivedDataPackage.TotalBlocks - 1)
                        SendPackageResponse(PackageState.PackageAcknowledged);

                    #region Processing Payload

                    if (!_deviceCommand!.IsPayLoadEncrypted && (receivedDataPackage.PayLoad?.Any() ?? false))
                        _deviceCommand.ReceivedPayloadData.AddRange(receivedDataPackage.PayLoad);
                    else if (receivedDataPackage.PayLoad?.Any() ?? false)
                    {
                        try
                        {
                            if (receivedDataPackage.PayLoad?.Any() ?? false)
                            {
                                byte[]? decryptedPayLoad = _symmetricEncryptionService.Decrypt(
                                    receivedDataPackage.PayLoad,
                                    _symmetricEncryptionKeyService.Iv, _symmetricEncryptionKeyService.Key);

                                if (decryptedPayLoad?.Any() ?? false)
                                    _deviceCommand.ReceivedPayloadData.AddRange(decryptedPayLoad);
                            }
                        }
                        catch (Exception e)
                        {
                            _logger.Error(e, $"Failure while decrypting data");
                            throw;
                        }
                    }
                    else
                        _deviceCommand.ReceivedPayloadData = new List<byte>();

                    #endregion

                    // Only the block numbered TotalBlocks - 1 completes a receive command. The
                    // watchdog is stopped first, so no timeout can fire while subscribers are
                    // being notified.
                    if (receivedDataPackage.BlockNumber == (receivedDataPackage.TotalBlocks - 1))
                    {
                        // Last block received, command has been executed successful.
                        if (_deviceCommandExecutionWatchDog != null)
                        {
                            _deviceCommandExecutionWatchDog.DeActivate();
                            _deviceCommandExecutionWatchDog = null;
                        }

                        if (CommandDataAvailable != null)
                            try
                            {
                                _logger.Debug("{0} Informing subscribers about new data.", _logPrefix);
                                CommandDataAvailable(this, new DeviceCommandEventArgs(_deviceCommand));
                            }
                            catch (Exception e)
                            {
                                _logger.Error(e, "{0} Failure while informing subscribers about command data.",
                                    _logPrefix);
                                // If a subscriber throws, the command ends as
                                // Failed instead of
                                // Performed.
                                SetDeviceCommandState(DeviceCommandState.Failed);
                                return;
                            }

                        SetDeviceCommandState(DeviceCommandState.Performed);
                    }

                    break;
                }
                case PackageState.CommunicationAborted:
                {
                    SetDeviceCommandState(DeviceCommandState.InstrumentAbort);
                    break;
                }
                case PackageState.CommunicationKilled:
                {
                    SetDeviceCommandState(DeviceCommandState.Failed);
                    break;
                }
                case PackageState.PackageRequested:
                {
                    // Instrument is requesting client to send commands.
                    // This state isn't supported yet and leads to the cancellation of the communication because it is not expected.
                    _logger.Info(
                        $"{_logPrefix} Stopping communication. Got a command request from instrument while exchanging block [{receivedDataPackage.BlockNumber + 1}] of [{receivedDataPackage.TotalBlocks}] block size [{receivedDataPackage.PayLoadSize}] [retransmission {_dataPackageRetransmissionAttempts}/{_maxDataPackageRetransmissionAttempts}]. Received status code for block is [{receivedDataPackage.State}]. A request from an instrument insn't supported.");
                    SetDeviceCommandState(DeviceCommandState.Failed);
                    break;
                }
            }
        }

        /// <summary>
        /// Processes the state changed event received from connected communication channel.
        /// Method is stopping the watchdog when channel indicates that it isn't ready.
        /// </summary>
        private void OnCommunicationChannelStateChanged(
            object? sender,
            Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel.ChannelStateEventArgs? e)
        {
            if (e == null)
                return;

            // Repeated reports of the same state are ignored.
            if (_lastCommunicationChannelState == e.State)
                return;

            _lastCommunicationChannelState = e.State;

            switch (e.State)
            {
                case Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel.CommunicationChannelState.Open:
                {
                    // The handlers are attached again only when the channel reports Open but is
                    // not yet ready.
                    if (!_communicationChannelService!.IsReady)
                    {
                        _communicationChannelService.ChannelDataReceivedEventHandler +=
                            OnChannelDataReceived;
                        _communicationChannelService.ChannelStateChangedEventHandler +=
                            OnCommunicationChannelStateChanged;
                    }

                    break;
                }
                default:
                {
                    // For any other state, the handlers are detached only when the channel reports
                    // that it is not ready.
                    if (!_communicationChannelService!.IsReady)
                    {
                        _communicationChannelService.ChannelDataReceivedEventHandler -=
                            OnChannelDataReceived;
                        _communicationChannelService.ChannelStateChangedEventHandler -=
                            OnCommunicationChannelStateChanged;
                    }

                    break;
                }
            }

            // Whenever the channel reports that it is not ready, the watchdog is stopped and
            // dropped, so no timeout fires against a channel that is gone.
            if (_communicationChannelService is { IsReady: false } && _deviceCommandExecutionWatchDog != null)
            {
                _deviceCommandExecutionWatchDog.DeActivate();
                _deviceCommandExecutionWatchDog = null;
            }
        }

        private void HandleChannelTimeout()
        {
            try
            {
                Guid? watchDogGuid = _deviceCommandExecutionWatchDog?.Id ?? Guid.Empty;
                _logger.Error(
                    $"{_logPrefix} Watchdog [{watchDogGuid}] detected a timeout for command [{_deviceCommand!.Name}] running on communication channel.");

                // A timeout while the channel is not ready ends the command as
                // CommunicationChannelIsNotAvailable without any retransmission.
                if (!_communicationChannelService!.IsReady)
                {
                    // communication channel is unavailable.
                    // Stopping watch dog with failure-free abortion of command execution.
                    _deviceCommandExecutionWatchDog?.DeActivate();
                    SetDeviceCommandState(DeviceCommandState.CommunicationChannelIsNotAvailable);
                    return;
                }

                // Communication channel is available. This channel event is directly related to
                // the command instance will be executed.
                // Now it has to be decided how to handle that event.
                // In case of an instrument, a transmission to the instrument will be made
                // executing the transmission retransmission handling.
                if (_deviceCommand!.ExecutionCommandType == DeviceCommandType.SendingDataCommand)
                {
                    // Restart timer to be prepared for the next block
                    if (_deviceCommandExecutionWatchDog != null)
                        _deviceCommandExecutionWatchDog.Restart(GetCurrentAcknowledgeTimeout());

                    // The timeout uses the same retry counter as checksum errors and invalid
                    // packages, so all of them count against one shared maximum per block.
                    _dataPackageRetransmissionAttempts++;

                    string commandName = _deviceCommand.ExecutionCommand;
                    string commandDescription = _deviceCommand.Name;

                    if (_dataPackageRetransmissionAttempts <= _maxDataPackageRetransmissionAttempts)
                    {
                        if (_logger.IsInfoEnabled)
                        {
                            StringBuilder message = new StringBuilder();
                            message.AppendFormat("{0} ", _logPrefix);
                            message.AppendFormat(
                                "Received incomplete data package while executing command {0} ({1}). ",
                                commandDescription, commandName);
                            message.AppendFormat("Starting retransmission {0}/{1} ",
                                _dataPackageRetransmissionAttempts, _maxDataPackageRetransmissionAttempts);
                            _logger.Info(message.ToString());
                        }

                        // Simply retransmitting package
                        if (_communicationRawDataPackage != null)
                            Transmit(_communicationRawDataPackage);
                    }
                    else
                    {
                        if (_logger.IsErrorEnabled)
                        {
                            StringBuilder message = new StringBuilder();
                            message.AppendFormat("{0} ", _logPrefix);
                            message.AppendFormat(
                                "Received data package with wrong checksum while executing command {0} ({1}). ",
                                commandDescription, commandName);
                            message.AppendFormat(
                                "The maximum number of {0} retransmission for this package has been reached. ",
                                _maxDataPackageRetransmissionAttempts);
                            _logger.Error(message.ToString());
                        }

                        // Stopping watchdog to not recevie further events.
                        _deviceCommandExecutionWatchDog?.DeActivate();
                        // When retries run out, the command ends as
                        // CommunicationChannelIsNotAvailable, which stops the wait loop.
                        SetDeviceCommandState(DeviceCommandState.CommunicationChannelIsNotAvailable);
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "{0} A failure occurred while handling watch dog timeout. Stopping watch dog...",
                    _logPrefix);
                _deviceCommandExecutionWatchDog?.DeActivate();
                throw;
            }
        }

        #endregion
        #region Dispose pattern

        /// <inheritdoc/>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Called to clean up references
        /// </summary>
        /// <param name="disposing">
        /// Set to <see langword="true"/> if called via <see cref="Dispose"/> method,
        /// <see langword="false"/> if called from destructor.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // Only the unsubscribing needs doing, and only when Dispose is called directly.
            if (!disposing)
                return;

            // Dispose requires a channel to have been set, because _communicationChannelService is
            // dereferenced without a null check.
            _communicationChannelService!.ChannelDataReceivedEventHandler -= OnChannelDataReceived;
            _communicationChannelService.ChannelStateChangedEventHandler -= OnCommunicationChannelStateChanged;
        }

        #endregion
        #region Helpers
        
        private void SetDeviceCommandState(DeviceCommandState deviceCommandState)
        {
            // The comparison is made outside the lock. Setting the same state twice is ignored and
            // produces no log line.
            if (_currentDeviceCommandState.Equals(deviceCommandState))
                return;
            
            _logger.Debug(
                $"{_logPrefix} Changing command state from [{_currentDeviceCommandState}] to [{deviceCommandState}] for command [{_deviceCommand!.ExecutionCommand}]");

            // The lock makes the write of the state an exclusive operation. Readers elsewhere read
            // the field without taking this lock.
            lock (_deviceCommandStateLocker)
                _currentDeviceCommandState = deviceCommandState;
        }
        
        /// <summary>
        /// Block index 0 is checked first, so a command with a single block always uses
        /// FirstAcknowledgeTimeout, even though that block is also the last one.
        /// </summary>
        private int GetCurrentAcknowledgeTimeout()
        {
            if (_currentDataPackageNumber == 0)
                return _deviceCommand!.FirstAcknowledgeTimeout;
            
            // The last block (index Length - 1) gets LastAcknowledgeTimeout, and every block in
            // between gets AcknowledgeTimeout. For example, with 4 blocks, index 0 uses First,
            // indexes 1 and 2 use AcknowledgeTimeout, and index 3 uses Last.
            if (_allBinaryBlockDataPackagesToTransmit != null 
                && _currentDataPackageNumber == _allBinaryBlockDataPackagesToTransmit.Length - 1)
                return _deviceCommand!.LastAcknowledgeTimeout;

            return _deviceCommand!.AcknowledgeTimeout;
        }
        
        private void CleanReceivingBuffer(BinaryBlockDataPackage? binaryBlockDataPackage)
        {
            if (binaryBlockDataPackage == null)
                return;
            
            // A processed package takes up its header plus its payload at the front of the buffer.
            // For example, with a payload of 10 bytes the first TransmissionHeaderSize + 10 bytes
            // are removed. Any bytes after them belong to the next package and stay in place.
            int numberOfBytesToClean = BinaryBlockDataPackage.TransmissionHeaderSize + binaryBlockDataPackage.PayLoadSize;

            lock (_receivedDeviceCommandRawDataBufferLocker)
            {
                // The count is capped at the bytes actually buffered, so RemoveRange never goes
                // past the end of the buffer. A package that claims more bytes than were received
                // simply empties the buffer.
                numberOfBytesToClean = Math.Min(numberOfBytesToClean, _receivedDeviceCommandRawDataBuffer?.Count ?? 0);

                if (numberOfBytesToClean > 0)
                    _receivedDeviceCommandRawDataBuffer?.RemoveRange(0, numberOfBytesToClean);
            }
        }
        #endregion
    }
}
