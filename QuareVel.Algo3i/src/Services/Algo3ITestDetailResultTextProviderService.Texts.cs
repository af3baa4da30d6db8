using System.Globalization;
using System.Linq;
using QuareVel.Algo3I.Contracts.Model;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.TrackingManagement.Model;

namespace QuareVel.Algo3i.Services;

/// <summary>
/// Result texts of an Algo3i ABR screening: the common text in the configured tracking system's
/// wording, the detail text from the model resources. A test of both ears shows its weightier ear
/// result (refer before unclear before pass).
/// </summary>
public partial class Algo3ITestDetailResultTextProviderService
{
    private static readonly Algo3ITestDetailResult[] ResultsByWeight = { Algo3ITestDetailResult.Referred, Algo3ITestDetailResult.Unclear, Algo3ITestDetailResult.Pass };

    private readonly IProvideAudiologyTestResultTextService _audiologyTestResultTextService;

    public Algo3ITestDetailResultTextProviderService(ITypeResolverService typeResolverService, ILoadConfigurationService<TrackingSystemConfiguration> loadTrackingSystemConfigurationService)
    {
        ArgumentNullException.ThrowIfNull(typeResolverService);
        ArgumentNullException.ThrowIfNull(loadTrackingSystemConfigurationService);

        var trackingSystemConfigurationId = loadTrackingSystemConfigurationService.Load().TrackingSystemConfigurationId;
        _audiologyTestResultTextService = typeResolverService.ResolveOrFactoryDefault<IProvideAudiologyTestResultTextService>(trackingSystemConfigurationId);
    }

    /// <summary>
    /// Empty for another kind of test or a test without a result.
    /// </summary>
    public string? GetCommonName(ITestInformation? testDetailInformation, CultureInfo? cultureInfo = null)
    {
        var audiologyTestResult = GetResult(testDetailInformation) switch
        {
            Algo3ITestDetailResult.Pass => AudiologyTestResult.Pass,
            Algo3ITestDetailResult.Referred => AudiologyTestResult.Refer,
            Algo3ITestDetailResult.Unclear => AudiologyTestResult.Incomplete,
            _ => (AudiologyTestResult?)null
        };

        return audiologyTestResult.HasValue ? _audiologyTestResultTextService.Get(audiologyTestResult.Value, cultureInfo) : string.Empty;
    }

    /// <summary>
    /// Empty for another kind of test; a test without a result shows the unclear text.
    /// </summary>
    public string? GetDetailName(ITestInformation? testDetailInformation, CultureInfo? cultureInfo = null)
    {
        if (testDetailInformation is not Algo3IAbrTestInformation)
        {
            return string.Empty;
        }

        var resourceName = GetResult(testDetailInformation) switch
        {
            Algo3ITestDetailResult.Pass => nameof(ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__Pass),
            Algo3ITestDetailResult.Referred => nameof(ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__Referred),
            _ => nameof(ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__Unclear)
        };

        return ModelResources.ResourceManager.GetString(resourceName, cultureInfo);
    }

    private static Algo3ITestDetailResult? GetResult(ITestInformation? testDetailInformation) =>
        testDetailInformation is not Algo3IAbrTestInformation test ? null
        : test.Ear == Algo3IDeviceEarCode.LeftEar ? test.ResultLeft
        : test.Ear == Algo3IDeviceEarCode.RightEar ? test.ResultRight
        : ResultsByWeight.Cast<Algo3ITestDetailResult?>().FirstOrDefault(result => result == test.ResultLeft || result == test.ResultRight);
}
