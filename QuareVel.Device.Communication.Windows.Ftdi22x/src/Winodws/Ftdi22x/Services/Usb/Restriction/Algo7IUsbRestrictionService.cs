/*
 * Supplies the restriction rule for Algo7I converters. It pairs the Algo7I EEPROM description with
 * the Algo7I configuration section, and the base class fills in that section's USB location allow
 * list and caches the rule.
 */
using System.Threading.Tasks;
using QuareVel.Device.Communication.Winodws.Ftdi22x.Contracts.Services;
using QuareVel.Device.Communication.Winodws.Ftdi22x.Model;

namespace QuareVel.Device.Communication.Winodws.Ftdi22x.Services.Usb.Restriction
{
    public class Algo7IUsbRestrictionService : ConfigurationBaseUsbRestrictionService, IProvideUsbRestrictionService
    {
        protected override Task<FTDIUsbRestrictionConfiguration> GetConfigurationRule()
        {
            var configuration = new FTDIUsbRestrictionConfiguration
            (
                ftdiUsbDeviceType: FtdiEpromDescription.Algo7I,
                loaderSection: Algo7IUsbConfiguration.SectionName
            );

            return Task.FromResult(configuration);
        }
    }
}
