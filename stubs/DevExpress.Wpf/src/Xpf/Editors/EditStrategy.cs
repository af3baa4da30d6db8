// Plain stand-in for DevExpress (WPF editors): the strategy object through which an editor changes its value.
using System.Linq;

namespace DevExpress.Xpf.Editors.EditStrategy;

public class EditStrategyBase
{
    public EditStrategyBase(BaseEdit editor)
    {
        Editor = editor;
    }

    protected BaseEdit Editor { get; }
}

public class TextEditStrategy : EditStrategyBase
{
    public TextEditStrategy(TextEdit editor)
        : base(editor)
    {
    }
}

public class ComboBoxEditStrategy : TextEditStrategy
{
    public ComboBoxEditStrategy(ComboBoxEdit editor)
        : base(editor)
    {
        ItemsProvider = new ItemsProvider(editor);
    }

    protected ItemsProvider ItemsProvider { get; }

    /// <summary>Whether the item at the given index can be chosen.</summary>
    protected virtual bool IsEnabledContainer(int controllerIndex) => true;
}

/// <summary>Gives an editor's items by index.</summary>
public class ItemsProvider
{
    private readonly LookUpEditBase _editor;

    public ItemsProvider(LookUpEditBase editor)
    {
        _editor = editor;
    }

    public object? GetItemByControllerIndex(int controllerIndex, object? handle)
    {
        var items = _editor.ItemsSource?.Cast<object>().ToList() ?? _editor.Items.ToList();
        return controllerIndex >= 0 && controllerIndex < items.Count ? items[controllerIndex] : null;
    }
}
