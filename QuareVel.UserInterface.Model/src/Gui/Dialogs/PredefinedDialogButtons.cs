/*
 * Lists the fixed button combinations a dialog can offer.
 */
namespace QuareVel.UserInterface.Model.Gui.Dialogs
{
    public enum PredefinedDialogButtons
    {
        Ok,
        OkCancel,
        YesNo,
        YesNoCancel,
        RetryAbortCancel,
        RetryCancel
    }
}
