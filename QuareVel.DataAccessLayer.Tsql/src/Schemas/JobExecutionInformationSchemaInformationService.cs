namespace QuareVel.DataAccessLayer.Tsql.Schemas;

using System;
using PATH.Database.Contracts.Services.Schema;
using QuareVel.JobManagement;

/// <summary>
/// SchemaDefinitionService that is used to register the generic create database definition for
/// storing the job management elements within a database.
/// </summary>
internal class JobExecutionInformationSchemaInformationService : ProvideSchemaInformationServiceBase
{
    private readonly ICreateDatabaseSchemaDefinitionService<JobExecutionInformation> _schemaDefinitionService;

    // Used to indicate if the current instance is already initialized.
    private bool _isInitialized;

    // Used to guard against multiple threads within the critical region.
    private readonly object _isInitializedLocker = new();

    /// <summary>
    /// A null definition service throws at construction rather than at first use.
    /// </summary>
    public JobExecutionInformationSchemaInformationService(
        ICreateDatabaseSchemaDefinitionService<JobExecutionInformation> schemaDefinitionService)
    {
        _schemaDefinitionService = schemaDefinitionService ?? throw new ArgumentNullException(nameof(schemaDefinitionService));
    }

    /// <inheritdoc />
    protected override void Initialize()
    {
        // Skips the lock once the table has been registered.
        if (_isInitialized)
        {
            return;
        }

        lock (_isInitializedLocker)
        {
            // Checked again under the lock so a thread that waited does not add the same type key
            // twice, which would throw.
            if (_isInitialized)    // race conditions: check again
            {
                return;
            }

            // The table has only an Id primary key and no concurrency column, so rows are updated
            // without a Modified check.
            var jobExecutionInformationTable = _schemaDefinitionService
                .CreateTableUsingPropertyNames("JobExecutionInformation")
                .SetPrimaryKey("PK_JobExecutionInformation", i => i.Id)
                .Get();

            // Add the created definition to the service dictionary; to make it accessible by the base class
            DatabaseTablesDictionary.Value.Add(typeof(JobExecutionInformation), jobExecutionInformationTable);

            // The flag is set only after the Add succeeds, so a failure lets a later call try
            // again.
            _isInitialized = true;
        }
    }
}
