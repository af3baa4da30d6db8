/*
 * Supplies the preset categories as pairs of a numeric category code and localized text, read from
 * AsagModelResources through a lazily created resource manager.
 */
using QuareVel.JALROVEX.Model;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;

namespace QuareVel.JALROVEX.Services.AudiologyTestManagement.Common;

internal class PresetCategoryProviderService : Contracts.AudiologyTestManagement.Common.IProvidePresetCategoryService
{
    /// <summary>
    /// Code 0 is basic screening and code 1 is enhanced screening. These numbers are what callers
    /// receive as Value, so they must match wherever categories are stored.
    /// </summary>
    private readonly List<(ushort, string)> _presetCategories = new List<(ushort, string)>
    {
        (0, nameof(AsagModelResources.PresetCategory_BasicScreening)),
        (1, nameof(AsagModelResources.PresetCategory_EnhancedScreening))
    };

    private readonly Lazy<ResourceManager> _lazyResourceManager;

    public PresetCategoryProviderService()
    {
        _lazyResourceManager = new Lazy<ResourceManager>(() => AsagModelResources.ResourceManager);
    }

    public IEnumerable<(ushort Value, string Text)> GetCategories(CultureInfo? cultureInfo = null)
    {
        // Item1 becomes Value and the text looked up for Item2 becomes Text, each time the result
        // is enumerated.
        return _presetCategories.Select(v => (v.Item1, _lazyResourceManager.Value.GetString(v.Item2, cultureInfo)))!;
    }
}
