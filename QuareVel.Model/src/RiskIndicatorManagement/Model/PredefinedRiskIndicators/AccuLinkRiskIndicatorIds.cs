/*
 * Holds a fixed set of risk indicator identifiers as static read-only Guid fields, each parsed
 * once when the class is first used and compared by value wherever it is read.
 */
using System;

namespace QuareVel.RiskIndicatorManagement.Model.PredefinedRiskIndicators;

/// <summary>
/// A collection of available AccuLink Risk Indicators.
/// </summary>
public static class AccuLinkRiskIndicatorIds
{
    /// <summary>
    /// Guid parsing ignores letter case, so the mixed upper and lower case strings in this list
    /// give ordinary Guid values that equal the same identifier written in any case.
    /// </summary>
    public static readonly Guid RiskFactorFamilyHistoryHearingLoss = new Guid("e466b627-6dea-4dd1-a4b8-999e4b6f662a");
    /// <summary>
    /// Static read-only stops callers from reassigning these fields, and Guid is a value type, so a
    /// copy handed out cannot alter the field.
    /// </summary>
    public static readonly Guid RiskFactorLowBirthWeight = new Guid("35366ab0-c3a9-4075-82dd-bab53c59922e");
    public static readonly Guid RiskFactorCulturePositivePostnatalInfectionsAssociatedWithSensorineuralHearingLoss = new Guid("baf1285e-e872-44e6-a0c1-ed5bb32a19d7");
    public static readonly Guid RiskFactorInUteroInfections = new Guid("318a84f4-8b2a-49ba-b33b-b7fcd4a63ddd");
    public static readonly Guid RiskFactorCraniofacialAnomalies = new Guid("e605f75a-a776-4440-901c-d88a843dc1e5");
    public static readonly Guid RiskFactorAbnormalApgarScores = new Guid("d7484077-ae63-47f5-a45f-685640bc76fc");
    public static readonly Guid RiskFactorCaregiverConcern = new Guid("f2a643f9-c93a-4521-a506-fdf5b4b89c00");
    public static readonly Guid RiskFactorHeadTrauma = new Guid("5308060d-5857-436c-bb0c-a456fbb52172");
    public static readonly Guid RiskFactorSyndromesAssociatedWithHearingLoss = new Guid("bf00fbed-7d7d-48db-8d8b-20c843fef22e");
    /// <summary>
    /// Changing any string here gives a different Guid, so every comparison against that field then
    /// matches a different identifier.
    /// </summary>
    public static readonly Guid RiskFactorPhysicalFindings = new Guid("FDF7C281-A4EC-4bd6-928A-4098BAA9650D");
    public static readonly Guid RiskFactorNeonatalIntensiveCare = new Guid("aaae0360-02ff-4a6f-853d-5422ab5805ee");
    public static readonly Guid RiskFactorNeurodegenerativeDisorders = new Guid("0A588A2D-575A-4cba-ABD4-6CF0A0BA4F63");
    public static readonly Guid RiskFactorChemotherapy = new Guid("C1B4886F-47C9-49b2-A4CE-98C1E6A14D02");
    public static readonly Guid RiskFactorSevereAsphyxiaAtBirth = new Guid("2CE17D36-4E13-4db4-B757-6C4F6F80B1C5");
    public static readonly Guid RiskFactorRecurrentOtitisMediaWithEffusionOme = new Guid("2e10f621-fd7f-40bb-8daa-8dd263131335");

    public static readonly Guid RiskFactorStigmataSyndromeAssociatedWithLoss = new Guid("48d6f2f8-e668-4496-a073-c2e065b8e1f3");
    public static readonly Guid RiskFactorPerinatalInfection = new Guid("db00dc7a-32bb-4157-aaba-a224d152aa8a");
}
