namespace QuareVel.AudiologyTestManagement.Model
{
    /// <summary>
    /// Specifies the device the test is performed on. There exist two types of devices: Loudspeakers (Open Field) and Ears (Headphones).
    /// Loudspeakers and Ears are excluding each other, that's why just one of those two group values can be set.
    /// Each device type can be addressed singularly or both devices can be addressed.
    /// </summary>
    public enum TestObject : short
    {
        /// <summary>
        ///  No test object selected.
        /// </summary>
        None = 0,

        /// <summary>
        /// The test is placed at the left ear.
        /// </summary>
        LeftEar = 1,

        /// <summary>
        /// The test is placed at the right ear.
        /// </summary>
        RightEar = 2,

        /// <summary>
        /// The test is placed at both ears.
        /// </summary>
        BothEars = 3
    }
}
