/*
 * Sets a report table's font and skips a null table; unlike the label helper, a null font is
 * assigned.
 */
using System.Drawing;
using DevExpress.XtraReports.UI;

namespace QuareVel.ScreeningReports.Extensions
{
   public static class XrTableExtensions
   {
      public static void ApplyFont(this XRTable? xrTable, Font? font)
      {
         if (xrTable == null) return;
         xrTable.Font = font;
      }
   }
}
