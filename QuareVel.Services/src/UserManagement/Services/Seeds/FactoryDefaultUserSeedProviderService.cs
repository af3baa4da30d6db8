using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Model;

namespace QuareVel.UserManagement.Services.Seeds
{
    /// <summary>
    /// Implements a service for providing instances of <see cref="User" /> as factory default
    /// for data seeding.
    /// </summary>
    internal class FactoryDefaultUserSeedProviderService : IProvideUserSeedService
    {
        #region private fields
        /// <summary>
        /// The reference to the logger service.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// The application culture information service
        /// </summary>
        private readonly IProvideApplicationCultureInformationService _applicationCultureInformationService;

        /// <summary>
        /// The application model resource manager.
        /// </summary>
        private readonly Lazy<ResourceManager> _lazyModelResourceManager;

        /// <summary>
        /// The default user language code
        /// </summary>
        private readonly string _defaultUserLanguageCode = "en";

        /// <summary>
        /// The default adminstrator user login name.
        /// </summary>
        private readonly string _defaultAdminLoginName = "Admin";

        /// <summary>
        /// The default standard user login name.
        /// </summary>
        private readonly string _defaultScreenerLoginName = "Screener";
        #endregion

        #region constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="FactoryDefaultUserSeedProviderService" /> class.
        /// </summary>
        /// <exception cref="System.ArgumentNullException"><paramref name="logFactoryService" /> is null.</exception>
        public FactoryDefaultUserSeedProviderService(ILogFactoryService logFactoryService,
                                                     ITypeResolverService typeResolverService,
                                                     IApplicationSystemInformationService applicationSystemInformationService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            // The culture service is resolved once, for the application system that is current at
            // construction time.
            _applicationCultureInformationService = typeResolverService.Resolve<IProvideApplicationCultureInformationService>(applicationSystemInformationService.Get().ApplicationSystem);
            _logger = logFactoryService.Create(Constants.LoggerName);
            // The resource manager is read only when Get first asks for a login name.
            _lazyModelResourceManager = new Lazy<ResourceManager>(() => ModelResources.ResourceManager);
        }
        #endregion
        #region IProvideUserSeedService implementation
        /// <summary>
        /// Provides an enumerable of <see cref="User" />s used for seeding.
        /// </summary>
        /// <param name="cultureInfo">The <see cref="CultureInfo" />.</param>
        /// <returns>The enumeration of <see cref="User" />s.</returns>
        public IEnumerable<User> Get(CultureInfo cultureInfo)
        {
            // Create list of users which is forming seeding instances
            var users = new List<User>();

            try
            {
                CultureInfo culture;
                string languageCode = null;

                // Language rule: a supported culture gives its IETF tag, for example "de-DE"; an
                // unsupported culture falls back to "en"; a null culture leaves the language null
                // while the login names still use "en".
                if (cultureInfo != null)
                {
                    // Support is decided by equality with the cultures the application offers, so
                    // a neutral culture does not match a specific one.
                    var isCultureInfoSupported = _applicationCultureInformationService.Get().Any(c => c.Equals(cultureInfo));
                    if (isCultureInfoSupported)
                    {
                        culture = cultureInfo;
                        languageCode = cultureInfo.IetfLanguageTag;
                    }
                    else
                    {
                        culture = new CultureInfo(_defaultUserLanguageCode);
                        languageCode =  _defaultUserLanguageCode;
                    }
                }
                else
                {
                    culture = new CultureInfo(_defaultUserLanguageCode);
                }

                // Create a database instance for the administrative user.
                var userAdminLoginName = _lazyModelResourceManager.Value.GetString("User_Admin_LoginName",culture) ?? _lazyModelResourceManager.Value.GetString("User_Admin_LoginName", new CultureInfo(_defaultUserLanguageCode));
                // A blank resource text counts as missing, as an absent one does.
                if (string.IsNullOrEmpty(userAdminLoginName))
                    userAdminLoginName = _defaultAdminLoginName;
                
                // Ids, profiles and salts are fixed, so every run produces the same seed accounts,
                // and the seeding service compares them with existing users by Id.
                var userAdmin = new User
                {
                    Id = Signatures.AdministratorUserId,
                    LoginName = userAdminLoginName,
                    Language = languageCode,
                    ProfileId = Signatures.AdministrativeProfileId,
                    Password = "1234",
                    PasswordSalt = new Guid("733B3F29-844B-43CC-9B12-B455BAC716D3"),
                    IsActive = true
                };

                users.Add(userAdmin);

                // Create a database instance for the standard user.
                var userScreenerLoginName = _lazyModelResourceManager.Value.GetString("User_Screener_LoginName", culture) ?? _lazyModelResourceManager.Value.GetString("User_Screener_LoginName", new CultureInfo(_defaultUserLanguageCode));
                // A blank resource text counts as missing, as an absent one does.
                if (string.IsNullOrEmpty(userScreenerLoginName))
                    userScreenerLoginName = _defaultScreenerLoginName;
                
                var userStandard = new User
                {
                    Id = Signatures.StandardUserId,
                    LoginName = userScreenerLoginName,
                    Language = languageCode,
                    ProfileId = Signatures.StandardUserProfileId,
                    Password = "1234",
                    PasswordSalt = new Guid("D0537E84-48CB-470A-BABE-EF55688ABB5F"),
                    IsActive = true
                };

                users.Add(userStandard);
            }
            catch (Exception ex)
            {
                // Errors are logged and rethrown, so a failure never yields a partial list.
                _logger.Error(ex, "Failure while providing seed for users.");
                throw;
            }

            return users;
        }
        #endregion
    }
}
