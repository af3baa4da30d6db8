using QuareVel.ApplicationManagement.Model;
using QuareVel.DataExchange.Model.DataExchangeResultSets;
using QuareVel.Dto;
using QuareVel.Dto.InstrumentManagement;
using QuareVel.InstrumentManagement.Contracts.Model;

namespace QuareVel.DeviceConfigurationSynchronization.Services
{
    /// <summary>
    /// Acquires device configuration from the connected device.
    /// </summary>
    /// <typeparam name="T">Device client.</typeparam>
    public interface IAcquireDeviceConfigurationService<in T> where T : IClient
    {
        /// <summary>
        /// Acquire connected device entire configuration.
        /// </summary>
        /// <param name="client">Configured device client.</param>
        /// <param name="applicationPlatform">Application platform.</param>
        /// <param name="dtoInstrumentRegistrationInformation">Device registration information.</param>
        /// <param name="manufacturerInformation">Device vendor and manufacturer information.</param>
        /// <param name="instrumentId">Registered device identifier.</param>
        /// <param name="siteAssignmentInformation">Device's site assignment information.</param>
        /// <param name="deviceConfigurationCapabilities">Device's configuration capabilities set.</param>
        /// <param name="localizationCapabilities">Device's localization capabilities set.</param>
        /// <param name="cancellationToken">Cancellation token support.</param>
        /// <returns>Acquire configuration result.</returns>
        Task<DtoBusinessResultEntity<IDataExchangeResultSet>> GetAsync(T client,
                                                                       ApplicationDevicePlatform? applicationPlatform,
                                                                       DtoInstrumentUsersAndFacilitiesLoadResult dtoInstrumentRegistrationInformation,
                                                                       IProvideManufacturerInformation manufacturerInformation,
                                                                       Guid? instrumentId,
                                                                       IProvideSiteInformation? siteAssignmentInformation,
                                                                       IProvideDeviceConfigurationCapabilities deviceConfigurationCapabilities,
                                                                       IProvideLocalizationInformation? localizationCapabilities,
                                                                       CancellationToken cancellationToken);    
    }
}
