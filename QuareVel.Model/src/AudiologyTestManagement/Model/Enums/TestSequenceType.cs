namespace QuareVel.AudiologyTestManagement.Model.Enums
{
    /// <summary>
    /// Aeps and TympReflex are consecutive, 0x8888 and 0x8889.
    /// </summary>
    public enum TestSequenceType
    {
        Aeps        = 0x8888,
        TympReflex  = 0x8889,
        FirstScreening
    }
}
