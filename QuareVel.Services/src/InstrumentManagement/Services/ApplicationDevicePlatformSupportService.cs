/*
 * Maps each application system to the fixed set of device platforms it supports. The method builds
 * a new array literal on every call. Systems without a case get an empty sequence instead of an
 * exception.
 */
using System;
using System.Collections.Generic;
using QuareVel.ApplicationManagement.Model;
using QuareVel.ProfileManagement.Contracts.Services;

namespace QuareVel.InstrumentManagement.Services
{
    /// <summary>
    ///     Implements <see cref="IProvideApplicationBrandingApplicationDevicePlatformMappingService{TApplicationSystem,TApplicationDevicePlatform}" />.
    /// </summary>
    /// <seealso cref="IProvideApplicationBrandingApplicationDevicePlatformMappingService{TApplicationSystem,TApplicationDevicePlatform}" />
    public class ApplicationDevicePlatformSupportService
        : IProvideApplicationBrandingApplicationDevicePlatformMappingService<ApplicationSystem, ApplicationDevicePlatform>
    {
        #region Methods

        /// <summary>
        ///     Gets all platforms for a given application system.
        /// </summary>
        /// <param name="applicationSystem">Application system.</param>
        /// <returns>An enumerable of application platforms.</returns>
        public IEnumerable<ApplicationDevicePlatform> GetPlatforms(ApplicationSystem applicationSystem)
        {
            // Because each case returns a freshly built array, changing one result cannot affect
            // what later calls return.
            switch (applicationSystem)
            {
                // On the Aria side only the Algo manager targets Android; its Tornenia counterpart
                // at the case below maps to Windows ARM.
                case ApplicationSystem.AriaAlgoManager:
                    return new[]
                    {
                        ApplicationDevicePlatform.AndroidArmOrArm64
                    };

                case ApplicationSystem.AriaTmaManager:
                    return new[]
                    {
                        ApplicationDevicePlatform.WindowsArm
                    };

                // Only the Aria site manager has three platforms, returned in the order x64, ARM,
                // x86.
                case ApplicationSystem.AriaSiteManager:
                    return new[]
                    {
                        ApplicationDevicePlatform.WindowsX64,
                        ApplicationDevicePlatform.WindowsArm,
                        ApplicationDevicePlatform.WindowsX86
                    };

                case ApplicationSystem.TorneniaAlgoManager:
                    return new[]
                    {
                        ApplicationDevicePlatform.WindowsArm
                    };

                case ApplicationSystem.TorneniaLateralFlowManager:
                    return new[]
                    {
                        ApplicationDevicePlatform.WindowsX86
                    };

                case ApplicationSystem.TorneniaTmaManager:
                    return new[]
                    {
                        ApplicationDevicePlatform.WindowsX64,
                        ApplicationDevicePlatform.WindowsArm
                    };

                // Any value without its own case lands here, including an integer cast to
                // ApplicationSystem that matches no named member, and gets the shared empty array.
                default:
                    return Array.Empty<ApplicationDevicePlatform>();
            }
        }

        #endregion Methods
    }
}
