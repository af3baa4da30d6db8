/*
 * Looks up patient ids in the patient-and-tests data store. Each method gets the store, opens a
 * transaction, delegates to the search data access and wraps the ids in a successful result. A
 * DataStoreException rolls back and returns an unsuccessful result without logging. Any other
 * exception rolls back, is logged and is rethrown. The medical record number searches first
 * normalize the input and settle the transaction in a finally block. Each async method mirrors its
 * sync twin.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.ANNA.DataLayer.Contracts.Services.PatientManagement;
using QuareVel.ANNA.Services.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;
using QuareVel.PatientManagement.Model;
using QuareVel.Statistics;

namespace QuareVel.ANNA.Services.Services.PatientManagement;

internal class PatientsSearchService : ISearchPatientsService
{
    private readonly QuareVel.Logger.Contracts.Services.ILogger _logger;

    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    private readonly IProvidePatientSearchDataAccessService _patientSearchDataAccessService;

    /// <summary>
    /// The service is resolved in the constructor, so this Lazy only hands back that
    /// already-created instance on first use.
    /// </summary>
    private readonly Lazy<IMedicalRecordNumberInformationService> _lazyMedicalRecordNumberInformationService;

    /// <summary>
    /// Every argument is checked for null before use. The medical record number configuration is
    /// loaded only once, here, so its record type is fixed for the lifetime of this instance.
    /// </summary>
    public PatientsSearchService(ILogFactoryService logFactoryService, ITypeResolverService typeResolverService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        IProvidePatientSearchDataAccessService patientSearchDataAccessService,
        QuareVel.Configuration.Contracts.Services.ILoadConfigurationService<MedicalRecordNumberConfiguration> loadMedicalRecordNumberConfigurationService)
    {
        if (logFactoryService is null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        if (typeResolverService is null)
        {
            throw new ArgumentNullException(nameof(typeResolverService));
        }

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _patientSearchDataAccessService = patientSearchDataAccessService ?? throw new ArgumentNullException(nameof(patientSearchDataAccessService));

        if (loadMedicalRecordNumberConfigurationService is null)
        {
            throw new ArgumentNullException(nameof(loadMedicalRecordNumberConfigurationService));
        }

        // The configured MedicalRecordType is the key that selects which information service
        // implementation the resolver returns.
        var medicalRecordNumberInformationService = typeResolverService.Resolve<IMedicalRecordNumberInformationService>(loadMedicalRecordNumberConfigurationService.Load().MedicalRecordType);
        _lazyMedicalRecordNumberInformationService = new Lazy<IMedicalRecordNumberInformationService>(() => medicalRecordNumberInformationService);
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    public DtoBusinessResultValues<Guid> GetAll()
    {
        // The store is fetched by signature on every call rather than cached, so each search runs
        // its own transaction.
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(Signatures.DataStorePatientAndTests);

        try
        {
            databaseStoreService.StartTransaction();

            var allPatientIds = _patientSearchDataAccessService.GetAll();
                
            databaseStoreService.Commit();

            return new DtoBusinessResultValues<Guid>(true, allPatientIds);
        }
        catch (DataStoreException)
        {
            databaseStoreService.Rollback();

            return new DtoBusinessResultValues<Guid>(false);
        }
        catch (Exception exception)
        {
            databaseStoreService.Rollback();

            _logger.Error(exception, "Failure while loading all patient Ids (async).");

            throw;
        }
    }
        
    /// <summary>
    /// The cancellation token is passed only to the data access. Whatever that call throws,
    /// cancellation included, lands in one of the catch blocks, so the transaction is rolled back
    /// either way.
    /// </summary>
    public async Task<DtoBusinessResultValues<Guid>> GetAllAsync(CancellationToken cancellationToken)
    {
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(Signatures.DataStorePatientAndTests);

        try
        {
            databaseStoreService.StartTransaction();

            var allPatientIds = await _patientSearchDataAccessService.GetAllAsync(cancellationToken);
                
            databaseStoreService.Commit();

            return new DtoBusinessResultValues<Guid>(true, allPatientIds);
        }
        catch (DataStoreException)
        {
            databaseStoreService.Rollback();

            return new DtoBusinessResultValues<Guid>(false);
        }
        catch (Exception exception)
        {
            databaseStoreService.Rollback();

            _logger.Error(exception, "Failure while loading all patient Ids (async).");

            throw;
        }
    }

    /// <summary>
    /// Unlike the other searches, commit or rollback happens in the finally block, chosen by the
    /// isAnyError flag. The commit therefore runs after the return value has been built.
    /// </summary>
    public DtoBusinessResultValues<Guid> SearchByMedicalRecordNumber(String medicalRecordNumber)
    {
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(Signatures.DataStorePatientAndTests);

        // Stays false unless a catch block runs, and the finally block commits only when it is
        // still false.
        var isAnyError = false;
            
        try
        {
            databaseStoreService.StartTransaction();

            // The configured formatter normalizes the number. When it returns null, the trimmed
            // raw input is used instead, so "  12345 " becomes "12345". If the input itself is
            // null and Normalize returns null, Trim throws, and that exception goes through the
            // general catch and is logged and rethrown.
            String medicalRecordNumberForSearch = _lazyMedicalRecordNumberInformationService.Value.MedicalRecordNumberFormatterService
                                                      .Normalize(medicalRecordNumber) ?? medicalRecordNumber.Trim();

            var patientIds = _patientSearchDataAccessService.SearchByMedicalRecordNumber(medicalRecordNumberForSearch);

            return new DtoBusinessResultValues<Guid>(true, patientIds);
        }
        catch (DataStoreException)
        {
            isAnyError = true;

            return new DtoBusinessResultValues<Guid>(false);
        }
        catch (Exception exception)
        {
            isAnyError = true;

            _logger.Error(exception, "Failure while searching patient Ids by MRN.");

            throw;
        }
        finally
        {
            // Runs on both the normal return and the exceptional paths, so exactly one of Rollback
            // or Commit is called per search.
            if (isAnyError)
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
    /// Uses the same normalization fallback and finally-based commit or rollback as the sync
    /// version. The token is passed only to the data access call.
    /// </summary>
    public async Task<DtoBusinessResultValues<Guid>> SearchByMedicalRecordNumberAsync(String medicalRecordNumber, CancellationToken cancellationToken)
    {
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(Signatures.DataStorePatientAndTests);

        var isAnyError = false;

        try
        {
            databaseStoreService.StartTransaction();

            String medicalRecordNumberForSearch = _lazyMedicalRecordNumberInformationService.Value.MedicalRecordNumberFormatterService
                                                      .Normalize(medicalRecordNumber) ?? medicalRecordNumber.Trim();

            // The finally block runs after this await completes or throws, so the transaction
            // stays open for the whole asynchronous lookup.
            var patientIds = await _patientSearchDataAccessService.SearchByMedicalRecordNumberAsync(medicalRecordNumberForSearch, cancellationToken);

            return new DtoBusinessResultValues<Guid>(true, patientIds);
        }
        catch (DataStoreException)
        {
            isAnyError = true;

            return new DtoBusinessResultValues<Guid>(false);
        }
        catch (Exception exception)
        {
            isAnyError = true;

            _logger.Error(exception, "Failure while searching patient Ids by MRN.");

            throw;
        }
        finally
        {
            if (isAnyError)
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
    /// Null start or end dates and the missing-DoB rule are passed through unchanged. How they
    /// filter is decided by the data access, not here.
    /// </summary>
    public DtoBusinessResultValues<Guid> SearchByDoB(DateTime? startDate, DateTime? endDate, MissingDoBRuleType missingDoBRuleType)
    {
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(Signatures.DataStorePatientAndTests);

        try
        {
            databaseStoreService.StartTransaction();
                
            var patientIds = _patientSearchDataAccessService.SearchByDoB(startDate, endDate, missingDoBRuleType);

            databaseStoreService.Commit();

            return new DtoBusinessResultValues<Guid>(true, patientIds);
        }
        catch (DataStoreException)
        {
            databaseStoreService.Rollback();

            return new DtoBusinessResultValues<Guid>(false);
        }
        catch (Exception exception)
        {
            databaseStoreService.Rollback();

            _logger.Error(exception, "Failure while searching for patients by DoB period.");

            throw;
        }
    }
        
    /// <summary>
    /// Same transaction handling as SearchByDoB. Cancellation from the data access ends in the
    /// general catch, with rollback and logging.
    /// </summary>
    public async Task<DtoBusinessResultValues<Guid>> SearchByDoBAsync(DateTime? startDate, DateTime? endDate, MissingDoBRuleType missingDoBRuleType, CancellationToken cancellationToken)
    {
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(Signatures.DataStorePatientAndTests);

        try
        {
            databaseStoreService.StartTransaction();
                
            var patientIds = await _patientSearchDataAccessService.SearchByDoBAsync(startDate, endDate, missingDoBRuleType, cancellationToken);

            databaseStoreService.Commit();

            return new DtoBusinessResultValues<Guid>(true, patientIds);
        }
        catch (DataStoreException)
        {
            databaseStoreService.Rollback();

            return new DtoBusinessResultValues<Guid>(false);
        }
        catch (Exception exception)
        {
            databaseStoreService.Rollback();

            _logger.Error(exception, "Failure while searching for patients by DoB period (asnyc).");

            throw;
        }
    }

    /// <summary>
    /// All filters are passed to the data access unchanged. Unlike the medical record number
    /// search, the record number, names and dates are not normalized or trimmed here.
    /// </summary>
    public DtoBusinessResultValues<Guid> SearchByOverviewFields(String patientRecordNumber, String lastName, String firstName, DateTime? doB,
        DateTime? testDate, AudiologyTestResult? testResult, Boolean riskPatientsOnly, Boolean includePatientsInWorkList)
    {
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(Signatures.DataStorePatientAndTests);

        try
        {
            databaseStoreService.StartTransaction();
                
            var patientIds = _patientSearchDataAccessService.SearchByOverviewFields(patientRecordNumber, lastName, firstName, doB, testDate, testResult, riskPatientsOnly, includePatientsInWorkList);

            databaseStoreService.Commit();

            return new DtoBusinessResultValues<Guid>(true, patientIds);
        }
        catch (DataStoreException)
        {
            databaseStoreService.Rollback();

            return new DtoBusinessResultValues<Guid>(false);
        }
        catch (Exception exception)
        {
            databaseStoreService.Rollback();

            _logger.Error(exception, "Failure while searching for patients by overview fields.");

            throw;
        }
    }
}
