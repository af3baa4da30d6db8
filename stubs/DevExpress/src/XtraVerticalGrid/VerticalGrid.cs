// Plain stand-in for DevExpress (not served here): a vertical grid, a tree of caption/value rows shown as a list.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid
{
	public enum LayoutViewStyle { BandsView, SingleRecordView, MultiRecordView }

	public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowOnlyInEditor }

	public enum TreeButtonStyle { Default, ExplorerBar, TreeView }

	public enum ScrollVisibility { Auto, Always, Never, Vertical, Horizontal }

	public class VGridOptionsBehavior
	{
		/// <summary>
		/// Nothing in this stub reads this flag: the grid only paints text and opens no editors. In
		/// DevExpress it allows in-place editing.
		/// </summary>
		public bool Editable { get; set; } = true;
	}

	/// <summary>A control showing its rows, each as "caption: value", children indented below their parent.</summary>
	public class VGridControlBase : Control, ISupportInitialize
	{
		public VGridRows Rows { get; } = new();

		public VGridOptionsBehavior OptionsBehavior { get; } = new();

		public LayoutViewStyle LayoutStyle { get; set; }

		public ShowButtonModeEnum ShowButtonMode { get; set; }

		public TreeButtonStyle TreeButtonStyle { get; set; }

		public ScrollVisibility ScrollVisibility { get; set; }

		public bool UseDisabledStatePainter { get; set; } = true;

		public object DataSource { get; set; }

		public event DevExpress.XtraVerticalGrid.Events.CustomDataEventHandler CustomUnboundData;

		/// <summary>The data source's row at the given record index.</summary>
		public object GetRecordObject(int recordIndex) => DataSource switch
		{
			System.Collections.IList list => recordIndex >= 0 && recordIndex < list.Count ? list[recordIndex] : null,
			null => null,
			_ => recordIndex == 0 ? DataSource : null,
		};

		public void BeginInit() { }

		public void EndInit() { }

		/// <summary>
		/// This only repaints. DevExpress resizes row headers and records to fit their content.
		/// </summary>
		public void BestFit() => Invalidate();

		/// <summary>The lines the grid shows.</summary>
		public IEnumerable<string> GetLines() => Lines(Rows, 0);

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// Every line is painted with the control's Font and ForeColor, and each row's
			// Appearance is ignored. DevExpress applies row appearances.
			using var brush = new SolidBrush(ForeColor);
			int y = 0;
			foreach (var line in GetLines())
			{
				e.Graphics.DrawString(line, Font, brush, 2, y);
				y += Font.Height + 2;
			}
		}

		private IEnumerable<string> Lines(IEnumerable<BaseRow> rows, int depth)
		{
			foreach (var row in rows.Where(row => row.Visible))
			{
				var texts = row.AllProperties.Select(properties => properties.GetText(ValueOf(row, properties)));
				yield return new string(' ', depth * 2) + string.Join("; ", texts);
				foreach (var line in Lines(row.ChildRows, depth + 1)) yield return line;
			}
		}

		/// <summary>A row's own value; else, for an unbound row, what CustomUnboundData gives; else the first record's field.</summary>
		private object ValueOf(BaseRow row, RowProperties properties)
		{
			if (properties.Value != null || row is CategoryRow) return properties.Value;
			if (properties.UnboundType != DevExpress.Data.UnboundColumnType.Bound)
			{
				var args = new DevExpress.XtraVerticalGrid.Events.CustomDataEventArgs(row, 0, true);
				CustomUnboundData?.Invoke(this, args);
				return args.Value;
			}

			// Only record 0 is ever shown, whatever LayoutStyle says. DevExpress's MultiRecordView
			// shows several records side by side.
			object record = GetRecordObject(0);
			return record == null || string.IsNullOrEmpty(properties.FieldName) ? null : TypeDescriptor.GetProperties(record).Find(properties.FieldName, true)?.GetValue(record);
		}
	}

	public class VGridControl : VGridControlBase
	{
	}
}

namespace DevExpress.XtraVerticalGrid.Rows
{
	using System;
	public class RowProperties
	{
		public string Caption { get; set; } = string.Empty;
		public string FieldName { get; set; } = string.Empty;
		public object Value { get; set; }
		public string ToolTip { get; set; } = string.Empty;
		public FormatInfo Format { get; } = new();
		public DevExpress.Data.UnboundColumnType UnboundType { get; set; }
		public bool ShowUnboundExpressionMenu { get; set; }

		internal string GetText(object value) => value == null ? Caption : $"{Caption}: {Format.Format(value)}";
	}

	public class MultiEditorRowProperties : RowProperties
	{
	}

	public class MultiEditorRowPropertiesCollection : Collection<MultiEditorRowProperties>
	{
		public MultiEditorRowProperties Add()
		{
			var properties = new MultiEditorRowProperties();
			Add(properties);
			return properties;
		}
	}

	public abstract class BaseRow
	{
		public VGridRows ChildRows { get; } = new();

		public bool Visible { get; set; } = true;

		public int Height { get; set; } = -1;

		public string Name { get; set; } = string.Empty;

		public AppearanceObject Appearance { get; } = new();

		internal abstract IEnumerable<RowProperties> AllProperties { get; }
	}

	public class EditorRow : BaseRow
	{
		public EditorRow() { }

		public EditorRow(string fieldName) => Properties.FieldName = fieldName;

		public RowProperties Properties { get; } = new();

		internal override IEnumerable<RowProperties> AllProperties => new[] { Properties };
	}

	public class MultiEditorRow : BaseRow
	{
		public MultiEditorRowPropertiesCollection PropertiesCollection { get; } = new();

		internal override IEnumerable<RowProperties> AllProperties => PropertiesCollection;
	}

	public class CategoryRow : BaseRow
	{
		public CategoryRow() { }

		public CategoryRow(string caption) => Properties.Caption = caption;

		public RowProperties Properties { get; } = new();

		internal override IEnumerable<RowProperties> AllProperties => new[] { Properties };
	}

	public class VGridRows : Collection<BaseRow>
	{
		public void AddRange(BaseRow[] rows)
		{
			foreach (var row in rows) Add(row);
		}
	}
}

namespace DevExpress.XtraVerticalGrid.Events
{
	public class CustomDataEventArgs : System.EventArgs
	{
		public CustomDataEventArgs(DevExpress.XtraVerticalGrid.Rows.BaseRow row, int listSourceRowIndex, bool isGetData)
		{
			Row = row;
			ListSourceRowIndex = listSourceRowIndex;
			IsGetData = isGetData;
		}

		public DevExpress.XtraVerticalGrid.Rows.BaseRow Row { get; }
		public int ListSourceRowIndex { get; }
		public bool IsGetData { get; }
		public object Value { get; set; }
	}

	public delegate void CustomDataEventHandler(object sender, CustomDataEventArgs e);
}
