/*
 * Keeps the attached Button disabled except while a Ctrl key is held. Attaching disables the
 * button and subscribes to global post-processed input, where a Ctrl key-down enables it and a
 * Ctrl key-up disables it. Detaching re-enables the button and unsubscribes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using DevExpress.Mvvm.UI.Interactivity;

namespace QuareVel.ANNA.Modules.AuditTrail.Behaviors
{
    public class CtrlKeyClickableButtonBehavior : Behavior<Button>
    {

        protected override void OnAttached()
        {
            base.OnAttached();

            // The handler observes all processed keyboard input, so Ctrl presses are
            // seen even when another element already handled them.
            InputManager.Current.PostProcessInput += this.OnPostProcessInput;

            // Starts disabled because no Ctrl press has been seen yet.
            if (AssociatedObject != null) AssociatedObject.IsEnabled = false;
        }

        protected override void OnDetaching()
        {
            if (AssociatedObject != null) AssociatedObject.IsEnabled = true;

            // InputManager.Current is a static source, so without this unsubscribe the behavior
            // and its button would stay alive and keep being toggled.
            InputManager.Current.PostProcessInput -= this.OnPostProcessInput;

            base.OnDetaching();
        }

        private void OnPostProcessInput(object sender, ProcessInputEventArgs e)
        {
            var keyArgs = e.StagingItem.Input as KeyEventArgs;
            // Non-keyboard input is ignored.
            if (keyArgs == null) return;
            if (keyArgs.RoutedEvent == Keyboard.KeyDownEvent) this.OnKeyDown(sender, keyArgs);
            else if (keyArgs.RoutedEvent == Keyboard.KeyUpEvent) this.OnKeyUp(sender, keyArgs);
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if ((e != null && e.Key == Key.LeftCtrl) || (e != null && e.Key == Key.RightCtrl))
            {
                if (AssociatedObject != null) AssociatedObject.IsEnabled = true;
            }
        }

        private void OnKeyUp(object sender, KeyEventArgs e)
        {
            // Releasing either Ctrl key disables the button, even while the other Ctrl key is
            // still held.
            if ((e != null && e.Key == Key.LeftCtrl) || (e != null && e.Key == Key.RightCtrl))
            {
                if (AssociatedObject != null) AssociatedObject.IsEnabled = false;
            }
        }
    }
}
