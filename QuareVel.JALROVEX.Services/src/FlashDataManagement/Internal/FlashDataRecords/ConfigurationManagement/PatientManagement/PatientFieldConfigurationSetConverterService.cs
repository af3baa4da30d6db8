/*
 * Builds the patient configuration flash record from a medical record number configuration, a
 * patient list view configuration and either a tracking or a local patient field configuration
 * set. The two public overloads validate their inputs and share one conversion routine. They stamp
 * a different record identifier on the result and log, then rethrow, any failure. The shared
 * routine runs the fields in order-number order and converts each field number to a unique field
 * number. For the patient record number field, it also records the id format, checksum region code
 * and custom format string. Finally it builds the fixed six-slot sort list from the list view
 * configuration.
 */
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Model.Common;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.PatientManagement;
using QuareVel.JALROVEX.Services.Model;
using QuareVel.Infrastructure.FieldConfigurations;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Model;
using QuareVel.PatientManagement.Model.FieldConfigurations;
using System;
using System.Collections.Generic;
using System.Linq;
using Constants = QuareVel.JALROVEX.Services.Model.Constants;
using PatientConfigurationFlashRecord = QuareVel.JALROVEX.Model.FlashDataRecords.PatientManagement.PatientConfigurationFlashRecord;

namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.PatientManagement
{
    internal class PatientFieldConfigurationSetConverterService : IConvertPatientFieldConfigurationSetService
    {
        /// <summary>
        /// Logger created from the injected factory under the shared logger name. Used only to
        /// report conversion failures before they are rethrown.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// Maps patient field numbers to unique field numbers. A failed lookup makes a field drop
        /// out of the record, or puts 0 into a sort slot.
        /// </summary>
        private readonly IConvertPatientFieldNumberToUfnService _patientFieldNumberUfnConverterService;

        public PatientFieldConfigurationSetConverterService(ILogFactoryService logFactoryService, IConvertPatientFieldNumberToUfnService patientFieldNumberUfnConverterService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _patientFieldNumberUfnConverterService = patientFieldNumberUfnConverterService ?? throw new ArgumentNullException(nameof(patientFieldNumberUfnConverterService));

            // The factory is checked before use, because the logger is created from it rather than
            // stored.
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        ///<inheritdoc cref="IConvertPatientFieldConfigurationSetService"/>
        public PatientConfigurationFlashRecord Convert(MedicalRecordNumberConfiguration medicalRecordNumberConfiguration, PatientListViewConfigurationSet patientListViewConfigurationSet,
            TrackingPatientFieldConfigurationSet trackingPatientFieldConfigurationSet)
        {
            // The medical record number configuration is needed for the patient record number
            // field. A null one is rejected before any conversion starts.
            if (medicalRecordNumberConfiguration == null)
            {
                throw new ArgumentNullException(nameof(medicalRecordNumberConfiguration));
            }

            if (trackingPatientFieldConfigurationSet == null)
            {
                throw new ArgumentNullException(nameof(trackingPatientFieldConfigurationSet));
            }

            // The try covers the whole conversion, so any exception from the converter, the record
            // or the inputs is logged with the tracking-specific message.
            try
            {
                var patientConfigurationFlashRecord = ConvertFieldConfiguration(medicalRecordNumberConfiguration, patientListViewConfigurationSet, trackingPatientFieldConfigurationSet);

                // The identifier is set after conversion, which keeps the shared routine
                // independent of which set type is being written. The tracking overload always
                // uses 41040.
                patientConfigurationFlashRecord.RecordIdentifier = 41040;

                return patientConfigurationFlashRecord;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while creating tracking patient field configuration.");
                // A bare throw rethrows the original exception with its stack trace after logging,
                // so callers still see the failure.
                throw;
            }
        }

        ///<inheritdoc cref="IConvertPatientFieldConfigurationSetService"/>
        public PatientConfigurationFlashRecord Convert(MedicalRecordNumberConfiguration medicalRecordNumberConfiguration, PatientListViewConfigurationSet patientListViewConfigurationSet,
            LocalPatientFieldConfigurationSet localPatientFieldConfigurationSet)
        {
            // Same validation as the tracking overload, applied to the local field configuration
            // set.
            if (medicalRecordNumberConfiguration == null)
            {
                throw new ArgumentNullException(nameof(medicalRecordNumberConfiguration));
            }

            if (localPatientFieldConfigurationSet == null)
            {
                throw new ArgumentNullException(nameof(localPatientFieldConfigurationSet));
            }

            try
            {
                var patientConfigurationFlashRecord = ConvertFieldConfiguration(medicalRecordNumberConfiguration, patientListViewConfigurationSet, localPatientFieldConfigurationSet);

                // The local overload differs from the tracking one only in this identifier (41041)
                // and in its log message.
                patientConfigurationFlashRecord.RecordIdentifier = 41041;

                return patientConfigurationFlashRecord;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while creating local patient field configuration.");
                throw;
            }
        }

        /// <summary>
        /// Shared by both overloads. It accepts the common FieldConfigurationSet base, so tracking
        /// and local sets pass through identical mapping.
        /// </summary>
        private PatientConfigurationFlashRecord ConvertFieldConfiguration(MedicalRecordNumberConfiguration medicalRecordNumberConfiguration, PatientListViewConfigurationSet patientListViewConfigurationSet,
            FieldConfigurationSet<PatientFieldNumber, PatientFieldNumberGroup> fieldConfigurationSet)
        {
            if (fieldConfigurationSet == null)
            {
                // This check guards direct calls. The public overloads have already rejected null
                // sets.
                throw new ArgumentNullException(nameof(fieldConfigurationSet));
            }

            var patientConfigurationFlashRecord = new PatientConfigurationFlashRecord();

            // A null FieldConfigurations collection becomes an empty array, which gives a record
            // with no fields. Ordering by OrderNumber fixes the sequence in which fields are added
            // to the record.
            var fieldConfigurations = fieldConfigurationSet.FieldConfigurations?.OrderBy(x => x.OrderNumber).ToArray() ?? Array.Empty<FieldConfiguration<PatientFieldNumber, PatientFieldNumberGroup>>();
            foreach (var fieldConfiguration in fieldConfigurations)
            {
                // Null entries in the set are ignored rather than failing the whole record.
                if (fieldConfiguration == null)
                {
                    continue;
                }

                // Fields whose number has no unique field number are skipped entirely. They add no
                // entry and no id format.
                var success = _patientFieldNumberUfnConverterService.TryConvert(fieldConfiguration.FieldNumber, out var ufn);
                if (!success)
                {
                    continue;
                }

                // Each presence flag is tested on its own, so one field can be active and in
                // several mandatory groups at once. For example, Active plus MandatoryGroup2 sets
                // IsActive and IsInMandatoryGroup2 only.
                var value = new FieldConfigurationEntity
                {
                    DisplayName = fieldConfiguration.DisplayName,
                    IsActive = fieldConfiguration.FieldPresence.HasFlag(FieldPresenceType.Active),
                    IsInMandatoryGroup1 = fieldConfiguration.FieldPresence.HasFlag(FieldPresenceType.MandatoryGroup1),
                    IsInMandatoryGroup2 = fieldConfiguration.FieldPresence.HasFlag(FieldPresenceType.MandatoryGroup2),
                    IsInMandatoryGroup3 = fieldConfiguration.FieldPresence.HasFlag(FieldPresenceType.MandatoryGroup3)
                };

                // Only the patient record number needs extra data; every other unique field number
                // goes straight to the Add below.
                switch (ufn)
                {
                    case UniqueFieldNumber.PatientRecordNumber:
                        // The id format is added for every medical record type. The two checks
                        // that follow only add type-specific details.
                        patientConfigurationFlashRecord.AddPatientIdFormat(ufn, medicalRecordNumberConfiguration.MedicalRecordType);
                        if (medicalRecordNumberConfiguration.MedicalRecordType == MedicalRecordTypes.QuareVel)
                        {
                            var regionCode = medicalRecordNumberConfiguration.RegionCode;
                            // A null region code compares as false under lifted comparison. So
                            // null, 0 and negative values all leave ChecksumRegionCode unset,
                            // while 5 sets it to 5.
                            if (regionCode > 0)
                            {
                                patientConfigurationFlashRecord.ChecksumRegionCode = (ushort?)regionCode.Value;
                            }
                        }

                        // A custom format string is kept only for these two types, and only when
                        // it has visible characters. A blank string leaves
                        // PatientIdCustomFormatString unset.
                        if (medicalRecordNumberConfiguration.MedicalRecordType == MedicalRecordTypes.SolronorBavaria || medicalRecordNumberConfiguration.MedicalRecordType == MedicalRecordTypes.CustomizableFormat)
                        {
                            if (!String.IsNullOrWhiteSpace(medicalRecordNumberConfiguration.FormatString))
                            {
                                patientConfigurationFlashRecord.PatientIdCustomFormatString = medicalRecordNumberConfiguration.FormatString;
                            }
                        }
                        
                        break;
                }
                // Runs after the switch, so the patient record number field is added as an
                // ordinary field too.
                patientConfigurationFlashRecord.Add(ufn, value);
            }

            // Holds the six sort slots in fixed order: View1Field1, View1Field2, View2Field1,
            // View2Field2, View3Field1, View3Field2.
            var sortListConfigurationArray = new List<ushort>();
            var configuration = patientListViewConfigurationSet;
            // If none of the six view fields has a value, the list stays empty and the record gets
            // a zero-length sort configuration instead of six zeros.
            if (configuration.View1Field1.HasValue || configuration.View1Field2.HasValue || configuration.View2Field1.HasValue || configuration.View2Field2.HasValue || configuration.View3Field1.HasValue || configuration.View3Field2.HasValue)
            {
                // Each slot is filled in the same way: the unique field number as a ushort, or 0
                // when the field is unset or cannot be converted. For example, only View2Field1
                // set and convertible to X gives [0, 0, X, 0, 0, 0].
                if (configuration.View1Field1.HasValue)
                {
                    if (_patientFieldNumberUfnConverterService.TryConvert(configuration.View1Field1.Value, out var ufn))
                    {
                        sortListConfigurationArray.Add((ushort)ufn);
                    }
                    else
                    {
                        // Writing 0 for an unconvertible field keeps later values in their
                        // positions, since slots are identified by index.
                        sortListConfigurationArray.Add(0);
                    }
                }
                else
                {
                    // An unset view field still takes its slot, so the list always has exactly six
                    // entries once any field is set.
                    sortListConfigurationArray.Add(0);
                }

                if (configuration.View1Field2.HasValue)
                {
                    if (_patientFieldNumberUfnConverterService.TryConvert(configuration.View1Field2.Value, out var ufn))
                    {
                        sortListConfigurationArray.Add((ushort)ufn);
                    }
                    else
                    {
                        sortListConfigurationArray.Add(0);
                    }
                }
                else
                {
                    sortListConfigurationArray.Add(0);
                }

                if (configuration.View2Field1.HasValue)
                {
                    if (_patientFieldNumberUfnConverterService.TryConvert(configuration.View2Field1.Value, out var ufn))
                    {
                        sortListConfigurationArray.Add((ushort)ufn);
                    }
                    else
                    {
                        sortListConfigurationArray.Add(0);
                    }
                }
                else
                {
                    sortListConfigurationArray.Add(0);
                }

                if (configuration.View2Field2.HasValue)
                {
                    if (_patientFieldNumberUfnConverterService.TryConvert(configuration.View2Field2.Value, out var ufn))
                    {
                        sortListConfigurationArray.Add((ushort)ufn);
                    }
                    else
                    {
                        sortListConfigurationArray.Add(0);
                    }
                }
                else
                {
                    sortListConfigurationArray.Add(0);
                }

                if (configuration.View3Field1.HasValue)
                {
                    if (_patientFieldNumberUfnConverterService.TryConvert(configuration.View3Field1.Value, out var ufn))
                    {
                        sortListConfigurationArray.Add((ushort)ufn);
                    }
                    else
                    {
                        sortListConfigurationArray.Add(0);
                    }
                }
                else
                {
                    sortListConfigurationArray.Add(0);
                }

                if (configuration.View3Field2.HasValue)
                {
                    if (_patientFieldNumberUfnConverterService.TryConvert(configuration.View3Field2.Value, out var ufn))
                    {
                        sortListConfigurationArray.Add((ushort)ufn);
                    }
                    else
                    {
                        sortListConfigurationArray.Add(0);
                    }
                }
                else
                {
                    sortListConfigurationArray.Add(0);
                }
            }

            // Either zero or six entries are stored here; no other length is produced.
            patientConfigurationFlashRecord.SortListConfiguration = sortListConfigurationArray.ToArray();

            return patientConfigurationFlashRecord;
        }
    }
}
