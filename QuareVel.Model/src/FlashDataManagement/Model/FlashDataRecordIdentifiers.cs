namespace QuareVel.FlashDataManagement.Model
{
    /// <summary>
    /// Defines flash data record identifiers.
    /// </summary>
    public enum FlashDataRecordIdentifiers
    {
        /// <summary>
        /// The empty (no type).
        /// </summary>
        Empty = 0,

        /// <summary>
        /// The ABR screening (Universal Screener) record.
        /// </summary>
        AbrScreeningRecord = 0x80CC,

        /// <summary>
        /// The ABR screening (Universal Screener) preset.
        /// </summary>
        AbrScreeningPreset = 0x80CF,

        /// <summary>
        /// The dpoae screening (Universal Screener) record.
        /// </summary>
        DpoaeScreeningRecord = 0x80DD,

        /// <summary>
        /// The dpoae screening (Universal Screener) preset.
        /// </summary>
        DpoaeScreeningPreset = 0x80DF, 

        /// <summary>
        /// The TEOAE Screening (Universal Screener) record.
        /// </summary>
        TeoaeScreeningRecord = 0x80EE,

        /// <summary>
        /// The user record.
        /// </summary>
        UserRecord = 0x20FF,

        /// <summary>
        /// The user profile.
        /// </summary>
        UserProfile = 0x7900,

        /// <summary>
        /// The facility record.
        /// </summary>
        FacilityRecord = 0xA100,

        /// <summary>
        /// The location type record.
        /// </summary>
        LocationTypeRecord = 0xA200,

        /// <summary>
        /// The patient record.
        /// </summary>
        PatientRecord = 0x7100,

        /// <summary>
        /// The risk indicator record.
        /// </summary>
        RiskIndicatorRecord = 0x7800,

        /// <summary>
        /// The risk indicator association record.
        /// </summary>
        RiskIndicatorAssociationRecord = 0x7810,

        /// <summary>
        /// The predefined comment record.
        /// </summary>
        PredefinedCommentRecord = 0x7400,

        /// <summary>
        /// The free text comment record.
        /// </summary>
        FreeTextCommentRecord = 0x7500,

        /// <summary>
        /// The predefined comment association record.
        /// </summary>
        PredefinedCommentAssociationRecord = 0x7600,

        /// <summary>
        /// The patient field setup record.
        /// </summary>
        PatientFieldSetupRecord = 0xA050,

        /// <summary>
        /// The patient field setup record (no tracking).
        /// </summary>
        PatientFieldSetupRecordNoTracking = 0xA051,

        /// <summary>
        /// The instrument configuration.
        /// </summary>
        InstrumentConfiguration = 0xA060,

        /// <summary>
        /// The instrument information.
        /// </summary>
        InstrumentInformation = 0x7700,

        /// <summary>
        /// The license information.
        /// </summary>
        LicenseInformation = 0xD000,

        /// <summary>
        /// The preset ABR (Universal Screener).
        /// </summary>
        PresetAbr = 0x80CF,

        /// <summary>
        /// The preset dpoae (Universal Screener).
        /// </summary>
        PresetDpoae = 0x80DF,

        /// <summary>
        /// The preset TEOAE (Universal Screener).
        /// </summary>
        PresetTeoae = 0x80EF,

        /// <summary>
        /// The DPOAE quick record.
        /// </summary>
        DpoaeQuickRecord = 0x80A2,

        /// <summary>
        /// The DPOAE diagnostic record.
        /// </summary>
        DpoaeDiagnosticRecord = 0x80A0,

        /// <summary>
        /// The DPOAE fine structure record.
        /// </summary>
        DpoaeFineStructureRecord = 0x80A1,

        /// <summary>
        /// The DPOAE threshold record.
        /// </summary>
        DpoaeThresholdRecord = 0x80AA,

        /// <summary>
        /// The magic screen record.
        /// </summary>
        MagicScreenRecord = 0x80D0,

        /// <summary>
        /// The reflex latency record.
        /// </summary>
        ReflexLatencyRecord = 0x80B0,

        /// <summary>
        /// The reflex record.
        /// </summary>
        EReflexRecord = 0x80B1,

        /// <summary>
        /// The magic audio record.
        /// </summary>
        MagicAudioRecord = 0x80BD,

        /// <summary>
        /// The sun record.
        /// </summary>
        SunRecord = 0x80CB,

        /// <summary>
        /// The TEOAE quick record.
        /// </summary>
        TeoaeQuickRecord = 0x80E0,

        /// <summary>
        /// The TEOAE diagnostic record.
        /// </summary>
        TeoaeDiagnosticRecord = 0x80E1,

        /// <summary>
        /// The PTA record.
        /// </summary>
        PtaRecord = 0x80BE,
        
        /// <summary>
        /// The PTA record.
        /// </summary>
        AudiogramRecord = 0x80BE,

        /// <summary>
        /// The ABR record.
        /// </summary>
        AbrRecord = 0x80CE,

        /// <summary>
        /// The Quick Abr record.
        /// </summary>
        QuickAbrRecord = 0x80C7,

        /// <summary>
        /// The E Abr record.
        /// </summary>
        EAbrRecord = 0x80D8,
        
        /// <summary>
        /// The Electrocochleogram record.
        /// </summary>
        ECochGRecord = 0x80C0,

        /// <summary>
        /// The ABR Jewett record (with Jewett markers).
        /// </summary>
        AbrJewettRecord = 0x7200,

        /// <summary>
        /// The ASSR record.
        /// </summary>
        AssrRecord = 0x80C1,

        /// <summary>
        /// The UST record.
        /// </summary>
        UstRecord = 0x80CA,

        /// <summary>
        /// The UST live speech record.
        /// </summary>
        LiveSpeechRecord = 0x80D2,

        /// <summary>
        /// The UST CD player record.
        /// </summary>
        CdPlayerRecord = 0x80D3,

        /// <summary>
        /// The TEOAE Match record.
        /// </summary>
        MatchRecord = 0x80CD,

        /// <summary>
        /// The Maus record.
        /// </summary>
        MausRecord = 0x80DE,

        /// <summary>
        /// The etf non perforated record.
        /// </summary>
        EtfNonPerforatedRecord = 0x80C2,

        /// <summary>
        /// The etf perforated record.
        /// </summary>
        EtfPerforatedRecord = 0x80C3,

        /// <summary>
        /// The etf patulous record.
        /// </summary>
        EtfPatulousRecord = 0x80C4,

        /// <summary>
        /// The tymp record.
        /// </summary>
        TympRecord = 0x80C5,

        /// <summary>
        /// The reflex record.
        /// </summary>
        ReflexRecord = 0x80C6,

        /// <summary>
        /// The reflex decay record.
        /// </summary>
        ReflexDecayRecord = 0x80C8,

        /// <summary>
        /// The MIRE record.
        /// </summary>
        MireRecord = 0x80D1,

        /// <summary>
        /// The basd record.
        /// </summary>
        BasdRecord = 0x80BA,

        /// <summary>
        /// The patient status record.
        /// </summary>
        PatientStatusRecord = 0xD100,

        /// <summary>
        /// The message of the day record.
        /// </summary>
        MessageOfTheDayRecord = 0x5001,

        /// <summary>
        /// The ignore me record.
        /// </summary>
        IgnoreMeRecord = 0x6666
    }
}
