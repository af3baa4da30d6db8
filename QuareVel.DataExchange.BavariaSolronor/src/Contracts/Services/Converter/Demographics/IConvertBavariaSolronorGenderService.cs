/*
 * Maps an optional gender value to GenderValueType and returns a success flag with it, so a caller
 * can detect input that has no mapping.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter.Demographics
{
    using global::QuareVel.DataExchange.BavariaSolronor.Model;
    using global::QuareVel.PatientManagement.Model;

    internal interface IConvertBavariaSolronorGenderService
    {
        public (bool success, GenderValueType bavariaSolronorGender) TryConvertToBavariaSolronor(Gender? pathGender);
    }
}
