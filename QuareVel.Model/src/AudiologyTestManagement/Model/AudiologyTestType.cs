namespace QuareVel.AudiologyTestManagement.Model
{
    /// <summary>
    /// The test kinds exported to Oz7, stored in the test type column beside the values of
    /// <see cref="Enums.TestType"/>, so they take values that no test type uses.
    /// </summary>
    public enum AudiologyTestType : short
    {
        Add         = 0x70,
        FinalFormat = 0x71,
        Free        = 0x72
    }
}
