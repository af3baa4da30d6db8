// Plain stand-in for DevExpress (WPF navigation): a service that shows views by name in its element.
using System.Windows;
using System.Windows.Controls;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI;

namespace DevExpress.Xpf.WindowsUI
{
    public enum HamburgerSubMenuMoreButtonVisibility
    {
        Visible,
        Invisible,
    }
}

namespace DevExpress.Xpf.WindowsUI.Navigation
{
    public interface INavigationAware
    {
        void NavigatedTo(NavigationEventArgs e);

        void NavigatingFrom(NavigatingEventArgs e);

        void NavigatedFrom(NavigationEventArgs e);
    }

    public class NavigationEventArgs : EventArgs
    {
        public NavigationEventArgs(object? content, object? parameter, object? source = null)
        {
            Content = content;
            Parameter = parameter;
            Source = source;
        }

        public object? Content { get; }

        public object? Parameter { get; }

        public object? Source { get; }
    }

    public class NavigatingEventArgs : System.ComponentModel.CancelEventArgs
    {
        public NavigatingEventArgs(object? source, object? parameter)
        {
            Source = source;
            Parameter = parameter;
        }

        public object? Source { get; }

        public object? Parameter { get; }
    }

    /// <summary>Resolves a view by name through <see cref="ViewServiceBase.ViewLocator"/> and shows it as the content of its element.</summary>
    public class FrameNavigationService : ViewServiceBase, INavigationService
    {
        public object? Current { get; private set; }

        /// <summary>
        /// This service ignores saveToJournal and never calls NavigatingFrom, so there is no going
        /// back and the current view cannot cancel; the library keeps a journal and lets
        /// NavigatingFrom cancel.
        /// </summary>
        public void Navigate(string viewType, object? viewModel, object? param, object? parentViewModel, bool saveToJournal)
        {
            var view = (ViewLocator ?? Mvvm.UI.ViewLocator.Default)?.ResolveView(viewType)
                       ?? throw new InvalidOperationException($"No view named {viewType}.");
            if (view is FrameworkElement element)
            {
                if (viewModel is not null)
                {
                    element.DataContext = viewModel;
                }

                if (element.DataContext is ISupportParameter supportParameter && param is not null)
                {
                    supportParameter.Parameter = param;
                }

                if (element.DataContext is ISupportParentViewModel supportParent && parentViewModel is not null)
                {
                    supportParent.ParentViewModel = parentViewModel;
                }
            }

            var previous = Current;
            (previous as INavigationAware)?.NavigatedFrom(new NavigationEventArgs(view, param));
            Current = view;
            if (AssociatedObject is ContentControl host)
            {
                host.Content = view;
            }

            (view as INavigationAware)?.NavigatedTo(new NavigationEventArgs(view, param));
        }
    }
}
