// Plain stand-in for DevExpress (WPF): the older static message box, shown as the themed message box.
using System.Windows;

namespace DevExpress.Xpf.Core;

public static class DXMessageBox
{
    public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button) =>
        ThemedMessageBox.Show(caption, messageBoxText, button);
}
