using System;

namespace QuareVel.RiskIndicatorManagement.Model.PredefinedRiskIndicators
{
    /// <summary>
    /// Risk Indicator Identifiers of ANNA JCIH Compliance Indicators
    /// </summary>
    public class AnnaRiskIndicatorIds
    {
        /// <summary>
        /// Caregiver Concern ANNA Risk Indicator ID
        /// </summary>
        public static readonly Guid CaregiverConcern =
            new Guid("d93b5558-0ea1-44ee-b3de-64e0b05ff1a9");

        /// <summary>
        /// Family History of Any Hearing Loss ANNA Risk Indicator ID
        /// </summary>
        public static readonly Guid FamilyHistoryHearingLoss =
            new Guid("be093abb-5a99-4857-b103-8355b4af097e");

        /// <summary>
        /// NICU (Other than for Hyperbilirubinemia Treatment) >5 Days ANNA Risk Indicator ID
        /// </summary>
        public static readonly Guid NicuGt5Days =
            new Guid("e5fe4baf-6bf2-4182-bacc-04516882cbc1");

        /// <summary>
        /// In-Utero Infections Associated with Hearing Loss ANNA Risk Indicator ID
        /// </summary>
        public static readonly Guid InUteroInfections =
            new Guid("ee00982e-d1e0-4f49-976d-89b1449058e1");

        /// <summary>
        /// Craniofacial Anomalies Including those that Involve Structural Aspects of the Ear, Ear Canal, and/or Ear Tag (in Conjunction with an Identified Syndrome or Other Risk Indicator) ANNA Risk Indicator ID
        /// </summary>
        public static readonly Guid CraniofacialAnomalies =
            new Guid("254411dd-b751-4c6e-9ba4-3c29ee497e0b");

        /// <summary>
        /// Physical Findings Associated with an Identified Syndrome that Include a Sensorineural, Conductive or Mixed Hearing Loss, or a Syndrome that is Known to be Frequently Associated with a Progressive or Late-Onset Hearing Loss ANNA Risk Indicator ID
        /// </summary>
        public static readonly Guid PhysicalFindings =
            new Guid("a0347081-2c8b-4f3f-96bb-ee8e7c9a593b");

        /// <summary>
        /// Syndrome Associated with a Progressive or Late-Onset Hearing Loss ANNA Risk Indicator ID
        /// </summary>
        public static readonly Guid Syndrome =
            new Guid("5c8c61e9-4f9c-4749-845d-1b422078b9d7");

        /// <summary>
        /// Neurodegenerative Disorders ANNA Risk Indicator ID
        /// </summary>
        public static readonly Guid NeurodegenerativeDisorders =
            new Guid("e97c4998-e7a6-4ee3-a1bc-635e5545a4cf");

        /// <summary>
        /// Postnatal Infections Associated with Sensorineural Hearing Loss ANNA Risk Indicator ID
        /// </summary>
        public static readonly Guid PostnatalInfections =
            new Guid("2c3b2d1a-fc68-4c66-b5d9-f37f26d5472b");

        /// <summary>
        /// Head Trauma ANNA Risk Indicator ID
        /// </summary>
        public static readonly Guid HeadTrauma =
            new Guid("dcbd6ddb-9d19-4680-af8a-9db06987a9dc");

        /// <summary>
        /// Chemotherapy ANNA Risk Indicator ID
        /// </summary>
        public static readonly Guid Chemotherapy =
            new Guid("5a33c46e-3a0a-4c79-bd30-ed8747e37768");
    }
}
