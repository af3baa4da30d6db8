// Plain stand-in for DevExpress (WPF and MVVM): event arguments, attributes and small helpers the view models and views use.
using System.Windows;
using DevExpress.Data.Mask;

namespace DevExpress.Mvvm.DataAnnotations
{
    [AttributeUsage(AttributeTargets.Method)]
    public class CommandAttribute : Attribute
    {
        public bool UseCommandManager { get; set; } = true;
    }
}

namespace DevExpress.Mvvm.POCO
{
    public static class ViewModelSource
    {
        public static T Create<T>(Func<T> factory) => factory();
    }
}

namespace DevExpress.Data.Mask
{
    public enum CustomTextMaskInputAction
    {
        Init,
        Insert,
        Delete,
        Backspace,
        Undo,
        Redo,
    }
}

namespace DevExpress.Xpf.Editors
{
    /// <summary>One edit of a masked editor: the text before and after it, which the handler may replace or cancel.</summary>
    public class CustomMaskEventArgs : EventArgs
    {
        public CustomMaskEventArgs(CustomTextMaskInputAction actionType, string currentEditText, int currentCursorPosition, string insertedText, string resultEditText, int resultCursorPosition)
        {
            ActionType = actionType;
            CurrentEditText = currentEditText;
            CurrentCursorPosition = currentCursorPosition;
            InsertedText = insertedText;
            ResultEditText = resultEditText;
            ResultCursorPosition = resultCursorPosition;
        }

        public CustomTextMaskInputAction ActionType { get; }

        public string CurrentEditText { get; }

        public int CurrentCursorPosition { get; }

        public string InsertedText { get; }

        public string ResultEditText { get; private set; }

        public int ResultCursorPosition { get; private set; }

        public bool IsCanceled { get; private set; }

        public void Cancel() => IsCanceled = true;

        public void SetResult(string resultEditText, int resultCursorPosition)
        {
            ResultEditText = resultEditText;
            ResultCursorPosition = resultCursorPosition;
        }
    }
}

namespace DevExpress.Xpf.Core
{
    public enum DropPosition
    {
        Before,
        After,
        Inside,
    }

    public class DropRecordEventArgs : RoutedEventArgs
    {
        public DropRecordEventArgs(IDataObject data, int targetRowHandle, DropPosition dropPosition)
        {
            Data = data;
            TargetRowHandle = targetRowHandle;
            DropPosition = dropPosition;
        }

        public IDataObject Data { get; }

        public int TargetRowHandle { get; }

        public DropPosition DropPosition { get; }
    }

    /// <summary>The rows dragged from a grid.</summary>
    public class RecordDragDropData
    {
        public RecordDragDropData(object[] records)
        {
            Records = records;
        }

        public object[] Records { get; }
    }

    /// <summary>A button in the window header; its Command runs on click.</summary>
    public class HeaderItemControl : System.Windows.Controls.Button
    {
    }
}

namespace DevExpress.Utils.CommonDialogs.Internal
{
    public enum DialogResult
    {
        None,
        OK,
        Cancel,
        Abort,
        Retry,
        Ignore,
        Yes,
        No,
    }
}

namespace DevExpress.Mvvm.Native
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    public static class EnumerableExtensions
    {
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> source) => new(source);
    }
}

// The three namespaces below are imported by the parts without a type of them being used; each holds one control so that it exists.
namespace DevExpress.Xpf.Controls
{
    public class Wizard : System.Windows.Controls.ContentControl
    {
    }
}

namespace DevExpress.Xpf.Editors.DataPager
{
    public class DataPager : System.Windows.Controls.Control
    {
    }
}

namespace DevExpress.Xpf.Editors.Validation
{
    public class ValidationEventArgs : RoutedEventArgs
    {
        public bool IsValid { get; set; } = true;

        public object? ErrorContent { get; set; }
    }
}
