/*
 * Translates the to-do list auto-removal rule between a patient management configuration and the
 * device configuration flash record. Codes 0 to 3 stand for the four rules that remove entries
 * once one or both ears are tested or pass. ConvertToFlash writes the code into the record, and
 * ConvertFromFlash reads it back into the caller's configuration object. Neither method keeps
 * state, and both reject null arguments with ArgumentNullException.
 */
using System;
using QuareVel.JALROVEX.Model.FlashDataRecords.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement;
using QuareVel.InstrumentManagement.Model;
using QuareVel.PatientManagement.Model;

namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement
{
    /// <summary>
    ///     ASIO service for converting the Todo list removal rule to and from the
    ///     <see cref="DeviceConfigurationFlashRecord" />.
    /// </summary>
    internal class PatientToDoListRemoveRuleConverterService : IConvertPatientToDoListRemoveRuleService
    {
        /// <summary>
        ///     Converts from device to the specific device configuration Flash record.
        /// </summary>
        /// <param name="patientManagementConfiguration">Patient management configuration instance to convert.</param>
        /// <param name="deviceConfigurationFLashRecord">Flash record to fill with values.</param>
        public void ConvertToFlash(
            PatientManagementConfiguration patientManagementConfiguration,
            DeviceConfigurationFlashRecord deviceConfigurationFLashRecord)
        {
            // Both null checks run before the first write, so a rejected call leaves the flash
            // record exactly as it was.
            if (patientManagementConfiguration == null)
            {
                throw new ArgumentNullException(nameof(patientManagementConfiguration));
            }

            if (deviceConfigurationFLashRecord == null)
            {
                throw new ArgumentNullException(nameof(deviceConfigurationFLashRecord));
            }

            deviceConfigurationFLashRecord.ToDoListRemovalRule = null;
            // Every branch overwrites the null set just above. AutoRemoveNone has no case of its
            // own, so it falls to default together with any other rule value and is stored as 4.
            switch (patientManagementConfiguration.TodoAutoRemovalRule)
            {
                case TodoListAutoremovalRule.AutoRemoveOneEarTested:
                    deviceConfigurationFLashRecord.ToDoListRemovalRule = 0x00;
                    break;
                case TodoListAutoremovalRule.AutoRemoveOneEarPass:
                    deviceConfigurationFLashRecord.ToDoListRemovalRule = 0x01;
                    break;
                case TodoListAutoremovalRule.AutoRemoveBothEarsTested:
                    deviceConfigurationFLashRecord.ToDoListRemovalRule = 0x02;
                    break;
                case TodoListAutoremovalRule.AutoRemoveBothEarsPass:
                    deviceConfigurationFLashRecord.ToDoListRemovalRule = 0x03;
                    break;
                default:
                    deviceConfigurationFLashRecord.ToDoListRemovalRule = 0x04;
                    break;
            }
        }

        /// <summary>
        ///     Converts from device device configuration to the specific device.
        /// </summary>
        /// <param name="deviceConfigurationFLashRecord">Flash record to convert.</param>
        /// <param name="patientManagementConfiguration">Patient management configuration instance to fill with values.</param>
        public void ConvertFromFlash(
            DeviceConfigurationFlashRecord deviceConfigurationFLashRecord,
            PatientManagementConfiguration patientManagementConfiguration)
        {
            // As in ConvertToFlash, both arguments are validated before the configuration object
            // is changed.
            if (deviceConfigurationFLashRecord == null)
            {
                throw new ArgumentNullException(nameof(deviceConfigurationFLashRecord));
            }

            if (patientManagementConfiguration == null)
            {
                throw new ArgumentNullException(nameof(patientManagementConfiguration));
            }

            // Codes 0 to 3 map back to the four named rules. Everything else, including 4, null
            // and unknown codes, becomes AutoRemoveNone. AutoRemoveNone therefore survives a round
            // trip through code 4, but an unknown flash code is not preserved.
            switch (deviceConfigurationFLashRecord.ToDoListRemovalRule)
            {
                case 0x00:
                    patientManagementConfiguration.TodoAutoRemovalRule = TodoListAutoremovalRule.AutoRemoveOneEarTested;
                    break;
                case 0x01:
                    patientManagementConfiguration.TodoAutoRemovalRule =
                        TodoListAutoremovalRule.AutoRemoveOneEarPass;
                    break;
                case 0x02:
                    patientManagementConfiguration.TodoAutoRemovalRule =
                        TodoListAutoremovalRule.AutoRemoveBothEarsTested;
                    break;
                case 0x03:
                    patientManagementConfiguration.TodoAutoRemovalRule =
                        TodoListAutoremovalRule.AutoRemoveBothEarsPass;
                    break;
                default:
                    patientManagementConfiguration.TodoAutoRemovalRule = TodoListAutoremovalRule.AutoRemoveNone;
                    break;
            }
        }
    }
}
