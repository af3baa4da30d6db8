/*
 * Builds and runs a T-SQL query that finds patients, and optionally their audiology tests, whose
 * data changed since their last export to a given data exchange system. Load and LoadAsync each
 * obtain the patient-and-tests data store and call GetLoadCandidatesCommand to assemble the
 * command text from a bit-flag rule. They then hand the command to an entity provider typed for
 * DtoPatientIdWithOptionalAudiologyTestId. The rule flags decide which LEFT JOINs, which select
 * columns and which OR-ed WHERE terms appear. The data exchange system id picks the export-date
 * columns that those terms compare against. Failures in either path are logged with the system id
 * and rethrown.
 */
namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.DataExchange;

using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using manipulationAdo = AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AudiologyTestManagement.Model; using QuareVel.CommentManagement.Model; using QuareVel.RiskIndicatorManagement.Model; using QuareVel.Dto.AudiologyTestManagement;
using dataAccess = DataAccessLayer.Contracts;
using dataService = DataAccessLayer.Contracts.PatientManagement.Services;
using PATH.Database.Contracts.Model.Schema.Column;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using model = QuareVel.PatientManagement.Model;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Holds only injected dependencies and keeps no per-call state, so the query text is rebuilt from
/// scratch on every Load or LoadAsync call.
/// </summary>
internal class LoadChangedPatientAndTestIdsDataAccessService : dataService::DataExchange.ILoadChangedPatientAndTestIdsDataAccessService{

    /// <summary>
    /// Created once in the constructor under Constants.LoggerName; used only to record failures
    /// just before they are rethrown.
    /// </summary>
    private readonly ILogger _logger;
    /// <summary>
    /// Kept instead of a store instance; a started store is requested from it on each call.
    /// </summary>
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    public LoadChangedPatientAndTestIdsDataAccessService(
        ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService) {

        // The logger factory is checked before the data store factory, so when both are null the
        // exception names logFactoryService.
        if(logFactoryService is null) {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        this._dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        // The logger is created only after both arguments have passed their null checks, so a
        // failed construction never calls the factory.
        this._logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// Synchronous path: gets the store, builds the command and returns what the entity provider
    /// yields for it. Validation failures from GetLoadCandidatesCommand (an empty id or an
    /// unsupported system) are raised inside the try block. They are therefore logged like query
    /// failures before being rethrown.
    /// </summary>
    public IEnumerable<DtoPatientIdWithOptionalAudiologyTestId> Load(
        Guid dataExchangeSystemId,
        dataService::DataExchange.PatientAndTestChangeDetectionRule patientAndTestChangeDetectionRule) {

        // Requested by the DataStorePatientAndTests registration key, the same key LoadAsync uses,
        // so both paths work against the same store.
        var databaseStoreService = _dataStoreFactoryService
            .GetStarted<manipulationAdo::IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try {
            var command = GetLoadCandidatesCommand(databaseStoreService, dataExchangeSystemId, patientAndTestChangeDetectionRule);
            // The query names its output columns PatientId and, when selected, AudiologyTestId,
            // matching the DTO type this provider is asked for.
            var dataProviderService = databaseStoreService.GetEntitiesProviderService<DtoPatientIdWithOptionalAudiologyTestId>();
            var result = dataProviderService.Get(command);

            return result;
        } catch(Exception x) {

            _logger.Error(
                x,
                $"Failure while loading export candidates for data exchange system \"{dataExchangeSystemId}\".");

            // A bare throw rethrows the caught exception with its original stack trace, so callers
            // see the real failure after it has been logged.
            throw;
        }
    }

    /// <summary>
    /// Asynchronous counterpart of Load with the same store lookup and command building, which run
    /// synchronously before the first await. Only the query execution is awaited and receives the
    /// cancellation token. The log message carries an "(async)" suffix to tell the two paths apart.
    /// </summary>
    public async Task<IEnumerable<DtoPatientIdWithOptionalAudiologyTestId>> LoadAsync(
            Guid dataExchangeSystemId,
            dataService::DataExchange.PatientAndTestChangeDetectionRule patientAndTestChangeDetectionRule,
            CancellationToken cancellationToken) {

        var databaseStoreService = _dataStoreFactoryService
            .GetStarted<manipulationAdo::IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try {
            var command = GetLoadCandidatesCommand(databaseStoreService, dataExchangeSystemId, patientAndTestChangeDetectionRule);
            var dataProviderService = databaseStoreService.GetEntitiesProviderService<DtoPatientIdWithOptionalAudiologyTestId>();
            // If cancellation makes GetAsync throw, that exception also passes through the catch
            // block below, where it is logged as a failure and rethrown.
            var result = await dataProviderService.GetAsync(command, cancellationToken);

            return result;
        } catch(Exception x) {

            _logger.Error(
                x,
                $"Failure while loading export candidates for data exchange system \"{dataExchangeSystemId}\" (async).");

            throw;
        }
    }

    /// <summary>
    /// Assembles the whole statement as one text command in four stages: pick the export-date
    /// columns for the system, write the SELECT list, append the LEFT JOINs the rule needs, then
    /// append one condition per rule flag. The rule is tested bit by bit with &amp; and != 0, so
    /// any combination of flags may be passed. With no filter flags set, the statement has no WHERE
    /// clause and returns every patient.
    /// </summary>
    private IDbCommand GetLoadCandidatesCommand(
        manipulationAdo::IProvideDatabaseDataStoreService databaseStoreService,
        Guid dataExchangeSystemId,
        dataService::DataExchange.PatientAndTestChangeDetectionRule patientAndTestChangeDetectionRule) {

        if(databaseStoreService is null) {
            throw new ArgumentNullException(nameof(databaseStoreService));
        }

        // Guid.Empty is rejected here with ArgumentOutOfRangeException, before the system lookup
        // below, which would otherwise reject it with NotSupportedException.
        if(dataExchangeSystemId == Guid.Empty) {
            throw new ArgumentOutOfRangeException(nameof(dataExchangeSystemId));
        }

        // Fixed table aliases for the statement. Tables joined more than once (contact
        // association, contact, address association, address and both comment tables) get a
        // separate alias per role. This lets the patient, mother and carer joins, and the patient
        // and test comment joins, coexist in one query.
        var patientLinkNamePatient = $"PAT";
        var patientLinkNameProtocolContactPatient = $"PATPCA";
        var patientLinkNameProtocolContactContact = $"PATCON";
        var patientLinkNameProtocolContactAdress = $"PATCAA";
        var patientLinkNameProtocolContactAdressAddress = $"PATADR";

        var patientLinkNameMotherProtocolContactPatient = $"MOTPCA";
        var patientLinkNameMotherProtocolContactContact = $"MOTCON";
        var patientLinkNameMotherProtocolContactAdress = $"MOTCAA";
        var patientLinkNameMotherProtocolContactAdressAddress = $"MOTADR";

        var patientLinkNameCarerProtocolContactPatient = $"CARPCA";
        var patientLinkNameCarerProtocolContactContact = $"CARCON";
        var patientLinkNameCarerProtocolContactAdress = $"CARCAA";
        var patientLinkNameCarerProtocolContactAdressAddress = $"CARADR";


        var patientLinkNameRiskIndicator = $"PATRIS";
        var patientLinkNameFreeComment = $"PATFTC";
        var patientLinkNamePredefinedComment = $"PATPDCA";
        var patientLinkNameAudiometry = $"ATI";
        var patientLinkNameAudiometryFreeComment = $"FTTC";
        var patientLinkNameAudiometryPredefinedComment = $"PDCA";



        // Table names come from each model's data manipulation schema rather than being written
        // out, and column names are looked up with GetColumnName by names such as "Id" or
        // "Modified" each time a column is written.
        var databaseTablePatient = databaseStoreService.GetDataManipulationService<model::Patient>().GetSchema();
        var databaseTableProtocolContact = databaseStoreService.GetDataManipulationService<model::PatientContactAssociation>().GetSchema();
        var databaseTableContact = databaseStoreService.GetDataManipulationService<model::Contact>().GetSchema();
        var databaseTableToContactAddressAssociation = databaseStoreService.GetDataManipulationService<model::ContactToContactAddressAssociation>().GetSchema();
        var databaseTableContactAddress = databaseStoreService.GetDataManipulationService<model::ContactAddress>().GetSchema();
        var databaseTableRiskIndicator = databaseStoreService.GetDataManipulationService<QuareVel.RiskIndicatorManagement.Model.PatientRiskIndicator>().GetSchema();
        var databaseTableAudiometry = databaseStoreService.GetDataManipulationService<QuareVel.AudiologyTestManagement.Model.AudiologyTestInformation>().GetSchema();
        var databaseTableFreeTextComment = databaseStoreService.GetDataManipulationService<QuareVel.CommentManagement.Model.FreeTextComment>().GetSchema();
        var databaseTablePredefinedComment = databaseStoreService.GetDataManipulationService<QuareVel.CommentManagement.Model.PredefinedCommentAssociation>().GetSchema();


        // Fully qualified export-date expressions in alias.column form, one for patients and one
        // for tests; every change condition below compares against one of them.
        string dateOfLastExportExpression;
        string testDateOfLastExportExpression;

        // Each supported system id maps to its own pair of export-date columns on the patient and
        // test tables, read through the PAT and ATI aliases. An id matching none of the five
        // branches throws NotSupportedException. The test expression names ATI even when no ATI
        // join is added, but it is only written by the three test conditions, whose flags also add
        // that join.
        if(dataExchangeSystemId == DependencyRegistrationDataAccessServiceTsql.DataExchangeAnnaXimple) {

            dateOfLastExportExpression = $"{patientLinkNamePatient}.{databaseTablePatient.GetColumnName("ExportXmlDate")}";
            testDateOfLastExportExpression = $"{patientLinkNameAudiometry}.{databaseTableAudiometry.GetColumnName("ExportXmlDate")}";

        }else if( dataExchangeSystemId == DependencyRegistrationDataAccessServiceTsql.DataExchangeHiTrackCsv) {

            dateOfLastExportExpression = $"{patientLinkNamePatient}.{databaseTablePatient.GetColumnName("ExportHiTrackDate")}";
            testDateOfLastExportExpression = $"{patientLinkNameAudiometry}.{databaseTableAudiometry.GetColumnName("ExportHiTrackDate")}";

        }else if( dataExchangeSystemId == DependencyRegistrationDataAccessServiceTsql.DataExchangeOz7) {

            dateOfLastExportExpression = $"{patientLinkNamePatient}.{databaseTablePatient.GetColumnName("ExportOzDate")}";
            testDateOfLastExportExpression = $"{patientLinkNameAudiometry}.{databaseTableAudiometry.GetColumnName("ExportOzDate")}";

        }else if( dataExchangeSystemId == DependencyRegistrationDataAccessServiceTsql.DataExchangeZalrorioAudble) {

            dateOfLastExportExpression = $"{patientLinkNamePatient}.{databaseTablePatient.GetColumnName("ExportAudbleDate")}";
            testDateOfLastExportExpression = $"{patientLinkNameAudiometry}.{databaseTableAudiometry.GetColumnName("ExportAudbleDate")}";

        }else if( dataExchangeSystemId == DependencyRegistrationDataAccessServiceTsql.DataExchangeBavariaSolronor) {

            dateOfLastExportExpression = $"{patientLinkNamePatient}.{databaseTablePatient.GetColumnName("ExportBavariaSolronorDate")}";
            testDateOfLastExportExpression = $"{patientLinkNameAudiometry}.{databaseTableAudiometry.GetColumnName("ExportBavariaSolronorDate")}";

        } else {
            throw new NotSupportedException($"The request system \"{dataExchangeSystemId}\" is not supported.");
        }

        // Example: for the rule PatientNeverExported | PatientModificationIndicatesObjectChanged
        // the finished text is SELECT DISTINCT PAT.<Id> as PatientId FROM <patient table> AS PAT,
        // then WHERE <export date> IS NULL OR COALESCE(PAT.<Modified>, PAT.<Created>) > <export
        // date>, with no joins.
        var sbQuery = new StringBuilder();
        // DISTINCT merges the duplicate rows that the one-to-many LEFT JOINs produce, such as
        // several comments or risk indicators for one patient. Each patient then appears once per
        // distinct selected test id.
        sbQuery.Append($"SELECT DISTINCT {patientLinkNamePatient}.{databaseTablePatient.GetColumnName("Id")} as PatientId");

        // The test id is selected under exactly the same three flags that add the ATI join further
        // down. The two conditions must stay in step, or the SELECT would name an alias that is
        // not joined. When selected, each patient yields one row per test, and a patient without
        // tests yields one row whose test id is NULL from the LEFT JOIN.
        if((patientAndTestChangeDetectionRule & dataService::DataExchange.PatientAndTestChangeDetectionRule.AudiologyTestModificationIndicatesObjectChanged) != 0
            || (patientAndTestChangeDetectionRule & dataService::DataExchange.PatientAndTestChangeDetectionRule.AudiologyTestModificationIndicatesObjectChangedAndExportable) != 0
            || (patientAndTestChangeDetectionRule & dataService::DataExchange.PatientAndTestChangeDetectionRule.AudiologyTestFreeCommentIndicatesObjectChanged) != 0) {

            sbQuery.Append($" , {patientLinkNameAudiometry}.{databaseTableAudiometry.GetColumnName("TestDetailId")} AS AudiologyTestId");
        }

        sbQuery.Append($" FROM {databaseTablePatient.Name} AS {patientLinkNamePatient}");

        // The patient's own contact (relation Patient) is joined when either its contact flag or
        // its address flag is set, because the address joins below reach the address through this
        // PATPCA association.
        if((patientAndTestChangeDetectionRule & dataService::DataExchange.PatientAndTestChangeDetectionRule.PatientProtocolContactPatientModificationIndicatesObjectChanged) != 0
            || (patientAndTestChangeDetectionRule & dataService::DataExchange.PatientAndTestChangeDetectionRule.PatientProtocolContactAddressModificationIndicatesObjectChanged) != 0) {

            sbQuery.Append($" LEFT JOIN {databaseTableProtocolContact.Name} AS {patientLinkNameProtocolContactPatient}");
            sbQuery.Append($"   ON {patientLinkNameProtocolContactPatient}.{databaseTableProtocolContact.GetColumnName("PatientId")} = {patientLinkNamePatient}.{databaseTablePatient.GetColumnName("Id")}");
            // The relation type is written as its integer value, so a member with value 1 would
            // become "= 1". Because the filter sits in the ON clause, patients without such a
            // contact are kept, with NULL contact columns.
            sbQuery.Append($"  AND {patientLinkNameProtocolContactPatient}.{databaseTableProtocolContact.GetColumnName("RelationToPatient")} = {(int)model.ContactRelationType.Patient}");

            sbQuery.Append($" LEFT JOIN {databaseTableContact.Name} AS {patientLinkNameProtocolContactContact}");
            sbQuery.Append($"   ON {patientLinkNameProtocolContactContact}.{databaseTableContact.GetColumnName("Id")} = {patientLinkNameProtocolContactPatient}.{databaseTableProtocolContact.GetColumnName("ContactId")}");
        }

        // Primary-address joins for the patient's contact, matching only addresses of type
        // Primary. They reuse PATPCA from the block above, which is always present when this flag
        // is set.
        if((patientAndTestChangeDetectionRule & dataService::DataExchange.PatientAndTestChangeDetectionRule.PatientProtocolContactAddressModificationIndicatesObjectChanged) != 0) {

            sbQuery.Append($" LEFT JOIN {databaseTableToContactAddressAssociation.Name} AS {patientLinkNameProtocolContactAdress}");
            sbQuery.Append($"   ON {patientLinkNameProtocolContactAdress}.{databaseTableToContactAddressAssociation.GetColumnName("ContactId")} = {patientLinkNameProtocolContactPatient}.{databaseTableProtocolContact.GetColumnName("ContactId")}");
            sbQuery.Append($"  AND {patientLinkNameProtocolContactAdress}.{databaseTableToContactAddressAssociation.GetColumnName("AddressType")} = {(int)model.AddressType.Primary}");

            sbQuery.Append($" LEFT JOIN {databaseTableContactAddress.Name} AS {patientLinkNameProtocolContactAdressAddress}");
            sbQuery.Append($"   ON {patientLinkNameProtocolContactAdressAddress}.{databaseTableContactAddress.GetColumnName("Id")} = {patientLinkNameProtocolContactAdress}.{databaseTableToContactAddressAssociation.GetColumnName("ContactAddressId")}");
        }

        // Same pattern for the BirthMother relation under the MOT aliases. This block is also
        // included when only the mother address flag is set, since the address joins start from
        // MOTPCA.
        if((patientAndTestChangeDetectionRule & dataService::DataExchange.PatientAndTestChangeDetectionRule.MotherAssociationPatientModificationIndicatesObjectChanged) != 0
            || (patientAndTestChangeDetectionRule & dataService::DataExchange.PatientAndTestChangeDetectionRule.MotherAssociationAddressModificationIndicatesObjectChanged) != 0) {

            sbQuery.Append($" LEFT JOIN {databaseTableProtocolContact.Name} AS {patientLinkNameMotherProtocolContactPatient}");
            sbQuery.Append($"   ON {patientLinkNameMotherProtocolContactPatient}.{databaseTableProtocolContact.GetColumnName("PatientId")} = {patientLinkNamePatient}.{databaseTablePatient.GetColumnName("Id")}");
            sbQuery.Append($"  AND {patientLinkNameMotherProtocolContactPatient}.{databaseTableProtocolContact.GetColumnName("RelationToPatient")} = {(int)model.ContactRelationType.BirthMother}");

            sbQuery.Append($" LEFT JOIN {databaseTableContact.Name} AS {patientLinkNameMotherProtocolContactContact}");
            sbQuery.Append($"   ON {patientLinkNameMotherProtocolContactContact}.{databaseTableContact.GetColumnName("Id")} = {patientLinkNameMotherProtocolContactPatient}.{databaseTableProtocolContact.GetColumnName("ContactId")}");
        }

        if((patientAndTestChangeDetectionRule & dataService::DataExchange.PatientAndTestChangeDetectionRule.MotherAssociationAddressModificationIndicatesObjectChanged) != 0) {

            sbQuery.Append($" LEFT JOIN {databaseTableToContactAddressAssociation.Name} AS {patientLinkNameMotherProtocolContactAdress}");
            sbQuery.Append($"   ON {patientLinkNameMotherProtocolContactAdress}.{databaseTableToContactAddressAssociation.GetColumnName("ContactId")} = {patientLinkNameMotherProtocolContactPatient}.{databaseTableProtocolContact.GetColumnName("ContactId")}");
            sbQuery.Append($"  AND {patientLinkNameMotherProtocolContactAdress}.{databaseTableToContactAddressAssociation.GetColumnName("AddressType")} = {(int)model.AddressType.Primary}");

            sbQuery.Append($" LEFT JOIN {databaseTableContactAddress.Name} AS {patientLinkNameMotherProtocolContactAdressAddress}");
            sbQuery.Append($"   ON {patientLinkNameMotherProtocolContactAdressAddress}.{databaseTableContactAddress.GetColumnName("Id")} = {patientLinkNameMotherProtocolContactAdress}.{databaseTableToContactAddressAssociation.GetColumnName("ContactAddressId")}");
        }

        // Same pattern for the PreferredContact relation under the CAR aliases, with the same
        // dependency of the address joins on CARPCA.
        if((patientAndTestChangeDetectionRule & dataService::DataExchange.PatientAndTestChangeDetectionRule.ReferenceCarerAssociationPatientModificationIndicatesObjectChanged) != 0
            || (patientAndTestChangeDetectionRule & dataService::DataExchange.PatientAndTestChangeDetectionRule.ReferenceCarerAssociationAddressModificationIndicatesObjectChanged) != 0) {

            sbQuery.Append($" LEFT JOIN {databaseTableProtocolContact.Name} AS {patientLinkNameCarerProtocolContactPatient}");
            sbQuery.Append($"   ON {patientLinkNameCarerProtocolContactPatient}.{databaseTableProtocolContact.GetColumnName("PatientId")} = {patientLinkNamePatient}.{databaseTablePatient.GetColumnName("Id")}");
            sbQuery.Append($"  AND {patientLinkNameCarerProtocolContactPatient}.{databaseTableProtocolContact.GetColumnName("RelationToPatient")} = {(int)model.ContactRelationType.PreferredContact}");

            sbQuery.Append($" LEFT JOIN {databaseTableContact.Name} AS {patientLinkNameCarerProtocolContactContact}");
            sbQuery.Append($"   ON {patientLinkNameCarerProtocolContactContact}.{databaseTableContact.GetColumnName("Id")} = {patientLinkNameCarerProtocolContactPatient}.{databaseTableProtocolContact.GetColumnName("ContactId")}");
        }

        if((patientAndTestChangeDetectionRule & dataService::DataExchange.PatientAndTestChangeDetectionRule.ReferenceCarerAssociationAddressModificationIndicatesObjectChanged) != 0) {

            sbQuery.Append($" LEFT JOIN {databaseTableToContactAddressAssociation.Name} AS {patientLinkNameCarerProtocolContactAdress}");
            sbQuery.Append($"   ON {patientLinkNameCarerProtocolContactAdress}.{databaseTableToContactAddressAssociation.GetColumnName("ContactId")} = {patientLinkNameCarerProtocolContactPatient}.{databaseTableProtocolContact.GetColumnName("ContactId")}");
            sbQuery.Append($"  AND {patientLinkNameCarerProtocolContactAdress}.{databaseTableToContactAddressAssociation.GetColumnName("AddressType")} = {(int)model.AddressType.Primary}");

            sbQuery.Append($" LEFT JOIN {databaseTableContactAddress.Name} AS {patientLinkNameCarerProtocolContactAdressAddress}");
            sbQuery.Append($"   ON {patientLinkNameCarerProtocolContactAdressAddress}.{databaseTableContactAddress.GetColumnName("Id")} = {patientLinkNameCarerProtocolContactAdress}.{databaseTableToContactAddressAssociation.GetColumnName("ContactAddressId")}");
        }

        // Risk indicators are joined per patient; a patient with several indicators yields several
        // rows, which DISTINCT merges.
        if((patientAndTestChangeDetectionRule & dataService::DataExchange.PatientAndTestChangeDetectionRule.PatientRiskIndicationIndicatesObjectChanged) != 0) {

            sbQuery.Append($" LEFT JOIN {databaseTableRiskIndicator.Name} AS {patientLinkNameRiskIndicator}");
            sbQuery.Append($"   ON {patientLinkNameRiskIndicator}.{databaseTableRiskIndicator.GetColumnName("PatientId")} = {patientLinkNamePatient}.{databaseTablePatient.GetColumnName("Id")}");
        }

        // Patient comments are matched by ReferenceId against the patient id. Both free text and
        // predefined comments are joined under this one flag, and each gets its own condition
        // below.
        if((patientAndTestChangeDetectionRule & dataService::DataExchange.PatientAndTestChangeDetectionRule.PatientFreeCommentIndicatesObjectChanged) != 0) {

            sbQuery.Append($" LEFT JOIN {databaseTableFreeTextComment.Name} AS {patientLinkNameFreeComment}");
            sbQuery.Append($"   ON {patientLinkNameFreeComment}.{databaseTableFreeTextComment.GetColumnName("ReferenceId")} = {patientLinkNamePatient}.{databaseTablePatient.GetColumnName("Id")}");

            sbQuery.Append($" LEFT JOIN {databaseTablePredefinedComment.Name} AS {patientLinkNamePredefinedComment}");
            sbQuery.Append($"   ON {patientLinkNamePredefinedComment}.{databaseTablePredefinedComment.GetColumnName("ReferenceId")} = {patientLinkNamePatient}.{databaseTablePatient.GetColumnName("Id")}");
        }

        if((patientAndTestChangeDetectionRule & dataService::DataExchange.PatientAndTestChangeDetectionRule.AudiologyTestModificationIndicatesObjectChanged) != 0
            || (patientAndTestChangeDetectionRule & dataService::DataExchange.PatientAndTestChangeDetectionRule.AudiologyTestModificationIndicatesObjectChangedAndExportable) != 0
            || (patientAndTestChangeDetectionRule & dataService::DataExchange.PatientAndTestChangeDetectionRule.AudiologyTestFreeCommentIndicatesObjectChanged) != 0) {

            // Joins every test of the patient; the test conditions and the selected test id below
            // all read from this ATI alias.
            sbQuery.Append($" LEFT JOIN {databaseTableAudiometry.Name} AS {patientLinkNameAudiometry}");
            sbQuery.Append($"   ON {patientLinkNameAudiometry}.{databaseTableAudiometry.GetColumnName("PatientId")} = {patientLinkNamePatient}.{databaseTablePatient.GetColumnName("Id")}");
        }

        // Test comments use the same comment tables under separate aliases, matched by ReferenceId
        // against the test's TestDetailId. They depend on ATI, which the block above joins
        // whenever this flag is set.
        if((patientAndTestChangeDetectionRule & dataService::DataExchange.PatientAndTestChangeDetectionRule.AudiologyTestFreeCommentIndicatesObjectChanged) != 0) {

            sbQuery.Append($" LEFT JOIN {databaseTableFreeTextComment.Name} AS {patientLinkNameAudiometryFreeComment}");
            sbQuery.Append($"   ON {patientLinkNameAudiometryFreeComment}.{databaseTableFreeTextComment.GetColumnName("ReferenceId")} = {patientLinkNameAudiometry}.{databaseTableAudiometry.GetColumnName("TestDetailId")}");

            sbQuery.Append($" LEFT JOIN {databaseTablePredefinedComment.Name} AS {patientLinkNameAudiometryPredefinedComment}");
            sbQuery.Append($"   ON {patientLinkNameAudiometryPredefinedComment}.{databaseTablePredefinedComment.GetColumnName("ReferenceId")} = {patientLinkNameAudiometry}.{databaseTableAudiometry.GetColumnName("TestDetailId")}");
        }

        // The first appended condition opens with WHERE and every later one with OR, so the
        // conditions form one disjunction: a row qualifies if any enabled check detects a change.
        var whereOrAndOperator = " WHERE ";
        var orOperator = " OR ";
        var filterOperator = whereOrAndOperator;

        // A NULL export date marks a never-exported patient. This is the only check that can
        // select such a patient, because the patient-date comparisons below evaluate to unknown,
        // not true, against a NULL export date.
        if((patientAndTestChangeDetectionRule & dataService::DataExchange.PatientAndTestChangeDetectionRule.PatientNeverExported) != 0) {

            sbQuery.Append($" {filterOperator} {dateOfLastExportExpression} IS NULL");

            filterOperator = orOperator;
        }

        if((patientAndTestChangeDetectionRule & dataService::DataExchange.PatientAndTestChangeDetectionRule.PatientModificationIndicatesObjectChanged) != 0) {

            // COALESCE falls back to Created when Modified is NULL, so a record never modified
            // still counts as changed if it was created after the last export. Example: with
            // Modified NULL and Created later than the export date, the term is true.
            sbQuery.Append($" {filterOperator} COALESCE({patientLinkNamePatient}.{databaseTablePatient.GetColumnName("Modified")}, {patientLinkNamePatient}.{databaseTablePatient.GetColumnName("Created")}) > {dateOfLastExportExpression}");

            filterOperator = orOperator;
        }

        // Reads the contact joined under PATCON. When the patient has no such contact, the LEFT
        // JOIN leaves its timestamps NULL and the term is not true; the same holds for the mother
        // and carer terms below.
        if((patientAndTestChangeDetectionRule & dataService::DataExchange.PatientAndTestChangeDetectionRule.PatientProtocolContactPatientModificationIndicatesObjectChanged) != 0) {

            sbQuery.Append($" {filterOperator} COALESCE({patientLinkNameProtocolContactContact}.{databaseTableContact.GetColumnName("Modified")}, {patientLinkNameProtocolContactContact}.{databaseTableContact.GetColumnName("Created")})  > {dateOfLastExportExpression}");

            filterOperator = orOperator;
        }

        if((patientAndTestChangeDetectionRule & dataService::DataExchange.PatientAndTestChangeDetectionRule.PatientProtocolContactAddressModificationIndicatesObjectChanged) != 0) {

            sbQuery.Append($" {filterOperator} COALESCE({patientLinkNameProtocolContactAdressAddress}.{databaseTableContact.GetColumnName("Modified")}, {patientLinkNameProtocolContactAdressAddress}.{databaseTableContact.GetColumnName("Created")})  > {dateOfLastExportExpression}");

            filterOperator = orOperator;
        }

        if((patientAndTestChangeDetectionRule & dataService::DataExchange.PatientAndTestChangeDetectionRule.MotherAssociationPatientModificationIndicatesObjectChanged) != 0) {

            sbQuery.Append($" {filterOperator} COALESCE({patientLinkNameMotherProtocolContactContact}.{databaseTableContact.GetColumnName("Modified")}, {patientLinkNameMotherProtocolContactContact}.{databaseTableContact.GetColumnName("Created")})  > {dateOfLastExportExpression}");

            filterOperator = orOperator;
        }

        if((patientAndTestChangeDetectionRule & dataService::DataExchange.PatientAndTestChangeDetectionRule.MotherAssociationAddressModificationIndicatesObjectChanged) != 0) {

            sbQuery.Append($" {filterOperator} COALESCE({patientLinkNameMotherProtocolContactAdressAddress}.{databaseTableContact.GetColumnName("Modified")}, {patientLinkNameMotherProtocolContactAdressAddress}.{databaseTableContact.GetColumnName("Created")})  > {dateOfLastExportExpression}");

            filterOperator = orOperator;
        }

        if((patientAndTestChangeDetectionRule & dataService::DataExchange.PatientAndTestChangeDetectionRule.ReferenceCarerAssociationPatientModificationIndicatesObjectChanged) != 0) {

            sbQuery.Append($" {filterOperator} COALESCE({patientLinkNameCarerProtocolContactContact}.{databaseTableContact.GetColumnName("Modified")}, {patientLinkNameCarerProtocolContactContact}.{databaseTableContact.GetColumnName("Created")})  > {dateOfLastExportExpression}");

            filterOperator = orOperator;
        }

        if((patientAndTestChangeDetectionRule & dataService::DataExchange.PatientAndTestChangeDetectionRule.ReferenceCarerAssociationAddressModificationIndicatesObjectChanged) != 0) {

            sbQuery.Append($" {filterOperator} COALESCE({patientLinkNameCarerProtocolContactAdressAddress}.{databaseTableContact.GetColumnName("Modified")}, {patientLinkNameCarerProtocolContactAdressAddress}.{databaseTableContact.GetColumnName("Created")})  > {dateOfLastExportExpression}");

            filterOperator = orOperator;
        }

        if((patientAndTestChangeDetectionRule & dataService::DataExchange.PatientAndTestChangeDetectionRule.PatientRiskIndicationIndicatesObjectChanged) != 0) {

            sbQuery.Append($" {filterOperator} COALESCE({patientLinkNameRiskIndicator}.{databaseTableRiskIndicator.GetColumnName("Modified")}, {patientLinkNameRiskIndicator}.{databaseTableRiskIndicator.GetColumnName("Created")})  > {dateOfLastExportExpression}");

            filterOperator = orOperator;
        }

        // Two terms are written under one flag. filterOperator is switched to OR between them,
        // because the second term can never be the first condition of the clause.
        if((patientAndTestChangeDetectionRule & dataService::DataExchange.PatientAndTestChangeDetectionRule.PatientFreeCommentIndicatesObjectChanged) != 0) {

            sbQuery.Append($" {filterOperator} COALESCE({patientLinkNameFreeComment}.{databaseTableFreeTextComment.GetColumnName("Modified")}, {patientLinkNameFreeComment}.{databaseTableFreeTextComment.GetColumnName("Created")})  > {dateOfLastExportExpression}");

            filterOperator = orOperator;

            sbQuery.Append($" {filterOperator} COALESCE({patientLinkNamePredefinedComment}.{databaseTablePredefinedComment.GetColumnName("Modified")}, {patientLinkNamePredefinedComment}.{databaseTablePredefinedComment.GetColumnName("Created")})  > {dateOfLastExportExpression}");
        }

        if((patientAndTestChangeDetectionRule & dataService::DataExchange.PatientAndTestChangeDetectionRule.AudiologyTestModificationIndicatesObjectChanged) != 0) {

            // The parentheses keep the pair together as a single OR term. It matches a test with
            // no export date, and the PatientId check requires that a real test row was joined
            // rather than the all-NULL row a LEFT JOIN gives a patient with no tests.
            sbQuery.Append($" {filterOperator} ({testDateOfLastExportExpression} IS NULL AND {patientLinkNameAudiometry}.{databaseTableAudiometry.GetColumnName("PatientId")} IS NOT NULL)");

            filterOperator = orOperator;
        }

        if((patientAndTestChangeDetectionRule & dataService::DataExchange.PatientAndTestChangeDetectionRule.AudiologyTestModificationIndicatesObjectChangedAndExportable) != 0) {

            // Compares a test's own timestamps with the test export date. With a NULL test export
            // date the term is not true, which leaves never-exported tests to the term above.
            sbQuery.Append($" {filterOperator} COALESCE({patientLinkNameAudiometry}.{databaseTableAudiometry.GetColumnName("Modified")}, {patientLinkNameAudiometry}.{databaseTableAudiometry.GetColumnName("Created")})  > {testDateOfLastExportExpression}");

            filterOperator = orOperator;
        }

        // As with patient comments, both free text and predefined test comments are checked, each
        // against the test export date, and OR is set before the second term.
        if((patientAndTestChangeDetectionRule & dataService::DataExchange.PatientAndTestChangeDetectionRule.AudiologyTestFreeCommentIndicatesObjectChanged) != 0) {

            sbQuery.Append($" {filterOperator} COALESCE({patientLinkNameAudiometryFreeComment}.{databaseTableFreeTextComment.GetColumnName("Modified")}, {patientLinkNameAudiometryFreeComment}.{databaseTableFreeTextComment.GetColumnName("Created")})  > {testDateOfLastExportExpression}");

            filterOperator = orOperator;

            sbQuery.Append($" {filterOperator} COALESCE({patientLinkNameAudiometryPredefinedComment}.{databaseTablePredefinedComment.GetColumnName("Modified")}, {patientLinkNameAudiometryPredefinedComment}.{databaseTablePredefinedComment.GetColumnName("Created")})  > {testDateOfLastExportExpression}");
        }

        var sQueryText = sbQuery.ToString();

        // The command carries no parameters: every embedded value is a schema name, a fixed alias
        // or an integer enum value, so an empty parameter array is passed.
        var result = databaseStoreService
            .GetDbCommandCreationService()
            .Create(
                    sQueryText,
                    System.Data.CommandType.Text,
                    null,
                    null,
                    System.Array.Empty<IDbDataParameter>());

        // The command is attached through the store before it is returned, so both Load and
        // LoadAsync receive a command bound via the same store they then query with.
        databaseStoreService.AssignTransactionOrConnection(result);

        return result;
    }

}
