namespace QuareVel.JALROVEX.Model.DeviceManagement
{
    /// <summary>
    /// Most device codes lie between 0x7500 and 0x7666. EchoScreenClassicInstrument is 0x457, far
    /// outside that range. Unknown is 0.
    /// </summary>
    public enum DeviceType
    {
        Unknown = 0,
        Algo7I = 0x7666,
        QScreen = 0x7604,
        AccuScreenFeatureInstrument = 0x7500,
        Senti = 0x7501,
        Sentiero = 0x7502,
        SentieroScreen = 0x7530,
        AccuScreenBasicInstrument = 0x7503,
        AccuScreenDockingStationWithWirelessModem = 0x7504,
        SentiPlus = 0x7505,
        SentieroAdvanced = 0x7506,
        CaliPro = 0x7507,
        /// <summary>
        /// 0x750F comes after 0x750E in code order, even though it is listed beside CaliPro.
        /// </summary>
        CaliProT = 0x750f,
        Vero = 0x7508,
        Vero2 = 0x7509,
        /// <summary>
        /// 0x7512 follows the 0x7510 and 0x7511 entries listed further down.
        /// </summary>
        VeroFlex = 0x7512,
        Vera = 0x750A,
        AlphaOaePlus = 0x750B,
        AlphaOae = 0x750C,
        SentieroPlus = 0x750D,
        SentieroTymp = 0x750E,
        SentieroTympScreen = 0x7531,
        SentieroAbrScreen = 0x7532,
        AlphaAudPta3 = 0x7510,
        AlphaAudPta4 = 0x7511,
        BiologicAudX = 0x7600,
        BiologicAudXPro = 0x7601,
        BiologicAudXProFlex = 0x7602,
        BiologicNavProOne = 0x7603,
        /// <summary>
        /// The wireless modems use 0x7526 to 0x7528.
        /// </summary>
        WirelessModemAccuScreen = 0x7526,
        WirelessModemSentieroAdvanced = 0x7527,
        WirelessModemEchoScreen = 0x7528,
        EchoScreenClassicInstrument = 0x457,
        GnoAccuScreenBasicGeneration2 = 0x7700, // free value: its firmware code is not in the repository
        GnoAccuScreenFeatureGeneration2 = 0x7701, // free value: its firmware code is not in the repository
        BiologicSentieroGeneration3 = 0x7702, // free value: its firmware code is not in the repository
        BiologicSentieroGeneration3ProOae = 0x7703, // free value: its firmware code is not in the repository
        BiologicSentieroGeneration3ProPoae = 0x7704, // free value: its firmware code is not in the repository
        BiolgicAccuScreenGeneration3 = 0x7705, // free value: its firmware code is not in the repository
        QuareVelSentieroGeneration3 = 0x7706, // free value: its firmware code is not in the repository
        QuareVelSentieroGeneration3ProOae = 0x7707, // free value: its firmware code is not in the repository
        QuareVelSentieroGeneration3ProPoae = 0x7708, // free value: its firmware code is not in the repository
        QuareVelSentieroGeneration3ProBoth = 0x7709, // free value: its firmware code is not in the repository
        GnoSentieroGeneration3 = 0x770A, // free value: its firmware code is not in the repository
        ZalrorioAccuScreenGeneration3 = 0x770B, // free value: its firmware code is not in the repository
        ZalrorioSentieroGeneration3ProBoth = 0x770C, // free value: its firmware code is not in the repository
        ZalrorioSentieroGeneration3ProOae = 0x770D, // free value: its firmware code is not in the repository
        ZalrorioSentieroGeneration3ProPoae = 0x770E, // free value: its firmware code is not in the repository
        AlvadexSentieroGeneration3 = 0x770F, // free value: its firmware code is not in the repository
        AlvadexSentieroGeneration3ProOae = 0x7710, // free value: its firmware code is not in the repository
        AlvadexSentieroGeneration3ProPoae = 0x7711, // free value: its firmware code is not in the repository
        FortunaAccuScreenGeneration3 = 0x7712, // free value: its firmware code is not in the repository
    }
}
