/*
 * Copies patient-related data from a downloaded result set into a target set, keeping only
 * patients whose type the device supports, then reports what was downloaded and copies the users.
 * The synchronous and asynchronous paths run the same steps in the same order: pick patient IDs
 * from the DtoPatientInformation entities, hand them to the injected copy service, post a download
 * message when the messaging service is of the synchronization category type, and add the source's
 * User entities to the target. The overloads without a messaging service pass null, so they post
 * no message.
 */
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Model.DeviceSynchronization;
using QuareVel.JALROVEX.Services.Contracts.DataExchange;
using QuareVel.JALROVEX.Services.Resources;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.Dto.PatientManagement;
using QuareVel.DataExchange.Model.DataExchangeResultSets;
using QuareVel.InstrumentManagement.Model;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.PatientManagement.Model;
using QuareVel.UserManagement.Model;

namespace QuareVel.JALROVEX.Services.PatientManagement
{
    internal class DtoTrackingPatientFilterDownloadedDataExchangeResultSetService : IFilterDownloadedDataExchangeResultSetService
    {
        private readonly IProvidePatientRelatedDataExchangeResultSetCopyService _patientRelatedDataCopyService;
        public DtoTrackingPatientFilterDownloadedDataExchangeResultSetService(IProvidePatientRelatedDataExchangeResultSetCopyService patientRelatedDataCopyService)
        {
            // Failing here on null means the Filter methods can call the copy service without a
            // null check.
            _patientRelatedDataCopyService = patientRelatedDataCopyService ?? throw new System.ArgumentNullException(nameof(patientRelatedDataCopyService));
        }

        public void Filter(AsagDevice device, IDataExchangeResultSet sourceDataExchangeResultSet, IDataExchangeResultSet targetDataExchangeResultSet)
        {
            // A null messaging service fails the type test in the generic overload, so this path
            // only copies data and users.
            Filter(device, sourceDataExchangeResultSet, targetDataExchangeResultSet, default(IMessagingService<object>));
        }

        /// <summary>
        /// The patient type check keeps a patient only if its type is ManagedLocally or ManagedByTrackingSystem and the device's
        /// flags include that type. A patient with no Patient object never passes.
        /// </summary>
        public void Filter<T>(AsagDevice device, IDataExchangeResultSet sourceDataExchangeResultSet, IDataExchangeResultSet targetDataExchangeResultSet, IMessagingService<T> messagingService)
        {

            // Patient IDs are gathered into a list, so the filtered sequence is enumerated once
            // and its count can be reused in the message.
            var dtoPatients = sourceDataExchangeResultSet.GetEntities<DtoPatientInformation>();

            // Get IDs of the patients matching the device supported patient type
            
            var patientIds = dtoPatients.Where(p => ((device.SupportedPatientType & DeviceSupportedPatientType.ManagedLocally) == DeviceSupportedPatientType.ManagedLocally && (p.Patient?.PatientType == PatientType.ManagedLocally)) ||
                                                   ((device.SupportedPatientType & DeviceSupportedPatientType.ManagedByTrackingSystem) == DeviceSupportedPatientType.ManagedByTrackingSystem && (p.Patient?.PatientType == PatientType.ManagedByTrackingSystem)))
                                        .Select(p => p.Patient.Id).ToList();

            // With no matching patients the copy service is not called at all; the message and the
            // user copy still run.
            if (patientIds.Any())
            {
                // CancellationToken.None means this synchronous path cannot be cancelled once the
                // copy has started.
                var copyDataTask = _patientRelatedDataCopyService.CopyAsync(patientIds, sourceDataExchangeResultSet, targetDataExchangeResultSet, false, CancellationToken.None);
                // Blocks until the copy has finished, so the message and the user copy always
                // follow it.
                copyDataTask.Wait();
            }

            // Any other type argument, or a null service, skips the message without error.
            if (messagingService is IMessagingService<JalrovexDeviceDataSynchronizationCategory> synchronizationCategoryMessagingService)
            {
                // Tests are counted over the whole source set, not only those of kept patients: 3
                // kept patients out of 5 with 12 tests in the source gives a message built from 3
                // and 12.
                var totalNumberOfTests = sourceDataExchangeResultSet.GetEntities<AudiologyTestInformation>().Count();
                synchronizationCategoryMessagingService.Add(JalrovexDeviceDataSynchronizationCategory.DataDownloadInfo,
                    string.Format(Resources.DeviceServiceResources.DtoPatientFilterDeviceDataSynchronizationCategory_DataDownloadInfo_NumberOfDownloadedPatientsAndTestsMessage,
                        patientIds.Count, totalNumberOfTests));
            }

            // Users are copied unfiltered, even when no patient passed the type check.
            var users = sourceDataExchangeResultSet.GetEntities<User>().ToList();
            // An empty user set leaves the target untouched rather than adding an empty range.
            if (users.Any())
            {
                targetDataExchangeResultSet.AddEntityRange(users);
            }
        }

        public async Task FilterAsync(AsagDevice device, IDataExchangeResultSet sourceDataExchangeResultSet, IDataExchangeResultSet targetDataExchangeResultSet, CancellationToken cancellationToken)
        {
            // As in the synchronous overload, the null messaging service means no message is
            // posted.
            await FilterAsync(device, sourceDataExchangeResultSet, targetDataExchangeResultSet, default(IMessagingService<object>), cancellationToken);
        }

        /// <summary>
        /// Unlike the synchronous path, the filtered sequence here stays lazy until the IDs are
        /// turned into a list.
        /// </summary>
        public async Task FilterAsync<T>(AsagDevice device, IDataExchangeResultSet sourceDataExchangeResultSet, IDataExchangeResultSet targetDataExchangeResultSet, IMessagingService<T> messagingService, CancellationToken cancellationToken)
        {
            
            // Filter patients based on device supported patient type
            var dtoPatients = sourceDataExchangeResultSet.GetEntities<DtoPatientInformation>().Where(p => ((device.SupportedPatientType & DeviceSupportedPatientType.ManagedLocally) == DeviceSupportedPatientType.ManagedLocally && (p.Patient?.PatientType == PatientType.ManagedLocally)) ||
                                                                                                          ((device.SupportedPatientType & DeviceSupportedPatientType.ManagedByTrackingSystem) == DeviceSupportedPatientType.ManagedByTrackingSystem && (p.Patient?.PatientType == PatientType.ManagedByTrackingSystem)));

            // Get patient IDs from the filtered DtoPatientInformation
            var patientIds = dtoPatients.Select(p => p.Patient.Id).ToList();

            // Like the synchronous path, this awaits the copy with no time limit; it stops only
            // through the cancellation token.
            if (patientIds.Any())
            {
                // If the copy throws, for example on cancellation, the exception propagates and
                // the message and user copy are skipped.
                await _patientRelatedDataCopyService.CopyAsync(patientIds, sourceDataExchangeResultSet, targetDataExchangeResultSet, false, cancellationToken);
                
            }
            
            if (messagingService is IMessagingService<JalrovexDeviceDataSynchronizationCategory> synchronizationCategoryMessagingService)
            {
                // The test count again covers every AudiologyTestInformation in the source, so
                // both paths report the same numbers.
                var totalNumberOfTests = sourceDataExchangeResultSet.GetEntities<AudiologyTestInformation>().Count();
                synchronizationCategoryMessagingService.Add(JalrovexDeviceDataSynchronizationCategory.DataDownloadInfo,
                    string.Format(Resources.DeviceServiceResources.DtoPatientFilterDeviceDataSynchronizationCategory_DataDownloadInfo_NumberOfDownloadedPatientsAndTestsMessage,
                        patientIds.Count, totalNumberOfTests));
            }

            // These users are copied after the patient data, whether or not any patient was
            // copied.
            var users = sourceDataExchangeResultSet.GetEntities<User>().ToList();
            if (users.Any())
            {
                targetDataExchangeResultSet.AddEntityRange(users);
            }
        }
    }
}
