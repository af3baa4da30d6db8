/*
 * Declares deriving CommonDeviceSettings from a device's manufacturer information in one blocking
 * call with no cancellation.
 */
using QuareVel.InstrumentManagement.Contracts.Model;
using QuareVel.InstrumentManagement.Model.Platform;

namespace QuareVel.InstrumentManagement.Contracts.Services;

public interface IProvideCommonDeviceConfigurationService
{
    CommonDeviceSettings Get(IProvideManufacturerInformation deviceManufacturerInformation);
}
