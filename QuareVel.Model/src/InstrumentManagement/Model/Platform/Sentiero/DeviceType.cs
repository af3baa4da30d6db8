/*
 * Names int codes for device types, most in 0x7500–0x7532 and 0x7600–0x7603 and declared out of
 * numeric order, plus EchoScreenClassicInstrument at 0x457, far below the rest.
 */
namespace QuareVel.InstrumentManagement.Model.Platform.Sentiero
{
    public enum DeviceType
    {
        /// <summary>
        /// Unknown is zero, so default(DeviceType) and an unset field read as Unknown.
        /// </summary>
        Unknown = 0x0000,

        AccuScreenFeatureInstrument = 0x7500,       //29952 
        Senti = 0x7501,                             //29953
        Sentiero = 0x7502,                          //29954
        /// <summary>
        /// SentieroScreen 0x7530 is declared among the 0x750x values but sorts after
        /// WirelessModemEchoScreen 0x7528 by value.
        /// </summary>
        SentieroScreen = 0x7530,                    //30000 
        AccuScreenBasicInstrument = 0x7503,
        AccuScreenDockingStationWithWirelessModem = 0x7504,
        SentiPlus = 0x7505,
        SentieroAdvanced = 0x7506,
        CaliPro = 0x7507,
        CaliProT = 0x750F,
        Vero = 0x7508,
        Vero2 = 0x7509,
        Vera = 0x750a,
        AlphaOaePlus = 0x750b,
        AlphaOae = 0x750c,
        SentieroPlus = 0x750d,
        SentieroTymp = 0x750e,
        SentiDesktopFlex = 0x7512,
        SentieroTympScreen = 0x7531,
        SentieroAbrScreen = 0x7532,
        AlphaAudPta3 = 0x7510,
        AlphaAudPta4 = 0x7511,
        BiologicAudX = 0x7600,
        BiologicAudXPro = 0x7601,
        BiologicAudXProFlex = 0x7602,
        BiologicNavProOne = 0x7603,
        WirelessModemAccuScreen = 0x7526,           //29990
        WirelessModemSentieroAdvanced = 0x7527,     //29991

        WirelessModemEchoScreen = 0x7528,

        EchoScreenClassicInstrument = 0x457

    }
}
