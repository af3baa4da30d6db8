/*
 * Inserts one AuditTrailEntityField row into the audit trail data store. The synchronous and
 * asynchronous methods share the same steps. Each checks the argument, gets a started store from
 * the factory, has GetDbCommand build an insert over all of the entity's columns through the
 * store's data manipulation service, and then executes it without reading a result. Failures are
 * logged as errors and rethrown unchanged.
 */
using System.Data;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.AuditTrail.DataAccessLayer.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.AuditTrailManagement;

/// <summary>
/// Registered as a singleton for IAddAuditTrailEntityFieldDataAccessService. The instance keeps
/// only the logger and factory set in the constructor, and each call fetches its own store.
/// </summary>
[IoC.Attributes.ServiceDescription(typeof(IAddAuditTrailEntityFieldDataAccessService), IoC.Enumerations.InstanceLifetime.Singleton)]
internal class AuditTrailEntityFieldAddDataAccessService : IAddAuditTrailEntityFieldDataAccessService
{
    #region Construction and initialization

    /// <summary>
    /// Create a new instance
    /// </summary>
    /// <param name="logFactoryService">For Logging</param>
    /// <param name="dataStoreFactoryService">To request the DataStoreService, with which we create and execute the request to stores the object.</param>
    /// <exception cref="ArgumentNullException">Thrown, if <paramref name="logFactoryService"/> is null.</exception>
    public AuditTrailEntityFieldAddDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
    {
        // ReSharper disable once NullableWarningSuppressionIsUsed
        _ = logFactoryService ?? throw new ArgumentNullException(nameof(logFactoryService));
        
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    #endregion Construction and initialization


    #region Methods

    /// <summary>
    /// Add <see cref="AuditTrailEntityField"/>
    /// </summary>
    /// <param name="auditTrailEntityField"></param>
    /// <exception cref="ArgumentNullException"></exception>
    public void AddAuditTrailEntityField(AuditTrailEntityField auditTrailEntityField)
    {
        // ReSharper disable once NullableWarningSuppressionIsUsed
        _ = auditTrailEntityField ?? throw new ArgumentNullException(nameof(auditTrailEntityField));
        // A started store is requested on every call under the audit trail data store key.
        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreAuditTrail);

        try
        {
            // Building the command sits inside the try, so a failure while building is logged the
            // same way as a failure while executing.
            var dbCommand = GetDbCommand(databaseStoreService, auditTrailEntityField);
            databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dbCommand);
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Failure while storing new AuditTrailEntityField.");
            throw;
        }
    }

    /// <summary>
    /// Add <see cref="AuditTrailEntityField"/> async
    /// </summary>
    /// <param name="auditTrailEntityField"></param>
    /// <exception cref="ArgumentNullException"></exception>
    public async Task AddAuditTrailEntityFieldAsync(AuditTrailEntityField auditTrailEntityField, CancellationToken cancellationToken)
    {
        // ReSharper disable once NullableWarningSuppressionIsUsed
        _ = auditTrailEntityField ?? throw new ArgumentNullException(nameof(auditTrailEntityField));
        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreAuditTrail);

        try
        {
            var dbCommand = GetDbCommand(databaseStoreService, auditTrailEntityField);
            // A cancelled token surfaces as an exception, and the catch below logs it as an error
            // like any other failure before rethrowing.
            await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dbCommand, cancellationToken);
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Failure while storing new AuditTrailEntityField async.");
            throw;
        }
    }

    #endregion Methods


    #region Support Methods

    /// <summary>
    /// Get <see cref="IDbCommand"/> to store <see cref="AuditTrailEntityField"/>.
    /// </summary>
    /// <param name="databaseStoreService"></param>
    /// <param name="auditTrailEntityField"></param>
    /// <returns></returns>
    /// <exception cref="ArgumentNullException"></exception>
    private static IDbCommand GetDbCommand(IProvideDatabaseDataStoreService databaseStoreService, AuditTrailEntityField auditTrailEntityField)
    {
        // ReSharper disable once NullableWarningSuppressionIsUsed
        _ = databaseStoreService ?? throw new ArgumentNullException(nameof(databaseStoreService));
        // Both arguments are checked again here, so the helper throws ArgumentNullException on its
        // own if it is reached with null.
        _ = auditTrailEntityField ?? throw new ArgumentNullException(nameof(auditTrailEntityField));

        var dataModificationService = databaseStoreService.GetDataManipulationService<AuditTrailEntityField>();
        // UseAllColumns selects every mapped column of AuditTrailEntityField, and GetInsertCommand
        // builds the INSERT from the entity's values for the given store.
        var command = dataModificationService.UseAllColumns().GetInsertCommand(databaseStoreService, auditTrailEntityField);

        return command;
    }
    
    #endregion Support Methods

    
    #region Fields

    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    #endregion Fields
}
