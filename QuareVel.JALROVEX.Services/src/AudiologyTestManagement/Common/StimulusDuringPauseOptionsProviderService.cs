/*
 * Supplies the yes/no choices for whether a stimulus is presented during a pause. Each choice
 * pairs a flag with text resolved from AsagModelResources when the result is enumerated.
 */
using QuareVel.JALROVEX.Model;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;

namespace QuareVel.JALROVEX.Services.AudiologyTestManagement.Common;

internal class StimulusDuringPauseOptionsProviderService : Contracts.AudiologyTestManagement.Common.IProvideStimulusDuringPauseOptionService
{
    /// <summary>
    /// The named tuple elements let the projection read IsEnabled and ModalityResourceKey directly.
    /// True comes first in the output.
    /// </summary>
    private readonly IEnumerable<(bool IsEnabled, string ModalityResourceKey)> _stimulusDuringPauseOptions = new List<(bool, string)>
    {
        (true, nameof(AsagModelResources.AbrStimulusDuringPause_Yes)),
        (false, nameof(AsagModelResources.AbrStimulusDuringPause_No))
    };

    private readonly Lazy<ResourceManager> _lazyResourceManager;

    public StimulusDuringPauseOptionsProviderService()
    {
        _lazyResourceManager = new Lazy<ResourceManager>(() => AsagModelResources.ResourceManager);
    }

    public IEnumerable<(bool IsEnabled, string Text)> GetStimulusDuringPauseOptions(CultureInfo? cultureInfo = null)
    {
        // Nothing is looked up until the caller iterates, so the resource manager is first created
        // on the first iteration, not in the constructor.
        var modalityOptions = _stimulusDuringPauseOptions.Select(v =>
                (v.IsEnabled, _lazyResourceManager.Value.GetString(v.ModalityResourceKey, cultureInfo)))!;
        return modalityOptions;
    }
}
