/*
 * Registers the RaceType table definition with the base provider when the base first initializes.
 * Unlike the other single-table services here, it names a concurrency check column, Modified, and
 * sets Name both as required and to a length of 255.
 */
using System;
using PATH.Database.Contracts.Services.Schema;
using QuareVel.AuditTrail.DataAccessLayer.Contracts.Services;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.Schemas;

internal class RaceTypeSchemaInformationService : ProvideSchemaInformationServiceBase
{
    #region Construction

    public RaceTypeSchemaInformationService(
        ICreateDatabaseSchemaDefinitionService<RaceType> raceTypeSchemaDefinitionService)
    {
        // Null is rejected up front so Initialize can use the field directly.
        _raceTypeSchemaDefinitionService = raceTypeSchemaDefinitionService ??
                                               throw new ArgumentNullException(nameof(raceTypeSchemaDefinitionService));
    }

    #endregion

    #region Methods

    protected override void Initialize()
    {
        if (_isInitialized) return;

        lock (_isInitializedLocker)
        {
            // Repeated under the lock so a waiting caller cannot add typeof(RaceType) again.
            // Dictionary.Add would throw on the duplicate key.
            if (_isInitialized) return;

            var raceTypeTable = _raceTypeSchemaDefinitionService.CreateTableUsingPropertyNames("RaceType")
                .SetPrimaryKey("PK_RaceType", rt => rt.Id)
                .MapColumnIsRequired(rt => rt.Name, true)
                .MapColumnDataLength(rt => rt.Name, 255)
                .MapColumnDataLength(rt => rt.Code, 255)
                .SetConcurrencyCheckColumn(rt => rt.Modified)
                .Get();
            // Stored under typeof(RaceType). The base indexer throws InvalidOperationException for
            // any type not added here.
            DatabaseTablesDictionary.Value.Add(typeof(RaceType), raceTypeTable);

            _isInitialized = true;
        }
    }


    #endregion

    #region Fields

    private readonly ICreateDatabaseSchemaDefinitionService<RaceType> _raceTypeSchemaDefinitionService;

    private bool _isInitialized;

    private readonly object _isInitializedLocker = new();

    #endregion

}
