/*
 * Loads patient contacts, either one by contact ID or a collection by patient ID and optional
 * relation type, in sync and async forms. Each method gets the patient-and-tests store from the
 * factory, calls Start, hands the read to the data-access service, calls Commit and returns what
 * that service produced. On any exception the store is rolled back, the failure is logged with the
 * lookup keys and the exception is rethrown. Unlike the delete service, no exception is turned
 * into a result value.
 */
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientContact;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Hashing.Md5.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.PatientContact;
using QuareVel.PatientManagement.Model;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.PatientManagement.Services.PatientContact;

internal class LoadPatientContactService : ILoadPatientContactService
{
    /// <summary>
    /// Created from the log factory in the constructor and used only in the catch blocks.
    /// </summary>
    private readonly Logger.Contracts.Services.ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly ILoadPatientContactDataAccessService _loadPatientContactDataAccessService;


    public LoadPatientContactService(
        ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        ILoadPatientContactDataAccessService loadPatientContactDataAccessService)
    {
        // The log factory is checked for null before use because only the logger it creates is
        // stored.
        if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _loadPatientContactDataAccessService = loadPatientContactDataAccessService ?? throw new ArgumentNullException(nameof(loadPatientContactDataAccessService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// The contact ID goes to data access without an empty-GUID check, and whatever that layer
    /// returns is returned unchanged.
    /// </summary>
    public Model.Contact Load(Guid contactId)
    {
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

        try
        {
            // Start is called here instead of the StartTransaction used by the write services;
            // Commit follows on success and Rollback on failure.
            databaseStoreService.Start();

            var patientContact = _loadPatientContactDataAccessService.LoadPatientContact(contactId);

            // Commit runs before the return, so the result is handed back only after the store has
            // been committed.
            databaseStoreService.Commit();

            return patientContact;
        }
        catch (Exception exception)
        {
            databaseStoreService.Rollback();

            _logger.Error(exception, $"Failure while loading patient contact for contact ID \"{contactId}\".");

            throw;
        }
    }

    /// <summary>
    /// Async form of Load; the cancellation token goes only to the data-access call, and an
    /// exception thrown on cancellation is rolled back, logged and rethrown like any other failure.
    /// </summary>
    public async Task<Model.Contact> LoadAsync(Guid contactId, CancellationToken cancellationToken)
    {
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

        try
        {
            databaseStoreService.Start();

            var patientContact = await _loadPatientContactDataAccessService.LoadPatientContactAsync(contactId, cancellationToken);

            databaseStoreService.Commit();

            return patientContact;
        }
        catch (Exception exception)
        {
            databaseStoreService.Rollback();

            _logger.Error(exception, $"Failure while loading patient contact for contact ID \"{contactId}\" (async).");

            throw;
        }
    }

    /// <summary>
    /// A null relation type is passed to data access as it is, and the collection that comes back
    /// is returned without further filtering.
    /// </summary>
    public IEnumerable<Model.Contact> LoadByPatient(Guid patientId, ContactRelationType? contactRelationType)
    {
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

        try
        {
            databaseStoreService.Start();

            var patientContacts = _loadPatientContactDataAccessService.LoadPatientContactsByPatient(patientId, contactRelationType);

            databaseStoreService.Commit();

            return patientContacts;
        }
        catch (Exception exception)
        {
            databaseStoreService.Rollback();

            _logger.Error(exception, $"Failure while loading patient contact for patient ID \"{patientId}\" and contact relation \"{contactRelationType}\".");

            throw;
        }
    }

    /// <summary>
    /// Async form of LoadByPatient with the same Start, Commit and Rollback order; the caller
    /// receives the collection once the task completes.
    /// </summary>
    public async Task<IEnumerable<Model.Contact>> LoadByPatientAsync(Guid patientId, ContactRelationType? contactRelationType, CancellationToken cancellationToken)
    {
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

        try
        {
            databaseStoreService.Start();

            var patientContacts = await _loadPatientContactDataAccessService.LoadPatientContactsByPatientAsync(patientId, contactRelationType, cancellationToken);

            databaseStoreService.Commit();

            return patientContacts;
        }
        catch (Exception exception)
        {
            databaseStoreService.Rollback();

            // The message ends in "(async)" so the log shows which form failed.
            _logger.Error(exception, $"Failure while loading patient contact for patient ID \"{patientId}\" and contact relation \"{contactRelationType}\" (async).");

            throw;
        }
    }
}
