/*
 * Message categories: severities 0 to 3, then 900 for missing configuration, and a skip code per
 * imported entity, from users at 2100 to patients at 4000.
 */
namespace PATH.DataExchange.XML.Model;

public enum XmlDataExchangeMessageCategory
{
    Ok = 0,
    Information = 1,
    Warning = 2,
    Error = 3,
    ConfigurationMissing = 900,
    ImportUserSkipped = 2100,
    ImportSiteSkipped = 3000,
    ImportFacilitySkipped = 3100,
    ImportLocationSkipped = 3200,
    ImportRiskSkipped = 3300,
    ImportCommentSkipped = 3400,
    ImportRaceTypeSkipped = 3500,
    ImportNurseryTypeSkipped = 3600,
    ImportContactTypeSkipped = 3700,
    ImportContactSkipped = 3800,
    ImportPatientSkipped = 4000,
}
