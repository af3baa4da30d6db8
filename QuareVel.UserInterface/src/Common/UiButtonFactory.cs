/*
 * Builds ready-made dialog button sets as sequences of UiButton instances; every command parameter
 * is optional and defaults to null.
 */
using System.Collections.Generic;
using QuareVel.UserInterface.Contracts.Gui.Services.Dialogs;

namespace QuareVel.UserInterface.Common
{
  public static class UiButtonFactory
  {
    public static IEnumerable<IUiButton> CreateOkButton(System.Windows.Input.ICommand command = null)
    {
      return new[]
      {
        new UiButton
        {
          // The lone OK button is marked both IsDefault and IsCancel, so it fills both the default
          // and the cancel role of the dialog.
          Text = DialogResources.UiButton_ButtonText_Ok, IsDefault = true, IsCancel = true, Command = command
        }
      };
    }

    public static IEnumerable<IUiButton> CreateOkCancelButtons(System.Windows.Input.ICommand commandOk = null,
      System.Windows.Input.ICommand commandCancel = null)
    {
      var list = new List<IUiButton>();

      list.Add(new UiButton
      {
        Text = DialogResources.UiButton_ButtonText_Ok, IsDefault = true, IsCancel = false, Command = commandOk
      });
      // Cancel is added after OK, and with two buttons the cancel role moves off OK onto this one.
      list.Add(new UiButton
      {
        Text = DialogResources.UiButton_ButtonText_Cancel, IsDefault = false, IsCancel = true, Command = commandCancel
      });

      return list;
    }
  }
}
