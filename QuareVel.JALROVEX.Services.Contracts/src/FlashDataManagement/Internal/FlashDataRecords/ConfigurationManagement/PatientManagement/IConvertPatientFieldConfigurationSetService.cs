/*
 * Contract that builds one patient configuration flash record from a medical record number
 * configuration, a patient list view configuration set and a patient field configuration set.
 */
using QuareVel.JALROVEX.Model.FlashDataRecords.PatientManagement;
using QuareVel.PatientManagement.Model;
using QuareVel.PatientManagement.Model.FieldConfigurations;

namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.PatientManagement;

public interface IConvertPatientFieldConfigurationSetService
{
    /// <summary>
    /// This overload takes a tracking patient field configuration set as its third argument.
    /// </summary>
    PatientConfigurationFlashRecord Convert(MedicalRecordNumberConfiguration medicalRecordNumberConfiguration,
        PatientListViewConfigurationSet patientListViewConfigurationSet,
        TrackingPatientFieldConfigurationSet trackingPatientFieldConfigurationSet);
    /// <summary>
    /// This overload takes a local patient field configuration set; the compile-time type of the
    /// third argument decides which overload is called.
    /// </summary>
    PatientConfigurationFlashRecord Convert(MedicalRecordNumberConfiguration medicalRecordNumberConfiguration,
        PatientListViewConfigurationSet patientListViewConfigurationSet,
        LocalPatientFieldConfigurationSet localPatientFieldConfigurationSet);
}
