/*
 * Holds three fixed System.Drawing colors, gray, green and black, as static readonly fields set
 * once when the class is first used.
 */
namespace QuareVel.AudiologyTestManagement.Model.Abr
{
    public static class JewettMarkerColors
    {
        public static readonly System.Drawing.Color InactiveMarker = System.Drawing.Color.Gray;
        public static readonly System.Drawing.Color ActiveMarker = System.Drawing.Color.Green;
        public static readonly System.Drawing.Color AutoSetMarker = System.Drawing.Color.Black;
    }
}
