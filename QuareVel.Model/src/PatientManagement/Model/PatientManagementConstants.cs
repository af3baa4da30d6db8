namespace QuareVel.PatientManagement.Model
{
    /// <summary>
    /// Fixed values of patient management.
    /// </summary>
    public static class PatientManagementConstants
    {
        /// <summary>
        /// The letters of a two-letter region code, indexed by digit of the base-26 region number.
        /// </summary>
        public static readonly char[] RegionCodeLookUp = "ABCDEFGHIJKLMNOPQRSTUVWXYZ".ToCharArray();
    }
}
