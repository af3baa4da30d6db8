// Plain stand-in for DevExpress (not served here): a dock manager that adds panels to its form's edges, and
// keeps their layout as text.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking
{
	public enum DockingStyle { Float, Top, Bottom, Left, Right, Fill }

	public class DockPanelOptions
	{
		public bool ShowAutoHideButton { get; set; } = true;
		public bool ShowCloseButton { get; set; } = true;
		public bool ShowMaximizeButton { get; set; }
	}

	/// <summary>A panel on an edge of the form, or a tab of another panel.</summary>
	public class DockPanel : Panel
	{
		public DockPanelOptions Options { get; } = new();

		public Guid ID { get; set; } = Guid.NewGuid();

		public bool Tabbed { get; set; }

		public bool DockedAsTabbedDocument { get; set; }

		public DockingStyle DockingStyle { get; internal set; }

		public DockPanel TabParent { get; private set; }

		public void DockAsTab(DockPanel panel, int index)
		{
			TabParent = panel;
			TabIndex = index;
			if (panel?.Parent != null)
			{
				Parent?.Controls.Remove(this);
				Dock = DockStyle.Fill;
				Visible = false;
			}
		}
	}

	public class DockManager : Component, ISupportInitialize
	{
		public DockManager() { }

		public DockManager(IContainer container) => container?.Add(this);

		public ContainerControl Form { get; set; }

		public List<string> TopZIndexControls { get; } = new();

		public IEnumerable<DockPanel> Panels => _panels;

		public DockPanel AddPanel(DockingStyle dockingStyle)
		{
			var panel = new DockPanel { DockingStyle = dockingStyle, Dock = ToDockStyle(dockingStyle) };
			_panels.Add(panel);
			Form?.Controls.Add(panel);
			return panel;
		}

		/// <summary>Writes each panel's name, text, edge and size, one line each.</summary>
		public void SaveToStream(Stream stream)
		{
			var writer = new StreamWriter(stream);
			foreach (var panel in _panels)
				writer.WriteLine(string.Join("\t", panel.Name, panel.Text, panel.DockingStyle, panel.Width, panel.Height));
			writer.Flush();
		}

		/// <summary>Takes back the sizes that SaveToStream wrote, for the panels of the same text.</summary>
		public void RestoreFromStream(Stream stream)
		{
			var reader = new StreamReader(stream);
			string line;
			while ((line = reader.ReadLine()) != null)
			{
				var parts = line.Split('\t');
				if (parts.Length < 5) continue;
				var panel = _panels.FirstOrDefault(candidate => candidate.Text == parts[1]);
				if (panel == null) continue;
				if (int.TryParse(parts[3], out int width)) panel.Width = width;
				if (int.TryParse(parts[4], out int height)) panel.Height = height;
			}
		}

		public void BeginInit() { }

		public void EndInit() { }

		private static DockStyle ToDockStyle(DockingStyle style) => style switch
		{
			DockingStyle.Top => DockStyle.Top,
			DockingStyle.Bottom => DockStyle.Bottom,
			DockingStyle.Left => DockStyle.Left,
			DockingStyle.Right => DockStyle.Right,
			DockingStyle.Fill => DockStyle.Fill,
			_ => DockStyle.None,
		};

		private readonly List<DockPanel> _panels = new();
	}
}
