using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using QuareVel.UserInterface.Contracts.Gui.Services.Dialogs;

namespace QuareVel.UserInterface.WindowsForms.Gui.Services.Dialogs
{
    /// <summary>
    /// Asks for a file name with the Windows Forms save dialog. Filter keys are extension patterns
    /// such as "*.pdf" or ".ZIP", their values the descriptions shown in the dialog.
    /// </summary>
    internal class FileSaveAsDialogService : IProvideFileSaveAsDialogService
    {
        public bool ShowFileSaveAsDialog(string title, string defaultExtension, Dictionary<string, string> filters, ref string fileName)
        {
            using (var dialog = new SaveFileDialog())
            {
                dialog.Title = title;
                dialog.DefaultExt = defaultExtension?.TrimStart('*', '.');
                dialog.AddExtension = true;
                dialog.Filter = string.Join("|", (filters ?? new Dictionary<string, string>())
                    .Select(filter => $"{filter.Value}|*.{filter.Key.TrimStart('*', '.')}"));
                dialog.FileName = fileName;

                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }

                fileName = dialog.FileName;
                return true;
            }
        }
    }
}
