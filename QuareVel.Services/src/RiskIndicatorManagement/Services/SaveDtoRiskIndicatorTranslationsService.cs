/*
 * Saves a risk indicator together with its per-culture name and description texts, so that the
 * indicator record and its text resources are written as one data store transaction. Each add or
 * update method, in a blocking and an awaitable form, checks its input and takes a data-store
 * service from the factory. It starts a transaction, writes the indicator through the
 * risk-indicator data access service, and then writes one resource per culture in the
 * "RiskIndicatorList" set, named by the indicator's NameLanguageId or DescriptionLanguageId. A
 * local flag, cleared only by the catch blocks, decides in finally whether the transaction is
 * rolled back. Store failures come back as a false result with a message id; any other failure is
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Dto.RiskIndicatorManagement;
using QuareVel.Logger.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Model;
using QuareVel.ResourceManagement.Model;
using QuareVel.DataAccessLayer.Contracts.RiskIndicatorManagement.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.ResourceManagement.Services;


namespace QuareVel.RiskIndicatorManagement.Services;

/// <summary>
/// Service implementation for saving risk indicator translations in one transaction.
/// </summary>
/// <seealso cref="QuareVel.RiskIndicatorManagement.Contracts.Services.ISaveDtoRiskIndicatorTranslationsService" />
internal class SaveDtoRiskIndicatorTranslationsService : ISaveDtoRiskIndicatorTranslationsService
{
    #region Private variables
    /// <summary>
    /// The Logger.
    /// </summary>
    private readonly ILogger _logger;

    /// <summary>
    /// The data store factory service.
    /// </summary>
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    /// <summary>
    /// The add risk indicator data access service.
    /// </summary>
    private readonly IAddRiskIndicatorDataAccessService _addRiskIndicatorDataAccessService;

    /// <summary>
    /// The change risk indicator data access service.
    /// </summary>
    private readonly IChangeRiskIndicatorDataAccessService _changeRiskIndicatorDataAccessService;

    /// <summary>
    /// The load resource set list data access service.
    /// </summary>
    private readonly ILoadResourceSetListDataAccessService _loadResourceSetListDataAccessService;

    /// <summary>
    /// The add resource set data access service.
    /// </summary>
    private readonly IAddResourceSetDataAccessService _addResourceSetDataAccessService;

    /// <summary>
    /// The change resource set data access service.
    /// </summary>
    private readonly IChangeResourceSetDataAccessService _changeResourceSetDataAccessService;

    /// <summary>
    /// The delete resource set data access service.
    /// </summary>
    private readonly IDeleteResourceSetDataAccessService _deleteResourceSetDataAccessService;
    #endregion

    #region Constructor
    /// <summary>
    /// Initializes a new instance of the <see cref="SaveDtoRiskIndicatorTranslationsService" /> class.
    /// </summary>
    /// <param name="logFactoryService">Service which provides a logger for logging purposes.</param>
    /// <param name="dataStoreFactoryService">The data store factory service.</param>
    /// <param name="addRiskIndicatorDataAccessService">The add risk indicator data access service.</param>
    /// <param name="changeRiskIndicatorDataAccessService">The change risk indicator data access service.</param>
    /// <param name="loadResourceSetListDataAccessService">The load resource set list data access service.</param>
    /// <param name="addResourceSetDataAccessService">The add resource set data access service.</param>
    /// <param name="changeResourceSetDataAccessService">The change resource set data access service.</param>
    /// <param name="deleteResourceSetDataAccessService">The delete resource set data access service.</param>
    /// <exception cref="System.ArgumentNullException">
    /// logFactoryService
    /// or
    /// dataStoreFactoryService
    /// or
    /// addRiskIndicatorDataAccessService
    /// or
    /// changeRiskIndicatorDataAccessService
    /// or
    /// loadResourceSetListDataAccessService
    /// or
    /// addResourceSetDataAccessService
    /// or
    /// changeResourceSetDataAccessService
    /// or
    /// deleteResourceSetDataAccessService
    /// </exception>
    public SaveDtoRiskIndicatorTranslationsService(ILogFactoryService logFactoryService,
                                                   IProvideDataStoreFactoryService dataStoreFactoryService,
                                                   IAddRiskIndicatorDataAccessService addRiskIndicatorDataAccessService,
                                                   IChangeRiskIndicatorDataAccessService changeRiskIndicatorDataAccessService,
                                                   ILoadResourceSetListDataAccessService loadResourceSetListDataAccessService,
                                                   IAddResourceSetDataAccessService addResourceSetDataAccessService,
                                                   IChangeResourceSetDataAccessService changeResourceSetDataAccessService,
                                                   IDeleteResourceSetDataAccessService deleteResourceSetDataAccessService)
    {
        // The log factory is needed only to create the logger and is not kept, so it gets its own
        // explicit check instead of the ?? throw form used for the stored fields.
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        // Each dependency is checked in parameter order, so if several are null the exception
        // names the first of them.
        this._dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

        this._addRiskIndicatorDataAccessService = addRiskIndicatorDataAccessService ?? throw new ArgumentNullException(nameof(addRiskIndicatorDataAccessService));
        this._changeRiskIndicatorDataAccessService = changeRiskIndicatorDataAccessService ?? throw new ArgumentNullException(nameof(changeRiskIndicatorDataAccessService));

        this._loadResourceSetListDataAccessService = loadResourceSetListDataAccessService ?? throw new ArgumentNullException(nameof(loadResourceSetListDataAccessService));
        this._addResourceSetDataAccessService = addResourceSetDataAccessService ?? throw new ArgumentNullException(nameof(addResourceSetDataAccessService));
        this._changeResourceSetDataAccessService = changeResourceSetDataAccessService ?? throw new ArgumentNullException(nameof(changeResourceSetDataAccessService));
        this._deleteResourceSetDataAccessService = deleteResourceSetDataAccessService ?? throw new ArgumentNullException(nameof(deleteResourceSetDataAccessService));

        // This runs only after every check has passed, so a null dependency throws before any
        // logger is created.
        this._logger = logFactoryService.Create(Constants.LoggerName);
    }
    #endregion

    #region ISaveDtoRiskIndicatorTranslationsService Members
    /// <summary>
    /// Adding a new risk indicator (dto including name and description translations).
    /// </summary>
    /// <param name="dtoRiskIndicatorTranslations">risk indicator class definition (dto including name and description translations)</param>
    /// <returns>bool: true if Creation of risk indicator was successfully, otherwise false and id of message if operation failed (else null)</returns>
    /// <exception cref="ArgumentNullException">thrown if risk indicator is null</exception>
    /// <exception cref="ArgumentOutOfRangeException">thrown if RiskIndicator of dtoRiskIndicatorTranslations is null</exception>
    /// <exception cref="ArgumentOutOfRangeException">thrown if NameTranslations of dtoRiskIndicatorTranslations is null</exception>
    /// <remarks>Possible errors: GeneralDatabaseFailure</remarks>
    public (bool, Guid?) AddRiskIndicator(DtoRiskIndicatorTranslations dtoRiskIndicatorTranslations)
    {
        // All argument checks run before a data-store service is fetched, so invalid input throws
        // without opening a transaction.
        if (dtoRiskIndicatorTranslations == null)
        {
            throw new ArgumentNullException(nameof(dtoRiskIndicatorTranslations));
        }

        if (dtoRiskIndicatorTranslations.RiskIndicator == null)
        {
            throw new ArgumentOutOfRangeException(nameof(dtoRiskIndicatorTranslations.RiskIndicator));
        }

        // NameTranslations must not be null but may be empty. DescriptionTranslations is allowed
        // to be null and is handled further down.
        if (dtoRiskIndicatorTranslations.NameTranslations == null)
        {
            throw new ArgumentOutOfRangeException(nameof(dtoRiskIndicatorTranslations.NameTranslations));
        }

        // A data-store service is fetched for each call, keyed by
        // DependencyRegistrationServices.DataStoreConfigurations, and the transaction is started,
        // committed or rolled back on this instance.
        var databaseStoreService = this._dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
        // Starts true and is cleared only in the catch blocks. The success path commits inside the
        // try, so finally does nothing when no exception was caught.
        var isAddingSuccessfully = true;
        try
        {
            // This sits inside the try, so a failure while starting the transaction is also logged
            // and leads to the Rollback call in finally.
            databaseStoreService.StartTransaction(null);

            var item = dtoRiskIndicatorTranslations.RiskIndicator;

            // The indicator record is written first. The resources below are keyed by the language
            // ids it carries, NameLanguageId and DescriptionLanguageId.
            this._addRiskIndicatorDataAccessService.AddRiskIndicator(item);

            // The pairs are copied into an array so the source sequence is enumerated only once.
            // Each key is a culture name and each value is the text for that culture.
            var nameTranslations = dtoRiskIndicatorTranslations.NameTranslations.ToArray();

            if (nameTranslations.Any())
            {
                foreach (var nameTranslation in nameTranslations)
                {
                    // Blank texts are skipped. For example, {"de-DE": "Risiko", "fr-FR": "  "}
                    // writes only the de-DE resource.
                    if (!string.IsNullOrWhiteSpace(nameTranslation.Value))
                    {
                        // One resource per culture: set "RiskIndicatorList", resource name
                        // NameLanguageId, culture taken from the key, and the text as the resource
                        // text.
                        this._addResourceSetDataAccessService.AddResource(new ResourceTranslation() { ResourceSetName = "RiskIndicatorList", ResourceName = item.NameLanguageId, Culture = nameTranslation.Key, ResourceText = nameTranslation.Value });
                    }
                }
            }

            // A null description collection becomes an empty array, so no description resources
            // are written and no exception is raised.
            var descriptionTranslations = dtoRiskIndicatorTranslations.DescriptionTranslations?.ToArray() ?? Array.Empty<KeyValuePair<string, string>>();
            if (descriptionTranslations.Any())
            {
                foreach (var descriptionTranslation in descriptionTranslations)
                {
                    if (!string.IsNullOrWhiteSpace(descriptionTranslation.Value))
                    {
                        // Description texts use the same resource set and differ from name texts
                        // only by resource name, which is DescriptionLanguageId here.
                        this._addResourceSetDataAccessService.AddResource(new ResourceTranslation() { ResourceSetName = "RiskIndicatorList", ResourceName = item.DescriptionLanguageId, Culture = descriptionTranslation.Key, ResourceText = descriptionTranslation.Value });
                    }
                }
            }

            // Commit runs only after every write has succeeded. If Commit itself throws a
            // DataStoreException, the catch below clears the flag and finally rolls back.
            databaseStoreService.Commit();

            return (true, null);
        }
        catch (DataStoreException exception)
        {
            // A data store failure is reported to the caller as a result, not an exception.
            this._logger.Error(exception, "Data store failure while adding (dto) risk indicator.");

            // Clearing the flag makes finally roll back before the caller receives (false,
            // GeneralDatabaseFailure).
            isAddingSuccessfully = false;

            return (false, RiskIndicatorManagementMessageIds.GeneralDatabaseFailure);
        }
        catch (Exception exception)
        {
            // Any other exception, including an argument or null-reference error from the data
            // access calls, is logged and then rethrown unchanged.
            this._logger.Error(exception, "Failure while adding (dto) risk indicator.");

            isAddingSuccessfully = false;

            throw;
        }
        finally
        {
            // finally runs after the catch blocks have set the flag. A rollback therefore happens
            // for both the returned failure and the rethrown exception, and only then does the
            // method exit.
            if (!isAddingSuccessfully)
            {
                databaseStoreService.Rollback();
            }
        }
    }

    /// <summary>
    /// Adding a new risk indicator (dto including name and description translations).
    /// </summary>
    /// <param name="dtoRiskIndicatorTranslations">risk indicator class definition (dto including name and description translations)</param>
    /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
    /// <returns>bool: true if Creation of risk indicator was successfully, otherwise false and id of message if operation failed (else null)</returns>
    /// <exception cref="System.ArgumentNullException">thrown if risk indicator is null</exception>
    /// <exception cref="System.ArgumentOutOfRangeException">thrown if RiskIndicator of dtoRiskIndicatorTranslations is null</exception>
    /// <exception cref="System.ArgumentOutOfRangeException">thrown if NameTranslations of dtoRiskIndicatorTranslations is null</exception>
    /// <remarks>Possible errors: GeneralDatabaseFailure</remarks>
    public async Task<(bool, Guid?)> AddRiskIndicatorAsync(DtoRiskIndicatorTranslations dtoRiskIndicatorTranslations, CancellationToken cancellationToken)
    {
        // Because the method is async, these argument exceptions are not raised at the call; they
        // surface when the returned task is awaited.
        if (dtoRiskIndicatorTranslations == null)
        {
            throw new ArgumentNullException(nameof(dtoRiskIndicatorTranslations));
        }

        if (dtoRiskIndicatorTranslations.RiskIndicator == null)
        {
            throw new ArgumentOutOfRangeException(nameof(dtoRiskIndicatorTranslations.RiskIndicator));
        }

        if (dtoRiskIndicatorTranslations.NameTranslations == null)
        {
            throw new ArgumentOutOfRangeException(nameof(dtoRiskIndicatorTranslations.NameTranslations));
        }

        var databaseStoreService = this._dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
        var isAddingSuccessfully = true;
        try
        {
            // Starting, committing and rolling back the transaction are synchronous and take no
            // cancellation token.
            databaseStoreService.StartTransaction(null);

            var riskIndicator = dtoRiskIndicatorTranslations.RiskIndicator;

            // The token is forwarded to each data access call. If a call throws because of
            // cancellation, the general catch logs the exception, rethrows it and leaves the
            // rollback to finally.
            await this._addRiskIndicatorDataAccessService.AddRiskIndicatorAsync(riskIndicator, cancellationToken);

            var nameTranslations = dtoRiskIndicatorTranslations.NameTranslations.ToArray();

            // An empty name collection skips the loop, so only the indicator record and any
            // descriptions are written.
            if (nameTranslations.Any())
            {
                foreach (var nameTranslation in nameTranslations)
                {
                    if (!string.IsNullOrWhiteSpace(nameTranslation.Value))
                    {
                        // Each resource is awaited before the next one starts, so writes happen
                        // one at a time in array order within the same transaction.
                        await this._addResourceSetDataAccessService.AddResourceAsync(new ResourceTranslation() { ResourceSetName = "RiskIndicatorList", ResourceName = riskIndicator.NameLanguageId, Culture = nameTranslation.Key, ResourceText = nameTranslation.Value }, cancellationToken);
                    }
                }
            }

            // Same null handling as the synchronous add: missing descriptions become an empty
            // array.
            var descriptionTranslations = dtoRiskIndicatorTranslations.DescriptionTranslations?.ToArray() ?? Array.Empty<KeyValuePair<string, string>>();
            if (descriptionTranslations.Any())
            {
                foreach (var descriptionTranslation in descriptionTranslations)
                {
                    if (!string.IsNullOrWhiteSpace(descriptionTranslation.Value))
                    {
                        // Blank description texts are skipped, exactly as for names.
                        await this._addResourceSetDataAccessService.AddResourceAsync(new ResourceTranslation() { ResourceSetName = "RiskIndicatorList", ResourceName = riskIndicator.DescriptionLanguageId, Culture = descriptionTranslation.Key, ResourceText = descriptionTranslation.Value }, cancellationToken);
                    }
                }
            }

            // Reached only when every awaited write has completed, and the flag is still true, so
            // finally does not roll back.
            databaseStoreService.Commit();

            return (true, null);
        }
        catch (DataStoreException exception)
        {
            this._logger.Error(exception, "Data store failure while adding (dto) risk indicator.");

            isAddingSuccessfully = false;

            // Same mapping as the synchronous add: a store failure becomes (false,
            // GeneralDatabaseFailure) after rollback.
            return (false, RiskIndicatorManagementMessageIds.GeneralDatabaseFailure);
        }
        catch (Exception exception)
        {
            this._logger.Error(exception, "Failure while adding (dto) risk indicator.");

            isAddingSuccessfully = false;

            // Any other failure, including cancellation thrown by a data access call, is rethrown
            // after logging and then rolled back in finally.
            throw;
        }
        finally
        {
            if (!isAddingSuccessfully)
            {
                // This rollback uses the same data-store service instance that started the
                // transaction.
                databaseStoreService.Rollback();
            }
        }
    }

    /// <summary>
    /// Updates a risk indicator (dto including name and description translations).
    /// </summary>
    /// <param name="dtoRiskIndicatorTranslations">risk indicator class definition (dto including name and description translations)</param>
    /// <returns>bool: true if update of risk indicator was successfully, otherwise false and id of message if operation failed (else null)</returns>
    /// <exception cref="ArgumentNullException">thrown if risk indicator is null</exception>
    /// <exception cref="ArgumentOutOfRangeException">thrown if RiskIndicator of dtoRiskIndicatorTranslations is null</exception>
    /// <exception cref="ArgumentOutOfRangeException">thrown if NameTranslations of dtoRiskIndicatorTranslations is null</exception>
    /// <remarks>Possible errors: GeneralDatabaseFailure, ConcurrencyFailure</remarks>
    public (bool, Guid?) UpdateRiskIndicator(DtoRiskIndicatorTranslations dtoRiskIndicatorTranslations)
    {
        // The same three argument checks as the add methods. They run before any data store work.
        if (dtoRiskIndicatorTranslations == null)
        {
            throw new ArgumentNullException(nameof(dtoRiskIndicatorTranslations));
        }

        if (dtoRiskIndicatorTranslations.RiskIndicator == null)
        {
            throw new ArgumentOutOfRangeException(nameof(dtoRiskIndicatorTranslations.RiskIndicator));
        }

        if (dtoRiskIndicatorTranslations.NameTranslations == null)
        {
            throw new ArgumentOutOfRangeException(nameof(dtoRiskIndicatorTranslations.NameTranslations));
        }

        var databaseStoreService = this._dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

        // Unlike the add methods, the commit happens in finally: Commit if the flag is still true,
        // Rollback if a catch block cleared it.
        var isOperationSuccessfully = true;
        try
        {
            databaseStoreService.StartTransaction(null);

            var riskIndicator = dtoRiskIndicatorTranslations.RiskIndicator;

            // The indicator record is changed first. The existing resources are then read by
            // language id to decide, per culture, whether to delete, change or add.
            this._changeRiskIndicatorDataAccessService.ChangeRiskIndicator(riskIndicator);

            // Stays null when NameLanguageId is empty. Then neither the delete test nor the change
            // test can pass, and every value that is not exactly empty goes to AddResource.
            List<string>? existingRiskIndicatorNameTranslationCultures = null;

            if (!string.IsNullOrEmpty(riskIndicator.NameLanguageId))
            {
                // The cultures of all resources already stored under NameLanguageId, used below to
                // tell an update apart from a new translation.
                existingRiskIndicatorNameTranslationCultures = this._loadResourceSetListDataAccessService.LoadResources(riskIndicator.NameLanguageId).Select(d => d.Culture).ToList();
            }

            // An empty array skips the loop, so existing name resources are left unchanged.
            var nameTranslations = dtoRiskIndicatorTranslations.NameTranslations.ToArray();
            if (nameTranslations.Any())
            {
                foreach (var nameTranslation in nameTranslations)
                {
                    // Built before the branch but used only by the change and add branches. The
                    // delete branch passes just the language id and culture.
                    var translation = new ResourceTranslation() { ResourceSetName = "RiskIndicatorList", ResourceName = riskIndicator.NameLanguageId, Culture = nameTranslation.Key, ResourceText = nameTranslation.Value };

                    // Deletion needs a blank text, a stored culture matching the key regardless of
                    // case, and non-empty language id and key. Example: stored cultures ["de-DE",
                    // "en-US"] and incoming {"en-us": ""} delete the en-us resource of
                    // NameLanguageId.
                    if (string.IsNullOrWhiteSpace(nameTranslation.Value) && existingRiskIndicatorNameTranslationCultures != null && existingRiskIndicatorNameTranslationCultures.Any(c => String.Compare(c, nameTranslation.Key, StringComparison.InvariantCultureIgnoreCase) == 0) && !string.IsNullOrEmpty(riskIndicator.NameLanguageId) && !string.IsNullOrEmpty(nameTranslation.Key))
                    {
                        this._deleteResourceSetDataAccessService.DeleteResourceByCulture(riskIndicator.NameLanguageId, nameTranslation.Key);
                    }
                    else if (existingRiskIndicatorNameTranslationCultures?.Contains(nameTranslation.Key) == true)
                    {
                        this._changeResourceSetDataAccessService.ChangeResource(translation);
                    }
                    else if (nameTranslation.Value != string.Empty)
                    {
                        this._addResourceSetDataAccessService.AddResource(translation);
                    }
                }
            }

            // Descriptions follow the same delete, change or add rules, but look up the resources
            // stored under DescriptionLanguageId.
            List<string>? existingRiskIndicatorDescriptionTranslationCultures = null;

            if (!string.IsNullOrEmpty(riskIndicator.DescriptionLanguageId))
            {
                existingRiskIndicatorDescriptionTranslationCultures = this._loadResourceSetListDataAccessService.LoadResources(riskIndicator.DescriptionLanguageId).Select(d => d.Culture).ToList();
            }

            // Here a null description collection stays null, and the check below skips the loop,
            // so existing description resources are not touched.
            var descriptionTranslations = dtoRiskIndicatorTranslations.DescriptionTranslations?.ToArray();
            if (descriptionTranslations != null && descriptionTranslations.Any())
            {
                foreach (var descriptionTranslation in descriptionTranslations)
                {
                    var translation = new ResourceTranslation() { ResourceSetName = "RiskIndicatorList", ResourceName = riskIndicator.DescriptionLanguageId, Culture = descriptionTranslation.Key, ResourceText = descriptionTranslation.Value };

                    // Same delete rule as for names: blank text, a case-insensitive culture match,
                    // and non-empty language id and key.
                    if (string.IsNullOrWhiteSpace(descriptionTranslation.Value) && existingRiskIndicatorDescriptionTranslationCultures != null && existingRiskIndicatorDescriptionTranslationCultures.Any(c => String.Compare(c, descriptionTranslation.Key, StringComparison.InvariantCultureIgnoreCase) == 0) && !string.IsNullOrEmpty(riskIndicator.DescriptionLanguageId) && !string.IsNullOrEmpty(descriptionTranslation.Key))
                    {
                        this._deleteResourceSetDataAccessService.DeleteResourceByCulture(riskIndicator.DescriptionLanguageId, descriptionTranslation.Key);
                    }
                    else if (existingRiskIndicatorDescriptionTranslationCultures?.Contains(descriptionTranslation.Key) == true)
                    {
                        // An exact-case culture match changes the stored description text.
                        this._changeResourceSetDataAccessService.ChangeResource(translation);
                    }
                    else if (descriptionTranslation.Value != string.Empty)
                    {
                        // New cultures are added under DescriptionLanguageId. A text that is
                        // exactly empty causes no write.
                        this._addResourceSetDataAccessService.AddResource(translation);
                    }
                }
            }

            // The result value is fixed here, but the commit in finally runs before the caller
            // receives it.
            return (true, null);
        }
        catch (DataStoreException exception)
        {
            // A general store failure becomes (false, GeneralDatabaseFailure). Clearing the flag
            // makes finally roll back instead of committing.
            this._logger.Error(exception, "Data store excpetion while updating risk indicator.");

            isOperationSuccessfully = false;

            return (false, RiskIndicatorManagementMessageIds.GeneralDatabaseFailure);
        }
        catch (DataStoreConcurrencyException exception)
        {
            this._logger.Error(exception, "Concurrency excpetion while updating risk indicator.");

            // The flag is cleared so that finally rolls back everything written so far, including
            // the indicator change.
            isOperationSuccessfully = false;

            return (false, RiskIndicatorManagementMessageIds.ConcurrencyFailure);
        }
        catch (Exception exception)
        {
            // Unexpected exceptions are logged and rethrown unchanged. The rollback still happens
            // in finally.
            this._logger.Error(exception, "Failure while updating risk indicator.");

            isOperationSuccessfully = false;

            throw;
        }
        finally
        {
            // The only place this method ends the transaction. The flag is still true only if no
            // catch block ran, so a normal return commits and every caught path rolls back.
            if (!isOperationSuccessfully)
            {
                databaseStoreService.Rollback();
            }
            else
            {
                databaseStoreService.Commit();
            }
        }
    }

    /// <summary>
    /// Updates a risk indicator (dto including name and description translations).
    /// </summary>
    /// <param name="dtoRiskIndicatorTranslations">risk indicator class definition (dto including name and description translations)</param>
    /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
    /// <returns>bool: true if update of risk indicator was successfully, otherwise false and id of message if operation failed (else null)</returns>
    /// <exception cref="System.ArgumentNullException">thrown if risk indicator is null</exception>
    /// <exception cref="System.ArgumentOutOfRangeException">thrown if RiskIndicator of dtoRiskIndicatorTranslations is null</exception>
    /// <exception cref="System.ArgumentOutOfRangeException">thrown if NameTranslations of dtoRiskIndicatorTranslations is null</exception>
    /// <remarks>Possible errors: GeneralDatabaseFailure, ConcurrencyFailure</remarks>
    public async Task<(bool, Guid?)> UpdateRiskIndicatorAsync(DtoRiskIndicatorTranslations dtoRiskIndicatorTranslations, CancellationToken cancellationToken)
    {
        // Because the method is async, these argument exceptions reach the caller through the
        // returned task.
        if (dtoRiskIndicatorTranslations == null)
        {
            throw new ArgumentNullException(nameof(dtoRiskIndicatorTranslations));
        }

        if (dtoRiskIndicatorTranslations.RiskIndicator == null)
        {
            throw new ArgumentOutOfRangeException(nameof(dtoRiskIndicatorTranslations.RiskIndicator));
        }

        if (dtoRiskIndicatorTranslations.NameTranslations == null)
        {
            throw new ArgumentOutOfRangeException(nameof(dtoRiskIndicatorTranslations.NameTranslations));
        }

        var databaseStoreService = this._dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

        // Same commit-or-rollback-in-finally scheme as the synchronous update, driven by this
        // flag.
        var isOperationSuccessfully = true;
        try
        {
            databaseStoreService.StartTransaction(null);

            var riskIndicator = dtoRiskIndicatorTranslations.RiskIndicator;

            // The token goes to every data access call. The transaction calls below take none.
            await this._changeRiskIndicatorDataAccessService.ChangeRiskIndicatorAsync(riskIndicator, cancellationToken);

            List<string>? existingRiskIndicatorNameTranslationCultures = null;

            // An empty NameLanguageId leaves the culture list null, so every name text that is not
            // exactly empty is added as new.
            if (!string.IsNullOrEmpty(riskIndicator.NameLanguageId))
            {
                IEnumerable<ResourceTranslation> value = await this._loadResourceSetListDataAccessService.LoadResourcesAsync(riskIndicator.NameLanguageId, cancellationToken);
                // Null entries returned by the loader are dropped before their cultures are read,
                // so a null entry in the result does not throw here.
                existingRiskIndicatorNameTranslationCultures = value.Where(d => d != null).Select(d => d.Culture).ToList();
            }

            var nameTranslations = dtoRiskIndicatorTranslations.NameTranslations.ToArray();
            if (nameTranslations.Any())
            {
                foreach (var nameTranslation in nameTranslations)
                {
                    var translation = new ResourceTranslation() { ResourceSetName = "RiskIndicatorList", ResourceName = riskIndicator.NameLanguageId, Culture = nameTranslation.Key, ResourceText = nameTranslation.Value };

                    // Delete rule as in the synchronous update. Example: stored ["en-US"] and
                    // incoming {"EN-US": " "} delete the EN-US resource.
                    if (string.IsNullOrWhiteSpace(nameTranslation.Value) && existingRiskIndicatorNameTranslationCultures != null && existingRiskIndicatorNameTranslationCultures.Any(c => String.Compare(c, nameTranslation.Key, StringComparison.InvariantCultureIgnoreCase) == 0) && !string.IsNullOrEmpty(riskIndicator.NameLanguageId) && !string.IsNullOrEmpty(nameTranslation.Key))
                    {
                        await this._deleteResourceSetDataAccessService.DeleteResourceByCultureAsync(riskIndicator.NameLanguageId, nameTranslation.Key, cancellationToken);
                    }
                    else if (existingRiskIndicatorNameTranslationCultures?.Contains(nameTranslation.Key) == true)
                    {
                        // Exact-case match changes the stored text. A culture differing only in
                        // case moves on to the add branch.
                        await this._changeResourceSetDataAccessService.ChangeResourceAsync(translation, cancellationToken);
                    }
                    else if (nameTranslation.Value != string.Empty)
                    {
                        // Reached for cultures not stored under NameLanguageId, or for all
                        // cultures when that id is empty, unless the text is exactly empty.
                        await this._addResourceSetDataAccessService.AddResourceAsync(translation, cancellationToken);
                    }
                }
            }

            List<string>? existingRiskIndicatorDescriptionTranslationCultures = null;

            if (!string.IsNullOrEmpty(riskIndicator.DescriptionLanguageId))
            {
                // The awaited load must finish before its cultures are read, because the decisions
                // for each description depend on them.
                IEnumerable<ResourceTranslation> value = await this._loadResourceSetListDataAccessService.LoadResourcesAsync(riskIndicator.DescriptionLanguageId, cancellationToken);
                existingRiskIndicatorDescriptionTranslationCultures = value.Where(d => d != null).Select(d => d.Culture).ToList();
            }

            // Unlike the synchronous update, null descriptions become an empty array; the effect
            // is the same, and no description is written or deleted.
            var descriptionTranslations = dtoRiskIndicatorTranslations.DescriptionTranslations?.ToArray() ?? Array.Empty<KeyValuePair<string, string>>();
            if (descriptionTranslations.Any())
            {
                foreach (var descriptionTranslation in descriptionTranslations)
                {
                    var translation = new ResourceTranslation() { ResourceSetName = "RiskIndicatorList", ResourceName = riskIndicator.DescriptionLanguageId, Culture = descriptionTranslation.Key, ResourceText = descriptionTranslation.Value };

                    // Same delete test as for names, checked against the cultures stored under
                    // DescriptionLanguageId.
                    if (string.IsNullOrWhiteSpace(descriptionTranslation.Value) && existingRiskIndicatorDescriptionTranslationCultures != null && existingRiskIndicatorDescriptionTranslationCultures.Any(c => String.Compare(c, descriptionTranslation.Key, StringComparison.InvariantCultureIgnoreCase) == 0) && !string.IsNullOrEmpty(riskIndicator.DescriptionLanguageId) && !string.IsNullOrEmpty(descriptionTranslation.Key))
                    {
                        await this._deleteResourceSetDataAccessService.DeleteResourceByCultureAsync(riskIndicator.DescriptionLanguageId, descriptionTranslation.Key, cancellationToken);
                    }
                    else if (existingRiskIndicatorDescriptionTranslationCultures?.Contains(descriptionTranslation.Key) == true)
                    {
                        await this._changeResourceSetDataAccessService.ChangeResourceAsync(translation, cancellationToken);
                    }
                    else if (descriptionTranslation.Value != string.Empty)
                    {
                        // A new description culture is added. A text that is exactly empty causes
                        // no write.
                        await this._addResourceSetDataAccessService.AddResourceAsync(translation, cancellationToken);
                    }
                }
            }

            // The commit in finally runs before the task completes with this result.
            return (true, null);
        }
        catch (DataStoreException exception)
        {
            this._logger.Error(exception, "Data store excpetion while updating risk indicator.");

            isOperationSuccessfully = false;

            // Store failure: the flag is cleared, finally rolls back, and the task completes with
            // (false, GeneralDatabaseFailure).
            return (false, RiskIndicatorManagementMessageIds.GeneralDatabaseFailure);
        }
        catch (DataStoreConcurrencyException exception)
        {
            // Concurrency failure: logged, rolled back in finally, and the task completes with
            // (false, ConcurrencyFailure).
            this._logger.Error(exception, "Concurrency excpetion while updating risk indicator.");

            isOperationSuccessfully = false;

            return (false, RiskIndicatorManagementMessageIds.ConcurrencyFailure);
        }
        catch (Exception exception)
        {
            this._logger.Error(exception, "Failure while updating risk indicator.");

            isOperationSuccessfully = false;

            // Any other exception, including cancellation thrown by a data access call, faults the
            // returned task after logging and rollback.
            throw;
        }
        finally
        {
            // Rollback when a catch block ran, otherwise Commit, on the same data-store service
            // that started the transaction.
            if (!isOperationSuccessfully)
            {
                databaseStoreService.Rollback();
            }
            else
            {
                databaseStoreService.Commit();
            }
        }
    }
    #endregion
}
