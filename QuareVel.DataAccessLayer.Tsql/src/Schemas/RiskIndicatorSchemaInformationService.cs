/*
 * Defines the RiskIndicator table and adds it to the base provider's dictionary under
 * typeof(RiskIndicator) the first time the base initializes. NameLanguageId is the only column set
 * as required. It shares a length of 255 with DescriptionLanguageId and Code.
 */
using System;
using PATH.Database.Contracts.Services.Schema;
using QuareVel.AuditTrail.DataAccessLayer.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.Schemas;

internal class RiskIndicatorSchemaInformationService : ProvideSchemaInformationServiceBase
{
    #region Construction

    public RiskIndicatorSchemaInformationService(
        ICreateDatabaseSchemaDefinitionService<RiskIndicator> riskIndicatorSchemaDefinitionService)
    {
        // The null-coalescing throw runs before the field is assigned, so a constructed instance
        // always holds a service.
        _riskIndicatorSchemaDefinitionService = riskIndicatorSchemaDefinitionService ??
                                               throw new ArgumentNullException(nameof(riskIndicatorSchemaDefinitionService));
    }

    #endregion

    #region Methods

    protected override void Initialize()
    {
        if (_isInitialized) return;

        lock (_isInitializedLocker)
        {
            // Re-checked after acquiring the lock. Without it, a thread that waited could run the
            // builder again and hit a duplicate-key exception from Dictionary.Add.
            if (_isInitialized) return;

            var riskIndicatorTable = _riskIndicatorSchemaDefinitionService.CreateTableUsingPropertyNames("RiskIndicator")
                .SetPrimaryKey("PK_RiskIndicator", ri => ri.Id)
                .MapColumnIsRequired(ri => ri.NameLanguageId, true)
                .MapColumnDataLength(ri => ri.NameLanguageId, 255)
                .MapColumnDataLength(ri => ri.DescriptionLanguageId, 255)
                .MapColumnDataLength(ri => ri.Code, 255)
                .Get();
            DatabaseTablesDictionary.Value.Add(typeof(RiskIndicator), riskIndicatorTable);

            _isInitialized = true;
        }
    }

    #endregion

    #region Fields

    private readonly ICreateDatabaseSchemaDefinitionService<RiskIndicator> _riskIndicatorSchemaDefinitionService;

    private bool _isInitialized;

    private readonly object _isInitializedLocker = new();

    #endregion
}
