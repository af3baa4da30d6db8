/*
 * Holds two shades per ear for drawing: dark and bright blue for the left ear, dark and bright red
 * for the right.
 */
namespace QuareVel.TestViewer.TeoaeDiagnostic.WindowsForms
{
    using System.Drawing;

    public static class DeviceEarColor
    {
        public static Color LeftEarColor1 = Color.FromArgb(255, 000, 000, 139);

        public static Color LeftEarColor2 = Color.FromArgb(255, 000, 000, 255);

        public static Color RightEarColor1 = Color.DarkRed;

        public static Color RightEarColor2 = Color.Red;
    }
}
