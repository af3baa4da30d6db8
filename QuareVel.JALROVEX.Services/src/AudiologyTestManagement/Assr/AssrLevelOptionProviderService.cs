/*
 * Supplies the ASSR level choices (30 to 50 in steps of 5) as pairs of a numeric value and
 * localized text. The resource keys are resolved through a shared resource manager that is created
 * lazily.
 */
using QuareVel.JALROVEX.Model;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;

namespace QuareVel.JALROVEX.Services.AudiologyTestManagement.Assr;

internal class AssrLevelOptionProviderService : Contracts.AudiologyTestManagement.Assr.IProvideAssrLevelOptionService
{
    /// <summary>
    /// Each value is paired with its resource key by hand, so adding a level needs both a new tuple
    /// and a matching resource entry. The list order is the order of the output.
    /// </summary>
    private readonly IEnumerable<(ushort value, string nameResourceKey)> _assrLevels = new List<(ushort, string)>
    {
        (30, nameof(AsagModelResources.AbrScreeningLevel_30Db)),
        (35, nameof(AsagModelResources.AbrScreeningLevel_35Db)),
        (40, nameof(AsagModelResources.AbrScreeningLevel_40Db)),
        (45, nameof(AsagModelResources.AbrScreeningLevel_45Db)),
        (50, nameof(AsagModelResources.AbrScreeningLevel_50Db))
    };

    private readonly Lazy<ResourceManager> _lazyResourceManager;

    public AssrLevelOptionProviderService()
    {
        // The resource manager is only fetched when Value is first read during an enumeration, so
        // building this service does not touch the resources.
        _lazyResourceManager = new Lazy<ResourceManager>(() => AsagModelResources.ResourceManager);
    }

    public IEnumerable<(ushort Value, string Text)> GetAssrLevels(CultureInfo? cultureInfo = null)
    {
        // Deferred Select: for example, with culture null, the 30 entry gets its text from the UI
        // culture that is current when the caller iterates.
        var levelsOptions = _assrLevels.Select(v =>
            (v.value, _lazyResourceManager.Value.GetString(v.nameResourceKey, cultureInfo)))!;
        return levelsOptions;
    }
}
