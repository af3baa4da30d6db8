/*
 * Maps the risk indicator Guid ids declared in BavariaSolronorRiskIndicatorIds to
 * RiskFactorNameType values through one static dictionary that is built once for the type and
 * shared by every instance. Convert is a single read-only lookup with no other state, so calls
 * need no particular order. Each of the 25 declared ids has exactly one entry. Guid keys compare
 * by value, so an id parsed from the same text in either letter case still matches. The map uses
 * index-initializer syntax, so a repeated key would silently overwrite the earlier value instead
 * of failing when the type is initialized.
 */
using System;
using System.Collections.Generic;

using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter.Demographics;

using QuareVel.DataExchange.BavariaSolronor.Model;

namespace QuareVel.DataExchange.BavariaSolronor.Services.Converter.Demographics;

/// <summary>
/// Converts a guid value to a bavaria solronor specific <see cref="RiskFactorNameType"/>.
/// </summary>
internal class BavariaSolronorRiskIndicatorTypeConverterService : IConvertBavariaSolronorRiskIndicatorTypeService
{
    #region Class variables

    /// <summary>
    /// Holds the global mapping.
    /// </summary>
    private static readonly Dictionary<Guid, RiskFactorNameType> Map = new()
    {
        [BavariaSolronorRiskIndicatorIds.AbnormalApgarScores] = RiskFactorNameType.AbnormalApgarScores,
        [BavariaSolronorRiskIndicatorIds.BacterialMeningitis] = RiskFactorNameType.BacterialMeningitis,
        [BavariaSolronorRiskIndicatorIds.BirthWeight] = RiskFactorNameType.BirthWeight,
        [BavariaSolronorRiskIndicatorIds.CareGiverConsern] = RiskFactorNameType.CareGiverConsern,
        [BavariaSolronorRiskIndicatorIds.CongenitalInfection] = RiskFactorNameType.CongenitalInfection,
        [BavariaSolronorRiskIndicatorIds.CranioFacialAnomalies] = RiskFactorNameType.CranioFacialAnomalies,
        [BavariaSolronorRiskIndicatorIds.FamilyHistory] = RiskFactorNameType.FamilyHistory,
        [BavariaSolronorRiskIndicatorIds.HeadTrauma] = RiskFactorNameType.HeadTrauma,
        [BavariaSolronorRiskIndicatorIds.Hyperbilirubinemia] = RiskFactorNameType.Hyperbilirubinemia,
        [BavariaSolronorRiskIndicatorIds.MechanicalVentilation] = RiskFactorNameType.MechanicalVentilation,
        [BavariaSolronorRiskIndicatorIds.Neonatal] = RiskFactorNameType.Neonatal,
        [BavariaSolronorRiskIndicatorIds.OtoxicMedication] = RiskFactorNameType.OtoxicMedication,
        [BavariaSolronorRiskIndicatorIds.SyndromeAssociated] = RiskFactorNameType.SyndromeAssociated,
        [BavariaSolronorRiskIndicatorIds.ProgressivHlSyndromes] = RiskFactorNameType.ProgressivHlSyndromes,
        [BavariaSolronorRiskIndicatorIds.PerinatalInfection] = RiskFactorNameType.PerinatalInfection,
        [BavariaSolronorRiskIndicatorIds.Stigmata] = RiskFactorNameType.Stigmata,
        [BavariaSolronorRiskIndicatorIds.SevereAsphyxiaAtBirth] = RiskFactorNameType.SevereAsphyxiaAtBirth,
        [BavariaSolronorRiskIndicatorIds.Recurrent] = RiskFactorNameType.Recurrent,
        [BavariaSolronorRiskIndicatorIds.AntibioticTherapy] = RiskFactorNameType.AntibioticTherapy,
        [BavariaSolronorRiskIndicatorIds.IntensivStation] = RiskFactorNameType.IntensivStation,
        [BavariaSolronorRiskIndicatorIds.Illness] = RiskFactorNameType.Illness,
        [BavariaSolronorRiskIndicatorIds.LKG] = RiskFactorNameType.LKG,
        [BavariaSolronorRiskIndicatorIds.EarlyBirth] = RiskFactorNameType.EarlyBirth,
        [BavariaSolronorRiskIndicatorIds.ProlongedVentilation] = RiskFactorNameType.ProlongedVentilation,
        [BavariaSolronorRiskIndicatorIds.Other] = RiskFactorNameType.Other
    };

    #endregion

    #region IConvertBavariaSolronorRiskIndicatorTypeService methods

    /// <inheritdoc />
    public RiskFactorNameType? Convert(Guid riskIndicatorId)
    {
        // Identifiers without an entry in the map, including Guid.Empty, yield null instead of
        // throwing, so callers must treat null as unsupported. Adding a new indicator needs both
        // an id in BavariaSolronorRiskIndicatorIds and an entry here, or it is silently dropped.
        if (!Map.TryGetValue(riskIndicatorId, out var foundValue))
        {
            // Returning here keeps a miss apart from a hit, because the return type is nullable
            // and RiskFactorNameType alone has no "not found" value.
            return null;
        }

        // Example: BavariaSolronorRiskIndicatorIds.LKG yields RiskFactorNameType.LKG, and
        // IntensivStation yields RiskFactorNameType.IntensivStation.
        return foundValue;
    }

    #endregion
}
