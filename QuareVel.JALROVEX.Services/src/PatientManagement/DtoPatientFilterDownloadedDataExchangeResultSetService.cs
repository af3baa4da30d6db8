/*
 * Filters downloaded data down to the patients named by DtoPatientInformation entries: it collects
 * their patient ids, has the injected copy service move the data related to those patients from
 * source to target, then optionally reports counts and finally appends every source User to the
 * target. The order is copy, message, users, and users are copied even when no patient id is
 * found. The synchronous path blocks on the asynchronous copy without a cancellation token, while
 * the asynchronous path passes the caller's token to the copy only. Message counts come from the
 * source: the collected ids and the AudiologyTestInformation entities.
 */
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.DataExchange;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.DataExchange.Model.DataExchangeResultSets;
using QuareVel.Dto.PatientManagement;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.UserManagement.Model;

namespace QuareVel.JALROVEX.Services.PatientManagement;

internal class DtoPatientFilterDownloadedDataExchangeResultSetService : IFilterDownloadedDataExchangeResultSetService
{
    /// <summary>
    /// Does the per-patient copy; both Filter paths rely on it, and it is never null after
    /// construction.
    /// </summary>
    private readonly IProvidePatientRelatedDataExchangeResultSetCopyService _patientRelatedDataCopyService;

    public DtoPatientFilterDownloadedDataExchangeResultSetService(IProvidePatientRelatedDataExchangeResultSetCopyService patientRelatedDataCopyService)
    {
        _patientRelatedDataCopyService = patientRelatedDataCopyService ?? throw new ArgumentNullException(nameof(patientRelatedDataCopyService));
    }

    public void Filter(AsagDevice device, IDataExchangeResultSet sourceDataExchangeResultSet, IDataExchangeResultSet targetDataExchangeResultSet)
    {
        // Forwards with a null messaging service, so only the copy and the user append run.
        Filter<object>(device, sourceDataExchangeResultSet, targetDataExchangeResultSet, null);
    }

    public void Filter<T>(AsagDevice device, IDataExchangeResultSet sourceDataExchangeResultSet, IDataExchangeResultSet targetDataExchangeResultSet, IMessagingService<T>? messagingService)
    {
        IEnumerable<DtoPatientInformation> sourceDtoPatients = sourceDataExchangeResultSet.GetEntities<DtoPatientInformation>();
        // Entries whose Patient is null are dropped, and duplicates are kept; for example, 3 DTOs
        // where one has no Patient give 2 ids and a reported patient count of 2.
        List<Guid> patientIds = sourceDtoPatients.Where(p => p.Patient != null).Select(p => p.Patient.Id).ToList();

        // With no ids the copy service is not called at all.
        if (patientIds.Any())
        {
            // CancellationToken.None means the copy is not cancelled; the wait below blocks
            // until it ends.
            Task copyTask = _patientRelatedDataCopyService.CopyAsync(patientIds, sourceDataExchangeResultSet, targetDataExchangeResultSet, false, CancellationToken.None);
            // Waits until the copy ends. If the copy faulted, Wait throws AggregateException instead
            // of returning.
            copyTask.Wait();
            // If the copy has not completed, the method returns early, so no message is sent and users are not copied.
            if (!copyTask.IsCompleted)
            {
                return;
            }
        }

        if (messagingService is IMessagingService<QuareVel.JALROVEX.Model.DeviceSynchronization.JalrovexDeviceDataSynchronizationCategory> messagingServiceTyped)
        {
            // Counts all tests in the source, whether or not they belong to a collected patient.
            int acquisitionTestsCount = sourceDataExchangeResultSet.GetEntities<AudiologyTestInformation>().Count();
            messagingServiceTyped.Add(QuareVel.JALROVEX.Model.DeviceSynchronization.JalrovexDeviceDataSynchronizationCategory.DataDownloadInfo, string.Format(Resources.DeviceServiceResources.DtoPatientFilterDeviceDataSynchronizationCategory_DataDownloadInfo_NumberOfDownloadedPatientsAndTestsMessage, patientIds.Count, acquisitionTestsCount));
        }

        // Materialized once so the emptiness check and the add enumerate the same list.
        List<User> users = sourceDataExchangeResultSet.GetEntities<User>().ToList();
        if (users.Any())
        {
            targetDataExchangeResultSet.AddEntityRange(users);
        }
    }

    public async Task FilterAsync(AsagDevice device, IDataExchangeResultSet sourceDataExchangeResultSet, IDataExchangeResultSet targetDataExchangeResultSet, CancellationToken cancellationToken)
    {
        await FilterAsync<object>(device, sourceDataExchangeResultSet, targetDataExchangeResultSet, null, cancellationToken);
    }

    /// <summary>
    /// Only the copy receives the token; the messaging and user steps run without checking it.
    /// </summary>
    public async Task FilterAsync<T>(AsagDevice device, IDataExchangeResultSet sourceDataExchangeResultSet, IDataExchangeResultSet targetDataExchangeResultSet, IMessagingService<T>? messagingService, CancellationToken cancellationToken)
    {
        IEnumerable<DtoPatientInformation> sourceDtoPatients = sourceDataExchangeResultSet.GetEntities<DtoPatientInformation>();
        List<Guid> patientIds = sourceDtoPatients.Where(p => p.Patient != null).Select(p => p.Patient.Id).ToList();

        if (patientIds.Any())
        {
            // Like the synchronous path, this await has no timeout; only the token limits it.
            await _patientRelatedDataCopyService.CopyAsync(patientIds, sourceDataExchangeResultSet, targetDataExchangeResultSet, false, cancellationToken);
        }

        if (messagingService is IMessagingService<QuareVel.JALROVEX.Model.DeviceSynchronization.JalrovexDeviceDataSynchronizationCategory> messagingServiceTyped)
        {
            // Same source-based test count as the synchronous path.
            int acquisitionTestsCount = sourceDataExchangeResultSet.GetEntities<AudiologyTestInformation>().Count();
            messagingServiceTyped.Add(QuareVel.JALROVEX.Model.DeviceSynchronization.JalrovexDeviceDataSynchronizationCategory.DataDownloadInfo, string.Format(Resources.DeviceServiceResources.DtoPatientFilterDeviceDataSynchronizationCategory_DataDownloadInfo_NumberOfDownloadedPatientsAndTestsMessage, patientIds.Count, acquisitionTestsCount));
        }

        List<User> users = sourceDataExchangeResultSet.GetEntities<User>().ToList();
        if (users.Any())
        {
            targetDataExchangeResultSet.AddEntityRange(users);
        }
    }
}
