using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Abr;

namespace QuareVel.JALROVEX.Services.AudiologyTestManagement.Abr;

/// <summary>
/// Provider service for ABR levels.
/// </summary>
internal class AbrLevelProviderService : IProvideAbrLevelService
{
    private readonly Lazy<ResourceManager> _lazyResourceManager;

    /// <summary>
    /// Initializes a new instance of the <see cref="AbrLevelProviderService"/> class.
    /// </summary>
    public AbrLevelProviderService()
    {
        _lazyResourceManager = new(() => AsagModelResources.ResourceManager);
    }

    /// <summary>
    /// Screening levels in 5 dB steps from 30 to 50, keyed to their resource names.
    /// </summary>
    private readonly IEnumerable<(ushort, string)> _abrLevels = new List<(ushort, string)>
    {
        (30, nameof(AsagModelResources.AbrScreeningLevel_30Db)),
        (35, nameof(AsagModelResources.AbrScreeningLevel_35Db)),
        (40, nameof(AsagModelResources.AbrScreeningLevel_40Db)),
        (45, nameof(AsagModelResources.AbrScreeningLevel_45Db)),
        (50, nameof(AsagModelResources.AbrScreeningLevel_50Db))
    };

    /// <summary>
    /// Each call overwrites this field, so concurrent calls share one field and the last write
    /// wins.
    /// </summary>
    private IEnumerable<(ushort, string)> _translatedAbrLevels = Array.Empty<(ushort, string)>();

    /// <summary>
    /// Retrieves the available options for ABR levels.
    /// </summary>
    /// <param name="cultureInfo"> The culture info to be used. </param>
    /// <returns> A collection of level options. </returns>
    public IEnumerable<(ushort, string)> GetAbrLevels(CultureInfo cultureInfo = null)
    {
        // ToList builds the translations now, so later culture changes do not affect this result.
        _translatedAbrLevels = _abrLevels
         .Select(v => (v.Item1, cultureInfo is not null ? _lazyResourceManager.Value.GetString(v.Item2, cultureInfo) : _lazyResourceManager.Value.GetString(v.Item2)))
         .ToList();

        // The field was just assigned a non-null list, so the fallback never applies.
        return _translatedAbrLevels ?? Array.Empty<(ushort, string)>();
    }
}
