/*
 * Copies every entity of each non-null entity type from a source result set into a target result
 * set, with no filtering. Types are processed with Parallel.ForEach, which returns only after
 * every type has been copied, so the counts that follow see the full result. When the messaging
 * channel is typed by JalrovexDeviceDataSynchronizationCategory, a DataDownloadInfo message then
 * reports how many patient records and test-information entities the target holds. The non-generic
 * overloads pass T as object with a null channel, so they copy without messaging.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Model.DeviceSynchronization;
using QuareVel.JALROVEX.Model.FlashDataRecords.PatientManagement;
using QuareVel.JALROVEX.Services.Contracts.DataExchange;
using QuareVel.JALROVEX.Services.Resources;
using QuareVel.DataExchange.Model.DataExchangeResultSets;
using QuareVel.Messaging.Contracts.Services;

namespace QuareVel.JALROVEX.Services.PatientManagement
{
    /// <summary>
    ///     Provides a simple download filter implementation to synchronize patients to devices, which simply downloads all
    ///     patients and all tests.
    /// </summary>
    internal class PatientFlashRecordNoFilterDownloadedDataExchangeResultSetService : IFilterDownloadedDataExchangeResultSetService
    {
        /// <summary>
        /// This is the copy-only entry point: with a null channel the type test below fails, so no
        /// message is sent.
        /// </summary>
        public void Filter(AsagDevice device, IDataExchangeResultSet sourceDataExchangeResultSet, IDataExchangeResultSet targetDataExchangeResultSet)
        {
            Filter<object>(device, sourceDataExchangeResultSet, targetDataExchangeResultSet, null);
        }

        public void Filter<T>(AsagDevice device, IDataExchangeResultSet sourceDataExchangeResultSet, IDataExchangeResultSet targetDataExchangeResultSet, IMessagingService<T>? messagingService)
        {
            // Each type copies its own entities into the target, and iterations for different
            // types run concurrently.
            Parallel.ForEach(sourceDataExchangeResultSet.GetEntityTypes(),
                type =>
                {
                    // A null type key is skipped rather than passed to GetEntities or
                    // AddEntityRange.
                    if (type is null)
                        return;
                    
                    // AddEntityRange receives the source's entities for this type as they are,
                    // with nothing dropped or transformed.
                    targetDataExchangeResultSet.AddEntityRange(type, sourceDataExchangeResultSet.GetEntities(type));
                });

            // A message is sent only when the channel is typed by
            // JalrovexDeviceDataSynchronizationCategory; any other T is ignored silently.
            if (messagingService is IMessagingService<JalrovexDeviceDataSynchronizationCategory> dataDownloadMessageProvider)
            {
                // These counts are used to inform the user about the size of the downloaded data.
                var patientsCount = targetDataExchangeResultSet
                    .GetEntities<PatientFlashRecord>()
                    .Count();

                // Sums entities of every type assignable to IJalrovexTestInformation, e.g. 3 audiogram
                // and 2 tympanogram records give 5.
                var testsCount = targetDataExchangeResultSet
                    .GetEntityTypes()
                    .Aggregate(0, (acc, type) => acc + (typeof(IJalrovexTestInformation).IsAssignableFrom(type!) ? targetDataExchangeResultSet.GetEntities(type).Count() : 0));

                // The counts read the target, so they include any entities it held before this
                // call. For example, 4 patients and 5 tests become arguments 0 and 1 of the
                // resource format string.
                dataDownloadMessageProvider.Add(JalrovexDeviceDataSynchronizationCategory.DataDownloadInfo, string.Format(Resources.DeviceServiceResources.DtoPatientFilterDeviceDataSynchronizationCategory_DataDownloadInfo_NumberOfDownloadedPatientsAndTestsMessage, patientsCount, testsCount));
            }
        }

        /// <summary>
        /// Works like Filter without a channel: it copies the entities and sends no message.
        /// </summary>
        public Task FilterAsync(AsagDevice device, IDataExchangeResultSet sourceDataExchangeResultSet, IDataExchangeResultSet targetDataExchangeResultSet, CancellationToken cancellationToken)
        {
            return FilterAsync<object>(device, sourceDataExchangeResultSet, targetDataExchangeResultSet, null, cancellationToken);
        }

        /// <summary>
        /// Performs the same copy and count as Filter&lt;T&gt;, entirely on the calling thread, and
        /// returns a task that is already complete.
        /// </summary>
        public Task FilterAsync<T>(AsagDevice device, IDataExchangeResultSet sourceDataExchangeResultSet, IDataExchangeResultSet targetDataExchangeResultSet, IMessagingService<T>? messagingService, CancellationToken cancellationToken)
        {
            Parallel.ForEach(sourceDataExchangeResultSet.GetEntityTypes(),
                type =>
                {
                    if (type is null)
                        return;
                    
                    targetDataExchangeResultSet.AddEntityRange(type, sourceDataExchangeResultSet.GetEntities(type));
                });
            
            if (messagingService is IMessagingService<JalrovexDeviceDataSynchronizationCategory> dataDownloadMessageProvider)
            {
                // These counts are used to inform the user about the size of the downloaded data.
                var patientsCount = targetDataExchangeResultSet
                    .GetEntities<PatientFlashRecord>()
                    .Count();

                // This is the same sum as in Filter<T>: each type assignable to
                // IJalrovexTestInformation adds its entity count, and every other type adds 0.
                var testsCount = targetDataExchangeResultSet
                    .GetEntityTypes()
                    .Aggregate(0, (acc, type) => acc + (typeof(IJalrovexTestInformation).IsAssignableFrom(type!) ? targetDataExchangeResultSet.GetEntities(type).Count() : 0));

                dataDownloadMessageProvider.Add(JalrovexDeviceDataSynchronizationCategory.DataDownloadInfo, string.Format(Resources.DeviceServiceResources.DtoPatientFilterDeviceDataSynchronizationCategory_DataDownloadInfo_NumberOfDownloadedPatientsAndTestsMessage, patientsCount, testsCount));
            }

            // All the work is finished at this point, so awaiting the returned task completes at
            // once.
            return Task.CompletedTask;
        }
    }
}
