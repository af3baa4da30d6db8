/*
 * Offers the selectable ASSR measuring times as pairs of a numeric value and a localized label.
 * Labels are resolved from AsagModelResources through a lazily created resource manager, using the
 * culture the caller passes in.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Assr;

namespace QuareVel.JALROVEX.Services.AudiologyTestManagement.Assr;

/// <summary>
/// Provider service for ASSR measuring time.
/// </summary>
internal class AssrMeasuringTimeOptionProviderService : IProvideAssrMeasuringTimeOptionService
{
    /// <summary>
    /// Only the factory is stored at construction, so the resource manager is read on its first
    /// Value access.
    /// </summary>
    private readonly Lazy<ResourceManager> _lazyResourceManager;

    /// <summary>
    /// Six options in ascending order, from 300 to 600 in steps of 60. Each value is 60 times the
    /// minute count in its key name, so 420 pairs with the 7-minute key.
    /// </summary>
    private readonly IEnumerable<(ushort, string)> _assrLevels = new List<(ushort, string)>
    {
        (300, nameof(AsagModelResources.AssrMearingTime_5Minutes)),
        (360, nameof(AsagModelResources.AssrMearingTime_6Minutes)),
        (420, nameof(AsagModelResources.AssrMearingTime_7Minutes)),
        (480, nameof(AsagModelResources.AssrMearingTime_8Minutes)),
        (540, nameof(AsagModelResources.AssrMearingTime_9Minutes)),
        (600, nameof(AsagModelResources.AssrMearingTime_10Minutes))
    };

    /// <summary>
    /// Initializes a new instance of the <see cref="AssrMeasuringTimeOptionProviderService"/> class.
    /// </summary>
    public AssrMeasuringTimeOptionProviderService()
    {
        _lazyResourceManager = new(() => AsagModelResources.ResourceManager);
    }

    /// <inheritdoc/>
    public IEnumerable<(ushort assrMeasuringTimeLevel, string measuringTimeTranslation)> GetAssrMeasuringTimeOptions(CultureInfo cultureInfo = null)
    {
        // The projection is deferred: labels are resolved on every enumeration, and a null culture
        // makes GetString fall back to the current UI culture.
        return _assrLevels.Select(v => (v.Item1, _lazyResourceManager.Value.GetString(v.Item2, cultureInfo)));
    }
}
