namespace QuareVel.DataAccessLayer.Tsql.Schemas;

using System;
using PATH.Database.Contracts.Services.Schema;
using QuareVel.PatientManagement.Model;

/// <summary>
/// SchemaDefinitionService that is used to register the generic create database definition for
/// storing the patient management elements within a database.
/// </summary>
internal class NurseryTypeSchemaInformationService : ProvideSchemaInformationServiceBase
{
    private readonly ICreateDatabaseSchemaDefinitionService<NurseryType> _nurseryTypeSchemaDefinitionService;

    // Used to indicate if the current instance is already initialized.
    private bool _isInitialized;

    // Used to guard against multiple threads within the critical region.
    private readonly object _isInitializedLocker = new();

    /// <summary>
    /// A null definition service throws at construction.
    /// </summary>
    public NurseryTypeSchemaInformationService(
        ICreateDatabaseSchemaDefinitionService<NurseryType> nurseryTypeSchemaDefinitionService)
    {
        _nurseryTypeSchemaDefinitionService = nurseryTypeSchemaDefinitionService ?? throw new ArgumentNullException(nameof(nurseryTypeSchemaDefinitionService));
    }

    /// <inheritdoc />
    protected override void Initialize()
    {
        // Skips the lock once the table is registered.
        if (_isInitialized)
        {
            return;
        }

        lock (_isInitializedLocker)
        {
            // Checked again under the lock because another thread may have finished initialization
            // while this one waited; a second Add for the same type would throw.
            if (_isInitialized)    // race conditions: check again
            {
                return;
            }

            // Modified is the concurrency check column, so an update made with a stale Modified
            // value is detected.
            var nurseryTypeTable = _nurseryTypeSchemaDefinitionService
                .CreateTableUsingPropertyNames("NurseryType")
                .SetPrimaryKey("PK_NurseryType", i => i.Id)
                .SetConcurrencyCheckColumn(i => i.Modified)
                .Get();

            // Add the created definition to the service dictionary; to make it accessible by the base class
            DatabaseTablesDictionary.Value.Add(typeof(NurseryType), nurseryTypeTable);

            // The flag is set last, so a failure while building the table leaves the service
            // uninitialized and able to retry.
            _isInitialized = true;
        }
    }
}
