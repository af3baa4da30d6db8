/*
 * Declares the empty ICommentListViewModel contract; it requires no members.
 */
namespace QuareVel.ANNA.Modules.Contracts.PatientManagement.ViewModels;

public interface ICommentListViewModel
{
}
