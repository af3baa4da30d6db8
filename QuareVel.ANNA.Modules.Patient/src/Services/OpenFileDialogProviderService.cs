using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using QuareVel.ANNA.Services.Contracts.ApplicationManagement;

namespace QuareVel.ANNA.Modules.Patient.Services;

/// <summary>
/// Asks for a file to open with the WPF open file dialog. Each filter pair holds a suffix pattern
/// such as "*.nat" and the description shown for it.
/// </summary>
internal class OpenFileDialogProviderService : IProvideOpenFileDialogService
{
    public string FullPath { get; private set; }

    public bool ShowOpenFileDialog(IEnumerable<KeyValuePair<string, string>> filterTypes)
    {
        var dialog = new OpenFileDialog
        {
            CheckFileExists = true,
            Filter = string.Join("|", (filterTypes ?? []).Select(filter => $"{filter.Value}|{filter.Key}"))
        };

        if (dialog.ShowDialog() != true)
        {
            return false;
        }

        FullPath = dialog.FileName;
        return true;
    }
}
