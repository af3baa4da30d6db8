/*
 * Supplies the yes/no auto-start choices as pairs of a boolean and a localized label. Each label
 * is looked up by its resource key in the AsagModelResources resource manager.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Abr;

namespace QuareVel.JALROVEX.Services.AudiologyTestManagement.Abr;

/// <summary>
/// Provider service for ABR auto start.
/// </summary>
internal class AbrAutoStartOptionProviderService : IProvideAbrAutoStartOptionService
{
    /// <summary>
    /// Only the factory is stored at construction, so the resource manager is fetched on the first
    /// label lookup.
    /// </summary>
    private readonly Lazy<ResourceManager> _lazyResourceManager;

    /// <summary>
    /// Fixed order, true first and then false. The string in each pair is a resource key, not
    /// display text.
    /// </summary>
    private readonly IEnumerable<(bool, string)> _assrAutoStartOptions = new List<(bool, string)>
    {
        (true, nameof(AsagModelResources.AssrAbr_AutoStart_Yes)),
        (false, nameof(AsagModelResources.AssrAbr_AutoStart_No))
    };

    /// <summary>
    /// Initializes a new instance of the <see cref="AbrAutoStartOptionProviderService"/> class.
    /// </summary>
    public AbrAutoStartOptionProviderService()
    {
        _lazyResourceManager = new(() => AsagModelResources.ResourceManager);
    }

    /// <inheritdoc cref="IProvideAbrAutoStartOptionService"/>
    public IEnumerable<(bool, string)> GetAbrAutoStartOptions(CultureInfo cultureInfo = null)
    {
        // The query is lazy, so labels are looked up again on every enumeration. A null culture
        // makes GetString use the current UI culture.
        return _assrAutoStartOptions.Select(v => (v.Item1, _lazyResourceManager.Value.GetString(v.Item2, cultureInfo)));
    }
}
