/*
 * Provides the ASSR pass criterion choices as numeric values with localized labels, and turns a
 * stored criterion number back into its label. Both methods read the same two-entry list and
 * resolve text through a lazily created resource manager. An input with no matching entry gets the
 * common not-applicable text instead of a translation.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Assr;
using QuareVel.JALROVEX.Services.Resources;

namespace QuareVel.JALROVEX.Services.AudiologyTestManagement.Assr;

/// <summary>
/// Provider service for ASSR pass criterion options.
/// </summary>
internal class AssrPassCriterionOptionProviderService : IProvideAssrPassCriterionOptionService
{
    private readonly Lazy<ResourceManager> _lazyResourceManager;

    /// <summary>
    /// Holds two entries, 2 and 3, in that order. The listing method returns them in this order.
    /// </summary>
    private readonly List<(ushort, string)> _assrPassCriterionList = new List<(ushort, string)>
    {
        (2, nameof(AsagModelResources.AssrPassCriterion_2Of3)),
        (3, nameof(AsagModelResources.AssrPassCriterion_3Of3))
    };

    /// <summary>
    /// Initializes a new instance of the <see cref="AssrPassCriterionOptionProviderService"/> class.
    /// </summary>
    public AssrPassCriterionOptionProviderService()
    {
        _lazyResourceManager = new(() => AsagModelResources.ResourceManager);
    }

    /// <inheritdoc/>
    public IEnumerable<(ushort, string)> GetAssrPassCriterionOptions(CultureInfo cultureInfo = null)
    {
        // The query is lazy, so every enumeration repeats the resource lookups. A null culture
        // means the current UI culture.
        return _assrPassCriterionList.Select(v => (v.Item1, _lazyResourceManager.Value.GetString(v.Item2, cultureInfo)));
    }

    /// <inheritdoc/>
    public string GetAssrPassCriterion(int? assrPassCriterion, CultureInfo cultureInfo = null)
    {
        // A null input means no criterion is stored, so no lookup is attempted.
        if (!assrPassCriterion.HasValue)
            return StringResources.Common_NotApplicable;

        // The first entry whose number matches supplies the label. A value with no entry, such as
        // 1 or 4, leaves FirstOrDefault returning a null string.
        var translatedCriterion = _assrPassCriterionList.Where(x => x.Item1 == (ushort)assrPassCriterion).Select(x => _lazyResourceManager.Value.GetString(x.Item2, cultureInfo)).FirstOrDefault();

        // Both a missing entry and a resource key absent from the resources produce null, so both
        // fall back to the not-applicable text.
        return translatedCriterion ?? StringResources.Common_NotApplicable;
    }
}
