/*
 * Contract whose single parameterless Create method supplies an ABaer_PatientModelType instance.
 */
using QuareVel.DataExchange.Audble.Model.Version2_0;

namespace QuareVel.DataExchange.Audble.Contracts.Services.Initialization;

internal interface ICreateABaerPatientModelType {
    ABaer_PatientModelType Create();
}
