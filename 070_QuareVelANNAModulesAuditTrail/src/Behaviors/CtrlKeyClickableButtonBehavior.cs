using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using DevExpress.Mvvm.UI.Interactivity;

namespace QuareVel.ANNA.Modules.AuditTrail.Behaviors
{
    /// <summary>
    /// Keeps the attached button disabled except while a Ctrl key is held.
    /// </summary>
    public class CtrlKeyClickableButtonBehavior : Behavior<Button>
    {

        protected override void OnAttached()
        {
            base.OnAttached();

            // Handlers are registered on Window with handledEventsToo set, so Ctrl presses are
            // seen even when another element already handled them.
            EventManager.RegisterClassHandler(typeof(Window), Keyboard.KeyDownEvent, new KeyEventHandler(this.OnKeyDown), true);
            EventManager.RegisterClassHandler(typeof(Window), Keyboard.KeyUpEvent, new KeyEventHandler(this.OnKeyUp), true);

            // Starts disabled so the button needs Ctrl held before it can be clicked.
            if (AssociatedObject != null) AssociatedObject.IsEnabled = false;
        }

        protected override void OnDetaching()
        {
            // Re-enables the button so it works normally once the behavior is removed.
            if (AssociatedObject != null) AssociatedObject.IsEnabled = true;

            EventManager.RegisterClassHandler(typeof(Window), Keyboard.KeyUpEvent, new KeyEventHandler(this.OnKeyUp), true);
            EventManager.RegisterClassHandler(typeof(Window), Keyboard.KeyDownEvent, new KeyEventHandler(this.OnKeyDown), true);

            base.OnDetaching();
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            // Either Ctrl key enables the button; other keys leave it as is.
            if ((e != null && e.Key == Key.LeftCtrl) || (e != null && e.Key == Key.RightCtrl))
            {
                if (AssociatedObject != null) AssociatedObject.IsEnabled = true;
            }
        }

        private void OnKeyUp(object sender, KeyEventArgs e)
        {
            // Releasing either Ctrl key disables the button again.
            if ((e != null && e.Key == Key.LeftCtrl) || (e != null && e.Key == Key.RightCtrl))
            {
                if (AssociatedObject != null) AssociatedObject.IsEnabled = false;
            }
        }
    }
}
