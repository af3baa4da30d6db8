/*
 * Builds the ResourceSets table, which holds ResourceTranslation entities, and registers it under
 * typeof(ResourceTranslation). Callers look it up by that type, not by the table name. The base
 * class drives initialization on first access, and a local flag guards against a repeated Add.
 */
using System;
using PATH.Database.Contracts.Services.Schema;
using QuareVel.AuditTrail.DataAccessLayer.Contracts.Services;
using QuareVel.ResourceManagement.Model;
namespace QuareVel.DataAccessLayer.Tsql.Schemas;

internal class ResourceSetsSchemaInformationService : ProvideSchemaInformationServiceBase
{
    #region Construction

    public ResourceSetsSchemaInformationService(
        ICreateDatabaseSchemaDefinitionService<ResourceTranslation> resourceSchemaDefinitionService)
    {
        // Failing here with the parameter name keeps Initialize free of null checks.
        if (resourceSchemaDefinitionService == null)
        {
            throw new ArgumentNullException(nameof(resourceSchemaDefinitionService));
        }

        _resourceSchemaDefinitionService = resourceSchemaDefinitionService;
    }

    #endregion

    #region Methods

    protected override void Initialize()
    {
        if (_isInitialized) return;

        lock (_isInitializedLocker)
        {
            // Re-checked after taking the lock so a caller that waited does not build the table
            // again.
            if (_isInitialized) return;

            // This is the only primary key among these services built with two extra arguments,
            // here 1 and 1. ResourceSetName gets an index, a required flag of true and a length of
            // 1024. ResourceImage is the one column given int.MaxValue instead of a fixed limit.
            var resourceSetsTable = _resourceSchemaDefinitionService.CreateTableUsingPropertyNames("ResourceSets")
                .SetPrimaryKey("PK_ResourceSets", rs => rs.ResourceId, 1, 1)
                .AddIndex("IX_ResourceSetName", rs => rs.ResourceSetName, false)
                .MapColumnIsRequired(rs => rs.ResourceSetName, true)
                .MapColumnIsRequired(rs => rs.ResourceName, true)
                .MapColumnIsRequired(rs => rs.ResourceImage, false)
                .MapColumnDataLength(rs => rs.ResourceSetName, 1024)
                .MapColumnDataLength(rs => rs.Culture, 10)
                .MapColumnDataLength(rs => rs.ResourceName, 255)
                .MapColumnDataLength(rs => rs.ResourceText, 4000)
                .MapColumnDataLength(rs => rs.ResourceImage, int.MaxValue)
                .MapColumnDataLength(rs=>rs.ResourceType,250)
                .Get();
            DatabaseTablesDictionary.Value.Add(typeof(ResourceTranslation), resourceSetsTable);

            _isInitialized = true;
        }
    }

    #endregion

    #region Fields

    private readonly ICreateDatabaseSchemaDefinitionService<ResourceTranslation> _resourceSchemaDefinitionService;

    private bool _isInitialized;

    private readonly object _isInitializedLocker = new();

    #endregion
}
