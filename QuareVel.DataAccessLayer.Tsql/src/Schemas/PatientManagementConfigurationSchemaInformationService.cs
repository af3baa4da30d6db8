/*
 * Builds the ContactType table definition and registers it in the base class dictionary under
 * typeof(ContactType). The base class runs Initialize on first use. This class's own flag keeps
 * the definition from being added twice.
 */
using System;
using PATH.Database.Contracts.Services.Schema;
using QuareVel.AuditTrail.DataAccessLayer.Contracts.Services;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.Schemas;

internal class PatientManagementConfigurationSchemaInformationService : ProvideSchemaInformationServiceBase
{


    #region Construction

    public PatientManagementConfigurationSchemaInformationService(
        ICreateDatabaseSchemaDefinitionService<ContactType> contactTypeSchemaDefinitionService)
    {
        // Rejecting null here lets Initialize call the definition service without a check.
        _contactTypeSchemaDefinitionService = contactTypeSchemaDefinitionService ??
                                              throw new ArgumentNullException(nameof(contactTypeSchemaDefinitionService));
    }

    #endregion

    #region Methods


    protected override void Initialize()
    {
        // The base already calls this under its own lock, so this flag is a second guard.
        // Dictionary.Add throws ArgumentException if typeof(ContactType) is added again.
        if (_isInitialized) return;

        lock (_isInitializedLocker)
        {
            if (_isInitialized) return;

            // The built table is stored under the entity type, so the base indexer and Contains
            // find it by typeof(ContactType), not by the name string.
            var contactTypeTable = _contactTypeSchemaDefinitionService.CreateTableUsingPropertyNames("ContactType")
                .SetPrimaryKey("PK_ContactType", ct => ct.Id)
                .MapColumnIsRequired(ct => ct.IsActive, false)
                .MapColumnDataLength(ct => ct.Code, 255)
                .Get();
            DatabaseTablesDictionary.Value.Add(typeof(ContactType), contactTypeTable);

            _isInitialized = true;
        }
    }

    #endregion

    #region Fields

    private readonly ICreateDatabaseSchemaDefinitionService<ContactType> _contactTypeSchemaDefinitionService;

    private bool _isInitialized;

    private readonly object _isInitializedLocker = new();

    #endregion
}
