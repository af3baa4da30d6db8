/*
 * Supplies the preset status choices as pairs of an active flag and localized text, using the same
 * lazy resource-manager lookup as the other option providers.
 */
using QuareVel.JALROVEX.Model;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;

namespace QuareVel.JALROVEX.Services.AudiologyTestManagement.Common;

internal class PresetStatusOptionsProviderService : Contracts.AudiologyTestManagement.Common.IProvidePresetStatusOptionService
{
    /// <summary>
    /// Holds the active (true) and inactive (false) entries, in that order; their resource keys are
    /// stored as names produced by nameof.
    /// </summary>
    private readonly IEnumerable<(bool, string)> _presetCategories = new List<(bool, string)>
    {
        (true, nameof(AsagModelResources.Preset_Status_Active)),
        (false, nameof(AsagModelResources.Preset_Status_Inactive))
    };

    private readonly Lazy<ResourceManager> _lazyResourceManager;

    public PresetStatusOptionsProviderService()
    {
        _lazyResourceManager = new Lazy<ResourceManager>(() => AsagModelResources.ResourceManager);
    }

    public IEnumerable<(bool IsActive, string Text)> GetPresetStatusOptions(CultureInfo? cultureInfo = null)
    {
        // Item1 becomes IsActive. The resource string for Item2 is fetched lazily, per
        // enumeration, in the culture given or the current UI culture.
        return _presetCategories.Select(v => (v.Item1, _lazyResourceManager.Value.GetString(v.Item2, cultureInfo)))!;
    }
}
