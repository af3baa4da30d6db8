/*
 * Produces display names for audiology tests from a test type name provider, which is resolved
 * once at construction for the tracking system configuration id (the factory default when the id
 * is null). The two lookups run in opposite directions. Get prefers the record's own TestName and
 * falls back to the provider's localized type name. GetTestName prefers the provider's name for
 * the type and falls back to the given testName.
 */
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.AudiologyTestManagement.Contracts.Services;
using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.TrackingManagement.Model;
using System;
using System.Globalization;

namespace QuareVel.AudiologyTestManagement.Services.AudiologyTest;

/// <inheritdoc cref="IProvideAudiologyTestNameService" />
internal class AudiologyTestNameService : IProvideAudiologyTestNameService
{
    private readonly IProvideTestTypeName _testTypeNameProviderService;

    public AudiologyTestNameService(ITypeResolverService typeResolverService,
        IApplicationSystemInformationService applicationSystemInformationService,
        ILoadConfigurationService<TrackingSystemConfiguration> trackingSystemConfigurationLoadService)
    {
        if (applicationSystemInformationService is null)
        {
            throw new ArgumentNullException(nameof(applicationSystemInformationService));
        }

        var trackingSystemConfigurationId =
            (trackingSystemConfigurationLoadService.Load().TrackingSystemConfigurationId ??
             Signatures.FactoryDefaultSettings);

        _testTypeNameProviderService =
            typeResolverService.ResolveOrFactoryDefault<IProvideTestTypeName>(
                trackingSystemConfigurationId);
    }

    /// <inheritdoc />
    public string Get(AudiologyTestInformation audiologyTestInformation, CultureInfo cultureInfo)
    {
        // A TestName that is empty or only whitespace counts as missing, so the type name is used
        // instead.
        if (!string.IsNullOrWhiteSpace(audiologyTestInformation.TestName))
        {
            return audiologyTestInformation.TestName;
        }

        var typeName = _testTypeNameProviderService.Get((int)audiologyTestInformation.TestType, cultureInfo);

        return typeName;
    }

    /// <inheritdoc />
    public string GetTestName(int? audiologyTestType, Guid? audiologyTestTypeSignature, string testName)
    {
        // Example: for a null type, or a type the provider names as empty or whitespace, testName
        // is returned as given, even if it is null.
        if (audiologyTestType is not null)
        {
            var extendedTestName = _testTypeNameProviderService.Get(audiologyTestType.Value);

            if (!string.IsNullOrWhiteSpace(extendedTestName))
            {
                return extendedTestName;
            }
        }

        return testName;
    }
}
