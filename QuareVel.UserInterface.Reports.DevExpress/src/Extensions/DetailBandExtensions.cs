using DevExpress.XtraReports.UI;
using System;
using System.Drawing;

namespace QuareVel.UserInterface.Reports.DevExpress.Extensions;

/// <summary>
/// Extends the DevExpress XtraReports DetailBand class.
/// </summary>
public static class DetailBandExtensions
{
	/// <summary>	
	/// Adds the specified control to a band.
	/// </summary>
	/// <param name="band">The existing detail band to which the control needs to be added.</param>
	/// <param name="newControl">The new control to add.</param>
	/// <param name="controlBefore">The control that leads to the new position based on the <paramref name="gap" /> parameter.</param>
	/// <param name="gap">The default gap between the currently last control and the <paramref name="newControl" />.</param>
	public static void AddControlToBand(this DetailBand band, XRControl newControl, XRControl controlBefore, int gap = 10)
	{
		// Without a control before, the new control keeps its own location and size.
		if (controlBefore != null)
		{
			int x = controlBefore.Location.X;
			// Example: a control before at Y 20 with height 30 and the default gap of 10 places
			// the new control at Y 60. The new control takes the same X and width and keeps its
			// own height.
			int y = controlBefore.Location.Y + controlBefore.Size.Height + gap;
			int width = controlBefore.Size.Width;

			//take the next available location using the given gap
			newControl.Location = new Point(x, y);
			//new control gets width of the previous one
			newControl.Size = new Size(width, newControl.Size.Height);
		}

		band.AddControlToBand(newControl);
	}

	/// <summary>
	/// Adds the specified control to a band.
	/// </summary>
	/// <param name="band">The existing detail band to which the control needs to be added.</param>
	/// <param name="newControl">The new control to add.</param>
	public static void AddControlToBand(this DetailBand band, XRControl newControl)
	{
		band.Controls?.Add(newControl);
	}

	/// <summary>
	/// Inserts the control on the top landmark within the given band (which is close to the top margin border.
	/// </summary>
	/// <param name="band">The existing detail band to which the control needs to be inserted.</param>
	/// <param name="newControl">The new control to add.</param>
	public static void InsertControlAtStart(this DetailBand band, XRControl newControl)
	{
		// Moving the control to child index 0 puts it first in the band's control order.
		band.Controls?.Add(newControl);
		band.Controls?.SetChildIndex(newControl, 0);
	}

	/// <summary>
	/// Removes the specified control from a band.
	/// </summary>
	/// <param name="band">The existing detail band from which the control needs to be removed.</param>
	/// <param name="control">The control to remove.</param>
	public static void RemoveControlFromBand(this DetailBand band, XRControl control)
	{
		// Null, empty or non-matching input is ignored instead of throwing.
		if (band == null || band.Controls == null || band.Controls.Count == 0 || control == null) return;

		if (band.Controls.Contains(control))
		{
			band.Controls.Remove(control);
		}
	}
}
