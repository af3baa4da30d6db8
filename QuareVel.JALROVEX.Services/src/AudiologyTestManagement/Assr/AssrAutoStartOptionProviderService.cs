/*
 * Supplies the ASSR auto-start choices as pairs of a flag and its display text. The text is looked
 * up in AsagModelResources, either in the culture passed in or, when that is null, in the current
 * UI culture.
 */
using QuareVel.JALROVEX.Model;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;

namespace QuareVel.JALROVEX.Services.AudiologyTestManagement.Assr;

internal class AssrAutoStartOptionProviderService : Contracts.AudiologyTestManagement.Assr.IProvideAssrAutoStartOptionService
{
    /// <summary>
    /// The order of this list is the order callers receive: the enabled option first, then the
    /// disabled one.
    /// </summary>
    private readonly IEnumerable<(bool IsEnabled, string ModalityResourceKey)> _assrAutoStartOptions = new List<(bool, string)>
    {
        (true, nameof(AsagModelResources.AssrAbr_AutoStart_Yes)),
        (false, nameof(AsagModelResources.AssrAbr_AutoStart_No))
    };

    private readonly Lazy<ResourceManager> _lazyResourceManager;

    public AssrAutoStartOptionProviderService()
    {
        _lazyResourceManager = new Lazy<ResourceManager>(() => AsagModelResources.ResourceManager);
    }

    public IEnumerable<(bool Value, string Text)> GetAssrAutoStartOptions(CultureInfo? cultureInfo = null)
    {
        // The lookup runs when the result is enumerated, not when this method returns, so each
        // enumeration reads the strings again.
        var modalityOptions = _assrAutoStartOptions.Select(v =>
            (v.IsEnabled, _lazyResourceManager.Value.GetString(v.ModalityResourceKey, cultureInfo)))!;
        return modalityOptions;
    }
}
