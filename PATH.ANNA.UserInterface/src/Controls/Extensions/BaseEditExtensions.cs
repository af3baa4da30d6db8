/*
 * Lets XAML attach a command to a DevExpress BaseEdit so that pressing Enter in the editor runs
 * it, with an optional parameter in a second attached property. Setting the command property hooks
 * or unhooks the editor's KeyDown handler. At key time the handler reads the command and parameter
 * back from the editor, so later changes to either take effect without rewiring. Elements that are
 * not BaseEdit can hold the values but never get a handler.
 */
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Editors;

namespace QuareVel.ANNA.UserInterface.Controls.Extensions
{
    public static class BaseEditExtensions
    {
        public static readonly DependencyProperty OnEnterKeyCommandProperty = DependencyProperty.RegisterAttached(
            "OnEnterKeyCommand",
            typeof(ICommand), typeof(BaseEditExtensions),
            new UIPropertyMetadata(null,OnEnterKeyCommandChanged));

        public static ICommand GetOnEnterKeyCommand(UIElement element)
        {
            return (ICommand)element?.GetValue(OnEnterKeyCommandProperty);
        }

        public static void SetOnEnterKeyCommand(UIElement element, ICommand command)
        {
            element?.SetValue(OnEnterKeyCommandProperty, command);
        }

        public static readonly DependencyProperty OnEnterKeyCommandParameterProperty = DependencyProperty.RegisterAttached(
            "OnEnterKeyCommandParameter",
            typeof(object), typeof(BaseEditExtensions));

        public static object GetOnEnterKeyCommandParameter(UIElement element)
        {
            return element?.GetValue(OnEnterKeyCommandParameterProperty);
        }

        public static void SetOnEnterKeyCommandParameter(UIElement element, object commandParameter)
        {
            element?.SetValue(OnEnterKeyCommandParameterProperty, commandParameter);
        }

        /// <summary>
        /// When one command replaces another, the handler is removed and added again, so it stays
        /// attached exactly once; setting null only removes it.
        /// </summary>
        private static void OnEnterKeyCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is BaseEdit baseEdit)
            {
                if (e.OldValue != null)
                {
                    baseEdit.KeyDown -= ExecuteCommand;
                }
                if (e.NewValue != null)
                {
                    baseEdit.KeyDown += ExecuteCommand;
                }
            }
        }

        private static void ExecuteCommand(object sender, KeyEventArgs args)
        {
            if (sender is BaseEdit baseEdit)
            {
                // Any key other than Enter, or null event args, leaves the command untouched.
                if (args?.Key != Key.Enter)
                {
                    return;
                }
                var command = GetOnEnterKeyCommand(baseEdit);
                var commandParameter = GetOnEnterKeyCommandParameter(baseEdit);
                // A null command or a CanExecute result of false skips execution.
                if (command?.CanExecute(commandParameter) != true)
                {
                    return;
                }
                command.Execute(commandParameter);
            }
        }
    }
}
