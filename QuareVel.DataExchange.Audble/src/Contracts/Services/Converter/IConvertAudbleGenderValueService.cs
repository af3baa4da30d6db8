using QuareVel.DataExchange.Audble.Model.Version2_0;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataExchange.Audble.Contracts.Services.Converter;

/// <summary>
/// Defines a service that converts between the Audble and the patient management gender object types
/// </summary>
internal interface IConvertAudbleGenderValueService {

    /// <summary>
    /// Converts a <see cref="GenderType"/> to a <see cref="Gender"/>.
    /// </summary>
    /// <param name="audbleGender">The audble gender.</param>
    /// <returns>Tuple with the conversion result flag and the patient management gender. </returns>
    public (bool isConverted, Gender? convertedValue) TryConvert(GenderType audbleGender);

    /// <summary>
    /// Converts a <see cref="Gender"/> to a <see cref="GenderType"/>.
    /// </summary>
    /// <param name="pathGender">The patient management gender.</param>
    /// <returns>Tuple with the conversion result flag and the Audble gender. </returns>
    public (bool isConverted, GenderType? convertedValue) TryConvertToAudble(Gender? pathGender);
}
