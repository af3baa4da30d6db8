/*
 * Returns the latest export date recorded on patients for one data exchange system. Initialize
 * looks up the patient table's schema once, lazily and under a lock, and the cached table supplies
 * the table and column names for the query. GetLatest and GetLatestAsync each start the data
 * store, initialize, build a MAX query over the export date column that matches the system id, and
 * return the first value read, or null.
 */
using System.Data;
using System.Text;

using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using PATH.Database.Contracts.Model.Schema.Column;
using PATH.Database.Contracts.Services.Schema;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.DataExchange;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.DataExchange;

internal class ProvideLatestPatientDataExchangeExportDateDataAccessService : IProvideLatestPatientDataExchangeExportDateDataAccessService
{
   #region members

   private readonly ILogger _logger;
   private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

   private readonly IProvideSchemaInformationService _schemaInformationService;

   /// <summary>
   /// Guards the one-time schema lookup in Initialize.
   /// </summary>
   private readonly object _initializationLocker = new();

   /// <summary>
   /// Schema of the Patient table, filled by Initialize. GetLatestPatientExportDateCommand throws
   /// InvalidOperationException while it is still null.
   /// </summary>
   private IDatabaseTable? _patientTable;

   private bool _isInitialized;

   #endregion

   #region constructor

   public ProvideLatestPatientDataExchangeExportDateDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, ITypeResolverService typeResolverService)
   {
      #region arguments

      if (typeResolverService is null)
      {
         throw new ArgumentNullException(nameof(typeResolverService));
      }

      if (logFactoryService is null)
      {
         throw new ArgumentNullException(nameof(logFactoryService));
      }

      #endregion

      _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
      // Resolved under the same DataStorePatientAndTests key that both methods use to start the
      // data store.
      _schemaInformationService = typeResolverService.Resolve<IProvideSchemaInformationService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

      _logger = logFactoryService.Create(Constants.LoggerName);
   }

   #endregion

   #region methods

   /// <inheritdoc cref="IProvideLatestPatientDataExchangeExportDateDataAccessService.GetLatest" />
   public DateTime? GetLatest(Guid dataExchangeSystemId)
   {
      var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

      try
      {
         // Runs inside the try, so a failed schema lookup is logged together with the system id
         // before it is rethrown.
         Initialize();

         var loadCommand = GetLatestPatientExportDateCommand(databaseStoreService, dataExchangeSystemId);
         var entitiesProvider = databaseStoreService.GetSimpleEntitiesProviderService<DateTime?>();

         var exportDates = entitiesProvider.Get(loadCommand);
         // MAX over all patients returns one row, which is NULL when no patient has a date in that
         // column. FirstOrDefault also yields null if no row comes back.
         return exportDates.FirstOrDefault();
      }
      catch (Exception exception)
      {
         _logger.Error(exception, $"Failure while getting export latest date for patients to export to \"{dataExchangeSystemId}\".");
         throw;
      }
   }

   /// <inheritdoc cref="IProvideLatestPatientDataExchangeExportDateDataAccessService.GetLatestAsync" />
   public async Task<DateTime?> GetLatestAsync(Guid dataExchangeSystemId, CancellationToken cancellationToken)
   {
      var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

      try
      {
         Initialize();

         var loadCommand = GetLatestPatientExportDateCommand(databaseStoreService, dataExchangeSystemId);
         var entitiesProvider = databaseStoreService.GetSimpleEntitiesProviderService<DateTime?>();

         var exportDates = await entitiesProvider.GetAsync(loadCommand, cancellationToken);
         return exportDates.FirstOrDefault();
      }
      catch (Exception exception)
      {
         _logger.Error(exception, $"Failure while getting export latest date for patients to export to \"{dataExchangeSystemId}\" (async).");
         throw;
      }
   }

   private IDbCommand GetLatestPatientExportDateCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid dataExchangeSystemId)
   {
      #region arguments

      if (databaseStoreService is null)
      {
         throw new ArgumentNullException(nameof(databaseStoreService));
      }

      // An empty Guid is rejected with ArgumentNullException. Because this runs inside the
      // callers' try, the exception is logged before it propagates.
      if (dataExchangeSystemId == Guid.Empty)
      {
         throw new ArgumentNullException(nameof(dataExchangeSystemId));
      }

      if (_patientTable is null)
      {
         throw new InvalidOperationException($"{nameof(_patientTable)} is undefined");
      }

      #endregion

      var commandTextBuilder = new StringBuilder();
      // Each known data exchange system id maps to its own export date column of Patient. The
      // column's database name is looked up by property name in the cached schema. For example,
      // the HiTrack CSV id produces SELECT MAX(PAT.<ExportHiTrackDate column>) FROM <patient
      // table> AS PAT.
      if (dataExchangeSystemId == DependencyRegistrationDataAccessServiceTsql.DataExchangeAnnaXimple)
      {
         commandTextBuilder.Append($"SELECT MAX(PAT.{_patientTable.Columns[nameof(Patient.ExportXmlDate)].Name}) FROM {_patientTable.Name} AS PAT");
      }
      else if (dataExchangeSystemId == DependencyRegistrationDataAccessServiceTsql.DataExchangeHiTrackCsv)
      {
         commandTextBuilder.Append($"SELECT MAX(PAT.{_patientTable.Columns[nameof(Patient.ExportHiTrackDate)].Name}) FROM {_patientTable.Name} AS PAT");
      }
      else if (dataExchangeSystemId == DependencyRegistrationDataAccessServiceTsql.DataExchangeOz7)
      {
         commandTextBuilder.Append($"SELECT MAX(PAT.{_patientTable.Columns[nameof(Patient.ExportOzDate)].Name}) FROM {_patientTable.Name} AS PAT");
      }
      else if (dataExchangeSystemId == DependencyRegistrationDataAccessServiceTsql.DataExchangeZalrorioAudble)
      {
         commandTextBuilder.Append($"SELECT MAX(PAT.{_patientTable.Columns[nameof(Patient.ExportAudbleDate)].Name}) FROM {_patientTable.Name} AS PAT");
      }
      else if (dataExchangeSystemId == DependencyRegistrationDataAccessServiceTsql.DataExchangeBavariaSolronor)
      {
         commandTextBuilder.Append($"SELECT MAX(PAT.{_patientTable.Columns[nameof(Patient.ExportBavariaSolronorDate)].Name}) FROM {_patientTable.Name} AS PAT");
      }
      else if (dataExchangeSystemId == DependencyRegistrationDataAccessServiceTsql.DataExchangeExcel)
      {
         commandTextBuilder.Append($"SELECT MAX(PAT.{_patientTable.Columns[nameof(Patient.ExportExcelDate)].Name}) FROM {_patientTable.Name} AS PAT");
      }
      else
      {
         // Any id not matched above ends here. Like the other argument errors, this exception is
         // logged by the caller and rethrown.
         throw new NotSupportedException($"Can't evaluate latest export date for data exchange system \"{dataExchangeSystemId}\".");
      }

      string commandText = commandTextBuilder.ToString();

      var command = databaseStoreService.GetDbCommandCreationService().Create(commandText, CommandType.Text);
      databaseStoreService.AssignTransactionOrConnection(command);

      return command;
   }

   /// <summary>
   /// Double-checked initialization. The check outside the lock skips locking once the table is
   /// cached. The check inside stops a thread that waited on the lock from repeating the lookup.
   /// </summary>
   private void Initialize()
   {
      // Already initialized?
      if (_isInitialized)
      {
         return;
      }

      // Synchronized access
      lock (_initializationLocker)
      {
         // Already initialized?
         if (_isInitialized)
         {
            return;
         }

         _patientTable = _schemaInformationService[typeof(Patient)];
         // Set only after the lookup has returned. If the lookup throws, the flag stays false and
         // the next call tries again.
         _isInitialized = true;
      }
   }

   #endregion
}
