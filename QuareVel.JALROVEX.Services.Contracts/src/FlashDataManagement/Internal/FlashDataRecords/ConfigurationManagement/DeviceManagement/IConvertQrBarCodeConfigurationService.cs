/*
 * Contract that moves the patient QR and bar code configuration into and out of a device
 * configuration flash record; in both methods the first argument is the source and the second is
 * the target.
 */
using QuareVel.JALROVEX.Model.FlashDataRecords.DeviceManagement;
using QuareVel.PatientManagement.Model;

namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement;

public interface IConvertQrBarCodeConfigurationService
{
    void ConvertToFlash(PatientManagementQrBarCodeConfiguration patientQrBarCodeConfiguration, DeviceConfigurationFlashRecord deviceConfigurationFlashRecord);
    void ConvertFromFlash(DeviceConfigurationFlashRecord deviceConfigurationFlashRecord, PatientManagementQrBarCodeConfiguration patientQrBarCodeConfiguration);
}
