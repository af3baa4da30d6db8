/*
 * Maps an optional patient-management gender to the export gender and reports whether the mapping
 * succeeded, with Indeterminate becoming Divers. A null gender or any value outside the four
 * handled cases returns false with Empty. An explicit Empty returns true with Empty, so callers
 * that read only the value cannot tell these cases apart.
 */
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter.Demographics;
using QuareVel.DataExchange.BavariaSolronor.Model;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataExchange.BavariaSolronor.Services.Converter.Demographics;

internal class BavariaSolronorGenderConverterService : IConvertBavariaSolronorGenderService
{
    public (bool, GenderValueType) TryConvertToBavariaSolronor(Gender? pathGender)
    {
        if (!pathGender.HasValue)
        {
            return (false, GenderValueType.Empty);
        }

        switch (pathGender.Value)
        {
            case Gender.Empty:
                return (true, GenderValueType.Empty);
            case Gender.Male:
                return (true, GenderValueType.Male);
            case Gender.Female:
                return (true, GenderValueType.Female);
            case Gender.Indeterminate:
                return (true, GenderValueType.Divers);
            default:
                return (false, GenderValueType.Empty);
        }
    }
}
