/*
 * Sets a report picture box's image and skips a null box, but a null image is still assigned.
 */
using System.Drawing;
using DevExpress.XtraReports.UI;


namespace QuareVel.ScreeningReports.Extensions
{
   public static class XrPictureBoxExtensions
   {
      public static void ApplyImage(this XRPictureBox pictureBox, Bitmap? image)
      {
         if (pictureBox == null) return;
         pictureBox.Image = image;
      }
   }
}
