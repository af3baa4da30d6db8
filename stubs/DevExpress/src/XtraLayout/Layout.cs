// Plain stand-in for DevExpress (not served here): a layout control is a panel that holds controls, each
// through a layout item; an item's visibility shows or hides its control.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout
{
	public enum SizeConstraintsType { Default, SupportHorzAlignment, Custom }

	public enum TextAlignModeItem { UseParentOptions, AutoSize, CustomSize }

	public class LayoutOptionsView
	{
		public bool UseDefaultDragAndDropRendering { get; set; } = true;
	}

	public class OptionsCustomizationForm
	{
		public Rectangle DesignTimeCustomizationFormPositionAndSize { get; set; }
	}

	public interface ILayoutControl
	{
		LayoutControlItem GetItemByControl(Control control);
	}

	/// <summary>A panel whose controls are placed by the layout items of its Root group.</summary>
	public class LayoutControl : Panel, ILayoutControl, IStyleController, ISupportInitialize
	{
		public LayoutControl()
		{
			HiddenItems = new HiddenItemsCollection(this);
			Root = new LayoutControlGroup { Name = "Root" };
		}

		public LayoutControlGroup Root
		{
			get => _root;
			set
			{
				_root = value;
				if (_root != null) _root.Owner = this;
			}
		}

		public HiddenItemsCollection HiddenItems { get; }

		public bool AllowCustomizationMenu { get; set; } = true;

		public bool AllowCustomization { get; set; } = true;

		public LayoutOptionsView OptionsView { get; } = new();

		public OptionsCustomizationForm OptionsCustomizationForm { get; } = new();

		public AppearanceObject Appearance { get; } = new();

		public LayoutControlItem GetItemByControl(Control control) =>
			Items.OfType<LayoutControlItem>().FirstOrDefault(item => item.Control == control);

		/// <summary>All items of the layout, hidden ones included.</summary>
		public IEnumerable<BaseLayoutItem> Items => (Root?.AllItems() ?? Enumerable.Empty<BaseLayoutItem>()).Concat(HiddenItems.SelectMany(item => item is LayoutGroup group ? group.AllItems().Prepend(group) : new[] { item }));

		public void BeginInit() { }

		public void EndInit() { }

		public void BeginUpdate() => SuspendLayout();

		public void EndUpdate() => ResumeLayout();

		private LayoutControlGroup _root;
	}

	public class HiddenItemsCollection : Collection<BaseLayoutItem>
	{
		internal HiddenItemsCollection(LayoutControl owner) => _owner = owner;

		public void AddRange(BaseLayoutItem[] items)
		{
			foreach (var item in items) Add(item);
		}

		protected override void InsertItem(int index, BaseLayoutItem item)
		{
			item.IsHidden = true;
			item.Owner = _owner;
			base.InsertItem(index, item);
		}

		protected override void RemoveItem(int index)
		{
			this[index].IsHidden = false;
			base.RemoveItem(index);
		}

		private readonly LayoutControl _owner;
	}

	/// <summary>An element of a layout: a caption and a place in its group.</summary>
	public class BaseLayoutItem : Component, ISupportInitialize
	{
		public string Name { get; set; } = string.Empty;

		public virtual string Text { get; set; } = string.Empty;

		public string CustomizationFormText { get; set; } = string.Empty;

		public bool TextVisible { get; set; } = true;

		public Size TextSize { get; set; }

		public Locations TextLocation { get; set; }

		public int TextToControlDistance { get; set; }

		public Point Location { get; set; }

		public Size Size { get; set; }

		public Size MinSize { get; set; }

		public Size MaxSize { get; set; }

		public SizeConstraintsType SizeConstraintsType { get; set; }

		public TextAlignModeItem TextAlignMode { get; set; }

		public DevExpress.XtraLayout.Utils.Padding Padding { get; set; }

		public DevExpress.XtraLayout.Utils.Padding Spacing { get; set; }

		public AppearanceObject AppearanceItemCaption { get; } = new();

		public LayoutGroup Parent { get; internal set; }

		public bool IsHidden { get; internal set; }

		public LayoutControl Owner { get; internal set; }

		public virtual LayoutVisibility Visibility { get; set; } = LayoutVisibility.Always;

		public void BeginInit() { }

		public void EndInit() { }
	}

	/// <summary>Holds one control; hiding the item or its content hides the control.</summary>
	public class LayoutControlItem : BaseLayoutItem
	{
		public Control Control { get; set; }

		public ContentAlignment ControlAlignment { get; set; }

		public bool TrimClientAreaToControl { get; set; } = true;

		public bool ShowInCustomizationForm { get; set; } = true;

		public Image Image { get; set; }

		public double BestFitWeight { get; set; } = 100;

		public override LayoutVisibility Visibility
		{
			get => base.Visibility;
			set
			{
				base.Visibility = value;
				if (Control != null) Control.Visible = value != LayoutVisibility.Never && ContentVisible;
			}
		}

		public bool ContentVisible
		{
			get => _contentVisible;
			set
			{
				_contentVisible = value;
				if (Control != null) Control.Visible = value && Visibility != LayoutVisibility.Never;
			}
		}

		private bool _contentVisible = true;
	}

	public class EmptySpaceItem : BaseLayoutItem
	{
		public bool AllowHotTrack { get; set; }
	}

	public class SplitterItem : BaseLayoutItem
	{
		public bool AllowHotTrack { get; set; } = true;
	}

	/// <summary>A group of layout items.</summary>
	public class LayoutGroup : BaseLayoutItem
	{
		public LayoutGroup() => Items = new LayoutItemCollection(this);

		public LayoutItemCollection Items { get; }

		public bool GroupBordersVisible { get; set; } = true;

		public DefaultBoolean EnableIndentsWithoutBorders { get; set; }

		public AppearanceObject AppearanceGroup { get; } = new();

		public void AddItem(BaseLayoutItem item) => Items.Add(item);

		public LayoutControlItem AddItem(string text, Control control)
		{
			var item = new LayoutControlItem { Text = text, Control = control };
			Items.Add(item);
			return item;
		}

		public bool Remove(BaseLayoutItem item) => Items.Remove(item);

		/// <summary>The items of this group and of the groups inside it.</summary>
		public IEnumerable<BaseLayoutItem> AllItems()
		{
			foreach (var item in Items)
			{
				yield return item;
				if (item is LayoutGroup group)
					foreach (var inner in group.AllItems()) yield return inner;
			}
		}
	}

	public class LayoutControlGroup : LayoutGroup
	{
	}

	public class LayoutItemCollection : Collection<BaseLayoutItem>
	{
		internal LayoutItemCollection(LayoutGroup owner) => _owner = owner;

		public void AddRange(BaseLayoutItem[] items)
		{
			foreach (var item in items) Add(item);
		}

		protected override void InsertItem(int index, BaseLayoutItem item)
		{
			item.Parent = _owner;
			base.InsertItem(index, item);
		}

		protected override void RemoveItem(int index)
		{
			this[index].Parent = null;
			base.RemoveItem(index);
		}

		private readonly LayoutGroup _owner;
	}
}

namespace DevExpress.XtraLayout.Utils
{
	public enum LayoutVisibility { Always, Never, OnlyInCustomization, OnlyInRuntime }

	public struct Padding
	{
		public Padding(int all) : this(all, all, all, all) { }

		public Padding(int left, int right, int top, int bottom)
		{
			Left = left;
			Right = right;
			Top = top;
			Bottom = bottom;
		}

		public int Left { get; set; }
		public int Right { get; set; }
		public int Top { get; set; }
		public int Bottom { get; set; }
	}
}

namespace DevExpress.XtraDataLayout
{
	/// <summary>A layout control bound to a data source.</summary>
	public class DataLayoutControl : DevExpress.XtraLayout.LayoutControl
	{
		public object DataSource { get; set; }
	}
}
