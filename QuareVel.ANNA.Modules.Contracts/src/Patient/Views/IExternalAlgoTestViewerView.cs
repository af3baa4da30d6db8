/*
 * IExternalAlgoTestViewerView declares no members; implementing it needs nothing further.
 */
namespace QuareVel.ANNA.Modules.Contracts.Patient.Views;

public interface IExternalAlgoTestViewerView
{
}
