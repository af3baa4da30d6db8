// Plain stand-in for DevExpress (not served here): the grid views, which show the grid's rows through their
// columns, keep the focused row and raise the events the viewers handle.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
	public enum ScrollVisibility { Auto, Always, Never }

	public class BaseView : Component, ISupportInitialize
	{
		public string Name { get; set; } = string.Empty;

		public GridControl GridControl { get; set; }

		public ViewAppearances Appearance { get; } = new();

		public void BeginInit() { }

		public void EndInit() { }

		public void BeginUpdate() { }

		public void EndUpdate() => GridControl?.Invalidate();

		public virtual void RefreshData() => GridControl?.Invalidate();
	}

	public class ViewAppearances : AppearanceObject
	{
		public AppearanceObject FocusedRow { get; } = new();
		public AppearanceObject HideSelectionRow { get; } = new();
	}

	public class FocusedRowChangedEventArgs : EventArgs
	{
		public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle)
		{
			PrevFocusedRowHandle = prevFocusedRowHandle;
			FocusedRowHandle = focusedRowHandle;
		}

		public int PrevFocusedRowHandle { get; }
		public int FocusedRowHandle { get; }
	}

	public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

	public class FocusedColumnChangedEventArgs : EventArgs
	{
		public FocusedColumnChangedEventArgs(GridColumn prevFocusedColumn, GridColumn focusedColumn)
		{
			PrevFocusedColumn = prevFocusedColumn;
			FocusedColumn = focusedColumn;
		}

		public GridColumn PrevFocusedColumn { get; }
		public GridColumn FocusedColumn { get; }
	}

	public delegate void FocusedColumnChangedEventHandler(object sender, FocusedColumnChangedEventArgs e);

	/// <summary>A view with columns: it reads a cell's value from the row by the column's field name.</summary>
	public class ColumnView : BaseView
	{
		public ColumnView() => Columns = CreateColumnCollection();

		protected virtual GridColumnCollection CreateColumnCollection() => new(this);

		public event FocusedRowChangedEventHandler FocusedRowChanged;

		public event FocusedColumnChangedEventHandler FocusedColumnChanged;

		public GridColumnCollection Columns { get; }

		public GridColumnSortInfoCollection SortInfo { get; } = new();

		public IEnumerable<GridColumn> VisibleColumns => Columns.Where(column => column.Visible).OrderBy(column => column.VisibleIndex);

		public int RowCount => GridControl?.Rows.Count ?? 0;

		public int FocusedRowHandle
		{
			get => _focusedRowHandle;
			set
			{
				int previous = _focusedRowHandle;
				_focusedRowHandle = value;
				if (previous != value) FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(previous, value));
			}
		}

		public GridColumn FocusedColumn
		{
			get => _focusedColumn;
			set
			{
				var previous = _focusedColumn;
				_focusedColumn = value;
				if (previous != value) FocusedColumnChanged?.Invoke(this, new FocusedColumnChangedEventArgs(previous, value));
			}
		}

		public int TopRowIndex { get; set; }

		/// <summary>
		/// A row handle here is simply the row's index in the data source, since nothing is sorted,
		/// filtered or grouped; DevExpress also gives negative handles to group rows.
		/// </summary>
		public bool IsValidRowHandle(int rowHandle) => rowHandle >= 0 && rowHandle < RowCount;

		public object GetRow(int rowHandle) => IsValidRowHandle(rowHandle) ? GridControl.Rows[rowHandle] : null;

		public object GetFocusedRow() => GetRow(FocusedRowHandle);

		public object GetRowCellValue(int rowHandle, GridColumn column)
		{
			object row = GetRow(rowHandle);
			if (row == null || column == null) return null;
			return string.IsNullOrEmpty(column.FieldName) ? null : TypeDescriptor.GetProperties(row).Find(column.FieldName, true)?.GetValue(row);
		}

		/// <summary>
		/// Finds the field only through a column here, so a field with no column gives null;
		/// DevExpress reads such a field from the data source.
		/// </summary>
		public object GetRowCellValue(int rowHandle, string fieldName) => GetRowCellValue(rowHandle, Columns[fieldName]);

		public string GetRowCellDisplayText(int rowHandle, GridColumn column)
		{
			object value = GetRowCellValue(rowHandle, column);
			return column.ColumnEdit?.GetDisplayText(value) ?? column.DisplayFormat.Format(value);
		}

		/// <summary>
		/// Returns only the rows passed to SelectRow; focusing a row does not select it here, while
		/// DevExpress with MultiSelect off reports the focused row as selected.
		/// </summary>
		public int[] GetSelectedRows() => _selectedRows.OrderBy(row => row).ToArray();

		public void SelectRow(int rowHandle)
		{
			if (IsValidRowHandle(rowHandle)) _selectedRows.Add(rowHandle);
		}

		public void ClearSelection() => _selectedRows.Clear();

		public void BeginSelection() { }

		public void EndSelection() { }

		/// <summary>
		/// Empty here; DevExpress scrolls the grid to bring the row into view.
		/// </summary>
		public void MakeRowVisible(int rowHandle) { }

		public void BestFitColumns() { }

		/// <summary>The caption line and one line for each row, cells separated by tabs.</summary>
		internal string GetText()
		{
			var columns = VisibleColumns.ToList();
			var text = new StringBuilder();
			text.AppendLine(string.Join("\t", columns.Select(column => column.GetCaption())));
			for (int row = 0; row < RowCount; row++)
			{
				int rowHandle = row;
				text.AppendLine(string.Join("\t", columns.Select(column => GetRowCellDisplayText(rowHandle, column))));
			}

			return text.ToString().TrimEnd();
		}

		private int _focusedRowHandle;
		private GridColumn _focusedColumn;
		private readonly HashSet<int> _selectedRows = new();
	}
}

namespace DevExpress.XtraGrid.Views.Grid
{
	using DevExpress.XtraGrid.Menu;
	using DevExpress.XtraGrid.Views.Base;

	[Flags]
	public enum ScrollStyleFlags { None = 0, LiveVertScroll = 1, LiveHorzScroll = 2 }

	public enum GridMenuType { User, Summary, Column, Group, Row }

	public class PopupMenuShowingEventArgs : EventArgs
	{
		public PopupMenuShowingEventArgs(GridMenuType menuType, GridViewMenu menu)
		{
			MenuType = menuType;
			Menu = menu;
		}

		public GridMenuType MenuType { get; }
		public GridViewMenu Menu { get; set; }
		public bool Allow { get; set; } = true;
	}

	public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

	public class RowCellStyleEventArgs : EventArgs
	{
		public RowCellStyleEventArgs(int rowHandle, GridColumn column, AppearanceObject appearance, object cellValue = null)
		{
			CellValue = cellValue;
			RowHandle = rowHandle;
			Column = column;
			Appearance = appearance;
		}

		public int RowHandle { get; }
		public GridColumn Column { get; }
		public AppearanceObject Appearance { get; }
		public object CellValue { get; }
	}

	public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);

	public class RowCellClickEventArgs : MouseEventArgs
	{
		public RowCellClickEventArgs(MouseEventArgs e, int rowHandle, GridColumn column) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
		{
			RowHandle = rowHandle;
			Column = column;
		}

		public int RowHandle { get; }
		public GridColumn Column { get; }
	}

	public delegate void RowCellClickEventHandler(object sender, RowCellClickEventArgs e);

	public class GridOptionsView
	{
		public bool ShowGroupPanel { get; set; } = true;
		public bool ShowDetailButtons { get; set; } = true;
		public bool ShowViewCaption { get; set; }
		public bool ColumnAutoWidth { get; set; } = true;
		public DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode ShowFilterPanelMode { get; set; }
	}

	public class GridOptionsBehavior
	{
		public DefaultBoolean AllowAddRows { get; set; }
		public DefaultBoolean AllowDeleteRows { get; set; }
		/// <summary>
		/// No cell editor ever opens in this stub, so Editable and ReadOnly change nothing.
		/// </summary>
		public bool Editable { get; set; } = true;
		public bool ReadOnly { get; set; }
	}

	public class GridOptionsSelection
	{
		public bool EnableAppearanceFocusedCell { get; set; } = true;
		public bool EnableAppearanceFocusedRow { get; set; } = true;
		public bool MultiSelect { get; set; }
	}

	public class GridOptionsCustomization
	{
		public bool AllowFilter { get; set; } = true;
		public bool AllowGroup { get; set; } = true;
		public bool AllowColumnMoving { get; set; } = true;
		public bool AllowSort { get; set; } = true;
	}

	public class GridOptionsDetail
	{
		public bool EnableMasterViewMode { get; set; } = true;
		public bool AllowZoomDetail { get; set; } = true;
		public bool AutoZoomDetail { get; set; }
		public bool ShowDetailTabs { get; set; } = true;
	}

	public class GridOptionsFilter
	{
		public bool AllowFilterEditor { get; set; } = true;
		public bool AllowFilterModeChanging { get; set; } = true;
	}

	public class GridOptionsMenu
	{
		public bool EnableColumnMenu { get; set; } = true;
	}

	public class GridOptionsPrint
	{
		public bool AutoWidth { get; set; } = true;
	}

	/// <summary>A table view of the grid's rows.</summary>
	public class GridView : ColumnView
	{
		public GridView() { }

		public GridView(GridControl gridControl) => GridControl = gridControl;

		public event PopupMenuShowingEventHandler PopupMenuShowing;

		public event RowCellStyleEventHandler RowCellStyle;

		public event RowCellClickEventHandler RowCellClick;

		public int RowHeight { get; set; } = -1;

		public int DetailHeight { get; set; } = 350;

		public int FixedLineWidth { get; set; } = 2;

		public ScrollStyleFlags ScrollStyle { get; set; }

		public GridOptionsView OptionsView { get; } = new();

		public GridOptionsBehavior OptionsBehavior { get; } = new();

		public GridOptionsSelection OptionsSelection { get; } = new();

		public GridOptionsCustomization OptionsCustomization { get; } = new();

		public GridOptionsDetail OptionsDetail { get; } = new();

		public GridOptionsFilter OptionsFilter { get; } = new();

		public GridOptionsMenu OptionsMenu { get; } = new();

		public GridOptionsPrint OptionsPrint { get; } = new();

		public DevExpress.XtraGrid.Views.Base.ScrollVisibility HorzScrollVisibility { get; set; }

		public void ExpandAllGroups() { }

		/// <summary>Lets the handlers style a cell before it is shown.</summary>
		public AppearanceObject GetCellAppearance(int rowHandle, GridColumn column)
		{
			// Each call starts from an empty appearance, not from the column's AppearanceCell or
			// the view's appearances as DevExpress does, so only what RowCellStyle handlers set is
			// drawn.
			var appearance = new AppearanceObject();
			RowCellStyle?.Invoke(this, new RowCellStyleEventArgs(rowHandle, column, appearance, GetRowCellValue(rowHandle, column)));
			return appearance;
		}

		/// <summary>Lets the handlers fill or empty the column menu, then shows what is left in it.</summary>
		internal void ShowColumnMenu(GridColumn column)
		{
			// The menu starts with one item, the column's caption, instead of DevExpress's sort
			// and group commands; EnableColumnMenu is not checked, and the strip shows captions
			// only, so choosing an item does nothing.
			var menu = new GridViewColumnMenu();
			menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem { Caption = column.GetCaption() });
			var args = new PopupMenuShowingEventArgs(GridMenuType.Column, menu);
			PopupMenuShowing?.Invoke(this, args);
			if (!args.Allow || args.Menu == null || args.Menu.Items.Count == 0 || GridControl == null) return;

			var strip = new ContextMenuStrip();
			foreach (var item in args.Menu.Items) strip.Items.Add(item.Caption);
			strip.Show(GridControl, GridControl.PointToClient(Cursor.Position));
		}

		internal void RaiseRowCellClick(RowCellClickEventArgs e) => RowCellClick?.Invoke(this, e);
	}
}

namespace DevExpress.XtraGrid.Views.Base
{
	public enum ShowFilterPanelMode { Default, ShowAlways, Never }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
	public class GridHitInfo
	{
		public int RowHandle { get; set; } = -1;
		public DevExpress.XtraGrid.Columns.GridColumn Column { get; set; }
		public bool InRow => RowHandle >= 0;
	}
}

namespace DevExpress.XtraGrid.Menu
{
	using DevExpress.Utils.Menu;

	public class GridViewMenu : DXPopupMenu
	{
	}

	public class GridViewColumnMenu : GridViewMenu
	{
	}
}

namespace DevExpress.Utils.Menu
{
	public class DXMenuItem
	{
		public string Caption { get; set; } = string.Empty;
	}

	public class DXPopupMenu : DXMenuItem
	{
		public List<DXMenuItem> Items { get; } = new();
	}
}

namespace DevExpress.XtraGrid.Views.BandedGrid
{
	using DevExpress.XtraGrid.Views.Grid;

	/// <summary>A grid view whose columns sit under bands.</summary>
	public class BandedGridView : GridView
	{
		/// <summary>
		/// Bands are not drawn here: the grid paints the view's columns under one flat row of
		/// captions.
		/// </summary>
		public GridBandCollection Bands { get; } = new();

		/// <summary>The view's columns, which are banded columns.</summary>
		public new BandedGridViewColumnCollection Columns => (BandedGridViewColumnCollection)base.Columns;

		protected override GridColumnCollection CreateColumnCollection() => new BandedGridViewColumnCollection(this);

		public GridOptionsBand OptionsBand { get; } = new();
	}

	public class GridOptionsBand
	{
		public bool AllowMove { get; set; } = true;
		public bool AllowHotTrack { get; set; } = true;
	}

	public class BandedGridColumn : GridColumn
	{
		public GridBand OwnerBand { get; set; }

	}

	public class GridBand : Component
	{
		public GridBand() => Columns = new BandedGridColumnCollection(this);

		public string Name { get; set; } = string.Empty;

		public string Caption { get; set; } = string.Empty;

		public bool Visible { get; set; } = true;

		public int VisibleIndex { get; set; }

		public int Width { get; set; }

		public int MinWidth { get; set; }

		public bool Fixed { get; set; }

		public AppearanceObject AppearanceHeader { get; } = new();

		public OptionsBand OptionsBand { get; } = new();

		public BandedGridColumnCollection Columns { get; }

		public GridBandCollection Children { get; } = new();
	}

	public class OptionsBand
	{
		public bool AllowMove { get; set; } = true;
		public bool FixedWidth { get; set; }
		public bool ShowCaption { get; set; } = true;
	}

	public class GridBandCollection : System.Collections.ObjectModel.Collection<GridBand>
	{
		public GridBand Add()
		{
			var band = new GridBand();
			Add(band);
			return band;
		}

		public void AddRange(GridBand[] bands)
		{
			foreach (var band in bands) Add(band);
		}
	}

	public class BandedGridViewColumnCollection : GridColumnCollection
	{
		internal BandedGridViewColumnCollection(BandedGridView view) : base(view) { }

		public new BandedGridColumn Add()
		{
			var column = new BandedGridColumn();
			Add(column);
			return column;
		}
	}

	public class BandedGridColumnCollection : System.Collections.ObjectModel.Collection<BandedGridColumn>
	{
		internal BandedGridColumnCollection(GridBand owner) => _owner = owner;

		public void AddRange(BandedGridColumn[] columns)
		{
			foreach (var column in columns) Add(column);
		}

		protected override void InsertItem(int index, BandedGridColumn item)
		{
			item.OwnerBand = _owner;
			base.InsertItem(index, item);
		}

		private readonly GridBand _owner;
	}
}
