/*
 * Creates and changes risk indicators together with their localized name and description texts,
 * each operation in one data store transaction and each offered in a blocking and an asynchronous
 * form. Every call fetches the configurations store from the factory and starts a transaction. It
 * then writes the indicator through the add or change data access service. Where a culture-to-text
 * dictionary is given, it also adds or changes rows in the RiskIndicatorList resource set under
 * the indicator's NameLanguageId and DescriptionLanguageId, then commits. Store failures, and in
 * the update methods concurrency failures, are rolled back and returned as (false, message id);
 * other exceptions are rolled back, logged and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.DataAccessLayer.Contracts.ResourceManagement.Services;
using QuareVel.DataAccessLayer.Contracts.RiskIndicatorManagement.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.ResourceManagement.Model;
using QuareVel.RiskIndicatorManagement.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Model;

namespace QuareVel.RiskIndicatorManagement.Services
{
    /// <inheritdoc />
    internal class SaveRiskIndicatorService : ISaveRiskIndicatorService
    {
        /// <summary>
        /// Built in the constructor from the log factory; it records only unexpected exceptions,
        /// never the store failures that are mapped to message ids.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// Queried on every call for the configurations store, which supplies the transaction
        /// around each operation.
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly IAddRiskIndicatorDataAccessService _addRiskIndicatorDataAccessService;
        private readonly IChangeRiskIndicatorDataAccessService _changeRiskIndicatorDataAccessService;

        /// <summary>
        /// Used only by the update overloads that take translations, to find which cultures already
        /// hold a name resource.
        /// </summary>
        private readonly ILoadResourceSetListDataAccessService _loadResourceSetListDataAccessService;
        /// <summary>
        /// The update overloads choose between these two services per culture, depending on whether
        /// a name record already exists; the add overloads use only the add service.
        /// </summary>
        private readonly IAddResourceSetDataAccessService _addResourceSetDataAccessService;
        private readonly IChangeResourceSetDataAccessService _changeResourceSetDataAccessService;

        /// <summary>
        /// Initializes a new instance of the <see cref="SaveRiskIndicatorService" /> class.
        /// </summary>
        /// <param name="logFactoryService">The log factory service.</param>
        /// <param name="dataStoreFactoryService">The data store factory service.</param>
        /// <param name="addRiskIndicatorDataAccessService"></param>
        /// <param name="changeRiskIndicatorDataAccessService"></param>
        /// <param name="loadResourceSetListDataAccessService"></param>
        /// <param name="addResourceSetDataAccessService"></param>
        /// <param name="changeResourceSetDataAccessService"></param>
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
        /// </exception>
        public SaveRiskIndicatorService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            IAddRiskIndicatorDataAccessService addRiskIndicatorDataAccessService,
            IChangeRiskIndicatorDataAccessService changeRiskIndicatorDataAccessService,
            ILoadResourceSetListDataAccessService loadResourceSetListDataAccessService,
            IAddResourceSetDataAccessService addResourceSetDataAccessService,
            IChangeResourceSetDataAccessService changeResourceSetDataAccessService)
        {
            // Only needed to create _logger; it is validated here but not stored.
            if (logFactoryService == null)
                throw new ArgumentNullException(nameof(logFactoryService));

            _dataStoreFactoryService =
                dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _addRiskIndicatorDataAccessService = addRiskIndicatorDataAccessService ??
                                                 throw new ArgumentNullException(
                                                     nameof(addRiskIndicatorDataAccessService));

            _changeRiskIndicatorDataAccessService = changeRiskIndicatorDataAccessService ??
                                                    throw new ArgumentNullException(
                                                        nameof(changeRiskIndicatorDataAccessService));

            _loadResourceSetListDataAccessService = loadResourceSetListDataAccessService ??
                                                    throw new ArgumentNullException(
                                                        nameof(loadResourceSetListDataAccessService));

            _addResourceSetDataAccessService = addResourceSetDataAccessService ??
                                               throw new ArgumentNullException(nameof(addResourceSetDataAccessService));

            _changeResourceSetDataAccessService = changeResourceSetDataAccessService ??
                                                  throw new ArgumentNullException(
                                                      nameof(changeResourceSetDataAccessService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <inheritdoc />
        public (bool, Guid?) AddRiskIndicator(RiskIndicator riskIndicator,
            Dictionary<string, Tuple<string, string>> riskIndicatorContents)
        {
            if (riskIndicator == null)
                throw new ArgumentNullException(nameof(riskIndicator));
            if (riskIndicatorContents == null)
                throw new ArgumentNullException(nameof(riskIndicatorContents));

            // Fetched before the try so both catch clauses can roll back this same instance.
            var databaseStoreService =
                _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices
                    .DataStoreConfigurations);

            try
            {
                // Started inside the try, so a DataStoreException while starting is also answered
                // with Rollback and a failure result.
                databaseStoreService.StartTransaction();

                // The indicator row is written first. If a later translation write fails, the
                // rollback covers this write too, so neither is committed.
                _addRiskIndicatorDataAccessService.AddRiskIndicator(riskIndicator);

                // Keys are culture names, and each value pairs a name text (Item1) with a
                // description text (Item2). Example: {"de": ("Name", "Text"), "fr": ("", "x"),
                // "it": null} yields two AddResource calls, both for "de".
                foreach (var riskIndicatorContent in riskIndicatorContents)
                {
                    // A culture is skipped entirely when its value is null or its name text is
                    // null or empty, even if a description is present. A non-empty name is enough,
                    // so a null or empty description is still written.
                    if (!string.IsNullOrEmpty(riskIndicatorContent.Value?.Item1))
                    {
                        // The name text is stored under the indicator's NameLanguageId in the
                        // RiskIndicatorList set for this culture.
                        _addResourceSetDataAccessService.AddResource(new ResourceTranslation
                        {
                            ResourceSetName = "RiskIndicatorList",
                            Culture = riskIndicatorContent.Key,
                            ResourceName = riskIndicator.NameLanguageId,
                            ResourceText = riskIndicatorContent.Value.Item1
                        });

                        // The description goes under DescriptionLanguageId in the same set and
                        // culture, so each accepted culture produces two AddResource calls.
                        _addResourceSetDataAccessService.AddResource(new ResourceTranslation
                        {
                            ResourceSetName = "RiskIndicatorList",
                            Culture = riskIndicatorContent.Key,
                            ResourceName = riskIndicator.DescriptionLanguageId,
                            ResourceText = riskIndicatorContent.Value.Item2
                        });
                    }
                }

                // Commit only after the indicator and every translation were written. An exception
                // before this point reaches a catch clause, which rolls the transaction back.
                databaseStoreService.Commit();

                return (true, null);
            }
            catch (DataStoreException)
            {
                // Store failures are mapped to GeneralDatabaseFailure without logging; the
                // rollback discards the indicator and any translations already added.
                databaseStoreService.Rollback();
                return (false, RiskIndicatorManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (Exception e)
            {
                // Any other exception is rolled back, logged and rethrown with its original stack
                // trace.
                databaseStoreService.Rollback();
                _logger.Error(e, "Failure while adding risk indicator.");
                throw;
            }
        }

        /// <inheritdoc />
        public async Task<(bool, Guid?)> AddRiskIndicatorAsync(
            RiskIndicator riskIndicator,
            Dictionary<string, Tuple<string, string>> riskIndicatorContents,
            CancellationToken cancellationToken)
        {
            if (riskIndicator == null)
                throw new ArgumentNullException(nameof(riskIndicator));
            if (riskIndicatorContents == null)
                throw new ArgumentNullException(nameof(riskIndicatorContents));

            var databaseStoreService =
                _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices
                    .DataStoreConfigurations);

            try
            {
                databaseStoreService.StartTransaction();

                // Same order as AddRiskIndicator. The token reaches each data access call, but
                // StartTransaction, Commit and Rollback remain synchronous.
                await _addRiskIndicatorDataAccessService.AddRiskIndicatorAsync(riskIndicator, cancellationToken);

                foreach (var riskIndicatorContent in riskIndicatorContents)
                {
                    // Same filter as the blocking version: a null value, or a null or empty name
                    // text, skips both writes for that culture.
                    if (!string.IsNullOrEmpty(riskIndicatorContent.Value?.Item1))
                    {
                        await _addResourceSetDataAccessService.AddResourceAsync(new ResourceTranslation
                        {
                            ResourceSetName = "RiskIndicatorList",
                            Culture = riskIndicatorContent.Key,
                            ResourceName = riskIndicator.NameLanguageId,
                            ResourceText = riskIndicatorContent.Value.Item1
                        }, cancellationToken);

                        await _addResourceSetDataAccessService.AddResourceAsync(new ResourceTranslation
                        {
                            ResourceSetName = "RiskIndicatorList",
                            Culture = riskIndicatorContent.Key,
                            ResourceName = riskIndicator.DescriptionLanguageId,
                            ResourceText = riskIndicatorContent.Value.Item2
                        }, cancellationToken);
                    }
                }

                databaseStoreService.Commit();

                return (true, null);
            }
            catch (DataStoreException)
            {
                databaseStoreService.Rollback();
                return (false, RiskIndicatorManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (Exception e)
            {
                // An OperationCanceledException from a cancelled data access call lands here as
                // well: it is rolled back, logged and rethrown.
                databaseStoreService.Rollback();
                _logger.Error(e, "Failure while adding risk indicator async.");
                throw;
            }
        }

        /// <inheritdoc />
        public (bool, Guid?) UpdateRiskIndicator(RiskIndicator riskIndicator)
        {
            if (riskIndicator == null)
                throw new ArgumentNullException(nameof(riskIndicator));

            var databaseStoreService =
                _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices
                    .DataStoreConfigurations);

            // Tracks the outcome for the finally block, which decides between Rollback and Commit.
            // It stays true only when ChangeRiskIndicator returns normally.
            var isOperationSuccessfully = true;

            try
            {
                // No commit happens inside the try; the transaction is closed in finally on every
                // exit path.
                databaseStoreService.StartTransaction();

                _changeRiskIndicatorDataAccessService.ChangeRiskIndicator(riskIndicator);
            }
            catch (DataStoreException)
            {
                // The flag must be cleared before returning, because finally runs after the return
                // value is chosen and reads the flag to decide on a rollback.
                isOperationSuccessfully = false;
                return (false, RiskIndicatorManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (DataStoreConcurrencyException)
            {
                // Concurrency failures get their own ConcurrencyFailure id, distinct from the
                // general store error id.
                isOperationSuccessfully = false;
                return (false, RiskIndicatorManagementMessageIds.ConcurrencyFailure);
            }
            catch (Exception e)
            {
                // Logged and flagged here; finally then rolls back before the exception leaves the
                // method.
                _logger.Error(e, "Failure while updating risk indicator.");
                isOperationSuccessfully = false;
                throw;
            }
            finally
            {
                // Example: ChangeRiskIndicator throws DataStoreException, so the flag becomes
                // false and Rollback runs before (false, GeneralDatabaseFailure) is returned. On
                // success the flag stays true, Commit runs, and execution falls through to return
                // (true, null).
                if (!isOperationSuccessfully)
                    databaseStoreService.Rollback();
                else
                    databaseStoreService.Commit();
            }

            // Reached only when no exception occurred and Commit in finally returned normally.
            return (true, null);
        }

        /// <inheritdoc />
        public async Task<(bool, Guid?)> UpdateRiskIndicatorAsync(RiskIndicator riskIndicator,
            CancellationToken cancellationToken)
        {
            if (riskIndicator == null)
                throw new ArgumentNullException(nameof(riskIndicator));

            var databaseStoreService =
                _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices
                    .DataStoreConfigurations);

            var isOperationSuccessfully = true;

            try
            {
                databaseStoreService.StartTransaction();

                // Awaited inside the try so asynchronous store failures reach the same catch
                // clauses and the finally block.
                await _changeRiskIndicatorDataAccessService.ChangeRiskIndicatorAsync(riskIndicator, cancellationToken);
            }
            catch (DataStoreException)
            {
                isOperationSuccessfully = false;
                return (false, RiskIndicatorManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (DataStoreConcurrencyException)
            {
                isOperationSuccessfully = false;
                return (false, RiskIndicatorManagementMessageIds.ConcurrencyFailure);
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failure while updating risk indicator (async).");
                isOperationSuccessfully = false;
                throw;
            }
            finally
            {
                // Same decision as the blocking version: a cleared flag means Rollback, otherwise
                // Commit.
                if (!isOperationSuccessfully)
                    databaseStoreService.Rollback();
                else
                    databaseStoreService.Commit();
            }

            return (true, null);
        }

        /// <inheritdoc />
        public (bool, Guid?) UpdateRiskIndicator(RiskIndicator riskIndicator,
            Dictionary<string, Tuple<string, string>> riskIndicatorContents)
        {
            if (riskIndicator == null)
                throw new ArgumentNullException(nameof(riskIndicator));
            if (riskIndicatorContents == null)
                throw new ArgumentNullException(nameof(riskIndicatorContents));

            // Fetched before the try so every catch clause rolls back this instance.
            var databaseStoreService =
                _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices
                    .DataStoreConfigurations);

            try
            {
                databaseStoreService.StartTransaction();

                // The indicator itself is changed first, in the same transaction as the
                // translation writes that follow.
                _changeRiskIndicatorDataAccessService.ChangeRiskIndicator(riskIndicator);

                // Holds the cultures that already have a resource under the name language id. It
                // starts empty, so without a name id every culture takes the add branch.
                var riskIndicatorLanguageRecords = new List<string>();

                // Without a name language id there is nothing to look up, and LoadResources is not
                // called.
                if (!string.IsNullOrEmpty(riskIndicator.NameLanguageId))
                {
                    // Only the name resource is looked up. The description for each culture
                    // follows the same decision, matching the add methods, which write name and
                    // description as a pair.
                    var records = _loadResourceSetListDataAccessService.LoadResources(riskIndicator.NameLanguageId);
                    // Only the culture of each record is kept. Example: records for "en" and "de"
                    // give ["en", "de"]; a dictionary with "en" and "fr" then changes the "en"
                    // texts and adds the "fr" ones. Null records are not filtered here.
                    riskIndicatorLanguageRecords = records.Select(d => d.Culture).ToList();
                }
                
                foreach (var riskIndicatorContent in riskIndicatorContents)
                {
                    // Value?.Item1 turns a null value into a null text instead of throwing. Both
                    // translations are built before the branch because either path writes both.
                    var resourceTranslation = new ResourceTranslation
                    {
                        ResourceSetName = "RiskIndicatorList",
                        Culture = riskIndicatorContent.Key,
                        ResourceName = riskIndicator.NameLanguageId,
                        ResourceText = riskIndicatorContent.Value?.Item1
                    };

                    var description = new ResourceTranslation
                    {
                        ResourceSetName = "RiskIndicatorList",
                        Culture = riskIndicatorContent.Key,
                        ResourceName = riskIndicator.DescriptionLanguageId,
                        ResourceText = riskIndicatorContent.Value?.Item2
                    };
                    
                    // List.Contains uses the default string comparer, which is ordinal and
                    // case-sensitive, so "en-US" and "en-us" count as different cultures.
                    if (riskIndicatorLanguageRecords.Contains(riskIndicatorContent.Key))
                    {
                        // For a known culture, both the name and description rows are changed,
                        // even when the new texts are empty or null.
                        _changeResourceSetDataAccessService.ChangeResource(resourceTranslation);
                        _changeResourceSetDataAccessService.ChangeResource(description);
                    }
                    else
                    {
                        // Only an exactly empty name text skips the add. A null value or null name
                        // text is not string.Empty, so both rows are added with null text; the add
                        // methods skip null as well.
                        if (riskIndicatorContent.Value?.Item1 != string.Empty)
                        {
                            _addResourceSetDataAccessService.AddResource(resourceTranslation);
                            _addResourceSetDataAccessService.AddResource(description);
                        }
                    }
                }

                // Commit after every culture is processed; a failure in any write rolls back the
                // indicator change too.
                databaseStoreService.Commit();

                return (true, null);
            }
            catch (DataStoreException)
            {
                databaseStoreService.Rollback();

                return (false, RiskIndicatorManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (DataStoreConcurrencyException)
            {
                // Concurrency conflicts raised by the change services map to ConcurrencyFailure
                // after the rollback.
                databaseStoreService.Rollback();

                return (false, RiskIndicatorManagementMessageIds.ConcurrencyFailure);
            }
            catch (Exception e)
            {
                // Other exceptions are rolled back, logged and rethrown.
                databaseStoreService.Rollback();

                _logger.Error(e, "Failure while updating risk indicator.");
                throw;
            }
        }

        /// <inheritdoc />
        public async Task<(bool, Guid?)> UpdateRiskIndicatorAsync(
            RiskIndicator riskIndicator,
            Dictionary<string, Tuple<string, string>> riskIndicatorContents,
            CancellationToken cancellationToken)
        {
            if (riskIndicator == null)
                throw new ArgumentNullException(nameof(riskIndicator));
            if (riskIndicatorContents == null)
                throw new ArgumentNullException(nameof(riskIndicatorContents));

            var databaseStoreService =
                _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices
                    .DataStoreConfigurations);

            try
            {
                databaseStoreService.StartTransaction();

                // Same sequence as the blocking overload, with the token passed to each data
                // access call.
                await _changeRiskIndicatorDataAccessService.ChangeRiskIndicatorAsync(riskIndicator, cancellationToken);

                var riskIndicatorLanguageRecords = new List<string>();

                if (!string.IsNullOrEmpty(riskIndicator.NameLanguageId))
                {
                    var records = await _loadResourceSetListDataAccessService.LoadResourcesAsync(riskIndicator.NameLanguageId, cancellationToken);
                    // Null entries in the loaded records are dropped before Culture is read; the
                    // blocking overload has no such filter.
                    riskIndicatorLanguageRecords = records.Where(d => d != null).Select(d => d.Culture).ToList();
                }
                
                foreach (var riskIndicatorContent in riskIndicatorContents)
                {
                    var resourceTranslation = new ResourceTranslation
                    {
                        ResourceSetName = "RiskIndicatorList",
                        Culture = riskIndicatorContent.Key,
                        ResourceName = riskIndicator.NameLanguageId,
                        ResourceText = riskIndicatorContent.Value?.Item1
                    };

                    var description = new ResourceTranslation
                    {
                        ResourceSetName = "RiskIndicatorList",
                        Culture = riskIndicatorContent.Key,
                        ResourceName = riskIndicator.DescriptionLanguageId,
                        ResourceText = riskIndicatorContent.Value?.Item2
                    };
                    
                    // Same branching as the blocking overload: change both rows for a known
                    // culture, otherwise add both unless the name text is exactly empty.
                    if (riskIndicatorLanguageRecords.Contains(riskIndicatorContent.Key))
                    {
                        await _changeResourceSetDataAccessService.ChangeResourceAsync(resourceTranslation, cancellationToken);
                        await _changeResourceSetDataAccessService.ChangeResourceAsync(description, cancellationToken);
                    }
                    else
                    {
                        // Null values and null name texts pass this check, so they are added with
                        // null text, as in the blocking overload.
                        if (riskIndicatorContent.Value?.Item1 != string.Empty)
                        {
                            await _addResourceSetDataAccessService.AddResourceAsync(resourceTranslation, cancellationToken);
                            await _addResourceSetDataAccessService.AddResourceAsync(description, cancellationToken);
                        }
                    }
                }

                databaseStoreService.Commit();

                return (true, null);
            }
            catch (DataStoreException)
            {
                databaseStoreService.Rollback();

                return (false, RiskIndicatorManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (DataStoreConcurrencyException)
            {
                databaseStoreService.Rollback();

                return (false, RiskIndicatorManagementMessageIds.ConcurrencyFailure);
            }
            catch (Exception e)
            {
                // A cancelled data access call that throws OperationCanceledException ends here:
                // it is rolled back, logged and rethrown.
                databaseStoreService.Rollback();

                _logger.Error(e, "Failure while updating risk indicator async.");
                throw;
            }
        }
    }
}
