/*
 * Builds two views of a reflex test pair: a printed table of reflex levels per frequency and a
 * grid of small charts, one per recorded trace. CreateThresholdTable turns each ear's traces into
 * an (ipsilateral, contralateral) summary per supported frequency through
 * GetThresholdTableInformation. It then writes those summaries into a header row, a sub-header row
 * and four ear rows, using a wider screening layout with a result glyph beside each level when
 * both ears pass the screening check. DrawChartsSubplots clears the chart, registers the
 * check-mark image, and places one chart area per trace in a grid four areas wide, starting a new
 * row whenever the trace frequency changes; DrawOneReflexChart draws each area. The only state
 * shared between the methods is the static frequency list, the colours and the image name.
 */
namespace QuareVel.TestViewer.Reflex.WindowsForms
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms.DataVisualization.Charting;

    using QuareVel.JALROVEX.Kernel.Contracts.Services.ValueConverter;
    using QuareVel.JALROVEX.Model.AudiologyTestInformation;
    using QuareVel.JALROVEX.Model.AudiologyTestInformation.Reflex;
    using QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation.Reflex;
    using QuareVel.JALROVEX.Model.FlashData;
    using QuareVel.IoC.Contracts.Services;
    using QuareVel.TestViewer.Common.WindowsForms;
    using QuareVel.TestViewer.Common.WindowsForms.Common.Helpers;
    using QuareVel.TestViewer.Reflex.WindowsForms.Resources;

    using DevExpress.XtraPrinting;
    using DevExpress.XtraReports.UI;

    /// <summary>
    /// Methods used by the Reflex viewer
    /// </summary>
    public class ReflexViewerHelper
    {
        /// <summary>
        /// Supported frequencies for a reflex threshold tabel
        /// </summary>  
        private static readonly int[] SupportedThresholdTableFrequencies = { 500, 1000, 2000, 3000, 4000, 32000, 34268, 36768 };

        /// <summary>
        /// Specifies the hader color of the threshold table
        /// </summary>
        private static readonly Color HeaderColor = Color.Lavender;

        /// <summary>
        /// Specifies the grid color of the threashold table
        /// </summary>
        private static readonly Color GridColor = Color.DarkGray;

        /// <summary>
        /// Constant resource key for check mark
        /// </summary>
        private const string ImageNameCheckMark = "haken_small_alpha";

        /// <summary>
        /// Adds images to chart.
        /// </summary>
        /// <param name="chart">The chart.</param>
        /// <exception cref="ArgumentNullException"></exception>
        public static void AddImagesToChart(Chart chart)
        {
            // The image registered here is the one DrawOneReflexChart refers to by
            // ImageNameCheckMark through MarkerImage. It must therefore be on the chart before
            // such points are rendered, which is why DrawChartsSubplots calls this right after
            // clearing the chart.
            if (chart == null)
            {
                throw new ArgumentNullException("chart");
            }

            var image = AppResources.haken_small_alpha;
            // Sets the stored resolution of the bitmap to 150 DPI horizontally and vertically
            // before it is handed to the chart.
            image.SetResolution(150, 150);

            // The image is registered under the constant name, so data points select it with the
            // same string rather than by holding the bitmap.
            chart.Images.Add(new NamedImage(ImageNameCheckMark, image));
        }

        /// <summary>
        /// Gets a short human readable label for a given frequency.
        /// </summary>
        /// <param name="frequency"></param>
        /// <returns></returns>
        public static string GetFrequencyLabelShort(int frequency)
        {
            // The three large values are not shown in kilohertz but as the fixed short codes
            // below; 500 is printed as-is and every other value is printed as whole kilohertz.
            switch (frequency)
            {
                case 32000:
                    return "BB";
                case 34268:
                    return "LP";
                case 36768:
                    return "HP";
                case 500:
                    return "500";
                default:
                    // Integer division truncates, so 1000 gives "1k", 4000 gives "4k" and an
                    // unlisted 1500 would also give "1k". 500 needs its own case above because
                    // here it would print as "0k".
                    return string.Format("{0}k", frequency / 1000);
            }
        }

        /// <summary>
        ///  Helper class used to display the reflex threshold table
        /// </summary>
        private class ReflexTableInformation
        {
            /// <summary>
            /// The reflex intensity level. In contralateral and ipsilateral mode.
            /// </summary>
            public int ReflexLevel;

            /// <summary>
            /// the reflex type is one of 0 (not processed), 1 (reflex present) or 2 (non reflex detected)
            /// </summary>
            public int ReflexType;
        }

        /// <summary>
        /// Creates the threshold table.
        /// </summary>
        /// <param name="threshholdTable">The threshold table.</param>
        /// <param name="reflexTestLeftEar">The reflex test left ear.</param>
        /// <param name="reflexTestRightEar">The reflex test right ear.</param>
        /// <param name="convertFlashToPcDataValueService">The convert flash to pc data value service.</param>
        public static void CreateThresholdTable(XRTable threshholdTable, ReflexTestInformation reflexTestLeftEar, ReflexTestInformation reflexTestRightEar, IConvertFlashToPcDataValueService convertFlashToPcDataValueService)
        {
            // Each call returns a dictionary keyed by the supported frequencies, each entry
            // holding an (ipsilateral, contralateral) pair. For a null test the dictionary is
            // empty, so the TryGetValue lookups in the loop below leave that ear's value cells
            // blank.
            var leftEarTable = GetThresholdTableInformation(reflexTestLeftEar, convertFlashToPcDataValueService);
            var rightEarTable = GetThresholdTableInformation(reflexTestRightEar, convertFlashToPcDataValueService);

            // The screening layout is chosen only when both ears report screening data for the
            // supported frequencies; if either does not, the whole table uses the threshold
            // layout.
            var isScreening = reflexTestLeftEar.IsScreeningReflex(SupportedThresholdTableFrequencies, convertFlashToPcDataValueService)
                              && reflexTestRightEar.IsScreeningReflex(SupportedThresholdTableFrequencies, convertFlashToPcDataValueService);

            // Removing the old rows first lets the same XRTable be rebuilt on each call without
            // keeping rows from an earlier test.
            threshholdTable.Rows.Clear();

            // Column count
            var isTypeLabelColumnCount = SupportedThresholdTableFrequencies.Length + 2;
            // With the eight supported frequencies, the threshold layout needs 10 cells per ear
            // row: the label, the test time and one per frequency. The screening layout needs 18,
            // because each frequency then takes a level cell followed by a glyph cell. The two
            // header rows always use the 10-cell count.
            var columnCount = isScreening ? (2 * SupportedThresholdTableFrequencies.Length) + 2 : isTypeLabelColumnCount;

            // Create header rows
            var rowFrequencyLabel = DevExpressXrTableHelper.CreateRow("Reflex", isTypeLabelColumnCount);
            // Cell 0 already carries the text "Reflex" passed to CreateRow; only its alignment is
            // changed here.
            rowFrequencyLabel.Cells[0].TextAlignment = TextAlignment.MiddleLeft;
            rowFrequencyLabel.Cells[1].Text = "Test Time";
            rowFrequencyLabel.Cells[1].TextAlignment = TextAlignment.MiddleCenter;
            // The caption over the frequency columns names the layout chosen above.
            rowFrequencyLabel.Cells[2].Text = isScreening ? "Screening (dB HL)" : "Threshold (dB HL)";
            // Merges cells 2 to 9 into one caption cell. With 10 cells, 8 remain from index 2, so
            // cells 9 down to 3 are removed and their widths are added to cell 2, leaving the row
            // with three cells.
            ApplyColumnSpan(rowFrequencyLabel, 2, SupportedThresholdTableFrequencies.Length, TextAlignment.MiddleCenter);

            // Adjust format
            rowFrequencyLabel.BackColor = HeaderColor;

            // The sub-header keeps all 10 cells; the loop below fills cells 2 to 9 with frequency
            // labels through currentColumn.
            var subHeaderRow = DevExpressXrTableHelper.CreateRow(string.Empty, isTypeLabelColumnCount);
            subHeaderRow.BackColor = HeaderColor;

            // Create result rows
            var rowLeftEar = DevExpressXrTableHelper.CreateRow(
                string.Format(
                    "{0} Ipsi", 
                    ModelResources.QuareVel__AudiologyTestManagement__Model__TestObject__LeftEar), 
                columnCount);

            // Left-ear rows are blue and right-ear rows red, the same ear colouring
            // DrawOneReflexChart uses for its trace lines.
            rowLeftEar.Cells[0].ForeColor = Color.Blue;
            rowLeftEar.Cells[0].TextAlignment = TextAlignment.MiddleLeft;
            ApplyGridLines(rowLeftEar);

            // Contralateral rows get the same columnCount as the ipsilateral rows, so in screening
            // mode they also have the glyph cells the loop writes to.
            var rowLeftEarContralateral = DevExpressXrTableHelper.CreateRow(
                string.Format(
                    "{0} Contra", 
                    ModelResources.QuareVel__AudiologyTestManagement__Model__TestObject__LeftEar), 
                columnCount);

            rowLeftEarContralateral.Cells[0].ForeColor = Color.Blue;
            rowLeftEarContralateral.Cells[0].TextAlignment = TextAlignment.MiddleLeft;
            ApplyGridLines(rowLeftEarContralateral);

            var rowRightEar = DevExpressXrTableHelper.CreateRow(
                string.Format(
                    "{0} Ipsi", 
                    ModelResources.QuareVel__AudiologyTestManagement__Model__TestObject__RightEar), 
                columnCount);

            rowRightEar.Cells[0].ForeColor = Color.Red;
            rowRightEar.Cells[0].TextAlignment = TextAlignment.MiddleLeft;
            ApplyGridLines(rowRightEar);

            var rowRightEarContralateral = DevExpressXrTableHelper.CreateRow(
                string.Format(
                    "{0} Contra", 
                    ModelResources.QuareVel__AudiologyTestManagement__Model__TestObject__RightEar), 
                columnCount);

            rowRightEarContralateral.Cells[0].ForeColor = Color.Red;
            rowRightEarContralateral.Cells[0].TextAlignment = TextAlignment.MiddleLeft;
            ApplyGridLines(rowRightEarContralateral);

            // The time text stays empty for a missing ear, giving a blank test-time cell. The "g"
            // format is the current culture's short date plus short time pattern.
            var leftEarTest = string.Empty;
            if (reflexTestLeftEar != null)
            {
                leftEarTest = string.Format("{0:g}", reflexTestLeftEar.TestTimeStamp);
            }

            var rightEarTest = string.Empty;
            if (reflexTestRightEar != null)
            {
                rightEarTest = string.Format("{0:g}", reflexTestRightEar.TestTimeStamp);
            }

            // A row shows the test time only when the ear has data of that row's kind. The flag
            // passed matches the row: false for the Ipsi rows, true for the Contra rows. So a test
            // with ipsilateral traces only shows its time in the Ipsi row alone.
            ApplyCellValue(
                rowLeftEar.Cells[1],
                reflexTestLeftEar.HasIpsiContraReflexData(false, convertFlashToPcDataValueService) ? leftEarTest : string.Empty,
                TextAlignment.MiddleCenter,
                Color.Empty,
                Color.Blue);

            ApplyCellValue(
                rowRightEar.Cells[1],
                reflexTestRightEar.HasIpsiContraReflexData(false, convertFlashToPcDataValueService) ? rightEarTest : string.Empty,
                TextAlignment.MiddleCenter,
                Color.Empty,
                Color.Red);

            ApplyCellValue(
                rowLeftEarContralateral.Cells[1],
                reflexTestLeftEar.HasIpsiContraReflexData(true, convertFlashToPcDataValueService) ? leftEarTest : string.Empty,
                TextAlignment.MiddleCenter,
                Color.Empty,
                Color.Blue);

            ApplyCellValue(
                rowRightEarContralateral.Cells[1],
                reflexTestRightEar.HasIpsiContraReflexData(true, convertFlashToPcDataValueService) ? rightEarTest : string.Empty,
                TextAlignment.MiddleCenter,
                Color.Empty,
                Color.Red);

            // Fill values
            var currentColumn = 2;
            // valueColumn indexes the level cell in the four ear rows, and currentColumn indexes
            // the sub-header cell. In threshold mode both run 2 to 9 together. In screening mode
            // valueColumn runs 2, 4, …, 16, with glyphs going to 3, 5, …, 17.
            var valueColumn = 2;
            // In screening mode, right alignment pushes each level against the glyph cell that
            // follows it.
            TextAlignment valueTextAlignment = isScreening ? TextAlignment.MiddleRight : TextAlignment.MiddleCenter;

            foreach (var supportedThresholdTableFrequency in SupportedThresholdTableFrequencies)
            {
                // Frequencies are written in the fixed order of
                // SupportedThresholdTableFrequencies, so 500 Hz comes first and the three coded
                // frequencies come last.
                ApplyCellValue(
                    subHeaderRow.Cells[currentColumn],
                    GetFrequencyLabelShort(supportedThresholdTableFrequency),
                    TextAlignment.MiddleCenter, 
                    HeaderColor, 
                    Color.Black);

                // Left
                Tuple<ReflexTableInformation, ReflexTableInformation> leftTable;
                // Item1 is the ipsilateral result and Item2 the contralateral one, matching the
                // order in which GetThresholdTableInformation builds the tuple.
                if (leftEarTable.TryGetValue(supportedThresholdTableFrequency, out leftTable))
                {
                    var ipsiLabelText = GetReflexCellText(leftTable.Item1, isScreening);
                    var contraLabelText = GetReflexCellText(leftTable.Item2, isScreening);

                    ApplyCellValue(rowLeftEar.Cells[valueColumn], ipsiLabelText, valueTextAlignment, Color.Empty, Color.Blue);
                    ApplyCellValue(rowLeftEarContralateral.Cells[valueColumn], contraLabelText, valueTextAlignment, Color.Empty, Color.Blue);

                    // Glyphs are written only in screening mode, into the cell right after the
                    // level, which exists only in the 18-cell rows.
                    if (isScreening)
                    {
                        ApplyScreeingResultImage(rowLeftEar.Cells[valueColumn + 1], leftTable.Item1);
                        ApplyScreeingResultImage(rowLeftEarContralateral.Cells[valueColumn + 1], leftTable.Item2);
                    }
                }

                // Right
                Tuple<ReflexTableInformation, ReflexTableInformation> rightTable;
                // Same steps as for the left ear, but with the right-ear rows and red text.
                if (rightEarTable.TryGetValue(supportedThresholdTableFrequency, out rightTable))
                {
                    var ipsiLabelText = GetReflexCellText(rightTable.Item1, isScreening);
                    var contraLabelText = GetReflexCellText(rightTable.Item2, isScreening);

                    ApplyCellValue(rowRightEar.Cells[valueColumn], ipsiLabelText, valueTextAlignment, Color.Empty, Color.Red);
                    ApplyCellValue(rowRightEarContralateral.Cells[valueColumn], contraLabelText, valueTextAlignment, Color.Empty, Color.Red);

                    if (isScreening)
                    {
                        ApplyScreeingResultImage(rowRightEar.Cells[valueColumn + 1], rightTable.Item1);
                        ApplyScreeingResultImage(rowRightEarContralateral.Cells[valueColumn + 1], rightTable.Item2);
                    }
                }

                currentColumn++;
                // For example, after the 500 Hz column in screening mode, valueColumn moves from 2
                // to 4 while currentColumn moves from 2 to 3.
                valueColumn += isScreening ? 2 : 1;
            }

            // The rows are added right ear first, ipsilateral before contralateral. The printed
            // order therefore differs from the order in which the rows were built above.
            threshholdTable.Rows.AddRange(new[] { rowFrequencyLabel, subHeaderRow, rowRightEar, rowLeftEar, rowRightEarContralateral, rowLeftEarContralateral });
        }

        /// <summary>
        /// Applies the column span definitions an new text alignment
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="startColumn">The start column.</param>
        /// <param name="length">The length.</param>
        /// <param name="textAlignment">The text alignment.</param>
        private static void ApplyColumnSpan(XRTableRow row, int startColumn, int length, TextAlignment textAlignment)
        {
            // This counts the cells from startColumn to the end of the row. When startColumn is at
            // or beyond the cell count, the row is left unchanged.
            var maxSourceCount = row.Cells.Count - startColumn;

            if (maxSourceCount < 1)
            {
                return;
            }

            // Clamps the span to the cells that exist. For example, startColumn 2 with length 20
            // on a 10-cell row merges only 8 cells.
            var gerCellLength = length > maxSourceCount ? maxSourceCount : length;

            int sumWidth = row.Cells[startColumn].Width;

            var endColumn = startColumn + gerCellLength;
            // endColumn is the inclusive index of the last cell to merge. A length of 0 or less
            // makes it fall below startColumn, so the loop removes nothing.
            endColumn--;

            // Cells are removed from the end backwards, so the lower indices still to be visited
            // stay valid. RemoveAt shifts only the cells after the removed one. The loop stops
            // before startColumn, so that cell survives.
            for (var columnPos = endColumn; columnPos > startColumn; columnPos--)
            {
                sumWidth += row.Cells[columnPos].Width;

                row.Cells.RemoveAt(columnPos);
            }

            // The surviving cell takes the summed width, so the row's total width stays the same
            // after the merge.
            row.Cells[startColumn].Width = sumWidth;
            row.Cells[startColumn].TextAlignment = textAlignment;
        }

        /// <summary>
        /// Gets the reflex cell text depending on the usage of screening reflex or normal reflex.
        /// </summary>
        /// <param name="tableInformation">The table information for one frequency at which a reflex has been tested.</param>
        /// <param name="isScreening">if set to <c>true</c> screening values will be used; otherwise the values from screening reflex will be tested.</param>
        /// <returns></returns>
        private static string GetReflexCellText(ReflexTableInformation tableInformation, bool isScreening)
        {
            // In screening mode, a processed result of either type prints only the level, because
            // present or absent is shown by the glyph cell. Type 0 prints nothing.
            if (isScreening)
            {
                return tableInformation.ReflexType > 0 ? string.Format("{0}", tableInformation.ReflexLevel) : string.Empty;
            }

            // In threshold mode, type 1 prints the lowest level with a reflex, e.g. "90". Type 2
            // prints the highest tested level without one, e.g. "NR (100)". Type 0 and any other
            // value give an empty cell.
            switch (tableInformation.ReflexType)
            {
                case 1:
                    return string.Format("{0}", tableInformation.ReflexLevel);
                case 2:
                    return string.Format("NR ({0})", tableInformation.ReflexLevel);
            }

            return string.Empty;
        }

        /// <summary>
        /// Applies the screeing result image.
        /// </summary>
        /// <param name="cell">The cell.</param>
        /// <param name="tableInformation">The table information for one frequency at which a reflex has been tested.</param>
        private static void ApplyScreeingResultImage(XRTableCell cell, ReflexTableInformation tableInformation)
        {
            // Type 0 and any other value leave the cell as it was created. Both glyph cases use
            // bottom-left alignment and 3 units of left padding, so the glyph sits a little apart
            // from the right-aligned level in the cell before it.
            switch (tableInformation.ReflexType)
            {
                case 1:
                    cell.Text = "ü"; // green check mark in Wingdings
                    cell.Font = new Font("Wingdings", 11f, FontStyle.Bold);
                    cell.ForeColor = Color.Green;
                    cell.TextAlignment = TextAlignment.BottomLeft;
                    cell.Padding = new PaddingInfo(3, 0, 0, 0);
                    break;
                case 2:
                    cell.Text = "û"; // red cross in Wingdings
                    cell.Font = new Font("Wingdings", 11f, FontStyle.Bold);
                    cell.ForeColor = Color.Red;
                    cell.TextAlignment = TextAlignment.BottomLeft;
                    cell.Padding = new PaddingInfo(3, 0, 0, 0);
                    break;
            }
        }

        /// <summary>
        /// Gets the threshold information from a obj set.
        /// </summary>
        /// <param name="reflexTestInformation">The reflex test information.</param>
        /// <param name="convertFlashToPcDataValueService">The convert flash to pc data value service.</param>
        /// <returns></returns>
        private static Dictionary<int, Tuple<ReflexTableInformation, ReflexTableInformation>> GetThresholdTableInformation(ReflexTestInformation reflexTestInformation, IConvertFlashToPcDataValueService convertFlashToPcDataValueService)
        {
            // Stays empty when the test is null; otherwise it receives one entry for each
            // supported frequency, even when no trace matches it.
            var thresholdInformationPerFrequency = new Dictionary<int, Tuple<ReflexTableInformation, ReflexTableInformation>>();

            if (reflexTestInformation != null)
            {
                foreach (var supportedFrequency in SupportedThresholdTableFrequencies)
                {
                    // Type 0 is kept when no trace of this side and frequency exists, and
                    // GetReflexCellText then prints an empty cell.
                    var thresholdIpsiInfo = new ReflexTableInformation { ReflexType = 0 };

                    var wantContraLateral = false;

                    // These sentinel values mean "not seen yet". Because each comparison after the
                    // loop checks whether its bound moved, a single matching trace is enough to
                    // set the result.
                    var lastValidLevelNoReflex = int.MinValue;
                    var firstValidLevelReflex = int.MaxValue;

                    // The trace list is fetched again for each frequency and each side, so with
                    // eight frequencies GetReflexTraceList is called sixteen times per ear.
                    foreach (var trace in reflexTestInformation.GetReflexTraceList(convertFlashToPcDataValueService))
                    {
                        // Only traces of the requested side and exactly this frequency count.
                        // Traces at frequencies outside SupportedThresholdTableFrequencies never
                        // reach the table.
                        if ((trace.IsContralateral != wantContraLateral) || (trace.Frequency != supportedFrequency))
                        {
                            continue;
                        }

                        // A trace with bit value 4 set in State counts as a reflex, and the lowest
                        // such level becomes the threshold. Every other matching trace feeds the
                        // highest level tested without a reflex.
                        if ((trace.State & 4) != 0)
                        {
                            firstValidLevelReflex = Math.Min(firstValidLevelReflex, trace.Level);
                        }
                        else
                        {
                            lastValidLevelNoReflex = Math.Max(lastValidLevelNoReflex, trace.Level);
                        }
                    }

                    // Example: levels 85 (no bit), 90 (bit) and 95 (bit) give level 90, type 1.
                    // Levels 85, 90 and 100, none with the bit, give level 100, type 2. A single
                    // reflex trace always wins over any number of traces without one.
                    if (firstValidLevelReflex < int.MaxValue)
                    {
                        thresholdIpsiInfo.ReflexLevel = firstValidLevelReflex;
                        thresholdIpsiInfo.ReflexType = 1;
                    }
                    else if (lastValidLevelNoReflex > int.MinValue)
                    {
                        thresholdIpsiInfo.ReflexLevel = lastValidLevelNoReflex;
                        thresholdIpsiInfo.ReflexType = 2; // no reflex
                    }

                    // The contralateral pass repeats the same search on the same trace list with
                    // wantContraLateral set to true.
                    var thresholdContraInfo = new ReflexTableInformation { ReflexType = 0 };

                    wantContraLateral = true;

                    // Both sentinels must be reset; otherwise ipsilateral findings would carry
                    // over into the contralateral result.
                    lastValidLevelNoReflex = int.MinValue;
                    firstValidLevelReflex = int.MaxValue;

                    foreach (var trace in reflexTestInformation.GetReflexTraceList(convertFlashToPcDataValueService))
                    {
                        if ((trace.IsContralateral != wantContraLateral) || (trace.Frequency != supportedFrequency))
                        {
                            continue;
                        }

                        if ((trace.State & 4) != 0)
                        {
                            firstValidLevelReflex = Math.Min(firstValidLevelReflex, trace.Level);
                        }
                        else
                        {
                            lastValidLevelNoReflex = Math.Max(lastValidLevelNoReflex, trace.Level);
                        }
                    }

                    if (firstValidLevelReflex < int.MaxValue)
                    {
                        thresholdContraInfo.ReflexLevel = firstValidLevelReflex;
                        thresholdContraInfo.ReflexType = 1;
                    }
                    else if (lastValidLevelNoReflex > int.MinValue)
                    {
                        thresholdContraInfo.ReflexLevel = lastValidLevelNoReflex;
                        thresholdContraInfo.ReflexType = 2; // no reflex
                    }

                    // Dictionary.Add throws on a duplicate key. The frequency array holds distinct
                    // values, so each frequency is added once.
                    thresholdInformationPerFrequency.Add(supportedFrequency, new Tuple<ReflexTableInformation, ReflexTableInformation>(thresholdIpsiInfo, thresholdContraInfo));
                }
            }

            return thresholdInformationPerFrequency;
        }

        /// <summary>
        /// Apply grid lines for a table
        /// </summary>
        /// <param name="xrRow">The xr row.</param>
        private static void ApplyGridLines(XRTableRow xrRow)
        {
            // A null row is ignored rather than rejected.
            if (xrRow == null)
            {
                return;
            }

            // Only the bottom border is drawn, dotted and in GridColor, so the ear rows are
            // separated by light dotted lines and have no vertical grid.
            xrRow.Borders = BorderSide.Bottom;
            xrRow.BorderDashStyle = BorderDashStyle.Dot;
            xrRow.BorderColor = GridColor;
        }

        /// <summary>
        /// Applies the values into a xr cell.
        /// </summary>
        /// <param name="xrTableCell">The xr table cell.</param>
        /// <param name="text">The text.</param>
        /// <param name="textAlignment">The text alignment.</param>
        /// <param name="backColor">Color of the back.</param>
        /// <param name="foreColor">Color of the fore.</param>
        private static void ApplyCellValue(XRTableCell xrTableCell, string text, TextAlignment textAlignment, Color backColor, Color foreColor)
        {
            // All four properties are overwritten. Callers pass Color.Empty as the back colour for
            // ear-row cells and HeaderColor for sub-header cells.
            xrTableCell.Text = text;
            xrTableCell.TextAlignment = textAlignment;
            xrTableCell.BackColor = backColor;
            xrTableCell.ForeColor = foreColor;
        }

        /// <summary>
        /// Draws the charts subplots.
        /// </summary>
        /// <param name="testInformation">The test information.</param>
        /// <param name="chart">The chart.</param>
        /// <param name="wantContralateral">if set to <c>true</c> the contralateral reflex will be drawn; otherwise the ipsilateral reflex will be drawn.</param>
        /// <param name="convertFlashToPcDataValueService">The convert flash to pc data value service.</param>
        /// <param name="autosize">if set to <c>true</c> [autosize].</param>
        /// <returns></returns>
        public static int DrawChartsSubplots(ReflexTestInformation testInformation, Chart chart, bool wantContralateral, IConvertFlashToPcDataValueService convertFlashToPcDataValueService, bool autosize = false)
        {
            //// * Add each trace result as subplot to the troubleshooting diagram.
            //// *****

            //// ***
            //// * Count the number of required subplots
            //// ****
            var nrows = 0;
            // tmpFreq holds the frequency of the previous matching trace, and a row is counted
            // each time it changes. Traces are thus assumed to be grouped by frequency: the
            // sequence 500, 500, 1000, 500 counts three rows.
            var tmpFreq = 0;
            foreach (var trace in testInformation.GetReflexTraceList(convertFlashToPcDataValueService))
            {
                if (trace.IsContralateral != wantContralateral)
                {
                    continue;
                }

                if (tmpFreq != trace.Frequency)
                {
                    tmpFreq = trace.Frequency;
                    nrows++;
                }
            }

            // nrowsCount keeps the real row count for the caller. Without autosize the grid is at
            // least five rows high, so with fewer frequencies each row still takes one fifth of
            // the chart height.
            var nrowsCount = nrows;
            if (!autosize)
            {
                nrows = nrows < 5 ? 5 : nrows;
            }

            //// ***
            //// * Plot each sub
            //// ****
            var ncols = 0;
            var nrow = -1;
            tmpFreq = 0;

            // The chart is cleared before the check-mark image is registered, and the image is
            // registered before any point refers to it.
            TestViewer.Common.WindowsForms.Common.Helpers.MsChartHelper.Clear(chart);

            AddImagesToChart(chart);

            foreach (var trace in testInformation.GetReflexTraceList(convertFlashToPcDataValueService))
            {
                if (trace.IsContralateral != wantContralateral)
                {
                    continue;
                }

                // if selected ear is starting
                if (tmpFreq != trace.Frequency)
                {
                    // nrow starts at -1, so the first frequency change puts the first trace in row
                    // 0, and the column counter restarts at 0 for each new frequency.
                    nrow++;
                    ncols = 0;
                    tmpFreq = trace.Frequency;
                }

                // Create a new plot for this trace and ear
                var area = CreateSubPlot(chart, nrows, 4, nrow, ncols, trace.Trace.Length);
                // Every area is a quarter of the chart wide because the column count is fixed at
                // 4. For example, the second trace of the third frequency lands at row 2, column
                // 1.
                DrawOneReflexChart(testInformation, trace, chart, area);

                ncols++;
            }

            if (autosize)
            {
                // Dynamically adjust the chart size
                Size size = chart.Size;
                // With autosize, the incoming chart height is treated as the height of one row.
                // For example, 120 pixels with 3 rows becomes 360.
                size.Height = size.Height * nrows;
                chart.Size = size;
            }

            // Returns the unpadded count of frequency rows, not the grid height used for layout.
            return nrowsCount;
        }

        /// <summary>
        /// Creates the sub plot for the chart an prepare formatting
        /// </summary>
        /// <param name="chart">The chart.</param>
        /// <param name="nrows">The nrows.</param>
        /// <param name="ncols">The ncols.</param>
        /// <param name="row">The row.</param>
        /// <param name="col">The col.</param>
        /// <param name="length">The length.</param>
        /// <returns></returns>
        public static ChartArea CreateSubPlot(Chart chart, int nrows, int ncols, int row, int col, int length)
        {
            // The name encodes row and column, and each series binds to its area through this name
            // via Series.ChartArea.
            var areaName = string.Format("ChartArea_{0}_{1}", row, col);
            var area = new ChartArea(areaName);

            //// Formatting an data range for analog axis
            //// ***
            area.AxisX.Enabled = AxisEnabled.True;
            area.AxisX.IsLogarithmic = false;
            area.AxisX.IsLabelAutoFit = true;
            area.AxisX.LabelAutoFitStyle = LabelAutoFitStyles.None;
            area.AxisX.MajorGrid.Enabled = false;
            // The X axis spans the sample indices 0 to length, matching the x values j that
            // DrawOneReflexChart gives to the trace points. Its tick marks and labels are switched
            // off.
            area.AxisX.Maximum = length;
            area.AxisX.Minimum = 0;
            area.AxisX.TitleAlignment = StringAlignment.Far;

            area.AxisX.MajorTickMark.Enabled = false;
            area.AxisX.MajorTickMark.Interval = 100;
            area.AxisX.MinorTickMark.Enabled = false;
            area.AxisX.LabelStyle.Enabled = false;
            area.AxisX.LabelStyle.Interval = area.AxisX.MajorTickMark.Interval;

            //// ***
            //// Formatting an data range for y-axis
            //// ***
            area.AxisY.Enabled = AxisEnabled.True;
            area.AxisY.IsLogarithmic = false;
            area.AxisY.IsMarginVisible = true;
            // The Y axis is reversed, so larger values plot lower down. Its range is fixed from
            // -0.1 to 0.25 regardless of the data, and the info labels in DrawOneReflexChart are
            // placed at y values within this range.
            area.AxisY.IsReversed = true;
            area.AxisY.MajorGrid.Enabled = false;
            area.AxisY.ScaleView.Zoomable = true;
            area.AxisY.Maximum = 0.25;
            area.AxisY.Minimum = -(100.0 / 1000.0);
            area.AxisY.Crossing = 0;

            area.AxisY.MajorTickMark.Enabled = true;
            // Tick marks and labels use an interval of 0.2 with an offset of 0.1, both expressed
            // as fractions of 1000 like the axis minimum.
            area.AxisY.MajorTickMark.Interval = (200.0 / 1000.0);
            area.AxisY.MajorTickMark.IntervalOffset = (100.0 / 1000.0);
            area.AxisY.MajorTickMark.TickMarkStyle = TickMarkStyle.InsideArea;
            area.AxisY.MinorTickMark.Enabled = false;
            area.AxisY.LabelStyle.Enabled = true;
            area.AxisY.LabelStyle.Interval = area.AxisY.MajorTickMark.Interval;
            area.AxisY.LabelStyle.IntervalOffset = area.AxisY.MajorTickMark.IntervalOffset;
            area.AxisY.LabelStyle.Font = new Font("Arial", 7);
            area.AxisY.IsLabelAutoFit = true;

            area.AxisY.LabelAutoFitStyle = LabelAutoFitStyles.DecreaseFont | LabelAutoFitStyles.LabelsAngleStep90;

            //// ***
            //// Plot position
            //// ***
            area.Position.Auto = false;
            // Positions are percentages of the chart. With nrows 5, ncols 4, row 1 and col 2, the
            // area sits at X 50, Y 20 with width 25 and height 20.
            area.Position.X = (100.0F / ncols) * col;
            area.Position.Y = (100.0F / nrows) * row;
            area.Position.Width = 100.0F / ncols;
            area.Position.Height = 100.0F / nrows;

            area.InnerPlotPosition.Auto = false;
            // Inner plot values are percentages of the area, leaving 15 percent on the left for
            // the Y labels and 5 percent at the top.
            area.InnerPlotPosition.X = 15.0f;
            area.InnerPlotPosition.Y = 5.0F;
            area.InnerPlotPosition.Width = 85.0f;
            area.InnerPlotPosition.Height = 95.0F;

            chart.ChartAreas.Add(area);

            return area;
        }

        /// <summary>
        /// Draws a one reflex chart into a sub plot area.
        /// </summary>
        /// <param name="testInformation">The test information.</param>
        /// <param name="reflexTrace">The reflex trace.</param>
        /// <param name="chart">The chart.</param>
        /// <param name="area">The area.</param>
        public static void DrawOneReflexChart(ReflexTestInformation testInformation, ReflexTrace reflexTrace, Chart chart, ChartArea area)
        {
            // Resultline
            var resLine = new Series { ChartType = SeriesChartType.Line, BorderWidth = 2 };

            // The colour follows the ear of the whole test rather than of the trace, so every
            // subplot of one test has the same colour.
            resLine.Color = testInformation.Ear == DeviceEarCode.LeftEar ? Color.Blue : Color.Red;
            resLine.ChartArea = area.Name;
            for (var j = 0; j < reflexTrace.Trace.Length; j++)
            {
                // Each sample's index is its x value and the sample itself is its y value,
                // matching the X axis range set by CreateSubPlot.
                resLine.Points.Add(new DataPoint(j, reflexTrace.Trace[j]));
            }

            chart.Series.Add(resLine);

            // Added informative part of sub plot
            var infoLine = new Series { ChartArea = area.Name, ChartType = SeriesChartType.Point };

            // Lev-OaeResLevel
            var dataPoint = new DataPoint(reflexTrace.Trace.Length / 2, 0)
            {
                Label = testInformation.TestTypeCode == FlashDataRecordIdentifier.EReflexRecord ? reflexTrace.Level.ToString() : GetFrequencyLabelShort(reflexTrace.Frequency) + ": " + testInformation.GetLevelText(reflexTrace.Level), 
                Font = new Font("Arial", 7), 
                MarkerColor = Color.Transparent
            };
            // The centre label sits on the zero line with a transparent marker, so only its text
            // shows. EReflexRecord tests show just the level; other tests show the short frequency
            // label, such as "1k: ", followed by GetLevelText of the level.
            infoLine.Points.Add(dataPoint);

            // Bit value 4 in State, the same bit that GetThresholdTableInformation treats as a
            // reflex, adds the check-mark image at three quarters of the width and a peak label at
            // one quarter of the width, at the top of the axis range.
            if ((reflexTrace.State & 4) != 0)
            {
                dataPoint = new DataPoint(reflexTrace.Trace.Length * 0.75, 0.2);
                dataPoint.MarkerImage = ImageNameCheckMark;
                infoLine.Points.Add(dataPoint);

                // Max
                dataPoint = new DataPoint(reflexTrace.Trace.Length * 0.25, 0.25)
                {
                    Label = string.Format("{0:0.00}", reflexTrace.Trace.Max()),
                    Font = new Font("Arial", 7),
                    Color = resLine.Color,
                    MarkerColor = Color.Transparent
                };
                // Enumerable.Max throws InvalidOperationException on an empty array, so a trace
                // with this bit set must contain samples.
                infoLine.Points.Add(dataPoint);

                // The label is changed after the point was added. This still shows, because the
                // series holds the same DataPoint object.
                if (reflexTrace.TimevalMs != 0)
                {
                    dataPoint.Label = string.Format("{0:0.00}\\n{1}ms", reflexTrace.Trace.Max(), reflexTrace.TimevalMs);
                }
            }

            // Bit value 8 adds the time in seconds with one decimal, e.g. a TimevalMs of 1500
            // gives "1.5s". It uses the same position as the check mark.
            if ((reflexTrace.State & 8) != 0)
            {
                // Add time to threshold
                dataPoint = new DataPoint(reflexTrace.Trace.Length * 0.75, 0.2)
                {
                    Label = string.Format("{0:0.0}s", reflexTrace.TimevalMs / 1000.0),
                    Font = new Font("Arial", 7),
                    MarkerColor = Color.Transparent
                };
                infoLine.Points.Add(dataPoint);
            }

            // Bit value 2 adds an "Artifact?" label centred near the top. The bits are tested
            // independently, so one trace can show several of these labels.
            if ((reflexTrace.State & 2) != 0)
            {
                // Added marker artifact
                dataPoint = new DataPoint(reflexTrace.Trace.Length / 2, 0.2)
                {
                    Label = "Artifact?",
                    Font = new Font("Arial", 7),
                    MarkerColor = Color.Transparent
                };
                infoLine.Points.Add(dataPoint);
            }

            // The info series is added after the trace line, so its labels and marker image are
            // drawn over the line.
            chart.Series.Add(infoLine);
        }
    }
}
