namespace QuareVel.ANNA.Application;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using QuareVel.UserInterface.Contracts.Gui.Services;
using UserInterface.Infrastructure.Contracts;

/// <summary>
/// Implements the set main window elements provider service (<see cref="IProvideSetMainWindowElementsService"/>).
/// </summary>
internal class SetMainWindowElementsProviderService : IProvideSetMainWindowElementsService
{
    private MainWindow _mainWindow;
    private string _languageCode;
    private object _param;

    /// <summary>
    /// Setting the window moves the ContentRendered subscription to the new instance, so replacing
    /// or clearing it never leaves the old window calling back into this service.
    /// </summary>
    internal MainWindow MainWindow
    {
        private get => _mainWindow;
        set
        {
            if (_mainWindow is not null)
                _mainWindow.ContentRendered -= MainWindowOnContentRendered;

            _mainWindow = value;

            if (_mainWindow is not null)
                _mainWindow.ContentRendered += MainWindowOnContentRendered;
        }
    }

    /// <inheritdoc/>
    public IList<object> MainWindowHeaderItems => this.MainWindow?.HeaderItems;

    /// <summary>
    /// Is called when the main window has rendered its content.
    /// </summary>
    /// <param name="sender">An instance of <see cref="MainWindow"/> that triggers the notification.</param>
    /// <param name="e">An instance of <see cref="EventArgs"/>.</param>
    private void MainWindowOnContentRendered(object sender, EventArgs e)
    {
        // The culture is applied on the thread that raises ContentRendered; an empty or null code
        // keeps the current culture.
        if (!string.IsNullOrEmpty(_languageCode))
        {
            var cultureInfo = new CultureInfo(_languageCode);

            Thread.CurrentThread.CurrentCulture = cultureInfo;
            Thread.CurrentThread.CurrentUICulture = cultureInfo;
        }

        // Start receives the parameter stored by the last successful TrySetMainWindowContent, so
        // content swapped in later still gets its own parameter.
        if (this.MainWindow?.Content is IProvideStartOperation provideStartOperation)
            provideStartOperation.Start(_param);
    }

    /// <inheritdoc/>
    public bool TrySetMainWindowContent(object view, string languageCode, object param = null)
    {
        // Content cannot be replaced before a window is assigned.
        if (this.MainWindow is null)
            throw new ApplicationException("SetMainWindowContent was called without setting MainWindow property first. Make sure to set the MainWindow property when initializing the application main window.");

        // Assert that the old View may really be replaced
        var result =
            this.MainWindow.Content is IProvideSuspendOperation suspendOperation
                ? suspendOperation.Suspend()
                : false;

        // Suspend returning true means the current view refuses to be left; the content stays and
        // false is returned. Content without IProvideSuspendOperation is always replaced.
        if (result)
            return !result;

        this.MainWindow.Content = view;
        // Parameter and language are stored only after a successful swap, for use at the next
        // ContentRendered.
        _param = param;
        _languageCode = languageCode;

        return !result;
    }
}
