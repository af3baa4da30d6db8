namespace QuareVel.ANNA.Modules.Contracts.Patient.ViewModels;

/// <summary>
/// Marks a view that shows the patient fields of one tracking system.
/// </summary>
public interface IFieldsViewProvider
{
}
