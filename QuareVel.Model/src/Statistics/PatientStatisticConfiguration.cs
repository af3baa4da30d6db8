namespace QuareVel.Statistics
{
    /// <summary>
    /// Statistics default to the last 30 days.
    /// </summary>
    public class PatientStatisticConfiguration
    {
        public StatisticPeriodType Period { get; set; }

        public PatientStatisticConfiguration()
        {
            this.Period = StatisticPeriodType.Last30Days;
            // Flags enum; both fallbacks are enabled when the date of birth is missing.
            this.DoBRule = MissingDoBRuleType.UseFirstTestDate | MissingDoBRuleType.UseCreationTimeStamp;
        }

        /// <summary>
        /// Rule on how to handle  the case that the date of birth of patients is missing.
        /// </summary>
        public MissingDoBRuleType DoBRule { get; set; }
    }
}
