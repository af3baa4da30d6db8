namespace QuareVel.AudiologyTestManagement.Model
{
    /// <summary>
    /// Procedures which can be applied to tests with TestObject.BothEars
    /// </summary>
    public enum AudiologyTestProcedure : short
    {
        /// <summary>
        /// No alternate Procedure will be applied (Do as designed).
        /// </summary>
        Empty = 0,

        /// <summary>
        /// Left ear only (If a test cannot be performed successfully on the right ear, concentrate on the left ear).
        /// </summary>
        LeftOnly = 2,

        /// <summary>
        /// Right ear only (If a test cannot be performed successfully on the left ear, concentrate on the right ear).
        /// </summary>
        RightOnly = 4,

        /// <summary>
        /// Screen left ear first, then screen the right ear.
        /// </summary>
        LeftRightSequential = 8,

        /// <summary>
        /// Screen right ear first, then screen the left ear.
        /// </summary>
        RightLeftSequential = 16,

        /// <summary>
        ///  Screen both ears at the same time.
        /// </summary>
        Simultaneous = 32,
    }
}
