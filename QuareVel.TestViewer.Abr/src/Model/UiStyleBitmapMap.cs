/*
 * Maps integer style keys to bitmaps.
 */
using System.Collections.Generic;
using System.Drawing;

namespace QuareVel.TestViewer.Abr.Model
{
    public class UiStyleBitmapMap : Dictionary<int, Bitmap>
    {
    }
}
