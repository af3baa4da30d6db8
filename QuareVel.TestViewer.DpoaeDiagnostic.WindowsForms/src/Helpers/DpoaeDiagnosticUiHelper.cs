/*
 * Fills two DevExpress views with per-frequency DPOAE diagnostic results and prepares a chart
 * legend. PopulateResultGrid builds an on-screen grid whose rows are
 * DpoaeDiagnosticDataSourceEntity objects, one per stimulus level, holding pass, refer or skipped
 * icons that AnnotateResultBitmapWithNumerics annotates with numbers. PopulateResultGridTable
 * rebuilds a report table with DP, Noise and SNR rows per stimulus, coloured by ear and result,
 * with legend icons recoloured through ImageHelper.ReCoulor. UpdateChartLegend replaces a chart's
 * legends with one two-column legend. The methods share no state, and each rebuilds its target
 * from the arguments passed in.
 */
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeDiagnostic;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeThreshold;
using QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation.DpoaeDiagnostic;
using QuareVel.TestViewer.Common.WindowsForms.Common.Helpers;
using QuareVel.TestViewer.Common.WindowsForms.Resources;
using static QuareVel.TestViewer.Dpoae.Common.WindowsForms.DpGram.DpGramViewer;
using QuareVel.TestViewer.Dpoae.Common.WindowsForms.Helpers;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace QuareVel.TestViewer.DpoaeDiagnostic.WindowsForms.Helpers
{
    public static class DpoaeDiagnosticUiHelper
    {
        /// <summary>
        /// Composes a fixed 40 by 50 pixel cell image with the icon centred horizontally at the top
        /// and the annotation text below it. For a 24 pixel wide icon the left offset is (40 - 24)
        /// / 2 = 8.
        /// </summary>
        public static Bitmap AnnotateResultBitmapWithNumerics(Bitmap image, string annotation)
        {
            var bitmap = new Bitmap(40, 50);

            using (var g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                g.DrawImage(image, new Rectangle((bitmap.Width - image.Width) / 2, 0, image.Width, image.Height));
                // The text box starts 5 pixels from the left at the icon's bottom edge and fills
                // the rest of the canvas height, and the text is laid out inside that box.
                g.DrawString(annotation, new Font("Arial", 8), Brushes.Black, new Rectangle(5, image.Height, bitmap.Width, bitmap.Height - image.Height));
            }

            // MakeTransparent without arguments makes the colour of the lower-left pixel
            // transparent. That pixel is the white fill unless the icon reaches that corner, so
            // the background shows through in the grid.
            bitmap.MakeTransparent();
            return bitmap;
        }

        /// <summary>
        /// Rebuilds the grid's columns and binds a fresh list of rows. width is the pixel width of
        /// each frequency column, and a value above 40 also selects the long captions and row
        /// labels.
        /// </summary>
        public static void PopulateResultGrid(GridView gridView, DevExpress.XtraGrid.GridControl gridControl, DpoaeDiagnosticTestInformation testDetail, int width)
        {
            // Diagnostic mode 3 leaves the grid as it is, with its existing columns and data.
            if (testDetail.DpDiagnosticMode == 3)
            {
                return;
            }

            gridView.Columns.Clear();
            // The tall rows leave room for the three-line label and the 50 pixel high annotated
            // icons.
            gridView.RowHeight = 60;
            // Focused and unfocused selection both use white, so a selected row looks the same as
            // the others.
            gridView.Appearance.FocusedRow.BackColor = Color.White;
            gridView.Appearance.HideSelectionRow.BackColor = Color.White;

            // The first column shows the entity's DbValue as multi-line text. It is 90 pixels wide
            // with the long caption and 42 with the short one.
            GridColumn gridColumn = new GridColumn
            {
                Caption = width > 40 ? CybeVoResources.Common_Level : CybeVoResources.Common_L2,
                MinWidth = width > 40 ? 90 : 42,
                MaxWidth = width > 40 ? 90 : 42,
                FieldName = "DbValue",
                Visible = true,
                ColumnEdit = new RepositoryItemMemoEdit()
            };

            gridView.Columns.Add(gridColumn);
            gridColumn.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            gridColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

            for (var i = 0; i < DpoaeHelper.DpDiagFixedFrequencies.Length; i++)
            {
                // Adds one picture column per fixed diagnostic frequency. Its FieldName must match
                // a TestResultImage property of DpoaeDiagnosticDataSourceEntity, so 1500 binds to
                // TestResultImage1500; otherwise the column stays empty.
                gridColumn = new GridColumn
                {
                    Caption = GlobalTestHelper.GetFrequencyText(DpoaeHelper.DpDiagFixedFrequencies[i], width < 40),
                    FieldName = string.Format("TestResultImage{0}", DpoaeHelper.DpDiagFixedFrequencies[i]),
                    Visible = true,
                    MinWidth = width,
                    MaxWidth = width,
                    ColumnEdit = new RepositoryItemPictureEdit { NullText = " " }
                };
                gridView.Columns.Add(gridColumn);
            }

            var dataSource = new ArrayList();
            var singleTestResultsByStimulus = testDetail.GetSingleLevelResults();
            foreach (var stimulus in singleTestResultsByStimulus.Keys)
            {
                var testResult = new DpoaeDiagnosticDataSourceEntity();
                // Inserting at index 0 reverses the key order, so the last stimulus enumerated
                // becomes the top row.
                dataSource.Insert(0, testResult);
                // When width is above 40, a key of 55 gives the three lines "L2 = 55 [dB SPL]",
                // "Ldp [dB SPL]" and "SNR [dB]". Otherwise it gives "55", "Ldp" and "SNR",
                // matching the two numbers under each icon.
                testResult.DbValue = string.Format(width > 40 ? "L2 = {0} [dB SPL]{1}Ldp [dB SPL]{1}SNR [dB]" : "{0}{1}Ldp{1}SNR", stimulus, System.Environment.NewLine);

                foreach (var singleTestResult in singleTestResultsByStimulus[stimulus])
                {
                    // Puts two lines under the icon: the DP level, then the DP level minus the
                    // noise, each to one decimal. Dpoae 5.26 and Noise -3.1 give "5.3" and "8.4".
                    var noiseAndSnr = string.Format("{0:F1}{1}{2:F1}",
                        singleTestResult.Dpoae,
                        System.Environment.NewLine,
                        singleTestResult.Dpoae - singleTestResult.Noise);
                    switch (singleTestResult.TestResult)
                    {
                        case JalrovexTestResultDetail.Pass:
                            var testResultBitmap = AnnotateResultBitmapWithNumerics(AppResources.TestResultPass, noiseAndSnr);
                            // The indexer maps Frequency2 to the matching TestResultImage
                            // property, and a frequency with no such property is dropped without
                            // error.
                            testResult[singleTestResult.Frequency2] = testResultBitmap;
                            break;
                        case JalrovexTestResultDetail.Referred:
                            testResultBitmap = AnnotateResultBitmapWithNumerics(AppResources.TestResultRefer, noiseAndSnr);
                            testResult[singleTestResult.Frequency2] = testResultBitmap;
                            break;
                        // Results other than Pass and Referred show the skipped icon and no
                        // numbers.
                        default:
                            testResultBitmap = AnnotateResultBitmapWithNumerics(AppResources.TestResultSkipped, string.Empty);
                            testResult[singleTestResult.Frequency2] = testResultBitmap;
                            break;
                    }
                }
            }

            // A new BindingContext gives the grid its own currency managers, so its current-row
            // position is not shared with other controls bound through the form's context.
            gridControl.BindingContext = new BindingContext();
            gridControl.DataSource = dataSource;
        }

        /// <summary>
        /// Clears resultTable and refills it with one header row, plus DP, Noise and SNR rows for
        /// every stimulus key, with one value column per tested frequency. ear picks the colour for
        /// passing values and seriesData supplies legend colours per stimulus. The two totals only
        /// select the compact layout.
        /// </summary>
        public static void PopulateResultGridTable(XRTable resultTable, DeviceEarCode? ear, Dictionary<int, List<DpSingleTestResult>> singleTestResultsByStimulus, int[] testedFrequncies, Chart chart, Dictionary<int, DpGramStimulusUiData> seriesData = null, int? totalNumberOfColumns = null, int? totalNumberOfRows = null)
        {
            // Without a table or results nothing changes. testedFrequncies is not checked here and
            // must be non-null.
            if (resultTable == null || singleTestResultsByStimulus == null)
            {
                return;
            }

            // A single stimulus level switches the Noise row to the fixed single-DP noise legend.
            var isSingleDpOnly = singleTestResultsByStimulus.Count == 1;
            var defaultColor = Color.Gray;
            var passFailLineColor = Color.Black;
            // Passing values are drawn blue for the left ear or left loudspeaker, red for the
            // right side, and black for any other ear or none. Non-passing values stay gray.
            if (ear != null)
            {
                switch (ear.Value)
                {
                    case DeviceEarCode.LeftLoudspeaker:
                    case DeviceEarCode.LeftEar:
                        passFailLineColor = Color.Blue;
                        break;

                    case DeviceEarCode.RightEar:
                    case DeviceEarCode.RightLoudspeaker:
                        passFailLineColor = Color.Red;
                        break;
                }
            }

            // Three leading label columns, for stimulus level, data type and legend icon, come
            // before the frequency columns, so 8 tested frequencies give 11 fields per row.
            var numberOfFields = testedFrequncies.Length + 3;
            var trs = new List<XRTableRow>();

            // The rows are cleared first, and all new rows are collected in trs and added together
            // at the end.
            resultTable.Rows.Clear();

            var level2Width = 13;
            var dataTypeWidth = 14;
            var dpgpesWidth = 28;

            var fontSize = (float)8;

            // A lifted comparison with a null total is false, so the defaults stay unless there
            // are more than 2 rows or more than 7 columns. In that case the data-type column
            // narrows to 22 and the font drops to 6 points.
            if (totalNumberOfRows > 2 || totalNumberOfColumns > 7)
            {
                dpgpesWidth = 22;
                fontSize = 6;
            }

            var font = new Font("Arial", fontSize);

            resultTable.Font = font;
            XRTableRow tr = DevExpressXrTableHelper.CreateRow(numberOfFields);
            trs.Add(tr);

            var freqWidth = (resultTable.Width - dataTypeWidth - -level2Width - dpgpesWidth) / numberOfFields;

            var l2HeaderCell = DevExpressXrTableHelper.AddCell(tr, "L2", dataTypeWidth);
            l2HeaderCell.Padding = 1;
            var typeHeaderCell = DevExpressXrTableHelper.AddCell(tr, "Data", dpgpesWidth);
            typeHeaderCell.Padding = 1;
            // The third header cell is left blank above the legend icons.
            var emptyCell = DevExpressXrTableHelper.AddCell(tr, string.Empty, level2Width);
            foreach (var testFrequency in testedFrequncies)
            {
                // Header labels use the short frequency text and are right aligned, like the
                // values beneath them.
                var cell = DevExpressXrTableHelper.AddCell(tr, GlobalTestHelper.GetFrequencyText(testFrequency, true), freqWidth);
                cell.TextAlignment = TextAlignment.MiddleRight;
                cell.Borders = BorderSide.Right | BorderSide.Bottom;
                cell.BorderWidth = 1;
                cell.BorderColor = Color.Gray;
                cell.Padding = 1;
            }

            tr.CanGrow = true;


            // Each stimulus adds three rows in the order DP, Noise, SNR, so the table is grouped
            // by stimulus in dictionary enumeration order.
            foreach (var singleResultPerDp in singleTestResultsByStimulus)
            {
                var headerStimulus = singleResultPerDp.Key;
                var trPerStimulus = DevExpressXrTableHelper.CreateRow(numberOfFields);
                var trNoisePerStimulus = DevExpressXrTableHelper.CreateRow(numberOfFields);
                var trSnrPerStimulus = DevExpressXrTableHelper.CreateRow(numberOfFields);
                trs.Add(trPerStimulus);
                trs.Add(trNoisePerStimulus);
                trs.Add(trSnrPerStimulus);

                // The stimulus level appears only on the DP row, and the Noise and SNR rows leave
                // that cell empty.
                DevExpressXrTableHelper.AddCell(trPerStimulus, $"{headerStimulus}", dataTypeWidth).TextAlignment = TextAlignment.MiddleLeft;
                DevExpressXrTableHelper.AddCell(trPerStimulus, "DP", dpgpesWidth).TextAlignment = TextAlignment.MiddleLeft;
                var ldpCell = DevExpressXrTableHelper.AddCell(trPerStimulus, string.Empty, level2Width);

                DpGramStimulusUiData? stimulusData = null;

                if (seriesData != null)
                {
                    // If seriesData is given but lacks this stimulus, the legend cell stays empty
                    // and stimulusData remains null, which also skips the noise legend below.
                    if (seriesData.TryGetValue(headerStimulus, out stimulusData))
                    {
                        var signalForeColor = stimulusData.SeriesForeColor;
                        // The left-ear icon is used only for LeftEar. Any other value, including
                        // null or a loudspeaker, gets the standard icon, and ReCoulor replaces its
                        // opaque black pixels with the series colour.
                        var img = ear != DeviceEarCode.LeftEar ? AppResources.DpSignalLegendItem32 : AppResources.DpSignalLeftEarLegendItem32;
                        var signalLegenBitmap = ImageHelper.ReCoulor(img, signalForeColor);

                        var signalLegendImage = new XRPictureBox();
                        signalLegendImage.Image = signalLegenBitmap;
                        signalLegendImage.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
                        ldpCell.Controls.Clear();
                        ldpCell.Controls.Add(signalLegendImage);
                        signalLegendImage.Location = new System.Drawing.Point(0, 3);
                    }
                }
                else
                {
                    // Without series data a plain legend is drawn, blue for LeftEar and red
                    // otherwise, on a canvas the size of the single-DP noise legend.
                    var signalForeColor = ear == DeviceEarCode.LeftEar ? Color.Blue : Color.Red;
                    var signalLegenBitmap = new Bitmap(AppResources.SingleDpNoiseLegend32.Width, AppResources.SingleDpNoiseLegend32.Height);

                    using (var graphics = Graphics.FromImage(signalLegenBitmap))
                    {
                        // The filled square is a third of the canvas width and height, at the left
                        // edge and vertically centred. A 30 by 30 canvas gives a 10 by 10 square
                        // at y = 10.
                        graphics.FillRectangle(new SolidBrush(signalForeColor), new Rectangle(0, signalLegenBitmap.Height / 3, signalLegenBitmap.Width / 3, signalLegenBitmap.Height / 3));
                    }

                    var signalLegendImage = new XRPictureBox();
                    signalLegendImage.Image = signalLegenBitmap;
                    signalLegendImage.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
                    ldpCell.Controls.Clear();
                    ldpCell.Controls.Add(signalLegendImage);
                    signalLegendImage.Location = new System.Drawing.Point(0, 3);
                }

                DevExpressXrTableHelper.AddCell(trNoisePerStimulus, string.Empty, dataTypeWidth);
                DevExpressXrTableHelper.AddCell(trNoisePerStimulus, "Noise", dpgpesWidth).TextAlignment = TextAlignment.MiddleLeft;
                var sinLegendCell = DevExpressXrTableHelper.AddCell(trNoisePerStimulus, string.Empty, level2Width);
                sinLegendCell.TextAlignment = TextAlignment.MiddleLeft;

                // Single-stimulus tables use the fixed noise legend. Otherwise the noise icon is
                // recoloured with the stimulus series colour, and it is omitted when no series
                // data matched.
                if (isSingleDpOnly)
                {
                    var noiseSignalLegendImage = new XRPictureBox
                    {
                        Image = AppResources.SingleDpNoiseLegend32,
                        Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage
                    };
                    sinLegendCell.Controls.Add(noiseSignalLegendImage);
                    noiseSignalLegendImage.Location = new System.Drawing.Point(0, 3);
                }
                else if (stimulusData != null)
                {
                    var signalForeColor = stimulusData.SeriesForeColor;
                    var dpSignalLegenBitmap = ImageHelper.ReCoulor(AppResources.NoiseLegendItem32, signalForeColor);

                    var dpSignalLegendImage = new XRPictureBox
                    {
                        Image = dpSignalLegenBitmap,
                        Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage
                    };
                    sinLegendCell.Controls.Add(dpSignalLegendImage);
                    dpSignalLegendImage.Location = new System.Drawing.Point(0, 3);
                }

                DevExpressXrTableHelper.AddCell(trSnrPerStimulus, string.Empty, dataTypeWidth);
                DevExpressXrTableHelper.AddCell(trSnrPerStimulus, "SNR", dpgpesWidth).TextAlignment = TextAlignment.MiddleLeft;
                // The SNR row has no legend icon.
                DevExpressXrTableHelper.AddCell(trSnrPerStimulus, string.Empty, level2Width);

                // Value cells are appended in list order, so each list must follow the order of
                // testedFrequncies for the values to sit under the right headers.
                foreach (var trCellData in singleResultPerDp.Value)
                {
                    // All three values for a frequency share one colour: the ear colour for Pass
                    // and gray for everything else.
                    var colorCode = defaultColor;
                    if (trCellData.TestResult == JalrovexTestResultDetail.Pass)
                    {
                        colorCode = passFailLineColor;
                    }

                    var measValue = string.Format("{0:F1}", trCellData.Dpoae);
                    var measCell = DevExpressXrTableHelper.AddCell(trPerStimulus, measValue, freqWidth);
                    measCell.TextAlignment = TextAlignment.MiddleRight;
                    measCell.Borders = BorderSide.Right;
                    measCell.BorderWidth = 1;
                    measCell.BorderColor = Color.Gray;
                    measCell.Padding = 1;
                    measCell.ForeColor = colorCode;

                    var noiseValue = string.Format("{0:F1}", trCellData.Noise);
                    var noiseCell = DevExpressXrTableHelper.AddCell(trNoisePerStimulus, noiseValue, freqWidth);
                    noiseCell.TextAlignment = TextAlignment.MiddleRight;
                    noiseCell.Borders = BorderSide.Right;
                    noiseCell.BorderWidth = 1;
                    noiseCell.BorderColor = Color.Gray;
                    noiseCell.Padding = 1;
                    noiseCell.ForeColor = colorCode;

                    var snrValue = string.Format("{0:F1}", trCellData.SignalNoiseRatio);
                    var snrCell = DevExpressXrTableHelper.AddCell(trSnrPerStimulus, snrValue, freqWidth);
                    snrCell.TextAlignment = TextAlignment.MiddleRight;
                    // Only the SNR cells get a bottom border, which draws a line under each
                    // stimulus group.
                    snrCell.Borders = BorderSide.Right | BorderSide.Bottom;
                    snrCell.BorderWidth = 1;
                    snrCell.BorderColor = Color.Gray;
                    snrCell.Padding = 1;
                    snrCell.ForeColor = colorCode;
                }
            }

            resultTable.Rows.AddRange(trs.ToArray());
        }

        /// <summary>
        /// Replaces every legend on the chart with one "DpData" legend. A null testDetail leaves
        /// the chart untouched.
        /// </summary>
        public static void UpdateChartLegend(Chart chart, DpoaeDiagnosticTestInformation testDetail)
        {
            if (testDetail == null)
            {
                return;
            }

            chart.Legends.Clear();

            // Docking ties the legend to the chart area named "Default".
            var legend = new Legend("DpData")
            {
                DockedToChartArea = "Default"
            };

            chart.Legends.Add(legend);
            // Each legend item shows the series legend text in the first column and the series
            // symbol in the second.
            legend.CellColumns.Add(new LegendCellColumn("Name", LegendCellColumnType.Text, "#LEGENDTEXT"));
            legend.CellColumns.Add(new LegendCellColumn("Sym", LegendCellColumnType.SeriesSymbol, ""));
        }
    }
}
