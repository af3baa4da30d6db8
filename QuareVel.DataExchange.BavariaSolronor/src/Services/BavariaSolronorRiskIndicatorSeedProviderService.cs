/*
 * Maps a fixed set of risk indicator IDs to translated names, translated descriptions and plain
 * codes. One static, lazily built dictionary holds, for each ID, a resource-source flag, a name
 * key, a description key and a code, and every instance reads that same dictionary. Each lookup
 * method first finds the ID with TryGetValue, then either returns the stored code or picks one of
 * two resource managers by the flag. Get lists the IDs that the lookups accept, but no call order
 * is needed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using QuareVel.DataExchange.BavariaSolronor.Model;
using QuareVel.RiskIndicatorManagement.Contracts.Services;

namespace QuareVel.DataExchange.BavariaSolronor.Services
{
    /// <summary>
    /// Supplies the risk indicator IDs for this export, together with their translated names,
    /// descriptions and codes.
    /// </summary>
    internal class BavariaSolronorRiskIndicatorSeedProviderService
        : IProvideRiskIndicatorSeedsService
    {
        /// <summary>
        /// Each entry chooses its resource manager by the flag: true reads from the shared risk
        /// indicator resources, false from the export-specific ones. The code string is returned as
        /// it stands, spelling included, so changing it changes what GetCode returns.
        /// SyndromeAssociated uses its name key as its description key too.
        /// </summary>
        private static readonly Lazy<IReadOnlyDictionary<Guid, (bool useCommonResource, string translationNameResourceKey, string translationDescriptionResourceKey, string code)>>
            BavariaSolronorRiskIndicatorMap = new (() => new Dictionary<Guid, (bool, string, string, string)>
            {
                { BavariaSolronorRiskIndicatorIds.AbnormalApgarScores, (true, "RiskIndicator_Name_AbnormalApgarScores", "RiskIndicator_Desc_AbnormalApgarScores", "AbnormalApgarScores") },
                { BavariaSolronorRiskIndicatorIds.BacterialMeningitis, (true, "RiskIndicator_Name_BacterialMeningitis", "RiskIndicator_Desc_BacterialMeningitis", "BacterialMeningitis") },
                { BavariaSolronorRiskIndicatorIds.BirthWeight, (true, "RiskIndicator_Name_LowBirthWeight", "RiskIndicator_Desc_LowBirthWeight", "BirthWeight") },
                { BavariaSolronorRiskIndicatorIds.CareGiverConsern, (true, "RiskIndicator_Name_CaregiverConcern", "RiskIndicator_Desc_CaregiverConcern", "CareGiverConsern") },
                { BavariaSolronorRiskIndicatorIds.CongenitalInfection, (true, "RiskIndicator_Name_CongenitalInfection", "RiskIndicator_Desc_CongenitalInfection", "CongenitalInfection") },
                { BavariaSolronorRiskIndicatorIds.CranioFacialAnomalies, (true, "RiskIndicator_Name_CranioFacialAnomalies", "RiskIndicator_Desc_CranioFacialAnomalies", "CranioFacialAnomalies") },
                { BavariaSolronorRiskIndicatorIds.FamilyHistory, (true, "RiskIndicator_Name_FamilyHistoryHearLoss", "RiskIndicator_Desc_FamilyHistoryHearLoss", "FamilyHistory") },
                { BavariaSolronorRiskIndicatorIds.HeadTrauma, (true, "RiskIndicator_Name_HeadTrauma", "RiskIndicator_Desc_HeadTrauma", "HeadTrauma") },
                { BavariaSolronorRiskIndicatorIds.Hyperbilirubinemia, (true, "RiskIndicator_Name_Hyperbilirubinemia", "RiskIndicator_Desc_Hyperbilirubinemia", "Hyperbilirubinemia") },
                { BavariaSolronorRiskIndicatorIds.MechanicalVentilation, (true, "RiskIndicator_Name_MechanicalVentilation", "RiskIndicator_Desc_MechanicalVentilation", "MechanicalVentilation") },
                { BavariaSolronorRiskIndicatorIds.Neonatal, (true, "RiskIndicator_Name_NeonatalIndicators", "RiskIndicator_Desc_NeonatalIndicators", "Neonatal") },
                { BavariaSolronorRiskIndicatorIds.OtoxicMedication, (true, "RiskIndicator_Name_OtotoxicMedication", "RiskIndicator_Desc_OtotoxicMedication", "OtoxicMedication") },
                { BavariaSolronorRiskIndicatorIds.SyndromeAssociated, (true, "RiskIndicator_Name_Syndrome", "RiskIndicator_Name_Syndrome", "SyndromeAssociated") },
                { BavariaSolronorRiskIndicatorIds.ProgressivHlSyndromes, (true, "RiskIndicator_Name_SyndromesAssociatedHearLoss", "RiskIndicator_Desc_SyndromesAssociatedHearLoss", "ProgressivHlSyndromes") },
                { BavariaSolronorRiskIndicatorIds.PerinatalInfection, (true, "RiskIndicator_Name_PerinatalInfection", "RiskIndicator_Desc_PerinatalInfection", "PerinatalInfection") },
                { BavariaSolronorRiskIndicatorIds.Stigmata, (true, "RiskIndicator_Name_Stigmata", "RiskIndicator_Desc_Stigmata", "Stigmata") },
                { BavariaSolronorRiskIndicatorIds.SevereAsphyxiaAtBirth, (true, "RiskIndicator_Name_SevereAsphyxiaAtBirth", "RiskIndicator_Desc_SevereAsphyxiaAtBirth", "SevereAsphyxiaAtBirth") },
                { BavariaSolronorRiskIndicatorIds.Recurrent, (true, "RiskIndicator_Name_OtotitisMedia", "RiskIndicator_Desc_OtotitisMedia", "Recurrent") },
                { BavariaSolronorRiskIndicatorIds.AntibioticTherapy, (true, "RiskIndicator_Name_Chemotherapy", "RiskIndicator_Desc_Chemotherapy", "AntibioticTherapy") },
                { BavariaSolronorRiskIndicatorIds.IntensivStation, (false, "RiskIndicator_Name_IntensivStation", "RiskIndicator_Desc_IntensivStation", "IntensivStation") },
                { BavariaSolronorRiskIndicatorIds.Illness, (false, "RiskIndicator_Name_Illness", "RiskIndicator_Desc_Illness", "Illness") },
                { BavariaSolronorRiskIndicatorIds.LKG, (false, "RiskIndicator_Name_LKG", "RiskIndicator_Desc_LKG", "LKG") },
                { BavariaSolronorRiskIndicatorIds.EarlyBirth, (false, "RiskIndicator_Name_EarlyBirth", "RiskIndicator_Desc_EarlyBirth", "EarlyBirth") },
                { BavariaSolronorRiskIndicatorIds.ProlongedVentilation, (false, "RiskIndicator_Name_ProlongedVentilation", "RiskIndicator_Desc_ProlongedVentilation", "ProlongedVentilation") },
                { BavariaSolronorRiskIndicatorIds.Other, (false, "RiskIndicator_Name_Other", "RiskIndicator_Desc_Other", "Other") },
            });

        /// <summary>
        /// Both managers are created on first use, so a lookup that only needs one of them never
        /// loads the other.
        /// </summary>
        private readonly Lazy<ResourceManager> _lazyCommonResourceManager;
        /// <summary>
        /// Each instance gets its own pair of Lazy wrappers, so the wrapping lambdas run once per
        /// instance, on the first Value access of each.
        /// </summary>
        private readonly Lazy<ResourceManager> _lazyBavariaSolronorResourceManager;

        /// <summary>
        /// Nothing is loaded here. The lambdas only capture how to reach each ResourceManager, and
        /// they run on first use.
        /// </summary>
        public BavariaSolronorRiskIndicatorSeedProviderService()
        {
            _lazyCommonResourceManager = new(() => QuareVel.RiskIndicatorResources.ResourceManager);
            _lazyBavariaSolronorResourceManager = new(() => Resources.BavariaSolronorRiskIndicatorResources.ResourceManager);
        }

        /// <summary>
        /// Returned in dictionary enumeration order, which Dictionary does not guarantee.
        /// </summary>
        public IEnumerable<Guid> Get()
        {
            // The first Value access builds all 25 entries. A repeated ID in the initializer would
            // make Add throw here, and Lazy, in its default mode, caches that exception and throws
            // it again on every later access.
            return BavariaSolronorRiskIndicatorMap.Value.Keys;
        }

        public string GetNameTranslation(Guid riskIndicatorId, CultureInfo cultureInfo)
        {
            // An unknown ID gives null rather than an exception; callers must handle null.
            if (!BavariaSolronorRiskIndicatorMap.Value.TryGetValue(riskIndicatorId, out var ids))
            {
                return null;
            }

            // For example, BirthWeight has the flag true, so its name comes from the shared
            // manager under the key RiskIndicator_Name_LowBirthWeight, not from a key built from
            // the ID's own name.
            if (ids.useCommonResource)
            {
                // ResourceManager.GetString returns null when a key is missing for the culture and
                // its fallbacks.
                return _lazyCommonResourceManager.Value.GetString(ids.translationNameResourceKey, cultureInfo);
            }

            // Reached only for the six entries flagged false (IntensivStation, Illness, LKG,
            // EarlyBirth, ProlongedVentilation, Other), which read the export-specific resources.
            return _lazyBavariaSolronorResourceManager.Value.GetString(ids.translationNameResourceKey, cultureInfo);
        }

        /// <summary>
        /// Works the same way as GetNameTranslation, but uses the description key. For
        /// SyndromeAssociated both keys are RiskIndicator_Name_Syndrome, so its description is the
        /// same text as its name.
        /// </summary>
        public string GetDescriptionTranslation(Guid riskIndicatorId, CultureInfo cultureInfo)
        {
            if (!BavariaSolronorRiskIndicatorMap.Value.TryGetValue(riskIndicatorId, out var ids))
            {
                // An unknown ID gives null here as well, without touching either resource manager.
                return null;
            }

            // The same flag picks the manager for both name and description, so an entry can't
            // take its name from one resource set and its description from the other.
            if (ids.useCommonResource)
            {
                // A missing description key gives null, the same as a missing name key.
                return _lazyCommonResourceManager.Value.GetString(ids.translationDescriptionResourceKey, cultureInfo);
            }

            // For example, LKG reads RiskIndicator_Desc_LKG from the export-specific manager in
            // the requested culture, or from its fallbacks.
            return _lazyBavariaSolronorResourceManager.Value.GetString(ids.translationDescriptionResourceKey, cultureInfo);
        }

        /// <summary>
        /// No resource lookup is involved here, so the returned code is the same in every culture.
        /// </summary>
        public string GetCode(Guid riskIndicatorId)
        {
            // Only the dictionary is read, so neither lazy resource manager is created by this
            // method.
            if (!BavariaSolronorRiskIndicatorMap.Value.TryGetValue(riskIndicatorId, out var ids))
            {
                // null means the ID is not one of the 25 mapped IDs. The stored codes themselves
                // are never null or empty.
                return null;
            }

            // The code is the fourth tuple item as written. For example, CareGiverConsern returns
            // "CareGiverConsern", even though its resource keys use the spelling Caregiver.
            return ids.code;
        }
    }
}
