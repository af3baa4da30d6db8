namespace QuareVel.AudiologyTestManagement.Model.Magic.Audio
{
    /// <summary>
    /// Provides threshold results for magic audio test objects.
    /// </summary>
    public enum MagicSingleTestResult
    {
        /// <summary>
        /// No test Result
        /// </summary>
        None = 0,

        /// <summary>
        /// Following the last presentation the patient raised the button.
        /// </summary>
        ValidResponse = 0xAA,

        /// <summary>
        /// Following the last presentation the patient didn´t raise the button.
        /// </summary>
        InvalidResponse = 0xBB,

        /// <summary>
        /// Administration of test incomplete, waiting for additional presentation level.
        /// </summary>
        Incomplete = 0xCC,
    }

    /// <summary>
    /// Defines the Audiogram test result that have to display on the UI.
    /// </summary>
    public enum AudiogramThresholdResult : short
    {
        /// <summary>
        /// Right ear and test is air conduction (white) mask is off.
        /// </summary>
        AirConductRight = 0,

        /// <summary>
        /// Left ear and test is air conduction (white) mask is off.
        /// </summary>
        AirConductLeft = 1,

        /// <summary>
        /// Right ear and test is air conduction (white) mask is on.
        /// </summary>
        AirConductRightMask = 2,

        /// <summary>
        /// Left ear and test is air conduction (white) mask is on.
        /// </summary>
        AirConductLeftMask = 3,

        /// <summary>
        /// Right ear and test is bone conduction (white) mask is off.
        /// </summary>
        BoneConductRightMastoid = 4,

        /// <summary>
        /// Left ear and test is bone conduction (white) mask is off.
        /// </summary>
        BoneConductLeftMastoid = 5,

        /// <summary>
        /// Right ear and test is bone conduction (white) mask is on.
        /// </summary>
        BoneConductRightMastoidMask = 6,

        /// <summary>
        /// Left ear and test is bone conduction (white) mask is on.
        /// </summary>
        BoneConductLeftMastoidMask = 7,

        /// <summary>
        /// Right device and test is bone conduction (black) mask is on.
        /// </summary>
        BoneConductRightForeheadMask = 8,

        /// <summary>
        /// Left ear and test is bone conduction (black) mask is on.
        /// </summary>
        BoneConductLeftForeheadMask = 9,

        /// <summary>
        /// Forehead and test is bone conduction (black) mask is off.
        /// </summary>
        BoneConductForehead = 10,

        /// <summary>
        /// Air conduction not heard
        /// </summary>
        AirConductRightNotHeard = 11,

        /// <summary>
        /// Air conduction not heard
        /// </summary>
        AirConductLeftNotHeard = 12,

        /// <summary>
        /// Air conduction masked not heard
        /// </summary>
        AirConductRightMaskNotHeared = 13,

        /// <summary>
        /// Air conduction not heard
        /// </summary>
        AirConductLeftMaskNotHeard = 14,

        /// <summary>
        /// Right ear and test is bone conduction (white) mask is off not heard
        /// </summary>
        BoneConductRightMastoidNotHeard = 15,

        /// <summary>
        /// Left ear and test is bone conduction (white) mask is off not heard 
        /// </summary>
        BoneConductLeftMastoidNotHeard = 16,

        /// <summary>
        /// Right ear and test is bone conduction (white) mask is on not heard
        /// </summary>
        BoneConductRightMastoidMaskNotHeard = 17,

        /// <summary>
        /// Left ear and test is bone conduction (white) mask is on not heard
        /// </summary>
        BoneConductLeftMastoidMaskNotHeard = 18,

        /// <summary>
        /// Right device and test is bone conduction (black) mask is on not heard
        /// </summary>
        BoneConductRightForeheadMaskNotHeard = 19,

        /// <summary>
        /// Left ear and test is bone conduction (black) mask is on not heard
        /// </summary>
        BoneConductLeftForeheadMaskNotHeard = 20,

        /// <summary>
        /// Forehead and test is bone conduction (black) mask is off not heard
        /// </summary>
        BoneConductForeheadNotHeard = 21,

        /// <summary>
        /// NotHeared
        /// </summary>
        NotHeard = 22,

        /// <summary>
        /// Right not heard
        /// </summary>
        NotHeardRight = 23,

        /// <summary>
        /// Left not heard
        /// </summary>
        NotHearedLeft = 24,

        /// <summary>
        /// Right classical speaker audiogram (blue)
        /// </summary>
        LoudspeakerRight = 25,

        /// <summary>
        /// Left classical speaker audiogram (red)
        /// </summary>
        LoudspeakerLeft = 26,

        /// <summary>
        /// Both classical speaker audiogram (violet)
        /// </summary>
        LoudspeakerBoth = 27,

        /// <summary>
        /// Rrght classical speaker audiogram (blue) not heared
        /// </summary>
        LoudspeakerRightNotHeard = 28,

        /// <summary>
        /// Left classical speaker audiogram (red) not heared
        /// </summary>
        LoudspeakerLeftNotHeard = 29,

        /// <summary>
        /// Both classical speaker audiogram (violet) not heared
        /// </summary>
        LoudspeakerBothNotHeard = 30,

        /// <summary>
        /// Right and test is bone conduction (white) mask is off  iso
        /// </summary>
        BoneConductRightMastoidIso = 31,

        /// <summary>
        /// Left ear and test is bone conduction (white) mask is off  iso
        /// </summary>
        BoneConductLeftMastoidIso = 32,

        /// <summary>
        /// Right ear and test is bone conduction (white) mask is on iso
        /// </summary>
        BoneConductRightMastoidMaskIso = 33,

        /// <summary>
        /// Left ear and test is bone conduction (white) mask is on  iso
        /// </summary>
        BoneConductLeftMastoidMaskIso = 34,

        /// <summary>
        /// Black type arrow up
        /// </summary>
        ArrowUpBlack = 35,

        /// <summary>
        /// Red type arrow up
        /// </summary>
        ArrowUpRed = 36,

        /// <summary>
        /// Blue type arrow up
        /// </summary>
        ArrowUpBlue = 37,

        /// <summary>
        /// Red, red plus loudpeaker test
        /// </summary>
        UclRight = 38,

        /// <summary>
        /// Blue, blue plus loudpeaker test
        /// </summary>
        UclLeft = 39,

        /// <summary>
        /// Magenta, magenta plus loudpeaker test
        /// </summary>
        UclBoth = 40,

        /// <summary>
        /// Right and test is bone conduction (white) mask is off  iso not heard
        /// </summary>
        BcRMastoidNotHeardIso = 41,

        /// <summary>
        /// Left ear and test is bone conduction (white) mask is off  iso not heard
        /// </summary>
        BcLMastoidNotHeardIso = 42,

        /// <summary>
        /// Right ear and test is bone conduction (white) mask is on iso not heard
        /// </summary>
        BcRMastoidMaskNotHeardIso = 43,

        /// <summary>
        /// Left ear and test is bone conduction (white) mask is on  iso not heard
        /// </summary>
        BcLMastoidMaskNotHeardIso = 44,
        // Symbols that the Noah audiogram export names.
        InsertPhoneResponse = 45,
        MaskingShiftNoResponse = 46,
        StapediusInsertResponse = 47,
        StapediusAirResponse = 48,
        BoneShiftNoResponse = 49,
        BothToneBCNoResponse = 50,
        BothBCMaskableNoResponse = 51,
        BoneTest = 52,
        PlateauA = 53,
        PlateauB = 54,
        NoResponseB = 55,
        InsertNoResponse = 56,
        InsertTubePossiblePerforation = 57,
        InsertTubeNoResponse = 58,
        InsertTubeExternalEarResponse = 59,
        StapediusInsertNoResponse = 60,
        StapediusNoResponse = 61,
        StapediusTubeNoResponse = 62,
        ForeheadBoneNoResponse = 63,
        ForeheadBoneMaskedNoResponse = 64,
        FreeFieldNoResponse = 65,
        ForeheadBoneResponse = 66,
        ForeheadBoneMaskedResponse = 67,
        StapediusTubeResponse = 68
    }
}
