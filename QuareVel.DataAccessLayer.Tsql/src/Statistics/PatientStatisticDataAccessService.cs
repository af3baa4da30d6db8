/*
 * Builds and runs one aggregate T-SQL query that counts patients by the combined right and left
 * ear screening result of each requested test type, optionally filtered by date of birth.
 * GetStatistic and GetStatisticAsync follow the same path: they take a started data store, have
 * GetLoadCommand build the command, map the rows to DtoPatientStatistic and return the first one.
 * GetLoadCommand takes its column list from GetTestTypeSubQuery, one block per test type, and
 * joins patient-contact associations to contacts and screening information. The MissingDoBRuleType
 * flags decide which substitute date stands in for a missing date of birth. Load failures are
 * logged and rethrown.
 */
namespace QuareVel.DataAccessLayer.Tsql.Statistics;

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using PATH.Database.Contracts.Model.Schema.Column;
using AdoNetCore.Contracts;
using AdoNetCore.Contracts.Services.DataStore;
using AdoNetCore.Contracts.Services.Entities;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using Configuration.Contracts;
using Contracts.Statistics;
using DataStore.Contracts.Services;
using Dto.Statistics;
using Logger.Contracts.Services;
using QuareVel.PatientManagement.Model;
using QuareVel.Statistics;
using TestResult = QuareVel.AudiologyTestManagement.Model.Enums.AudiologyTestResult;

internal class PatientStatisticDataAccessService : IProvidePatientStatisticDataAccessService
{
    /// <summary>
    /// Created once in the constructor from the factory under Constants.LoggerName and shared by
    /// both load methods.
    /// </summary>
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    /// <summary>
    /// Throws ArgumentNullException if either argument is null; only the data store factory is
    /// kept, while the log factory is used once to create the logger.
    /// </summary>
    public PatientStatisticDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
    {
        //param checks
        if (logFactoryService == null) { throw new ArgumentNullException(nameof(logFactoryService)); }

        //own values
        this._dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

        //derived values
        this._logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// The data store is fetched before the try block, so a failure there is not logged by this
    /// method. The SELECT holds only SUM aggregates and no GROUP BY, so SQL Server returns a single
    /// row, which FirstOrDefault picks. If no patient matches, that row still comes back, but with
    /// NULL sums rather than zeros.
    /// </summary>
    public DtoPatientStatistic GetStatistic(IEnumerable<TestType> testTypes, DateTime? dobStartDate, DateTime? dobEndDate, MissingDoBRuleType statisticDoBRule)
    {
        //get required services
        var databaseStoreService = this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
        IEnumerable<DtoPatientStatistic> dtoPatientStatisticsResult;
        try
        {
            //get load command
            var command = this.GetLoadCommand(databaseStoreService, dobStartDate, dobEndDate, statisticDoBRule, testTypes);

            //execute and get result
            var contactEntitiesService = databaseStoreService.GetEntitiesProviderService<DtoPatientStatistic>();
            // ToList runs the enumeration inside the try block, so errors raised while reading
            // rows are logged as well.
            dtoPatientStatisticsResult = contactEntitiesService.Get(command).ToList();
        }
        catch (Exception exception)
        {
            //log
            this._logger.Error(exception, "Failure while loading patient statistics.");

            //and rethrow
            throw;
        }

        //single or default
        return dtoPatientStatisticsResult.FirstOrDefault();
    }

    /// <summary>
    /// Async counterpart of GetStatistic with identical steps; the cancellation token reaches only
    /// GetAsync, because the command is built synchronously.
    /// </summary>
    public async Task<DtoPatientStatistic> GetStatisticAsync(IEnumerable<TestType> testTypes, DateTime? dobStartDate, DateTime? dobEndDate, MissingDoBRuleType statisticDoBRule, CancellationToken cancellationToken)
    {
        //get required services
        var databaseStoreService = this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
        IEnumerable<DtoPatientStatistic> dtoPatientStatisticsResult;
        try
        {
            //get load command
            var command = this.GetLoadCommand(databaseStoreService, dobStartDate, dobEndDate, statisticDoBRule, testTypes);

            //execute and get result
            var contactEntitiesService = databaseStoreService.GetEntitiesProviderService<DtoPatientStatistic>();
            dtoPatientStatisticsResult = (await contactEntitiesService.GetAsync(command, cancellationToken)).ToList();
        }
        catch (Exception exception)
        {
            //log
            this._logger.Error(exception, "Failure while loading patient statistics (async).");

            //and rethrow
            throw;
        }

        //single or default
        return dtoPatientStatisticsResult.FirstOrDefault();
    }

    #region Helpers

    /// <summary>
    /// Builds the text command and its date parameters. A parameter is created only when its date
    /// has a value, and the WHERE clause below names a placeholder in exactly those cases, so every
    /// placeholder in the SQL has a matching parameter.
    /// </summary>
    private IDbCommand GetLoadCommand(IProvideDatabaseDataStoreService databaseStoreService, DateTime? dobStartDate, DateTime? dobEndDate, MissingDoBRuleType statisticDoBRule, IEnumerable<TestType> testTypes)
    {
        //aliases
        var patientContactAssiciationAlias = "PCA";
        var contactAlias = "C";
        var psiAlias = "PSI";
        // ATI is used only inside the earliest-test-date subquery of the DoB filter.
        var atiAlias = "ATI";

        //get schemas
        var pcaSchema = databaseStoreService.GetDataManipulationService<PatientContactAssociation>().GetSchema();
        // Table and column names come from each entity's schema, so the SQL follows the entity
        // mappings instead of fixed identifiers.
        var contactSchema = databaseStoreService.GetDataManipulationService<Contact>().GetSchema();
        var psiSchema = databaseStoreService.GetDataManipulationService<PatientScreeningInformation>().GetSchema();
        var atiSchema = databaseStoreService.GetDataManipulationService<AudiologyTestInformation>().GetSchema();

        //collect db parameter
        var parameter = new List<IDbDataParameter>();

        //where start date
        var whereStartDateParameterKey = "@WhereStartDate";
        // DateTime2 keeps the full precision of the passed DateTime when it is compared against
        // the date expression below.
        if (dobStartDate.HasValue)
        {
            //prepare parameter
            var parameterWhereStartDate = databaseStoreService.GetDbCommandParameterService().Create(whereStartDateParameterKey, dobStartDate, false, DatabaseColumnType.DateTime2);

            //add to parameter
            parameter.Add(parameterWhereStartDate);
        }

        //where end date
        var whereEndDateParameterKey = "@WhereEndDate";
        if (dobEndDate.HasValue)
        {
            //prepare parameter
            var parameterWhereEndDate = databaseStoreService.GetDbCommandParameterService().Create(whereEndDateParameterKey, dobEndDate, false, DatabaseColumnType.DateTime2);

            //add to parameter
            parameter.Add(parameterWhereEndDate);
        }

        //get command
        var sqlCommand = new StringBuilder();
        var columBreak = " ";
        var columnComma = " ";

        //select
        sqlCommand.Append("SELECT ");

        //build test type columns
        foreach (var testType in testTypes)
        {
            //get test-type subquery
            var testTypeSubQuery = this.GetTestTypeSubQuery(testType, psiSchema);

            //add sub query for test types
            sqlCommand.Append($"{columBreak}{columnComma}{testTypeSubQuery}");
            // The first block gets a blank separator and every later one gets a comma. For
            // example, Teoae followed by Abr gives "SELECT   SUM(...) ..., SUM(...) AS
            // AbrPassPassPatients ...". An empty testTypes leaves the column list empty.
            columnComma = ", ";
        }

        // Each counted row is one patient-contact association joined to its contact and to the
        // screening information whose Id equals the association's PatientId.
        sqlCommand.Append($" FROM {pcaSchema.Name} as {patientContactAssiciationAlias}");
        sqlCommand.Append($" INNER JOIN {contactSchema.Name} as {contactAlias}");
        sqlCommand.Append($" ON {contactAlias}.{contactSchema.GetColumnName(nameof(Contact.Id))} = {patientContactAssiciationAlias}.{pcaSchema.GetColumnName(nameof(PatientContactAssociation.ContactId))}");
        sqlCommand.Append($" INNER JOIN {psiSchema.Name} as {psiAlias}");
        sqlCommand.Append($" ON {psiAlias}.{psiSchema.GetColumnName(nameof(PatientScreeningInformation.Id))} = {patientContactAssiciationAlias}.{pcaSchema.GetColumnName(nameof(PatientContactAssociation.PatientId))}");
        // Only associations whose relation is ContactRelationType.Patient count, so other contacts
        // of the same patient do not add rows.
        sqlCommand.Append($" WHERE {patientContactAssiciationAlias}.{pcaSchema.GetColumnName(nameof(PatientContactAssociation.RelationToPatient))} = {(int)ContactRelationType.Patient}");

        //where date if required
        if (dobStartDate.HasValue || dobEndDate.HasValue)
        {
            // With both flags set, the date compared is the first non-NULL of: date of birth, the
            // patient's earliest test date, and the contact's creation date. A contact without a
            // date of birth but with tests is therefore filtered by its earliest test date, and
            // one with neither falls back to its creation date.
            if (statisticDoBRule.HasFlag(MissingDoBRuleType.UseFirstTestDate) && statisticDoBRule.HasFlag(MissingDoBRuleType.UseCreationTimeStamp))
            {
                sqlCommand.Append(" AND COALESCE(");
                sqlCommand.Append($"  {contactAlias}.{contactSchema.GetColumnName(nameof(Contact.DateOfBirth))}");
                // TOP 1 with ascending TestDate picks the patient's earliest test, and
                // CONVERT(date, ...) drops its time part. A patient with no tests yields NULL
                // here, and COALESCE moves on to the next value.
                sqlCommand.Append($", CONVERT(date, ( SELECT TOP 1 {atiAlias}.{atiSchema.GetColumnName(nameof(AudiologyTestInformation.TestDate))} FROM {atiSchema.Name} as {atiAlias} WHERE {atiAlias}.{atiSchema.GetColumnName(nameof(AudiologyTestInformation.PatientId))} = {patientContactAssiciationAlias}.{pcaSchema.GetColumnName(nameof(PatientContactAssociation.PatientId))} ORDER BY {atiSchema.GetColumnName(nameof(AudiologyTestInformation.TestDate))} ASC))");
                sqlCommand.Append($", CONVERT(date,{contactAlias}.{contactSchema.GetColumnName(nameof(Contact.Created))})");
                sqlCommand.Append(")");
            }
            else if (statisticDoBRule.HasFlag(MissingDoBRuleType.UseFirstTestDate))
            {
                sqlCommand.Append(" AND COALESCE(");
                sqlCommand.Append($"  {contactAlias}.{contactSchema.GetColumnName(nameof(Contact.DateOfBirth))}");
                sqlCommand.Append($", CONVERT(date, ( SELECT TOP 1 {atiAlias}.{atiSchema.GetColumnName(nameof(AudiologyTestInformation.TestDate))} FROM {atiSchema.Name} as {atiAlias} WHERE {atiAlias}.{atiSchema.GetColumnName(nameof(AudiologyTestInformation.PatientId))} = {patientContactAssiciationAlias}.{pcaSchema.GetColumnName(nameof(PatientContactAssociation.PatientId))} ORDER BY {atiSchema.GetColumnName(nameof(AudiologyTestInformation.TestDate))} ASC))");
                sqlCommand.Append(")");
            }
            else if (statisticDoBRule.HasFlag(MissingDoBRuleType.UseCreationTimeStamp))
            {
                sqlCommand.Append(" AND COALESCE(");
                sqlCommand.Append($"  {contactAlias}.{contactSchema.GetColumnName(nameof(Contact.DateOfBirth))}");
                sqlCommand.Append($", CONVERT(date,{contactAlias}.{contactSchema.GetColumnName(nameof(Contact.Created))})");
                sqlCommand.Append(")");
            }
            else
            {
                // With no substitute flag, a NULL date of birth makes the comparison unknown, so
                // such patients drop out of every count.
                sqlCommand.Append($" AND {contactAlias}.{contactSchema.GetColumnName(nameof(Contact.DateOfBirth))}");
            }

            // BETWEEN includes both bounds. The final else is reached only when just the end date
            // is set, because the enclosing if requires at least one date.
            if (dobStartDate.HasValue && dobEndDate.HasValue)
            {
                sqlCommand.Append($" BETWEEN {whereStartDateParameterKey} AND {whereEndDateParameterKey}");
            }
            else if (dobStartDate.HasValue)
            {
                sqlCommand.Append($" >= {whereStartDateParameterKey}");
            }
            else
            {
                sqlCommand.Append($" <= {whereEndDateParameterKey}");
            }
        }

        //get sql
        var sql = sqlCommand.ToString();

        //create command
        var command = databaseStoreService.GetDbCommandCreationService().Create(sql, CommandType.Text);

        //assign parameter
        foreach (var dbParameter in parameter)
        {
            // The null-conditional skips adding parameters when the created command exposes no
            // Parameters collection.
            command.Parameters?.Add(dbParameter);
        }

        //assign transaction or connection
        databaseStoreService.AssignTransactionOrConnection(command);

        //report
        return command;
    }

    /// <summary>
    /// Returns sixteen SUM columns for one test type, one for each pairing of right and left ear
    /// result among Pass, Refer, Incomplete and NULL. Each alias is the type name, then the right
    /// result, then the left result, then "Patients"; for example, AbrReferPassPatients counts rows
    /// whose right ear is Refer and left ear is Pass. A result outside these four values adds to no
    /// column. A test type without a case throws ArgumentOutOfRangeException, which surfaces
    /// through the caller's catch, so it is logged and rethrown.
    /// </summary>
    private string GetTestTypeSubQuery(TestType testType, IDatabaseTable psiSchema)
    {
        string rightEarResultColumnName;
        string leftEarResultColumnName;
        string testTypeName;

        switch (testType)
        {
            case TestType.TeoaeScreening:
                rightEarResultColumnName = psiSchema.GetColumnName(nameof(PatientScreeningInformation.RightEarTeoaeScreeningResult));
                leftEarResultColumnName = psiSchema.GetColumnName(nameof(PatientScreeningInformation.LeftEarTeoaeScreeningResult));
                testTypeName = "Teoae";
                break;
            case TestType.DpoaeScreening:
                rightEarResultColumnName = psiSchema.GetColumnName(nameof(PatientScreeningInformation.RightEarDpoaeScreeningResult));
                leftEarResultColumnName = psiSchema.GetColumnName(nameof(PatientScreeningInformation.LeftEarDpoaeScreeningResult));
                testTypeName = "Dpoae";
                break;
            case TestType.AbrScreening:
                rightEarResultColumnName = psiSchema.GetColumnName(nameof(PatientScreeningInformation.RightEarAbrScreeningResult));
                leftEarResultColumnName = psiSchema.GetColumnName(nameof(PatientScreeningInformation.LeftEarAbrScreeningResult));
                testTypeName = "Abr";
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(testType), testType, null);
        }

        var command = new StringBuilder();
        // Column names are left unqualified here; they resolve against the screening information
        // table joined as PSI in GetLoadCommand.
        command.Append($"  SUM(CASE WHEN ({rightEarResultColumnName} = {(int)TestResult.Pass} AND {leftEarResultColumnName} =  {(int)TestResult.Pass})       THEN 1 ELSE 0 END) AS {testTypeName}PassPassPatients");
        command.Append($", SUM(CASE WHEN ({rightEarResultColumnName} = {(int)TestResult.Pass} AND {leftEarResultColumnName} =  {(int)TestResult.Refer})      THEN 1 ELSE 0 END) AS {testTypeName}PassReferPatients");
        command.Append($", SUM(CASE WHEN ({rightEarResultColumnName} = {(int)TestResult.Pass} AND {leftEarResultColumnName} =  {(int)TestResult.Incomplete}) THEN 1 ELSE 0 END) AS {testTypeName}PassIncompletePatients");
        command.Append($", SUM(CASE WHEN ({rightEarResultColumnName} = {(int)TestResult.Pass} AND {leftEarResultColumnName} IS NULL)                                   THEN 1 ELSE 0 END) AS {testTypeName}PassNullPatients");
        command.Append($", SUM(CASE WHEN ({rightEarResultColumnName} = {(int)TestResult.Refer} AND {leftEarResultColumnName} =  {(int)TestResult.Pass})       THEN 1 ELSE 0 END) AS {testTypeName}ReferPassPatients");
        command.Append($", SUM(CASE WHEN ({rightEarResultColumnName} = {(int)TestResult.Refer} AND {leftEarResultColumnName} =  {(int)TestResult.Refer})      THEN 1 ELSE 0 END) AS {testTypeName}ReferReferPatients");
        command.Append($", SUM(CASE WHEN ({rightEarResultColumnName} = {(int)TestResult.Refer} AND {leftEarResultColumnName} =  {(int)TestResult.Incomplete}) THEN 1 ELSE 0 END) AS {testTypeName}ReferIncompletePatients");
        command.Append($", SUM(CASE WHEN ({rightEarResultColumnName} = {(int)TestResult.Refer} AND {leftEarResultColumnName} IS NULL)                                   THEN 1 ELSE 0 END) AS {testTypeName}ReferNullPatients");
        command.Append($", SUM(CASE WHEN ({rightEarResultColumnName} = {(int)TestResult.Incomplete} AND {leftEarResultColumnName} =  {(int)TestResult.Pass})       THEN 1 ELSE 0 END) AS {testTypeName}IncompletePassPatients");
        command.Append($", SUM(CASE WHEN ({rightEarResultColumnName} = {(int)TestResult.Incomplete} AND {leftEarResultColumnName} =  {(int)TestResult.Refer})      THEN 1 ELSE 0 END) AS {testTypeName}IncompleteReferPatients");
        command.Append($", SUM(CASE WHEN ({rightEarResultColumnName} = {(int)TestResult.Incomplete} AND {leftEarResultColumnName} =  {(int)TestResult.Incomplete}) THEN 1 ELSE 0 END) AS {testTypeName}IncompleteIncompletePatients");
        command.Append($", SUM(CASE WHEN ({rightEarResultColumnName} = {(int)TestResult.Incomplete} AND {leftEarResultColumnName} IS NULL)                                   THEN 1 ELSE 0 END) AS {testTypeName}IncompleteNullPatients");
        command.Append($", SUM(CASE WHEN ({rightEarResultColumnName} IS NULL AND {leftEarResultColumnName} =  {(int)TestResult.Pass})       THEN 1 ELSE 0 END) AS {testTypeName}NullPassPatients");
        command.Append($", SUM(CASE WHEN ({rightEarResultColumnName} IS NULL AND {leftEarResultColumnName} =  {(int)TestResult.Refer})      THEN 1 ELSE 0 END) AS {testTypeName}NullReferPatients");
        command.Append($", SUM(CASE WHEN ({rightEarResultColumnName} IS NULL AND {leftEarResultColumnName} =  {(int)TestResult.Incomplete}) THEN 1 ELSE 0 END) AS {testTypeName}NullIncompletePatients");
        command.Append($", SUM(CASE WHEN ({rightEarResultColumnName} IS NULL AND {leftEarResultColumnName} IS NULL)                                   THEN 1 ELSE 0 END) AS {testTypeName}NullNullPatients");
        return command.ToString();
    }

    #endregion   

}
