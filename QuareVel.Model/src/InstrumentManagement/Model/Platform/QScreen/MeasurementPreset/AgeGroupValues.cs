namespace QuareVel.InstrumentManagement.Model.Platform.QScreen.MeasurementPreset
{
    /// <summary>
    /// ABR age groups of a preset, as held by the int AgeGroup/AbrAgeGroup settings.
    /// </summary>
    public static class AgeGroupValues
    {
        public const int Newborn = 0;
    }
}
