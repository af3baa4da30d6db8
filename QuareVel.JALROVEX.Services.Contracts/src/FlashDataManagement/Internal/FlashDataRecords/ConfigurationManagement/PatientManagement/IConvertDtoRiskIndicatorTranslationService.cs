/*
 * Contract that builds risk indicator flash records from DTO risk indicator translations, with a
 * separate sequence of device localization strings passed as a second input.
 */
using System.Collections.Generic;
using QuareVel.JALROVEX.Model.FlashDataRecords.RiskIndicatorManagement;
using QuareVel.Dto.RiskIndicatorManagement;

namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.ConfigurationManagement.PatientManagement;

public interface IConvertDtoRiskIndicatorTranslationService
{
    IEnumerable<RiskIndicatorFlashRecord> Convert(IEnumerable<DtoRiskIndicatorTranslations> riskIndicatorTranslations, IEnumerable<string> deviceLocalizationInformation);
}
