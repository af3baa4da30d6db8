/*
 * Contract that converts patient risk indicators into risk indicator association flash records and
 * back; the element type of the argument decides which Convert overload is bound.
 */
using System.Collections.Generic;
using QuareVel.JALROVEX.Model.FlashDataRecords.RiskIndicatorManagement;
using QuareVel.RiskIndicatorManagement.Model;

namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.PatientManagement;

public interface IConvertPatientRiskFactorAssociationService
{
    IEnumerable<RiskIndicatorAssociationFlashRecord> Convert(IEnumerable<PatientRiskIndicator> patientRiskFactorAssociationList);
    IEnumerable<PatientRiskIndicator> Convert(IEnumerable<RiskIndicatorAssociationFlashRecord> devicePatientRiskFactorAssociationList);
}
