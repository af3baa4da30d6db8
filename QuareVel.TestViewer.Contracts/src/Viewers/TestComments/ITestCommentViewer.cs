/*
 * Marks a viewer bound to an ITestCommentViewerViewModel; it adds no members of its own.
 */
using QuareVel.UserInterface.Contracts.Gui.Viewers;

namespace QuareVel.TestViewer.Contracts.Viewers.TestComments;

public interface ITestCommentViewer : IViewer<ITestCommentViewerViewModel>
{
}
