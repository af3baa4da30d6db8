/*
 * Returns the patients currently on the working list from the patient-and-tests database, newest
 * first, limited to a requested count or 1000 by default. Each patient is one flattened row of
 * screening, work-list, patient, mother and caregiver data. Get and GetAsync share one flow:
 * resolve the database data store, clamp the limit, build the command in GetLoadWorkListCommand,
 * then read DtoDevicePatient entities through the store's entities provider. The command builder
 * also hands the command to the store's AssignTransactionOrConnection, so the callers never set a
 * connection themselves. Every failure is logged and rethrown.
 */
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.WorkLists;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto.PatientManagement;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.WorkLists
{
    /// <inheritdoc cref="ILoadPatientWorkListDataAccessService" />
    internal class LoadPatientWorkListDataAccessService : ILoadPatientWorkListDataAccessService
    {
        /// <summary>
        /// Created once from the log factory under Constants.LoggerName and used by every catch
        /// block.
        /// </summary>
        private readonly QuareVel.Logger.Contracts.Services.ILogger  _logger;
        /// <summary>
        /// Resolved for the DataStorePatientAndTests store on each Get or GetAsync call.
        /// </summary>
        private readonly IProvideDataStoreFactoryService                _dataStoreFactoryService;
        /// <summary>
        /// Serves both as the parameter default and as the fallback for non-positive limits, so
        /// Get() and Get(-5) both load up to 1000 rows.
        /// </summary>
        private const    int                                            DefaultWorkListItemsToLoad = 1000;

        public LoadPatientWorkListDataAccessService(ILogFactoryService                logFactoryService
                                                  , IProvideDataStoreFactoryService   dataStoreFactoryService //
        )
        {
            // The log factory goes through the ArgumentNullException extension before Create is
            // called on it; a null data store factory throws on the next line.
            logFactoryService.ArgumentNullException(nameof(logFactoryService));
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new System.ArgumentNullException(nameof(dataStoreFactoryService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        public IEnumerable<DtoDevicePatient> Get(int maxWorkListItems=DefaultWorkListItemsToLoad)
        {
            // The store is resolved on every call, and the result goes straight into
            // GetLoadWorkListCommand.
            IProvideDatabaseDataStoreService dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql
                                                                   .DataStorePatientAndTests);
            // The clamp keeps TOP at 1 or more: 50 gives TOP 50, while 0 or -3 give TOP 1000.
            int currentMaxWorkListItems = maxWorkListItems > 0 ? maxWorkListItems : DefaultWorkListItemsToLoad;
            try
            {
                // A failure inside GetLoadWorkListCommand is logged there first and then again by
                // this catch.
                IDbCommand command = GetLoadWorkListCommand(dataStoreService, currentMaxWorkListItems);
                IProvideEntitiesService<DtoDevicePatient> entitiesService = dataStoreService.GetEntitiesProviderService<DtoDevicePatient>(); 
                // The command already has its connection or transaction from
                // GetLoadWorkListCommand, so it is passed to the entities provider as is.
                IEnumerable<DtoDevicePatient> workListPatients = entitiesService.Get(command);
                return workListPatients;
            }
            catch (System.Exception exc)
            {
                _logger.Error(exc, "Failure while loading patient work list.");
                throw;
            }
        }

        /// <summary>
        /// The token comes first so the limit can keep its default value; it reaches only the
        /// provider's GetAsync, and command building does not observe it.
        /// </summary>
        public async Task<IEnumerable<DtoDevicePatient>> GetAsync(CancellationToken cancellationToken, int maxWorkListItems=DefaultWorkListItemsToLoad)
        {
            IProvideDatabaseDataStoreService dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql
                                                                   .DataStorePatientAndTests);
            int currentMaxWorkListItems = maxWorkListItems > 0 ? maxWorkListItems : DefaultWorkListItemsToLoad;
            try
            {
                IDbCommand command = GetLoadWorkListCommand(dataStoreService, currentMaxWorkListItems);
                IProvideEntitiesService<DtoDevicePatient> entitiesService = dataStoreService.GetEntitiesProviderService<DtoDevicePatient>(); 
                IEnumerable<DtoDevicePatient> workListPatients = await entitiesService.GetAsync(command, cancellationToken);
                return workListPatients;
            }
            catch (System.Exception exc)
            {
                _logger.Error(exc, "Failure while loading patient work list (async).");
                throw;
            }
        }

        /// <summary>
        /// Returns database command to load worklist patients.
        /// </summary>
        private IDbCommand GetLoadWorkListCommand(IProvideDatabaseDataStoreService dataStoreService, int maxNumberOfPatients)
        {
            // Table aliases shared by the SELECT list and the JOIN clauses; the same constants
            // feed both, so they cannot drift apart.
            const string PSI = "PSI";
            const string P   = "P";
            const string PC  = "PatientContact";

            const string MC = "MotherContact"; // Mutter
            const string CC = "CaregiverContact"; // Caregiver

            const string MCAD = "MCAD";
            const string CCAD = "CCAD";

            // Matched against RelationToPatient and AddressType to pick the patient, mother and
            // caregiver contacts and their primary addresses.
            const int isPatientContact = 1;
            const int isMotherContact   = 3;
            const int isCarerContact    = 5;
            const int primaryAddress    = 1;

            try
            {
                var commandText = new StringBuilder();

                // contact, mother, carer and address fields
                commandText.Append($"SELECT TOP {maxNumberOfPatients}");
                // Selected without an alias, so the result column is named Id.
                commandText.Append($" {P}.Id");     // PatientId

                // -- worklist
                commandText.Append($", {PSI}.IsOnWorkingList         as IsOnWorkingList");
                // The WHERE clause keeps only IsOnWorkingList = 1, so the column above is 1 in
                // every returned row. The stored WorkListRemovalReason appears as
                // WorkListStateChangeReason.
                commandText.Append($", {PSI}.WorkListChangeTimestamp as WorkListChangeTimestamp");
                commandText.Append($", {PSI}.WorkListRemovalReason   as WorkListStateChangeReason");
                commandText.Append($", {PSI}.WorkListChangeUserId    as WorkListChangeUserId");

                // -- prescreening information
                commandText.Append($", {PSI}.OverallRiskIndicator    as OverallRiskIndicator");

                // - Patient
                commandText.Append($", {P}.PatientRecordNumber as MedicalRecordNumber");
                // Patient columns are renamed by their aliases, e.g. PatientType becomes
                // IsTrackingPatient and ReferralTimeStamp becomes ReferralDate.
                commandText.Append($", {P}.HospitalId          as HospitalId");
                commandText.Append($", {P}.PatientType         as IsTrackingPatient");
                commandText.Append($", {P}.NicuStatus          as NicuStatus");
                commandText.Append($", {P}.GestationalAge      as GestationalAge");
                commandText.Append($", {P}.RaceTypeId          as RaceTypeId");
                commandText.Append($", {P}.ConsentState        as ConsentState");
                commandText.Append($", {P}.TrackingConsent     as TrackingConsent");
                commandText.Append($", {P}.ScreeningConsent    as ScreeningConsent");

                commandText.Append($", {P}.AudiologyReferral   as IsAudiologyReferral");
                commandText.Append($", {P}.ReferralFrom        as ReferralFrom");
                commandText.Append($", {P}.ReferralTo          as ReferralTo");
                commandText.Append($", {P}.ReferralTimeStamp   as ReferralDate");
                commandText.Append($", {P}.ReferralPhone       as ReferralPhone");

                // -- Patient's contact
                commandText.Append($", {PC}.Surname       as Surname");
                commandText.Append($", {PC}.Forename1     as Forename");
                commandText.Append($", {PC}.AlsoKnownAs   as AlsoKnownAs");
                commandText.Append($", {PC}.Initial       as Initial");
                commandText.Append($", {PC}.Title         as Title");
                commandText.Append($", {PC}.Gender        as Gender");
                commandText.Append($", {PC}.DateOfBirth   as DateOfBirth");
                commandText.Append($", {PC}.BirthLocation as BirthLocation");
                commandText.Append($", {PC}.Height        as Height");
                commandText.Append($", {PC}.Weight        as Weight");

                // -- Mother's contact
                commandText.Append($", {MC}.ExternalIdentifier             as MotherId");
                // The line above exposes the mother contact's ExternalIdentifier as MotherId; the
                // caregiver block has no matching column.
                commandText.Append($", {MC}.SocialSecurityNumber           as MotherSocialSecurityNumber");
                commandText.Append($", {MC}.Surname                        as MotherSurname");
                commandText.Append($", {MC}.Forename1                      as MotherForename");
                commandText.Append($", {MC}.DateOfBirth                    as MotherDoB");
                commandText.Append($", {MC}.LanguageCode                   as MotherLanguageCode");
                commandText.Append($", {MC}.EMail1                         as MotherEMail1");
                commandText.Append($", {MC}.EMail2                         as MotherEMail2");

                // The address columns stay null when there is no mother contact or no primary
                // address, since each of these joins is a LEFT JOIN.
                commandText.Append($", {MCAD}.Address1   as MotherStreet");
                commandText.Append($", {MCAD}.City       as MotherCity");
                commandText.Append($", {MCAD}.Zip        as MotherZip");
                commandText.Append($", {MCAD}.State      as MotherState");
                commandText.Append($", {MCAD}.Country    as MotherCountry");
                commandText.Append($", {MCAD}.Phone      as MotherPhone");
                commandText.Append($", {MCAD}.CellPhone  as MotherCellphone");
                commandText.Append($", {MCAD}.Fax        as MotherFax");

                // -- Caregiver's contact
                commandText.Append($", {CC}.SocialSecurityNumber as CarerSocialSecurityNumber");
                commandText.Append($", {CC}.Surname              as CarerSurname");
                commandText.Append($", {CC}.Forename1            as CarerForename");
                commandText.Append($", {CC}.LanguageCode         as CarerLanguageCode");
                commandText.Append($", {CC}.EMail1               as CarerEMail1");
                commandText.Append($", {CC}.EMail2               as CarerEMail2");

                commandText.Append($", {CCAD}.Address1   as CarerAddress1");
                commandText.Append($", {CCAD}.City       as CarerCity");
                commandText.Append($", {CCAD}.Zip        as CarerZipCode");
                commandText.Append($", {CCAD}.State      as CarerState");
                commandText.Append($", {CCAD}.Country    as CarerCountry");
                commandText.Append($", {CCAD}.Phone      as CarerPhone");
                commandText.Append($", {CCAD}.CellPhone  as CarerCellphone");
                commandText.Append($", {CCAD}.Fax        as CarerFax");

                // FROM [PatientScreeningInformation] PSI
                commandText.Append($" FROM [PatientScreeningInformation] {PSI}");
                // This is a LEFT JOIN, so a screening record without a matching Patient row still
                // appears, with null patient and contact columns.
                commandText.Append($" LEFT  JOIN [Patient] {P}"
                                 + $"       ON   {P}.Id" + $" = {PSI}.Id");

            // - Patient
            {
                // get the Patient's contact of type 1 (the patient)
                const string PCAP = "PCAP";

                // If several associations share the same relation value, the patient is repeated
                // once per match, and each copy counts toward TOP.
                commandText.Append($" LEFT JOIN [PatientContactAssociation] {PCAP}"
                                 + $"      ON   {PCAP}.PatientId         = {P}.Id" +
                                   $"      AND  {PCAP}.RelationToPatient = {isPatientContact}");
                commandText.Append($" LEFT  JOIN [Contact] {PC}"
                                 + $"       ON   {PC}.Id = {PCAP}.ContactId");
            }

            // - Mother
            {
                // get the patient's contact of type 3 (his mother)
                const string PCAM = "PCAM";

                // The mother chain runs association, Contact, address association, then
                // ContactAddress; each ON clause needs the alias joined just before it.
                commandText.Append($" LEFT JOIN [PatientContactAssociation] {PCAM}"
                                 + $"      ON   {PCAM}.PatientID         = {P}.Id" +
                                   $"      AND  {PCAM}.RelationToPatient = {isMotherContact}");
                commandText.Append($" LEFT JOIN [Contact] {MC}"
                                 + $"      ON   {MC}.Id = {PCAM}.ContactId");

                const string MC2PCA = "MC2PCA";
                // Restricting AddressType to primaryAddress keeps other addresses of the mother
                // out of the row.
                commandText.Append($" LEFT JOIN [ContactToContactAddressAssociation] {MC2PCA}"
                                 + $"      ON   {MC2PCA}.ContactId   = {MC}.Id" +
                                   $"      AND  {MC2PCA}.AddressType = {primaryAddress}");
                commandText.Append($" LEFT JOIN [ContactAddress] as {MCAD}"
                                 + $"      ON  {MCAD}.Id = {MC2PCA}.ContactAddressId");
            }

            // - Caregiver
            {
                // get the patient's contact of type 5 (his caregiver)
                const string PCAC = "PCAC";
                // The caregiver chain repeats the mother pattern with its own aliases, which must
                // differ from the mother's because every alias in one query must be unique.
                commandText.Append($" LEFT JOIN [PatientContactAssociation] {PCAC}"
                                 + $"      ON   {PCAC}.PatientId         = {P}.Id" +
                                   $"      AND  {PCAC}.RelationToPatient = {isCarerContact}");
                commandText.Append($" LEFT  JOIN [Contact] {CC}"
                                 + $"       ON   {CC}.Id = {PCAC}.ContactId");

                const string CC2PCA = "CC2PCA";
                commandText.Append($" LEFT JOIN [ContactToContactAddressAssociation] {CC2PCA}"
                                 + $"      ON   {CC2PCA}.ContactId   = {CC}.Id" +
                                   $"      AND  {CC2PCA}.AddressType = {primaryAddress}");
                commandText.Append($" LEFT JOIN [ContactAddress] as {CCAD}"
                                 + $"      ON  {CCAD}.Id = {CC2PCA}.ContactAddressId");
            }

            commandText.Append($" WHERE {PSI}.IsOnWorkingList = 1");
            // Together with TOP this returns the newest entries: a limit of 1000 keeps the 1000
            // most recently created work-list rows.
            commandText.Append($" ORDER BY {PSI}.Created DESC");

            string text = commandText.ToString();
            // Each whitespace run collapses to its first character, so the aligned "LEFT  JOIN"
            // becomes "LEFT JOIN"; the query holds no string literals whose content could change.
            text = Regex.Replace(text,	@"(\s)\s+", @"$1");         // replace multiple spaces with one space

            IDbCommand command = dataStoreService.GetDbCommandCreationService().Create(text);
            // This runs before the command is returned, so Get and GetAsync can execute it without
            // assigning a connection or transaction themselves.
            dataStoreService.AssignTransactionOrConnection(command);
            return command;
            }
            catch(System.Exception exc)
            {
                // Any failure while building the text or creating the command is logged with this
                // message and rethrown to Get or GetAsync, which log it again.
                _logger.Error(exc, "Failure while retrieving high priority device users.");
                throw;
            }
        }
    }
}
