/*
 * Deletes one stored profile-to-access-permission association, identified by its profile ID and
 * access permission ID, in a synchronous and an asynchronous form. Each public method gets a
 * started database data store from the factory, builds a delete command with the private builder
 * and executes it. Any affected row count other than exactly one is treated as failure. The two
 * methods differ in what they log: the synchronous one lets DataStoreException through unlogged,
 * while the asynchronous one logs every exception before rethrowing it.
 */
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.DataAccessLayer.Contracts.ProfileManagement.Services.AccessPermissionAssociations;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.ProfileManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.ProfileManagement.AccessPermissionAssociations;

internal class ProfileAccessPermissionAssociationDeleteDataAccessService : IDeleteProfileAccessPermissionAssociationDataAccessService
{
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    /// <summary>
    /// The log factory is used only to create the logger, so it is checked but not kept. A null for
    /// either argument fails at construction.
    /// </summary>
    public ProfileAccessPermissionAssociationDeleteDataAccessService(ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService)
    {
        if (logFactoryService is null)
            throw new ArgumentNullException(nameof(logFactoryService));

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    public void DeleteProfileAccessPermissionAssociation(ProfileAccessPermissionAssociation association)
    {
        if (association is null)
            throw new ArgumentNullException(nameof(association));

        // This call sits outside the try block, so failures while getting the data store are not
        // logged by this method.
        var dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

        try
        {
            var deleteProfileAccessPermissionAssociationCommand = 
                GetDeleteProfileAccessPermissionAssociationCommand(dataStoreService, association);
            
            var recordsAffected =
                dataStoreService.GetDbCommandExecutionService()
                   .ExecuteNonQuery(deleteProfileAccessPermissionAssociationCommand);

            // Zero rows, meaning no association with this pair existed, and several rows, for
            // example 2, both raise the same DataStoreException. Either way the statement has
            // already executed.
            if (recordsAffected != 1)
                throw new DataStoreException($"ProfileAccessPermissionAssociation could not be deleted");
        }
        catch (Exception e) when (e.GetType() != typeof(DataStoreException))
        {
            // This is reached only for exception types other than exactly DataStoreException. The
            // message names only the profile ID, not the access permission ID.
            _logger.Error(e, $"Failure while deleting ProfileAccessPermissionAssociation with ID \"{association.ProfileId}\".");
            throw;
        }
    }

    public async Task DeleteProfileAccessPermissionAssociationAsync(ProfileAccessPermissionAssociation association,
        CancellationToken cancellationToken)
    {
        if (association is null)
            throw new ArgumentNullException(nameof(association));

        var dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

        try
        {
            var deleteProfileAccessPermissionAssociationCommand = 
                GetDeleteProfileAccessPermissionAssociationCommand(dataStoreService, association);
            
            var recordsAffected =
                await dataStoreService.GetDbCommandExecutionService()
                   .ExecuteNonQueryAsync(deleteProfileAccessPermissionAssociationCommand, cancellationToken);

            // Zero or several affected rows raise a DataStoreException here, just as in the
            // synchronous method.
            if (recordsAffected != 1)
                throw new DataStoreException($"ProfileAccessPermissionAssociation could not be deleted");
        }
        catch (Exception e)
        {
            // With no filter, this catch logs every failure before rethrowing it unchanged,
            // including the DataStoreException thrown just above and any cancellation exception.
            _logger.Error(e, $"Failure while deleting ProfileAccessPermissionAssociation with ID \"{association.ProfileId}\" async.");
            throw;
        }
    }

    /// <summary>
    /// Unlike the update builder, this one chooses no columns. The command is limited only by the
    /// two where clauses on profile ID and access permission ID, so it matches the row holding that
    /// exact pair.
    /// </summary>
    private static IDbCommand GetDeleteProfileAccessPermissionAssociationCommand(
        IProvideDatabaseDataStoreService databaseStoreService, ProfileAccessPermissionAssociation association)
    {
        if (databaseStoreService is null)
            throw new ArgumentNullException(nameof(databaseStoreService));

        if (association is null)
            throw new ArgumentNullException(nameof(association));

        var dataManipulationCommandService =
            databaseStoreService.GetDataManipulationService<ProfileAccessPermissionAssociation>();

        var deleteCommand = dataManipulationCommandService
           .WhereColumnValue(papa => papa.ProfileId, association.ProfileId)
           .WhereColumnValue(papa => papa.AccessPermissionId, association.AccessPermissionId)
           .GetDeleteCommand(databaseStoreService);

        return deleteCommand;
    }
}
