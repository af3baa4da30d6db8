// Plain stand-in for DevExpress (not served here): the base of every report control, with its place, look,
// children and bindings.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using DevExpress.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI;

[Flags]
public enum VerticalAnchorStyles { None = 0, Top = 1, Bottom = 2, Both = Top | Bottom }

[Flags]
public enum HorizontalAnchorStyles { None = 0, Left = 1, Right = 2, Both = Left | Right }

public enum ValueSuppressType { Leave, Suppress, SuppressAndShrink, MergeByValue, MergeByTag }

public enum ProcessDuplicatesMode { Leave, Suppress, SuppressAndShrink, Merge }

public enum ReportUnit { HundredthsOfAnInch, TenthsOfAMillimeter, Pixels }

/// <summary>Which of a control's own look values win over its style's.</summary>
public class StylePriority
{
	public bool UseBackColor { get; set; } = true;
	public bool UseBorderColor { get; set; } = true;
	public bool UseBorderDashStyle { get; set; } = true;
	public bool UseBorderWidth { get; set; } = true;
	public bool UseBorders { get; set; } = true;
	public bool UseFont { get; set; } = true;
	public bool UseForeColor { get; set; } = true;
	public bool UsePadding { get; set; } = true;
	public bool UseTextAlignment { get; set; } = true;
}

/// <summary>A report element: it sits at a place in its parent, holds child controls and takes its values from bindings.</summary>
public class XRControl : Component
{
	public XRControl()
	{
		Controls = new XRControlCollection(this);
	}

	public event PrintEventHandler BeforePrint;

	public string Name { get; set; } = string.Empty;

	public virtual string Text { get; set; } = string.Empty;

	public string TextFormatString { get; set; } = string.Empty;

	public object Tag { get; set; }

	public string Bookmark { get; set; } = string.Empty;

	public bool Visible { get; set; } = true;

	public XRControl Parent { get; internal set; }

	public XRControlCollection Controls { get; }

	public XRBindingCollection DataBindings => _dataBindings ??= new XRBindingCollection();

	public ExpressionBindingCollection ExpressionBindings => _expressionBindings ??= new ExpressionBindingCollection();

	public StylePriority StylePriority { get; } = new();

	#region Place and size (report units)

	public PointFloat LocationFloat
	{
		get => new(LeftF, TopF);
		set
		{
			LeftF = value.X;
			TopF = value.Y;
		}
	}

	public PointF LocationF
	{
		get => new(LeftF, TopF);
		set
		{
			LeftF = value.X;
			TopF = value.Y;
		}
	}

	public Point Location
	{
		get => new((int)LeftF, (int)TopF);
		set
		{
			LeftF = value.X;
			TopF = value.Y;
		}
	}

	public SizeF SizeF
	{
		get => new(WidthF, HeightF);
		set
		{
			WidthF = value.Width;
			HeightF = value.Height;
		}
	}

	public Size Size
	{
		get => new((int)WidthF, (int)HeightF);
		set
		{
			WidthF = value.Width;
			HeightF = value.Height;
		}
	}

	public float LeftF { get; set; }
	public float TopF { get; set; }
	public virtual float WidthF { get; set; }
	public virtual float HeightF { get; set; }
	public float RightF => LeftF + WidthF;
	public float BottomF => TopF + HeightF;

	public int Width
	{
		get => (int)WidthF;
		set => WidthF = value;
	}

	public int Height
	{
		get => (int)HeightF;
		set => HeightF = value;
	}

	public VerticalAnchorStyles AnchorVertical { get; set; }

	public HorizontalAnchorStyles AnchorHorizontal { get; set; }

	public bool CanGrow { get; set; } = true;

	public bool CanShrink { get; set; }

	public bool KeepTogether { get; set; }

	#endregion

	#region Look

	/// <summary>Ambient, as in the controls of forms: a control without a font of its own has its parent's, Arial 9.75 at the top.</summary>
	public DXFont Font { get => _font ?? Parent?.Font ?? new DXFont("Arial", 9.75f); set => _font = value; }

	private DXFont _font;

	public Color ForeColor { get; set; } = Color.Black;

	public Color BackColor { get; set; } = Color.Transparent;

	public Color BorderColor { get; set; } = Color.Black;

	public float BorderWidth { get; set; } = 1f;

	public BorderSide Borders { get; set; }

	public BorderDashStyle BorderDashStyle { get; set; }

	public PaddingInfo Padding { get; set; }

	public TextAlignment TextAlignment { get; set; } = TextAlignment.TopLeft;

	public bool WordWrap { get; set; } = true;

	public bool Multiline { get; set; }

	public float Angle { get; set; }

	public ProcessDuplicatesMode ProcessDuplicatesMode { get; set; }

	public ValueSuppressType ProcessNullValues { get; set; }

	/// <summary>The font that applies: the control's own, else its parent's.</summary>
	public DXFont EffectiveFont => Font;

	#endregion

	/// <summary>This control and all controls below it of the given type.</summary>
	public IEnumerable<T> AllControls<T>() where T : XRControl
	{
		foreach (var child in ChildControls)
		{
			if (child is T match) yield return match;
			foreach (var inner in child.AllControls<T>()) yield return inner;
		}
	}

	/// <summary>The controls printed inside this one, in order.</summary>
	protected internal virtual IEnumerable<XRControl> ChildControls => Controls;

	protected internal virtual void OnBeforePrint(PrintEventArgs e) => BeforePrint?.Invoke(this, e);

	/// <summary>Takes the values of this control's bindings from the current data row.</summary>
	internal void ApplyBindings(object row, object rowSource)
	{
		if (_dataBindings != null)
		{
			foreach (XRBinding binding in _dataBindings)
			{
				object value = binding.GetValue(row, rowSource);
				SetBoundValue(binding.PropertyName, value, binding.FormatString);
			}
		}

		if (_expressionBindings != null)
		{
			foreach (ExpressionBinding binding in _expressionBindings)
			{
				SetBoundValue(binding.PropertyName, binding.Evaluate(row), null);
			}
		}
	}

	private void SetBoundValue(string propertyName, object value, string formatString)
	{
		var property = GetType().GetProperty(propertyName);
		if (property == null || !property.CanWrite) return;

		if (property.PropertyType == typeof(string))
		{
			string format = string.IsNullOrEmpty(formatString) ? TextFormatString : formatString;
			property.SetValue(this, FormatValue(value, format));
		}
		else if (property.PropertyType == typeof(ImageSource))
		{
			property.SetValue(this, ImageSource.FromValue(value));
		}
		else if (value == null || property.PropertyType.IsInstanceOfType(value))
		{
			property.SetValue(this, value);
		}
		else
		{
			property.SetValue(this, Convert.ChangeType(value, property.PropertyType));
		}
	}

	internal static string FormatValue(object value, string format)
	{
		if (value == null || value == DBNull.Value) return string.Empty;
		return string.IsNullOrEmpty(format) ? Convert.ToString(value) : string.Format(format, value);
	}

	private XRBindingCollection _dataBindings;
	private ExpressionBindingCollection _expressionBindings;
}

/// <summary>The child controls of a report control; adding one makes the owner its parent.</summary>
public class XRControlCollection : Collection<XRControl>
{
	public XRControlCollection(XRControl owner) => _owner = owner;

	public void AddRange(IEnumerable<XRControl> controls)
	{
		foreach (var control in controls) Add(control);
	}

	public void SetChildIndex(XRControl control, int index)
	{
		if (!Remove(control)) return;
		Insert(Math.Min(Math.Max(index, 0), Count), control);
	}

	public XRControl this[string name] => this.FirstOrDefault(control => control.Name == name);

	protected override void InsertItem(int index, XRControl item)
	{
		if (item == null) throw new ArgumentNullException(nameof(item));
		item.Parent?.Controls.Remove(item);
		item.Parent = _owner;
		base.InsertItem(index, item);
	}

	protected override void RemoveItem(int index)
	{
		this[index].Parent = null;
		base.RemoveItem(index);
	}

	private readonly XRControl _owner;
}

/// <summary>A look that controls take by name.</summary>
public class XRControlStyle : Component
{
	/// <summary>
	/// No control here has a StyleName, so these values reach nothing printed. In DevExpress a
	/// control takes them through its StyleName, as far as its StylePriority allows.
	/// </summary>
	public string Name { get; set; } = string.Empty;
	public DXFont Font { get; set; }
	public Color ForeColor { get; set; }
	public Color BackColor { get; set; }
	public Color BorderColor { get; set; }
	public float BorderWidth { get; set; }
	public BorderSide Borders { get; set; }
	public BorderDashStyle BorderDashStyle { get; set; }
	public PaddingInfo Padding { get; set; }
	public TextAlignment TextAlignment { get; set; }
}

public class XRControlStyleSheet : Collection<XRControlStyle>
{
	public void AddRange(IEnumerable<XRControlStyle> styles)
	{
		foreach (var style in styles) Add(style);
	}

	public XRControlStyle this[string name] => this.FirstOrDefault(style => style.Name == name);
}
