using System;

namespace QuareVel.RiskIndicatorManagement.Model.PredefinedRiskIndicators
{
    /// <summary>
    /// Set of predefined risk indicator IDs
    /// </summary>
    public static class RiskIndicatorIds
    {
        /// <summary>
        /// Ototoxic Medication risk indicator
        /// </summary>
        public static readonly Guid RiskFactorOtotoxicMedication
            = new Guid("78a61bcd-c80e-4024-afa3-5f4aa3301b76");

        /// <summary>
        /// Hyperbilirubinemia risk indicator
        /// </summary>
        public static readonly Guid RiskFactorHyperbilirubinemia
            = new Guid("3509789c-cd6b-4e4d-8282-6e3693b58ddb");

        /// <summary>
        /// Mechanical ventilation risk indicator
        /// </summary>
        public static readonly Guid RiskFactorMechanicalVentilation
            = new Guid("7eb6344b-7f43-440d-87ee-e748d8af9442");

        /// <summary>
        /// NICU risk indicator
        /// </summary>
        public static readonly Guid RiskFactorNicu
            = new Guid("525594AC-5BA3-4225-8FF3-7320788DA0D2");

        /// <summary>
        /// Effusion risk indicator
        /// </summary>
        public static readonly Guid RiskFactorEffusion
            = new Guid("7D3ED424-C20B-4121-ACAD-E886AC74F680");

        /// <summary>
        /// ECMO risk indicator
        /// </summary>
        public static readonly Guid RiskFactorEcmo
          = new Guid("5cb1deb5-1490-45b7-920d-0197327b13d0");
    }
}
