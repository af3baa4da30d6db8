/*
 * Exposes the main window's header items and tries to set its content from a view, language code
 * and optional parameter.
 */
using System.Collections.Generic;
using System.Windows;

namespace QuareVel.ANNA.UserInterface.Infrastructure.Contracts
{
    public interface IProvideSetMainWindowElementsService
    {
        IList<object> MainWindowHeaderItems { get; }

        bool TrySetMainWindowContent(object view, string languageCode, object param = null);
    }
}
