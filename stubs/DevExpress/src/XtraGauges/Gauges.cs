// Plain stand-in for DevExpress (not served here): a gauge control holding state indicators (a lamp that shows
// one of its states) and labels, drawn as simple shapes and texts.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGauges.Base;
using DevExpress.XtraGauges.Core.Base;
using DevExpress.XtraGauges.Core.Drawing;
using DevExpress.XtraGauges.Core.Model;
using DevExpress.XtraGauges.Win.Base;
using DevExpress.XtraGauges.Win.Gauges.State;

namespace DevExpress.XtraGauges.Base
{
	public interface IGauge
	{
		string Name { get; set; }

		void Draw(Graphics graphics);
	}
}

namespace DevExpress.XtraGauges.Core.Base
{
	public struct PointF2D
	{
		public PointF2D(float x, float y)
		{
			X = x;
			Y = y;
		}

		public float X { get; set; }
		public float Y { get; set; }
	}
}

namespace DevExpress.XtraGauges.Core.Drawing
{
	/// <summary>A solid brush given as "Color:Name".</summary>
	public class SolidBrushObject
	{
		public SolidBrushObject(string description)
		{
			string name = description?.StartsWith("Color:") == true ? description.Substring("Color:".Length) : description;
			Color = string.IsNullOrEmpty(name) ? Color.Black : Color.FromName(name);
		}

		public Color Color { get; }
	}
}

namespace DevExpress.XtraGauges.Core.Model
{
	public enum StateIndicatorShapeType
	{
		Default, Shape1, Shape2, Shape3, Shape4, ElectricLight1, ElectricLight2, ElectricLight3, ElectricLight4, Circle_9, Check, Cancel, Circle
	}

	public interface IIndicatorState
	{
		string Name { get; set; }

		StateIndicatorShapeType ShapeType { get; set; }
	}

	public class IndicatorState : IIndicatorState
	{
		public string Name { get; set; } = string.Empty;

		public StateIndicatorShapeType ShapeType { get; set; }
	}
}

namespace DevExpress.XtraGauges.Win.Base
{
	public class TextAppearance
	{
		public Font Font { get; set; }

		public SolidBrushObject TextBrush { get; set; }
	}

	public class LabelComponent : Component, ISupportInitialize
	{
		public string Name { get; set; } = string.Empty;

		public string Text { get; set; } = string.Empty;

		public PointF2D Position { get; set; }

		public SizeF Size { get; set; }

		public int ZOrder { get; set; }

		public TextAppearance AppearanceText { get; } = new();

		public void BeginInit() { }

		public void EndInit() { }
	}
}

namespace DevExpress.XtraGauges.Win.Gauges.State
{
	/// <summary>A lamp that shows the state at StateIndex.</summary>
	public class StateIndicatorComponent : Component, ISupportInitialize
	{
		public string Name { get; set; } = string.Empty;

		public PointF2D Center { get; set; }

		public SizeF Size { get; set; }

		public int StateIndex { get; set; }

		public List<IIndicatorState> States { get; } = new();

		public IIndicatorState State => StateIndex >= 0 && StateIndex < States.Count ? States[StateIndex] : null;

		public void BeginInit() { }

		public void EndInit() { }
	}

	public class StateIndicatorGauge : Component, IGauge, ISupportInitialize
	{
		public string Name { get; set; } = string.Empty;

		public Rectangle Bounds { get; set; }

		public List<StateIndicatorComponent> Indicators { get; } = new();

		public List<LabelComponent> Labels { get; } = new();

		public void BeginInit() { }

		public void EndInit() { }

		/// <summary>Each indicator as a circle, filled when its state is an "On" one; each label as its text.</summary>
		public void Draw(Graphics graphics)
		{
			foreach (var indicator in Indicators)
			{
				var rect = new RectangleF(Bounds.X + indicator.Center.X - indicator.Size.Width / 2, Bounds.Y + indicator.Center.Y - indicator.Size.Height / 2, indicator.Size.Width, indicator.Size.Height);
				// Only whether StateIndex is above zero shows here, as a gray fill; the States and
				// their ShapeType are not drawn, while DevExpress draws the shape of the current
				// state.
				if (indicator.StateIndex > 0) graphics.FillEllipse(Brushes.Gray, rect);
				graphics.DrawEllipse(Pens.Black, rect.X, rect.Y, rect.Width, rect.Height);
			}

			foreach (var label in Labels.Where(label => !string.IsNullOrEmpty(label.Text)))
			{
				using var brush = new SolidBrush(label.AppearanceText.TextBrush?.Color ?? Color.Black);
				graphics.DrawString(label.Text, label.AppearanceText.Font ?? SystemFonts.DefaultFont, brush, Bounds.X + label.Position.X, Bounds.Y + label.Position.Y);
			}
		}
	}
}

namespace DevExpress.XtraGauges.Win
{
	public class GaugeControl : Control, ISupportInitialize
	{
		/// <summary>A gauge draws over its parent, so its background may be transparent.</summary>
		public GaugeControl() => SetStyle(ControlStyles.SupportsTransparentBackColor, true);

		public List<IGauge> Gauges { get; } = new();

		public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }

		public void BeginInit() { }

		public void EndInit() { }

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			foreach (var gauge in Gauges) gauge.Draw(e.Graphics);
		}
	}
}
