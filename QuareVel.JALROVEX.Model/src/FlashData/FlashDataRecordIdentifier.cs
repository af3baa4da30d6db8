/*
 * Record type codes for the ushort RecordIdentifier of IFlashDataRecord and the ushort key of
 * IFlashData.Get; every value fits in 16 bits, the largest being 0xD100. Test and preset records
 * sit in the 0x80xx range, and the others are spread below and above it.
 */
namespace QuareVel.JALROVEX.Model.FlashData
{
    public enum FlashDataRecordIdentifier
    {
        /// <summary>
        /// Zero, so a default-initialised identifier reads as Empty.
        /// </summary>
        Empty = 0x00,
        AbrScreeningRecord = 0x80CC,
        /// <summary>
        /// Shares 0x80CF with PresetAbr, as DpoaeScreeningPreset shares 0x80DF with PresetDpoae;
        /// aliases compare equal, and ToString returns one of the names without saying which.
        /// </summary>
        AbrScreeningPreset = 0x80CF,
        AssrScreeningPreset = 0x8089,
        AepsScreeningPreset = 0x808A,
        DpoaeScreeningRecord = 0x80DD,
        DpoaeScreeningPreset = 0x80DF,
        TeoaeScreeningRecord = 0x80EE,
        UserRecord = 0x20FF,
        UserProfile = 0x7900,
        RaceType = 0x7901,
        FacilityRecord = 0xA100,
        LocationTypeRecord = 0xA200,
        PatientRecord = 0x7100,
        RiskIndicatorRecord = 0x7800,
        RiskIndicatorAssociationRecord = 0x7810,
        PredefinedCommentRecord = 0x7400,
        FreeTextCommentRecord = 0x7500,
        PredefinedCommentAssociationRecord = 0x7600,
        PatientFieldSetupRecord = 0xA050,
        PatientFieldSetupRecordNoTracking = 0xA051,
        InstrumentConfiguration = 0xA060,
        InstrumentInformation = 0x7700,
        LicenseInformation = 0xD000,
        PresetAbr = 0x80CF,
        PresetDpoae = 0x80DF,
        PresetTeoae = 0x80EF,
        DpoaeQuickRecord = 0x80A2,
        DpoaeDiagnosticRecord = 0x80A0,
        DpoaeFineStructureRecord = 0x80A1,
        DpoaeThresholdRecord = 0x80AA,
        MagicScreenRecord = 0x80D0,
        ReflexLatencyRecord = 0x80B0,
        EReflexRecord = 0x80B1,
        MagicAudioRecord = 0x80BD,
        SunRecord = 0x80CB,
        TeoaeQuickRecord = 0x80E0,
        TeoaeDiagnosticRecord = 0x80E1,
        /// <summary>
        /// PtaRecord and AudiogramRecord are both 0x80BE, so they cannot be told apart once
        /// converted to a number.
        /// </summary>
        PtaRecord = 0x80BE,
        AudiogramRecord = 0x80BE,
        AbrRecord = 0x80CE,
        AlgoAbrRecord = 0x80D4,
        QuickAbrRecord = 0x80C7,
        EAbrRecord = 0x80D8,
        ECochGRecord = 0x80C0,
        /// <summary>
        /// AbrJewettRecord at 0x7200 lies outside the 0x80xx test block.
        /// </summary>
        AbrJewettRecord = 0x7200,
        AssrRecord = 0x80C1,
        AssrQuickRecord = 0x8088,
        UstRecord = 0x80CA,
        LiveSpeechRecord = 0x80D2,
        CdPlayerRecord = 0x80D3,
        MatchRecord = 0x80CD,
        MausRecord = 0x80DE,
        EtfNonPerforatedRecord = 0x80C2,
        EtfPerforatedRecord = 0x80C3,
        EtfPatulousRecord = 0x80C4,
        TympRecord = 0x80C5,
        ReflexRecord = 0x80C6,
        ReflexDecayRecord = 0x80C8,
        MireRecord = 0x80D1,
        BasdRecord = 0x80BA,
        PatientStatusRecord = 0xD100,
        PatientScreeningInformation = 0x7820,
        MessageOfTheDayRecord = 0x5001,
        IgnoreMeRecord = 0x6666,
    }
}
