/*
 * Holds three fixed System.Drawing colors, gray, green and black, for inactive, active and
 * auto-set Jewett markers.
 */
using System.Drawing;

namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr
{
    public static class JewettMarkerColors
    {
        public static readonly Color InactiveMarker = Color.Gray;
        public static readonly Color ActiveMarker = Color.Green;
        public static readonly Color AutoSetMarker = Color.Black;
    }
}
