/*
 * Serves translated resource texts from an in-memory dictionary keyed by resource set, resource
 * name and culture. The first Load, or the first after ResetCache, rebuilds the whole dictionary
 * from the data access service and records the system language from the common system
 * configuration. Each requested culture is then resolved through a fallback chain: the requested
 * culture, then the system language, then English. Cultures for which no non-empty text is found
 * are left out of the result rather than mapped to null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Infrastructure.Configuration.Contracts.Services;
using QuareVel.Infrastructure.Logging.Contracts.Services;
using QuareVel.Infrastructure.Logging.Model;
using QuareVel.Infrastructure.Logging.Services;
using QuareVel.DataLayer.Contracts.Services.ResourceManagement;
using QuareVel.ResourceManagement.Contracts.Services;
using QuareVel.ResourceManagement.Model;
using QuareVel.SystemConfigurationManagement.Model;

namespace QuareVel.ResourceManagement.Services
{
    public class CachedResourceLoadingService : IResourceTranslationLoadingService
    {
        private readonly ILoadResourceTranslationsDataAccessService _resourceTranslationDataAccessService;
        private readonly ILoadConfigurationService<CommonSystemConfiguration> _commonSystemConfigurationLoadingService;
        /// <summary>
        /// True until a cache build succeeds, and set again by ResetCache. A failed rebuild leaves
        /// it true, so the next Load tries again.
        /// </summary>
        private bool _reloadCache;
        /// <summary>
        /// Replaced as a whole on each successful rebuild, and set to null when a rebuild fails.
        /// </summary>
        private Dictionary<CacheKey, ResourceTranslation> _cache;
        /// <summary>
        /// Captured together with the cache, so the fallback language stays matched to the loaded
        /// translations until the next rebuild.
        /// </summary>
        private string _cachedSystemLanguageCode;

        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.Core);

        private readonly object _cacheLocker = new object();

        /// <summary>
        /// Tuple supplies value equality and hashing over the three strings. Two keys built from
        /// the same set, name and culture therefore find the same entry, with ordinal,
        /// case-sensitive comparison.
        /// </summary>
        internal class CacheKey: Tuple<string, string, string>
        {
            public CacheKey(string resourceSetName, string resourceName, string cultureCode) : base(resourceSetName, resourceName, cultureCode) { }
        }

        public CachedResourceLoadingService([NotNull] ILoadConfigurationService<CommonSystemConfiguration> commonSystemConfigurationLoadingService,
                                            [NotNull] ILoadResourceTranslationsDataAccessService resourceTranslationDataAccessService)
        {
            if (commonSystemConfigurationLoadingService == null) throw new ArgumentNullException("commonSystemConfigurationLoadingService");
            if (resourceTranslationDataAccessService == null) throw new ArgumentNullException("resourceTranslationDataAccessService");

            this._commonSystemConfigurationLoadingService = commonSystemConfigurationLoadingService;
            this._resourceTranslationDataAccessService = resourceTranslationDataAccessService;
            this._reloadCache = true;
        }

        /// <summary>
        /// Rebuilds the cache first if it is marked stale, then resolves every requested culture.
        /// Any exception is logged with the set, name and cultures, then rethrown unchanged.
        /// </summary>
        public Dictionary<string, string> Load(string resourceSetName, string resourceName, string[] cultureCodes)
        {
          
            try
            {
                if (this._reloadCache)
                    this.LoadCache();
                Dictionary<string, string> result = GetResourceTextOrSystemDefaultResourceTextAsync(resourceSetName, resourceName, cultureCodes);
                // we need to load the cache only once/after explicit reset to save some performance
                this._reloadCache = false;
                return result;
            }
            catch (Exception ex)
            {
                CachedResourceLoadingService.Logger.Error(ex, "Failure while loading resource text for component ID {0} - resource name {1} - cultures {2}", resourceSetName, resourceName, string.Join(" - ", cultureCodes));
                throw;
            }
        }

        /// <summary>
        /// The result holds at most one entry, for the given culture, so FirstOrDefault yields its
        /// text. When nothing was found, it yields the default pair, whose Value is null.
        /// </summary>
        public string Load(string resourceSetName, string resourceName, string cultureCode)
        {
            // Kind of a hack solution, looking for first entry in dictionary
            return Load(resourceSetName, resourceName, new[] { cultureCode }).FirstOrDefault().Value;
        }

        /// <summary>
        /// Only marks the cache stale; the actual rebuild happens lazily on the next Load.
        /// </summary>
        public void ResetCache()
        {
            this._reloadCache = true;
        }

        /// <summary>
        /// Throws ArgumentNullException for an empty set name or an empty culture list. A null
        /// resourceName is accepted and simply becomes part of the key.
        /// </summary>
        private Dictionary<string, string> GetResourceTextOrSystemDefaultResourceTextAsync(string resourceSetName, string resourceName, string[] cultureCodes)
        {
            if (String.IsNullOrEmpty(resourceSetName))
                throw new ArgumentNullException("resourceSetName");

            if (cultureCodes == null || cultureCodes.Length == 0)
                throw new ArgumentNullException("cultureCodes");


            Dictionary<string, string> returnValue = new Dictionary<string, string>();

            foreach (string cultureCode in cultureCodes)
            {
                ResourceTranslation textForCulture = QueryCache(resourceSetName, resourceName, cultureCode);

                // When the requested culture is the system language, its missing text goes
                // straight to "en".
                if (string.IsNullOrEmpty(textForCulture?.ResourceText))
                {
                    // Skips the system-language lookup when that language is the culture just
                    // tried.
                    if (string.CompareOrdinal(_cachedSystemLanguageCode, cultureCode) != 0)
                    {
                        textForCulture = QueryCache(resourceSetName, resourceName, _cachedSystemLanguageCode);
                    }

                    // English is consulted only when the system language is not itself "en". For
                    // example, with system "de" and request "fr", the order is fr, de, en; with
                    // system "en" and request "fr", it is fr, en.
                    if (string.CompareOrdinal(_cachedSystemLanguageCode, FallbackLanguageCode) != 0)
                    {
                        if (string.IsNullOrEmpty(textForCulture?.ResourceText))
                        {
                            textForCulture = QueryCache(resourceSetName, resourceName, FallbackLanguageCode);
                        }
                    }
                }

                string text = textForCulture?.ResourceText;
                // Cultures with no text get no key at all, so callers must check for presence
                // rather than for null values.
                if (!string.IsNullOrEmpty(text))
                {
                    returnValue[cultureCode] = text;
                }
            }
            return returnValue;
        }

        private static CacheKey GenerateCacheKey(string resourceSetName, string resourceName, string cultureCode)
        {
            var returnValue = new CacheKey(resourceSetName, resourceName, cultureCode);
            return returnValue;
        }

        private const string FallbackLanguageCode = "en";

        /// <summary>
        /// Yields null when no translation exists for the key.
        /// </summary>
        private ResourceTranslation QueryCache(string resourceSetName, string resourceName, string cultureCode)
        {
            ResourceTranslation returnValue;
            // in case there isn't an element, the null value of the referenced class will be returned
            this._cache.TryGetValue(GenerateCacheKey(resourceSetName, resourceName, cultureCode), out returnValue);
            return returnValue;
        }

        private void LoadCache()
        {
            try
            {
                // The lock keeps concurrent rebuilds from interleaving. The new dictionary is
                // filled locally and assigned only when complete, so lookups see either the old
                // dictionary or the new one.
                lock (this._cacheLocker)
                {
                    CommonSystemConfiguration commonSystemConfiguration = this._commonSystemConfigurationLoadingService.Load();
                    IEnumerable<ResourceTranslation> translations = this._resourceTranslationDataAccessService.Get();
                    Dictionary<CacheKey, ResourceTranslation> cache = new Dictionary<CacheKey, ResourceTranslation>();
                    foreach (ResourceTranslation translation in translations)
                    {
                        CacheKey cacheKey = CachedResourceLoadingService.GenerateCacheKey(translation.ResourceSetName, translation.ResourceName, translation.Culture);

                        ResourceTranslation alreadyCached;
                        // On duplicate keys, the first translation returned by the data access
                        // service wins. Later ones are only logged, with a second warning when
                        // their text differs.
                        if (cache.TryGetValue(cacheKey, out alreadyCached))
                        {
                            CachedResourceLoadingService.Logger.Warning("Duplicate cache keys for resource translations with IDs {0} and {1} ({2}/{3}/{4}).", translation.ResourceId, alreadyCached.ResourceId, translation.ResourceSetName, translation.ResourceName, translation.Culture);
                            if (!string.Equals(translation.ResourceText, alreadyCached.ResourceText))
                            {
                                CachedResourceLoadingService.Logger.Warning(" with different texts: '{0}' vs. '{1}').", translation.ResourceText, alreadyCached.ResourceText);
                            }
                        }
                        else
                        {
                            cache[cacheKey] = translation;
                        }
                    }
                    this._cache = cache;
                    this._cachedSystemLanguageCode = commonSystemConfiguration.SystemLanguage;
                }
                // loading cache worked, we don't need to do it again
                this._reloadCache = false; 
            }
            catch (Exception)
            {
                // After a failed rebuild no cache is kept, and the stale flag remains set, so the
                // next Load attempts a full rebuild again.
                this._cache = null;
                throw;
            }
        }
    }
}
