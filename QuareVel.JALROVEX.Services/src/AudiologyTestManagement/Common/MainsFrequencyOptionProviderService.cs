/*
 * Supplies the mains-frequency configuration choices (Auto, 50 Hz, 60 Hz) as pairs of the
 * instrument enum value and localized text. The resource manager is obtained lazily and used by a
 * deferred projection.
 */
using QuareVel.JALROVEX.Model;
using QuareVel.InstrumentManagement.Model;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;

namespace QuareVel.JALROVEX.Services.AudiologyTestManagement.Common;

internal class MainsFrequencyOptionProviderService : Contracts.AudiologyTestManagement.Common.IProvideMainsFrequencyOptionService
{
    /// <summary>
    /// The tuple items are unnamed, so the method below reads them as Item1 (the enum value) and
    /// Item2 (the resource key name).
    /// </summary>
    private readonly IEnumerable<(InstrumentMainsFrequencyConfiguration, string)> _mainsFrequencyOptions = new List<(InstrumentMainsFrequencyConfiguration, string)>
    {
        (InstrumentMainsFrequencyConfiguration.Auto, nameof(AsagModelResources.MainsFrequencyConfiguration_Auto)),
        (InstrumentMainsFrequencyConfiguration.FiftyHz, nameof(AsagModelResources.MainsFrequencyConfiguration_Fifty_Hz)),
        (InstrumentMainsFrequencyConfiguration.SixtyHz, nameof(AsagModelResources.MainsFrequencyConfiguration_Sixty_Hz))
    };

    private readonly Lazy<ResourceManager> _lazyResourceManager;

    public MainsFrequencyOptionProviderService()
    {
        _lazyResourceManager = new Lazy<ResourceManager>(() => AsagModelResources.ResourceManager);
    }

    public IEnumerable<(InstrumentMainsFrequencyConfiguration, string)> GetMainsFrequencyOptions(
        CultureInfo? cultureInfo = null)
    {
        // The output tuples are also unnamed. Because the projection is deferred, the strings are
        // looked up in the given culture, or the current UI culture if null, each time the result
        // is iterated.
        return _mainsFrequencyOptions.Select(v => (v.Item1, _lazyResourceManager.Value.GetString(v.Item2, cultureInfo)))!;
    }
}
