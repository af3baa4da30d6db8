/*
 * Saves instruments to the data store inside transactions, either alone or together with their
 * user and facility associations and two optional settings objects, with a synchronous and an
 * asynchronous form of each. Every public method gets a data store service from the factory,
 * starts a transaction, runs its steps and commits, and it rolls back on each early return and
 * each caught exception. A non-blank instrument code is checked for uniqueness before the add or
 * change, and a duplicate ends the call with an unsuccessful result instead of an exception. The
 * overloads that take associations and settings first call the single-instrument method of the
 * same kind and stop if it fails. Data store failures are logged and turned into unsuccessful
 * results carrying a message id, while any other exception is logged and rethrown after the
 * rollback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services;
using QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentFacilityAssociations;
using QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentUserAssociations;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto;
using QuareVel.InstrumentManagement.Contracts.Services;
using QuareVel.InstrumentManagement.Model;
using QuareVel.InstrumentManagement.Model.Platform.Algo;
using QuareVel.InstrumentManagement.Model.Platform.QScreen;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.InstrumentManagement.Services
{
    /// <summary>
    /// Holds no state between calls apart from the injected collaborators, so each call builds its
    /// own transaction from a data store service fetched at call time.
    /// </summary>
    internal class SaveInstrumentService : ISaveInstrumentService
    {
        /// <summary>
        /// Writes a new instrument record; used only by the single-instrument add methods, which
        /// the association overloads reach through them.
        /// </summary>
        private readonly IAddInstrumentDataAccessService _addInstrumentDataAccessService;
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        /// <summary>
        /// Writes changes to an existing instrument record; used only by the single-instrument
        /// update methods.
        /// </summary>
        private readonly IChangeInstrumentDataAccessService _changeInstrumentDataAccessService;
        private readonly IAddInstrumentUserAssociationDataAccessService _addInstrumentUserAssociationDataAccessService;
        /// <summary>
        /// Removes every user association of one instrument so that the update overloads can write
        /// the given set afresh.
        /// </summary>
        private readonly IDeleteInstrumentUserAssociationDataAccessService _deleteInstrumentUserAssociationDataAccessService;
        private readonly IAddInstrumentFacilityAssociationDataAccessService _addInstrumentFacilityAssociationDataAccessService;
        /// <summary>
        /// Removes every facility association of one instrument, the facility counterpart of the
        /// user association delete service.
        /// </summary>
        private readonly IDeleteInstrumentFacilityAssociationDataAccessService _deleteInstrumentFacilityAssociationDataAccessService;
        private readonly ISaveConfigurationService<AlgoCommonSettings> _algoCommonSettingsSaveService;
        private readonly ISaveConfigurationService<QScreenConfigurationSettings> _qScreenConfigurationSettingsSaveService;
        /// <summary>
        /// Answers whether a code is free to use, and is asked before any add or change whose code
        /// is not blank.
        /// </summary>
        private readonly IProvideUniqueInstrumentCodeVerificationService _instrumentCodeVerificationService;

        /// <summary>
        /// Every dependency must be non-null, and the first null one found stops construction with
        /// ArgumentNullException.
        /// </summary>
        public SaveInstrumentService(ILogFactoryService logFactoryService,
                                     IProvideDataStoreFactoryService dataStoreFactoryService,
                                     IAddInstrumentDataAccessService addInstrumentDataAccessService,
                                     IChangeInstrumentDataAccessService changeInstrumentDataAccessService,
                                     IAddInstrumentUserAssociationDataAccessService addInstrumentUserAssociationDataAccessService,
                                     IDeleteInstrumentUserAssociationDataAccessService deleteInstrumentUserAssociationDataAccessService,
                                     IAddInstrumentFacilityAssociationDataAccessService addInstrumentFacilityAssociationDataAccessService,
                                     IDeleteInstrumentFacilityAssociationDataAccessService deleteInstrumentFacilityAssociationDataAccessService,
                                     IProvideUniqueInstrumentCodeVerificationService instrumentCodeVerificationService,
                                     ISaveConfigurationService<AlgoCommonSettings> algoCommonSettingsSaveService,
                                     ISaveConfigurationService<QScreenConfigurationSettings> qScreenConfigurationSettingsSaveService)
        {
            // The log factory is checked but not kept; it is only used once, at the end, to create
            // the logger.
            if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _addInstrumentDataAccessService = addInstrumentDataAccessService ?? throw new ArgumentNullException(nameof(addInstrumentDataAccessService));
            _changeInstrumentDataAccessService = changeInstrumentDataAccessService ?? throw new ArgumentNullException(nameof(changeInstrumentDataAccessService));
            _addInstrumentUserAssociationDataAccessService = addInstrumentUserAssociationDataAccessService ?? throw new ArgumentNullException(nameof(addInstrumentUserAssociationDataAccessService));
            _deleteInstrumentUserAssociationDataAccessService = deleteInstrumentUserAssociationDataAccessService ?? throw new ArgumentNullException(nameof(deleteInstrumentUserAssociationDataAccessService));
            _addInstrumentFacilityAssociationDataAccessService = addInstrumentFacilityAssociationDataAccessService ?? throw new ArgumentNullException(nameof(addInstrumentFacilityAssociationDataAccessService));
            _deleteInstrumentFacilityAssociationDataAccessService = deleteInstrumentFacilityAssociationDataAccessService ?? throw new ArgumentNullException(nameof(deleteInstrumentFacilityAssociationDataAccessService));
            _instrumentCodeVerificationService = instrumentCodeVerificationService ?? throw new ArgumentNullException(nameof(instrumentCodeVerificationService));
            _algoCommonSettingsSaveService = algoCommonSettingsSaveService ?? throw new ArgumentNullException(nameof(algoCommonSettingsSaveService));
            _qScreenConfigurationSettingsSaveService = qScreenConfigurationSettingsSaveService ?? throw new ArgumentNullException(nameof(qScreenConfigurationSettingsSaveService));
            // Runs after all other checks, so a missing dependency is reported before any logger
            // is created.
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>
        /// Adds one instrument in its own transaction and returns a successful result, an
        /// unsuccessful result with a message id, or rethrows an unexpected exception.
        /// </summary>
        public DtoBusinessEntity AddInstrument(Instrument instrument)
        {
            // A null instrument throws before any data store service is fetched, so no transaction
            // is opened for it.
            if (instrument == null)
            {
                throw new ArgumentNullException(nameof(instrument));
            }

            // Fetched outside the try block, so a failure to get the service propagates without a
            // rollback attempt.
            IProvideDataStoreService dataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
            try
            {
                // Started inside the try block, so a failure while starting is caught below and
                // followed by a rollback call.
                dataStoreService.StartTransaction();

                // Check that instrument code is unique before proceeding, if the code is not null and it is not empty.
                if (!string.IsNullOrWhiteSpace(instrument.Code))
                {
                    // Passes null as the second argument, where the update path passes the
                    // instrument's own Id.
                    bool isInstrumentCodeUnique = _instrumentCodeVerificationService.IsInstrumentCodeUnique(instrument.Code, null);
                    if (!isInstrumentCodeUnique)
                    {
                        // The early return skips the commit, so the transaction is rolled back
                        // here before the unsuccessful result is built.
                        dataStoreService.Rollback();
                        return new DtoBusinessEntity(false, InstrumentManagementMessageIds.InstrumentCodeNotUnique);
                    }
                }

                // Only reached when the code is blank or was reported unique; a blank or
                // whitespace code, such as "  ", is never checked.
                _addInstrumentDataAccessService.AddInstrument(instrument);

                // Committing is the last step in the try block; an exception thrown by the commit
                // itself is caught by the clauses below.
                dataStoreService.Commit();
            }
            catch (DataStoreConcurrencyException exception)
            {
                // Catch clauses are tried in order, so a concurrency exception is matched here
                // before the DataStoreException clause can see it.
                _logger.Error(exception, $"Data store concurrency failure while adding instrument with ID \"{instrument.Id}\".");
                dataStoreService.Rollback();
                // Data store failures are returned as results rather than thrown, so callers must
                // inspect IsOperationSuccessful.
                return new DtoBusinessEntity(false, InstrumentManagementMessageIds.ConcurrencyFailure);
            }
            catch (DataStoreException exception)
            {
                _logger.Error(exception, $"Data store failure while deleting instrument with ID \"{instrument.Id}\".");
                dataStoreService.Rollback();
                return new DtoBusinessEntity(false, InstrumentManagementMessageIds.DataStoreSaveFailure);
            }
            catch (Exception exception)
            {
                // Any exception that is not a data store exception, such as one thrown by the
                // uniqueness check, ends up here.
                _logger.Error(exception, $"Failure while adding instrument with ID \"{instrument.Id}\".");
                dataStoreService.Rollback();
                // Rethrowing with a bare throw keeps the original stack trace after the rollback.
                throw;
            }

            // Reached only after a commit; every failure path returns or throws from inside its
            // own branch.
            return new DtoBusinessEntity(true);
        }

        /// <summary>
        /// Asynchronous form of the single-instrument add, with the same steps and results, passing
        /// the token to the uniqueness check and to the write.
        /// </summary>
        public async Task<DtoBusinessEntity> AddInstrumentAsync(Instrument instrument, CancellationToken cancellationToken)
        {
            if (instrument == null)
            {
                throw new ArgumentNullException(nameof(instrument));
            }

            // Fetched before the try block, as in the synchronous add, so a failure here is not
            // followed by a rollback.
            IProvideDataStoreService dataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
            try
            {
                // The transaction calls themselves are synchronous; only the uniqueness check and
                // the write are awaited.
                dataStoreService.StartTransaction();

                // Check that instrument code is unique before proceeding, if the code is not null and it is not empty.
                if (!string.IsNullOrWhiteSpace(instrument.Code))
                {
                    // The token goes to the check, so a cancellation that surfaces as an exception
                    // lands in the general catch, which logs, rolls back and rethrows it.
                    bool isInstrumentCodeUnique = await _instrumentCodeVerificationService.IsInstrumentCodeUniqueAsync(instrument.Code, null, cancellationToken);
                    if (!isInstrumentCodeUnique)
                    {
                        dataStoreService.Rollback();
                        return new DtoBusinessEntity(false, InstrumentManagementMessageIds.InstrumentCodeNotUnique);
                    }
                }

                // Awaited before the commit, so the commit only runs once the write has finished.
                await _addInstrumentDataAccessService.AddInstrumentAsync(instrument, cancellationToken);

                dataStoreService.Commit();
            }
            catch (DataStoreConcurrencyException exception)
            {
                _logger.Error(exception, $"Data store concurrency failure while adding instrument with ID \"{instrument.Id}\".");
                dataStoreService.Rollback();
                return new DtoBusinessEntity(false, InstrumentManagementMessageIds.ConcurrencyFailure);
            }
            catch (DataStoreException exception)
            {
                _logger.Error(exception, $"Data store failure while deleting instrument with ID \"{instrument.Id}\".");
                dataStoreService.Rollback();
                return new DtoBusinessEntity(false, InstrumentManagementMessageIds.DataStoreSaveFailure);
            }
            catch (Exception exception)
            {
                // Covers any OperationCanceledException raised through the token as well as other
                // unexpected errors.
                _logger.Error(exception, $"Failure while adding instrument with ID \"{instrument.Id}\".");
                dataStoreService.Rollback();
                throw;
            }

            // Success is returned only after the commit has completed without an exception.
            return new DtoBusinessEntity(true);
        }

        /// <summary>
        /// Adds an instrument plus its associations and optional settings under one outer
        /// transaction, and returns early with the inner result when the instrument add fails.
        /// </summary>
        public DtoBusinessEntity AddInstrument(Instrument instrument,
                                               IEnumerable<InstrumentUserAssociation> instrumentUserAssociations,
                                               IEnumerable<InstrumentFacilityAssociation> instrumentFacilityAssociations,
                                               AlgoCommonSettings algoCommonSettings,
                                               QScreenConfigurationSettings qScreenConfigurationSettings)
        {
            if (instrument == null)
            {
                throw new ArgumentNullException(nameof(instrument));
            }

            // Both association collections are required, but they may be empty; only the two
            // settings objects may be null.
            if (instrumentUserAssociations == null)
            {
                throw new ArgumentNullException(nameof(instrumentUserAssociations));
            }

            if (instrumentFacilityAssociations == null)
            {
                throw new ArgumentNullException(nameof(instrumentFacilityAssociations));
            }

            // Fetches a data store service for the outer transaction; the nested AddInstrument
            // call fetches its own and runs its own start, commit or rollback, and how the two
            // combine is up to the service the factory returns.
            IProvideDataStoreService dataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
            try
            {
                dataStoreService.StartTransaction();

                // The nested call already checks the code and catches data store exceptions, so a
                // duplicate code or a data store failure comes back here as an unsuccessful result
                // and is passed through unchanged.
                DtoBusinessEntity businessResult = AddInstrument(instrument);
                if (!businessResult.IsOperationSuccessful)
                {
                    // Rolls back the outer transaction too, so no associations or settings are
                    // written when the instrument itself was not added.
                    dataStoreService.Rollback();
                    return businessResult;
                }

                // The associations are written as given, without checking that their InstrumentId
                // matches this instrument or dropping null entries.
                _addInstrumentUserAssociationDataAccessService.AddInstrumentUserAssociations(instrumentUserAssociations);

                // Written after the user associations, so a failure here leaves the user
                // association write to be undone by the rollback below.
                _addInstrumentFacilityAssociationDataAccessService.AddInstrumentFacilityAssociations(instrumentFacilityAssociations);

                // A null settings object is skipped rather than written as empty.
                if (algoCommonSettings != null)
                {
                    _algoCommonSettingsSaveService.Save(algoCommonSettings);
                }

                // Saved last, after the Algo settings, and only when supplied; either save
                // throwing reaches the catch clauses and rolls the transaction back.
                if (qScreenConfigurationSettings != null)
                {
                    _qScreenConfigurationSettingsSaveService.Save(qScreenConfigurationSettings);
                }

                // The outer commit is reached only after every write above has succeeded.
                dataStoreService.Commit();
            }
            catch (DataStoreConcurrencyException exception)
            {
                _logger.Error(exception, $"Data store concurrency failure while adding instrument with ID \"{instrument.Id}\".");
                dataStoreService.Rollback();
                return new DtoBusinessEntity(false, InstrumentManagementMessageIds.ConcurrencyFailure);
            }
            catch (DataStoreException exception)
            {
                _logger.Error(exception, $"Data store failure while deleting instrument with ID \"{instrument.Id}\".");
                dataStoreService.Rollback();
                return new DtoBusinessEntity(false, InstrumentManagementMessageIds.DataStoreSaveFailure);
            }
            catch (Exception exception)
            {
                // An unexpected exception raised inside the nested add is logged there and again
                // here, and a rollback is requested at both levels before it propagates.
                _logger.Error(exception, $"Failure while adding instrument with ID \"{instrument.Id}\".");
                dataStoreService.Rollback();
                throw;
            }

            return new DtoBusinessEntity(true);
        }

        /// <summary>
        /// Asynchronous form of the full add; the instrument and association writes are awaited
        /// with the token, while the two settings saves stay synchronous.
        /// </summary>
        public async Task<DtoBusinessEntity> AddInstrumentAsync(Instrument instrument,
                                                                IEnumerable<InstrumentUserAssociation> instrumentUserAssociations,
                                                                IEnumerable<InstrumentFacilityAssociation> instrumentFacilityAssociations,
                                                                AlgoCommonSettings algoCommonSettings,
                                                                QScreenConfigurationSettings qScreenConfigurationSettings,
                                                                CancellationToken cancellationToken)
        {
            if (instrument == null)
            {
                throw new ArgumentNullException(nameof(instrument));
            }

            if (instrumentUserAssociations == null)
            {
                throw new ArgumentNullException(nameof(instrumentUserAssociations));
            }

            if (instrumentFacilityAssociations == null)
            {
                throw new ArgumentNullException(nameof(instrumentFacilityAssociations));
            }

            // As in the synchronous overload, this outer service is separate from the one fetched
            // inside the nested asynchronous add.
            IProvideDataStoreService dataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
            try
            {
                dataStoreService.StartTransaction();

                // Awaited before anything else is written, so associations are never added for an
                // instrument whose add returned an unsuccessful result.
                DtoBusinessEntity businessResult = await AddInstrumentAsync(instrument, cancellationToken);
                if (!businessResult.IsOperationSuccessful)
                {
                    dataStoreService.Rollback();
                    return businessResult;
                }

                // The token flows to each association write; a cancellation exception from either
                // one goes to the general catch, which rolls back and rethrows.
                await _addInstrumentUserAssociationDataAccessService.AddInstrumentUserAssociationsAsync(instrumentUserAssociations, cancellationToken);

                await _addInstrumentFacilityAssociationDataAccessService.AddInstrumentFacilityAssociationsAsync(instrumentFacilityAssociations, cancellationToken);

                // Save has no asynchronous form here, so it runs on the current thread between the
                // awaited writes and the commit.
                if (algoCommonSettings != null)
                {
                    _algoCommonSettingsSaveService.Save(algoCommonSettings);
                }

                if (qScreenConfigurationSettings != null)
                {
                    _qScreenConfigurationSettingsSaveService.Save(qScreenConfigurationSettings);
                }

                // The commit follows all awaited writes and both optional saves.
                dataStoreService.Commit();
            }
            catch (DataStoreConcurrencyException exception)
            {
                _logger.Error(exception, $"Data store concurrency failure while adding instrument with ID \"{instrument.Id}\".");
                dataStoreService.Rollback();
                return new DtoBusinessEntity(false, InstrumentManagementMessageIds.ConcurrencyFailure);
            }
            catch (DataStoreException exception)
            {
                _logger.Error(exception, $"Data store failure while deleting instrument with ID \"{instrument.Id}\".");
                dataStoreService.Rollback();
                return new DtoBusinessEntity(false, InstrumentManagementMessageIds.DataStoreSaveFailure);
            }
            catch (Exception exception)
            {
                _logger.Error(exception, $"Failure while adding instrument with ID \"{instrument.Id}\".");
                dataStoreService.Rollback();
                throw;
            }

            return new DtoBusinessEntity(true);
        }
        
        /// <summary>
        /// Changes an existing instrument in its own transaction, with the same result rules as the
        /// single-instrument add.
        /// </summary>
        public DtoBusinessEntity UpdateInstrument(Instrument instrument)
        {
            if (instrument == null)
            {
                throw new ArgumentNullException(nameof(instrument));
            }

            // Fetched before the try block, so a failure to get the service is not followed by a
            // rollback.
            IProvideDataStoreService dataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
            try
            {
                dataStoreService.StartTransaction();

                // Check that instrument code is unique before proceeding, if the code is not null and it is not empty.
                if (!string.IsNullOrWhiteSpace(instrument.Code))
                {
                    // Passes the instrument's own Id as the second argument, where the add path
                    // passes null.
                    bool isInstrumentCodeUnique = _instrumentCodeVerificationService.IsInstrumentCodeUnique(instrument.Code, instrument.Id);
                    if (!isInstrumentCodeUnique)
                    {
                        // A duplicate code stops the change before anything is written and rolls
                        // the transaction back.
                        dataStoreService.Rollback();
                        return new DtoBusinessEntity(false, InstrumentManagementMessageIds.InstrumentCodeNotUnique);
                    }
                }

                // Only reached when the code is blank or was reported unique.
                _changeInstrumentDataAccessService.ChangeInstrument(instrument);

                dataStoreService.Commit();
            }
            catch (DataStoreConcurrencyException exception)
            {
                _logger.Error(exception, $"Data store concurrency failure while updating instrument with ID \"{instrument.Id}\".");
                dataStoreService.Rollback();
                return new DtoBusinessEntity(false, InstrumentManagementMessageIds.ConcurrencyFailure);
            }
            catch (DataStoreException exception)
            {
                _logger.Error(exception, $"Data store failure while updating instrument with ID \"{instrument.Id}\".");
                dataStoreService.Rollback();
                return new DtoBusinessEntity(false, InstrumentManagementMessageIds.DataStoreSaveFailure);
            }
            catch (Exception exception)
            {
                // This message has no instrument Id, unlike the data store messages above.
                _logger.Error(exception, $"Failure while updating instrument.");
                dataStoreService.Rollback();
                throw;
            }

            return new DtoBusinessEntity(true);
        }

        /// <summary>
        /// Asynchronous form of the single-instrument update; the uniqueness check and the change
        /// are awaited with the token.
        /// </summary>
        public async Task<DtoBusinessEntity> UpdateInstrumentAsync(Instrument instrument, CancellationToken cancellationToken)
        {
            if (instrument == null)
            {
                throw new ArgumentNullException(nameof(instrument));
            }

            // Fetched before the try block, as in the synchronous update.
            IProvideDataStoreService dataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
            try
            {
                dataStoreService.StartTransaction();

                // Check that instrument code is unique before proceeding, if the code is not null and it is not empty.
                if (!string.IsNullOrWhiteSpace(instrument.Code))
                {
                    // Any exception from the awaited check, cancellation included, goes to the
                    // general catch and is rethrown after the rollback.
                    bool isInstrumentCodeUnique = await _instrumentCodeVerificationService.IsInstrumentCodeUniqueAsync(instrument.Code, instrument.Id, cancellationToken);
                    if (!isInstrumentCodeUnique)
                    {
                        dataStoreService.Rollback();
                        return new DtoBusinessEntity(false, InstrumentManagementMessageIds.InstrumentCodeNotUnique);
                    }
                }

                // Awaited before the commit, so the commit only runs once the change has finished.
                await _changeInstrumentDataAccessService.ChangeInstrumentAsync(instrument, cancellationToken);

                dataStoreService.Commit();
            }
            catch (DataStoreConcurrencyException exception)
            {
                _logger.Error(exception, $"Data store concurrency failure while updating instrument with ID \"{instrument.Id}\".");
                dataStoreService.Rollback();
                return new DtoBusinessEntity(false, InstrumentManagementMessageIds.ConcurrencyFailure);
            }
            catch (DataStoreException exception)
            {
                _logger.Error(exception, $"Data store failure while updating instrument with ID \"{instrument.Id}\".");
                dataStoreService.Rollback();
                return new DtoBusinessEntity(false, InstrumentManagementMessageIds.DataStoreSaveFailure);
            }
            catch (Exception exception)
            {
                _logger.Error(exception, $"Failure while updating instrument.");
                dataStoreService.Rollback();
                throw;
            }

            return new DtoBusinessEntity(true);
        }

        /// <summary>
        /// Replaces an instrument's data, its full set of user and facility associations and, when
        /// given, its settings, all under one outer transaction.
        /// </summary>
        public DtoBusinessEntity UpdateInstrument(Instrument instrument,
                                                  IEnumerable<InstrumentUserAssociation> instrumentUserAssociations,
                                                  IEnumerable<InstrumentFacilityAssociation> instrumentFacilityAssociations,
                                                  AlgoCommonSettings algoCommonSettings,
                                                  QScreenConfigurationSettings qScreenConfigurationSettings)
        {
            if (instrument == null)
            {
                throw new ArgumentNullException(nameof(instrument));
            }

            if (instrumentUserAssociations == null)
            {
                throw new ArgumentNullException(nameof(instrumentUserAssociations));
            }

            if (instrumentFacilityAssociations == null)
            {
                throw new ArgumentNullException(nameof(instrumentFacilityAssociations));
            }

            // The outer transaction wraps the nested update and the delete-then-add of both
            // association sets.
            IProvideDataStoreService dataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
            try
            {
                dataStoreService.StartTransaction();

                // A duplicate code or data store failure in the nested update comes back as an
                // unsuccessful result and is returned unchanged after the outer rollback.
                DtoBusinessEntity businessResult = UpdateInstrument(instrument);
                if (!businessResult.IsOperationSuccessful)
                {
                    dataStoreService.Rollback();
                    return businessResult;
                }

                // All stored user associations of this instrument are deleted before the filtered
                // list is added, so an empty input leaves the instrument with none.
                _deleteInstrumentUserAssociationDataAccessService.DeleteInstrumentUserAssociationsByInstrumentId(instrument.Id);

                // Keeps only non-null entries whose InstrumentId equals this instrument's Id; for
                // Id 7 and entries for instruments 7, 9 and a null entry, only the entry for 7 is
                // kept.
                List<InstrumentUserAssociation> localInstrumentUserAssociations = instrumentUserAssociations.Where(iua => iua?.InstrumentId == instrument.Id).ToList();
                // Receives the materialized filtered list, never the caller's original sequence.
                _addInstrumentUserAssociationDataAccessService.AddInstrumentUserAssociations(localInstrumentUserAssociations);

                // Deleted after the user associations have been rewritten, so a failure from here
                // on rolls back the user association changes as well.
                _deleteInstrumentFacilityAssociationDataAccessService.DeleteInstrumentFacilityAssociationsByInstrumentId(instrument.Id);

                // Same filter as for user associations: null entries and entries for other
                // instruments are dropped before the add.
                List<InstrumentFacilityAssociation> localInstrumentFacilityAssociations = instrumentFacilityAssociations.Where(ifa => ifa?.InstrumentId == instrument.Id).ToList();
                _addInstrumentFacilityAssociationDataAccessService.AddInstrumentFacilityAssociations(localInstrumentFacilityAssociations);

                // Settings are saved only when supplied; a null leaves the stored settings
                // untouched.
                if (algoCommonSettings != null)
                {
                    _algoCommonSettingsSaveService.Save(algoCommonSettings);
                }

                if (qScreenConfigurationSettings != null)
                {
                    _qScreenConfigurationSettingsSaveService.Save(qScreenConfigurationSettings);
                }

                // Nothing above becomes final until this commit; any exception before it is caught
                // below and rolled back.
                dataStoreService.Commit();
            }
            catch (DataStoreConcurrencyException exception)
            {
                _logger.Error(exception, $"Data store concurrency failure while updating instrument with ID \"{instrument.Id}\".");
                dataStoreService.Rollback();
                return new DtoBusinessEntity(false, InstrumentManagementMessageIds.ConcurrencyFailure);
            }
            catch (DataStoreException exception)
            {
                _logger.Error(exception, $"Data store failure while updating instrument with ID \"{instrument.Id}\".");
                dataStoreService.Rollback();
                return new DtoBusinessEntity(false, InstrumentManagementMessageIds.DataStoreSaveFailure);
            }
            catch (Exception exception)
            {
                // An unexpected exception from the nested update is logged both there and here
                // before it is rethrown.
                _logger.Error(exception, $"Failure while updating instrument.");
                dataStoreService.Rollback();
                throw;
            }

            return new DtoBusinessEntity(true);
        }

        /// <summary>
        /// Asynchronous form of the full update, keeping the same order: nested update, user
        /// associations, facility associations, then the optional settings.
        /// </summary>
        public async Task<DtoBusinessEntity> UpdateInstrumentAsync(Instrument instrument,
                                                                   IEnumerable<InstrumentUserAssociation> instrumentUserAssociations,
                                                                   IEnumerable<InstrumentFacilityAssociation> instrumentFacilityAssociations,
                                                                   AlgoCommonSettings algoCommonSettings,
                                                                   QScreenConfigurationSettings qScreenConfigurationSettings,
                                                                   CancellationToken cancellationToken)
        {
            if (instrument == null)
            {
                throw new ArgumentNullException(nameof(instrument));
            }

            if (instrumentUserAssociations == null)
            {
                throw new ArgumentNullException(nameof(instrumentUserAssociations));
            }

            if (instrumentFacilityAssociations == null)
            {
                throw new ArgumentNullException(nameof(instrumentFacilityAssociations));
            }

            // Separate from the service fetched inside the nested asynchronous update.
            IProvideDataStoreService dataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
            try
            {
                dataStoreService.StartTransaction();

                // When the nested update fails, no delete or add below runs and the inner result
                // is returned after the outer rollback.
                DtoBusinessEntity businessResult = await UpdateInstrumentAsync(instrument, cancellationToken);
                if (!businessResult.IsOperationSuccessful)
                {
                    dataStoreService.Rollback();
                    return businessResult;
                }

                // Awaited before the add, so the delete always finishes before the filtered
                // associations are written.
                await _deleteInstrumentUserAssociationDataAccessService.DeleteInstrumentUserAssociationsByInstrumentIdAsync(instrument.Id, cancellationToken);

                // Drops null entries and entries whose InstrumentId differs from this instrument's
                // Id before writing.
                List<InstrumentUserAssociation> localInstrumentUserAssociations = instrumentUserAssociations.Where(iua => iua?.InstrumentId == instrument.Id).ToList();
                await _addInstrumentUserAssociationDataAccessService.AddInstrumentUserAssociationsAsync(localInstrumentUserAssociations, cancellationToken);

                // The facility associations are deleted and re-added only after the user
                // associations are done.
                await _deleteInstrumentFacilityAssociationDataAccessService.DeleteInstrumentFacilityAssociationsByInstrumentIdAsync(instrument.Id, cancellationToken);

                // Same filter on the facility side; if every entry belongs to another instrument,
                // an empty list is added.
                List<InstrumentFacilityAssociation> localInstrumentFacilityAssociations = instrumentFacilityAssociations.Where(ifa => ifa?.InstrumentId == instrument.Id).ToList();
                await _addInstrumentFacilityAssociationDataAccessService.AddInstrumentFacilityAssociationsAsync(localInstrumentFacilityAssociations, cancellationToken);

                // The settings saves are synchronous even in this asynchronous method.
                if (algoCommonSettings != null)
                {
                    _algoCommonSettingsSaveService.Save(algoCommonSettings);
                }

                if (qScreenConfigurationSettings != null)
                {
                    _qScreenConfigurationSettingsSaveService.Save(qScreenConfigurationSettings);
                }

                // The commit follows all awaited deletes and adds and both optional saves.
                dataStoreService.Commit();
            }
            catch (DataStoreConcurrencyException exception)
            {
                _logger.Error(exception, $"Data store concurrency failure while updating instrument with ID \"{instrument.Id}\".");
                dataStoreService.Rollback();
                return new DtoBusinessEntity(false, InstrumentManagementMessageIds.ConcurrencyFailure);
            }
            catch (DataStoreException exception)
            {
                _logger.Error(exception, $"Data store failure while updating instrument with ID \"{instrument.Id}\".");
                dataStoreService.Rollback();
                return new DtoBusinessEntity(false, InstrumentManagementMessageIds.DataStoreSaveFailure);
            }
            catch (Exception exception)
            {
                // Logs without the instrument Id, then rolls back and rethrows, so a cancellation
                // exception from any awaited call reaches the caller unchanged.
                _logger.Error(exception, $"Failure while updating instrument.");
                dataStoreService.Rollback();
                throw;
            }

            return new DtoBusinessEntity(true);
        }
    }
}
