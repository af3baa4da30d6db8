/*
 * Contract that carries the test result aggregation rule between a patient management
 * configuration and a device configuration flash record in both directions, with the source first
 * and the target last.
 */
using QuareVel.JALROVEX.Model.FlashDataRecords.DeviceManagement;
using QuareVel.PatientManagement.Model;

namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement;

public interface IConvertTestResultAggregationRuleService
{
    void ConvertToFlash(PatientManagementConfiguration patientManagementConfiguration, DeviceConfigurationFlashRecord deviceConfigurationFLashRecord);
    void ConvertFromFlash(DeviceConfigurationFlashRecord deviceConfigurationFLashRecord, PatientManagementConfiguration patientManagementConfiguration);
}
