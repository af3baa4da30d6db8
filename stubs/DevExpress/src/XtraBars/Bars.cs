// Plain stand-in for DevExpress (not served here): the bar and ribbon controls that a dock manager keeps above
// its panels, which the viewers name.
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
	public class ItemClickEventArgs : System.EventArgs
	{
	}

	public class BarDockControl : Control
	{
	}

	public class StandaloneBarDockControl : BarDockControl
	{
	}
}

namespace DevExpress.XtraBars.Ribbon
{
	public class RibbonControl : Control
	{
	}

	public class RibbonStatusBar : Control
	{
	}
}
