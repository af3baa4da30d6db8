/*
 * Copies every entity type from the source result set into the target unchanged. When given a
 * messaging service typed for the device synchronization category, it then reports how many
 * patients and test-information entities the target holds. Types are copied in parallel, one
 * iteration per type, so the target's AddEntityRange is called from several threads at once. The
 * overloads without a messaging service pass null, so they copy without reporting. The
 * asynchronous variant does the same work synchronously before returning an already completed
 * task.
 */
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.DataExchange;
using QuareVel.DataExchange.Model.DataExchangeResultSets;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.PatientManagement.Model;

namespace QuareVel.JALROVEX.Services.PatientManagement;

/// <summary>
/// Filter that keeps all downloaded data, with no selection by patient.
/// </summary>
internal class DefaultPatientNoFilterDownloadedDataExchangeResultSetService : IFilterDownloadedDataExchangeResultSetService
{
    public void Filter(AsagDevice device, IDataExchangeResultSet sourceDataExchangeResultSet, IDataExchangeResultSet targetDataExchangeResultSet)
    {
        Filter<object>(device: device, sourceDataExchangeResultSet: sourceDataExchangeResultSet, targetDataExchangeResultSet: targetDataExchangeResultSet, messagingService: null);
    }

    /// <summary>
    /// Forwards with a null messaging service, so no message is added.
    /// </summary>
    public Task FilterAsync(AsagDevice device, IDataExchangeResultSet sourceDataExchangeResultSet, IDataExchangeResultSet targetDataExchangeResultSet, CancellationToken cancellationToken)
    {
        return FilterAsync<object>(device: device, sourceDataExchangeResultSet: sourceDataExchangeResultSet, targetDataExchangeResultSet: targetDataExchangeResultSet, messagingService: null, cancellationToken: cancellationToken);
    }

    /// <summary>
    /// Parallel.ForEach returns only after every type has been added, so the counts below see the
    /// whole copy. An exception in any iteration is rethrown here as an AggregateException.
    /// </summary>
    public void Filter<T>(AsagDevice device, IDataExchangeResultSet sourceDataExchangeResultSet, IDataExchangeResultSet targetDataExchangeResultSet, IMessagingService<T>? messagingService)
    {
        // Copy all objects 1:1 from dataset.
        Parallel.ForEach(sourceDataExchangeResultSet.GetEntityTypes(), type =>
        {
            // Null entries in the source type list are skipped rather than passed to GetEntities.
            if (type == null)
            {
                return;
            }
            targetDataExchangeResultSet.AddEntityRange(type, sourceDataExchangeResultSet.GetEntities(type));
        });

        // Send some information back to the user.
        if (messagingService is IMessagingService<QuareVel.JALROVEX.Model.DeviceSynchronization.JalrovexDeviceDataSynchronizationCategory> messagingServiceTyped)
        {
            // Counts are taken from the target after the copy finishes, so they reflect what was
            // actually added. This only runs when T is JalrovexDeviceDataSynchronizationCategory; any
            // other T gets no message.
            int patientsCount = targetDataExchangeResultSet.GetEntities<Patient>().Count();
            // Sums the entities of every type assignable to IJalrovexTestInformation. For example, 3
            // entities of one test type and 2 of another give 5.
            int testCount = targetDataExchangeResultSet.GetEntityTypes().Aggregate(0, (acc, type) =>
            {
                // IsAssignableFrom is true for the interface itself and for any class or interface
                // that implements or extends it; every other type adds 0.
                return acc + (typeof(IJalrovexTestInformation).IsAssignableFrom(type) ? targetDataExchangeResultSet.GetEntities(type).Count() : 0);
            });
            messagingServiceTyped.Add(QuareVel.JALROVEX.Model.DeviceSynchronization.JalrovexDeviceDataSynchronizationCategory.DataDownloadInfo, string.Format(Resources.DeviceServiceResources.DtoPatientFilterDeviceDataSynchronizationCategory_DataDownloadInfo_NumberOfDownloadedPatientsAndTestsMessage, patientsCount, testCount));
        }
    }

    /// <summary>
    /// Same steps as the synchronous Filter&lt;T&gt;. The cancellation token is never observed, and
    /// any failure is thrown to the caller directly rather than stored in the returned task.
    /// </summary>
    public Task FilterAsync<T>(AsagDevice device, IDataExchangeResultSet sourceDataExchangeResultSet, IDataExchangeResultSet targetDataExchangeResultSet, IMessagingService<T>? messagingService, CancellationToken cancellationToken)
    {
        // Copy all objects 1:1 from dataset.
        Parallel.ForEach(sourceDataExchangeResultSet.GetEntityTypes(), type =>
        {
            if (type == null)
            {
                return;
            }
            targetDataExchangeResultSet.AddEntityRange(type, sourceDataExchangeResultSet.GetEntities(type));
        });

        // Send some information back to the user.
        if (messagingService is IMessagingService<QuareVel.JALROVEX.Model.DeviceSynchronization.JalrovexDeviceDataSynchronizationCategory> messagingServiceTyped)
        {
            // Counted from the target after the copy, as in the synchronous version.
            int patientsCount = targetDataExchangeResultSet.GetEntities<Patient>().Count();
            int testCount = targetDataExchangeResultSet.GetEntityTypes().Aggregate(0, (acc, type) =>
            {
                return acc + (typeof(IJalrovexTestInformation).IsAssignableFrom(type) ? targetDataExchangeResultSet.GetEntities(type).Count() : 0);
            });
            messagingServiceTyped.Add(QuareVel.JALROVEX.Model.DeviceSynchronization.JalrovexDeviceDataSynchronizationCategory.DataDownloadInfo, string.Format(Resources.DeviceServiceResources.DtoPatientFilterDeviceDataSynchronizationCategory_DataDownloadInfo_NumberOfDownloadedPatientsAndTestsMessage, patientsCount, testCount));
        }
        // All work has finished by this point, so awaiting the returned task never waits.
        return Task.CompletedTask;
    }
}
