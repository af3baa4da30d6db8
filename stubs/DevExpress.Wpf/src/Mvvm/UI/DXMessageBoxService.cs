// Plain stand-in for DevExpress (MVVM): a message box service declared in a view, shown as a themed message box.
using System.Windows;
using DevExpress.Xpf.Core;

namespace DevExpress.Mvvm.UI;

public class DXMessageBoxService : ServiceBase, IMessageBoxService
{
    public MessageResult Show(string messageBoxText, string caption, MessageButton button, MessageIcon icon, MessageResult defaultResult)
    {
        MessageBoxButton buttons = button switch
        {
            MessageButton.OKCancel => MessageBoxButton.OKCancel,
            MessageButton.YesNoCancel => MessageBoxButton.YesNoCancel,
            MessageButton.YesNo => MessageBoxButton.YesNo,
            _ => MessageBoxButton.OK,
        };
        MessageBoxImage image = icon switch
        {
            MessageIcon.Error => MessageBoxImage.Error,
            MessageIcon.Question => MessageBoxImage.Question,
            MessageIcon.Warning => MessageBoxImage.Warning,
            MessageIcon.Information => MessageBoxImage.Information,
            _ => MessageBoxImage.None,
        };

        // Here defaultResult is only returned for an answer that maps to none of the four, while
        // DevExpress's service passes it to the box as its default button.
        return ThemedMessageBox.Show(caption, messageBoxText, buttons, image) switch
        {
            MessageBoxResult.OK => MessageResult.OK,
            MessageBoxResult.Cancel => MessageResult.Cancel,
            MessageBoxResult.Yes => MessageResult.Yes,
            MessageBoxResult.No => MessageResult.No,
            _ => defaultResult,
        };
    }
}
