// Plain stand-in for DevExpress (WPF printing): a preview control that holds its document source; the stand-in draws no pages.
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Editors;

namespace DevExpress.Xpf.Printing;

public class DocumentPreviewControl : Control
{
    public static readonly DependencyProperty DocumentSourceProperty =
        DependencyProperty.Register(nameof(DocumentSource), typeof(object), typeof(DocumentPreviewControl),
            new PropertyMetadata(null, (d, e) => ((DocumentPreviewControl)d).OnDocumentSourceChanged(e.OldValue, e.NewValue)));

    public object? DocumentSource
    {
        get => GetValue(DocumentSourceProperty);
        set => SetValue(DocumentSourceProperty, value);
    }

    public DocumentPresenterControl DocumentPresenter { get; } = new();

    public virtual void Save()
    {
    }

    public virtual void Print()
    {
    }

    public virtual void PrintDirect(string? printerName = null)
    {
    }

    protected virtual void OnDocumentSourceChanged(object? oldValue, object? newValue)
    {
    }
}

public class DocumentPresenterControl : Control
{
    public PreviewEditorOwner? ActiveEditorOwner { get; set; }
}

/// <summary>Holds the editor open on a field of the previewed document.</summary>
public class PreviewEditorOwner
{
    public BaseEdit? CurrentCellEditor { get; set; }
}
