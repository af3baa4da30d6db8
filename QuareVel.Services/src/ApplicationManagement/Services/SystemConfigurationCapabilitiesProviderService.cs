/*
 * Works out, once per instance, which optional features are on, from the application branding and
 * the configured tracking system ID. On its first call, Get builds a
 * SystemConfigurationCapabilities object under a lock; every later call returns that same cached
 * instance. Each branding-based flag is true exactly when the current branding appears in its
 * matching static list. The two tracking-based flags are set only when the tracking configuration
 * carries an ID.
 */
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.TrackingManagement.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuareVel.ApplicationManagement.Services
{
    internal class SystemConfigurationCapabilitiesProviderService
    {
        private readonly IApplicationSystemInformationService _applicationSystemInformationService;

        private readonly ILoadConfigurationService<SystemConfigurationCapabilitiesTrackingSystem> _loadTrackingSystemConfigurationService;

        /// <summary>
        /// The same instance is handed to every caller of Get, so a change made by one caller is
        /// seen by the others.
        /// </summary>
        private SystemConfigurationCapabilities _systemConfigurationCapabilities;

        /// <summary>
        /// Set only after the capabilities are fully built, so a failure inside Initialize leaves
        /// it false and the next Get retries.
        /// </summary>
        private bool _isInitialized;
        private readonly object _initializationLocker = new object();

        /// <summary>
        /// Each static list works as a membership set: being listed turns the matching capability
        /// on, or, for the working list, off.
        /// </summary>
        private static readonly IEnumerable<ApplicationBranding> BrandingsThatSupportPatientDataLoadOptions = new[] {
                ApplicationBranding.PrimaBaseTitre
            };

        private static readonly IEnumerable<ApplicationBranding> BrandingsThatSupportOverallScreeningResultSetup = new[] {
                ApplicationBranding.PrimaBaseTitre
            };

        private static readonly IEnumerable<ApplicationBranding> BrandingsThatSupportBarQrCodeSetup = new[] {
                ApplicationBranding.PrimaBaseTitre
            };

        private static readonly IEnumerable<ApplicationBranding> BrandingsThatUseSimplifiedRibbon = new[] {
                ApplicationBranding.PrimaCheck
            };

        private static readonly IEnumerable<ApplicationBranding> BrandingsThatSupportPhotoComments = new[] {
                ApplicationBranding.PrimaBaseTitre
            };

        /// <summary>
        /// Listing a tracking system here disables the working list; this is the only capability
        /// derived by exclusion.
        /// </summary>
        private static readonly IEnumerable<Guid> TrackingSystemsThatDisablePatientWorkingList = new[] {
                Signatures.TrackingSystemPrisariaUk
            };

        private static readonly IEnumerable<Guid> TrackingSystemsThatSupportHierarchicalUserProfile = new[] {
                Signatures.TrackingSystemPrisariaUk
            };

        private static readonly IEnumerable<ApplicationBranding> BrandingsThatSupportFeatureConfiguration = new[] {
            ApplicationBranding.PrimaBaseTitre
        };

        public SystemConfigurationCapabilitiesProviderService(
            IApplicationSystemInformationService applicationSystemInformationService,
            ILoadConfigurationService<SystemConfigurationCapabilitiesTrackingSystem> loadTrackingSystemConfigurationService)
        {
            _applicationSystemInformationService = applicationSystemInformationService ?? throw new ArgumentNullException(nameof(applicationSystemInformationService));
            _loadTrackingSystemConfigurationService = loadTrackingSystemConfigurationService ?? throw new ArgumentNullException(nameof(loadTrackingSystemConfigurationService));
        }

        public SystemConfigurationCapabilities Get()
        {
            // The flag is read without the lock first, so calls after initialization skip locking
            // entirely.
            if (!_isInitialized)
                Initialize();

            return _systemConfigurationCapabilities;
        }

        private void Initialize()
        {
            if (_isInitialized)
            {
                return;
            }

            lock (_initializationLocker)
            {
                // Rechecked inside the lock so threads that waited while another thread
                // initialized do not build the capabilities a second time.
                if (!_isInitialized)
                {
                    // Example: branding PrimaCheck gives UseSimplifiedRibbon true and the five
                    // other branding flags false; PrimaBaseTitre gives exactly the opposite
                    // pattern.
                    var applicationBranding = _applicationSystemInformationService.Get().ApplicationBranding;

                    _systemConfigurationCapabilities = new SystemConfigurationCapabilities
                    {
                        SupportsPatientDataLoadOptions = BrandingsThatSupportPatientDataLoadOptions.Contains(applicationBranding),
                        SupportsOverallScreeningResultSetup = BrandingsThatSupportOverallScreeningResultSetup.Contains(applicationBranding),
                        SupportsBarQrCodeSetup = BrandingsThatSupportBarQrCodeSetup.Contains(applicationBranding),
                        UseSimplifiedRibbon = BrandingsThatUseSimplifiedRibbon.Contains(applicationBranding),
                        SupportFeatureSetup = BrandingsThatSupportFeatureConfiguration.Contains(applicationBranding),
                        SupportPhotoComments = BrandingsThatSupportPhotoComments.Contains(applicationBranding)
                    };

                    var trackingSystemConfiguration = _loadTrackingSystemConfigurationService.Load();

                    var trackingSystemId = trackingSystemConfiguration.TrackingSystemConfigurationId;
                    // Without an ID both tracking flags keep their defaults from
                    // SystemConfigurationCapabilities. With TrackingSystemPrisariaUk,
                    // SupportsPatientWorkingList is false and SupportsHierarchicalUserProfile
                    // true; any other ID gives true and false.
                    if (trackingSystemId.HasValue)
                    {
                        _systemConfigurationCapabilities.SupportsPatientWorkingList = !TrackingSystemsThatDisablePatientWorkingList.Contains(trackingSystemId.Value);
                        _systemConfigurationCapabilities.SupportsHierarchicalUserProfile = TrackingSystemsThatSupportHierarchicalUserProfile.Contains(trackingSystemId.Value);
                    }

                    _isInitialized = true;
                }
            }
        }
    }
}
