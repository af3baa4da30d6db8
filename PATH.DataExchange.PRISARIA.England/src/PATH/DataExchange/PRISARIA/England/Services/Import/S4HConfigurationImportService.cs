using System;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.PRISARIA.England;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.FileSystem.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using PATH.DataExchange.PRISARIA.England.Contracts.Model;
using PATH.DataExchange.PRISARIA.England.Contracts.Services.Communication;
using PATH.DataExchange.PRISARIA.England.Contracts.Services.Import;
using PATH.DataExchange.PRISARIA.England.Model;
using PATH.DataExchange.PRISARIA.England.ResourceFiles;
using static QuareVel.Signatures;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace PATH.DataExchange.PRISARIA.England.Services.Import
{
    #region using directives

    #endregion

    /// <summary>
    /// Implements the <see cref="IProvideS4HConfigurationImportService" />
    /// functionality.
    /// </summary>
    internal class S4HConfigurationImportService :
        IProvideS4HConfigurationImportService
    {
        #region construction

        /// <summary>
        /// Creates a new instance of the <see cref="S4HConfigurationImportService" /> type.
        /// </summary>
        /// <param name="logFactoryService">The log factory service. Must not be <c>null</c>.</param>
        /// <param name="receiveS4HConfigurationService">The S4H configuration receive service. Must not be <c>null</c>.</param>
        /// <param name="s4HSiteImportService">The S4H site import service. Must not be <c>null</c>.</param>
        /// <param name="s4HUserImportService">The S4H user import service. Must not be <c>null</c>.</param>
        /// <param name="s4HInstrumentImportService">The S4H instrument import service. Must not be <c>null</c>.</param>
        /// <param name="s4HRiskIndicatorImportService">The S4H risk indicator import service. Must not be <c>null</c>.</param>
        /// <param name="s4HMessageDeserializationService">The S4H message deserialization service. Must not be <c>null</c>.</param>
        /// <param name="dataStoreFactoryService">The data store factory service. Must not be <c>null</c>.</param>
        /// <param name="fileSystemOperationsService">The file system operations service. Must not be <c>null</c>.</param>
        
        public S4HConfigurationImportService(
            ILogFactoryService logFactoryService,
            IReceiveS4HConfigurationService receiveS4HConfigurationService,
            IProvideS4HSiteDataImportService s4HSiteImportService,
            IProvideS4HImportUsersService s4HUserImportService,
            IProvideS4HInstrumentImportService s4HInstrumentImportService,
            IImportS4HRiskIndicatorsService s4HRiskIndicatorImportService,
            IDeserializeS4HMessageService s4HMessageDeserializationService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            IProvideFileSystemOperationsService fileSystemOperationsService)
        {
            // Only the logger factory is dereferenced here; the other services are stored as given
            // and are first used when an import runs.
            _receiveS4HConfigurationService = receiveS4HConfigurationService;
            _s4HSiteImportService = s4HSiteImportService;
            _s4HUserImportService = s4HUserImportService;
            _s4HInstrumentImportService = s4HInstrumentImportService;
            _s4HRiskIndicatorImportService = s4HRiskIndicatorImportService;
            _s4HMessageDeserializationService = s4HMessageDeserializationService;
            _dataStoreFactoryService = dataStoreFactoryService;
            _fileSystemOperationsService = fileSystemOperationsService;
            // The logger is created last, so a null log factory throws only after every other
            // field has been assigned.
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion

        #region IProvideS4HConfigurationImportService interface functions

        /// <summary>
        /// Synchronous entry point. A configured local file takes precedence over the remote
        /// receive, and the remote receive is never attempted once the file was used.
        /// </summary>
        public bool ImportConfiguration(IS4HDataExchangeContext dataExchangeContext)
        {
            if (dataExchangeContext == null)
                throw new ArgumentNullException(nameof(dataExchangeContext));

            (bool configFreFile, bool okFromFile) = ImportConfigurationFromFile(dataExchangeContext);
            // When the file path is set and the file exists, its import result is final, even if
            // it is false, and the remote fallback is skipped.
            if (configFreFile)
                return okFromFile;

            (bool resultOk, var receivedS4HConfigurationData) = _receiveS4HConfigurationService.ReceiveConfigurationAsync(dataExchangeContext, CancellationToken.None).Result;

            // A failed receive returns false before processing, so no transaction is ever opened
            // for it.
            if (resultOk)
                resultOk = ProcessConfiguration(dataExchangeContext, receivedS4HConfigurationData);

            return resultOk;
        }

        /// <summary>
        /// Async counterpart of ImportConfiguration. The cancellation token is accepted but not
        /// forwarded; the receive call always gets CancellationToken.None.
        /// </summary>
        public async Task<bool> ImportConfigurationAsync(IS4HDataExchangeContext dataExchangeContext, CancellationToken cancellationToken)
        {
            if (dataExchangeContext == null)
                throw new ArgumentNullException(nameof(dataExchangeContext));

            (bool configFreFile, bool okFromFile) = ImportConfigurationFromFile(dataExchangeContext);
            // Same precedence as the synchronous path: the file result wins over any remote
            // receive.
            if (configFreFile)
                return okFromFile;

            var (resultOk, receivedS4HConfigurationData) = await _receiveS4HConfigurationService.ReceiveConfigurationAsync(dataExchangeContext, CancellationToken.None);

            if (resultOk)
                resultOk = ProcessConfiguration(dataExchangeContext, receivedS4HConfigurationData);

            return resultOk;
        }

        #endregion

        #region non-interface functions

        /// <summary>
        /// Returns (configFromFile, okFromFile). configFromFile is false only when no path is
        /// configured or no file exists at that path, and in that case okFromFile carries no
        /// meaning.
        /// </summary>
        private (bool configFromFile, bool okFromFile) ImportConfigurationFromFile(IS4HDataExchangeContext dataExchangeContext)
        {
            if (dataExchangeContext == null)
                throw new ArgumentNullException(nameof(dataExchangeContext));

            var configFileSource = dataExchangeContext.PluginOptions.LoadConfigFromFile;

            // A missing file is treated as "no file configured" rather than as an error, so the
            // caller silently falls back to the remote source.
            if (string.IsNullOrEmpty(configFileSource) || !_fileSystemOperationsService.DoesFileExist(configFileSource))
                return (false, false);

            try
            {
                _logger.Info("Taking eSP configuration from file {0}", configFileSource);
                // Reads the file directly through System.IO, not through the file system service
                // that was used for the existence check above.
                string s4hConfigXml = File.ReadAllText(configFileSource);

                var s4hConfiguration = _s4HMessageDeserializationService.Deserialize<espSyncAllResponse>(s4hConfigXml);

                // ProcessConfiguration catches its own exceptions and returns false for them, so
                // the catch below sees mainly read or deserialization failures.
                var importResultOk = ProcessConfiguration(dataExchangeContext, s4hConfiguration);

                return (true, importResultOk);
            }
            catch(Exception e)
            {
                _logger.Error(e, "Failure reading test config from file.");
                // Unlike the remote path, a failure here throws a DataExchangeException instead of
                // returning false, and the original exception is kept as the inner exception.
                throw new DataExchangeException(EspResources.Esp_CommunicationFailure, e);
            }
        }
        
        /// <summary>
        /// Applies a deserialized configuration inside one data store transaction. It returns false
        /// for null data, for a non-OK request result, for any failing sub-import, and for any
        /// exception; nothing is committed in those cases.
        /// </summary>
        private bool ProcessConfiguration(
            IS4HDataExchangeContext dataExchangeContext,
            espSyncAllResponse receivedS4HConfigurationData)
        {
            if (dataExchangeContext == null)
                throw new ArgumentNullException(nameof(dataExchangeContext));

            // A null payload counts as a plain failure: nothing is tracked and nothing is logged.
            if (receivedS4HConfigurationData == null)
                return false;

            try
            {
                if(receivedS4HConfigurationData.RequestResult != Command.RequestOk)
                {
                    _logger.Error($"Invalid configuration: {receivedS4HConfigurationData.RequestResult}; {receivedS4HConfigurationData.FailureReason}");
                    // FailureReason may be null, so a resource placeholder text is substituted to
                    // keep the tracked message readable.
                    var failureReason = receivedS4HConfigurationData.FailureReason ?? $"[{EspResources.Esp_NoFailureReasonGiven}]";
                    dataExchangeContext.TrackingService.TrackMessage(dataExchangeContext, EspDataExchangeMessageCategory.BadConfiguration, $"TransmissionId: {receivedS4HConfigurationData.MessageRef}{Environment.NewLine}Failure reason: {failureReason}");
                    return false;
                }

                // start a transaction scope on the data store here as all data access within
                // the (sub) services below will be conducted from other data context instances.
                // therefore, starting the transaction here is essential to ensure that the
                // entire configuration update is performed *atomically* (see #2625).
                var dataStore = _dataStoreFactoryService.Get<IProvideDataStoreService>(DataStoreConfigurations);
                // This flag is set only after Commit returns. Every early return and every
                // exception therefore triggers the rollback in the finally block.
                bool importCommitted = false;
                try
                {
                    // The transaction must be started before any sub-import writes data, or the
                    // earlier steps could not be rolled back when a later step fails.
                    dataStore.StartTransaction();

                    // configuration of sites and locations needs to be processed first, as instruments
                    // are typically tied to a site and might also refer to locations.
                    (bool importResultOk, Guid homeSiteId) = _s4HSiteImportService.ImportSiteFacilityAndLocationTypes(dataExchangeContext, receivedS4HConfigurationData);
                    if (!importResultOk)
                        return false;

                    // The home site id is stored on the context before the later steps run, so
                    // subsequent services can read it from there.
                    dataExchangeContext.HomeSiteId = homeSiteId;

                    // the user import needs the list of facilities to make sure that all users
                    // levels are pointing to existing facilities.
                    bool userImportOk = _s4HUserImportService.ImportUsers(dataExchangeContext, receivedS4HConfigurationData);
                    if (!userImportOk)
                        return false;

                    // instruments depend on sites and will require a default site in case
                    // no explicit site has been declared within eSP
                    bool instrumentImportOk = _s4HInstrumentImportService.ImportInstruments(dataExchangeContext, receivedS4HConfigurationData, homeSiteId);
                    if (!instrumentImportOk)
                        return false;

                    // the risk indicator and recommendation actions depend on instruments
                    var riskImportOk = _s4HRiskIndicatorImportService.ImportRiskIndicators(dataExchangeContext, receivedS4HConfigurationData);
                    if(!riskImportOk)
                    {
                        return false;
                    }

                    // Commit happens only after all four imports succeed. If Commit itself throws,
                    // the flag stays false and Rollback is attempted.
                    dataStore.Commit();
                    importCommitted = true;
                }
                finally
                {
                    // Rollback runs inside the outer try, so an exception thrown by Rollback is
                    // also logged and turned into a false result.
                    if (!importCommitted)
                        dataStore.Rollback();
                }
            }
            catch (Exception e)
            {
                // Any exception, including a ArgumentNullException from a sub-service, is reduced
                // to a false return here and is never rethrown to the caller.
                _logger.Error(e, "S4H: configuration import failed.");
                return false;
            }

            return true;
        }

        #endregion

        #region fields


        private readonly IReceiveS4HConfigurationService _receiveS4HConfigurationService;
        private readonly IProvideS4HSiteDataImportService _s4HSiteImportService;
        private readonly IProvideS4HImportUsersService _s4HUserImportService;
        private readonly IProvideS4HInstrumentImportService _s4HInstrumentImportService;
        private readonly IImportS4HRiskIndicatorsService _s4HRiskIndicatorImportService;
        private readonly IDeserializeS4HMessageService _s4HMessageDeserializationService;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly IProvideFileSystemOperationsService _fileSystemOperationsService;

        /// <summary>
        /// The logger service to be used.
        /// </summary>
        private readonly ILogger _logger;

        #endregion
    }
}
