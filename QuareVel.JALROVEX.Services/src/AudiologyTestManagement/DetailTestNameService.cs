/*
 * Chooses a display name for a test by trying sources in a fixed order and returning the first
 * that yields text. The order is: the detail name passed in, the name service chosen for the
 * configured tracking system, the static resource for the flash record identifier, that
 * identifier's text without a trailing "Record", "SUN" for that type, the static resource for the
 * test type, and the enum name.
 */
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement;
using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.ResourceManagement.Contracts.Services;
using QuareVel.TrackingManagement.Model;
using System;
using System.Collections.Generic;

namespace QuareVel.JALROVEX.Services.AudiologyTestManagement;

internal class DetailTestNameService : IProvideDetailTestNameService
{
    readonly IProvideStaticResourcesService _staticResourceService;
    readonly IProvideAudiologyTestNameService _audiologyTestNameService;

    public DetailTestNameService(
        ITypeResolverService typeResolverService,
        ILoadConfigurationService<TrackingSystemConfiguration> loadTrackingConfigurationService,
        IProvideStaticResourcesService staticResourceService)
    {
        _staticResourceService = staticResourceService ?? throw new ArgumentNullException(nameof(staticResourceService));

        // Without a configured tracking system id, the factory default settings signature is used.
        // The name service is chosen once, here, for the instance's lifetime.
        var testSystemId = loadTrackingConfigurationService.Load().TrackingSystemConfigurationId ?? Signatures.FactoryDefaultSettings;
        _audiologyTestNameService = typeResolverService.ResolveOrFactoryDefault<IProvideAudiologyTestNameService>(testSystemId);
    }

    public string GetTestNameByOrderedPreferredCriteria(string testDetailName, FlashDataRecordIdentifier flashRecordIdentifier, TestType testType)
    {
        if (!string.IsNullOrEmpty(testDetailName))
        {
            return testDetailName;
        }

        var internationalTestName = _audiologyTestNameService.GetTestName((int)testType, null, testDetailName);
        if (!string.IsNullOrEmpty(internationalTestName))
        {
            return internationalTestName;
        }

        if (_staticResourceService.TryGet(flashRecordIdentifier, out internationalTestName) && !string.IsNullOrEmpty(internationalTestName))
        {
            return internationalTestName;
        }


        var result = flashRecordIdentifier.ToString();
        var recordString = "Record";
        // A name such as "AbrRecord" gives "Abr". An identifier whose name ends in "Record" always
        // ends the search at this step, before the test type is looked at.
        if (result?.EndsWith(recordString) == true)
        {
            result = result.Remove(result.Length - recordString.Length);
            return result;
        }

        if (testType == TestType.Sun)
        {
            return "SUN"; // Last effort to get an international name for the test type
        }

        if (_staticResourceService.TryGet(testType, out internationalTestName) && !string.IsNullOrEmpty(internationalTestName))
        {
            return internationalTestName;
        }

        internationalTestName = testType.ToString() ?? string.Empty;
        return internationalTestName;
    }
}
