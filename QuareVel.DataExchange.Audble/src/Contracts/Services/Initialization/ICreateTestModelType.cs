/*
 * Contract whose single parameterless Create method supplies a TestModelType instance.
 */
using QuareVel.DataExchange.Audble.Model.Version2_0;

namespace QuareVel.DataExchange.Audble.Contracts.Services.Initialization;

internal interface ICreateTestModelType {
   TestModelType Create();
}
