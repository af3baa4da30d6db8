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
    }
}
