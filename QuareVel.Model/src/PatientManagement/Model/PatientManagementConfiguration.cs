/*
 * Bundles the patient management settings: how screening and audiology test results are
 * aggregated, how AEPS results are evaluated, how patient data is loaded, the overall test result
 * setup and the to-do removal rule. The parameterless constructor gives each of the seven
 * properties a default, so a new instance can be used without further setup. Callers can overwrite
 * any property afterwards.
 */
namespace QuareVel.PatientManagement.Model
{
    using QuareVel.AudiologyTestManagement.Model.Aeps;
    using QuareVel.AudiologyTestManagement.Model.Enums;
    using QuareVel.InstrumentManagement.Model;

    /// <summary>Configuration for the patient management subsystem.
    /// </summary>
    public class PatientManagementConfiguration
    {
        public OverallScreeningTestResultAggregation OverallScreeningTestResultAggregation { get; set; } 
        public BestAudiologyTestResultAggregationOption BestAudiologyTestResultAggregationOption { get; set; } 
        public LastAudiologyTestResultAggregationOption LastAudiologyTestResultAggregationOption { get; set; } 
        public AepsTestResultEvaluationOption AepsTestResultEvaluationOption { get; set; }
        public DataLoadOption PatientDataLoadOption { get; set; }
        public OverallTestResultSetupType OverallTestResultSetup { get; set; } 
        public TodoListAutoremovalRule TodoAutoRemovalRule { get; set; }

        public PatientManagementConfiguration()
        {
            OverallScreeningTestResultAggregation = OverallScreeningTestResultAggregation.LastTestResultWins;
            BestAudiologyTestResultAggregationOption = BestAudiologyTestResultAggregationOption.PassIncompleteRefer;
            LastAudiologyTestResultAggregationOption = LastAudiologyTestResultAggregationOption.IgnoreIncompleteAudiologyTests;

            PatientDataLoadOption = DataLoadOption.AutoLoadAll;

            // Combines five members by bitwise OR into one value of the same enum type. Leaving a
            // member out of this expression drops it from the default setup.
            OverallTestResultSetup = OverallTestResultSetupType.Abr |
                                     OverallTestResultSetupType.Teoae |
                                     OverallTestResultSetupType.Dpoae |
                                     OverallTestResultSetupType.Assr |
                                     OverallTestResultSetupType.Aeps;

            TodoAutoRemovalRule = TodoListAutoremovalRule.AutoRemoveOneEarTested;

            // Order of these assignments does not matter, since each one writes a separate
            // property.
            AepsTestResultEvaluationOption = AepsTestResultEvaluationOption.AbrWins;
        }
    }
}
