/*
 * Collects the users configured for a device from an optional instrument identifier, optional site
 * information and required configuration capabilities. The users come back as a business result of
 * User entities. Unlike the facility collector, it takes no client, and the asynchronous form adds
 * a cancellation token.
 */
using QuareVel.Dto;
using QuareVel.InstrumentManagement.Contracts.Model;
using QuareVel.UserManagement.Model;

namespace QuareVel.DeviceConfigurationSynchronization.Services.Users
{
    public interface ICollectDeviceUserConfigurationService
    {
        DtoBusinessResultEntities<User> Get(Guid? instrumentId,
                                            IProvideSiteInformation? deviceSiteInformation,
                                            IProvideDeviceConfigurationCapabilities deviceConfigurationCapabilities);

        Task<DtoBusinessResultEntities<User>> GetAsync(Guid? instrumentId,
                                                       IProvideSiteInformation? deviceSiteInformation,
                                                       IProvideDeviceConfigurationCapabilities deviceConfigurationCapabilities,
                                                       CancellationToken cancellationToken);
    }
}
