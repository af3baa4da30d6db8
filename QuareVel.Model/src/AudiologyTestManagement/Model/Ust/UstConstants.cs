namespace QuareVel.AudiologyTestManagement.Model.Ust
{
    /// <summary>
    /// Defines the Noise masking mode
    /// </summary>
    public enum MaskingModeEnum
    {
        /// <summary>
        /// Mask mode off
        /// </summary>
        maskOff,

        /// <summary>
        /// Mask contra
        /// </summary>
        maskContra,

        /// <summary>
        /// Mask ipsi
        /// </summary>
        maskIpsi
    }

    /// <summary>
    /// Identifies the speech audiogram symbols.
    /// </summary>
    public enum SpeechAudiogramSymbols{
        /// <summary>
        /// Z lower left unmasked ear
        /// </summary>
        z_ll,

        /// <summary>
        /// Z lower right unmaskd ear
        /// </summary>
        z_kl,

        /// <summary>
        /// Z higher left unmasked ear
        /// </summary>
        z_ff_o_hg,

        /// <summary>
        /// Z higher right unmasked ear
        /// </summary>
        z_ff_m_hg,

        /// <summary>
        /// N lower left masked ear
        /// </summary>
        w_ll,

        /// <summary>
        /// N lower right masked ear
        /// </summary>
        w_kl,

        /// <summary>
        /// N higher left masked ear
        /// </summary>
        w_ff_o_hg,

        /// <summary>
        /// N higher right masked ear
        /// </summary>
        w_ff_m_hg,

        /// <summary>
        /// No audiogram test result (only for zip files)
        /// </summary>
        speech_no_symbol
    }

    /// <summary>
    /// Specifies the test categories.
    /// </summary>
    public enum SpeechTestCategories
    {
        /// <summary>
        /// Standard speech in noise test
        /// </summary>
        standard = 1,

        /// <summary>
        /// New Hearing Screening Model (HSM) test
        /// </summary>
        hsm = 2,

        /// <summary>
        /// Speech in noise Test supporting dichotic tests
        /// </summary>
        dichotic = 3,
        
        /// <summary>
        /// Standard speech in noise test supporting spondees
        /// </summary>
        us_spondees = 4,

        /// <summary>
        /// Standard speech in noise with word-list
        /// </summary>
        us_wordlist = 5,

        /// <summary>
        /// Live speech (external sound source) SUN live test
        /// </summary>
        ust_livespeech = 6,

        /// <summary>
        /// SUN test with CD Player as sound source
        /// </summary>
        ust_cdplayer = 7,

        /// <summary>
        /// Standard speech test for Netherlands supporting spondees
        /// </summary>
        ust_dutch_nva_test = 8
    }
}
