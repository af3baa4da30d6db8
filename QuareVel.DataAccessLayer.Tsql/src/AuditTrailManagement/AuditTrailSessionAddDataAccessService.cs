using System.Data;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.AuditTrail.DataAccessLayer.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

#pragma warning disable CS0618 // Type or member is obsolete

namespace QuareVel.DataAccessLayer.Tsql.AuditTrailManagement;

/// <summary>
/// Implements <see cref="IAddAuditTrailSessionDataAccessService"/> to store <see cref="AuditTrailSession"/> instances to a persistent data store.
/// </summary>
internal class AuditTrailSessionAddDataAccessService : IAddAuditTrailSessionDataAccessService
{
  #region Fields

  private readonly ILogger _logger;
  private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

  #endregion

  #region Initialization

  /// <summary>
  /// Only the logger created from the factory is kept; the factory itself is not stored.
  /// </summary>
  public AuditTrailSessionAddDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
  {
    if (logFactoryService == null) {
      throw new ArgumentNullException(nameof(logFactoryService));
    }

    _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
    _logger = logFactoryService.Create(Constants.LoggerName);
  }

  #endregion

  #region Methods

  public void AddAuditTrailSession(AuditTrailSession auditTrailSession)
  {
    if (auditTrailSession == null) {
      throw new ArgumentNullException(nameof(auditTrailSession));
    }

    // GetStarted runs outside the try, so a failure to get the store is not logged by this method.
    var databaseStoreService = _dataStoreFactoryService
      .GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreAuditTrail);

    try {
      IDbCommand dbCommand = GetDbCommand(databaseStoreService, auditTrailSession);

      databaseStoreService
        .GetDbCommandExecutionService()
        .ExecuteNonQuery(dbCommand);
    }
    catch (Exception exc) {
      _logger.Error(exc, "Failure while storing new AuditTrailSession.");
      throw;
    }
  }

  /// <summary>
  /// A cancellation from the token surfaces as an exception that the general catch logs as an Error
  /// and rethrows.
  /// </summary>
  public async Task AddAuditTrailSessionAsync(AuditTrailSession auditTrailSession, CancellationToken cancellationToken)
  {
    if (auditTrailSession == null) {
      throw new ArgumentNullException(nameof(auditTrailSession));
    }

    var databaseStoreService = _dataStoreFactoryService
      .GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreAuditTrail);

    try {
      IDbCommand dbCommand = GetDbCommand(databaseStoreService, auditTrailSession);

      await databaseStoreService
        .GetDbCommandExecutionService()
        .ExecuteNonQueryAsync(dbCommand, cancellationToken);
    }
    catch (Exception exc) {
      _logger.Error(exc, "Failure while storing new AuditTrailSession async.");
      throw;
    }
  }

  /// <summary>
  /// Static and independent of instance state; UseAllColumns makes the generated INSERT include
  /// every mapped column of AuditTrailSession.
  /// </summary>
  private static IDbCommand GetDbCommand(IProvideDatabaseDataStoreService databaseStoreService, AuditTrailSession auditTrailSession)
  {
    if (databaseStoreService == null) {
      throw new ArgumentNullException(nameof(databaseStoreService));
    }

    if (auditTrailSession == null) {
      throw new ArgumentNullException(nameof(auditTrailSession));
    }

    var dataManipulationService = databaseStoreService
      .GetDataManipulationService<AuditTrailSession>();

    var insertCommand = dataManipulationService
      .UseAllColumns()
      .GetInsertCommand(databaseStoreService, auditTrailSession);

    return insertCommand;
  }
  #endregion
}

#pragma warning restore CS0618 // Type or member is obsolete
