/*
 * Seeds risk indicators for HiTrack from a lazily built table that maps each risk indicator Guid
 * to a resource key and an export code. Get lists the table's keys. GetNameTranslation resolves
 * the resource key in the HiTrackRiskFactors resources for a given culture, and GetCode returns
 * the export code. An unknown id gives null from both lookups, and descriptions are never
 * translated.
 */
namespace QuareVel.DataExchange.HiTrack.Csv.Services.Configuration;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;

using QuareVel.DataExchange.HiTrack.Csv.ResourceFiles;
using QuareVel.RiskIndicatorManagement.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Model.PredefinedRiskIndicators;

internal class ProvideHiTrackRisksJcih2017Service : IProvideRiskIndicatorSeedsService
{
    #region Fields

    /// <summary>
    /// Static and lazy, so the table is built once per process, on first access. It holds nineteen
    /// entries: thirteen under AccuLink ids and six under RiskIndicatorIds. Names come from nameof
    /// on the resource class, so renaming a resource property changes the key at compile time. A
    /// duplicate Guid would make the dictionary initializer throw ArgumentException when the table
    /// is first evaluated.
    /// </summary>
    public static readonly Lazy<IReadOnlyDictionary<Guid, (string Name, string Code)>> RiskIndicatorSeedsJcih2017 = new Lazy<IReadOnlyDictionary<Guid, (string, string)>>(() => new Dictionary<Guid, (string, string)>
    {
        // AccuLink JCIH risk factors
        { AccuLinkRiskIndicatorIds.RiskFactorFamilyHistoryHearingLoss, (nameof(HiTrackRiskFactors.RiskFactorFamilyHistoryHearingLoss), "FX") },
        { AccuLinkRiskIndicatorIds.RiskFactorLowBirthWeight, (nameof(HiTrackRiskFactors.RiskFactorLowBirthWeight), "BW") },
        { AccuLinkRiskIndicatorIds.RiskFactorInUteroInfections, (nameof(HiTrackRiskFactors.RiskFactorInUteroInfections), "CI") },
        { AccuLinkRiskIndicatorIds.RiskFactorCraniofacialAnomalies, (nameof(HiTrackRiskFactors.RiskFactorCraniofacialAnomalies), "CF") },
        { AccuLinkRiskIndicatorIds.RiskFactorAbnormalApgarScores, (nameof(HiTrackRiskFactors.RiskFactorAbnormalApgarScores), "AP") },
        { AccuLinkRiskIndicatorIds.RiskFactorCaregiverConcern, (nameof(HiTrackRiskFactors.RiskFactorCaregiverConcern), "RCAREGC") },
        { AccuLinkRiskIndicatorIds.RiskFactorHeadTrauma, (nameof(HiTrackRiskFactors.RiskFactorHeadTrauma), "RHEADT") },
        { AccuLinkRiskIndicatorIds.RiskFactorSyndromesAssociatedWithHearingLoss, (nameof(HiTrackRiskFactors.RiskFactorSyndromesAssociatedWithHearingLoss), "RSYNPHL") },
        { AccuLinkRiskIndicatorIds.RiskFactorPhysicalFindings, (nameof(HiTrackRiskFactors.RiskFactorPhysicalFindings), "HL") },
        { AccuLinkRiskIndicatorIds.RiskFactorNeonatalIntensiveCare, (nameof(HiTrackRiskFactors.RiskFactorNeonatalIntensiveCare), "NN5L") },
        { AccuLinkRiskIndicatorIds.RiskFactorNeurodegenerativeDisorders, (nameof(HiTrackRiskFactors.RiskFactorNeurodegenerativeDisorders), "ND") },
        { AccuLinkRiskIndicatorIds.RiskFactorChemotherapy, (nameof(HiTrackRiskFactors.RiskFactorChemotherapy), "CHEM") },
        { AccuLinkRiskIndicatorIds.RiskFactorCulturePositivePostnatalInfectionsAssociatedWithSensorineuralHearingLoss, (nameof(HiTrackRiskFactors.RiskFactorCulturePositivePostnatalInfectionsAssociatedWithSensorineuralHearingLoss), "ME") },

        // Hardcoded risk factors
        { RiskIndicatorIds.RiskFactorOtotoxicMedication, (nameof(HiTrackRiskFactors.RiskFactorOtotoxicMedication), "OD") },
        { RiskIndicatorIds.RiskFactorHyperbilirubinemia, (nameof(HiTrackRiskFactors.RiskFactorHyperbilirubinemia), "HY") },
        { RiskIndicatorIds.RiskFactorMechanicalVentilation, (nameof(HiTrackRiskFactors.RiskFactorMechanicalVentilation), "MV") },
        { RiskIndicatorIds.RiskFactorNicu, (nameof(HiTrackRiskFactors.RiskFactorNicu), "RILLNICU") },
        { RiskIndicatorIds.RiskFactorEffusion, (nameof(HiTrackRiskFactors.RiskFactorEffusion), "ROMEFF") },
        { RiskIndicatorIds.RiskFactorEcmo, (nameof(HiTrackRiskFactors.RiskFactorEcmo), "RNEONATI") },
    });

    private readonly Lazy<ResourceManager> _lazyHiTrackRiskIndicatorResourceManager;

    #endregion

    #region Constructor

    public ProvideHiTrackRisksJcih2017Service()
    {
        // The resource manager is fetched on the first translation request, not during
        // construction.
        _lazyHiTrackRiskIndicatorResourceManager = new Lazy<ResourceManager>(() => HiTrackRiskFactors.ResourceManager);
    }

    #endregion

    #region Methods

    public IEnumerable<Guid> Get()
    {
        // Returns the key collection of the shared table, so callers see exactly the nineteen
        // seeded ids.
        return RiskIndicatorSeedsJcih2017.Value.Keys;
    }

    public string GetNameTranslation(Guid riskIndicatorId, CultureInfo cultureInfo)
    {
        // For example, the Hyperbilirubinemia id yields the key "RiskFactorHyperbilirubinemia",
        // which is then looked up for the culture. An id that is not in the table, or a blank
        // name, returns null without touching the resources.
        if (!RiskIndicatorSeedsJcih2017.Value.TryGetValue(riskIndicatorId, out (string Name, string Code) riskIndicatorInfo)
            || string.IsNullOrWhiteSpace(riskIndicatorInfo.Name))
        {
            return null;
        }

        // ResourceManager falls back through parent cultures to the neutral resources, and it
        // returns null if no resource has the key.
        return _lazyHiTrackRiskIndicatorResourceManager.Value.GetString(riskIndicatorInfo.Name, cultureInfo);
    }

    public string GetDescriptionTranslation(Guid riskIndicatorId, CultureInfo cultureInfo)
    {
        // Always returns null, whatever the id.
        return null;
    }

    public string GetCode(Guid riskIndicatorId)
    {
        // For example, RiskIndicatorIds.RiskFactorNicu gives "RILLNICU"; an unknown id or a blank
        // code gives null.
        if (!RiskIndicatorSeedsJcih2017.Value.TryGetValue(riskIndicatorId, out (string Name, string Code) riskIndicatorInfo)
            || string.IsNullOrWhiteSpace(riskIndicatorInfo.Code))
        {
            return null;
        }

        return riskIndicatorInfo.Code;
    }

    #endregion
}
