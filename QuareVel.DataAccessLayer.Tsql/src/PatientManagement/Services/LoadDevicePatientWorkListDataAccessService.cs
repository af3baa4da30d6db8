/*
 * Reads the patients flagged as on the working list from the patient-and-tests database, newest
 * first and up to a caller-given count, with the patient's own contact, mother and caregiver
 * details flattened into one row each. Load and LoadAsync both resolve the database data store
 * from the factory and build one T-SQL SELECT in CreateCommand. They then pass it to
 * GetDevicePatients or GetDevicePatientsAsync, which attach a connection and let the store's
 * entities provider turn the rows into DtoDevicePatient objects. Failures at each stage go to the
 * single logger created in the constructor and are rethrown unchanged.
 */
using System.Collections.Generic;
using System.Data;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto.PatientManagement;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services
{
    internal class LoadDevicePatientWorkListDataAccessService : ILoadDevicePatientWorkListDataAccessService
    {
        /// <summary>
        /// Created once from the log factory under Constants.LoggerName; every catch block in the
        /// class writes to it before rethrowing.
        /// </summary>
        private readonly QuareVel.Logger.Contracts.Services.ILogger _logger;
        /// <summary>
        /// Supplies the data store registered as DataStorePatientAndTests; it is resolved again on
        /// each Load or LoadAsync call, not cached in a field.
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        public LoadDevicePatientWorkListDataAccessService(ILogFactoryService logFactoryService,
                                                          IProvideDataStoreFactoryService dataStoreFactoryService)
        {
            // The log factory is passed to the ArgumentNullException extension before Create is
            // called on it two lines below.
            logFactoryService.ArgumentNullException(nameof(logFactoryService));
            // A null factory is rejected here, so the load methods can use
            // _dataStoreFactoryService without checking it again.
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new System.ArgumentNullException(nameof(dataStoreFactoryService));
            _logger                  = logFactoryService.Create(Constants.LoggerName);
        }

        /// <inheritdoc/>
        public IEnumerable<DtoDevicePatient> Load(int maxNumberOfPatients)
        {
            // GetStarted is asked for the store as IProvideDatabaseDataStoreService; a null result
            // is turned into the InvalidOperationException below, which names the missing store.
            IProvideDatabaseDataStoreService dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql
                                                                   .DataStorePatientAndTests);
            if (dataStoreService is null)
            {
                string message = "Undefined data store \"" + DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests + "\"";
                throw new System.InvalidOperationException(message);
            }

            // Only command building and reading are inside the try, so the missing-store exception
            // above reaches the caller without being logged.
            try
            {
                IDbCommand command = CreateCommand(dataStoreService, maxNumberOfPatients);
                // The sequence is whatever the entities provider returns; whether rows are read
                // now or on enumeration depends on that provider.
                IEnumerable<DtoDevicePatient> devicePatients = GetDevicePatients(dataStoreService, command);
                return devicePatients;
            }
            catch (System.Exception exc)
            {
                // A failure inside CreateCommand or GetDevicePatients is logged there first and
                // then again here, so one error yields two log entries; throw; keeps the original
                // stack trace.
                _logger.Error(exc, "Failure while loading work list patients");
                throw;
            }
        }

        /// <inheritdoc/> 
        public async System.Threading.Tasks.Task<IEnumerable<DtoDevicePatient>> LoadAsync(int maxNumberOfPatients, System.Threading.CancellationToken cancellationToken)
        {
            // Unlike Load, this resolves the store with Get; the type pattern fails, and the
            // exception below is thrown, both when nothing is returned and when the store is not a
            // database store.
            if(_dataStoreFactoryService.Get(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests) 
               is not IProvideDatabaseDataStoreService dataStoreService)
            {
                string message = "Undefined data store \"" + DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests + "\"";
                throw new System.InvalidOperationException(message);
            }

            // There is no try/catch here; exceptions are logged inside CreateCommand or
            // GetDevicePatientsAsync and then propagate to the caller.
            IDbCommand command            = CreateCommand(dataStoreService, maxNumberOfPatients);
            IEnumerable<DtoDevicePatient> result = await GetDevicePatientsAsync(dataStoreService, command, cancellationToken);

            return result;
        }

        #region private methods
        /// <summary>
        /// CreateCommand creates command to load device patients.
        /// </summary>
        /// <returns>IDbCommand</returns>
        private IDbCommand CreateCommand(IProvideDatabaseDataStoreService dataStoreService   //
                                       , int                              maxNumberOfPatients //
        )
        {
            dataStoreService.ArgumentNullException(nameof(dataStoreService));
            IDbCommand command;

            // Short table aliases shared by the SELECT list and the JOIN clauses; because the SQL
            // is assembled from these constants, an alias is renamed in one place and stays
            // consistent.
            const string PSI = "PSI";
            const string P   = "P";
            const string PC  = "PatientContact";

            const string MC = "MotherContact"; // Mutter
            const string CC = "CaregiverContact"; // Caregiver

            const string MCAD = "MCAD";
            const string CCAD = "CCAD";

            // Matched against PatientContactAssociation.RelationToPatient and
            // ContactToContactAddressAssociation.AddressType; each contact role gets its own join
            // chain filtered by one of these values.
            const int IsPatientContact = 1;
            const int IsMotherContact  = 3;
            const int IsCarerContact   = 5;
            const int PrimaryAddress   = 1;

            try
            {
                var commandText = new System.Text.StringBuilder();

                // contact, mother, carer and address fields
                commandText.Append($"SELECT TOP {maxNumberOfPatients}");
                // P.Id is selected without an alias, so its result column is named Id.
                commandText.Append($" {P}.Id");                                                       // Id

                // The aliases, not the table column names, are what the result set exposes, e.g.
                // PatientType appears as IsTrackingPatient and ReferralTimeStamp as ReferralDate.
                commandText.Append($", {PSI}.OverallRiskIndicator as OverallRiskIndicator");

                commandText.Append($", {P}.PatientRecordNumber as MedicalRecordNumber");
                commandText.Append($", {P}.HospitalId          as HospitalId");
                commandText.Append($", {P}.PatientType         as IsTrackingPatient");
                commandText.Append($", {P}.NicuStatus          as NicuStatus");
                commandText.Append($", {P}.GestationalAge      as GestationalAge");
                commandText.Append($", {P}.ConsentState        as ConsentState");
                commandText.Append($", {P}.TrackingConsent     as TrackingConsent");
                commandText.Append($", {P}.ScreeningConsent    as ScreeningConsent");
                commandText.Append($", {P}.RaceTypeId          as RaceTypeId");

                commandText.Append($", {P}.AudiologyReferral   as IsAudiologyReferral");
                commandText.Append($", {P}.ReferralFrom        as ReferralFrom");
                commandText.Append($", {P}.ReferralTo          as ReferralTo");
                commandText.Append($", {P}.ReferralPhone       as ReferralPhone");
                commandText.Append($", {P}.ReferralTimeStamp   as ReferralDate");

                commandText.Append($", {PC}.Surname       as Surname");
                commandText.Append($", {PC}.Title         as Title");
                commandText.Append($", {PC}.Forename1     as Forename");
                commandText.Append($", {PC}.AlsoKnownAs   as AlsoKnownAs");
                commandText.Append($", {PC}.Initial       as Initial");
                commandText.Append($", {PC}.Gender        as Gender");
                commandText.Append($", {PC}.DateOfBirth   as DateOfBirth");
                commandText.Append($", {PC}.BirthLocation as BirthLocation");
                commandText.Append($", {PC}.Height        as Height");
                commandText.Append($", {PC}.Weight        as Weight");

                // Mother and caregiver columns carry Mother or Carer prefixes so the three Contact
                // joins, which share column names, do not clash in one flat row.
                commandText.Append($", {MC}.SocialSecurityNumber as MotherSocialSecurityNumber");
                commandText.Append($", {MC}.Surname              as MotherSurname");
                commandText.Append($", {MC}.Forename1            as MotherForename");
                commandText.Append($", {MC}.DateOfBirth          as MotherDoB");
                commandText.Append($", {MC}.LanguageCode         as MotherLanguageCode");
                commandText.Append($", {MC}.EMail1               as MotherEMail1");
                commandText.Append($", {MC}.EMail2               as MotherEMail2");

                // These address columns are null when the mother has no contact or no primary
                // address, because every join after the Patient join is a LEFT JOIN.
                commandText.Append($", {MCAD}.Address1  as MotherStreet");
                commandText.Append($", {MCAD}.City      as MotherCity");
                commandText.Append($", {MCAD}.Zip       as MotherZip");
                commandText.Append($", {MCAD}.State     as MotherState");
                commandText.Append($", {MCAD}.Country   as MotherCountry");
                commandText.Append($", {MCAD}.Phone     as MotherPhone");
                commandText.Append($", {MCAD}.CellPhone as MotherCellphone");
                commandText.Append($", {MCAD}.Fax       as MotherFax");

                commandText.Append($", {CC}.SocialSecurityNumber as CarerSocialSecurityNumber");
                commandText.Append($", {CC}.Surname              as CarerSurname");
                commandText.Append($", {CC}.Forename1            as CarerForename");
                commandText.Append($", {CC}.LanguageCode         as CarerLanguageCode");
                commandText.Append($", {CC}.EMail1               as CarerEMail1");
                commandText.Append($", {CC}.EMail2               as CarerEMail2");

                commandText.Append($", {CCAD}.Address1  as CarerAddress1");
                commandText.Append($", {CCAD}.City      as CarerCity");
                commandText.Append($", {CCAD}.Zip       as CarerZipCode");
                commandText.Append($", {CCAD}.State     as CarerState");
                commandText.Append($", {CCAD}.Country   as CarerCountry");
                commandText.Append($", {CCAD}.Phone     as CarerPhone");
                commandText.Append($", {CCAD}.CellPhone as CarerCellphone");
                commandText.Append($", {CCAD}.Fax       as CarerFax");

                // FROM [PatientScreeningInformation] PSI
                commandText.Append($" FROM [PatientScreeningInformation] {PSI}");
                // The INNER JOIN drops screening records that have no Patient row with the same
                // Id; both tables are keyed by that shared Id.
                commandText.Append($" INNER JOIN [Patient] {P}"
                                 + $"        ON  {P}.Id = {PSI}.Id");

                // - Patient
                {
                    // get the patient's contact of type 1 (the patient)
                    const string PCAP = "PCAP";

                    // The LEFT JOIN keeps patients without a contact of this role. If several
                    // associations share the same relation value, the patient appears once per
                    // match, and each copy counts toward TOP.
                    commandText.Append($" LEFT JOIN [PatientContactAssociation] {PCAP}"
                                     + $"      ON   {PCAP}.PatientId         = {P}.Id" +
                                       $"      AND  {PCAP}.RelationToPatient = {IsPatientContact}");
                    commandText.Append($" LEFT JOIN [Contact] {PC}"
                                     + $"        ON  {PC}.Id = {PCAP}.ContactId");
                }

                // - Mother
                {
                    // get the patient's contact of type 3 (his mother)
                    const string PCAM = "PCAM";
                    // The mother chain runs association, Contact, address association, then
                    // ContactAddress; each ON clause uses the alias joined just before it, so the
                    // order cannot change.
                    commandText.Append($" LEFT JOIN [PatientContactAssociation] {PCAM}"
                                     + $"      ON   {PCAM}.PatientID         = {P}.Id" +
                                       $"      AND  {PCAM}.RelationToPatient = {IsMotherContact}");
                    commandText.Append($" LEFT JOIN [Contact] {MC}"
                                     + $"      ON   {MC}.Id = {PCAM}.ContactId");

                    const string MC2PCA = "MC2PCA";
                    // Filtering on AddressType keeps the mother's other address types out of the
                    // row; only the primary address is joined.
                    commandText.Append($" LEFT JOIN [ContactToContactAddressAssociation] {MC2PCA}"
                                     + $"      ON   {MC2PCA}.ContactId   = {MC}.Id" +
                                       $"      AND  {MC2PCA}.AddressType = {PrimaryAddress}");
                    commandText.Append($" LEFT JOIN [ContactAddress] as {MCAD}"
                                     + $"      ON  {MCAD}.Id = {MC2PCA}.ContactAddressId");
                }

                // - Caregiver
                {
                    // get the patient's contact of type 5 (his caregiver)
                    const string PCAC = "PCAC";
                    // This mirrors the mother chain with its own aliases; the aliases must stay
                    // distinct from PCAM, MC and MC2PCA because every alias in one query must be
                    // unique.
                    commandText.Append($" LEFT JOIN [PatientContactAssociation] {PCAC}"
                                     + $"      ON   {PCAC}.PatientId         = {P}.Id" +
                                       $"      AND  {PCAC}.RelationToPatient = {IsCarerContact}");
                    commandText.Append($" LEFT JOIN [Contact] {CC}"
                                     + $"       ON   {CC}.Id = {PCAC}.ContactId");

                    const string CC2PCA = "CC2PCA";
                    commandText.Append($" LEFT JOIN [ContactToContactAddressAssociation] {CC2PCA}"
                                     + $"      ON   {CC2PCA}.ContactId   = {CC}.Id" +
                                       $"      AND  {CC2PCA}.AddressType = {PrimaryAddress}");
                    commandText.Append($" LEFT JOIN [ContactAddress] as {CCAD}"
                                     + $"      ON  {CCAD}.Id = {CC2PCA}.ContactAddressId");
                }

                // Only screening records whose IsOnWorkingList flag is 1 are returned.
                commandText.Append($" WHERE {PSI}.IsOnWorkingList = 1");
                // Together with TOP this keeps the newest entries: maxNumberOfPatients 20 returns
                // the 20 most recently created work-list rows, 0 returns none, and SQL Server
                // rejects a negative value when the command runs.
                commandText.Append($" ORDER BY {PSI}.Created DESC");

                string text = commandText.ToString();
                // Each run of whitespace shrinks to its first character, so the aligned "ON
                // P.Id" becomes "ON P.Id". The query holds no string literals, so this changes no
                // values.
                text = System.Text.RegularExpressions.Regex.Replace(text, @"(\s)\s+", @"$1");         // replace multiple spaces with one space

                // The data store's creation service wraps the text in a command; no connection is
                // set here, because GetDevicePatients and GetDevicePatientsAsync attach one.
                command = dataStoreService.GetDbCommandCreationService()
                                       .Create(text);
            }
            catch (System.Exception exc)
            {
                // Any error from building the text or creating the command is logged and rethrown
                // with its original stack.
                const string message = "Failure while creating command to retrieve patient work list.";
                _logger.Error(exc, message);
                throw;
            }

            return command;
        }

        private IEnumerable<DtoDevicePatient> GetDevicePatients(IProvideDatabaseDataStoreService dataStoreService, IDbCommand command)
        {
            dataStoreService.ArgumentNullException(nameof(dataStoreService));
            command.ArgumentNullException(nameof(command));

            try
            {
                // The command gets its connection just before execution, from the same store that
                // created it.
                command.Connection = dataStoreService.GetDbConnection();
                // The entities provider for DtoDevicePatient turns the result rows into objects;
                // the column aliases from CreateCommand are the names it receives.
                IProvideEntitiesService<DtoDevicePatient> provideEntitiesService = dataStoreService.GetEntitiesProviderService<DtoDevicePatient>();
                IEnumerable<DtoDevicePatient> result = provideEntitiesService.Get(command);
                return result;
            }
            catch (System.Exception exc)
            {
                _logger.Error(exc, "Failure while retrieving patient work list.");
                throw;
            }
        }

        /// <summary>
        /// The async counterpart of GetDevicePatients, with the same connection step; the token is
        /// passed only to the provider's GetAsync.
        /// </summary>
        private async System.Threading.Tasks.Task<IEnumerable<DtoDevicePatient>> GetDevicePatientsAsync(IProvideDatabaseDataStoreService dataStoreService
                                                                                                       , IDbCommand command //
                                                                                                       , System.Threading.CancellationToken cancellationToken //
        )
        {
            dataStoreService.ArgumentNullException(nameof(dataStoreService));
            command.ArgumentNullException(nameof(command));

            try
            {
                command.Connection = dataStoreService.GetDbConnection();
                IProvideEntitiesService<DtoDevicePatient> provideEntitiesService = dataStoreService.GetEntitiesProviderService<DtoDevicePatient>();
                IEnumerable<DtoDevicePatient> result = await provideEntitiesService.GetAsync(command, cancellationToken);
                return result;
            }
            catch (System.Exception exc)
            {
                // A separate message tells async failures apart from the synchronous path in the
                // log.
                _logger.Error(exc, "Failure while retrieving patient work list async.");
                throw;
            }
        }
        #endregion
    }
}
