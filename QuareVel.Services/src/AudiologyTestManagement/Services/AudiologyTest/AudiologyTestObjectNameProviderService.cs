/*
 * Maps a tested-ear value to its localized label from ModelResources in the requested culture.
 * Left, right and both ears each have their own resource key; any other value yields an empty
 * string. The int overload converts its argument and delegates to the enum overload.
 */
using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
using QuareVel.AudiologyTestManagement.Model.Enums;
using System;
using System.Globalization;

namespace QuareVel.AudiologyTestManagement.Services.AudiologyTest;

/// <inheritdoc cref="IProvideAudiologyTestObjectNameService" />
internal class AudiologyTestObjectNameProviderService : IProvideAudiologyTestObjectNameService
{
    /// <inheritdoc />
    public string GetTestObjectName(TestObject testObject, CultureInfo cultureInfo)
    {
        // The resource manager is checked before the switch, so this throws even for a value that
        // would otherwise map to an empty string.
        var resourceManager = ModelResources.ResourceManager ??
                              throw new InvalidOperationException(
                                  $"{nameof(ModelResources.ResourceManager)} is undefined to deliver a localized value for the tested ear.");

        switch (testObject)
        {
            case TestObject.LeftEar:
                return resourceManager.GetString(
                    "QuareVel__AudiologyTestManagement__Model__TestObject__LeftEar",
                    cultureInfo);
            case TestObject.RightEar:
                return resourceManager.GetString(
                    "QuareVel__AudiologyTestManagement__Model__TestObject__RightEar",
                    cultureInfo);
            case TestObject.BothEars:
                return resourceManager.GetString(
                    "QuareVel__AudiologyTestManagement__Model__TestObject__BothEars",
                    cultureInfo);
            // Values outside the three listed cases return an empty string rather than throwing.
            default:
                return string.Empty;
        }
    }

    /// <inheritdoc />
    public string GetTestObjectName(int testObject, CultureInfo cultureInfo)
    {
        // The int is narrowed to short before the enum cast. In an unchecked context, 65537
        // becomes 1, so out-of-range inputs wrap instead of failing.
        return GetTestObjectName((TestObject)(short)testObject, cultureInfo);
    }
}
