// Plain stand-in for DevExpress (not served here): the application-wide skin name; Windows Forms draws its own look.
namespace DevExpress.LookAndFeel
{
	public class UserLookAndFeel
	{
		public static UserLookAndFeel Default { get; } = new();

		public string SkinName { get; set; } = string.Empty;

		public bool UseDefaultLookAndFeel { get; set; } = true;

		public LookAndFeelStyle Style { get; set; }
	}

	public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, WindowsXP, Skin }
}

namespace DevExpress.Skins
{
	public static class SkinManager
	{
		/// <summary>Windows Forms draws the forms itself; there are no skins to turn on.</summary>
		public static void EnableFormSkins()
		{
		}
	}
}
