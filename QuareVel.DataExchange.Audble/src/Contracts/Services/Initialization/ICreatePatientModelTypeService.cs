using QuareVel.DataExchange.Audble.Model.Version2_0;

namespace QuareVel.DataExchange.Audble.Contracts.Services.Initialization;

/// <summary>
/// Defines a services that creates a new <see cref="PatientModelType"/> data type instance.
/// </summary>
internal interface ICreatePatientModelTypeService {
    /// <summary>
    /// Returns a new PatientModelType instance on each call, ready to be filled during export.
    /// </summary>
    PatientModelType Create();
}
