// Plain stand-in for DevExpress (not served here): the editors, each a Windows Forms control with the members
// the viewers call.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
	/// <summary>Something that gives the editors of a container a shared look.</summary>
	public interface IStyleController
	{
		AppearanceObject Appearance { get; }
	}

	/// <summary>A control that takes its look from a style controller.</summary>
	public interface ISupportStyleController
	{
		IStyleController StyleController { get; set; }
	}

	public class XtraUserControl : UserControl
	{
	}

	public class LabelControl : Label, ISupportStyleController
	{
		/// <summary>
		/// Neither this Appearance nor the StyleController is used when drawing here; the label
		/// paints as a plain Windows Forms Label, while DevExpress applies these settings.
		/// </summary>
		public AppearanceObject Appearance { get; } = new();

		public IStyleController StyleController { get; set; }

		public ImageAlignToText ImageAlignToText { get; set; }
	}

	public enum ImageLocation { Default, TopLeft, TopCenter, MiddleLeft, MiddleCenter, MiddleRight, BottomCenter }

	public enum ImageAlignToText { None, LeftTop, LeftCenter, LeftBottom, RightTop, RightCenter, RightBottom, TopLeft, TopCenter, TopRight, BottomLeft, BottomCenter, BottomRight }

	/// <summary>The base of the editors: a control whose value is EditValue, set up through Properties.</summary>
	public class BaseEdit : Control, ISupportStyleController
	{
		public event EventHandler EditValueChanged;

		public virtual object EditValue
		{
			get => _editValue;
			set
			{
				if (Equals(_editValue, value)) return;
				_editValue = value;
				OnEditValueChanged();
			}
		}

		public IStyleController StyleController { get; set; }

		public RepositoryItem Properties => PropertiesItem;

		protected virtual RepositoryItem PropertiesItem => _properties ??= new RepositoryItem();

		protected virtual void OnEditValueChanged()
		{
			Invalidate();
			EditValueChanged?.Invoke(this, EventArgs.Empty);
			Properties.RaiseEditValueChanged(this);
		}

		/// <summary>Shows the value as the editor's settings format it.</summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			using var brush = new SolidBrush(ForeColor);
			e.Graphics.DrawString(Properties.GetDisplayText(EditValue), Font, brush, ClientRectangle);
		}

		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);
			Properties.RaiseEnter(this);
		}

		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);
			Properties.RaiseLeave(this);
		}

		private object _editValue;
		private RepositoryItem _properties;
	}

	/// <summary>
	/// Unlike the DevExpress TextEdit, this stub hosts no text box: it only paints the display text
	/// of EditValue and takes no typing, so MaxLength has no effect.
	/// </summary>
	public class TextEdit : BaseEdit
	{
		public new RepositoryItemTextEdit Properties { get; } = new();

		protected override RepositoryItem PropertiesItem => Properties;

		public override string Text
		{
			get => Convert.ToString(EditValue) ?? string.Empty;
			set => EditValue = value;
		}
	}

	public class PictureEdit : BaseEdit
	{
		public new RepositoryItemPictureEdit Properties { get; } = new();

		protected override RepositoryItem PropertiesItem => Properties;

		public Image Image
		{
			get => EditValue as Image;
			set => EditValue = value;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (Image != null) e.Graphics.DrawImage(Image, ClientRectangle);
		}
	}

	/// <summary>An on/off switch: its value is a bool, and each change of it raises Toggled.</summary>
	public class ToggleSwitch : BaseEdit
	{
		public event EventHandler Toggled;

		public new RepositoryItemToggleSwitch Properties { get; } = new();

		protected override RepositoryItem PropertiesItem => Properties;

		public bool IsOn
		{
			get => EditValue is true;
			set => EditValue = value;
		}

		protected override void OnEditValueChanged()
		{
			base.OnEditValueChanged();
			Toggled?.Invoke(this, EventArgs.Empty);
		}

		protected override void OnClick(EventArgs e)
		{
			if (!Properties.ReadOnly) IsOn = !IsOn;
			base.OnClick(e);
		}
	}

	public class CheckEdit : BaseEdit
	{
		public event EventHandler CheckedChanged;

		public new RepositoryItemCheckEdit Properties { get; } = new();

		public bool AutoSizeInLayoutControl { get; set; }

		protected override RepositoryItem PropertiesItem => Properties;

		public bool Checked
		{
			get => EditValue is true;
			set
			{
				// Only this setter raises CheckedChanged here; setting EditValue directly changes
				// Checked without the event, while DevExpress raises it for any change of the
				// check state.
				if (Checked == value) return;
				EditValue = value;
				CheckedChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		protected override void OnClick(EventArgs e)
		{
			if (!Properties.ReadOnly) Checked = !Checked;
			base.OnClick(e);
		}

		/// <summary>A check box with the editor's text beside it.</summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			CheckBoxRenderer.DrawCheckBox(e.Graphics, new Point(0, Math.Max(0, (Height - 13) / 2)), Checked ? System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal : System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal);
			using var brush = new SolidBrush(ForeColor);
			e.Graphics.DrawString(Text, Font, brush, new RectangleF(16, 0, Math.Max(0, Width - 16), Height));
		}
	}

	/// <summary>
	/// No drop-down list opens here: the items can only be chosen in code through SelectedIndex or
	/// SelectedItem, unlike the DevExpress combo box, which pops up its Items.
	/// </summary>
	public class ComboBoxEdit : TextEdit
	{
		public new RepositoryItemComboBox Properties { get; } = new();

		protected override RepositoryItem PropertiesItem => Properties;

		public int SelectedIndex
		{
			get => Properties.Items.IndexOf(EditValue);
			set => EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value] : null;
		}

		public object SelectedItem
		{
			get => EditValue;
			set => EditValue = value;
		}

		public event EventHandler SelectedValueChanged
		{
			add => EditValueChanged += value;
			remove => EditValueChanged -= value;
		}

		public bool EnterMoveNextControl { get; set; }
	}

	public class SimpleButton : Button, ISupportStyleController
	{
		public AppearanceObject Appearance { get; } = new();

		public IStyleController StyleController { get; set; }

		public ImageLocation ImageLocation { get; set; }
	}

	public class CheckButton : SimpleButton
	{
		public event EventHandler CheckedChanged;

		public bool Checked
		{
			get => _checked;
			set
			{
				if (_checked == value) return;
				_checked = value;
				CheckedChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// GroupIndex is only stored here; in DevExpress, checking a button unchecks the other
		/// buttons that share its non-negative group index.
		/// </summary>
		public int GroupIndex { get; set; } = -1;

		protected override void OnClick(EventArgs e)
		{
			Checked = !Checked;
			base.OnClick(e);
		}

		private bool _checked;
	}

	public class ProgressBarControl : BaseEdit
	{
		public new RepositoryItemProgressBar Properties { get; } = new();

		protected override RepositoryItem PropertiesItem => Properties;

		public int Position
		{
			get => EditValue is int position ? position : 0;
			set => EditValue = Math.Min(Math.Max(value, Properties.Minimum), Properties.Maximum);
		}
	}
}

namespace DevExpress.XtraEditors.Controls
{
	public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }

	public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, Ellipsis, Combo, Plus, Minus, Delete, OK, Clear, Search }

	public enum ProgressKind { Horizontal, Vertical }

	public enum ProgressViewStyle { Broken, Solid }

	public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }

	public class EditorButton
	{
		public EditorButton() { }

		public EditorButton(ButtonPredefines kind) => Kind = kind;

		public ButtonPredefines Kind { get; set; }

		public bool Visible { get; set; } = true;
	}

	public class EditorButtonCollection : System.Collections.ObjectModel.Collection<EditorButton>
	{
		public void AddRange(EditorButton[] buttons)
		{
			foreach (var button in buttons) Add(button);
		}
	}

	/// <summary>An item of an image combo box: what it shows, its value and the index of its image.</summary>
	public class ImageComboBoxItem
	{
		public ImageComboBoxItem() { }

		public ImageComboBoxItem(object value) : this(Convert.ToString(value), value, -1) { }

		public ImageComboBoxItem(string description, object value) : this(description, value, -1) { }

		public ImageComboBoxItem(string description, int imageIndex) : this(description, null, imageIndex) { }

		public ImageComboBoxItem(object value, int imageIndex) : this(Convert.ToString(value), value, imageIndex) { }

		public ImageComboBoxItem(string description, object value, int imageIndex)
		{
			Description = description;
			Value = value;
			ImageIndex = imageIndex;
		}

		public string Description { get; set; }
		public object Value { get; set; }
		public int ImageIndex { get; set; } = -1;

		public override string ToString() => Description;
	}

	public class ImageComboBoxItemCollection : System.Collections.ObjectModel.Collection<ImageComboBoxItem>
	{
		public void AddRange(ImageComboBoxItem[] items)
		{
			foreach (var item in items) Add(item);
		}

		public ImageComboBoxItem GetItem(object value)
		{
			foreach (var item in this)
				if (Equals(item.Value, value)) return item;
			return null;
		}
	}

	public class ComboBoxItemCollection : System.Collections.ObjectModel.Collection<object>
	{
		public void AddRange(object[] items)
		{
			foreach (var item in items) Add(item);
		}

		public void AddRange(System.Collections.ICollection items)
		{
			foreach (var item in items) Add(item);
		}
	}
}

namespace DevExpress.XtraEditors.Repository
{
	using DevExpress.XtraEditors.Controls;

	/// <summary>The settings of an editor, shared by the editor itself and by grid columns that use it.</summary>
	public class RepositoryItem : Component, ISupportInitialize
	{
		public event EventHandler EditValueChanged;

		public event EventHandler Enter;

		public event EventHandler Leave;

		public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new();

		/// <summary>
		/// GetDisplayText never shows NullText in this stub, whereas DevExpress editors show it
		/// when the value is null.
		/// </summary>
		public string NullText { get; set; } = string.Empty;

		public bool AllowFocused { get; set; } = true;

		public bool AllowMouseWheel { get; set; } = true;

		public bool AutoWidth { get; set; }

		public ContextMenu ContextMenu { get; set; }

		/// <summary>Raised by the editor that uses these settings when its value changes.</summary>
		public void RaiseEditValueChanged(object sender) => EditValueChanged?.Invoke(sender, EventArgs.Empty);

		public void RaiseEnter(object sender) => Enter?.Invoke(sender, EventArgs.Empty);

		public void RaiseLeave(object sender) => Leave?.Invoke(sender, EventArgs.Empty);

		public string Name { get; set; } = string.Empty;

		public AppearanceObject Appearance { get; } = new();

		public BorderStyles BorderStyle { get; set; }

		public bool ReadOnly { get; set; }

		public bool AutoHeight { get; set; } = true;

		public FormatInfo DisplayFormat { get; } = new();

		public void BeginInit() { }

		public void EndInit() { }

		/// <summary>The text the editor shows for a value.</summary>
		public virtual string GetDisplayText(object value) => DisplayFormat.Format(value);
	}

	public class RepositoryItemTextEdit : RepositoryItem
	{
		public int MaxLength { get; set; }
	}

	public class RepositoryItemMemoEdit : RepositoryItemTextEdit
	{
		public bool WordWrap { get; set; } = true;
	}

	public class RepositoryItemPictureEdit : RepositoryItem
	{
		public bool AllowScrollViaMouseDrag { get; set; }
	}

	public class RepositoryItemToggleSwitch : RepositoryItem
	{
		public string OnText { get; set; } = string.Empty;

		public string OffText { get; set; } = string.Empty;
	}

	public class RepositoryItemCheckEdit : RepositoryItem
	{
		public string Caption { get; set; } = string.Empty;
	}

	public class RepositoryItemButtonEdit : RepositoryItemTextEdit
	{
		/// <summary>
		/// These buttons are never drawn or clicked here, unlike DevExpress, which shows the
		/// visible ones beside the text.
		/// </summary>
		public EditorButtonCollection Buttons { get; } = new();

		public TextEditStyles TextEditStyle { get; set; }
	}

	public class RepositoryItemComboBox : RepositoryItemButtonEdit
	{
		public ComboBoxItemCollection Items { get; } = new();
	}

	/// <summary>Shows, for a value, the description and image of the item holding that value.</summary>
	public class RepositoryItemImageComboBox : RepositoryItemButtonEdit
	{
		public ImageComboBoxItemCollection Items { get; } = new();

		public object SmallImages { get; set; }

		public HorzAlignment GlyphAlignment { get; set; }

		public override string GetDisplayText(object value) => Items.GetItem(value)?.Description ?? base.GetDisplayText(value);
	}

	public class RepositoryItemProgressBar : RepositoryItem
	{
		public int Minimum { get; set; }
		public int Maximum { get; set; } = 100;
		public ProgressKind ProgressKind { get; set; }
		public ProgressViewStyle ProgressViewStyle { get; set; }
	}

	public class RepositoryItemCollection : System.Collections.ObjectModel.Collection<RepositoryItem>
	{
		public void AddRange(RepositoryItem[] items)
		{
			foreach (var item in items) Add(item);
		}

		public RepositoryItem this[string name] => this.FirstOrDefault(item => item.Name == name);
	}
}
