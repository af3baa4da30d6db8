// Plain stand-in for DevExpress (MVVM): the service interfaces the view models call, and their result types.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace DevExpress.Mvvm;

public enum MessageButton
{
    OK,
    OKCancel,
    YesNoCancel,
    YesNo,
}

public enum MessageIcon
{
    None,
    Error,
    Question,
    Warning,
    Information,
}

public enum MessageResult
{
    None,
    OK,
    Cancel,
    Yes,
    No,
}

public interface IMessageBoxService
{
    MessageResult Show(string messageBoxText, string caption, MessageButton button, MessageIcon icon, MessageResult defaultResult);
}

/// <summary>Calls of <see cref="IMessageBoxService"/> with the WPF message box types.</summary>
public static class MessageBoxServicePlatformExtensions
{
    public static MessageBoxResult Show(this IMessageBoxService service, string messageBoxText) =>
        service.Show(messageBoxText, string.Empty, MessageBoxButton.OK);

    public static MessageBoxResult Show(this IMessageBoxService service, string messageBoxText, string? caption) =>
        service.Show(messageBoxText, caption, MessageBoxButton.OK);

    public static MessageBoxResult Show(this IMessageBoxService service, string messageBoxText, string? caption, MessageBoxButton button) =>
        service.Show(messageBoxText, caption, button, MessageBoxImage.None);

    public static MessageBoxResult Show(this IMessageBoxService service, string messageBoxText, string? caption, MessageBoxButton button, MessageBoxImage icon) =>
        service.Show(messageBoxText, caption, button, icon, MessageBoxResult.None);

    public static MessageBoxResult Show(this IMessageBoxService service, string messageBoxText, string? caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
    {
        if (service is null)
        {
            throw new ArgumentNullException(nameof(service));
        }

        var result = service.Show(messageBoxText, caption ?? string.Empty, ToMessageButton(button), ToMessageIcon(icon), ToMessageResult(defaultResult));
        return result switch
        {
            MessageResult.OK => MessageBoxResult.OK,
            MessageResult.Cancel => MessageBoxResult.Cancel,
            MessageResult.Yes => MessageBoxResult.Yes,
            MessageResult.No => MessageBoxResult.No,
            _ => MessageBoxResult.None,
        };
    }

    public static MessageResult Show(this IMessageBoxService service, string messageBoxText, string caption, MessageButton button, MessageIcon icon) =>
        service.Show(messageBoxText, caption, button, icon, MessageResult.None);

    public static MessageResult Show(this IMessageBoxService service, string messageBoxText, string caption, MessageButton button, MessageResult defaultResult) =>
        service.Show(messageBoxText, caption, button, MessageIcon.None, defaultResult);

    public static MessageResult ShowMessage(this IMessageBoxService service, string messageBoxText, string caption) =>
        service.Show(messageBoxText, caption, MessageButton.OK, MessageIcon.None, MessageResult.None);

    private static MessageButton ToMessageButton(MessageBoxButton button) => button switch
    {
        MessageBoxButton.OKCancel => MessageButton.OKCancel,
        MessageBoxButton.YesNoCancel => MessageButton.YesNoCancel,
        MessageBoxButton.YesNo => MessageButton.YesNo,
        _ => MessageButton.OK,
    };

    private static MessageIcon ToMessageIcon(MessageBoxImage icon) => icon switch
    {
        MessageBoxImage.Error => MessageIcon.Error,
        MessageBoxImage.Question => MessageIcon.Question,
        MessageBoxImage.Warning => MessageIcon.Warning,
        MessageBoxImage.Information => MessageIcon.Information,
        _ => MessageIcon.None,
    };

    private static MessageResult ToMessageResult(MessageBoxResult result) => result switch
    {
        MessageBoxResult.OK => MessageResult.OK,
        MessageBoxResult.Cancel => MessageResult.Cancel,
        MessageBoxResult.Yes => MessageResult.Yes,
        MessageBoxResult.No => MessageResult.No,
        _ => MessageResult.None,
    };
}

/// <summary>
/// Setting these properties raises no PropertyChanged here, although the class derives from
/// BindableBase. In DevExpress's UICommand each setter raises it, so a bound button here won't
/// follow a later change of caption, command or flags.
/// </summary>
public class UICommand : BindableBase
{
    public object? Id { get; set; }

    public object? Caption { get; set; }

    public ICommand? Command { get; set; }

    public bool IsDefault { get; set; }

    public bool IsCancel { get; set; }

    public object? Tag { get; set; }
}

public interface IDialogService
{
    UICommand? ShowDialog(IEnumerable<UICommand>? dialogCommands, string? title, string? documentType, object? viewModel, object? parameter, object? parentViewModel);
}

/// <summary>The shorter form of <see cref="IDialogService.ShowDialog"/>.</summary>
public static class DialogServiceExtensions
{
    public static UICommand? ShowDialog(this IDialogService service, IEnumerable<UICommand>? dialogCommands, string? title, object? viewModel) =>
        service.ShowDialog(dialogCommands, title, null, viewModel, null, null);
}

public interface ICurrentDialogService
{
    void Close(UICommand? dialogResult = null);
}

public interface IWindowService
{
    string? Title { get; set; }

    void Show(string? documentType, object? viewModel, object? parameter, object? parentViewModel);

    void Close();
}

/// <summary>The shorter form of <see cref="IWindowService.Show"/>.</summary>
public static class WindowServiceExtensions
{
    public static void Show(this IWindowService service, object? viewModel) => service.Show(null, viewModel, null, null);
}

public interface ISplashScreenService
{
    void ShowSplashScreen(string? documentType = null);

    void HideSplashScreen();

    void SetSplashScreenState(object? state);
}

public interface INavigationService
{
    object? Current { get; }

    void Navigate(string viewType, object? viewModel, object? param, object? parentViewModel, bool saveToJournal);
}

/// <summary>The shorter form of <see cref="INavigationService.Navigate"/>.</summary>
public static class NavigationServiceExtensions
{
    public static void Navigate(this INavigationService service, string viewType, object? param, object? parentViewModel, bool saveToJournal) =>
        service.Navigate(viewType, null, param, parentViewModel, saveToJournal);
}

public interface IFolderBrowserDialogService
{
    string? StartPath { get; set; }

    string? ResultPath { get; }

    bool ShowDialog();
}

public class DXSplashScreenViewModel : ViewModelBase
{
    public object? Title
    {
        get => GetValue<object>();
        set => SetValue(value);
    }

    public object? Subtitle
    {
        get => GetValue<object>();
        set => SetValue(value);
    }

    public object? Logo
    {
        get => GetValue<object>();
        set => SetValue(value);
    }

    public object? Copyright
    {
        get => GetValue<object>();
        set => SetValue(value);
    }

    public object? Status
    {
        get => GetValue<object>();
        set => SetValue(value);
    }

    public double Progress
    {
        get => GetValue<double>();
        set => SetValue(value);
    }

    public bool IsIndeterminate
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }

}
