/*
 * Enables or disables the UI elements inside a DevExpress LayoutControl according to the bindable
 * UserHasSavePermission flag. On attach it waits for the control's first Loaded event, collects
 * the visual children once and applies the flag. After that, each change of the flag applies it
 * again to that stored list.
 */
using System.Collections.Generic;
using System.Windows;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.LayoutControl;
using QuareVel.UserInterface.Wpf.Extensions;

namespace QuareVel.ANNA.UserInterface.Services
{
    public class SetLayoutControlChildrenIsEnabledService : ViewServiceBase
    {
        /// <summary>
        /// Defaults to false, and the callback applies IsEnabled again on each change; before the
        /// first Loaded the child list is empty, so changes made then have no effect.
        /// </summary>
        private static readonly DependencyProperty UserHasSavePermissionProperty =
            DependencyProperty.Register(
                                        nameof(UserHasSavePermission)
                                      , typeof(bool)
                                      , typeof(SetLayoutControlChildrenIsEnabledService)
                                      , new PropertyMetadata(false, PropertyChangedCallback));

        public bool UserHasSavePermission
        {
            get => (bool?)GetValue(UserHasSavePermissionProperty) ?? false;
            set => SetValue(UserHasSavePermissionProperty, value);
        }

        private List<UIElement> LayoutControlChildren { get; }

        public SetLayoutControlChildrenIsEnabledService() : base()
        {
            LayoutControlChildren = [];
        }

        protected override void OnAttached()
        {
            base.OnAttached();

            if (AssociatedObject is not LayoutControl layoutControl)
            {
                return;
            }

            // Emptied so that attaching again does not keep elements collected from an earlier
            // control.
            LayoutControlChildren.Clear();

            // Declared before it is assigned so that the lambda can refer to itself and
            // unsubscribe, which limits the collection to the first Loaded event.
            RoutedEventHandler handler = null;

            handler = (_, _) =>
                      {
                          foreach (var child in layoutControl.FindVisualChildren<UIElement>() ?? [])
                          {
                              LayoutControlChildren.Add(child);
                          }

                          SetChildrenIsEnabled();

                          layoutControl.Loaded -= handler;
                      };

            layoutControl.Loaded += handler;
        }

        private static void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is SetLayoutControlChildrenIsEnabledService setLayoutControlChildrenIsEnabled)
            {
                setLayoutControlChildrenIsEnabled.SetChildrenIsEnabled();
            }
        }

        private void SetChildrenIsEnabled()
        {
            foreach (var childUiElement in LayoutControlChildren)
            {
                if (childUiElement != null)
                {
                    childUiElement.IsEnabled = UserHasSavePermission;
                }
            }
        }
    }
}
