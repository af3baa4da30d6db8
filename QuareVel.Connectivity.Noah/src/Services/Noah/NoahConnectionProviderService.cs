/*
 * Connects this module to Noah and disconnects it again, mapping Noah's connect result onto
 * ExternalDataSourceConnectionResult. The module id is derived from the registration data on each
 * call, and the events service is handed to Noah with it. Dispose disconnects, so disposing the
 * service also ends the Noah connection.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Himsa.Noah.Modules;
using QuareVel.Connectivity.Noah.Contracts.Services;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Nora.Connectivity.Contracts.Services;
using QuareVel.Nora.Connectivity.Model;

namespace QuareVel.Connectivity.Noah.Services.Noah
{
    /// <summary>
    /// Connects this module to Noah under the module id of its registration, with the event
    /// publishing service answering Noah's questions.
    /// </summary>
    public class NoahConnectionProviderService : IProvideNoahConnectionService, IConnectExternalDataSourceService
    {
        private readonly IProvideNoahApiAccessService _noahModuleApi;
        private readonly IProvideNoahRegistrationInformationService _noahRegistrationInformationService;
        private readonly IPublishNoahEventsService _noahEventsService;

        public NoahConnectionProviderService([NotNull] IProvideNoahApiAccessService noahModuleApi,
            [NotNull] IProvideNoahRegistrationInformationService noahRegistrationInformationService,
            [NotNull] IPublishNoahEventsService noahEventsService)
        {
            if (noahModuleApi == null) throw new ArgumentNullException(nameof(noahModuleApi));
            if (noahRegistrationInformationService == null) throw new ArgumentNullException(nameof(noahRegistrationInformationService));
            if (noahEventsService == null) throw new ArgumentNullException(nameof(noahEventsService));

            _noahModuleApi = noahModuleApi;
            _noahRegistrationInformationService = noahRegistrationInformationService;
            _noahEventsService = noahEventsService;
        }

        public Task<ExternalDataSourceConnectionResult> ConnectAsync(CancellationToken cancellationToken)
        {
            // Runs Connect on a thread-pool thread; the token only prevents the start.
            return Task.Run(Connect, cancellationToken);
        }

        /// <summary>
        /// The module id is built as the tests of this module are found again: manufacturer id in
        /// the high 16 bits, the manufacturer's module id in the low bits.
        /// </summary>
        public ExternalDataSourceConnectionResult Connect()
        {
            var registrationData = _noahRegistrationInformationService.Get();
            // For example, manufacturer 3 and module 5 give (3 << 16) + 5 = 196608 + 5 = 196613.
            // Because the parts are added, a manufacturer module id of 65536 or more would carry
            // into the manufacturer bits, so it has to stay below that.
            var moduleId = (registrationData.ManufacturerId << 16) + registrationData.ManufacturerModuleId;

            // The events service is passed with the id, so Noah calls back through it once the
            // connection is made.
            switch (_noahModuleApi.Connect(moduleId, _noahEventsService))
            {
                case ConnectRes.Success:
                    return ExternalDataSourceConnectionResult.Successful;
                case ConnectRes.AlreadyConnected:
                    return ExternalDataSourceConnectionResult.AlreadyConnected;
                // Every other connect result, including values not listed here, is reported as
                // NotRegistered.
                default:
                    return ExternalDataSourceConnectionResult.NotRegistered;
            }
        }

        public void Disconnect()
        {
            _noahModuleApi.Disconnect();
        }

        /// <summary>
        /// Disposing always ends the Noah connection, whether or not Connect succeeded.
        /// </summary>
        public void Dispose()
        {
            Disconnect();
        }
    }
}
