/*
 * Contract whose single parameterless Create method supplies an A5PatientExtensionType instance.
 */
using QuareVel.DataExchange.Audble.Model.Version2_0;

namespace QuareVel.DataExchange.Audble.Contracts.Services.Initialization;

internal interface ICreateA5PatientExtension {
    A5PatientExtensionType Create();
}
