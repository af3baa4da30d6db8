/*
 * Translates a patient-management configuration's result-aggregation settings into one numeric
 * code on a device configuration flash record, and turns such a code back into the configuration.
 * ConvertToFlash reads the overall option first, then reads only the sub-option that belongs to
 * that overall choice and ignores the other. ConvertFromFlash writes all three aggregation
 * properties. It fills the sub-option the code does not carry from a newly constructed
 * configuration, so a round trip keeps the overall option and its own sub-option but not the other
 * one. The two methods share no state; each takes both objects and changes only the second.
 */
using System;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Model.FlashDataRecords.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.PatientManagement.Model;

namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement
{
    /// <summary>
    /// Maps the two-level aggregation choice (overall Best or Last, plus a sub-option) onto one
    /// flash code from 0 to 4, and back.
    /// </summary>
    internal class TestResultAggregationRuleConverterService : IConvertTestResultAggregationRuleService
    {
        /// <summary>
        /// Writes the code into the record and only reads the configuration; both null checks run
        /// before the reset, so a null argument throws with the record untouched.
        /// </summary>
        public void ConvertToFlash(PatientManagementConfiguration patientManagementConfiguration, DeviceConfigurationFlashRecord deviceConfigurationFLashRecord)
        {
            if (patientManagementConfiguration is null)
            {
                throw new ArgumentNullException(nameof(patientManagementConfiguration));
            }
            if (deviceConfigurationFLashRecord is null)
            {
                throw new ArgumentNullException(nameof(deviceConfigurationFLashRecord));
            }

            // Reset first so an unmapped combination leaves the default code rather than a value
            // from an earlier conversion.
            deviceConfigurationFLashRecord.TestResultAggregation = default;

            // When the overall option is neither Best nor Last, neither block runs and the record
            // keeps the reset value. For example, overall Best with PassRefer sets 2, and the Last
            // sub-option is never read.
            if (patientManagementConfiguration.OverallScreeningTestResultAggregation == OverallScreeningTestResultAggregation.BestTestResultWins)
            {
                switch (patientManagementConfiguration.BestAudiologyTestResultAggregationOption)
                {
                    case BestAudiologyTestResultAggregationOption.PassIncompleteRefer:
                        deviceConfigurationFLashRecord.TestResultAggregation = 1;
                        break;

                    case BestAudiologyTestResultAggregationOption.PassRefer:
                        deviceConfigurationFLashRecord.TestResultAggregation = 2;
                        break;

                    // The Best cases give 1, 2 and 0 rather than following enum order, so any
                    // number changed here must be changed in the matching case of
                    // ConvertFromFlash, or the round trip will yield a different sub-option.
                    case BestAudiologyTestResultAggregationOption.PassReferIncomplete:
                        deviceConfigurationFLashRecord.TestResultAggregation = 0;
                        break;
                    // An unknown sub-option returns early and leaves the field at its default
                    // value.
                    default: return;
                }
            }

            // Only one of the two blocks can match, because the overall option is tested against
            // Best and then Last.
            if (patientManagementConfiguration.OverallScreeningTestResultAggregation == OverallScreeningTestResultAggregation.LastTestResultWins)
            {
                // Only the Last sub-option is read here, so two configurations that differ only in
                // their Best sub-option produce the same code.
                switch (patientManagementConfiguration.LastAudiologyTestResultAggregationOption)
                {
                    case LastAudiologyTestResultAggregationOption.None:
                        deviceConfigurationFLashRecord.TestResultAggregation = 3;
                        break;

                    case LastAudiologyTestResultAggregationOption.IgnoreIncompleteAudiologyTests:
                        deviceConfigurationFLashRecord.TestResultAggregation = 4;
                        break;

                    // An unknown Last sub-option also returns early, leaving the reset value
                    // written at the start.
                    default: return;
                }
            }
        }

        /// <summary>
        /// Every path through the switch overwrites all three aggregation properties, so whatever
        /// the configuration held before is lost. The null checks run before any write.
        /// </summary>
        public void ConvertFromFlash(DeviceConfigurationFlashRecord deviceConfigurationFLashRecord, PatientManagementConfiguration patientManagementConfiguration)
        {
            if (deviceConfigurationFLashRecord is null)
            {
                throw new ArgumentNullException(nameof(deviceConfigurationFLashRecord));
            }
            if (patientManagementConfiguration is null)
            {
                throw new ArgumentNullException(nameof(patientManagementConfiguration));
            }

            // A fresh instance supplies the default for whichever sub-option the flash code does
            // not carry.
            var defaultConfig = new PatientManagementConfiguration();

            // Inverse of ConvertToFlash: 0, 1 and 2 mean overall Best with the sub-option All,
            // Best or Last; 3 and 4 mean overall Last with the sub-option Best or Last.
            switch (deviceConfigurationFLashRecord.TestResultAggregation)
            {
                // Trace for code 1: the overall option becomes Best, the Best sub-option becomes
                // PassIncompleteRefer, and the Last sub-option is replaced by a new
                // configuration's value even if it was set differently before going to flash.
                case 1:
                    patientManagementConfiguration.OverallScreeningTestResultAggregation = OverallScreeningTestResultAggregation.BestTestResultWins;
                    patientManagementConfiguration.BestAudiologyTestResultAggregationOption = BestAudiologyTestResultAggregationOption.PassIncompleteRefer;
                    patientManagementConfiguration.LastAudiologyTestResultAggregationOption = defaultConfig.LastAudiologyTestResultAggregationOption;
                    break;
                case 2:
                    patientManagementConfiguration.OverallScreeningTestResultAggregation = OverallScreeningTestResultAggregation.BestTestResultWins;
                    patientManagementConfiguration.BestAudiologyTestResultAggregationOption = BestAudiologyTestResultAggregationOption.PassRefer;
                    patientManagementConfiguration.LastAudiologyTestResultAggregationOption = defaultConfig.LastAudiologyTestResultAggregationOption;
                    break;
                // Code 0 is also the value of any type default, so a record that was never written
                // decodes here as overall Best with PassReferIncomplete, not through the default
                // branch.
                case 0:
                    patientManagementConfiguration.OverallScreeningTestResultAggregation = OverallScreeningTestResultAggregation.BestTestResultWins;
                    patientManagementConfiguration.BestAudiologyTestResultAggregationOption = BestAudiologyTestResultAggregationOption.PassReferIncomplete;
                    patientManagementConfiguration.LastAudiologyTestResultAggregationOption = defaultConfig.LastAudiologyTestResultAggregationOption;
                    break;
                // For codes 3 and 4 the roles swap: the Last sub-option comes from the code and
                // the Best sub-option is reset to a new configuration's value.
                case 3:
                    patientManagementConfiguration.OverallScreeningTestResultAggregation = OverallScreeningTestResultAggregation.LastTestResultWins;
                    patientManagementConfiguration.LastAudiologyTestResultAggregationOption = LastAudiologyTestResultAggregationOption.None;
                    patientManagementConfiguration.BestAudiologyTestResultAggregationOption = defaultConfig.BestAudiologyTestResultAggregationOption;
                    break;
                case 4:
                    patientManagementConfiguration.OverallScreeningTestResultAggregation = OverallScreeningTestResultAggregation.LastTestResultWins;
                    patientManagementConfiguration.LastAudiologyTestResultAggregationOption = LastAudiologyTestResultAggregationOption.IgnoreIncompleteAudiologyTests;
                    patientManagementConfiguration.BestAudiologyTestResultAggregationOption = defaultConfig.BestAudiologyTestResultAggregationOption;
                    break;
                // Any other code resets all three options to the defaults of a new configuration.
                default:
                    // Reached for any code outside 0 to 4, for example 7, which ConvertToFlash
                    // never writes; afterwards these three properties match those of a newly
                    // constructed configuration.
                    patientManagementConfiguration.OverallScreeningTestResultAggregation = defaultConfig.OverallScreeningTestResultAggregation;
                    patientManagementConfiguration.BestAudiologyTestResultAggregationOption = defaultConfig.BestAudiologyTestResultAggregationOption;
                    patientManagementConfiguration.LastAudiologyTestResultAggregationOption = defaultConfig.LastAudiologyTestResultAggregationOption;
                    break;
            }
        }
    }
}
