/*
 * Builds a fixed set of named bitmaps from the viewer resources once per process and copies them
 * into a chart's image collection. The lazily created list holds a few icon names plus the marker
 * texts supplied by the chart data provider. A marker with no bitmap of its own is drawn from a
 * recoloured empty-marker template, and some names also get a text label stamped on. Charts only
 * ever receive clones of the cached images.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms.DataVisualization.Charting;


namespace QuareVel.TestViewer.Abr.Services
{
    public class AbrChartImageProviderService
    {
        #region Static Members

        /// <summary>
        /// Built on the first read of Value and then shared by every instance and every chart, so
        /// the resource lookups and pixel work run once.
        /// </summary>
        private static readonly Lazy<List<NamedImage>> NamedImages = new Lazy<List<NamedImage>>(PopulateStuff);


        private static List<NamedImage> PopulateStuff()
        {
            var resourceImageNames = new List<string>
            {
                "gender_neutral_user_filled_22",
                "sort_by_intensity_icon_alpha_transparanet_20px_",
                "sort_merge_icon_alpha_22px",
                "sort_average_icon_alpha_22px",
                "sort_by_time_icon_alpha_22px"
            };
            // Marker texts are used as resource names here, so a chart finds each marker image
            // under the same text.
            resourceImageNames.AddRange(AbrChartDataProviderService.GetJewettMarkerTexts());

            return GetResourceImagesFromPathViewerResources(resourceImageNames);
        }

        #endregion


        /// <summary>
        /// Adds only names the chart does not already hold, so repeated calls on one chart add
        /// nothing twice; a null chart or image collection is ignored.
        /// </summary>
        public void AddResourceImages(Chart chart)
        {
            var chartImages = chart?.Images;

            if (chartImages == null)
            {
                return;
            }

            foreach (var namedImage in NamedImages.Value)
            {
                if (!chartImages.Any(x => x.Name == namedImage.Name))
                {
                    // Cloning keeps each chart from sharing an Image object with the cached list
                    // or with other charts.
                    var newImage = new NamedImage
                                   {
                                       Name = namedImage.Name,
                                       Image = namedImage.Image.Clone() as Image
                                   };

                    chartImages.Add(newImage);
                }
            }
        }


        /// <summary>
        /// A name with no bitmap resource falls back to a copy of the empty marker: the green one
        /// if the name contains "green", else the gray one if it contains "gray", else the plain
        /// one. If no template could be loaded, the name is left out of the result. Labels are
        /// drawn only on these fallback copies.
        /// </summary>
        private static List<NamedImage> GetResourceImagesFromPathViewerResources(List<string> names, bool rotate = false)
        {
            var images = new List<NamedImage>();
            var resMan = AbrViewerResources.ResourceManager;

            var emptyMarker = resMan.GetObject("marker_empty") as Bitmap;

            CreateEmptyMarkers(emptyMarker, out var emptyMarkerGreen, out var emptyMarkerGray);

            // Created only when a fallback marker needs a label, and then reused for the rest of
            // the loop.
            Font labelFont = null;

            foreach (var name in names)
            {
                if (!(resMan.GetObject(name) is Bitmap bmp))
                {
                    var emptyBitmap = name.Contains("green")
                                          ? emptyMarkerGreen
                                          : name.Contains("gray")
                                              ? emptyMarkerGray
                                              : emptyMarker;

                    bmp = emptyBitmap?.Clone() as Bitmap;

                    if (bmp == null)
                    {
                        continue;
                    }

                    if (labelFont == null)
                    {
                        labelFont = new Font("Arial", 8);
                    }

                    if (name.StartsWith(AbrChartDataProviderService.EcgMarkerPrefix))
                    {
                        // The label is the text after the last underscore, e.g. a name ending
                        // "_A1" is drawn as "A1"; a name with no underscore gets "??".
                        var lastSeparatorIndex = name.LastIndexOf('_');
                        var electrode = lastSeparatorIndex >= 0 ? name.Substring(lastSeparatorIndex + 1) : "??";

                        using (var g = Graphics.FromImage(bmp))
                        {
                            // NOTE: Add electrode label to graphic
                            g.DrawString(electrode, labelFont, Brushes.Black, new PointF(0, 0));
                        }
                    }
                    else if (name.EndsWith("sn10"))
                    {
                        using (var g = Graphics.FromImage(bmp))
                        {
                            // NOTE: Add "SN" label to graphic
                            g.DrawString("SN", labelFont, Brushes.Black, new PointF(0, 0));
                            g.DrawString("10", labelFont, Brushes.Black, new PointF(15, 60));
                        }
                    }
                }

                if (rotate)
                {
                    bmp.RotateFlip(RotateFlipType.Rotate90FlipNone);
                }

                images.Add(new NamedImage { Image = bmp, Name = name });
            }

            return images;
        }

        /// <summary>
        /// Both outputs stay null when the template is null or either clone fails, and the caller
        /// then drops names that need that template.
        /// </summary>
        private static void CreateEmptyMarkers(Bitmap emptyMarkerBlack, out Bitmap emptyMarkerGreen, out Bitmap emptyMarkerGray)
        {
            emptyMarkerGray = null;
            emptyMarkerGreen = null;

            if (emptyMarkerBlack == null)
            {
                return;
            }

            emptyMarkerGreen = emptyMarkerBlack.Clone() as Bitmap;
            emptyMarkerGray = emptyMarkerBlack.Clone() as Bitmap;

            if (emptyMarkerGreen == null || emptyMarkerGray == null)
            {
                return;
            }

            var colGreen = Color.FromArgb(0, 255, 0);
            // Green is fully opaque; gray is black at alpha 102, about 40% opacity, so it renders
            // as a translucent gray.
            var colGray = Color.FromArgb(102, 0, 0, 0);
            var colBlack = Color.Black.ToArgb();

            for (var row = 0; row < emptyMarkerBlack.Height; ++row)
            {
                for (var col = 0; col < emptyMarkerBlack.Width; ++col)
                {
                    var colTest = emptyMarkerBlack.GetPixel(col, row);
                    // Only pixels exactly equal to opaque black are recoloured; transparent or
                    // anti-aliased edge pixels keep their template colour.
                    if (colTest.ToArgb() == colBlack)
                    {
                        emptyMarkerGreen.SetPixel(col, row, colGreen);
                        emptyMarkerGray.SetPixel(col, row, colGray);
                    }
                }
            }
        }
    }
}
