using System;

namespace QuareVel.DataExchange.BavariaSolronor.Model;

/// <summary>
/// Static definition of all risk indicator ids, that are supported by this module.
/// </summary>
internal static class BavariaSolronorRiskIndicatorIds
{
    #region Risk indicator ids

    /// <summary>
    /// Id of the risk indicator for abnormal apgar scores.
    /// </summary>
    public static readonly Guid AbnormalApgarScores = new("8E15EF9E-B079-4A44-9FF8-85C2B321D505");

    /// <summary>
    /// Id of the risk indicator for bacterial meningitis.
    /// </summary>
    public static readonly Guid BacterialMeningitis = new("7EC8AA20-B123-4D4F-A2B4-0E3CCDE6D2DC");

    /// <summary>
    /// Id of the risk indicator for birth weight.
    /// </summary>
    public static readonly Guid BirthWeight = new("F9FDC39C-A005-4D7F-8697-6AAEE154A74F");

    /// <summary>
    /// Id of the risk indicator for care giver concern.
    /// </summary>
    public static readonly Guid CareGiverConsern = new("8B7D66B8-C457-482E-9F74-0FD536E67334");

    /// <summary>
    /// Id of the risk indicator for congenital infection.
    /// </summary>
    public static readonly Guid CongenitalInfection = new("089A388C-4675-4CF6-9F78-5C3077A48273");

    /// <summary>
    /// Id of the risk indicator for cranio facial anomalies.
    /// </summary>
    public static readonly Guid CranioFacialAnomalies = new("6A6922B8-7718-48FF-904E-E90F169EED34");

    /// <summary>
    /// Id of the risk indicator for family history.
    /// </summary>
    public static readonly Guid FamilyHistory = new("A3705E2A-EF8C-4D69-BB9A-D65E9988FB64");

    /// <summary>
    /// Id of the risk indicator for head trauma.
    /// </summary>
    public static readonly Guid HeadTrauma = new("19F0F3BB-0CE8-46C3-9DE5-C5A537B08BB5");

    /// <summary>
    /// Id of the risk indicator for hyperbilirubinemia.
    /// </summary>
    public static readonly Guid Hyperbilirubinemia = new("791EABBB-14CC-4F86-8999-FE386BF1D35E");

    /// <summary>
    /// Id of the risk indicator for illness.
    /// </summary>
    public static readonly Guid Illness = new("C0A517F6-3C9D-4013-9E1A-6BBE9046F426");

    /// <summary>
    /// Id of the risk indicator for mechanical ventilation.
    /// </summary>
    public static readonly Guid MechanicalVentilation = new("AC8AD28B-28D5-40B3-A09A-1DAA03BACF33");

    /// <summary>
    /// Id of the neonatal risk indicator.
    /// </summary>
    public static readonly Guid Neonatal = new("D2E3E4B5-5A40-485B-A1FF-9C732C07E214");

    /// <summary>
    /// Id of the risk indicator for an intensive care stay.
    /// </summary>
    public static readonly Guid IntensivStation = new("A724DEF3-09E8-432E-BF7C-034C14F89AA2");

    /// <summary>
    /// Id of the risk indicator for ototoxic medication.
    /// </summary>
    public static readonly Guid OtoxicMedication = new("0ECBF3CE-FB71-452F-B3A8-1F36ED668314");

    /// <summary>
    /// Id of the risk indicator for progressive hearing loss syndromes.
    /// </summary>
    public static readonly Guid ProgressivHlSyndromes = new("275E58FB-52D1-4AB2-9125-FFE9D0FBAF00");

    /// <summary>
    /// Id of the recurrent risk indicator.
    /// </summary>
    public static readonly Guid Recurrent = new("9A7BBDDA-BBCF-443D-A1A4-C586C6C38652");

    /// <summary>
    /// Id of the risk indicator for stigmata.
    /// </summary>
    public static readonly Guid Stigmata = new("BDC33D2F-D765-438D-A407-88A9DDDEFA1C");

    /// <summary>
    /// Id of the risk indicator for antibiotic therapy.
    /// </summary>
    public static readonly Guid AntibioticTherapy = new("2E7E4F3D-265C-40B9-8272-7C8CE214A392");

    /// <summary>
    /// Id of the LKG risk indicator.
    /// </summary>
    public static readonly Guid LKG = new("C5F7A30D-030D-4066-8E36-30B96E07965F");

    /// <summary>
    /// Id of the risk indicator for early birth.
    /// </summary>
    public static readonly Guid EarlyBirth = new("713D3085-3E67-416B-A58B-E2BB55B52BE7");

    /// <summary>
    /// Id of the risk indicator for perinatal infection.
    /// </summary>
    public static readonly Guid PerinatalInfection = new("A5802968-CE55-4AEB-B7BC-DF11D724084F");

    /// <summary>
    /// Id of the risk indicator for prolonged ventilation.
    /// </summary>
    public static readonly Guid ProlongedVentilation = new("97D1BCBE-477A-4718-A0EA-62C104E2CFBB");

    /// <summary>
    /// Id of the risk indicator for severe asphyxia at birth.
    /// </summary>
    public static readonly Guid SevereAsphyxiaAtBirth = new("BBEC0F52-EFAA-449B-B350-38B558A2A8DE");

    /// <summary>
    /// Id of the risk indicator for an associated syndrome.
    /// </summary>
    public static readonly Guid SyndromeAssociated = new("46C4819C-5ECD-451E-A1B6-ABA45181B769");

    /// <summary>
    /// Id of the risk indicator for other reasons.
    /// </summary>
    public static readonly Guid Other = new("E20DC0BC-82AF-49E6-A813-556835395D54");

    #endregion
}
