using System.Collections.Generic;

namespace QuareVel.UserInterface.Contracts.Gui.Services.Dialogs;

public interface IProvideFileSaveAsDialogService
{
    /// <summary>
    /// <paramref name="filters"/> maps an extension pattern to its description; <paramref name="fileName"/>
    /// comes in as the proposed name and goes out as the chosen path. Returns <see langword="false"/> when cancelled.
    /// </summary>
    bool ShowFileSaveAsDialog(string title, string defaultExtension, Dictionary<string, string> filters, ref string fileName);
}
