/*
 * Supplies the fallback restriction rule. It pairs the device kind FtdiType.None with the general
 * FTDI configuration section, and the base class loads that section's USB location allow list into
 * the rule once.
 */
using System.Threading.Tasks;
using QuareVel.Device.Communication.Winodws.Ftdi22x.Contracts.Services;
using QuareVel.Device.Communication.Winodws.Ftdi22x.Model;

namespace QuareVel.Device.Communication.Winodws.Ftdi22x.Services.Usb.Restriction
{
    public class FtdiDefaultUsbRestrictionService : ConfigurationBaseUsbRestrictionService, IProvideUsbRestrictionService
    {
        protected override Task<FTDIUsbRestrictionConfiguration> GetConfigurationRule()
        {
            var configuration = new FTDIUsbRestrictionConfiguration
            (
                ftdiUsbDeviceType: FtdiType.None,
                loaderSection: FtdiConfigurationSettings.SectionName
            );

            return Task.FromResult(configuration);
        }
    }
}
