namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal;

using QuareVel.JALROVEX.Model;
using Model.Contracts.FlashData;
using Model.FlashData;
using PatientManagement.Model.FieldConfigurations;

/// <summary>
/// Provides an interface providing a service to convert <see cref="PatientFieldNumber" /> to the matching <see cref="UniqueFieldNumber" /> and back.
/// </summary>
public interface IConvertPatientFieldNumberToUfnService
{
    /// <summary>
    /// Converts the given <paramref name="patientFieldNumber"/> to the ASAG device related unique field number.
    /// </summary>
    /// <param name="patientFieldNumber">The patient field number.</param>
    /// <param name="uniqueFieldNumber">The out parameter providing the unique field number in case the conversion succeeded.</param>
    bool TryConvert(PatientFieldNumber patientFieldNumber, out UniqueFieldNumber uniqueFieldNumber);

    /// <summary>
    /// Converts the given <paramref name="uniqueFieldNumber"/> from the ASAG device related unique field number back to the common <see cref="PatientFieldNumber" />.
    /// </summary>
    /// <param name="uniqueFieldNumber">The unique field number.</param>
    /// <param name="patientFieldNumber">The out parameter providing the patient field number in case the conversion succeeded.</param>
    bool TryConvertBack(UniqueFieldNumber uniqueFieldNumber, out PatientFieldNumber patientFieldNumber);
}
