/*
 * Shows a themed DevExpress message box for a set of abstract IUiButton definitions and reports
 * which of them was pressed. Each button becomes a UICommand that carries the original button in
 * its Tag, so the command returned by ThemedMessageBox.Show maps straight back to it. The
 * DialogImage is turned into an icon through DialogImageConverter. ShowAsync runs the same steps
 * as a task on the UI scheduler.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using QuareVel.UserInterface.Contracts.Gui.Services.Dialogs;
using QuareVel.UserInterface.Contracts.Gui.Services.MessagesBoxes;

namespace QuareVel.UserInterface.Wpf.WithDevExpress.MessageBoxes
{
    public class MessageBoxService : IProvideMessageBoxService
    {
        #region IProvideMessageBoxService

        public IUiButton? Show(string message, string windowTitle, IEnumerable<IUiButton> buttons, UserInterface.Model.Gui.Dialogs.DialogImage image)
        {
            var commands = new List<UICommand>();
            
            foreach (IUiButton button in buttons)
            {
                // Copies the caption, the cancel and default flags and the button's command; the
                // Tag is the only link back to the IUiButton.
                commands.Add(new UICommand()
                {
                    Caption = button.Text,
                    IsCancel = button.IsCancel,
                    IsDefault = button.IsDefault,
                    Command = button.Command,
                    Tag = button,
                });
            }

            var imageConverter = new DialogImageConverter();
            // A null from the converter, for example for DialogImage.None, shows the box without
            // an icon.
            object? convertedImage = imageConverter.Convert(image, typeof(System.Windows.Media.ImageSource), null, Thread.CurrentThread.CurrentUICulture);
            
            UICommand? pressedButton = ThemedMessageBox.Show(
                message: message, 
                buttons: commands, 
                caption: windowTitle, 
                icon: convertedImage is not null ? convertedImage as System.Windows.Media.ImageSource : null);
            // Null when the dialog returns no command, or when the command's tag is not an
            // IUiButton.
            return pressedButton?.Tag as IUiButton;
        }

        public Task<IUiButton?> ShowAsync(string message, string windowTitle, IEnumerable<IUiButton> buttons, UserInterface.Model.Gui.Dialogs.DialogImage image, CancellationToken cancellationToken)
        {
            // The scheduler is taken from the caller's synchronization context, so ShowAsync must
            // be called from a thread that has one, typically the UI thread. Otherwise
            // TaskScheduler.FromCurrentSynchronizationContext throws InvalidOperationException.
            TaskScheduler uiScheduler = TaskScheduler.FromCurrentSynchronizationContext();

            return Task.Factory.StartNew(() =>
            {
                    var commands = new List<UICommand>();
                    
                    foreach (IUiButton button in buttons)
                    {
                        commands.Add(new UICommand()
                        {
                            Caption = button.Text,
                            IsCancel = button.IsCancel,
                            IsDefault = button.IsDefault,
                            Command = button.Command,
                            Tag = button,
                        });
                    }

                    var imageConverter = new DialogImageConverter();
                    object? convertedImage = imageConverter.Convert(image, typeof(System.Windows.Media.ImageSource), null, Thread.CurrentThread.CurrentUICulture);
            
                    UICommand? pressedButton = ThemedMessageBox.Show(
                        message: message, 
                        buttons: commands, 
                        caption: windowTitle, 
                        icon: convertedImage is not null ? convertedImage as System.Windows.Media.ImageSource : null);
                    return pressedButton?.Tag as IUiButton;
            }, default, TaskCreationOptions.None, uiScheduler);
        }

        #endregion IProvideMessageBoxService
    }
}
