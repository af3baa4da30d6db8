/*
 * Null-tolerant helpers for DevExpress report labels. ApplyText assigns any text, including null,
 * but ApplyFont keeps the label's current font when given null.
 */
using System.Drawing;
using System.Runtime.CompilerServices;
using DevExpress.XtraReports.UI;


namespace QuareVel.ScreeningReports.Extensions
{
   public static class XrLabelExtensions
   {
      public static void ApplyText(this XRLabel xrLabel, string? text)
      {
         if (xrLabel == null) return;
         xrLabel.Text = text;
      }

      

      public static void ApplyFont(this XRLabel xrLabel, Font? font)
      {
         if (xrLabel == null || font == null) return;
         xrLabel.Font = font;
      }
   }
}
