/*
 * Supplies the restriction rule for AccuScreen converters. It pairs the AccuScreen EEPROM
 * description with the AccuScreen configuration section, and the base class loads that section's
 * USB location allow list into the rule once.
 */
using System.Threading.Tasks;
using QuareVel.Device.Communication.Winodws.Ftdi22x.Contracts.Services;
using QuareVel.Device.Communication.Winodws.Ftdi22x.Model;

namespace QuareVel.Device.Communication.Winodws.Ftdi22x.Services.Usb.Restriction
{
    public class AccuScreenUsbRestrictionService : ConfigurationBaseUsbRestrictionService, IProvideUsbRestrictionService
    {
        protected override Task<FTDIUsbRestrictionConfiguration> GetConfigurationRule()
        {
            var configuration = new FTDIUsbRestrictionConfiguration
            (
                ftdiUsbDeviceType: FtdiEpromDescription.AccuScreen,
                loaderSection: AccuScreenUsbConfiguration.SectionName
            );

            return Task.FromResult(configuration);
        }
    }
}
