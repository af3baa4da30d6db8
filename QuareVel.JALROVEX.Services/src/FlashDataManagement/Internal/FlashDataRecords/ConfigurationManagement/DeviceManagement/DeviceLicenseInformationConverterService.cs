using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Model.FlashDataRecords.LicenseManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement;

namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.DeviceManagement
{
    /// <summary>
    ///     ASIO service for converting license information flash record medical ASAG instrument.
    /// </summary>
    internal class DeviceLicenseInformationConverterService : IConvertDeviceLicenseInformationFlashRecordService
    {
        /// <summary>
        ///     Convert the Flash records to device data model.
        /// </summary>
        /// <param name="licenseInformationFlashRecord">The Flash records.</param>
        /// <returns>
        ///     An instance containing the data model.
        /// </returns>
        public IEnumerable<License> Convert(IEnumerable<LicenseInformationFlashRecord> licenseInformationFlashRecord)
        {
            var convertedLicenses = new ConcurrentBag<License>();
            foreach (var license in licenseInformationFlashRecord)
            {
                var convertedLicense = Convert(license);

                if (convertedLicense != null)
                {
                    convertedLicenses.Add(convertedLicense);
                }
            }

            return convertedLicenses.ToArray();
        }

        /// <summary>
        ///     Convert the Flash records to device data model.
        /// </summary>
        /// <param name="licenseFlashRecord">The Flash records.</param>
        /// <returns>
        ///     An instance containing the data model.
        /// </returns>
        private License Convert(LicenseInformationFlashRecord licenseFlashRecord)
        {
            if (licenseFlashRecord == null)
            {
                throw new ArgumentNullException(nameof(licenseFlashRecord));
            }

            var license = new License
                          {
                              HasCommunicationLicense = ((licenseFlashRecord.BasicLicense >> 30) & 0x01) == 0x01,
                              HasModemLicense = ((licenseFlashRecord.BasicLicense >> 14) & 0x01) == 0x01
                          };

            if (!string.IsNullOrWhiteSpace(licenseFlashRecord.InstalledModules))
            {
                // The \G lookbehind splits the string after every 4 characters, so "AAAABBBBCC"
                // gives "AAAA", "BBBB", "CC". A trailing empty element can appear when the length
                // is an exact multiple.
                license.InstalledModules =
                    Regex.Split(licenseFlashRecord.InstalledModules, "(?<=\\G.{4})", RegexOptions.Singleline);
            }

            if (!string.IsNullOrWhiteSpace(licenseFlashRecord.SupportedModules))
            {
                // The same chunking as above, using 12-character groups for supported modules.
                license.SupportedModules =
                    Regex.Split(licenseFlashRecord.SupportedModules, "(?<=\\G.{12})", RegexOptions.Singleline);
            }

            // set installation date from timestamp, if it available and set
            if (licenseFlashRecord.InstalledLicenseTimestamp > 0)
            {
                // The timestamp is seconds since the Unix epoch. The resulting DateTime has Kind
                // Unspecified, not Utc; for example, 86400 gives 1970-01-02.
                license.InstallationDate = new DateTime(1970, 1, 1, 0, 0, 0 /* Seconds */)
                    .AddSeconds(licenseFlashRecord.InstalledLicenseTimestamp);
            }

            return license;
        }
    }
}
