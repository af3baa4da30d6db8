namespace QuareVel.JALROVEX.Model.DeviceManagement
{
    /// <summary>
    /// Device types grouped by maker and product family, as the supported-type and platform
    /// lookups ask for them.
    /// </summary>
    public static class DeviceTypeGroup
    {
        public static readonly DeviceType[] BioLogicDeviceType =
        {
            DeviceType.BiologicAudX, DeviceType.BiologicAudXPro, DeviceType.BiologicAudXProFlex, DeviceType.BiologicNavProOne
        };

        public static readonly DeviceType[] ZalrorioScreenerDeviceTypes =
        {
            DeviceType.Algo7I, DeviceType.EchoScreenClassicInstrument
        };

        public static readonly DeviceType[] OneZalrorio = ZalrorioScreenerDeviceTypes;

        public static readonly DeviceType[] AccuScreenFamilyDeviceType =
        {
            DeviceType.AccuScreenFeatureInstrument, DeviceType.AccuScreenBasicInstrument, DeviceType.AccuScreenDockingStationWithWirelessModem, DeviceType.WirelessModemAccuScreen
        };

        /// <summary>
        /// The types the device information converter reports under the Jaltatec manufacturer.
        /// </summary>
        public static readonly DeviceType[] JaltatecDeviceType =
        {
            DeviceType.AccuScreenFeatureInstrument, DeviceType.AccuScreenBasicInstrument, DeviceType.AccuScreenDockingStationWithWirelessModem,
            DeviceType.AlphaOaePlus, DeviceType.AlphaOae, DeviceType.AlphaAudPta3, DeviceType.AlphaAudPta4
        };

        /// <summary>
        /// The Sentiero family, which shares the Sentiero generation 2 instrument signature.
        /// </summary>
        public static readonly DeviceType[] PathDeviceType =
        {
            DeviceType.Senti, DeviceType.Sentiero, DeviceType.SentiPlus, DeviceType.SentieroAdvanced, DeviceType.SentieroPlus,
            DeviceType.SentieroTymp, DeviceType.SentieroScreen, DeviceType.SentieroTympScreen, DeviceType.SentieroAbrScreen
        };
    }
}
