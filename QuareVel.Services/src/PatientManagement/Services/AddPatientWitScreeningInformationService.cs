/*
 * Adds a patient and that patient's screening information as one unit of work on the
 * patient-and-tests data store. Both methods follow the same path. They check that both inputs are
 * present and carry the same id, open a transaction and add the patient through the
 * patient-information service. Only if that add reports success do they save the screening
 * information. A local success flag decides in the finally block whether the transaction is
 * committed or rolled back, so every return and rethrow passes through that decision. Data store
 * failures become unsuccessful results with a message id; other exceptions are logged and
 * rethrown.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Dto;
using QuareVel.Dto.PatientManagement;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.DtoPatientInfos;
using QuareVel.PatientManagement.Model;
using QuareVel.PatientManagement.Contracts.Services.PatientScreeningInformation;

namespace QuareVel.PatientManagement.Services;

internal class AddPatientWitScreeningInformationService : IAddPatientWithScreeningInformationService
{
	private readonly ILogger _logger;

	/// <summary>
	/// Factory from which each call takes its data store service; no store instance is kept between
	/// calls.
	/// </summary>
	private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

	private readonly IAddDtoPatientInformationService _addDtoPatientInformationService;

	private readonly ISavePatientScreeningInformationService _savePatientScreeningInformationService;

	/// <summary>
	/// All four dependencies are required; the logger is created only after every null check has
	/// passed.
	/// </summary>
	public AddPatientWitScreeningInformationService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, IAddDtoPatientInformationService addDtoPatientInformationService, ISavePatientScreeningInformationService savePatientScreeningInformationService)
	{
		if (logFactoryService == null)
		{
			throw new ArgumentNullException("logFactoryService");
		}
		_dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException("dataStoreFactoryService");
		_addDtoPatientInformationService = addDtoPatientInformationService ?? throw new ArgumentNullException("addDtoPatientInformationService");
		_savePatientScreeningInformationService = savePatientScreeningInformationService ?? throw new ArgumentNullException("savePatientScreeningInformationService");
		_logger = logFactoryService.Create(Constants.LoggerName);
	}

	/// <summary>
	/// Returns the result of whichever step decided the outcome, or an unsuccessful result with a
	/// store-specific message id when the data store throws.
	/// </summary>
	public DtoBusinessEntity Add(DtoPatientInformation dtoPatientInformation, Model.PatientScreeningInformation patientScreeningInformation)
	{
		if (dtoPatientInformation == null)
		{
			throw new ArgumentNullException("dtoPatientInformation");
		}
		if (patientScreeningInformation == null)
		{
			throw new ArgumentNullException("patientScreeningInformation");
		}
		// A null Patient gives a null id on the left, which counts as a mismatch against any
		// non-null screening id and throws before any transaction is opened.
		if (dtoPatientInformation.Patient?.Id != patientScreeningInformation.Id)
		{
			throw new ArgumentOutOfRangeException($"Patient ID {dtoPatientInformation.Patient?.Id} doesn't match the reference patient screening information ID \\\"{patientScreeningInformation.Id}\\\".");
		}
		// Taken before the try block so the finally block can always reach it to commit or roll
		// back.
		IProvideDataStoreService databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);
		// Starts true so that a path with no failure commits; the catch clauses and the screening
		// save result are what can clear it.
		bool isOperationSuccessful = true;
		try
		{
			// Started inside the try, so an exception while starting is handled by the catch
			// clauses and also ends in a rollback.
			databaseStoreService.StartTransaction();
			DtoBusinessEntity addPatientWithScreeningInformationResult = _addDtoPatientInformationService.Add(dtoPatientInformation);
			// The screening save runs only after the patient was added; when the patient add
			// fails, its own success flag and message id are passed back unchanged.
			if (addPatientWithScreeningInformationResult.IsOperationSuccessful)
			{
				var (isPatientScreeningInformationSavingSuccessful, patientSaveMessageId) = _savePatientScreeningInformationService.AddPatientScreeningInformation(patientScreeningInformation);
				// A screening save that reports failure without throwing clears
				// isOperationSuccessful, so the patient add is rolled back.
				isOperationSuccessful = isPatientScreeningInformationSavingSuccessful;
				// The return value is built before the finally block runs, so by the time the
				// caller receives it the commit or rollback has already happened.
				return new DtoBusinessEntity(isPatientScreeningInformationSavingSuccessful, patientSaveMessageId);
			}
			return new DtoBusinessEntity(addPatientWithScreeningInformationResult.IsOperationSuccessful, addPatientWithScreeningInformationResult.MessageId);
		}
		catch (DataStoreConcurrencyException ex)
		{
			// Concurrency failures are matched before the general DataStoreException clause, so
			// they map to ConcurrencyFailure instead of DataStoreSaveFailure.
			isOperationSuccessful = false;
			_logger.Error(ex, $"Data store concurrency failure while saving patient with ID \"{dtoPatientInformation.Patient?.Id}\".");
			return new DtoBusinessEntity(false, PatientManagementMessageIds.ConcurrencyFailure);
		}
		catch (DataStoreException ex)
		{
			isOperationSuccessful = false;
			_logger.Error(ex, $"Data store failure while saving patient with ID \"{dtoPatientInformation.Patient?.Id}\".");
			return new DtoBusinessEntity(false, PatientManagementMessageIds.DataStoreSaveFailure);
		}
		catch (Exception ex)
		{
			// Any other exception is logged with the patient id and rethrown unchanged; the
			// finally block rolls back before the caller sees it.
			isOperationSuccessful = false;
			_logger.Error(ex, $"Failure while saving patient with ID \"{dtoPatientInformation.Patient?.Id}\".");
			throw;
		}
		finally
		{
			// The one place where the transaction ends: commit when nothing cleared the flag,
			// otherwise roll back.
			if (isOperationSuccessful)
			{
				databaseStoreService.Commit();
			}
			else
			{
				databaseStoreService.Rollback();
			}
		}
	}

	/// <summary>
	/// Same sequence as Add, with both service calls awaited and given the cancellation token;
	/// validation, transaction and flag handling are identical.
	/// </summary>
	public async Task<DtoBusinessEntity> AddAsync(DtoPatientInformation dtoPatientInformation, Model.PatientScreeningInformation patientScreeningInformation, CancellationToken cancellationToken)
	{
		if (dtoPatientInformation == null)
		{
			throw new ArgumentNullException("dtoPatientInformation");
		}
		if (patientScreeningInformation == null)
		{
			throw new ArgumentNullException("patientScreeningInformation");
		}
		if (dtoPatientInformation.Patient?.Id != patientScreeningInformation.Id)
		{
			throw new ArgumentOutOfRangeException($"Patient ID {dtoPatientInformation.Patient?.Id} doesn't match the reference patient screening information ID \\\"{patientScreeningInformation.Id}\\\".");
		}
		IProvideDataStoreService databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);
		bool isOperationSuccessful = true;
		try
		{
			databaseStoreService.StartTransaction();
			// A cancellation exception from either awaited call falls to the general catch, so it
			// is logged, rolled back and rethrown.
			DtoBusinessEntity addPatientWithScreeningInformationResult = await _addDtoPatientInformationService.AddAsync(dtoPatientInformation, cancellationToken);
			if (addPatientWithScreeningInformationResult.IsOperationSuccessful)
			{
				var (isPatientScreeningInformationSavingSuccessful, patientSaveMessageId) = await _savePatientScreeningInformationService.AddPatientScreeningInformationAsync(patientScreeningInformation, cancellationToken);
				isOperationSuccessful = isPatientScreeningInformationSavingSuccessful;
				return new DtoBusinessEntity(isPatientScreeningInformationSavingSuccessful, patientSaveMessageId);
			}
			return new DtoBusinessEntity(addPatientWithScreeningInformationResult.IsOperationSuccessful, addPatientWithScreeningInformationResult.MessageId);
		}
		catch (DataStoreConcurrencyException ex)
		{
			isOperationSuccessful = false;
			_logger.Error(ex, $"Data store concurrency failure while saving patient with ID \"{dtoPatientInformation.Patient?.Id}\".");
			return new DtoBusinessEntity(false, PatientManagementMessageIds.ConcurrencyFailure);
		}
		catch (DataStoreException ex)
		{
			isOperationSuccessful = false;
			_logger.Error(ex, $"Data store failure while saving patient with ID \"{dtoPatientInformation.Patient?.Id}\".");
			return new DtoBusinessEntity(false, PatientManagementMessageIds.DataStoreSaveFailure);
		}
		catch (Exception ex)
		{
			isOperationSuccessful = false;
			_logger.Error(ex, $"Failure while saving patient with ID \"{dtoPatientInformation.Patient?.Id}\".");
			throw;
		}
		finally
		{
			if (isOperationSuccessful)
			{
				databaseStoreService.Commit();
			}
			else
			{
				databaseStoreService.Rollback();
			}
		}
	}
}
