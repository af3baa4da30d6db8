// Plain stand-in for DevExpress (WPF grid): a list of rows from its items source, with columns, a table view and a saved column layout.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace DevExpress.Xpf.Grid;

public enum MultiSelectMode
{
    None,
    Row,
    Cell,
    MultipleRow,
}

public class GridColumn : FrameworkContentElement
{
    public string? FieldName { get; set; }

    public bool Visible { get; set; } = true;

    public int VisibleIndex { get; set; }

    public double Width { get; set; } = double.NaN;
}

public class DataViewBase : Control
{
    public static readonly DependencyProperty FocusedRowHandleProperty =
        DependencyProperty.Register(nameof(FocusedRowHandle), typeof(int), typeof(DataViewBase), new FrameworkPropertyMetadata(GridControl.InvalidRowHandle));

    public static readonly DependencyProperty SearchControlProperty =
        DependencyProperty.Register(nameof(SearchControl), typeof(Editors.SearchControl), typeof(DataViewBase), new FrameworkPropertyMetadata(null));

    public int FocusedRowHandle
    {
        get => (int)GetValue(FocusedRowHandleProperty);
        set => SetValue(FocusedRowHandleProperty, value);
    }

    public Editors.SearchControl? SearchControl
    {
        get => (Editors.SearchControl?)GetValue(SearchControlProperty);
        set => SetValue(SearchControlProperty, value);
    }

    public GridControl? DataControl { get; internal set; }

    /// <summary>The element that shows the row, or null while the row is not shown.</summary>
    public FrameworkElement? GetRowElementByRowHandle(int rowHandle) =>
        DataControl?.ItemContainerGenerator.ContainerFromIndex(rowHandle) as FrameworkElement;
}

/// <summary>The data context of a shown row.</summary>
public class RowData : DependencyObject
{
    public object? Row { get; set; }
}

public class GridViewHitInfo
{
    public GridViewHitInfo(int rowHandle)
    {
        RowHandle = rowHandle;
    }

    public int RowHandle { get; }
}

public class GridViewBase : DataViewBase
{
}

public class TableView : GridViewBase
{
}

/// <summary>The base of the data controls; the one setting that the code sets for all of them.</summary>
public abstract class DataControlBase : ItemsControl
{
    /// <summary>Whether a grid may grow without bound inside a scrolling parent.</summary>
    public static bool AllowInfiniteGridSize { get; set; }
}

public class GridControl : ItemsControl
{
    public const int InvalidRowHandle = int.MinValue;

    public static readonly DependencyProperty SelectionModeProperty =
        DependencyProperty.Register(nameof(SelectionMode), typeof(MultiSelectMode), typeof(GridControl), new PropertyMetadata(MultiSelectMode.None));

    public static readonly DependencyProperty ViewProperty =
        DependencyProperty.Register(nameof(View), typeof(DataViewBase), typeof(GridControl), new PropertyMetadata(null, (d, e) => SetDataControl((DataViewBase?)e.NewValue, (GridControl)d)));

    public static readonly DependencyProperty SelectedItemProperty =
        DependencyProperty.Register(nameof(SelectedItem), typeof(object), typeof(GridControl),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((GridControl)d).OnSelectedItemChanged(e.OldValue, e.NewValue)));

    private int _selectionLocks;

    public GridControl()
    {
        Columns = new ObservableCollection<GridColumn>();
        SelectedItems = new ObservableCollection<object>();
    }

    public event CurrentItemChangedEventHandler? CurrentItemChanged;

    public event GridSelectionChangedEventHandler? SelectionChanged;

    public ObservableCollection<GridColumn> Columns { get; }

    public DataViewBase? View
    {
        get => (DataViewBase?)GetValue(ViewProperty);
        set => SetValue(ViewProperty, value);
    }

    public MultiSelectMode SelectionMode
    {
        get => (MultiSelectMode)GetValue(SelectionModeProperty);
        set => SetValue(SelectionModeProperty, value);
    }

    public IList SelectedItems { get; set; }

    private static void SetDataControl(DataViewBase? view, GridControl grid)
    {
        if (view is not null)
        {
            view.DataControl = grid;
        }
    }

    public object? SelectedItem
    {
        get => GetValue(SelectedItemProperty);
        set => SetValue(SelectedItemProperty, value);
    }

    public object? CurrentItem
    {
        get => SelectedItem;
        set => SelectedItem = value;
    }

    public GridDataController DataController => new(this);

    /// <summary>For a grid shown inside a row of another grid, the handle of that row.</summary>
    public int GetMasterRowHandle()
    {
        DependencyObject? element = System.Windows.Media.VisualTreeHelper.GetParent(this);
        while (element is not null)
        {
            if (ItemsControl.ItemsControlFromItemContainer(element) is GridControl master)
            {
                var index = master.ItemContainerGenerator.IndexFromContainer(element);
                return index < 0 ? InvalidRowHandle : index;
            }

            element = System.Windows.Media.VisualTreeHelper.GetParent(element);
        }

        return InvalidRowHandle;
    }

    public object? GetRow(int rowHandle) => rowHandle >= 0 && rowHandle < Items.Count ? Items[rowHandle] : null;

    public object? GetFocusedRow() => View is null ? SelectedItem : GetRow(View.FocusedRowHandle);

    public void BeginSelection() => _selectionLocks++;

    public void EndSelection()
    {
        if (_selectionLocks > 0 && --_selectionLocks == 0)
        {
            SelectionChanged?.Invoke(this, new GridSelectionChangedEventArgs());
        }
    }

    public void UnselectAll()
    {
        SelectedItems.Clear();
        SelectedItem = null;
    }

    public void SaveLayoutToStream(Stream stream)
    {
        var columns = Columns.Select(column => new XElement("Column",
            new XAttribute("FieldName", column.FieldName ?? string.Empty),
            new XAttribute("Visible", column.Visible),
            new XAttribute("VisibleIndex", column.VisibleIndex),
            new XAttribute("Width", column.Width)));
        new XDocument(new XElement("GridLayout", columns)).Save(stream);
    }

    public void RestoreLayoutFromStream(Stream stream)
    {
        foreach (var element in XDocument.Load(stream).Root?.Elements("Column") ?? Enumerable.Empty<XElement>())
        {
            var column = Columns.FirstOrDefault(candidate => candidate.FieldName == (string)element.Attribute("FieldName"));
            if (column is null)
            {
                continue;
            }

            column.Visible = (bool)element.Attribute("Visible");
            column.VisibleIndex = (int)element.Attribute("VisibleIndex");
            column.Width = (double)element.Attribute("Width");
        }
    }

    private void OnSelectedItemChanged(object? oldItem, object? newItem)
    {
        SelectedItems.Clear();
        if (newItem is not null)
        {
            SelectedItems.Add(newItem);
        }

        if (View is not null)
        {
            var index = newItem is null ? -1 : Items.IndexOf(newItem);
            View.FocusedRowHandle = index < 0 ? InvalidRowHandle : index;
        }

        CurrentItemChanged?.Invoke(this, new CurrentItemChangedEventArgs(oldItem, newItem));
        if (_selectionLocks == 0)
        {
            SelectionChanged?.Invoke(this, new GridSelectionChangedEventArgs());
        }
    }
}

/// <summary>The rows of a grid as it shows them, filtered and sorted.</summary>
public class GridDataController
{
    private readonly GridControl _grid;

    public GridDataController(GridControl grid)
    {
        _grid = grid;
    }

    public IList GetAllFilteredAndSortedRows() => _grid.Items.Cast<object>().ToList();
}

public delegate void CurrentItemChangedEventHandler(object sender, CurrentItemChangedEventArgs e);

public class CurrentItemChangedEventArgs : RoutedEventArgs
{
    public CurrentItemChangedEventArgs(object? oldItem, object? newItem)
    {
        OldItem = oldItem;
        NewItem = newItem;
    }

    public object? OldItem { get; }

    public object? NewItem { get; }
}

public delegate void GridSelectionChangedEventHandler(object sender, GridSelectionChangedEventArgs e);

public class GridSelectionChangedEventArgs : RoutedEventArgs
{
}

public class RowDoubleClickEventArgs : RoutedEventArgs
{
    public RowDoubleClickEventArgs(DataViewBase source, GridViewHitInfo hitInfo)
    {
        Source = source;
        HitInfo = hitInfo;
    }

    public new DataViewBase Source { get; }

    public GridViewHitInfo HitInfo { get; }
}
