/*
 * Defines the PredefinedComment table with a named primary key on Id and stores it in the base
 * dictionary under typeof(PredefinedComment), where the base indexer, Contains and enumeration can
 * reach it. The table is built lazily, on the first base access that goes through
 * EnsureInitialized.
 */
using System;
using PATH.Database.Contracts.Services.Schema;
using QuareVel.AuditTrail.DataAccessLayer.Contracts.Services;
using QuareVel.CommentManagement.Model;
namespace QuareVel.DataAccessLayer.Tsql.Schemas;

internal class PredefinedCommentSchemaInformationService : ProvideSchemaInformationServiceBase
{
    #region Construction

    public PredefinedCommentSchemaInformationService(
        ICreateDatabaseSchemaDefinitionService<PredefinedComment> predefinedCommentSchemaDefinitionService)
    {
        // Checked here so every later use of the field in Initialize can assume a value.
        if (predefinedCommentSchemaDefinitionService == null)
        {
            throw new ArgumentNullException(nameof(predefinedCommentSchemaDefinitionService));
        }

        _predefinedCommentSchemaDefinitionService = predefinedCommentSchemaDefinitionService;
    }

    #endregion

    #region Methods

    protected override void Initialize()
    {
        if (_isInitialized) return;

        lock (_initializationLocker)
        {
            // Re-checked inside the lock so a caller that waited on it does not add the table a
            // second time, which Dictionary.Add would reject with ArgumentException.
            if (_isInitialized) return;

            // Ignore is applied only to CreationDate. The similar Created and Modified properties
            // stay in the definition and get a required flag of false.
            var predefinedCommentTable =
                _predefinedCommentSchemaDefinitionService.CreateTableUsingPropertyNames("PredefinedComment")
                .Ignore(pc=>pc.CreationDate)
                .SetPrimaryKey("PK_PredefinedComment", pc => pc.Id)
                .MapColumnIsRequired(pc => pc.Created, false)
                .MapColumnIsRequired(pc => pc.Modified, false)
                .MapColumnDataLength(pc => pc.CommentLanguageId, 255)
                .Get();
            DatabaseTablesDictionary.Value.Add(typeof(PredefinedComment), predefinedCommentTable);

            _isInitialized = true;
        }
    }

    #endregion

    #region Fields

    private readonly ICreateDatabaseSchemaDefinitionService<PredefinedComment> _predefinedCommentSchemaDefinitionService;

    private bool _isInitialized;

    private readonly object _initializationLocker = new();

    #endregion
}
