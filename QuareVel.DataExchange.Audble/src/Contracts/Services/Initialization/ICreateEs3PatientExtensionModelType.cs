/*
 * Contract whose single parameterless Create method supplies an ES3_PatientExtensionModelType
 * instance.
 */
using QuareVel.DataExchange.Audble.Model.Version2_0;

namespace QuareVel.DataExchange.Audble.Contracts.Services.Initialization;

internal interface ICreateEs3PatientExtensionModelType {
    ES3_PatientExtensionModelType Create();
}
