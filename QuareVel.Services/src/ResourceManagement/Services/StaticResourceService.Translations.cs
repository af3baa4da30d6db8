using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Resources;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Extensions.Contracts;
using QuareVel.Logger.Contracts.Services;
using QuareVel.ResourceManagement.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;

namespace QuareVel.ResourceManagement.Services;

/// <summary>
///     The implementation for the static resource service.
/// </summary>
internal partial class StaticResourceService : IProvideStaticResourcesService
{
    /// <summary>
    ///     The name separator, that is used to replace dots in resource names for enumerations.
    /// </summary>
    private const string ResourceNameSeparator = "__";

    private readonly ILogger _logger;
    /// <summary>
    /// Caches, per trimmed culture code, the ordered lookup chain: the culture, its parents, "en"
    /// if not already present, then the invariant culture.
    /// </summary>
    private readonly ConcurrentDictionary<string, CultureInfo[]> _cultureCodesWithFallBackCultures;
    /// <summary>
    /// Serializes inserts into the cache so a chain is stored only once per code.
    /// </summary>
    private readonly object _cultureCodesWithFallBackCulturesLocker;
    private readonly Lazy<IEnumerable<ResourceManager>> _lazyResourceManagers;
    private readonly Lazy<string> _lazySystemCultureCode;

    /// <summary>
    ///     Constructs a <see cref="StaticResourceService" />.
    /// </summary>
    /// <param name="logFactoryService">The log factory service, must not be null.</param>
    /// <param name="resourceManagerProviderService">The provider service for the resource managers, must not be null.</param>
    /// <param name="commonSystemConfigurationService">Service to load the common system configuration, must not be null.</param>
    /// <exception cref="ArgumentNullException">
    ///     If <paramref name="logFactoryService"/>, <paramref name="resourceManagerProviderService"/> or
    ///     <paramref name="commonSystemConfigurationService"/> is null.
    /// </exception>
    public StaticResourceService(ILogFactoryService logFactoryService, IProvideResourceManagerService resourceManagerProviderService,
        ILoadConfigurationService<CommonSystemConfiguration> commonSystemConfigurationService)
    {
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }
        if (resourceManagerProviderService == null)
        {
            throw new ArgumentNullException(nameof(resourceManagerProviderService));
        }
        if (commonSystemConfigurationService == null)
        {
            throw new ArgumentNullException(nameof(commonSystemConfigurationService));
        }
        _cultureCodesWithFallBackCulturesLocker = new object();
        _cultureCodesWithFallBackCultures = new ConcurrentDictionary<string, CultureInfo[]>();
        // The system language is loaded on first use and then kept for the service's lifetime;
        // later configuration changes are not picked up.
        _lazySystemCultureCode = new Lazy<string>(() => commonSystemConfigurationService.Load().SystemLanguage);
        _lazyResourceManagers = new Lazy<IEnumerable<ResourceManager>>
        (
            () =>
            {
                var resourceManagers = resourceManagerProviderService.ResourceManagers;

                // All is used only for its side effect: the assignment yields true, so every
                // manager is visited and made case-insensitive before first use.
                resourceManagers.All(rm => rm.IgnoreCase = true);

                return resourceManagers;
            }
        );
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <inheritdoc />
    public virtual bool TryGet([Localizable(false)] string resourceName, out string text)
    {
        return TryGet(resourceName, (string)null, out text);
    }

    /// <inheritdoc />
    public virtual bool TryGet([Localizable(false)] string resourceName, string cultureCode, out string text)
    {
        text = null;
        if (string.IsNullOrEmpty(cultureCode))
        {
            // A null or empty culture code falls back to the configured system language.
            if (!TryGet(resourceName, new[] { _lazySystemCultureCode.Value }, out var translations) || translations == null)
            {
                return false;
            }
            // Safe to index because the multi-culture TryGet only returns true after storing a
            // text for every non-blank code.
            text = translations[_lazySystemCultureCode.Value];
        }
        else
        {
            if (!TryGet(resourceName, new[] { cultureCode }, out var translations) || translations == null)
            {
                return false;
            }
            // The key is the code exactly as passed in, so a code with surrounding spaces would
            // not match the trimmed key under which the text was stored.
            text = translations[cultureCode];
        }

        return true;
    }

    /// <inheritdoc />
    public bool TryGet(string resourceName, string[] cultureCodes, out Dictionary<string, string> translations)
    {
        translations = null;

        // A null or empty array gives false with translations left null.
        if (cultureCodes == null || cultureCodes.Any() == false)
        {
            return false;
        }

        translations = new Dictionary<string, string>();
        foreach (var code in cultureCodes)
        {
            // Blank entries are skipped, so an array of only blank codes returns true with an
            // empty dictionary.
            if (string.IsNullOrWhiteSpace(code))
            {
                continue;
            }

            var cultureCode = code.Trim();

            if (string.IsNullOrWhiteSpace(cultureCode))
            {
                continue;
            }

            if (!_cultureCodesWithFallBackCultures.ContainsKey(cultureCode))
            {
                // An invalid culture is not cached, so the lookup below fails and throws.
                cultureCode = AddCultureCodeFallBack(cultureCode);
            }

            if (!_cultureCodesWithFallBackCultures.TryGetValue(cultureCode, out var cultures))
            {
                _logger.Error($@"The requested culture ""{cultureCode}"" for translations doesn't exist. Service returns with error.");

                // An unknown or invalid culture code is treated as a hard error, not a missing
                // translation.
                throw new InvalidOperationException();
            }

            var translationFound = false;
            // Cultures are tried in chain order and, within each culture, managers in provider
            // order; the first string found wins.
            foreach (var culture in cultures ?? Array.Empty<CultureInfo>())
            {
                foreach (var resourceManager in _lazyResourceManagers.Value)
                {
                    if (resourceManager == null)
                    {
                        continue;
                    }

                    // Non-string resources are treated as missing.
                    var resource = resourceManager.GetObject(resourceName, culture) as string;

                    if (resource == null)
                    {
                        continue;
                    }

                    AddToTranslations(translations, cultureCode, resource);

                    translationFound = true;

                    break;
                }

                if (translationFound)
                {
                    break;
                }
            }

            // One culture without any text fails the whole call, even if earlier cultures already
            // succeeded.
            if (!translationFound)
            {
                return false;
            }
        }

        return true;
    }

    /// <inheritdoc />
    public bool TryGet(Enum enumElement, out string translation, string format = null)
    {
        return TryGet(enumElement, (string)null, out translation, format);
    }

    /// <inheritdoc />
    public bool TryGet(Enum enumElement, string cultureCode, out string translation, string format = null)
    {
        translation = null;

        var resourceName = GetEnumResourceName(enumElement);
        // Without a translation, the enum member name is used, then ToString, so a defined member
        // always yields some text.
        if (string.IsNullOrWhiteSpace(resourceName) || !TryGet(resourceName, cultureCode, out var name))
        {
            name = Enum.GetName(enumElement.GetType(), enumElement);
            if (string.IsNullOrWhiteSpace(name))
            {
                name = enumElement.ToString();
                if (string.IsNullOrWhiteSpace(name))
                {
                    return false;
                }
            }
        }
        if (!string.IsNullOrEmpty(format))
        {
            // The format receives the text as argument 0, for example "[{0}]" gives "[Red]".
            name = string.Format(format, name);
        }

        translation = name;
        return true;
    }

    /// <inheritdoc />
    public bool TryGet<TEnum>(int? numericEnumValue, out string translation, string format = null) where TEnum : Enum
    {
        translation = null;

        if (numericEnumValue == null)
        {
            return false;
        }

        Type underlayingType = null;

        try
        {
            underlayingType = Enum.GetUnderlyingType(typeof(TEnum));

            object numericEnum;

            // Short-based enums need a short in the box, because unboxing to the enum requires the
            // exact underlying type.
            if (underlayingType == typeof(short) || underlayingType == typeof(ushort))
            {
                numericEnum = (short)numericEnumValue;
            }
            else
            {
                // Any other underlying type keeps the int box; types other than int fail the cast
                // below and return false.
                numericEnum = numericEnumValue;
            }

            return TryGet((TEnum)numericEnum, out translation, format);
        }
        catch (InvalidCastException)
        {
            //ingonring enumerator logging
        }

        return false;
    }

    /// <summary>
    ///     Adds a culture and its translation to the translation collection.
    /// </summary>
    /// <param name="translations">The translation collection, might be null.</param>
    /// <param name="cultureCode">The code for given culture (e.g. "nl-NL"), might be null.</param>
    /// <param name="translation">The translation, might be null.</param>
    private static void AddToTranslations(Dictionary<string, string> translations, string cultureCode, string translation)
    {
        if (translations == null || string.IsNullOrWhiteSpace(cultureCode))
        {
            return;
        }

        // A later translation for the same code overwrites the earlier one.
        translations[cultureCode] = translation;
    }

    /// <summary>
    ///     Adds the culture code with its fallbacks to the cached list of <see cref="_cultureCodesWithFallBackCultures" />.
    /// </summary>
    /// <param name="cultureCode">The culture code that will be added with its fallback, must not be null.</param>
    /// <returns>The trimmed culture code.</returns>
    private string AddCultureCodeFallBack(string cultureCode)
    {
        var validCultureCode = cultureCode.Trim();

        if (string.IsNullOrWhiteSpace(validCultureCode))
        {
            return validCultureCode;
        }

        CultureInfo culture;

        try
        {
            culture = new CultureInfo(validCultureCode);
        }
        catch (CultureNotFoundException ex)
        {
            _logger.Error(ex, $@"The requested culture ""{validCultureCode}"" for translations services is invalid.");

            return validCultureCode;
        }

        // Checked after parsing, so an invalid code is logged on every call because it is never
        // cached.
        if (_cultureCodesWithFallBackCultures.ContainsKey(validCultureCode))
        {
            return validCultureCode;
        }

        var fallBackCultures = new Queue<CultureInfo>();
        fallBackCultures.Enqueue(culture);

        var parentCulture = culture.Parent;
        // Walks up the parent chain, for example "nl-NL" gives nl-NL, then nl, stopping before the
        // invariant culture.
        while (!CultureInfo.InvariantCulture.Equals(parentCulture))
        {
            fallBackCultures.Enqueue(parentCulture);
            parentCulture = parentCulture.Parent;
        }

        var fallBackCulture = new CultureInfo("en");

        // "en" is added only if it is not already in the chain, for example "en-US" gives en-US,
        // en, invariant.
        if (!fallBackCultures.Contains(fallBackCulture))
        {
            fallBackCultures.Enqueue(fallBackCulture);
        }
        // The invariant culture always comes last so neutral texts are the final fallback.
        fallBackCultures.Enqueue(CultureInfo.InvariantCulture);

        lock (_cultureCodesWithFallBackCulturesLocker)
        {
            // Rechecked under the lock because another thread may have added the same code since
            // the first check.
            if (!_cultureCodesWithFallBackCultures.ContainsKey(validCultureCode))
            {
                _cultureCodesWithFallBackCultures.AddOrUpdate(validCultureCode, fallBackCultures.ToArray(), (s, infos) => infos);
            }
        }

        return validCultureCode;
    }

    /// <summary>
    ///     Builds a valid resource name for given enum element, that can be used to get the translation using the the registered
    ///     <see cref="ResourceManager" />-s.
    /// </summary>
    /// <param name="resourceName">The enumerator, must not be null.</param>
    /// <param name="suffix">A suffix for the generated name; if nothing is set then it has no effect on the translation.</param>
    /// <returns>The resource name based on the tags; if <paramref name="resourceName" /> is null this method returns null.</returns>
    private string GetEnumResourceName(Enum resourceName, string suffix = null)
    {
        if (resourceName == null)
        {
            return null;
        }

        // Uses the full type name and member name, for example A.B.Color.Red gives
        // A__B__Color__Red after dots are replaced.
        var resourceNameString = $"{resourceName.GetType()}{ResourceNameSeparator}{resourceName}";

        if (!string.IsNullOrWhiteSpace(suffix))
        {
            resourceNameString = resourceNameString + ResourceNameSeparator + suffix;
        }

        // Replaces dots everywhere, including any in the suffix.
        resourceNameString = resourceNameString.Replace(".", ResourceNameSeparator);

        return resourceNameString;
    }
}
