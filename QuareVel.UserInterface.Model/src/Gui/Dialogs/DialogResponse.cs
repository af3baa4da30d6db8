/*
 * Lists the outcomes a dialog can report; None is a separate member from Cancel and No.
 */
namespace QuareVel.UserInterface.Model.Gui.Dialogs
{
    public enum DialogResponse
    {
        Cancel,
        No,
        None,
        Ok,
        Yes,
        Retry,
        Ignore
    }
}
