namespace QuareVel.PatientManagement.Model
{
    /// <summary>
    /// Explicit values run from 0 to 5; Code39 is the default.
    /// </summary>
    public enum BarCodeFormat
    {
        Code39 = 0,
        Code39NoChecksum = 1,
        Code93 = 2,
        Code128 = 3,
        Interleaved2of5 = 4,
        InternationalParentChild = 5,
    }
}
