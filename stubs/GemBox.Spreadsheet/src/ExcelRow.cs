// Stand-in for GemBox.Spreadsheet: rows and text cells of a loaded worksheet.
using System.Collections.Generic;
using System.Linq;

namespace GemBox.Spreadsheet;

/// <summary>
/// Rows hold text cells built from loaded CSV fields, and an empty field becomes a cell with no
/// value. Every row's Index is renumbered after each insert or removal. Only two of the library's
/// cell value types exist in this stub: a cell is either text or empty.
/// </summary>
public enum CellValueType
{
    Null,
    String,
}

public class ExcelRowCollection : System.Collections.ObjectModel.Collection<ExcelRow>
{
    public void Remove(int index) => RemoveAt(index);

    protected override void InsertItem(int index, ExcelRow item)
    {
        base.InsertItem(index, item);
        Renumber();
    }

    protected override void RemoveItem(int index)
    {
        base.RemoveItem(index);
        Renumber();
    }

    private void Renumber()
    {
        for (var i = 0; i < Count; i++)
        {
            this[i].Index = i;
        }
    }
}

public class ExcelRow
{
    private readonly List<ExcelCell> _cells;

    internal ExcelRow(IEnumerable<string> values) => _cells = values.Select(v => new ExcelCell(v)).ToList();

    public int Index { get; internal set; }

    /// <summary>
    /// The cells from the first to the last one that holds a value.
    /// </summary>
    public CellRange Cells => new(_cells);

    public ExcelCellCollection AllocatedCells => new(_cells.Take(_cells.FindLastIndex(c => c.ValueType != CellValueType.Null) + 1));
}

public class CellRange
{
    private readonly List<ExcelCell> _cells;

    internal CellRange(List<ExcelCell> cells) => _cells = cells;

    public int LastColumnIndex => _cells.Count - 1;

    public ExcelCell this[int index] => index < _cells.Count ? _cells[index] : new ExcelCell(null);
}

public class ExcelCellCollection : System.Collections.ObjectModel.ReadOnlyCollection<ExcelCell>
{
    internal ExcelCellCollection(IEnumerable<ExcelCell> cells) : base(cells.ToList())
    {
    }
}

public class ExcelCell
{
    internal ExcelCell(string? value) => StringValue = string.IsNullOrEmpty(value) ? null : value;

    public string? StringValue { get; }

    public CellValueType ValueType => StringValue == null ? CellValueType.Null : CellValueType.String;
}
