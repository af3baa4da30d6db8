/*
 * Collects facility information for a device from its client, its registered instrument
 * identifier, optional site information and its configuration capabilities. The results come back
 * as a business result wrapping facility DTOs. The synchronous and asynchronous forms take the
 * same inputs, and the asynchronous form adds a cancellation token.
 */
using QuareVel.Dto;
using QuareVel.Dto.SiteFacilityManagement;
using QuareVel.InstrumentManagement.Contracts.Model;

namespace QuareVel.DeviceConfigurationSynchronization.Services.Facilities
{
    public interface ICollectDeviceFacilityLocationTypeService
    {
        /// <summary>
        /// Both the instrument identifier and the site information are nullable, while the client
        /// and the capabilities are not.
        /// </summary>
        DtoBusinessResultEntities<DtoDeviceFacilityInformation> Get(
                                        IClient client,
                                        Guid? registeredInstrumentId,                                        
                                        IProvideSiteInformation? deviceSiteInformation,
                                        IProvideDeviceConfigurationCapabilities deviceConfigurationCapabilities
                                    );


        Task<DtoBusinessResultEntities<DtoDeviceFacilityInformation>> GetAsync(
                                        IClient client,
                                        Guid? registeredInstrumentId,
                                        IProvideSiteInformation? deviceSiteInformation,
                                        IProvideDeviceConfigurationCapabilities deviceConfigurationCapabilities,
                                        CancellationToken cancellationToken
                                    );
    }
}
