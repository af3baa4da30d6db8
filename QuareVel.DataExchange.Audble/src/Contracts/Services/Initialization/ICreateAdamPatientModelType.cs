/*
 * Contract whose single parameterless Create method supplies an Adam_PatientModelType instance.
 */
using QuareVel.DataExchange.Audble.Model.Version2_0;

namespace QuareVel.DataExchange.Audble.Contracts.Services.Initialization;

internal interface ICreateAdamPatientModelType {
    Adam_PatientModelType Create();
}
