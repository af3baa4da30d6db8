using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using QuareVel.RiskIndicatorManagement.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Model.PredefinedRiskIndicators;

namespace QuareVel.RiskIndicatorManagement.Services.Seeds;

/// <summary>
/// Provides predefined risk indicator seeds for the Anna system using embedded resources for localization.
/// </summary>
internal class AnnaRiskIndicatorSeedsProviderService : IProvideRiskIndicatorSeedsService
{
    /// <summary>
    /// Maps each predefined indicator id to its name and description keys in the embedded
    /// resources. The map is built once per process and shared by all instances.
    /// </summary>
    private static readonly Lazy<IReadOnlyDictionary<Guid, (string nameResourceKey, string descriptionResourceKey)>>
        DefaultRiskIndicators = new(() =>
            new Dictionary<Guid, (string, string)>
            {
                {
                    // The keys must match entries in the RiskIndicatorResources file. A missing
                    // key makes the lookups return null instead of throwing.
                    AnnaRiskIndicatorIds.CaregiverConcern,
                    ("RiskIndicator_Name_CaregiverConcern",
                        "RiskIndicator_Desc_CaregiverConcern")
                },
                {
                    AnnaRiskIndicatorIds.FamilyHistoryHearingLoss,
                    ("RiskIndicator_Name_FamilyHistoryHearLoss",
                        "RiskIndicator_Desc_FamilyHistoryHearLoss")
                },
                {
                    // The key names this entry in hours: 5 days × 24 = 120 hours.
                    AnnaRiskIndicatorIds.NicuGt5Days,
                    ("RiskIndicator_Name_NicuGt120Hours",
                        "RiskIndicator_Desc_NicuGt120Hours")
                },
                {
                    AnnaRiskIndicatorIds.InUteroInfections,
                    ("RiskIndicator_Name_InUteroInfections",
                        "RiskIndicator_Desc_InUteroInfections")
                },
                {
                    AnnaRiskIndicatorIds.CraniofacialAnomalies,
                    ("RiskIndicator_Name_CranioFacialAnomalies",
                        "RiskIndicator_Desc_CranioFacialAnomalies")
                },
                {
                    AnnaRiskIndicatorIds.PhysicalFindings,
                    ("RiskIndicator_Name_PhysicalFindings",
                        "RiskIndicator_Desc_PhysicalFindings")
                },
                {
                    AnnaRiskIndicatorIds.Syndrome,
                    ("RiskIndicator_Name_SyndromesAssociatedHearLoss",
                        "RiskIndicator_Desc_SyndromesAssociatedHearLoss")
                },
                {
                    AnnaRiskIndicatorIds.NeurodegenerativeDisorders,
                    ("RiskIndicator_Name_NeurodegenerativeDisorders",
                        "RiskIndicator_Desc_NeurodegenerativeDisorders")
                },
                {
                    AnnaRiskIndicatorIds.PostnatalInfections,
                    ("RiskIndicator_Name_CulturePositivePostnatalInfections",
                        "RiskIndicator_Desc_CulturePositivePostnatalInfections")
                },
                {
                    AnnaRiskIndicatorIds.HeadTrauma,
                    ("RiskIndicator_Name_HeadTrauma",
                        "RiskIndicator_Desc_HeadTrauma")
                },
                {
                    AnnaRiskIndicatorIds.Chemotherapy,
                    ("RiskIndicator_Name_Chemotherapy",
                        "RiskIndicator_Desc_Chemotherapy")
                }
            });

    /// <summary>
    /// Wraps the generated resource class's manager, so a lookup falls back to the neutral culture
    /// when the requested culture has no entry.
    /// </summary>
    private readonly Lazy<ResourceManager> _lazyResourceManager;

    /// <summary>
    /// Initializes a new instance of the <see cref="AnnaRiskIndicatorSeedsProviderService"/> class.
    /// </summary>
    public AnnaRiskIndicatorSeedsProviderService()
    {
        _lazyResourceManager = new Lazy<ResourceManager>(() => RiskIndicatorResources.ResourceManager);
    }

    /// <summary>
    /// Gets the IDs of predefined risk indicators.
    /// </summary>
    /// <returns>List of risk indicator GUIDs.</returns>
    public IEnumerable<Guid> Get()
    {
        // Returns the map's key collection directly; the order is not guaranteed by Dictionary.
        return DefaultRiskIndicators.Value.Keys;
    }

    /// <summary>
    /// Gets the localized name for a risk indicator.
    /// </summary>
    /// <param name="riskIndicatorId">The GUID identifier of the risk indicator.</param>
    /// <param name="cultureInfo">The culture info for localization.</param>
    /// <returns>The localized name or null if not found.</returns>
    public string? GetNameTranslation(Guid riskIndicatorId, CultureInfo cultureInfo)
    {
        // An unknown id or a blank key returns null before any resource lookup is made.
        if (!DefaultRiskIndicators.Value.TryGetValue(riskIndicatorId, out var resources) ||
            string.IsNullOrWhiteSpace(resources.nameResourceKey))
        {
            return null;
        }

        // The text comes from the given culture or its fallback chain; the result is null when no
        // resource has the key.
        return _lazyResourceManager.Value.GetString(resources.nameResourceKey, cultureInfo);
    }

    /// <summary>
    /// Gets the localized description for a risk indicator.
    /// </summary>
    /// <param name="riskIndicatorId">The GUID identifier of the risk indicator.</param>
    /// <param name="cultureInfo">The culture info for localization.</param>
    /// <returns>The localized description or null if not found.</returns>
    public string? GetDescriptionTranslation(Guid riskIndicatorId, CultureInfo cultureInfo)
    {
        // Same checks as the name lookup, applied to the description key.
        if (!DefaultRiskIndicators.Value.TryGetValue(riskIndicatorId, out var resources) ||
            string.IsNullOrWhiteSpace(resources.descriptionResourceKey))
        {
            return null;
        }

        return _lazyResourceManager.Value.GetString(resources.descriptionResourceKey, cultureInfo);
    }

    /// <summary>
    /// Gets the code for a risk indicator. Currently returns null as codes are not defined.
    /// </summary>
    /// <param name="riskIndicatorId">The GUID identifier of the risk indicator.</param>
    /// <returns>The risk indicator code, or null if not defined.</returns>
    public string? GetCode(Guid riskIndicatorId)
    {
        // Always null for every id, including unknown ones.
        return null;
    }
}
