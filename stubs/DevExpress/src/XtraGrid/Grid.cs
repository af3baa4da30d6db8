// Plain stand-in for DevExpress (not served here): a grid control holding a data source and shown through its
// main view; a view's columns read their cell values from the rows by field name, and the grid prints as those
// texts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraGrid
{
	public class GridControl : Control, ISupportInitialize, IPrintableText
	{
		/// <summary>Raised when the grid is first created on screen.</summary>
		public event EventHandler Load;

		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			Load?.Invoke(this, EventArgs.Empty);
		}

		public object DataSource
		{
			get => _dataSource;
			set
			{
				_dataSource = value;
				RefreshDataSource();
			}
		}

		/// <summary>
		/// Rows ignores DataMember in this stub; DevExpress uses it to pick the list inside a data
		/// source such as a DataSet.
		/// </summary>
		public string DataMember { get; set; } = string.Empty;

		public BaseView MainView
		{
			get => _mainView;
			set
			{
				_mainView = value;
				if (_mainView != null) _mainView.GridControl = this;
			}
		}

		public ViewCollection ViewCollection { get; } = new();

		public RepositoryItemCollection RepositoryItems { get; } = new();

		public GridLevelNode LevelTree { get; } = new();

		public void BeginInit() { }

		public void EndInit() { }

		public void BeginUpdate() => SuspendLayout();

		public void EndUpdate()
		{
			ResumeLayout();
			Invalidate();
		}

		public void RefreshDataSource() => Invalidate();

		/// <summary>The rows of the data source.</summary>
		internal IList Rows => _dataSource switch
		{
			null => Array.Empty<object>(),
			IList list => list,
			IListSource listSource => listSource.GetList(),
			IEnumerable enumerable => enumerable.Cast<object>().ToList(),
			_ => new[] { _dataSource },
		};

		/// <summary>The caption line and one line for each row, cells separated by tabs.</summary>
		public string GetPrintText() => (MainView as ColumnView)?.GetText() ?? string.Empty;

		/// <summary>Draws the caption line and the rows, each cell in the colours its view's RowCellStyle handlers give.</summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (MainView is not ColumnView view) return;

			var columns = view.VisibleColumns.ToList();
			if (columns.Count == 0) return;
			// Each visible column gets an equal share of the width here; the Width, MinWidth and
			// MaxWidth of the columns are not used, unlike DevExpress.
			float width = (float)ClientSize.Width / columns.Count;
			int rowHeight = RowHeight(view);
			// Every row is drawn from the top with no scrolling, so TopRowIndex has no effect
			// here, unlike DevExpress.
			for (int line = 0; line <= view.RowCount; line++)
			{
				for (int cell = 0; cell < columns.Count; cell++)
				{
					var rect = new RectangleF(cell * width, line * rowHeight, width, rowHeight);
					var appearance = line > 0 && view is GridView gridView ? gridView.GetCellAppearance(line - 1, columns[cell]) : null;
					if (appearance != null && appearance.BackColor != Color.Empty)
					{
						using var back = new SolidBrush(appearance.BackColor);
						e.Graphics.FillRectangle(back, rect);
					}

					using var brush = new SolidBrush(appearance != null && appearance.ForeColor != Color.Empty ? appearance.ForeColor : ForeColor);
					string text = line == 0 ? columns[cell].GetCaption() : view.GetRowCellDisplayText(line - 1, columns[cell]);
					e.Graphics.DrawRectangle(Pens.LightGray, rect.X, rect.Y, rect.Width, rect.Height);
					e.Graphics.DrawString(text, Font, brush, rect);
				}
			}
		}

		/// <summary>A click on a row focuses it and raises the view's RowCellClick; a right click on the captions asks for the column menu.</summary>
		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			if (MainView is not GridView view) return;

			var columns = view.VisibleColumns.ToList();
			if (columns.Count == 0) return;
			var column = columns[Math.Min(columns.Count - 1, Math.Max(0, (int)(e.X / ((float)ClientSize.Width / columns.Count))))];
			int line = e.Y / RowHeight(view);
			if (line == 0)
			{
				if (e.Button == MouseButtons.Right) view.ShowColumnMenu(column);
				return;
			}

			int rowHandle = line - 1;
			if (!view.IsValidRowHandle(rowHandle)) return;
			view.FocusedRowHandle = rowHandle;
			view.FocusedColumn = column;
			view.RaiseRowCellClick(new Views.Grid.RowCellClickEventArgs(e, rowHandle, column));
		}

		private int RowHeight(ColumnView view) => Math.Max(view is GridView gridView && gridView.RowHeight > 0 ? gridView.RowHeight : 0, Font.Height + 4);

		private object _dataSource;
		private BaseView _mainView;
	}

	public class ViewCollection : Collection<BaseView>
	{
		public void AddRange(BaseView[] views)
		{
			foreach (var view in views) Add(view);
		}
	}

	public class GridLevelNode
	{
		public GridLevelNode() => Nodes = new GridLevelNodeCollection();

		public string RelationName { get; set; } = string.Empty;

		public GridLevelNodeCollection Nodes { get; }
	}

	public class GridLevelNodeCollection : Collection<GridLevelNode>
	{
		public void AddRange(GridLevelNode[] nodes)
		{
			foreach (var node in nodes) Add(node);
		}
	}
}

namespace DevExpress.XtraGrid.Columns
{
	/// <summary>A grid column: the field it reads from each row, and how it shows it.</summary>
	public class GridColumn : Component
	{
		public string Name { get; set; } = string.Empty;

		public string Caption { get; set; } = string.Empty;

		public string FieldName { get; set; } = string.Empty;

		public string FieldNameSortGroup { get; set; } = string.Empty;

		public object Tag { get; set; }

		public bool Visible
		{
			get => _visible;
			set
			{
				_visible = value;
				if (value && _visibleIndex < 0) _visibleIndex = View?.Columns.IndexOf(this) ?? 0;
				if (!value) _visibleIndex = -1;
			}
		}

		public int VisibleIndex
		{
			get => _visibleIndex;
			set
			{
				_visibleIndex = value;
				_visible = value >= 0;
			}
		}

		public int AbsoluteIndex => View?.Columns.IndexOf(this) ?? -1;

		public int Width { get; set; } = 75;

		public int MinWidth { get; set; }

		public int MaxWidth { get; set; }

		public RepositoryItem ColumnEdit { get; set; }

		public UnboundColumnType UnboundType { get; set; }

		/// <summary>
		/// Rows are drawn and printed in source order here: SortOrder and GroupIndex neither sort
		/// nor group them, as they do in DevExpress.
		/// </summary>
		public ColumnSortOrder SortOrder { get; set; }

		public int GroupIndex { get; set; } = -1;

		public FormatInfo DisplayFormat { get; } = new();

		public AppearanceObject AppearanceCell { get; } = new();

		public AppearanceObject AppearanceHeader { get; } = new();

		public OptionsColumn OptionsColumn { get; } = new();

		public OptionsColumnFilter OptionsFilter { get; } = new();

		public ColumnView View { get; internal set; }

		public string ToolTip { get; set; } = string.Empty;

		public string GetCaption() => string.IsNullOrEmpty(Caption) ? FieldName : Caption;

		/// <summary>
		/// An empty body: DevExpress resizes the column to fit its content.
		/// </summary>
		public void BestFit() { }

		private bool _visible;
		private int _visibleIndex = -1;
	}

	public class OptionsColumn
	{
		public bool AllowEdit { get; set; } = true;
		public bool AllowMove { get; set; } = true;
		public bool AllowShowHide { get; set; } = true;
		public DefaultBoolean AllowSort { get; set; }
		public DefaultBoolean AllowGroup { get; set; }
		public bool FixedWidth { get; set; }
		public bool ReadOnly { get; set; }
		public bool ShowCaption { get; set; } = true;
	}

	public class OptionsColumnFilter
	{
		public bool AllowFilter { get; set; } = true;
		public bool AllowAutoFilter { get; set; } = true;
		public DefaultBoolean AllowFilterModeChanging { get; set; }
	}

	public class GridColumnSortInfo
	{
		public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder)
		{
			Column = column;
			SortOrder = sortOrder;
		}

		public GridColumn Column { get; }
		public ColumnSortOrder SortOrder { get; }
	}

	public class GridColumnCollection : Collection<GridColumn>
	{
		internal GridColumnCollection(ColumnView view) => _view = view;

		public void AddRange(GridColumn[] columns)
		{
			foreach (var column in columns) Add(column);
		}

		public GridColumn this[string fieldName] => this.FirstOrDefault(column => column.FieldName == fieldName);

		public GridColumn ColumnByName(string name) => this.FirstOrDefault(column => column.Name == name);

		public GridColumn Add()
		{
			var column = new GridColumn();
			Add(column);
			return column;
		}

		protected override void InsertItem(int index, GridColumn item)
		{
			item.View = _view;
			base.InsertItem(index, item);
		}

		private readonly ColumnView _view;
	}

	public class GridColumnSortInfoCollection : Collection<GridColumnSortInfo>
	{
		public void AddRange(GridColumnSortInfo[] infos)
		{
			foreach (var info in infos) Add(info);
		}
	}
}
