/*
 * Checks the preset settings of an S4H data exchange context before a client is built. A shared
 * helper first checks four local values: home site, remote address, default user profile id and
 * manufacturer id. Only when all four pass is the default user profile loaded from the profile
 * list service, to confirm that it exists. Each failed check records its own category message on
 * the context's tracking service and makes the result false. The sync and async entry points
 * differ only in how the profile is loaded.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using PATH.DataExchange.PRISARIA.England.Contracts.Model;
using PATH.DataExchange.PRISARIA.England.Contracts.Services.Import;
using PATH.DataExchange.PRISARIA.England.Model;

using QuareVel.ProfileManagement.Contracts.Services;

namespace PATH.DataExchange.PRISARIA.England.Services.Communication
{
    /// <summary>
    /// Service to verify S4H communication settings.
    /// </summary>
    internal class S4HCommunicationSettingsVerificationService : IValidateS4HCommunicationSettingsService
    {
        #region Fields

        /// <summary>
        /// Profile provider instance.
        /// </summary>
        private readonly ILoadProfileListService _profileLoadService;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="S4HCommunicationSettingsVerificationService"/> class.
        /// </summary>
        /// <param name="profileLoadService">The user profile provider service.</param>
        public S4HCommunicationSettingsVerificationService(ILoadProfileListService profileLoadService)
        {
            // A missing profile service fails at construction, so both validation paths can call
            // it without checking for null.
            _profileLoadService = profileLoadService ?? throw new ArgumentNullException(nameof(profileLoadService));
        }

        #endregion

        #region Implementation of IValidateS4HCommunicationSettingsService

        /// <summary>
        /// Validate S4H communication settings.
        /// </summary>
        /// <param name="s4HDataExchangeContext">Data exchange context to use.</param>
        /// <returns>True, if valid, else false.</returns>
        public bool Validate(IS4HDataExchangeContext s4HDataExchangeContext)
        {
            if (s4HDataExchangeContext == null)
            {
                throw new ArgumentNullException(nameof(s4HDataExchangeContext));
            }

            // Validate settings
            var areSettingsValid = AreBasicSettingsValid(s4HDataExchangeContext);

            // The profile lookup runs only after the basic checks pass. If the id is unset or
            // another setting is blank, the basic check has already recorded the problem and Load
            // is never called.
            if (areSettingsValid)
            {
                // Check default user profile
                var userProfile = _profileLoadService.Load(s4HDataExchangeContext.S4HDataExchangePresetSettings.DefaultUserProfileId);

                // A null profile means the id is well formed but matches no known profile. The
                // tracked message carries the id as text so the bad value can be found in the
                // configuration.
                if (userProfile == null)
                {
                    s4HDataExchangeContext.TrackingService.TrackMessage(
                        s4HDataExchangeContext,
                        EspDataExchangeMessageCategory.BadConfigurationMissingUserProfileId,
                        $"{s4HDataExchangeContext.S4HDataExchangePresetSettings.DefaultUserProfileId}");

                    areSettingsValid = false;
                }
            }

            // True only when every local setting is present and the profile was found. Callers use
            // false to stop before creating a client.
            return areSettingsValid;
        }

        /// <summary>
        /// Validate S4H communication settings.
        /// </summary>
        /// <param name="s4HDataExchangeContext">Data exchange context to use.</param>
        /// <param name="cancellationToken">Cancellation token for the background operation.</param>
        /// <returns>True, if valid, else false.</returns>
        public async Task<bool> ValidateAsync(IS4HDataExchangeContext s4HDataExchangeContext, CancellationToken cancellationToken)
        {
            // Validate settings
            var areSettingsValid = AreBasicSettingsValid(s4HDataExchangeContext);

            // Same gating as the sync path: the awaited profile lookup is skipped when a basic
            // setting is already missing.
            if (areSettingsValid)
            {
                // Check default user profile
                var userProfile = await _profileLoadService.LoadAsync(
                    s4HDataExchangeContext.S4HDataExchangePresetSettings.DefaultUserProfileId, cancellationToken);

                // A profile that is not found gives the same tracked category and id text as the
                // sync path, so both paths report alike.
                if (userProfile == null)
                {
                    s4HDataExchangeContext.TrackingService.TrackMessage(
                        s4HDataExchangeContext,
                        EspDataExchangeMessageCategory.BadConfigurationMissingUserProfileId,
                        $"{s4HDataExchangeContext.S4HDataExchangePresetSettings.DefaultUserProfileId}");

                    areSettingsValid = false;
                }
            }

            return areSettingsValid;
        }
        #endregion

        /// <summary>
        /// Runs all four checks without stopping at the first failure, so one call reports every
        /// missing value. For example, a blank home site and a blank manufacturer id give two
        /// tracked messages and a false result.
        /// </summary>
        private bool AreBasicSettingsValid(IS4HDataExchangeContext s4HDataExchangeContext)
        {
            // Validate local settings
            var isValidationOk = true;

            // IsNullOrWhiteSpace treats a value of only spaces the same as null or empty, so "  "
            // counts as missing.
            if (string.IsNullOrWhiteSpace(s4HDataExchangeContext.S4HDataExchangePresetSettings.HomeSite))
            {
                s4HDataExchangeContext.TrackingService.TrackMessage(
                    s4HDataExchangeContext,
                    EspDataExchangeMessageCategory.BadConfigurationHomeSiteMissing);
                isValidationOk = false;
            }

            if (string.IsNullOrWhiteSpace(s4HDataExchangeContext.S4HDataExchangePresetSettings.EspRemoteAddress))
            {
                s4HDataExchangeContext.TrackingService.TrackMessage(
                    s4HDataExchangeContext,
                    EspDataExchangeMessageCategory.BadConfigurationRemoteAddressMissing);
                isValidationOk = false;
            }

            // An unset profile id is rejected here as invalid. This is a different category from
            // the missing-profile message, which is tracked only after a real lookup.
            if (s4HDataExchangeContext.S4HDataExchangePresetSettings.DefaultUserProfileId == Guid.Empty)
            {
                s4HDataExchangeContext.TrackingService.TrackMessage(
                    s4HDataExchangeContext,
                    EspDataExchangeMessageCategory.BadConfigurationInvalidUserProfileId);
                isValidationOk = false;
            }

            if (string.IsNullOrWhiteSpace(s4HDataExchangeContext.S4HDataExchangePresetSettings.ManufacturerId))
            {
                s4HDataExchangeContext.TrackingService.TrackMessage(
                    s4HDataExchangeContext,
                    EspDataExchangeMessageCategory.BadConfigurationManufacturerIdMissing);
                isValidationOk = false;
            }

            // Only messages are tracked here. The profile lookup in the callers is what can still
            // turn a true result into false.
            return isValidationOk;
        }
    }
}
