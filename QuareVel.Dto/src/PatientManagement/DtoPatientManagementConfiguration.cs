/*
 * Groups the patient management configuration pieces into one object: general settings, medical
 * record number configuration, list view set, local and tracking patient field sets, and QR/bar
 * code settings. Each is a separate settable property with no default value.
 */
using QuareVel.PatientManagement.Model;
using QuareVel.PatientManagement.Model.FieldConfigurations;

namespace QuareVel.Dto.PatientManagement
{
    public class DtoPatientManagementConfiguration
    {
        public PatientManagementConfiguration PatientManagementConfiguration { get; set; }
        public MedicalRecordNumberConfiguration MedicalRecordNumberConfiguration { get; set; }
        public PatientListViewConfigurationSet PatientListViewConfigurationSet { get; set; }
        public LocalPatientFieldConfigurationSet LocalPatientFields { get; set; }
        public TrackingPatientFieldConfigurationSet TrackingPatientFields { get; set; }
        public PatientManagementQrBarCodeConfiguration QrBarCodeConfiguration { get; set; }
    }
}
