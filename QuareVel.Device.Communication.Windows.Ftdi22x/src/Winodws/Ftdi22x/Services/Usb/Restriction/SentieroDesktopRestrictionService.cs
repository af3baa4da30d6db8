/*
 * Supplies the restriction rule for Sentiero Desktop converters. It pairs that EEPROM description
 * with the Sentiero Desktop configuration section, and the base class loads the section's USB
 * location allow list into the rule once.
 */
using System.Threading.Tasks;
using QuareVel.Device.Communication.Winodws.Ftdi22x.Contracts.Services;
using QuareVel.Device.Communication.Winodws.Ftdi22x.Model;

namespace QuareVel.Device.Communication.Winodws.Ftdi22x.Services.Usb.Restriction
{
    public class SentieroDesktopRestrictionService : ConfigurationBaseUsbRestrictionService, IProvideUsbRestrictionService
    {
        protected override Task<FTDIUsbRestrictionConfiguration> GetConfigurationRule()
        {
            var configuration = new FTDIUsbRestrictionConfiguration
            (
                ftdiUsbDeviceType: FtdiEpromDescription.SentieroDesktop,
                loaderSection: SentieroDesktopUsbConfiguration.SectionName
            );

            return Task.FromResult(configuration);
        }
    }
}
