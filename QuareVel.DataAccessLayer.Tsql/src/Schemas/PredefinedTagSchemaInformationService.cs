/*
 * Builds the PredefinedTag table definition once and registers it in the base class dictionary.
 * The key is the entity type rather than the table name string, so the base indexer and
 * GetSkippedTables can reach it. The base's EnsureInitialized calls Initialize on the first
 * lookup, Contains call or enumeration.
 */
using System;
using PATH.Database.Contracts.Services.Schema;
using QuareVel.AuditTrail.DataAccessLayer.Contracts.Services;
using QuareVel.TagManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.Schemas;

internal class PredefinedTagSchemaInformationService : ProvideSchemaInformationServiceBase
{


    #region Construction

    public PredefinedTagSchemaInformationService(
        ICreateDatabaseSchemaDefinitionService<PredefinedTag> predefinedTagSchemaDefinitionService)
    {
        // A null service fails here instead of later inside Initialize, which the base calls on
        // first access.
        _predefinedTagSchemaDefinitionService = predefinedTagSchemaDefinitionService ??
                                           throw new ArgumentNullException(nameof(predefinedTagSchemaDefinitionService));
    }

    #endregion

    #region Methods


    protected override void Initialize()
    {
        if (_isInitialized) return;

        lock (_isInitializedLocker)
        {
            // Checked again under the lock because another caller may have added the table while
            // this one waited. A repeated Add of typeof(PredefinedTag) would throw.
            if (_isInitialized) return;

            var predefinedTagTable = _predefinedTagSchemaDefinitionService.CreateTableUsingPropertyNames("PredefinedTag")
                .SetPrimaryKey("PK_PredefinedTag", pc => pc.Id)
                .MapColumnIsRequired(pc => pc.Created, false)
                .MapColumnIsRequired(pc => pc.Modified, false)
                .MapColumnDataLength(pc => pc.Name, 255)
                .MapColumnDataLength(pc => pc.Description, 4000)
                .Get();
            DatabaseTablesDictionary.Value.Add(typeof(PredefinedTag), predefinedTagTable);

            _isInitialized = true;
        }
    }

    #endregion

    #region Fields

    private readonly ICreateDatabaseSchemaDefinitionService<PredefinedTag> _predefinedTagSchemaDefinitionService;

    private bool _isInitialized;

    private readonly object _isInitializedLocker = new();

    #endregion
}
