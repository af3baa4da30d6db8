/*
 * Maps each AbrStimulusPolarity value to a localized display name from ModelResources. A
 * dictionary from polarity to resource key drives both methods. GetStimulusPolarities projects
 * every entry into a (polarity, name) pair, and GetStimulusPolarityName resolves a single
 * polarity. Both resolve text through a lazily created resource manager and pass the culture
 * straight to GetString, where null means the current UI culture.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr;
using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Abr;
using static QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr.AbrStimulusPolarity;

namespace QuareVel.JALROVEX.Services.AudiologyTestManagement.Abr;

/// <summary>
/// Service that provides ABR stimulus polarity types.
/// </summary>
internal class AbrStimulusPolarityTypeProviderService : IProvideAbrStimulusPolarityService
{
    private readonly Lazy<System.Resources.ResourceManager> _lazyResourceManager;

    /// <summary>
    /// Four entries. A polarity missing from this dictionary does not appear in
    /// GetStimulusPolarities, and GetStimulusPolarityName returns null for it.
    /// </summary>
    private readonly Dictionary<AbrStimulusPolarity, string> _abrStimulusPolarities = new()
    {
        { Alternating, nameof(ModelResources.QuareVel__AudiologyTestManagement__Model__Abr__AbrStimulusPolarity__Alternating) },
        { AlternatingSeparateTraces, nameof(ModelResources.QuareVel__AudiologyTestManagement__Model__Abr__AbrStimulusPolarity__AlternatingSeparateTraces) },
        { Negative, nameof(ModelResources.QuareVel__AudiologyTestManagement__Model__Abr__AbrStimulusPolarity__Negative) },
        { Positive, nameof(ModelResources.QuareVel__AudiologyTestManagement__Model__Abr__AbrStimulusPolarity__Positive) }
    };

    public AbrStimulusPolarityTypeProviderService()
    {
        _lazyResourceManager = new(() => ModelResources.ResourceManager);
    }

    /// <inheritdoc cref="IProvideAbrStimulusPolarityService"/>
    public IEnumerable<(AbrStimulusPolarity, string)> GetStimulusPolarities(
        CultureInfo cultureInfo = null)
    {
        // The projection is deferred: translations are fetched on every enumeration, in the
        // dictionary's enumeration order.
        return _abrStimulusPolarities.Select(k =>
        {
            string translation = null;
            // A null or empty key leaves the name null instead of attempting a resource lookup.
            if (!string.IsNullOrEmpty(k.Value))
            {
                translation = _lazyResourceManager.Value.GetString(k.Value, cultureInfo);
            }

            return (k.Key, translation);
        });
    }

    /// <inheritdoc cref="IProvideAbrStimulusPolarityService"/>
    public string GetStimulusPolarityName(
        AbrStimulusPolarity stimulusPolarity,
        CultureInfo cultureInfo = null)
    {
        // An unknown polarity and an empty key both end here with null, and the resource manager
        // is not touched.
        if (!_abrStimulusPolarities.TryGetValue(stimulusPolarity, out var resourceKey) ||
            string.IsNullOrEmpty(resourceKey))
        {
            return null;
        }

        // A key that has no entry in the resources also yields null, because GetString returns
        // null when a resource is not found.
        return _lazyResourceManager.Value.GetString(resourceKey, cultureInfo);
    }
}
