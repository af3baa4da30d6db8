using QuareVel.DataExchange.Audble.Model.Version2_0;
using QuareVel.RiskIndicatorManagement.Model;

namespace QuareVel.DataExchange.Audble.Contracts.Services.Converter.ToAudble;

/// <summary>
/// Defines a service that converts a <see cref="PatientRiskIndicator"/> to <see cref="MedicalRecordsPatientTestRecordPatientDataRiskFactorValuePair"/>.
/// </summary>
public interface IConvertToAudblePatientRiskFactorService {

    /// <summary>
    /// Tries to convert a <see cref="PatientRiskIndicator"/> to <see cref="MedicalRecordsPatientTestRecordPatientDataRiskFactorValuePair"/>
    /// </summary>
    /// <param name="patientRisk">The patient risk indicator data.</param>
    /// <param name="allRiskIndicatorTranslations">The dictionary containing guid and name translations.</param>
    /// <returns>If the conversion was successful <c>true</c> and the converted value, otherwise <c>false</c>.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="patientRisk"/> is null.</exception>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="allRiskIndicatorTranslations" /> is null.
    /// </exception>
    public (bool isConverted, MedicalRecordsPatientTestRecordPatientDataRiskFactorValuePair convertedValue) TryConvert(
        PatientRiskIndicator patientRisk , 
        IReadOnlyDictionary<Guid,string> allRiskIndicatorTranslations);
}
