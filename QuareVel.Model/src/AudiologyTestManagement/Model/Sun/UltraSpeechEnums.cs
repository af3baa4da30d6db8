namespace QuareVel.AudiologyTestManagement.Model.Sun
{
    /// <summary>
    /// Specifies the type of sun test result.
    /// </summary>
    public enum SunTestResult
    {
        /// <summary>
        /// None to show
        /// </summary>
        None = 0,
        
        /// <summary>
        /// Speaker was able to identify the word
        /// </summary>
        ValidResponse = 13175,

        /// <summary>
        /// Speaker was not able to identify the word
        /// </summary>
        InvalidResponse = 30583,
    }

    /// <summary>
    /// Specifies the sun character set id.
    /// </summary>
    public enum SunCharacterSetId
    {
        /// <summary>
        /// Default characterSetID
        /// </summary>
        Latin = 0,

        /// <summary>
        /// Greek characterSetID
        /// </summary>
        Greek = 1,

        /// <summary>
        /// Parsi characterSetID
        /// </summary>
        Farsi = 2,

        /// <summary>
        /// Hindi characterSetID
        /// </summary>
        Hindi = 3,

        /// <summary>
        /// Russian characterSetID
        /// </summary>
        Russian = 4
    }

    /// <summary>
    /// Specifies the sun language id.
    /// </summary>
    public enum SunLanguageId
    {
        /// <summary>
        /// No language ID
        /// </summary>
        Default = 0,

        /// <summary>
        /// 'de'
        /// </summary>
        German = 25701,

        /// <summary>
        /// 'it'
        /// </summary>
        Italian = 26996,

        /// <summary>
        /// 'am'
        /// </summary>
        EnglishUs = 24941,

        /// <summary>
        /// 'fr'
        /// </summary>
        French = 26226,

        /// <summary>
        /// 'es'
        /// </summary>
        Spanish = 25971,

        /// <summary>
        /// 'ru'
        /// </summary>
        Russian = 29301,

        /// <summary>
        /// 'hi'
        /// </summary>
        Hindi = 26729
    }

    /// <summary>
    /// Specifies the sun level mode.
    /// </summary>
    public enum SunLevelMode
    {
        /// <summary>
        /// Sun test adaptive mode
        /// </summary>
        Adaptive = 0,

        /// <summary>
        /// Sun test fixed mode
        /// </summary>
        Fixed = 1
    }
}
