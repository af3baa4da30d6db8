/*
 * Builds the registration record that Noah needs for this module and caches it for the object's
 * lifetime. Get creates the record on first use under a lock and returns that same instance
 * afterwards, so every caller shares one object. The record takes its version from the injected
 * application information and uses fixed manufacturer and data-type settings. The module id, icon
 * executable and display name are chosen by the application's branding.
 */
using System;
using System.Collections.Generic;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.Connectivity.Noah.Contracts.Services;

namespace QuareVel.Connectivity.Noah.Services.Noah.Registration
{
    /// <summary>
    /// Provides information required to register the application within Noah.
    /// </summary>
    public class NoahRegistrationInformationProviderService : IProvideNoahRegistrationInformationService
    {
        #region - Constants -

        /// <summary>
        /// Manufacturer id written into every registration, whatever the branding.
        /// </summary>
        private const int PathManufacturerId = 197;

        /// <summary>
        /// Internal, so other code in this assembly can read it; the two version ids are what the
        /// branding switch stores as ManufacturerModuleId.
        /// </summary>
        internal const int PathModuleVersionId = 2;
        private const int GnoModuleVersionId = 4;

        private const int PathModuleId = 12910594;
        private const int GnoModuleId = 12910596;

        #endregion

        #region - Ctor(s) -

        /// <summary>
        /// Initializes a new instance of the <see cref="NoahRegistrationInformationProviderService"/> class.
        /// </summary>
        /// <param name="applicationSystemInformationService">An instance of the <see cref="IApplicationSystemInformationService" /> implementation to use.</param>
        public NoahRegistrationInformationProviderService(IApplicationSystemInformationService applicationSystemInformationService)
        {
            // Fails at construction rather than on the first Get.
            if (applicationSystemInformationService == null) throw new ArgumentNullException(nameof(applicationSystemInformationService));

            _applicationSystemInformationService = applicationSystemInformationService;
        }

        #endregion

        #region - Implementation of IProvideNoahRegistrationInformationService -

        /// <summary>
        /// Guards only the first creation of the cached record; later reads do not take the lock.
        /// </summary>
        private readonly object _noahRegistrationDataLocker = new object();

        private readonly IApplicationSystemInformationService _applicationSystemInformationService;
        private Himsa.Noah.Modules.RegistrationData _noahRegistrationData;

        /// <summary>
        /// Gets an instance of the <see cref="Himsa.Noah.Modules.RegistrationData" /> class containing relevant registration information.
        /// </summary>
        /// <returns>
        /// An instance of the <see cref="Himsa.Noah.Modules.RegistrationData" /> class.
        /// </returns>
        public Himsa.Noah.Modules.RegistrationData Get()
        {
            // Double-checked: the outer test skips the lock once the record exists, and the inner
            // test stops a thread that waited on the lock from building a second record.
            if (_noahRegistrationData == null)
            {
                lock (_noahRegistrationDataLocker)
                {
                    if (_noahRegistrationData == null)
                    {
                        _noahRegistrationData = CreateNoahRegistrationData();
                    }
                }
            }

            return _noahRegistrationData;
        }

        private Himsa.Noah.Modules.RegistrationData CreateNoahRegistrationData()
        {
            // If this throws, or the null check below fails, nothing is cached, so the next Get
            // tries again.
            var applicationInformation = _applicationSystemInformationService.Get();
            if (applicationInformation == null)
            {
                throw new InvalidOperationException("Application information aren't available but are required to setup a Noah registration.");
            }

            // Branding-specific fields are left unset here and filled by the switch below;
            // Protocols is set to null and the text fields to empty strings.
            var noahRegistrationData = new Himsa.Noah.Modules.RegistrationData()
            {
                Version = applicationInformation.Version
                , PrintHandler = string.Empty
                , ManufacturerId = PathManufacturerId
                , ModuleCategory = 1
                , HelpPath = string.Empty
                , Show = true
                , ActionMake = new List<Himsa.Noah.Modules.Registration.DataType>()
                {
                    new Himsa.Noah.Modules.Registration.DataType() { DataTypeCode = 1, DataFmtStd = 502 },
                    new Himsa.Noah.Modules.Registration.DataType() { DataTypeCode = 15, DataFmtStd = 501 },
                    new Himsa.Noah.Modules.Registration.DataType() { DataTypeCode = 16, DataFmtStd = 501 },
                    new Himsa.Noah.Modules.Registration.DataType() { DataTypeCode = 125, DataFmtStd=0 },
                    new Himsa.Noah.Modules.Registration.DataType() { DataTypeCode = 126, DataFmtStd=0 }
                },
                Protocols = null,
                UninstallCmd = string.Empty,
                IMCServer = string.Empty
            };

            // Each branding picks the module id, the icon executable under the base directory, and
            // the display name from resources.
            switch (applicationInformation.ApplicationBranding)
            {
                case ApplicationBranding.Madsen:
                    noahRegistrationData.ManufacturerModuleId = GnoModuleVersionId;
                    noahRegistrationData.ButtonDLLPath = AppDomain.CurrentDomain.BaseDirectory + "GnIcons.exe";
                    noahRegistrationData.ModuleName = Resources.AppNameGno;
                    break;
                // The explicit case and any branding without its own case share the same settings.
                case ApplicationBranding.PathQ:
                default:
                    noahRegistrationData.ManufacturerModuleId = PathModuleVersionId;
                    noahRegistrationData.ButtonDLLPath = AppDomain.CurrentDomain.BaseDirectory + "PathIcons.exe";
                    noahRegistrationData.ModuleName = Resources.AppNamePath;
                    break;
            }

            // Joins the base directory and the friendly name without adding a separator, so it
            // depends on BaseDirectory already ending in one.
            noahRegistrationData.ExePath = AppDomain.CurrentDomain.BaseDirectory + AppDomain.CurrentDomain.FriendlyName;

            return noahRegistrationData;
        }

        #endregion
    }
}
