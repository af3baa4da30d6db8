/*
 * Turns ABR stimulus types into display names for a chosen culture. A fixed table pairs each type
 * with a resource key, and a resource manager made on first use looks those keys up.
 * GetStimulusTypes translates every table entry lazily. GetStimulusTypeName translates a single
 * type. Both return null for a type that has no key.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr;
using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Abr;
using static QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr.AbrStimulusType;

namespace QuareVel.JALROVEX.Services.AudiologyTestManagement.Abr;

/// <summary>
/// Service that provides ABR stimulus types.
/// </summary>
internal class AbrStimulusTypeProviderService : IProvideAbrStimulusTypeService
{
    /// <summary>
    /// The resource manager is created on first use, not when the service is constructed.
    /// </summary>
    private readonly Lazy<System.Resources.ResourceManager> _lazyResourceManager =
        new(() => ModelResources.ResourceManager);

    /// <summary>
    /// Keys come from nameof on the resource properties, so renaming a resource property also
    /// updates the string used for lookup here. Empty has a null key so that it can still be listed
    /// without being translated.
    /// </summary>
    private readonly Dictionary<AbrStimulusType, string> _abrStimulusTypeDictionary = new()
    {
        { Empty, null },
        { Click, nameof(ModelResources.QuareVel__AudiologyTestManagement__Model__Abr__AbrStimulusType__Click) },
        { Chirp, nameof(ModelResources.QuareVel__AudiologyTestManagement__Model__Abr__AbrStimulusType__Chirp) },
        { HiChirp, nameof(ModelResources.QuareVel__AudiologyTestManagement__Model__Abr__AbrStimulusType__HiChirp) },
        { LoChirp, nameof(ModelResources.QuareVel__AudiologyTestManagement__Model__Abr__AbrStimulusType__LoChirp) },
        { MidChirp, nameof(ModelResources.QuareVel__AudiologyTestManagement__Model__Abr__AbrStimulusType__MidChirp) },
        { ToneBurst500, nameof(ModelResources.QuareVel__AudiologyTestManagement__Model__Abr__AbrStimulusType__ToneBurst500) },
        { ToneBurst750, nameof(ModelResources.QuareVel__AudiologyTestManagement__Model__Abr__AbrStimulusType__ToneBurst750) },
        { ToneBurst1000, nameof(ModelResources.QuareVel__AudiologyTestManagement__Model__Abr__AbrStimulusType__ToneBurst1000) },
        { ToneBurst1500, nameof(ModelResources.QuareVel__AudiologyTestManagement__Model__Abr__AbrStimulusType__ToneBurst1500) },
        { ToneBurst2000, nameof(ModelResources.QuareVel__AudiologyTestManagement__Model__Abr__AbrStimulusType__ToneBurst2000) },
        { ToneBurst3000, nameof(ModelResources.QuareVel__AudiologyTestManagement__Model__Abr__AbrStimulusType__ToneBurst3000) },
        { ToneBurst4000, nameof(ModelResources.QuareVel__AudiologyTestManagement__Model__Abr__AbrStimulusType__ToneBurst4000) }
    };

    /// <inheritdoc cref="IProvideAbrStimulusTypeService"/>
    public IEnumerable<(AbrStimulusType, string)> GetStimulusTypes(
        CultureInfo cultureInfo = null)
    {
        // Every type, including Undefined, is returned. Callers must accept null translations.
        return _abrStimulusTypeDictionary.Select(k =>
        {
            // Stays null for Empty, because calling GetString with a null name would throw.
            string translation = null;
            if (!string.IsNullOrEmpty(k.Value))
            {
                // A null cultureInfo makes ResourceManager use the current UI culture. A key
                // missing from the resources also yields null here.
                translation = _lazyResourceManager.Value.GetString(k.Value, cultureInfo);
            }

            // Select is deferred, so these lookups run again each time the result is enumerated,
            // always with the culture passed to this call.
            return (k.Key, translation);
        });
    }

    /// <inheritdoc cref="IProvideAbrStimulusTypeService"/>
    public string GetStimulusTypeName(
        AbrStimulusType stimulusType,
        CultureInfo cultureInfo = null)
    {
        // Undefined and unmapped types both return null.
        if (!_abrStimulusTypeDictionary.TryGetValue(stimulusType, out var resourceKey) ||
            string.IsNullOrEmpty(resourceKey))
        {
            // Returning here also avoids calling GetString with a null key for Empty.
            return null;
        }

        // Goes through the same lazy manager, so the first call of either method creates it.
        return _lazyResourceManager.Value.GetString(resourceKey, cultureInfo);
    }
}
