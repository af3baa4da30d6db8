using System.Text;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.DataExchange.PRISARIA.England;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Serialization.Contracts.Services;
using QuareVel.Serialization.Json.Contracts.Services;
using QuareVel.TagManagement.Contracts.Services.PredefinedTagAssociations;
using QuareVel.TagManagement.Model;
using QuareVel.UserManagement.Contracts.Services;
using PATH.DataExchange.PRISARIA.England.Contracts.Model;
using PATH.DataExchange.PRISARIA.England.Contracts.Services.Export;
using PATH.DataExchange.PRISARIA.England.Model;
using PATH.DataExchange.PRISARIA.England.Model.Internals;

namespace PATH.DataExchange.PRISARIA.England.Services.Export.ExportDataTracking
{
    /// <summary>
    /// Represents the service used to track the data exchange with the S4H infrastructure.
    /// </summary>
    internal class TrackFailedDataExchangeByTestTagService : ITrackS4HDataExchangeService
    {
        #region Fields

        // services
        private readonly QuareVel.Logger.Contracts.Services.ILogger _logger;
        private readonly IAddPredefinedTagAssociationService _addPredefinedCommentAssociationService;
        private readonly IUserManagementSystemInformationService _userManagementInformationService;
        private readonly IProvideStringBuilderExtensionsService _stringBuilderService;
        private readonly IProvideJsonSerializationService<byte[]> _jsonSerializationService;

        /// <summary>
        /// Shows if the service has been initialized.
        /// </summary>
        private bool _isInitialized;

        /// <summary>
        /// Holds the instance of the current user account identifier.
        /// </summary>
        private Guid? _currentUserId;

        // locker
        private readonly object _initializationLocker = new object();

        #endregion

        #region  Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackFailedDataExchangeByTestTagService" /> class.
        /// </summary>
        /// <param name="logFactoryService">An instance of <see cref="QuareVel.Logger.Contracts.Services.ILogFactoryService" />.</param>
        /// <param name="addPredefinedCommentAssociationService">The service used to add predefined tag associations.</param>
        /// <param name="userManagementInformationService">The service providing the current user authentication information.</param>
        /// <param name="stringBuilderService">Provides extensions on <see cref="StringBuilder" />.</param>
        /// <param name="jsonSerializationService">Provides JSON serialization.</param>
        /// <exception cref="ArgumentNullException">
        /// When parameter logFactoryService is null.
        /// or
        /// When the parameter addPredefinedCommentAssociationService is null.
        /// or
        /// When the parameter userManagementInformationService is null.
        /// </exception>
        public TrackFailedDataExchangeByTestTagService(ILogFactoryService logFactoryService, IAddPredefinedTagAssociationService addPredefinedCommentAssociationService, IUserManagementSystemInformationService userManagementInformationService, IProvideStringBuilderExtensionsService stringBuilderService, IProvideJsonSerializationService<byte[]> jsonSerializationService)
        {
            // The log factory is only used to create the logger and is not kept, so it needs its
            // own null check rather than the ?? pattern.
            if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));

            _addPredefinedCommentAssociationService = addPredefinedCommentAssociationService ?? throw new ArgumentNullException(nameof(addPredefinedCommentAssociationService));
            _userManagementInformationService = userManagementInformationService ?? throw new ArgumentNullException(nameof(userManagementInformationService));
            _stringBuilderService = stringBuilderService ?? throw new ArgumentNullException(nameof(stringBuilderService));
            _jsonSerializationService = jsonSerializationService ?? throw new ArgumentNullException(nameof(jsonSerializationService));

            // The logger is created only after every dependency check has passed.
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion

        #region Implementation of ITrackS4HDataExchangeService

        /// <summary>
        /// Raises operations when the S4H data exchange session was started.
        /// </summary>
        /// <param name="dataExchangeContext">Provide access to the data exchange context.</param>
        public void Start(IS4HDataExchangeContext dataExchangeContext)
        {
        }

        /// <summary>
        /// Raises operations when the S4H data exchange session was submitted successfully.
        /// </summary>
        /// <param name="dataExchangeContext">Provide access to the data exchange context.</param>
        public void Submit(IS4HDataExchangeContext dataExchangeContext)
        {
            // do nothing
        }

        /// <summary>
        /// Tracks a local test successfully.
        /// </summary>
        /// <param name="dataExchangeContext">A reference of <see cref="IS4HDataExchangeContext"/>.</param>
        /// <param name="localExportPatient">A reference of <see cref="LocalExportPatientCandidate"/>.</param>
        /// <param name="localTest">A reference of <see cref="AudiologyTestInformation"/>.</param>
        /// <param name="s4HTestRecords">A reference of <see cref="eSPTestResults"/>.</param>
        /// <param name="s4HTransmissionId">Specifies the S4H assigned transmission identifier.</param>
        public void TrackTestExportSuccessfully(IS4HDataExchangeContext dataExchangeContext, LocalExportPatientCandidate localExportPatient, AudiologyTestInformation localTest, eSPTestResults s4HTestRecords, Guid s4HTransmissionId)
        {
            // noop
        }

        /// <summary>
        /// Tracks the local test failed by adding the tag for eSP data exchange failed to the test.
        /// </summary>
        /// <param name="dataExchangeContext">A reference of <see cref="IS4HDataExchangeContext"/>.</param>
        /// <param name="localExportPatient">A reference of <see cref="LocalExportPatientCandidate"/>.</param>
        /// <param name="localTest">A reference of <see cref="AudiologyTestInformation"/>.</param>
        /// <param name="s4HTestRecords">A reference of <see cref="eSPTestResults"/>.</param>
        /// <param name="s4HTransmissionId">Specifies the S4H assigned transmission identifier.</param>
        /// <param name="failureDescription">Specifies the transmission message in textual format.</param>
        /// <param name="additionalTagDataType">Specifies the additional tag data type.</param>
        /// <param name="additionalTagData">Specifies the additional tag data to be included within the audiology test.</param>
        /// <param name="additionalTagDataChecksum">Specifies the checksum that represents the tag data.</param>
        public void TrackTestExportFailed(IS4HDataExchangeContext dataExchangeContext, LocalExportPatientCandidate localExportPatient, AudiologyTestInformation localTest, eSPTestResults s4HTestRecords, Guid? s4HTransmissionId, string failureDescription, Guid? additionalTagDataType = null, byte[]? additionalTagData = null, Guid? additionalTagDataChecksum = null)
        {
            // Initialize runs first, so the user id on the tag comes from whoever was
            // authenticated at this instance's first call. Later user changes are not picked up.
            // If Initialize throws, the failure does not pass through the catch below and is not
            // logged here.
            Initialize();

            try
            {
                // Build description
                string prefix = string.Empty;
                // The first text entry gets an empty prefix. Every entry after it is joined with a
                // newline, so the tag reads, for example, "S4H Message ID: <id>" on one line and
                // "Failure: timeout" on the next.
                string separator = Environment.NewLine;

                StringBuilder builder = new StringBuilder();

                // When there is no transmission id, the description starts directly with the
                // failure text.
                if (s4HTransmissionId.HasValue)
                {
                    _stringBuilderService.AppendWithPrefix(builder, prefix, $"S4H Message ID: {s4HTransmissionId}");
                    // From here on, later entries start on a new line.
                    prefix = separator;
                }

                // Null or whitespace-only failure text is left out. If there is also no
                // transmission id, the description is an empty string, and the tag is still added.
                if (!String.IsNullOrWhiteSpace(failureDescription))
                {
                    _stringBuilderService.AppendWithSeparator(builder, prefix, $"Failure: {failureDescription}");
                }

                // Save additional information as tag data
                byte[]? tagData = null;
                Guid? tagDataType = null;
                // Extra data is stored only when both the bytes and their type are given.
                // Otherwise the tag data and its type stay null. The checksum is passed on either
                // way.
                if (additionalTagData != null && additionalTagDataType.HasValue)
                {
                    // The caller's bytes are wrapped in an envelope that also holds the
                    // transmission id and failure text. The caller's data type travels inside the
                    // envelope as ExtendedDataType.
                    S4HAdditionalTransferInformation information = new S4HAdditionalTransferInformation()
                    {
                        S4HTransmissionId = s4HTransmissionId,
                        S4HTransmissionResultDescription = failureDescription, 
                        ExtendedDataType = additionalTagDataType,
                        ExtendedData = additionalTagData
                    };
                    // The tag data is the JSON of the envelope, not the caller's raw bytes.
                    tagData = _jsonSerializationService.Serialize(information);
                    // The stored type marks the envelope format, so readers must deserialize the
                    // envelope before reaching ExtendedData.
                    tagDataType = S4HSignatures.S4HAdditionalTransferInformationTagDataType;
                }

                // Create and assign predefined test tag
                PredefinedTagAssociation? association = Create(S4HSignatures.S4HTagSendTestError, localTest.Id, builder.ToString(), tagDataType, tagData, additionalTagDataChecksum);

                // save predefined tag
                var result = _addPredefinedCommentAssociationService.Add(association);
                // A failed add is only logged. The caller is not told and gets no exception for
                // it.
                if (!result.IsOperationSuccessful)
                {
                    _logger.Error("Failure while adding A4H data trasnmission tag to the test information.");
                }
            }
            catch (Exception exception)
            {
                _logger.Error(exception, $"Failure while tracking failed export of test ID {localTest.Id}");
                // After logging, the exception is rethrown so the caller still sees the failure,
                // with its original stack trace kept.
                throw;
            }
        }

        /// <summary>
        /// Tracks the import was done successfully.
        /// </summary>
        /// <typeparam name="T1">Specifies the entity type.</typeparam>
        /// <typeparam name="T2">Specifies the local entity type.</typeparam>
        /// <param name="dataExchangeContext">A reference of <see cref="IS4HDataExchangeContext"/>.</param>
        /// <param name="s4HEntity">A reference of <see cref="T1"/>.</param>
        /// <param name="localEntity">A reference of <see cref="T2"/>.</param>
        /// <param name="messageCategory">Specifies the type of eSP message.</param>
        public void TrackImportSuccessfully<T1, T2>(IS4HDataExchangeContext dataExchangeContext, T1 s4HEntity, T2 localEntity, EspDataExchangeMessageCategory messageCategory) where T1 : class where T2 : class
        {
            // noop
        }

        /// <summary>
        /// Tracks the entity export failed with failure.
        /// </summary>
        /// <typeparam name="T1">Specifies the entity type.</typeparam>
        /// <typeparam name="T2">Specifies the local entity type.</typeparam>
        /// <param name="dataExchangeContext">A reference of <see cref="IS4HDataExchangeContext"/>.</param>
        /// <param name="s4HEntity">A reference of <see cref="T1"/>.</param>
        /// <param name="localEntity">A reference of <see cref="T2"/>.</param>
        /// <param name="messageCategory">Specifies the type of eSP message.</param>
        /// <param name="failureDescription">Specifies the description.</param>
        public void TrackImportFailed<T1, T2>(IS4HDataExchangeContext dataExchangeContext, T1 s4HEntity, T2 localEntity, EspDataExchangeMessageCategory messageCategory, string failureDescription) where T1 : class where T2 : class
        {
            // noop
        }

        /// <summary>
        /// Tracks the test export was done successfully.
        /// </summary>
        /// <param name="dataExchangeContext">A reference of <see cref="IS4HDataExchangeContext"/>.</param>
        /// <param name="messageCategory">Specifies the type of eSP message.</param>
        /// <param name="message">Specifies a message.</param>
        public void TrackMessage(IS4HDataExchangeContext dataExchangeContext, EspDataExchangeMessageCategory messageCategory, string message)
        {
            // noop
        }

        /// <summary>
        /// Tracks the system config data was successfully imported.
        /// </summary>
        /// <param name="dataExchangeContext">A reference of <see cref="IS4HDataExchangeContext"/>.</param>
        /// <param name="messageCategory">Specifies the type of eSP message.</param>
        /// <param name="s4HTransmissionId">Specifies the S4H assigned transmission identifier.</param>
        /// <param name="s4HResponse">Specifies the S4H response.</param>
        public void TrackConfigImportSucessfully(IS4HDataExchangeContext dataExchangeContext, EspDataExchangeMessageCategory messageCategory, Guid? s4HTransmissionId, espSyncAllResponse? s4HResponse)
        {
            // noop
        }

        /// <summary>
        /// Tracks the system export was failed.
        /// </summary>
        /// <param name="dataExchangeContext">A reference of <see cref="IS4HDataExchangeContext"/>.</param>
        /// <param name="messageCategory">Specifies the type of eSP message.</param>
        /// <param name="s4HTransmissionId">Specifies the S4H assigned transmission identifier.</param>
        /// <param name="failureDescription">Specifies the transmission message in textual format.</param>
        public void TrackConfigImportFailed(IS4HDataExchangeContext dataExchangeContext, EspDataExchangeMessageCategory messageCategory, Guid? s4HTransmissionId, string? failureDescription)
        {
            // noop
        }

        #endregion

        #region Support Methods

        /// <summary>
        /// Creates the predefined test tag.
        /// </summary>
        /// <param name="predefinedTagId">The instance of predefined comment type identifier.</param>
        /// <param name="audiologyTestId">The instance of audiology test identifier.</param>
        /// <param name="description">Specifies the description.</param>
        /// <param name="additionalTagDataType">Specifies the additional tag data type.</param>
        /// <param name="additionalTagData">Specifies the additional tag data to be included within the audiology test.</param>
        /// <param name="additionalTagDataCheckSum">Specifies the checksum that represents the tag data.</param>
        /// <returns>Returns the instance of predefined test tag.</returns>
        private PredefinedTagAssociation Create(Guid predefinedTagId, Guid audiologyTestId, string description, Guid? additionalTagDataType, byte[]? additionalTagData, Guid? additionalTagDataCheckSum)
        {
            // A new Id is made on every call, so each failed export of the same test adds a
            // separate tag rather than replacing an earlier one.
            PredefinedTagAssociation association = new PredefinedTagAssociation()
            {
                Id = Guid.NewGuid(), 
                UserAccountId = _currentUserId,
                PredefinedTagId = predefinedTagId,
                TagEntityReferenceId = audiologyTestId,
                Description = description,
                AdditionalTagDataType = additionalTagDataType,
                AdditionalTagData = additionalTagData,
                AdditionalTagDataCheckSum = additionalTagDataCheckSum
            };

            return association;
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void Initialize()
        {
            // check if it's already initialized
            if (_isInitialized)
            {
                return;
            }

            // This uses double-checked locking. The unlocked check keeps later calls cheap, and
            // the check inside the lock stops two threads that both passed the first check from
            // each reading the user.
            lock (_initializationLocker)
            {
                // check if it's already initialized
                if (_isInitialized)
                {
                    return;
                }

                // If there is no authentication information, the user id stays null. The instance
                // is still marked initialized, so the lookup is never retried.
                _currentUserId = _userManagementInformationService.AuthenticationUserInformation?.UserId;
                // The flag is set only after the user id is stored, so a thread that sees it true
                // also finds the id already assigned.
                _isInitialized = true;
            }
        }

        #endregion
    }
}
