namespace QuareVel.AudiologyTestManagement.Services;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using AudiologyTestManagement.Contracts.Services;
using ApplicationManagement.Contracts.Services;
using ApplicationManagement.Model;
using Model;
using Model.Enums;

/// <summary>
///     The test type name provider service uses <see cref="ResourceManager" /> to localize the names of the test types.
/// </summary>
internal class TestTypeNameProviderService : IProvideTestTypeName
{
    /// <summary>
    ///     The application system information service.
    /// </summary>
    private readonly IApplicationSystemInformationService _applicationSystemInformationService;

    /// <summary>
    ///     The lazy resource manager.
    /// </summary>
    private readonly Lazy<ResourceManager> _lazyResourceManager;

    /// <summary>
    ///     The lazy test type name dictionary.
    /// </summary>
    private readonly Lazy<Dictionary<TestType, string>> _lazyTestTypeNameDictionary;

    /// <summary>
    ///     Initializes a new instance of the <see cref="TestTypeNameProviderService" /> class.
    /// </summary>
    /// <param name="applicationSystemInformationService">
    ///     The application system information service that is used
    ///     to determine the correct <see cref="string" /> of the <see cref="TestType.AbrScreening" /> enumeration.
    /// </param>
    public TestTypeNameProviderService(IApplicationSystemInformationService applicationSystemInformationService)
    {
        // The branding is read later, when the dictionary is first built, so a missing service
        // must fail here rather than at the first lookup.
        _applicationSystemInformationService = applicationSystemInformationService ??
                                               throw new ArgumentNullException(nameof(applicationSystemInformationService));
        _lazyResourceManager = new Lazy<ResourceManager>(() => ModelResources.ResourceManager);
        // The dictionary is built once on first use, so the branding stored when it is built
        // decides the key for this instance's whole lifetime.
        _lazyTestTypeNameDictionary = new Lazy<Dictionary<TestType, string>>(
            InitializeTestTypeNameDictionary);
    }

    /// <summary>
    ///     Gets the localized name of the test type contained
    ///     in <paramref name="audiologyTestType" /> in given culture.
    /// </summary>
    /// <param name="audiologyTestType">
    ///     The audiology test type whose localized name should be provided. Can be set to
    ///     <see cref="TestType.Undefined" />, too.
    /// </param>
    /// <param name="cultureInfo">
    ///     The culture info.
    /// </param>
    /// <returns>
    ///     Returns a <see cref="string" /> object holding the localized name of the test time in
    ///     <paramref name="audiologyTestType" />
    ///     in the desired culture specified by <paramref name="cultureInfo" />.
    /// </returns>
    public string Get(TestType audiologyTestType, CultureInfo cultureInfo)
    {
        // A type missing from the dictionary, such as Undefined, or a key without a resource in
        // this culture, falls back to the enum name below.
        string value = null;
        if (_lazyTestTypeNameDictionary.Value.TryGetValue(audiologyTestType, out var key) &&
            !string.IsNullOrWhiteSpace(key))
        {
            value = _lazyResourceManager.Value.GetString(key, cultureInfo);
        }

        if (string.IsNullOrWhiteSpace(value))
        {
            // The enum name is the last resort, so this method never returns null or whitespace.
            value = $"{audiologyTestType}";
        }

        return value;
    }

    /// <summary>
    ///     Gets the localized name of the test type contained
    ///     in <paramref name="audiologyTestType" /> in given culture.
    /// </summary>
    /// <param name="audiologyTestType">
    ///     The audiology test type whose localized name should be provided. Can be set to
    ///     <see cref="TestType.Undefined" />, too.
    /// </param>
    /// <param name="cultureInfo">
    ///     The culture info.
    /// </param>
    /// <returns>
    ///     Returns a <see cref="string" /> object holding the localized name of the test time in
    ///     <paramref name="audiologyTestType" />
    ///     in the desired culture specified by <paramref name="cultureInfo" />.
    /// </returns>
    public string Get(int audiologyTestType, CultureInfo cultureInfo)
    {
        // The value is narrowed to short before the cast, so an int outside the short range wraps
        // around instead of mapping directly.
        return Get((TestType)(short)audiologyTestType, cultureInfo);
    }

    /// <summary>
    ///     Gets the initialize test type name dictionary.
    /// </summary>
    /// <returns>
    ///     Returns the initialized test type name dictionary.
    /// </returns>
    private Dictionary<TestType, string> InitializeTestTypeNameDictionary()
    {
        // Only the Zalrorio branding shows its own name for AbrScreening; every other
        // branding shows it under the AbrQuick name.
        var stringResourceKeyDependantOnApplicationBranding =
            _applicationSystemInformationService.Get().ApplicationBranding ==
            ApplicationBranding.Zalrorio
                ? "QuareVel__AudiologyTestManagement__Model__AudiologyTest__AbrScreening"
                : "QuareVel__AudiologyTestManagement__Model__AudiologyTest__AbrQuick";
        var testTypeNameDictionary =
            new Dictionary<TestType, string>
            {
                {
                    TestType.AbrScreening, stringResourceKeyDependantOnApplicationBranding
                },
                {
                    TestType.AbrQuick, "QuareVel__AudiologyTestManagement__Model__AudiologyTest__AbrQuick"
                },
                {
                    TestType.DpoaeScreening, "QuareVel__AudiologyTestManagement__Model__AudiologyTest__DpoaeScreening"
                },
                {
                    TestType.TeoaeScreening, "QuareVel__AudiologyTestManagement__Model__AudiologyTest__TeoaeScreening"
                },
                { TestType.Sun, "QuareVel__AudiologyTestManagement__Model__AudiologyTest__Sun" },
                { TestType.Assr, "QuareVel__AudiologyTestManagement__Model__AudiologyTest__Assr" },
                { TestType.Aeps, "QuareVel__AudiologyTestManagement__Model__AudiologyTest__Aeps" }
            };
        return testTypeNameDictionary;
    }
}
