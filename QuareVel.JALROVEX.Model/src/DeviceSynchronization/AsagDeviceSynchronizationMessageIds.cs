/*
 * Publishes fixed Guid identifiers for device synchronization messages: one category id and five
 * message ids. They cover failed patient data download, failed storage, failed configuration
 * upload, overall synchronization failure and urgent firmware updates.
 */
using System;

namespace QuareVel.JALROVEX.Model.DeviceSynchronization
{
    public static class AsagDeviceSynchronizationMessageIds
    {
        /// <summary>
        /// Each getter parses its literal again on every access. Guid is a value type, so repeated
        /// reads still compare equal.
        /// </summary>
        public static Guid CategoryId { get { return Guid.Parse("E327F060-09A0-425E-98DA-2FF6FABF8215"); } }

        public static Guid PatientDataDownloadFailed { get { return Guid.Parse("C42E1493-F8F5-4B35-AECF-8CC255E74B7A"); } }
        public static Guid StorePatientAndTestDataFailed { get { return Guid.Parse("FFF19F76-E713-4686-8880-DDDCFD1B8670"); } }

        public static Guid ConfigurationDataUploadFailed { get { return Guid.Parse("ABC6CB05-443D-4869-957A-B54EC73C2554"); } }

        public static Guid DeviceSynchronizationFailed { get { return Guid.Parse("E985A1BB-B7C5-43E6-85BF-2D59D3E0B4AD"); } }
        
        public static Guid UrgentFirmwareUpdate { get { return Guid.Parse("100B40F1-6C35-49D1-BC6B-EF33379CCE94"); } }
    }
}
