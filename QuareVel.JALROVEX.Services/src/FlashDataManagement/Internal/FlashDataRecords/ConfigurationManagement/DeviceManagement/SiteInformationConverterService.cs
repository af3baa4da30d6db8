using QuareVel.JALROVEX.Model.FlashDataRecords.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement;
using QuareVel.InstrumentManagement.Model;
using QuareVel.PatientManagement.Model;
using QuareVel.SiteManagement.Model;

namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement
{
    /// <summary>
    /// The site information converter service.
    /// </summary>
    internal class SiteInformationConverterService : IConvertSiteInformationService
    {
        /// <summary>
        /// Converts from device to the specific device configuration Flash record.
        /// </summary>
        /// <param name="site">
        /// Site instance to convert <see cref="Site"/>.
        /// </param>
        /// <param name="deviceConfigurationFLashRecord">
        /// Flash record used to receive converted values <see cref="DeviceConfigurationFlashRecord"/>.
        /// </param>
        public void ConvertToFlash(
            Site site,
            DeviceConfigurationFlashRecord deviceConfigurationFLashRecord)
        {
            // There are no null checks here, so a null site or record throws
            // NullReferenceException.
            deviceConfigurationFLashRecord.SiteId = site.Id;
            deviceConfigurationFLashRecord.SiteName = site.Name;
        }

        /// <summary>
        /// Builds a site from the record. A missing id or a blank name leaves that property at
        /// Site's default.
        /// </summary>
        public Site ConvertFromFlash(
            DeviceConfigurationFlashRecord deviceConfigurationFLashRecord)
        {
            var site = new Site();

            if (deviceConfigurationFLashRecord.SiteId != null)
            {
                site.Id = deviceConfigurationFLashRecord.SiteId.Value;
            }

            if (!string.IsNullOrWhiteSpace(deviceConfigurationFLashRecord.SiteName))
            {
                site.Name = deviceConfigurationFLashRecord.SiteName;
            }

            return site;
        }
    }
}
