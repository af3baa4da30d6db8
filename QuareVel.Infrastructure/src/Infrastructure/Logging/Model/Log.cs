/*
 * Holds one logger name string per application area in public static fields. The fields are
 * neither const nor readonly, so any code can reassign a name at runtime, and every reader sees
 * the change.
 */
namespace QuareVel.Infrastructure.Logging.Model
{
    public static class Log
    {
        /// <summary>
        /// Each field's string value, not its C# identifier, is the name callers receive.
        /// </summary>
        public static string Application = "Application";
        public static string Tracking = "Tracking";
        public static string Core = "CoreServices";
        /// <summary>
        /// The value's spelling differs from the field name; code that compares names gets the
        /// value string.
        /// </summary>
        public static string PersistenceLayer = "PersistencyLayer";
        public static string DpoaeScreeningPlugin = "DPOAE.Screening";
        public static string AbrScreeningPlugin = "ABR.Screening";
        public static string TeoaeScreeningPlugin = "TEOAE.Screening";
        public static string DataIntegrationService = "DataIntegrationService";
        public static string PatientManagement = "PatientManagement";
        public static string InstrumentManagement = "InstrumentManagement";
        public static string SiteFacilityManagement = "SiteFacilityManagement";
        public static string DataExchange = "DataExchange";
        public static string UserProfileManagement = "UserProfileManagement";
        public static string SystemConfiguration = "SystemConfiguration";
        public static string TestPlugin = "TestPlugin";
        public static string GdtConfiguration = "GdtConfiguration";
        public static string GdtAssistant = "GdtAssistant";
        public static string AudioScDecrypter = "AudioScDecrypter";
    }
}
