using System;
using QuareVel.Connectivity.Noah.Contracts.Services;
using QuareVel.Infrastructure.Logging.Contracts.Services;
using QuareVel.Infrastructure.Logging.Model;
using QuareVel.Infrastructure.Logging.Services;

namespace QuareVel.Connectivity.Noah.Services.Noah.Registration
{
    /// <summary>
    /// Provides registration for the module to the Noah application. <para />
    /// The implementation restricted to Noah release >=6.
    /// </summary>
    public class NoahApplicationRegistrationService : INoahApplicationRegistrationService
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataExchange);

        #region - Ctor(s) -

        private readonly IProvideNoahRegistrationInformationService _noahRegistrationInformationService;

        /// <summary>
        /// Initializes a new instance of the <see cref="NoahApplicationRegistrationService"/> class.
        /// </summary>
        /// <param name="noahRegistrationInformationService">An instance of the <see cref="IProvideNoahRegistrationInformationService"/> implementation to use.</param>
        /// <exception cref="System.ArgumentNullException">noahRegistrationInformationService</exception>
        public NoahApplicationRegistrationService(IProvideNoahRegistrationInformationService noahRegistrationInformationService)
        {
            if (noahRegistrationInformationService == null) throw new ArgumentNullException(nameof(noahRegistrationInformationService));

            _noahRegistrationInformationService = noahRegistrationInformationService;
        }

        #endregion

        #region - Implementation of INoahApplicationRegistrationService -

        /// <summary>
        /// Tries to perform version specific registration of the application.
        /// </summary>
        /// <returns>
        /// <c>True</c> in case of successful registration.
        /// </returns>
        public bool TryRegister()
        {
            var result = false;

            try
            {
                // The registration data is cached, so repeated calls reuse the same instance.
                var registrationData = _noahRegistrationInformationService.Get();

                var noahRegistration = new Himsa.Noah.Modules.Registration();
                // Any exception is logged and reported as false, so callers get a result and never
                // an exception.
                result = noahRegistration.RegisterModule(registrationData);
            }
            catch (Exception exception)
            {
                Logger.Error(exception, "Failure while registering module for Noah.");
            }

            return result;
        }

        /// <summary>
        /// Tries to perform version specific unregistration of the application.
        /// </summary>
        /// <returns>
        /// <c>True</c> in case of successful unregistration.
        /// </returns>
        public bool TryUnregister()
        {
            var result = false;

            try
            {
                var registrationData = _noahRegistrationInformationService.Get();

                var noahRegistration = new Himsa.Noah.Modules.Registration();
                // Unregistration identifies the module only by manufacturer id and module id.
                result = noahRegistration.UnRegisterModule(registrationData.ManufacturerId, registrationData.ManufacturerModuleId);
            }
            catch (Exception exception)
            {
                Logger.Error(exception, "Failure while unregistering module for Noah.");
            }

            return result;
        }
        
        #endregion
    }
}
