/*
 * Inserts one predefined comment association as a new row in the store selected by
 * DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests, with a synchronous and an
 * asynchronous entry point that run the same steps. Each call gets a started database store from
 * the factory, stamps Created and Modified on the passed object, builds an insert through the
 * shared GetDbCommand helper and executes it as a non-query. The passed object is changed in
 * place, so the caller sees the stamped times afterwards. Failures after the store is obtained are
 * logged with the association, predefined comment and reference IDs and then rethrown.
 */
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;

using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.CommentManagement;
using QuareVel.CommentManagement.Model;
using QuareVel.Logger.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.PredefinedCommentAssociationManagement.Services;
using QuareVel.DataStore.Contracts.Services;

#nullable enable
namespace QuareVel.DataAccessLayer.Tsql.PredefinedCommentAssociationManagement.Services;

/// <inheritdoc />
internal class PredefinedCommentAssociationAddDataAccessService : IAddPredefinedCommentAssociationDataAccessService
{
    #region Fields

    /// <summary>
    /// Created once from the factory with Constants.LoggerName and used only to record failed
    /// inserts.
    /// </summary>
    private readonly ILogger _logger;
    /// <summary>
    /// Supplies Now for the Created and Modified stamps.
    /// </summary>
    private readonly IProvideDateTimeInformation _dateTimeInformationService;
    /// <summary>
    /// Asked for a started store on every call; no store is kept between calls.
    /// </summary>
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    #endregion

    /// <summary>   Initializes a new instance of the <see cref="PredefinedCommentAssociationAddDataAccessService"/> class.</summary>
    /// <param name="logFactoryService">                The log factory service used to obtain a logger instance. </param>
    /// <param name="dateTimeInformationService">       The date time information service. </param>
    /// <param name="dataStoreFactoryService">          The data store factory service used to obtain specific data stores. </param>
    public PredefinedCommentAssociationAddDataAccessService(
        ILogFactoryService logFactoryService,
        IProvideDateTimeInformation dateTimeInformationService,
        IProvideDataStoreFactoryService dataStoreFactoryService)
    {
        // The log factory is only needed to build the logger here, so it is checked but not
        // stored.
        if (logFactoryService == null)
            throw new ArgumentNullException(nameof(logFactoryService));

        _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

        _logger = logFactoryService
            .Create(Constants.LoggerName);
    }

    #region Implementation of IAddPredefinedCommentAssociationDataAccessService

    /// <inheritdoc />
    public void Add(PredefinedCommentAssociation predefinedCommentAssociation)
    {
        // Obtained before the try block, so a failure to get the store is not logged by this
        // method and propagates as is.
        IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService
            .GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            // DateTime.MinValue, the default of an unset DateTime, counts as no creation time: an
            // association built without Created gets Now, while one that already carries a Created
            // value keeps it.
            predefinedCommentAssociation.Created = predefinedCommentAssociation.Created != DateTime.MinValue
                ? predefinedCommentAssociation.Created
                : _dateTimeInformationService.Now;

            // Modified is always overwritten, and Now is read a second time, so it can be slightly
            // later than a Created value set just above.
            predefinedCommentAssociation.Modified = _dateTimeInformationService.Now;

            // Both stamps are assigned before the command is built, so the insert takes the
            // stamped values from the object.
            IDbCommand command = GetDbCommand(databaseStoreService, predefinedCommentAssociation);
            databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(command);
        }
        catch (Exception exception)
        {
            _logger.Error(exception, $"Failure while storing new predefined comment association with ID \"{predefinedCommentAssociation.AssociationId}\", predefined comment ID \"{predefinedCommentAssociation.PredefinedCommentId}\" and reference ID \"{predefinedCommentAssociation.ReferenceId}\" (sync).");
            // throw; keeps the original exception and its stack trace for the caller after
            // logging.
            throw;
        }
    }

    /// <inheritdoc />
    public async Task AddAsync(PredefinedCommentAssociation predefinedCommentAssociation, CancellationToken cancellationToken)
    {
        var databaseStoreService = _dataStoreFactoryService
            .GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            predefinedCommentAssociation.Created = predefinedCommentAssociation.Created != DateTime.MinValue
                ? predefinedCommentAssociation.Created
                : _dateTimeInformationService.Now;

            predefinedCommentAssociation.Modified = _dateTimeInformationService.Now;

            IDbCommand command = GetDbCommand(databaseStoreService, predefinedCommentAssociation);
            await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(command, cancellationToken);
        }
        catch (Exception exception)
        {
            _logger.Error(exception, $"Failure while storing new predefined comment association with ID \"{predefinedCommentAssociation.AssociationId}\", predefined comment ID \"{predefinedCommentAssociation.PredefinedCommentId}\" and reference ID \"{predefinedCommentAssociation.ReferenceId}\" (async).");
            throw;
        }
    }

    #endregion

    /// <summary>
    /// Builds the insert for both Add paths from the store's data manipulation service for
    /// PredefinedCommentAssociation, with UseAllColumns selecting all columns and the values read
    /// from the passed object.
    /// </summary>
    private static IDbCommand GetDbCommand(
        IProvideDatabaseDataStoreService databaseStoreService,
        PredefinedCommentAssociation predefinedCommentAssociation)
    {
        if (databaseStoreService == null)
            throw new ArgumentNullException(nameof(databaseStoreService));

        if (predefinedCommentAssociation == null)
            throw new ArgumentNullException(nameof(predefinedCommentAssociation));

        IProvideDataManipulationCommandService<PredefinedCommentAssociation> dml = databaseStoreService
            .GetDataManipulationService<PredefinedCommentAssociation>();

        IDbCommand command = dml
            .UseAllColumns()
            .GetInsertCommand(databaseStoreService, predefinedCommentAssociation);

        return command;
    }
}
