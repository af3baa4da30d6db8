/*
 * Builds the database table descriptions for four record types (database synchronization, audit
 * trail session, data entry and entity field) and registers each one under its model type in the
 * base class's DatabaseTablesDictionary. The constructor rejects null builders and stores one
 * schema-definition builder per model type. The Initialize override builds the tables once, behind
 * a double-checked lock. Order matters: the session table must exist before the data entry table,
 * and the data entry table before the entity field table, because each foreign key points at the
 * table object built just before it.
 */
namespace QuareVel.DataAccessLayer.Tsql.Schemas;

using PATH.Database.Contracts.Model.Schema.Column;
using PATH.Database.Contracts.Services.Schema;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.DatabaseSynchronizationManagement.Model;
using System;

/// <summary>
///     Task = To accomplish data acces service implementation for Microsoft SQL database.
/// </summary>
internal class AuditTrailSchemaInformationService : ProvideSchemaInformationServiceBase
{
    /// <summary>
    /// Each builder is typed to its model, so lambdas such as s =&gt; s.Id bind to that model's
    /// properties.
    /// </summary>
    private readonly ICreateDatabaseSchemaDefinitionService<DatabaseSynchronization> _databaseSchemaDefinitionService;
    private readonly ICreateDatabaseSchemaDefinitionService<AuditTrailSession> _auditTrailSessionSchemaDefinitionService;
    private readonly ICreateDatabaseSchemaDefinitionService<AuditTrailDataEntry> _auditTrailDataEntrySchemaDefinitionService;
    private readonly ICreateDatabaseSchemaDefinitionService<AuditTrailEntityField> _auditTrailEntityFieldSchemaDefinitionService;
    /// <summary>
    /// Written only inside the lock, after all four tables are registered. It is read without the
    /// lock first so that later calls skip locking.
    /// </summary>
    private bool _isInitialized;
    private readonly object _isInitializedLocker = new object();

    /// <summary>
	///     Creates an instance of <see cref="AuditTrailSchemaInformationService" />.
	/// </summary>
	/// <param name="databaseSchemaDefinitionService">
	///     The service to write sql schema definition for database synchronization
	///     <see cref="DatabaseSynchronization" />.
	/// </param>
	/// <param name="auditTrailSessionSchemaDefinitionService">
	///     The service to write sql schema definition for audit trail session
	///     <see cref="AuditTrailSession" />.
	/// </param>
	/// <param name="auditTrailDataEntrySchemaDefinitionService">
	///     The service to write sql schema definition for audit trail data entry
	///     <see cref="AuditTrailDataEntry" />.
	/// </param>
	/// <param name="auditTrailEntityFieldSchemaDefinitionService">
	///     The service to write sql schema definition for audit trail entity field
	///     <see cref="AuditTrailEntityField" />.
	/// </param>
    public AuditTrailSchemaInformationService(
        ICreateDatabaseSchemaDefinitionService<DatabaseSynchronization> databaseSchemaDefinitionService,
        ICreateDatabaseSchemaDefinitionService<AuditTrailSession> auditTrailSessionSchemaDefinitionService,
        ICreateDatabaseSchemaDefinitionService<AuditTrailDataEntry> auditTrailDataEntrySchemaDefinitionService,
        ICreateDatabaseSchemaDefinitionService<AuditTrailEntityField> auditTrailEntityFieldSchemaDefinitionService)
    {
        // Each builder is checked here, so a missing one fails at construction rather than later
        // inside Initialize.
        if (databaseSchemaDefinitionService is null)
        {
            throw new ArgumentNullException(nameof(databaseSchemaDefinitionService));
        }

        if (auditTrailSessionSchemaDefinitionService is null)
        {
            throw new ArgumentNullException(nameof(auditTrailSessionSchemaDefinitionService));
        }

        if (auditTrailDataEntrySchemaDefinitionService is null)
        {
            throw new ArgumentNullException(nameof(auditTrailDataEntrySchemaDefinitionService));
        }

        if (auditTrailEntityFieldSchemaDefinitionService is null)
        {
            throw new ArgumentNullException(nameof(auditTrailEntityFieldSchemaDefinitionService));
        }

        _databaseSchemaDefinitionService = databaseSchemaDefinitionService;
        _auditTrailSessionSchemaDefinitionService = auditTrailSessionSchemaDefinitionService;
        _auditTrailDataEntrySchemaDefinitionService = auditTrailDataEntrySchemaDefinitionService;
        _auditTrailEntityFieldSchemaDefinitionService = auditTrailEntityFieldSchemaDefinitionService;
    }

    /// <summary>
    ///     Initializes table metadata.
    /// </summary>
    protected override void Initialize()
    {
        // Fast path: once the tables are built, the method returns without taking the lock.
        if (_isInitialized is true)
        {
            return;
        }

        lock (_isInitializedLocker)
        {
            // Checked again inside the lock, because a thread that waited here may find that
            // another thread has already added the tables; adding them twice would register the
            // same types again.
            if (_isInitialized is true)
            {
                return;
            }

            // Columns are taken from the model's property names, and Id becomes the primary key;
            // no column lengths are set.
            var databaseSynchronizationTable = _databaseSchemaDefinitionService
                .CreateTableUsingPropertyNames("DatabaseSynchronization")
                .SetPrimaryKey("PK_DatabaseSynchronization", s => s.Id)
                .Get();
            DatabaseTablesDictionary.Value.Add(typeof(DatabaseSynchronization), databaseSynchronizationTable);

            // UserLoginName is limited to 50. This table is kept in a local because the data entry
            // table's foreign key references it.
            var auditTrailSessionTable = _auditTrailSessionSchemaDefinitionService
                .CreateTableUsingPropertyNames("AuditTrailSession")
                .SetPrimaryKey("PK_AuditTrailSession", s => s.Id)
                .MapColumnDataLength(s => s.UserLoginName, 50)
                .Get();
            DatabaseTablesDictionary.Value.Add(typeof(AuditTrailSession), auditTrailSessionTable);

            // SessionId is linked to the Id of the session table built above, so this step must
            // come after it.
            var auditTrailDataEntryTable = _auditTrailDataEntrySchemaDefinitionService
                .CreateTableUsingPropertyNames("AuditTrailDataEntry")
                .SetPrimaryKey("PK_AuditTrailDataEntry", de => de.Id)
                .MapColumnDataLength(de => de.EntityName, 255)
                .AddForeignKey<AuditTrailSession>("FK_AuditTrailDataEntry_AuditTrailSession", de => de.SessionId, auditTrailSessionTable, s => s.Id)
                .Get();
            DatabaseTablesDictionary.Value.Add(typeof(AuditTrailDataEntry), auditTrailDataEntryTable);

            // Name is capped at 255, while Value gets the largest length an int can hold.
            // DataEntryId references the data entry table built above, so this step comes last.
            var auditTrailEntityFieldTable = _auditTrailEntityFieldSchemaDefinitionService
                .CreateTableUsingPropertyNames("AuditTrailEntityField")
                .SetPrimaryKey("PK_AuditTrailEntityField", f => f.Id)
                .MapColumnDataLength(f => f.Name, 255)
                .MapColumnDataLength(f => f.Value, int.MaxValue)
                .AddForeignKey<AuditTrailDataEntry>("FK_AuditTrailEntityField_AuditTrailDataEntry", f => f.DataEntryId, auditTrailDataEntryTable, e => e.Id)
                .Get();
            DatabaseTablesDictionary.Value.Add(typeof(AuditTrailEntityField), auditTrailEntityFieldTable);

            // Set only after every Add above has run.
            _isInitialized = true;
        }
    }
}
