/*
 * Maps patient work-list state between the domain model, a device patient DTO and the device's
 * to-do flash records. Both outbound overloads use an array input as it is, or otherwise copy the
 * sequence once with ToArray. They skip null entries and convert only patients whose
 * IsOnWorkingList compares equal to true, so every record they return has State 1. The inbound
 * overload converts every non-null record back and turns State into an on-list flag. Each outbound
 * conversion generates a fresh PrimaryRecordId, so converting the same patient twice yields
 * records with different ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.JALROVEX.Model.FlashDataRecords.PatientManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.PatientManagement;
using QuareVel.PatientManagement.Model;
using QuareVel.Dto.PatientManagement;

namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal.FlashDataRecords.PatientManagement
{
    /// <inheritdoc cref="IConvertPatientScreeningInformationService" />
    internal class PatientScreeningInformationConverterService : IConvertPatientScreeningInformationService
    {
        /// <inheritdoc cref="IConvertPatientScreeningInformationService.Convert(IEnumerable{PatientScreeningInformation})" />
        public IEnumerable<PatientTodoInformationFlashRecord> Convert(IEnumerable<PatientScreeningInformation> patientScreeningInformationList)
        {
            if (patientScreeningInformationList == null)
            {
                throw new ArgumentNullException(nameof(patientScreeningInformationList));
            }

            // An array input is used directly without a copy. Any other sequence is enumerated
            // once into an array.
            var writePatientScreeningInformationList = patientScreeningInformationList is PatientScreeningInformation[]
                ? (PatientScreeningInformation[]) patientScreeningInformationList
                : patientScreeningInformationList.ToArray();

            var devicePatientScreeningInformationList = new List<PatientTodoInformationFlashRecord>();
            foreach (var patientScreeningInformation in writePatientScreeningInformationList)
            {
                if (patientScreeningInformation is null) continue;

                PatientTodoInformationFlashRecord deviceScreeningInformation;
                // Only patients explicitly on the working list are converted. All others are
                // dropped rather than written with State 0.
                if (patientScreeningInformation.IsOnWorkingList == true)
                {
                    deviceScreeningInformation = Convert(patientScreeningInformation);
                    devicePatientScreeningInformationList.Add(deviceScreeningInformation);
                }
            }

            return devicePatientScreeningInformationList;
        }


        /// <inheritdoc cref="IConvertPatientScreeningInformationService.Convert(IEnumerable{DtoDevicePatient})" />
        public IEnumerable<PatientTodoInformationFlashRecord> Convert(IEnumerable<DtoDevicePatient> dtoDevicePatients)
        {
            if (dtoDevicePatients == null)
            {
                throw new ArgumentNullException(nameof(dtoDevicePatients));
            }

            // Same array reuse as the model overload, applied to device patient DTOs.
            var readDtoDevicePatients = dtoDevicePatients is DtoDevicePatient[]
                ? (DtoDevicePatient[])dtoDevicePatients
                : dtoDevicePatients.ToArray();

            var devicePatientScreeningInformationList = new List<PatientTodoInformationFlashRecord>();
            foreach (var dtoDevicePatient in readDtoDevicePatients)
            {
                if (dtoDevicePatient is null) continue;

                PatientTodoInformationFlashRecord deviceScreeningInformation;
                // Same filter as the model overload: DTOs not on the working list produce no
                // record.
                if (dtoDevicePatient.IsOnWorkingList == true)
                {
                    deviceScreeningInformation = Convert(dtoDevicePatient);
                    devicePatientScreeningInformationList.Add(deviceScreeningInformation);
                }
            }

            return devicePatientScreeningInformationList;
        }


        /// <summary>
        /// Turns flash records back into model objects and skips null entries. Unlike the outbound
        /// overloads, it keeps records whatever their State, so patients marked off the list also
        /// come back.
        /// </summary>
        public IEnumerable<PatientScreeningInformation> Convert(IEnumerable<PatientTodoInformationFlashRecord> devicePatientScreeningInformationList)
        {
            if (devicePatientScreeningInformationList == null)
            {
                throw new ArgumentNullException(nameof(devicePatientScreeningInformationList));
            }

            var patientScreeningInformationList = new List<PatientScreeningInformation>();
            var readDeviceScreeningInformationList =
                devicePatientScreeningInformationList is PatientTodoInformationFlashRecord[]
                    ? (PatientTodoInformationFlashRecord[])devicePatientScreeningInformationList
                    : devicePatientScreeningInformationList.ToArray();

            foreach (var screeningInformation in readDeviceScreeningInformationList)
            {
                if (screeningInformation is null) continue;

                var patientScreeningInformation = Convert(screeningInformation);
                patientScreeningInformationList.Add(patientScreeningInformation);
            }

            return patientScreeningInformationList;
        }


        private PatientTodoInformationFlashRecord Convert(PatientScreeningInformation patientScreeningInformation)
        {
            if (patientScreeningInformation == null)
            {
                throw new ArgumentNullException(nameof(patientScreeningInformation));
            }

            // PrimaryRecordId is a new Guid on every call, while ReferenceId carries the patient
            // Id that links the record back. State is 1 for an on-list patient and 0 otherwise,
            // although the collection overload only calls this for on-list patients. The removal
            // reason is cast to ushort to fit StateChangeReason.
            var devicePatientScreeningInformation = new PatientTodoInformationFlashRecord
            {
                PrimaryRecordId = Guid.NewGuid(),
                ReferenceId = patientScreeningInformation.Id,
                State = patientScreeningInformation.IsOnWorkingList == true ? (ushort)1 : (ushort)0,
                StateChangeReason = (ushort)patientScreeningInformation.WorkListRemovalReason,
                CreationDate = patientScreeningInformation.WorkListChangeTimestamp,
                UserId = patientScreeningInformation.WorkListChangeUserId
            };
            
            return devicePatientScreeningInformation;

        }


        private PatientTodoInformationFlashRecord Convert(DtoDevicePatient dtoDevicePatient)
        {
            if (dtoDevicePatient == null)
            {
                throw new ArgumentNullException(nameof(dtoDevicePatient));
            }

            // Mirrors the model mapping, except that a missing WorkListStateChangeReason becomes 0
            // through GetValueOrDefault before the cast to ushort.
            var devicePatientScreeningInformation = new PatientTodoInformationFlashRecord
            {
                PrimaryRecordId = Guid.NewGuid(),
                ReferenceId = dtoDevicePatient.Id,
                State = dtoDevicePatient.IsOnWorkingList == true ? (ushort)1 : (ushort)0,
                StateChangeReason = (ushort)dtoDevicePatient.WorkListStateChangeReason.GetValueOrDefault(),
                CreationDate = dtoDevicePatient.WorkListChangeTimestamp,
                UserId = dtoDevicePatient.WorkListChangeUserId
            };
            
            return devicePatientScreeningInformation;
        }

        private PatientScreeningInformation Convert(PatientTodoInformationFlashRecord patientScreeningInformationFlashRecord)
        {
            if (patientScreeningInformationFlashRecord == null)
            {
                throw new ArgumentNullException(nameof(patientScreeningInformationFlashRecord));
            }

            var patientScreeningInformation = new PatientScreeningInformation();
            // Id is set only when the record carries a ReferenceId. Without one, the new object
            // keeps its default Id.
            if (patientScreeningInformationFlashRecord.ReferenceId.HasValue)
            {
                patientScreeningInformation.Id = patientScreeningInformationFlashRecord.ReferenceId.Value;
            }
            // Only State 1 means on the list; 0 and any other value read as off the list. A record
            // with State 2, for example, comes back with IsOnWorkingList false.
            patientScreeningInformation.IsOnWorkingList = patientScreeningInformationFlashRecord.State == 1;
            // The record's PrimaryRecordId is not carried over, so identity on this side comes
            // only from ReferenceId.
            patientScreeningInformation.WorkListRemovalReason = patientScreeningInformationFlashRecord.StateChangeReason;
            patientScreeningInformation.WorkListChangeTimestamp = patientScreeningInformationFlashRecord.CreationDate;
            patientScreeningInformation.WorkListChangeUserId = patientScreeningInformationFlashRecord.UserId;
            
            return patientScreeningInformation;
        }

    }
}
