namespace QuareVel.InstrumentManagement.Model.Platform.QScreen.MeasurementPreset.Dpoae
{
    /// <summary>
    /// The DPOAE pass criterion of a preset; stored as a short in QScreenDpoaePresetConfigurationSetting.PassCriterion.
    /// </summary>
    public enum OutcomePassCriterionValues : short
    {
        Incorporation_To_Target = 0,
        Criterion_3_Frequencies_at_3_Levels = 1
    }
}
