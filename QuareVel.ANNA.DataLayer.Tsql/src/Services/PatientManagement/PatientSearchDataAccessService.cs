/*
 * Looks up patient IDs in the patient-and-tests database in four ways: all patients, an exact
 * record-number match, a date-of-birth range with optional fallbacks for a missing birth date, or
 * a mix of overview filters. Each public method asks the factory for a started database data
 * store, gets an IDbCommand from a private builder, reads the Guid column through the store's
 * simple-entity provider and returns the IDs as a HashSet, so repeated IDs collapse. The builders
 * take table and column names from the DML services' schemas. They pass values as command
 * parameters, which are created before the command and added to it afterwards. The synchronous and
 * asynchronous methods share the same builders, and each call logs failures and its elapsed time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.ANNA.DataLayer.Contracts.Services.PatientManagement;
using QuareVel.ANNA.DataLayer.Tsql.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Model;
using QuareVel.RiskIndicatorManagement.Model;
using QuareVel.Statistics;
using PATH.Database.Contracts.Model.Schema.Column;

namespace QuareVel.ANNA.DataLayer.Tsql.Services.PatientManagement
{
    /// <summary>
    /// Holds only a logger and the data store factory. No per-search state is kept, so each call
    /// builds a fresh command from its arguments.
    /// </summary>
    internal class PatientSearchDataAccessService : IProvidePatientSearchDataAccessService
    {
        #region Fields

        /// <summary>
        /// Created once in the constructor from the shared logger name. It receives an error entry
        /// when a search fails and a timing entry after every search whose try block was entered.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// Asked on every public call for a started database data store with the patient-and-tests
        /// signature. That store supplies the schemas, the command and parameter factories, and the
        /// entity reader.
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        #endregion

        #region Constructors

        /// <summary>
        /// Both dependencies are required. The log factory is used only here to create the logger
        /// and is not kept.
        /// </summary>
        public PatientSearchDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
        {
            if (logFactoryService == null)
                throw new ArgumentNullException(nameof(logFactoryService));

            // The data store factory is checked and stored before the logger is created. A null
            // log factory therefore throws before any field is assigned.
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion

        #region Methods

        #region Public Synchronous Methods

        /// <summary>
        /// Returns the Id of every patient row, with no filter. The stopwatch starts before the
        /// store is obtained, so the logged time covers getting the store, building the command and
        /// reading the rows.
        /// </summary>
        public HashSet<Guid> GetAll()
        {
            var performanceWatch = new Stopwatch();
            performanceWatch.Start();

            // GetStarted runs outside the try block. An exception from it leaves the method
            // without the error entry and without the timing entry from finally.
            var dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(Signatures.DataStorePatientAndTests);
            try
            {
                IDbCommand command = GetAllPatientIdsCommand(dataStoreService);

                IProvideSimpleEntitiesService<Guid> simpleEntitiesProviderService = dataStoreService.GetSimpleEntitiesProviderService<Guid>();

                // Get yields the Guid read from each row. Copying the result into a HashSet drops
                // repeated values, so callers get each ID once.
                return new HashSet<Guid>(simpleEntitiesProviderService.Get(command));
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while loading all patient IDs.");

                // A bare throw keeps the original stack trace, so the caller receives the same
                // exception after it has been logged.
                throw;
            }
            finally
            {
                performanceWatch.Stop();
                // This runs in finally, so the timing entry is written on success and also after
                // an error entry; the N0 format adds group separators to the milliseconds.
                _logger.Info($"Loaded all patient IDs in {performanceWatch.ElapsedMilliseconds:N0} ms");
            }
        }

        /// <summary>
        /// Finds patients whose record number equals the argument as a whole value, using the
        /// fluent builder in GePatientIdsByMrnCommand. The overview search, by contrast, matches
        /// record numbers as substrings.
        /// </summary>
        public HashSet<Guid> SearchByMedicalRecordNumber(string medicalRecordNumber)
        {
            var performanceWatch = new Stopwatch();
            performanceWatch.Start();

            var dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(Signatures.DataStorePatientAndTests);
            try
            {
                IDbCommand command = GePatientIdsByMrnCommand(dataStoreService, medicalRecordNumber);

                IProvideSimpleEntitiesService<Guid> simpleEntitiesProviderService = dataStoreService.GetSimpleEntitiesProviderService<Guid>();

                return new HashSet<Guid>(simpleEntitiesProviderService.Get(command));
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while loading all patient IDs.");

                throw;
            }
            finally
            {
                performanceWatch.Stop();
                _logger.Info($"Loaded all patient IDs by MRN in {performanceWatch.ElapsedMilliseconds:N0} ms");
            }
        }

        /// <summary>
        /// Passes both bounds and the fallback flags unchanged to
        /// GetPatientDateOfBirthSearchCommand. With both bounds null, no date condition is written,
        /// and every patient linked to a contact with the Patient relation is returned.
        /// </summary>
        public HashSet<Guid> SearchByDoB(DateTime? startDate, DateTime? endDate, MissingDoBRuleType missingDoBRuleType)
        {
            var performanceWatch = new Stopwatch();
            performanceWatch.Start();

            var dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(Signatures.DataStorePatientAndTests);
            try
            {
                IDbCommand command = GetPatientDateOfBirthSearchCommand(
                 dataStoreService,
                 startDate,
                 endDate,
                 missingDoBRuleType);

                IProvideSimpleEntitiesService<Guid> simpleEntitiesProviderService = dataStoreService.GetSimpleEntitiesProviderService<Guid>();

                return new HashSet<Guid>(simpleEntitiesProviderService.Get(command));
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while searching patients by DoB.");

                throw;
            }
            finally
            {
                performanceWatch.Stop();
                _logger.Info($"Loaded all patient IDs by DoB in {performanceWatch.ElapsedMilliseconds:N0} ms");
            }
        }

        /// <summary>
        /// Combines optional filters. A null or empty string, a null date or a null result leaves
        /// that filter out. includeRiskPatients is passed to the builder as riskPatientsOnly, which
        /// narrows the rows to risk indicator value Yes instead of adding patients.
        /// </summary>
        public HashSet<Guid> SearchByOverviewFields(
            string patientRecordNumber,
            string lastName,
            string firstName,
            DateTime? doB,
            DateTime? testDate,
            AudiologyTestResult? testResult,
            bool includeRiskPatients,
            bool includePatientsInWorkList)
        {
            var performanceWatch = new Stopwatch();
            performanceWatch.Start();

            var dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(Signatures.DataStorePatientAndTests);
            try
            {
                IDbCommand command = GetPatientOverviewFieldsSearchCommand(
                    dataStoreService,
                    patientRecordNumber,
                    lastName,
                    firstName,
                    doB,
                    testDate,
                    testResult,
                    includeRiskPatients,
                    includePatientsInWorkList);

                IProvideSimpleEntitiesService<Guid> simpleEntitiesProviderService = dataStoreService.GetSimpleEntitiesProviderService<Guid>();

                return new HashSet<Guid>(simpleEntitiesProviderService.Get(command));
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while searching patients by overview fields.");

                throw;
            }
            finally
            {
                performanceWatch.Stop();
                _logger.Info($"Loaded all patient IDs by overview fields in {performanceWatch.ElapsedMilliseconds:N0} ms");
            }
        }

        #endregion

        #region Public Asynchronous Methods

        /// <summary>
        /// Runs the same query as GetAll. Getting the store and building the command still run
        /// synchronously before the first await; only reading the rows is awaited and receives the
        /// cancellation token.
        /// </summary>
        public async Task<HashSet<Guid>> GetAllAsync(CancellationToken cancellationToken)
        {
            var performanceWatch = new Stopwatch();
            performanceWatch.Start();

            var dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(Signatures.DataStorePatientAndTests);
            try
            {
                IDbCommand command = GetAllPatientIdsCommand(dataStoreService);

                IProvideSimpleEntitiesService<Guid> simpleEntitiesProviderService = dataStoreService.GetSimpleEntitiesProviderService<Guid>();

                // If GetAsync throws because of cancellation, the exception goes through the same
                // catch block, so it is logged as an error and rethrown like any other failure.
                var result = await simpleEntitiesProviderService.GetAsync(command, cancellationToken);

                return new HashSet<Guid>(result);
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while loading all patient IDs (async).");

                throw;
            }
            finally
            {
                performanceWatch.Stop();
                _logger.Info($"Loaded all patient IDs in {performanceWatch.ElapsedMilliseconds:N0} ms (async)");
            }
        }



        /// <summary>
        /// Async counterpart of SearchByMedicalRecordNumber, built on the same exact-match command;
        /// only the read is awaited.
        /// </summary>
        public async Task<HashSet<Guid>> SearchByMedicalRecordNumberAsync(
            string medicalRecordNumber,
            CancellationToken cancellationToken)
        {
            var performanceWatch = new Stopwatch();
            performanceWatch.Start();

            var dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(Signatures.DataStorePatientAndTests);
            try
            {
                IDbCommand command = GePatientIdsByMrnCommand(dataStoreService, medicalRecordNumber);

                IProvideSimpleEntitiesService<Guid> simpleEntitiesProviderService = dataStoreService.GetSimpleEntitiesProviderService<Guid>();

                var result = await simpleEntitiesProviderService.GetAsync(command, cancellationToken);

                return new HashSet<Guid>(result);
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while loading all patient IDs.");

                throw;
            }
            finally
            {
                performanceWatch.Stop();
                _logger.Info($"Loaded all patient IDs by MRN in {performanceWatch.ElapsedMilliseconds:N0} ms (async)");
            }
        }

        /// <summary>
        /// Async counterpart of SearchByDoB. It uses the same command builder, so the bound
        /// handling and fallback flags behave exactly as in the synchronous method.
        /// </summary>
        public async Task<HashSet<Guid>> SearchByDoBAsync(
            DateTime? startDate,
            DateTime? endDate,
            MissingDoBRuleType missingDoBRuleType,
            CancellationToken cancellationToken)
        {
            var performanceWatch = new Stopwatch();
            performanceWatch.Start();

            var dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(Signatures.DataStorePatientAndTests);
            try
            {
                IDbCommand command = GetPatientDateOfBirthSearchCommand(
                 dataStoreService,
                 startDate,
                 endDate,
                 missingDoBRuleType);

                IProvideSimpleEntitiesService<Guid> simpleEntitiesProviderService = dataStoreService.GetSimpleEntitiesProviderService<Guid>();

                var result = await simpleEntitiesProviderService.GetAsync(command, cancellationToken);

                return new HashSet<Guid>(result);
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while searching patients by DoB (async).");


                throw;
            }
            finally
            {
                performanceWatch.Stop();
                _logger.Info($"Loaded all patient IDs by DoB in {performanceWatch.ElapsedMilliseconds:N0} ms (async)");
            }
        }


        #endregion

        /// <summary>
        /// Builds plain text of the form SELECT PAT.&lt;Id column&gt; FROM &lt;patient table&gt; AS
        /// PAT, with no WHERE clause and no parameters. Only the alias is fixed; the table and
        /// column names come from the Patient schema.
        /// </summary>
        private IDbCommand GetAllPatientIdsCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            IProvideDataManipulationCommandService<Patient> patientDmlService = dataStoreService.GetDataManipulationService<Patient>();
            // Get the schema
            IDatabaseTable patientSchema = patientDmlService.GetSchema();

            string patientShortName = "PAT";

            var stringBuilder = new StringBuilder();
            stringBuilder.Append($"SELECT {patientShortName}.{patientSchema.GetColumnName(nameof(Patient.Id))}");
            stringBuilder.Append($"  FROM {patientSchema.Name} AS {patientShortName}");

            string sql = stringBuilder.ToString();

            // The command is created from the finished text. Like every builder here, it passes
            // the command to AssignTransactionOrConnection before returning it.
            IDbCommand command = dataStoreService.GetDbCommandCreationService()
                .Create(sql, CommandType.Text);


            dataStoreService.AssignTransactionOrConnection(command);

            return command;
        }

        /// <summary>
        /// Uses the fluent DML builder instead of hand-written SQL. It selects the Id column where
        /// PatientRecordNumber equals mrn, so the value is compared as a whole and not as a LIKE
        /// pattern.
        /// </summary>
        private IDbCommand GePatientIdsByMrnCommand(IProvideDatabaseDataStoreService dataStoreService, string mrn)
        {
            IProvideDataManipulationCommandService<Patient> patientDmlService = dataStoreService.GetDataManipulationService<Patient>();

            IDbCommand result = patientDmlService
               .UseColumn(p => p.Id)
               .WhereColumnValue(p => p.PatientRecordNumber, mrn)
               .GetSelectCommand(dataStoreService);

            dataStoreService.AssignTransactionOrConnection(result);

            return result;
        }

        /// <summary>
        /// Returns the PatientId of each patient-contact association whose relation is Patient,
        /// joined to its contact. When at least one bound is given, an effective birth date is
        /// chosen from missingDoBRule and compared with the bounds. The flags are tested with
        /// HasFlag, so a rule with both flags set takes the first branch.
        /// </summary>
        private IDbCommand GetPatientDateOfBirthSearchCommand(
           IProvideDatabaseDataStoreService databaseStoreService,
           DateTime? dobStartDate,
           DateTime? dobEndDate,
           MissingDoBRuleType missingDoBRule)
        {
            if (databaseStoreService == null)
                throw new ArgumentNullException(nameof(databaseStoreService));

            // These three DML services are used only for their schemas, which give the
            // association, contact and audiology test table and column names used in the text.
            IProvideDataManipulationCommandService<PatientContactAssociation> patientContactAssociationDmlService =
               databaseStoreService.GetDataManipulationService<PatientContactAssociation>();

            IProvideDataManipulationCommandService<Contact> contactDmlService =
               databaseStoreService.GetDataManipulationService<Contact>();

            IProvideDataManipulationCommandService<AudiologyTestInformation> audiologyTestDmlService =
               databaseStoreService.GetDataManipulationService<AudiologyTestInformation>();

            // Get the schemas
            IDatabaseTable patientContactAssociationSchema = patientContactAssociationDmlService.GetSchema();
            IDatabaseTable contactSchema = contactDmlService.GetSchema();
            IDatabaseTable audiologyTestSchema = audiologyTestDmlService.GetSchema();

            // Short names
            string pcaShortName = "PCA";
            // These aliases are shared by the whole statement. The test subquery refers to the
            // outer PCA alias to correlate on PatientId, so renaming one alias means renaming it
            // everywhere.
            string cShortName = "C";
            string atShortName = "ATI";

            // Build the WHERE conditions and add their parameters
            var parameters = new List<IDbDataParameter>();

            // A parameter is created only for a bound that is given. The comparison chosen later
            // uses only the names of bounds that exist, so the text never refers to a missing
            // parameter.
            const string whereStartDateParameterName = "@WhereStartDate";
            if (dobStartDate != null)
            {
                // The nullable DateTime is passed as it is, typed as Date. Unlike the overview
                // search, no day boundaries are computed here.
                IDbDataParameter parameter =
                   databaseStoreService.GetDbCommandParameterService()
                      .Create(
                         whereStartDateParameterName,
                         dobStartDate,
                         false,
                         parameterType: DatabaseColumnType.Date);

                parameters.Add(parameter);
            }

            const string whereEndDateParameterName = "@WhereEndDate";
            if (dobEndDate != null)
            {
                IDbDataParameter parameter =
                   databaseStoreService.GetDbCommandParameterService()
                      .Create(
                         whereEndDateParameterName,
                         dobEndDate,
                         false,
                         parameterType: DatabaseColumnType.Date);

                parameters.Add(parameter);
            }

            var stringBuilder = new StringBuilder();
            stringBuilder.Append($"SELECT {patientContactAssociationSchema.GetColumnName(nameof(PatientContactAssociation.PatientId))}");
            stringBuilder.Append($"  FROM {patientContactAssociationSchema.Name} AS {pcaShortName}");
            stringBuilder.Append($" INNER JOIN {contactSchema.Name} as {cShortName}");
            stringBuilder.Append($" ON {cShortName}.{contactSchema.GetColumnName(nameof(Contact.Id))} = {pcaShortName}.{patientContactAssociationSchema.GetColumnName(nameof(PatientContactAssociation.ContactId))}");
            // Keeps only associations whose RelationToPatient equals the Patient relation value,
            // so the date is taken from the contact linked in that role. The enum value is written
            // into the SQL as a literal number, not as a parameter.
            stringBuilder.Append($" WHERE {pcaShortName}.{patientContactAssociationSchema.GetColumnName(nameof(PatientContactAssociation.RelationToPatient))} = {(short)ContactRelationType.Patient}");

            // Without either bound, no date clause is added and missingDoBRule has no effect.
            // Otherwise, after the branches below, the comparison written is BETWEEN for two
            // bounds (inclusive at both ends), >= for a start only, or <= for an end only.
            if (dobStartDate != null || dobEndDate != null)
            {
                // With both flags set, the effective date is DateOfBirth, else the latest test
                // date, else the date part of Created. For example, a contact with no birth date
                // and no tests is compared by the day it was created.
                if (missingDoBRule.HasFlag(MissingDoBRuleType.UseFirstTestDate) &&
                    missingDoBRule.HasFlag(MissingDoBRuleType.UseCreationTimeStamp))
                {

                    stringBuilder.Append(" AND COALESCE (");
                    stringBuilder.Append($"   {cShortName}.{contactSchema.GetColumnName(nameof(Contact.DateOfBirth))}");
                    // TOP 1 with ORDER BY ... DESC picks the most recent test date for this
                    // patient. A patient with no tests yields NULL here, so the next fallback
                    // applies. The test date is converted to date, as Created is below.
                    stringBuilder.Append($",( SELECT TOP 1 CONVERT(date,{atShortName}.{audiologyTestSchema.GetColumnName(nameof(AudiologyTestInformation.TestDate))})");
                    stringBuilder.Append($"  FROM     {audiologyTestSchema.Name} as {atShortName}");
                    stringBuilder.Append($"  WHERE    {atShortName}.{audiologyTestSchema.GetColumnName(nameof(AudiologyTestInformation.PatientId))} = {pcaShortName}.{patientContactAssociationSchema.GetColumnName(nameof(PatientContactAssociation.PatientId))}");
                    stringBuilder.Append($"  ORDER BY {atShortName}.{audiologyTestSchema.GetColumnName(nameof(AudiologyTestInformation.TestDate))} DESC");
                    stringBuilder.Append(" )");
                    // Created is converted to date, so its time of day does not push a value past
                    // an end bound on the same day.
                    stringBuilder.Append($" , CONVERT(date,{cShortName}.{contactSchema.GetColumnName(nameof(Contact.Created))})");
                    stringBuilder.Append(")");


                }
                else if (missingDoBRule.HasFlag(MissingDoBRuleType.UseFirstTestDate))
                {
                    stringBuilder.Append(" AND COALESCE (");
                    stringBuilder.Append($"   {cShortName}.{contactSchema.GetColumnName(nameof(Contact.DateOfBirth))}");
                    stringBuilder.Append($",( SELECT TOP 1 CONVERT(date,{atShortName}.{audiologyTestSchema.GetColumnName(nameof(AudiologyTestInformation.TestDate))})");
                    stringBuilder.Append($"  FROM     {audiologyTestSchema.Name} as {atShortName}");
                    stringBuilder.Append($"  WHERE    {atShortName}.{audiologyTestSchema.GetColumnName(nameof(AudiologyTestInformation.PatientId))} = {pcaShortName}.{patientContactAssociationSchema.GetColumnName(nameof(PatientContactAssociation.PatientId))}");
                    stringBuilder.Append($"  ORDER BY {atShortName}.{audiologyTestSchema.GetColumnName(nameof(AudiologyTestInformation.TestDate))} DESC");
                    stringBuilder.Append(" )");
                    stringBuilder.Append(")");
                }
                else if (missingDoBRule.HasFlag(MissingDoBRuleType.UseCreationTimeStamp))
                {
                    stringBuilder.Append(" AND COALESCE (");
                    stringBuilder.Append($"   {cShortName}.{contactSchema.GetColumnName(nameof(Contact.DateOfBirth))}");
                    stringBuilder.Append($" , CONVERT(date,{cShortName}.{contactSchema.GetColumnName(nameof(Contact.Created))})");
                    stringBuilder.Append(")");
                }
                else
                {
                    // With no fallback flag, contacts without a DateOfBirth compare as NULL and
                    // drop out of any date-bounded search.
                    stringBuilder.Append($" AND {cShortName}.{contactSchema.GetColumnName(nameof(Contact.DateOfBirth))}");
                }

                // Append the Where with the start/end date if necessary
                if (dobStartDate != null && dobEndDate != null)
                    stringBuilder.Append($" BETWEEN {whereStartDateParameterName} AND {whereEndDateParameterName}");
                else if (dobStartDate != null)
                    stringBuilder.Append($" >= {whereStartDateParameterName}");
                else
                    stringBuilder.Append($" <= {whereEndDateParameterName}");
            }

            string sql = stringBuilder.ToString();

            IDbCommand command = databaseStoreService.GetDbCommandCreationService()
                .Create(sql, CommandType.Text);

            // Add all parameters at once, that is needed because the command object's Parameters.Add() can only be used
            // if the command object itself is already assigned.
            foreach (IDbDataParameter parameter in parameters)
            {
                // Adds the parameters collected above, in the order they were created. Only the
                // bounds that were given are present.
                command.Parameters?.Add(parameter);
            }

            databaseStoreService.AssignTransactionOrConnection(command);

            return command;
        }

        /// <summary>
        /// Assembles SELECT DISTINCT, then one FROM table with LEFT JOINs, then a WHERE chain, each
        /// shaped by which filters are present. The first present filter in the order worklist or
        /// record number, name or birth date, test date or result, risk picks the FROM table and
        /// its patient id column. Every later table is LEFT JOINed on that column.
        /// </summary>
        private IDbCommand GetPatientOverviewFieldsSearchCommand(
           IProvideDatabaseDataStoreService databaseStoreService,
           string patientRecordNumber,
           string lastName,
           string firstName,
           DateTime? doB,
           DateTime? testDate,
           AudiologyTestResult? testResult,
           bool riskPatientsOnly,
           bool includePatientsInWorkList)
        {
            if (databaseStoreService == null)
                throw new ArgumentNullException(nameof(databaseStoreService));

            // Six DML services supply the schemas for the patient, association, contact, audiology
            // test, risk indicator and screening tables. Only names are read from them.
            IProvideDataManipulationCommandService<Patient> patientDmlService =
               databaseStoreService.GetDataManipulationService<Patient>();

            IProvideDataManipulationCommandService<PatientContactAssociation> patientContactAssociationDmlService =
               databaseStoreService.GetDataManipulationService<PatientContactAssociation>();

            IProvideDataManipulationCommandService<Contact> contactDmlService =
               databaseStoreService.GetDataManipulationService<Contact>();

            IProvideDataManipulationCommandService<AudiologyTestInformation> audiologyTestDmlService =
               databaseStoreService.GetDataManipulationService<AudiologyTestInformation>();

            IProvideDataManipulationCommandService<PatientRiskIndicator> patientRiskIndicationDmlService = databaseStoreService.GetDataManipulationService<PatientRiskIndicator>();

            IProvideDataManipulationCommandService<PatientScreeningInformation> patientScreeningDmlService =
               databaseStoreService.GetDataManipulationService<PatientScreeningInformation>();


            // Get the schemas
            IDatabaseTable patientSchema = patientDmlService.GetSchema();
            IDatabaseTable patientContactAssociationSchema = patientContactAssociationDmlService.GetSchema();
            IDatabaseTable contactSchema = contactDmlService.GetSchema();
            IDatabaseTable audiologyTestSchema = audiologyTestDmlService.GetSchema();
            IDatabaseTable patientRiskIndicatorSchema = patientRiskIndicationDmlService.GetSchema();
            IDatabaseTable patientScreeningInformation = patientScreeningDmlService.GetSchema();

            // Short names
            string pShortName = "P";
            // These aliases are fixed in the text. The selected column and every join condition
            // refer to them, so they must match the FROM and JOIN clauses.
            string pcaShortName = "PCA";
            string cShortName = "C";
            string atShortName = "ATI";
            string priShortName = "PRI";
            string psiShortName = "PSI";

            // Build the WHERE conditions and add their parameters
            var parameters = new List<IDbDataParameter>();

            // Text filters become LIKE patterns with the value wrapped in %. Searching "mit" sends
            // "%mit%", which matches any record number containing it. An empty string counts as
            // absent, just like null.
            const string patientRecordNumberParameterName = "@PatientRecordNumber";
            if (!string.IsNullOrEmpty(patientRecordNumber))
            {
                IDbDataParameter parameter =
                   databaseStoreService.GetDbCommandParameterService()
                      .Create(
                         patientRecordNumberParameterName,
                         value: $"%{patientRecordNumber}%",
                         true,
                         parameterType: DatabaseColumnType.AnsiString);

                parameters.Add(parameter);
            }

            const string lastNameParameterName = "@LastName";
            // The last-name pattern is compared with Contact.Surname, so this filter needs the
            // contact join added further down.
            if (!string.IsNullOrEmpty(lastName))
            {
                IDbDataParameter parameter =
                   databaseStoreService.GetDbCommandParameterService()
                      .Create(
                         lastNameParameterName,
                         value: $"%{lastName}%",
                         true,
                         parameterType: DatabaseColumnType.AnsiString);

                parameters.Add(parameter);
            }

            const string firstNameParameterName = "@FirstName";
            // The first-name pattern is compared with Contact.Forename1 only.
            if (!string.IsNullOrEmpty(firstName))
            {
                IDbDataParameter parameter =
                   databaseStoreService.GetDbCommandParameterService()
                      .Create(
                         firstNameParameterName,
                         value: $"%{firstName}%",
                         true,
                         parameterType: DatabaseColumnType.AnsiString);

                parameters.Add(parameter);
            }

            const string dobStartDateParameterName = "@DoBStartDate";
            const string dobEndDateParameterName = "@DoBEndDate";
            // The birth date is turned into a range for that calendar day. Start is midnight of
            // the given day, and end is one millisecond before the next midnight, so day D gives D
            // 00:00:00.000 and D 23:59:59.999. The WHERE clause compares against them with >= and
            // <=.
            if (doB != null)
            {
                IDbDataParameter startParameter =
                   databaseStoreService.GetDbCommandParameterService()
                      .Create(
                         dobStartDateParameterName,
                         value: doB.Value.Date,
                         false,
                         parameterType: DatabaseColumnType.Date);
                IDbDataParameter endParameter =
                   databaseStoreService.GetDbCommandParameterService()
                      .Create(
                         dobEndDateParameterName,
                         value: doB.Value.Date.AddDays(1).Subtract(new TimeSpan(0, 0, 0, 0, 1)),
                         true,
                         parameterType: DatabaseColumnType.Date);

                parameters.Add(startParameter);
                parameters.Add(endParameter);
            }

            const string testDateStartDateParameterName = "@TestDateStartDate";
            const string testDateEndDateParameterName = "@TestDateEndDate";
            // The test date uses a half-open range: start is midnight of the day, and end is
            // midnight of the next day, compared with <. A test at 23:59 on day D matches, while
            // one at 00:00 on D+1 does not.
            if (testDate != null)
            {
                IDbDataParameter startParameter =
                   databaseStoreService.GetDbCommandParameterService()
                      .Create(
                         testDateStartDateParameterName,
                         value: testDate.Value.Date,
                         false,
                         parameterType: DatabaseColumnType.Date);
                IDbDataParameter endParameter =
                   databaseStoreService.GetDbCommandParameterService()
                      .Create(
                         testDateEndDateParameterName,
                         value: testDate.Value.Date.AddDays(1),
                         true,
                         parameterType: DatabaseColumnType.Date);

                parameters.Add(startParameter);
                parameters.Add(endParameter);
            }

            const string testResultParameterName = "@TestResult";
            // The nullable enum is passed as the value with Int32 type. This single parameter
            // serves both the left-ear and the right-ear comparison.
            if (testResult != null)
            {
                IDbDataParameter parameter =
                   databaseStoreService.GetDbCommandParameterService()
                      .Create(
                         testResultParameterName,
                         value: testResult,
                         true,
                         parameterType: DatabaseColumnType.Int32);

                parameters.Add(parameter);
            }

            const string riskPatientParameterName = "@RiskIndicatorValue";
            // The risk filter compares RiskIndicatorValue with the Yes value. One matching
            // indicator row is enough for a patient, and DISTINCT removes repeats when several
            // rows match.
            if (riskPatientsOnly)
            {
                IDbDataParameter parameter =
                   databaseStoreService.GetDbCommandParameterService()
                      .Create(
                         riskPatientParameterName,
                         value: RiskIndicatorValueType.Yes,
                         true,
                         parameterType: DatabaseColumnType.Int32);

                parameters.Add(parameter);
            }

            const string isOnWorkinglistParameterName = "@IsOnWorkinglist";
            // The value is always true, so the clause written later matches screening rows whose
            // IsOnWorkingList is set.
            if (includePatientsInWorkList)
            {
                IDbDataParameter parameter =
                   databaseStoreService.GetDbCommandParameterService()
                      .Create(
                         isOnWorkinglistParameterName,
                         value: true,
                         true,
                         parameterType: DatabaseColumnType.Boolean);

                parameters.Add(parameter);
            }

            var stringBuilder = new StringBuilder();

            // Select statement
            string fieldForSelectStatement = string.Empty;
            // Chooses the selected column. It is the patient Id when the worklist or record-number
            // filter is present, otherwise the PatientId of the association, test or risk table,
            // whichever filter comes first. The same expression is reused as the key of every LEFT
            // JOIN, so it must name the FROM table.
            if (includePatientsInWorkList)
            {
                fieldForSelectStatement = $"{pShortName}.{patientSchema.GetColumnName(nameof(Patient.Id))}";

            }
            else if (fieldForSelectStatement.Length == 0 && !string.IsNullOrEmpty(patientRecordNumber))
            {
                fieldForSelectStatement = $"{pShortName}.{patientSchema.GetColumnName(nameof(Patient.Id))}";

            }
            else
            {
                if (fieldForSelectStatement.Length == 0 && (!string.IsNullOrEmpty(lastName) || !string.IsNullOrEmpty(firstName) || doB != null))
                {
                    fieldForSelectStatement = $"{pcaShortName}.{patientContactAssociationSchema.GetColumnName(nameof(PatientContactAssociation.PatientId))}";
                }
                else if (fieldForSelectStatement.Length == 0 && (testDate != null || testResult != null))
                {
                    fieldForSelectStatement = $"{atShortName}.{audiologyTestSchema.GetColumnName(nameof(AudiologyTestInformation.PatientId))}";
                }
                else if (fieldForSelectStatement.Length == 0 && riskPatientsOnly)
                {
                    fieldForSelectStatement = $"{priShortName}.{patientRiskIndicatorSchema.GetColumnName(nameof(PatientRiskIndicator.PatientId))}";
                }
            }

            // DISTINCT collapses repeats caused by joining several contacts, tests or risk rows to
            // one patient.
            stringBuilder.AppendLine($"SELECT DISTINCT {fieldForSelectStatement}");

            // From statement
            string fromStatement = string.Empty;
            var fromSubqueries = new StringBuilder();
            // The worklist mode starts FROM the patient table and LEFT JOINs screening information
            // on P.Id = PSI.Id. Screening rows are therefore matched by their own Id column
            // against the patient Id.
            if (includePatientsInWorkList)
            {
                fromStatement = "  FROM " + patientSchema.Name + " " + pShortName;
                fromSubqueries.AppendLine($"  LEFT JOIN {patientScreeningInformation.Name} {psiShortName}");
                fromSubqueries.AppendLine($"    ON {fieldForSelectStatement} = {psiShortName}.{patientScreeningInformation.GetColumnName(nameof(PatientScreeningInformation.Id))}");
            }

            // The record-number filter also needs the patient table. If the worklist mode has
            // already set it as the FROM table, nothing more is added.
            if (!string.IsNullOrEmpty(patientRecordNumber) && fromStatement.Length == 0)
            {
                fromStatement = "  FROM " + patientSchema.Name + " " + pShortName;
            }

            // Name and birth-date filters need the contact, reached through the association. The
            // Patient relation sits in the contact ON clause, so contacts with other relations
            // leave the C columns NULL and fail the name and date conditions.
            if (!string.IsNullOrEmpty(lastName) || !string.IsNullOrEmpty(firstName) || doB != null)
            {
                if (fromStatement.Length == 0)
                {
                    fromStatement = "  FROM " + patientContactAssociationSchema.Name + " " + pcaShortName;

                    fromSubqueries.AppendLine($"  LEFT JOIN {contactSchema.Name} {cShortName}");
                    fromSubqueries.AppendLine($"    ON {pcaShortName}.{patientContactAssociationSchema.GetColumnName(nameof(PatientContactAssociation.ContactId))} = {cShortName}.{contactSchema.GetColumnName(nameof(Contact.Id))}");
                    fromSubqueries.AppendLine($"   AND {pcaShortName}.{patientContactAssociationSchema.GetColumnName(nameof(PatientContactAssociation.RelationToPatient))} = {(int)ContactRelationType.Patient}");
                }
                else
                {
                    // When another table is the FROM table, the association is joined on the
                    // selected patient id column before the contact can be joined through it.
                    fromSubqueries.AppendLine($"  LEFT JOIN {patientContactAssociationSchema.Name} {pcaShortName}");
                    fromSubqueries.AppendLine($"    ON {fieldForSelectStatement} = {pcaShortName}.{patientContactAssociationSchema.GetColumnName(nameof(PatientContactAssociation.PatientId))}");

                    fromSubqueries.AppendLine($"  LEFT JOIN {contactSchema.Name} {cShortName}");
                    fromSubqueries.AppendLine($"    ON {pcaShortName}.{patientContactAssociationSchema.GetColumnName(nameof(PatientContactAssociation.ContactId))} = {cShortName}.{contactSchema.GetColumnName(nameof(Contact.Id))}");
                    fromSubqueries.AppendLine($"   AND {pcaShortName}.{patientContactAssociationSchema.GetColumnName(nameof(PatientContactAssociation.RelationToPatient))} = {(int)ContactRelationType.Patient}");
                }
            }

            // Test date and test result share one join to the test table, so both conditions apply
            // to the same test row.
            if (testDate != null || testResult != null)
            {
                if (fromStatement.Length == 0)
                {
                    fromStatement = "  FROM " + audiologyTestSchema.Name + " " + atShortName;
                }
                else
                {
                    fromSubqueries.AppendLine($"  LEFT JOIN {audiologyTestSchema.Name} {atShortName}");
                    fromSubqueries.AppendLine($"    ON {fieldForSelectStatement} = {atShortName}.{audiologyTestSchema.GetColumnName(nameof(AudiologyTestInformation.PatientId))}");
                }
            }

            // The risk table is the FROM table only when no other filter is present; otherwise it
            // is joined on the selected column.
            if (riskPatientsOnly)
            {
                if (fromStatement.Length == 0)
                {
                    fromStatement = "  FROM " + patientRiskIndicatorSchema.Name + " " + priShortName;
                }
                else
                {
                    fromSubqueries.AppendLine($"  LEFT JOIN {patientRiskIndicatorSchema.Name} {priShortName}");
                    fromSubqueries.AppendLine($"    ON {fieldForSelectStatement} = {priShortName}.{patientRiskIndicatorSchema.GetColumnName(nameof(PatientRiskIndicator.PatientId))}");
                }


            }

            // The FROM line comes first, then every join in the order the filters were checked
            // above, each ending with a line break.
            stringBuilder.AppendLine($"{fromStatement}");
            stringBuilder.Append($"{fromSubqueries}");

            // Where statement
            string whereClause = " WHERE";
            // actualWhereClause starts as WHERE and switches to AND after the first condition
            // written. This lets the conditions chain correctly whichever filters are present.
            const string whereClauseExtension = "   AND";
            string actualWhereClause = whereClause;

            if (!string.IsNullOrEmpty(patientRecordNumber))
            {
                // The record number is compared with LIKE and the %-wrapped parameter on the
                // patient alias, which is the FROM table whenever this filter is set.
                stringBuilder.AppendLine($"{actualWhereClause} {pShortName}.{patientSchema.GetColumnName(nameof(Patient.PatientRecordNumber))} like {patientRecordNumberParameterName}");
                actualWhereClause = whereClauseExtension;
            }

            if (!string.IsNullOrEmpty(lastName))
            {
                stringBuilder.AppendLine($"{actualWhereClause} {cShortName}.{contactSchema.GetColumnName(nameof(Contact.Surname))} like {lastNameParameterName}");
                actualWhereClause = whereClauseExtension;
            }

            if (!string.IsNullOrEmpty(firstName))
            {
                stringBuilder.AppendLine($"{actualWhereClause} {cShortName}.{contactSchema.GetColumnName(nameof(Contact.Forename1))} like {firstNameParameterName}");
                actualWhereClause = whereClauseExtension;
            }

            if (doB != null)
            {
                // Both birth-date bounds sit in parentheses, so they stay one condition when
                // further ANDs follow.
                stringBuilder.AppendLine($"{actualWhereClause} (");
                stringBuilder.AppendLine($"        {cShortName}.{contactSchema.GetColumnName(nameof(Contact.DateOfBirth))} >= {dobStartDateParameterName}");
                stringBuilder.AppendLine("        AND");
                stringBuilder.AppendLine($"        {cShortName}.{contactSchema.GetColumnName(nameof(Contact.DateOfBirth))} <= {dobEndDateParameterName}");
                stringBuilder.AppendLine("       )");
                actualWhereClause = whereClauseExtension;
            }

            if (testDate != null)
            {
                // The test date is compared with >= start and < end, matching the half-open range
                // built for its parameters.
                stringBuilder.AppendLine($"{actualWhereClause} (");
                stringBuilder.AppendLine($"        {atShortName}.{audiologyTestSchema.GetColumnName(nameof(AudiologyTestInformation.TestDate))} >= {testDateStartDateParameterName}");
                stringBuilder.AppendLine("        AND");
                stringBuilder.AppendLine($"        {atShortName}.{audiologyTestSchema.GetColumnName(nameof(AudiologyTestInformation.TestDate))} < {testDateEndDateParameterName}");
                stringBuilder.AppendLine("       )");
                actualWhereClause = whereClauseExtension;
            }

            // A test matches if either the left-ear or the right-ear result equals the parameter.
            // The parentheses keep the OR from mixing with the surrounding ANDs.
            if (testResult != null)
            {
                stringBuilder.AppendLine($"{actualWhereClause} (");
                stringBuilder.AppendLine($"        {atShortName}.{audiologyTestSchema.GetColumnName(nameof(AudiologyTestInformation.LeftEarTestResult))} = {testResultParameterName}");
                stringBuilder.AppendLine("         OR");
                stringBuilder.AppendLine($"        {atShortName}.{audiologyTestSchema.GetColumnName(nameof(AudiologyTestInformation.RightEarTestResult))} = {testResultParameterName}");
                stringBuilder.AppendLine("       )");
                actualWhereClause = whereClauseExtension;
            }

            if (riskPatientsOnly)
            {
                stringBuilder.AppendLine($"{actualWhereClause} {priShortName}.{patientRiskIndicatorSchema.GetColumnName(nameof(PatientRiskIndicator.RiskIndicatorValue))} = {riskPatientParameterName}");
                actualWhereClause = whereClauseExtension;
            }

            // When other conditions come first, the worklist condition is joined with OR. AND
            // binds tighter than OR in T-SQL, so the WHERE reads (all other conditions) OR
            // PSI.IsOnWorkingList = true. Patients on the working list are then returned whether
            // or not they match the other filters. On its own, it is the only condition.
            if (includePatientsInWorkList)
            {
                if (actualWhereClause == whereClauseExtension)
                    actualWhereClause = "    OR";

                stringBuilder.AppendLine($"{actualWhereClause} {psiShortName}.{patientScreeningInformation.GetColumnName(nameof(PatientScreeningInformation.IsOnWorkingList))} = {isOnWorkinglistParameterName}");
            }

            string sql = stringBuilder.ToString();

            IDbCommand command = databaseStoreService.GetDbCommandCreationService()
                .Create(sql, CommandType.Text);

            // Add all parameters at once, that is needed because the command object's Parameters.Add() can only be used
            // if the command object itself is already assigned.
            foreach (IDbDataParameter parameter in parameters)
            {
                // Every parameter added here belongs to a filter that also wrote its name into the
                // text, so names and parameters correspond one to one.
                command.Parameters.Add(parameter);
            }

            // The command is attached to the data store's transaction or connection only after its
            // parameters are in place, as in the other builders.
            databaseStoreService.AssignTransactionOrConnection(command);

            return command;
        }

        #endregion
    }
}
