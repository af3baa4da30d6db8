/*
 * Converts patient status entries, with role, attendance, comment, ICD codes and per-ear results,
 * to and from device flash records. Each public overload uses an array input as it is or copies
 * the sequence once. It skips null entries and maps every remaining entry through a private
 * overload, so output order matches input order minus the nulls. The status Id and PatientId
 * travel as PrimaryRecordId and ReferenceId. The two optional ear results share a two-element
 * Result array, with left at index 0 and right at index 1. An absent result is stored as 0, so a
 * round trip turns a missing result into 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.JALROVEX.Model.FlashDataRecords.PatientManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.PatientManagement;
using QuareVel.PatientManagement.Model;

namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal.FlashDataRecords.PatientManagement
{
    /// <inheritdoc cref="IConvertPatientStatusInformationService" />
    internal class PatientStatusInformationConverterService : IConvertPatientStatusInformationService
    {
        /// <inheritdoc cref="IConvertPatientStatusInformationService.Convert(IEnumerable{PatientStatusInformation})" />
        public IEnumerable<PatientStatusInformationFlashRecord> Convert(IEnumerable<PatientStatusInformation> patientStatusInformationList)
        {
            if (patientStatusInformationList == null)
            {
                throw new ArgumentNullException(nameof(patientStatusInformationList));
            }

            // An array input is used without a copy. Other sequences are enumerated once into an
            // array so that the loop runs over a fixed snapshot.
            var writePatientStatusInformationList = patientStatusInformationList is PatientStatusInformation[]
                ? (PatientStatusInformation[]) patientStatusInformationList
                : patientStatusInformationList.ToArray();

            var devicePatientStatusInformationList = new List<PatientStatusInformationFlashRecord>();
            foreach (var patientStatusInformation in writePatientStatusInformationList)
            {
                if (patientStatusInformation is null) continue;
                
                var deviceStatusInformation = Convert(patientStatusInformation);
                devicePatientStatusInformationList.Add(deviceStatusInformation);
            }

            return devicePatientStatusInformationList;
        }


        /// <inheritdoc cref="IConvertPatientStatusInformationService.Convert(IEnumerable{PatientStatusInformationFlashRecord})" />
        public IEnumerable<PatientStatusInformation> Convert(IEnumerable<PatientStatusInformationFlashRecord> devicePatientStatusInformationList)
        {
            if (devicePatientStatusInformationList == null)
            {
                throw new ArgumentNullException(nameof(devicePatientStatusInformationList));
            }

            var patientStatusInformationList = new List<PatientStatusInformation>();
            var readDeviceStatusInformationList =
                devicePatientStatusInformationList is PatientStatusInformationFlashRecord[]
                    ? (PatientStatusInformationFlashRecord[])devicePatientStatusInformationList
                    : devicePatientStatusInformationList.ToArray();

            // Null records are skipped rather than passed on, because the per-record overload
            // throws on null.
            foreach (var statusInformation in readDeviceStatusInformationList)
            {
                if (statusInformation is null) continue;
                
                var patientStatusInformation = Convert(statusInformation);
                patientStatusInformationList.Add(patientStatusInformation);
            }

            return patientStatusInformationList;
        }


        private PatientStatusInformationFlashRecord Convert(PatientStatusInformation patientStatusInformation)
        {
            if (patientStatusInformation == null)
            {
                throw new ArgumentNullException(nameof(patientStatusInformation));
            }

            // Several fields change name between the two sides: RoleName goes to RoleText,
            // UserAccountId to UserId and StatusCreationDate to CreationDate. The status Id
            // becomes PrimaryRecordId and PatientId becomes ReferenceId.
            var devicePatientStatusInformation = new PatientStatusInformationFlashRecord
            {
                PrimaryRecordId = patientStatusInformation.Id,
                ReferenceId = patientStatusInformation.PatientId,
                Role = patientStatusInformation.Role,
                RoleText = patientStatusInformation.RoleName,
                Reassessment = patientStatusInformation.Reassessment,
                Attendance = patientStatusInformation.Attendance,
                Comment = patientStatusInformation.Comment,
                IcdCodeLeftEar = patientStatusInformation.IcdCodeLeftEar,
                IcdCodeRightEar = patientStatusInformation.IcdCodeRightEar,
                TestReferences = patientStatusInformation.TestReferences,
                FacilityId = patientStatusInformation.FacilityId,
                UserId = patientStatusInformation.UserAccountId,
                CreationDate = patientStatusInformation.StatusCreationDate
            };
            
            // The array always has two slots and starts zeroed, so a missing ear result is written
            // as 0. For example, left null and right 3 give { 0, 3 }.
            var results = new int[2];
            if (patientStatusInformation.ResultLeftEar.HasValue)
            {
                results[0] = patientStatusInformation.ResultLeftEar.Value;
            }
            if (patientStatusInformation.ResultRightEar.HasValue)
            {
                results[1] = patientStatusInformation.ResultRightEar.Value;
            }
            // Records produced here always carry a two-element Result, never null.
            devicePatientStatusInformation.Result = results;
            
            return devicePatientStatusInformation;
        }

        private PatientStatusInformation Convert(PatientStatusInformationFlashRecord patientStatusInformationFlashRecord)
        {
            if (patientStatusInformationFlashRecord == null)
            {
                throw new ArgumentNullException(nameof(patientStatusInformationFlashRecord));
            }

            var patientStatusInformation = new PatientStatusInformation();
            // A missing PrimaryRecordId or ReferenceId leaves the model's default in place instead
            // of failing.
            if (patientStatusInformationFlashRecord.PrimaryRecordId.HasValue)
            {
                patientStatusInformation.Id = patientStatusInformationFlashRecord.PrimaryRecordId.Value;
            }
            if (patientStatusInformationFlashRecord.ReferenceId.HasValue)
            {
                patientStatusInformation.PatientId = patientStatusInformationFlashRecord.ReferenceId.Value;
            }
            patientStatusInformation.FacilityId = patientStatusInformationFlashRecord.FacilityId;
            patientStatusInformation.Role = patientStatusInformationFlashRecord.Role;
            patientStatusInformation.RoleName = patientStatusInformationFlashRecord.RoleText;
            patientStatusInformation.Attendance = patientStatusInformationFlashRecord.Attendance;
            patientStatusInformation.Reassessment = patientStatusInformationFlashRecord.Reassessment;
            // A null Result leaves both ear results unset, a one-element array sets only the left
            // ear, and elements past index 1 are ignored. With { 0, 3 } both come back set, the
            // left one as 0.
            var results = patientStatusInformationFlashRecord.Result;
            if (results != null)
            {
                if (results.Length > 0)
                {
                    patientStatusInformation.ResultLeftEar = results[0];
                }
                if (results.Length > 1)
                {
                    patientStatusInformation.ResultRightEar = results[1];
                }
            }
            patientStatusInformation.IcdCodeLeftEar = patientStatusInformationFlashRecord.IcdCodeLeftEar;
            patientStatusInformation.IcdCodeRightEar = patientStatusInformationFlashRecord.IcdCodeRightEar;
            patientStatusInformation.Comment = patientStatusInformationFlashRecord.Comment;
            patientStatusInformation.TestReferences = patientStatusInformationFlashRecord.TestReferences;
            // UserId and CreationDate return to UserAccountId and StatusCreationDate, which
            // completes the reverse of the outbound field mapping.
            patientStatusInformation.UserAccountId = patientStatusInformationFlashRecord.UserId;
            patientStatusInformation.StatusCreationDate = patientStatusInformationFlashRecord.CreationDate;
            
            return patientStatusInformation;
        }

    }
}
