using QuareVel.ANNA.Services.Contracts.ApplicationManagement;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.Internationalization;
using QuareVel.IoC.Contracts.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuareVel.ANNA.Services.Services.ApplicationManagement
{
    /// <inheritdoc cref="IProvideApplicationLanguageListService" />
    internal class ApplicationLanguageListProviderService : IProvideApplicationLanguageListService
    {
        #region Private Fields

        /// <summary>
        /// Master lock for initialization.
        /// </summary>
        private readonly object _initializationLocker = new object();

        private readonly IProvideApplicationCultureInformationService _applicationCultureInformationService;

        /// <summary>
        /// Available languages.
        /// </summary>
        private List<(string code, string nativeName)> _applicationLanguagesByNativeName;

        /// <summary>
        /// Is the service initialized.
        /// </summary>
        private bool _isInitialized;

        #endregion

        #region CTOR

        public ApplicationLanguageListProviderService(ITypeResolverService typeResolverService, IApplicationSystemInformationService applicationSystemInformationService)
        {
            if(typeResolverService == null)
                throw new ArgumentNullException(nameof(typeResolverService));
            if(applicationSystemInformationService == null)
                throw new ArgumentNullException(nameof(applicationSystemInformationService));

            // The culture provider is picked using the current application system as the
            // registration key, so each system gets its own language list.
            _applicationCultureInformationService = typeResolverService.Resolve<IProvideApplicationCultureInformationService>(applicationSystemInformationService.Get().ApplicationSystem);
        }

        #endregion

        #region Public Methods

        /// <inheritdoc />
        public IEnumerable<(string code, string nativeName)> Get()
        {
            Initialize();
            // The result is never null; an empty list is returned if initialization produced
            // nothing.
            return _applicationLanguagesByNativeName ?? new List<(string code, string nativeName)>();
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Initializes this service.
        /// </summary>
        private void Initialize()
        {
            // Speed up (Run before lock so parallel requests do not have to bypass locking burden)
            if(_isInitialized) return;

            // Take initialization lock
            lock(_initializationLocker)
            {
                // Validate again (Parallel request might be finished while waiting)
                if(_isInitialized) return;

                // The list is built locally and published only after it is complete, so a reader
                // never sees a partial list.
                var result = new List<(string code, string nativeName)>();

                //Get application culture information
                var list = _applicationCultureInformationService.Get();

                foreach(var item in list)
                {
                    // Get the language name from resource
                    var languageNative = Language.GetLanguageNameFromResource(item);

                    //If the language name is not valid then continue with next item...
                    if(languageNative == null) continue;

                    // Cultures whose name cannot be found in the resources are skipped, so the
                    // list may be shorter than the provider's culture list.
                    result.Add((item.IetfLanguageTag, languageNative));
                }

                //Set application langauge list
                _applicationLanguagesByNativeName = result.OrderBy(x => x.nativeName).ToList();
                // The flag is set last, after the list is assigned, so a thread that passes the
                // unlocked check always finds the list filled.
                _isInitialized = true;
            }
        }
        #endregion
    }
}
