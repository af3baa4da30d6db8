/*
 * Sets up and fills the DevExpress grids, Chart controls and XtraReports tables that show ASSR
 * test results. Grid and chart work runs in two steps: an Initialize method builds the fixed
 * columns, the rows, the result image editor or the marker images, and the matching Update method
 * later looks these up by name, so the Initialize call must come first on the same control. Update
 * methods first clear what an earlier call added, such as frequency columns, series and
 * annotations. They then rebuild from the points that AssrTestInformation returns through the
 * flash data converter. The report helpers build per-ear tables and legend tables, and the last
 * helpers turn the points' modulation values into the stimulus rate summary text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraVerticalGrid.Rows;
using QuareVel.AudiologyTestManagement.Extensions.Assr;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Assr;
using QuareVel.FlashDataManagement.Contracts.Services.ValueConverter;
using QuareVel.Infrastructure.ExceptionManagement.Services;
using QuareVel.TestViewer.Assr.WindowsForms.Resources;
using QuareVel.TestViewer.Common.WindowsForms.Common.Helpers;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using System.Windows.Forms.DataVisualization.Charting;
using System.Resources;
using QuareVel.UserInterface.Reports.DevExpress.Extensions;
using CommonAppResources = QuareVel.TestViewer.Common.WindowsForms.Resources.AppResources;

namespace QuareVel.TestViewer.Assr.WindowsForms
{
    public static class AssrViewHelper
    {
        #region members

        private const string GridColumnEarName = "_gridColumnEar";

        /// <summary>
        /// The ear column shows this text field but groups and sorts by the Ear field below, so the
        /// group order follows the ear number and not the text.
        /// </summary>
        private const string GridColumnFieldNameEar = "EarName";

        private const string GridColumnFieldNameEarNumber = "Ear";

        private const string GridColumnAssrLevelName = "_gridColumnAssrLevel";

        /// <summary>
        /// Shared by the fixed-mode level column and the Level row of the detail grid.
        /// </summary>
        private const string GridColumnAssrLevelFieldName = "Level";

        /// <summary>
        /// InitializeAssrFixedModeGrid registers the result editor under this key, and
        /// UpdateTestResultsGrid finds it again by the same key.
        /// </summary>
        private const string RepositoryItemTestResultName = "_repositoryTestResult";

        /// <summary>
        /// Every frequency column name starts with this prefix, which is how UpdateTestResultsGrid
        /// finds and removes the columns of an earlier call.
        /// </summary>
        private const string GridColumnFrequencyNamePrefix = "_gridColumnFrequency";

        /// <summary>
        /// A frequency column's field name is this prefix, the frequency and the Hz suffix. For
        /// example, 1000 gives AssrTestResult1000Hz.
        /// </summary>
        private const string GridColumnFrequencyFieldNamePrefix = "AssrTestResult";

        /// <summary>
        /// Also used as the unit text in column captions for frequencies under 1000.
        /// </summary>
        private const string GridColumnFrequencyFieldNameSuffix = "Hz";
        #endregion

        #region method public void InitializeAssrFixedModeGrid( assrFixedModeGridControl, assrFixedModeGridView)
        /// <summary>
        /// Initialize the assr grid.
        /// </summary>
        /// <param name="assrFixedModeGridControl"> The assr result grid control.</param>
        /// <param name="assrFixedModeGridView"> The assr result grid view.</param>
        public static void InitializeAssrFixedModeGrid(GridControl assrFixedModeGridControl, GridView assrFixedModeGridView)
        {
            if (assrFixedModeGridControl == null)
            {
                throw new ArgumentNullException(nameof(assrFixedModeGridControl));
            }

            if (assrFixedModeGridView == null)
            {
                throw new ArgumentNullException(nameof(assrFixedModeGridView));
            }

            DevExpressGridViewHelper.InitializeGridView(assrFixedModeGridView);
            DevExpressGridViewHelper.SetReadOnly(assrFixedModeGridView);
            assrFixedModeGridView.OptionsSelection.EnableAppearanceFocusedCell = true;
            assrFixedModeGridView.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
            assrFixedModeGridView.OptionsView.ColumnAutoWidth = true;

            //// Define grid columns: GridColumnEar
            var gridColumnEar = new GridColumn
            {
                Name = GridColumnEarName,
                FieldName = GridColumnFieldNameEar,
                Caption = Resources.AppResources.Common_Ear,
                GroupIndex = 0,
                FieldNameSortGroup = GridColumnFieldNameEarNumber,
                SortOrder = DevExpress.Data.ColumnSortOrder.Descending
            };

            // The ear column is added without being made visible, and its GroupIndex of 0 groups
            // the rows by ear, descending on the ear number. This makes the level column the first
            // visible one.
            var gridColumnAssrLevel = new GridColumn
            {
                Name = GridColumnAssrLevelName,
                FieldName = GridColumnAssrLevelFieldName,
                Caption = Resources.AppResources.Common_DbNhl,
                Visible = true,
                VisibleIndex = 0
            };

            // The centring takes effect only because UseTextOptions is switched on. Without it,
            // the HAlignment settings are ignored.
            gridColumnAssrLevel.AppearanceCell.Options.UseTextOptions = true;
            gridColumnAssrLevel.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            gridColumnAssrLevel.AppearanceHeader.Options.UseTextOptions = true;
            gridColumnAssrLevel.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;

            // Only these two columns are fixed. The frequency columns are added for each test by
            // UpdateTestResultsGrid.
            assrFixedModeGridView.Columns.AddRange(new[]
            {
                gridColumnEar, gridColumnAssrLevel
            });

            ////Repository item
            var images = new ImageCollection();
            // The order of the images gives indices 0, 1 and 2, and the combo box items below
            // refer to these indices.
            images.AddImage(CommonAppResources.TestResultPass);
            images.AddImage(CommonAppResources.TestResultRefer);
            images.AddImage(CommonAppResources.TestResultSkipped);

            var repositoryItemTestResult = new RepositoryItemImageComboBox
            {
                Name = RepositoryItemTestResultName,
                AutoHeight = false,
                GlyphAlignment = HorzAlignment.Center
            };

            repositoryItemTestResult.Appearance.Options.UseTextOptions = true;
            repositoryItemTestResult.Appearance.TextOptions.HAlignment = HorzAlignment.Center;

            repositoryItemTestResult.Buttons.Add(new EditorButton(ButtonPredefines.Combo));

            // Each result value is tied to an image index: Pass to 0, Referred to 1 and Empty to
            // 2. Any other value has no matching item.
            repositoryItemTestResult.Items.AddRange(new[]
            {
                new ImageComboBoxItem(AssrPointResult.Pass, 0), //Pass
                new ImageComboBoxItem(AssrPointResult.Referred, 1), //Refer
                new ImageComboBoxItem(AssrPointResult.Empty, 2) //Skipped
            });

            repositoryItemTestResult.SmallImages = images;

            // The editor is registered on the grid control and not assigned to a column. This lets
            // UpdateTestResultsGrid fetch it by name for each frequency column it creates.
            assrFixedModeGridControl.RepositoryItems.Add(repositoryItemTestResult);
        }
        #endregion

        #region method      public void UpdateTestResultsGrid( gridControlAssrTestResults, gridViewAssrTestResults, assrTestInformation, flashDataConverter)

        /// <summary>
        /// Updates the assr grid.
        /// </summary>
        /// <param name="gridControlAssrTestResults">The assr result grid control.</param>
        /// <param name="gridViewAssrTestResults">The assr result grid view.</param>
        /// <param name="assrTestInformation">The assr test results.</param>
        /// <param name="flashDataConverter">The flash data converter service.</param>
        public static void UpdateTestResultsGrid(GridControl gridControlAssrTestResults, GridView gridViewAssrTestResults, AssrTestInformation assrTestInformation, IConvertFlashToPcDataValueService flashDataConverter)
        {
            if (gridControlAssrTestResults == null)
            {
                throw new ArgumentNullException(nameof(gridControlAssrTestResults));
            }

            if (gridViewAssrTestResults == null)
            {
                throw new ArgumentNullException(nameof(gridViewAssrTestResults));
            }

            if (assrTestInformation == null)
            {
                throw new ArgumentNullException(nameof(assrTestInformation));
            }

            // If the point list is null or empty, the grid keeps its current columns and data
            // source.
            var assrTestResults = assrTestInformation.GetAssrPointList(flashDataConverter)?.ToList();
            if (assrTestResults == null || !assrTestResults.Any())
            {
                return;
            }

            // Requires InitializeAssrFixedModeGrid to have run on this control, so that an editor
            // exists under this name.
            var repositoryTestResult = gridControlAssrTestResults.RepositoryItems[RepositoryItemTestResultName];

            // First: build Frequency columns
            var frequencies = assrTestResults.Select(ap => ap.Frequency).OrderBy(f => f).Distinct().ToList();
            // The frequencies are sorted before Distinct, so columns are added from lowest to
            // highest. For example, points at 2000, 500 and 2000 give columns 500 and 2000.
            if (frequencies.Any())
            {
                // Frequency columns from an earlier call are removed by their name prefix. ToList
                // copies them first, so the column collection is not changed while it is being
                // enumerated.
                foreach (var oldColumn in gridViewAssrTestResults.Columns.Cast<GridColumn>().Where(c => c.Name?.StartsWith(GridColumnFrequencyNamePrefix) == true).ToList())
                {
                    gridViewAssrTestResults.Columns.Remove(oldColumn);
                }

                // Second: Build columns
                foreach (var frequency in frequencies)
                {
                    // For 1500 this gives the name _gridColumnFrequency1500, the caption 1.5 kHz
                    // and the field AssrTestResult1500Hz. The Tag keeps the numeric frequency.
                    var gridColumnFrequency = gridViewAssrTestResults.Columns.Add();
                    gridColumnFrequency.Name = $"{GridColumnFrequencyNamePrefix}{frequency}";
                    gridColumnFrequency.Caption = GetFrequencyColumnHeader(frequency);
                    gridColumnFrequency.Tag = frequency;
                    gridColumnFrequency.FieldName = $"{GridColumnFrequencyFieldNamePrefix}{frequency}{GridColumnFrequencyFieldNameSuffix}";
                    gridColumnFrequency.Visible = true;
                    gridColumnFrequency.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                    gridColumnFrequency.OptionsColumn.AllowSort = DefaultBoolean.False;
                    // Every frequency cell uses the shared image editor, so its value is drawn as
                    // the Pass, Refer or Skipped image.
                    gridColumnFrequency.ColumnEdit = repositoryTestResult;
                }

                // Third: Build datasource
                var assrTestResultsDisplay = AssrScreenTestResultRow.GetList(assrTestInformation, flashDataConverter);
                gridControlAssrTestResults.BindingContext = new System.Windows.Forms.BindingContext();
                // A frequency column shows values only where the bound rows provide a field with
                // its name.
                gridControlAssrTestResults.DataSource = assrTestResultsDisplay;
                // Expanding all groups shows the rows of each ear without the user having to open
                // the groups.
                gridViewAssrTestResults.ExpandAllGroups();
            }
        }
        #endregion
        #region Method:"InitializeAssrAdaptiveChart(Chart adaptiveChart)" init adaptive chart
        /// <summary>
        /// Initializes the assr adaptive chart.
        /// </summary>
        /// <param name="adaptiveChart">The assr adaptive chart control.</param>
        public static void InitializeAssrAdaptiveChart(Chart adaptiveChart)
        {
            if (adaptiveChart == null)
            {
                throw new ArgumentNullException(nameof(adaptiveChart));
            }
            // The order of images does not matter, because markers are looked up by name. A
            // chart takes each name once, so the images of an earlier call are cleared first.
            adaptiveChart.Images.Clear();
            // These names are the keys UpdateAssrThresholdChart uses to pick a marker per ear and
            // result, so a name changed here must be changed there too.
            adaptiveChart.Images.Add(AddingImagesToChart("AssrRedSquare"));
            adaptiveChart.Images.Add(AddingImagesToChart("AssrBlueSquare"));
            adaptiveChart.Images.Add(AddingImagesToChart("AssrRedSquareArr"));
            adaptiveChart.Images.Add(AddingImagesToChart("AssrBlueSquareArr"));
            adaptiveChart.Images.Add(AddingImagesToChart("Threshold_v_blue"));
            adaptiveChart.Images.Add(AddingImagesToChart("Threshold_v_red"));
        }
        #endregion
        #region Method:"UpdateAssrThresholdChart(Chart adaptiveChart)" update adaptive chart
        /// <summary>
        /// Updates the assr adaptive chart.
        /// </summary>
        /// <param name="testInformation">The Assr test information object.</param>
        /// <param name="adaptiveChart">The assr adaptive chart control.</param>
        /// <param name="flashDataConverter">The flash data converter.</param>
        /// <param name="earToShow">The ear whose points are shown.</param>
        public static void UpdateAssrThresholdChart(AssrTestInformation testInformation, Chart adaptiveChart, IConvertFlashToPcDataValueService flashDataConverter, DeviceEarCode earToShow = DeviceEarCode.BothEars)
        {
            if (testInformation == null)
            {
                throw new ArgumentNullException(nameof(testInformation));
            }

            if (adaptiveChart == null)
            {
                throw new ArgumentNullException(nameof(adaptiveChart));
            }

            // Old series and annotations are removed before any early exit, so a missing chart
            // area or a non-adaptive test leaves no stale points behind.
            adaptiveChart.Series.Clear();
            adaptiveChart.Annotations.Clear();

            // Only the first chart area is used. If there is none, the chart stays empty.
            var chartArea = adaptiveChart.ChartAreas.FirstOrDefault();
            if (chartArea == null)
            {
                return;
            }

            // For a test that is not adaptive, both axes get a plain 0 to 10 range, so the message
            // box can be placed in axis units.
            if (!testInformation.CheckIsAssrAdaptiveTest())
            {
                chartArea.AxisX.IsLogarithmic = false;
                chartArea.AxisX.Minimum = 0;
                chartArea.AxisX.Maximum = 10;

                chartArea.AxisY.Minimum = 0;
                chartArea.AxisY.Maximum = 10;

                // With IsSizeAlwaysRelative off, X, Y, Width and Height are read in the axis units
                // of the 0 to 10 range set above.
                adaptiveChart.Annotations.Add(new CalloutAnnotation
                {
                    AxisX = chartArea.AxisX,
                    AxisY = chartArea.AxisY,
                    IsSizeAlwaysRelative = false,
                    CalloutStyle = CalloutStyle.Rectangle,
                    BackColor = Color.WhiteSmoke,
                    Y = 3,
                    X = 4,
                    Height = 4,
                    Width = 3,
                    Text = "No ASSR Threshold data available",
                    Alignment = ContentAlignment.MiddleCenter
                });

                return;
            }

            // Left-ear points go to the blue series, and right-ear points or any other ear code go
            // to the red one. Both series are filled even when earToShow hides one of them.
            var seriesLeft = new Series
            {
                Color = Color.Blue,
                ChartType = SeriesChartType.Line,
                BorderWidth = 2,
            };

            var seriesRight = new Series
            {
                Color = Color.Red,
                ChartType = SeriesChartType.Line,
                BorderWidth = 2,
            };

            // X runs on a base-10 log scale, so each custom label is placed in log units by
            // AddLogarithmicLabel.
            chartArea.AxisX.IsLogarithmic = true;
            chartArea.AxisX.LogarithmBase = 10;
            chartArea.AxisX.CustomLabels.Clear();
            // The labels from 250 to 8000 Hz read in kHz. For example, 250 shows as 0.25 and 1500
            // as 1.5.
            chartArea.AxisX.CustomLabels.Add(AddLogarithmicLabel(250));
            chartArea.AxisX.CustomLabels.Add(AddLogarithmicLabel(500));
            chartArea.AxisX.CustomLabels.Add(AddLogarithmicLabel(1000));
            chartArea.AxisX.CustomLabels.Add(AddLogarithmicLabel(1500));
            chartArea.AxisX.CustomLabels.Add(AddLogarithmicLabel(2000));
            chartArea.AxisX.CustomLabels.Add(AddLogarithmicLabel(3000));
            chartArea.AxisX.CustomLabels.Add(AddLogarithmicLabel(4000));
            chartArea.AxisX.CustomLabels.Add(AddLogarithmicLabel(6000));
            chartArea.AxisX.CustomLabels.Add(AddLogarithmicLabel(8000));
            chartArea.AxisX.Minimum = 250;
            chartArea.AxisX.Maximum = 8001;
            chartArea.AxisX.Title = "kHz";
            chartArea.AxisX.TitleAlignment = StringAlignment.Far;

            // Y is reversed, so higher levels plot lower: -10 is at the top and 100 at the bottom,
            // with a step of 10.
            chartArea.AxisY.IsReversed = true;
            chartArea.AxisY.Minimum = -10;
            chartArea.AxisY.Maximum = 100;
            chartArea.AxisY.Title = "dB/HL";
            chartArea.AxisY.Interval = 10;
            chartArea.AxisY.StripLines.Clear();
            // Each strip spans from IntervalOffset to IntervalOffset plus StripWidth: green from
            // -10 to 20, peach from 20 to 40 and grey from 40 to 100. Clearing first keeps
            // repeated calls from stacking the strips.
            chartArea.AxisY.StripLines.Add(new StripLine { StripWidth = 30, IntervalOffset = -10, BackColor = Color.PaleGreen });
            chartArea.AxisY.StripLines.Add(new StripLine { StripWidth = 20, IntervalOffset = 20, BackColor = Color.PeachPuff });
            chartArea.AxisY.StripLines.Add(new StripLine { StripWidth = 60, IntervalOffset = 40, BackColor = Color.Gainsboro });

            // Each threshold point becomes one data point in the series of its ear, at its
            // frequency and level.
            var frequenceList = testInformation.GetThresholdFrequencyPointList(flashDataConverter);

            foreach (var point in frequenceList)
            {
                string imgName;
                Series chartAreaSeries;

                if (point.EarCode == DeviceEarCode.LeftEar)
                {
                    // Pass picks the threshold marker, Referred picks the square with an arrow,
                    // and any other result picks the plain square.
                    switch (point.DeviceTestResult)
                    {
                        case AssrPointResult.Pass:
                            imgName = "Threshold_v_blue";
                            break;
                        case AssrPointResult.Referred:
                            imgName = "AssrBlueSquareArr";
                            break;
                        default:
                            imgName = "AssrBlueSquare";
                            break;
                    }

                    chartAreaSeries = seriesLeft;
                }
                else
                {
                    switch (point.DeviceTestResult)
                    {
                        case AssrPointResult.Pass:
                            imgName = "Threshold_v_red";
                            break;
                        case AssrPointResult.Referred:
                            imgName = "AssrRedSquareArr";
                            break;
                        default:
                            imgName = "AssrRedSquare";
                            break;
                    }

                    chartAreaSeries = seriesRight;
                }

                // The Images lookup needs InitializeAssrAdaptiveChart to have added that name.
                // MarkerImage stores only the name, which the chart resolves against its Images
                // collection.
                var point1 = new DataPoint
                {
                    XValue = point.Frequency,
                    YValues = new double[] { point.Level },
                    MarkerImage = adaptiveChart.Images[imgName].Name
                };

                chartAreaSeries.Points.Add(point1);
            }

            // count sums the points of the series actually shown. For example, earToShow RightEar
            // with 5 left and 0 right points gives 0.
            var count = 0;
            if (earToShow == DeviceEarCode.LeftEar || earToShow == DeviceEarCode.BothEars)
            {
                adaptiveChart.Series.Add(seriesLeft);
                count += seriesLeft.Points.Count;
            }

            if (earToShow == DeviceEarCode.RightEar || earToShow == DeviceEarCode.BothEars)
            {
                adaptiveChart.Series.Add(seriesRight);
                count += seriesRight.Points.Count;
            }

            // When the shown ears have no points, an unstyled series with one point at 1500 Hz and
            // -10 dB is added, so the chart still holds a series.
            if (count == 0)
            {
                var series = new Series { ChartType = SeriesChartType.Line };
                series.Points.AddXY(1500, -10);
                adaptiveChart.Series.Add(series);
            }
        }
        #endregion
        #region Method:"AddingImagesToChart(string name)" adding images to the chart

        /// <summary>Adding images to the chart</summary>
        /// <param name="name">The name of the image</param>
        /// <returns>The image that will be added to the chart</returns>
        public static NamedImage AddingImagesToChart(string name)
        {
            // A new ResourceManager over AppResources is made on every call. A name that is
            // missing or not an image yields a NamedImage whose Image is null.
            var manager = new ResourceManager(typeof(Resources.AppResources));
            var image = new NamedImage
            {
                Image = manager.GetObject(name) as Image,
                Name = name
            };
            return image;
        }

        #endregion
        #region Method:"InitializeAssrDetailGrid(VGridControl gridControl)"
        /// <summary>
        /// Initializes the assr detailGrid.
        /// </summary>
        /// <param name="gridControl"> The assr detail data grid.</param>
        internal static void InitializeAssrDetailGrid(DevExpress.XtraVerticalGrid.VGridControl gridControl)
        {
            if (gridControl == null)
            {
                throw new ArgumentNullException(nameof(gridControl));
            }

            // The grid stays enabled but not editable, with disabled-state painting off, so values
            // are drawn normally while no cell can be changed.
            gridControl.UseDisabledStatePainter = false;
            gridControl.OptionsBehavior.Editable = false;
            gridControl.Enabled = true;

            //// Header: EarCode
            var rowEar = new EditorRow();
            // The ear row has a name but no field name. As an unbound string row, its text is not
            // read from the bound object.
            rowEar.Properties.Caption = Resources.AppResources.Common_Ear;
            rowEar.Name = "EarCode";
            rowEar.Appearance.Options.UseTextOptions = true;
            rowEar.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            rowEar.Properties.UnboundType = DevExpress.Data.UnboundColumnType.String;
            rowEar.Properties.ShowUnboundExpressionMenu = false;
            gridControl.Rows.Add(rowEar);
            //// End: EarCode

            //// Test Parameters

            var rowFrequency = new EditorRow();
            rowFrequency.Properties.Caption = Resources.AppResources.Common_Frequency;
            // Bound rows read the named field and apply the custom format. For example, a
            // Frequency of 1000 shows as 1000 Hz.
            rowFrequency.Properties.FieldName = "Frequency";
            rowFrequency.Properties.Format.FormatType = FormatType.Custom;
            rowFrequency.Properties.Format.FormatString = "{0} Hz";
            gridControl.Rows.Add(rowFrequency);

            var rowAdjustedLevel = new EditorRow();
            rowAdjustedLevel.Properties.Caption = Resources.AppResources.Common_Level;
            // Uses the same Level field as the level column of the fixed-mode grid.
            rowAdjustedLevel.Properties.FieldName = GridColumnAssrLevelFieldName;
            rowAdjustedLevel.Properties.Format.FormatType = FormatType.Custom;
            rowAdjustedLevel.Properties.Format.FormatString = "{0} dB nHL";
            gridControl.Rows.Add(rowAdjustedLevel);

            //// Header: DeviceTestResult
            var rowDeviceTestResult = new EditorRow();
            rowDeviceTestResult.Properties.Caption = Resources.AppResources.Common_Result;
            // Like the ear row, the result row is unbound and identified by name only.
            rowDeviceTestResult.Name = "DeviceTestResult";
            rowDeviceTestResult.Appearance.Options.UseTextOptions = true;
            rowDeviceTestResult.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            rowDeviceTestResult.Properties.UnboundType = DevExpress.Data.UnboundColumnType.String;
            rowDeviceTestResult.Properties.ShowUnboundExpressionMenu = false;
            gridControl.Rows.Add(rowDeviceTestResult);
            //// End: DeviceTestResult

            var rowFinishedAt = new EditorRow();
            rowFinishedAt.Properties.Caption = Resources.AppResources.Assr_FinishedAtTimeStamp;
            rowFinishedAt.Properties.FieldName = "FinishedAt";
            rowFinishedAt.Properties.Format.FormatType = FormatType.Custom;
            // The 0.0 format keeps one decimal, so 12.34 shows as 12.3 s. The amplitude and
            // impedance rows below round the same way.
            rowFinishedAt.Properties.Format.FormatString = "{0:0.0} s";
            gridControl.Rows.Add(rowFinishedAt);

            var rowResponseAmplitude = new EditorRow();
            rowResponseAmplitude.Properties.Caption = Resources.AppResources.Common_Response;
            rowResponseAmplitude.Properties.FieldName = "SignalAmplitude";
            rowResponseAmplitude.Properties.Format.FormatType = FormatType.Custom;
            rowResponseAmplitude.Properties.Format.FormatString = "{0:0.0} nV";
            gridControl.Rows.Add(rowResponseAmplitude);

            var rowNoiseAmplitude = new EditorRow();
            rowNoiseAmplitude.Properties.Caption = Resources.AppResources.Common_Noise;
            rowNoiseAmplitude.Properties.FieldName = "NoiseAmplitude";
            rowNoiseAmplitude.Properties.Format.FormatType = FormatType.Custom;
            rowNoiseAmplitude.Properties.Format.FormatString = "{0:0.0} nV";
            gridControl.Rows.Add(rowNoiseAmplitude);

            var rowImpedance0End = new EditorRow();
            rowImpedance0End.Properties.Caption = Resources.AppResources.Common_Impedance1;
            rowImpedance0End.Properties.FieldName = "Impedance0EndInKOhm";
            rowImpedance0End.Properties.Format.FormatType = FormatType.Custom;
            rowImpedance0End.Properties.Format.FormatString = "{0:0.0} kΩ";
            gridControl.Rows.Add(rowImpedance0End);

            var rowImpedance1End = new EditorRow();
            rowImpedance1End.Properties.Caption = Resources.AppResources.Common_Impedance2;
            rowImpedance1End.Properties.FieldName = "Impedance1EndInKOhm";
            rowImpedance1End.Properties.Format.FormatType = FormatType.Custom;
            rowImpedance1End.Properties.Format.FormatString = "{0:0.0} kΩ";
            gridControl.Rows.Add(rowImpedance1End);

            gridControl.ScrollVisibility = DevExpress.XtraVerticalGrid.ScrollVisibility.Horizontal;
        }
        #endregion

        #region Method:"UpdateAssrDetailChart(chart, assrSetting, assrPoint)" update chart based on the assr point test result.
        /// <summary>
        /// Updates the assr detail chart control.
        /// </summary>
        /// <param name="assrDetailChart">The assrDetailChart control.</param>
        /// <param name="assrSetting">The assr setting.</param>
        /// <param name="assrPoint">The ASSR point with critical point.</param>
        public static void UpdateAssrDetailChart(Chart assrDetailChart, AssrSetting assrSetting, AssrPoint assrPoint)
        {
            if (assrDetailChart == null)
            {
                throw new ArgumentNullException(nameof(assrDetailChart));
            }

            // A missing point or setting hides the chart. So does a zero timeout, which would give
            // an X axis from 0 to 0.
            if (assrPoint == null || assrSetting == null || assrSetting.Timeout == 0)
            {
                assrDetailChart.Visible = false;
                return;
            }

            assrDetailChart.Visible = true;
            assrDetailChart.Series.Clear();
            assrDetailChart.Annotations.Clear();

            // The chart area is found by this fixed name. A chart without it is left visible but
            // empty.
            var chartArea = assrDetailChart.ChartAreas.FindByName("_assrDetailChartArea");
            if (chartArea == null)
            {
                return;
            }

            // A point with no curve values gets the same 0 to 10 axes and message box as the
            // threshold chart of a non-adaptive test.
            if (assrPoint.CriticalCurve == null || !assrPoint.CriticalCurve.Any())
            {
                chartArea.AxisX.IsLogarithmic = false;
                chartArea.AxisX.Minimum = 0;
                chartArea.AxisX.Maximum = 10;

                chartArea.AxisY.Minimum = 0;
                chartArea.AxisY.Maximum = 10;

                assrDetailChart.Annotations.Add(new CalloutAnnotation
                {
                    AxisX = chartArea.AxisX,
                    AxisY = chartArea.AxisY,
                    IsSizeAlwaysRelative = false,
                    CalloutStyle = CalloutStyle.Rectangle,
                    BackColor = Color.WhiteSmoke,
                    Y = 3,
                    X = 4,
                    Height = 4,
                    Width = 3,
                    Text = "No ASSR details available",
                    Alignment = ContentAlignment.MiddleCenter
                });

                return;
            }

            // The left ear draws blue and every other ear code draws red, matching the threshold
            // chart.
            var data = new Series
            {
                Color = assrPoint.EarCode == DeviceEarCode.LeftEar ? Color.Blue : Color.Red,
                ChartType = SeriesChartType.Line,
                BorderWidth = 1
            };

            var timeOut = assrSetting.Timeout;
            // X spans the whole timeout in seconds. Y runs from 0 to 100 with hidden labels, and
            // neither axis has grid lines.
            chartArea.AxisX.Minimum = 0;
            chartArea.AxisX.Maximum = timeOut;
            chartArea.AxisX.Title = "s";
            chartArea.AxisX.TitleAlignment = StringAlignment.Far;
            chartArea.AxisX.MajorGrid.Enabled = false;
            chartArea.AxisX.MinorGrid.Enabled = false;

            chartArea.AxisY.Minimum = 0;
            chartArea.AxisY.Maximum = 100;
            chartArea.AxisY.MajorGrid.Enabled = false;
            chartArea.AxisY.MinorGrid.Enabled = false;
            chartArea.AxisY.LabelStyle.Enabled = false;

            // Curve value i is placed at (i + 1) / 120 of the timeout. With a timeout of 60, value
            // 0 sits at 0.5 s and value 119 at 60 s. The first 0xFF value ends the curve.
            for (var i = 0; i < assrPoint.CriticalCurve.Length; i++)
            {
                if (assrPoint.CriticalCurve[i] == 0xFF)
                {
                    break;
                }

                var xPosition = ((i + 1d) / 120) * timeOut;
                data.Points.AddXY(xPosition, assrPoint.CriticalCurve[i]);
            }

            // If the curve starts with 0xFF, no point has been added, so a single point at 0, 0 is
            // drawn instead.
            if (data.Points.Count == 0)
            {
                data.Points.AddXY(0, 0);
            }

            if (data.Points.Count > 0)
            {
                assrDetailChart.Series.Add(data);
            }
        }

        #endregion

        #region Method:"addLogarithmicLabel(int)"------------------------------------------------------------------

        /// <summary>Adds the logarithmic label.</summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        private static CustomLabel AddLogarithmicLabel(double value)
        {
            // The label spans half to double the value in log10 units and is centred on log10 of
            // the value. For example, 1000 spans 2.699 to 3.301 around 3 and reads 1, and 250
            // reads 0.25 because the text is formatted invariantly.
            return new CustomLabel(Math.Log10(value / 2), Math.Log10(value * 2), (value / 1000).ToString(CultureInfo.InvariantCulture), 0, LabelMarkStyle.LineSideMark, GridTickTypes.All);
        }
        #endregion

        #region method      private string GetFrequencyColumnHeader(int frequency)

        /// <summary>
        /// Gets the frequency columnHeader.
        /// </summary>
        /// <param name="frequency">
        /// The frequency.
        /// </param>
        /// <returns>
        /// The header name.
        /// </returns>
        private static string GetFrequencyColumnHeader(int frequency)
        {
            // Frequencies under 1000 stay in Hz, and larger ones are divided by 1000 and shown in
            // kHz. For example, 500 gives 500 Hz and 1500 gives 1.5 kHz, with the decimal
            // separator taken from the current culture.
            var freq = frequency < 1000 ? frequency : frequency / 1000.0;
            return $@"{freq} {(frequency < 1000 ? GridColumnFrequencyFieldNameSuffix : "kHz")}";
        }
        #endregion
        /// <summary>
        /// Builds a report table for one ear: a header row with one column per tested frequency,
        /// then three rows per level for response amplitude, residual noise and the two impedances.
        /// Returns null when no ear is given, the font is null, or the test or that ear has no
        /// points. Throws for BothEars or an undefined ear code.
        /// </summary>
        public static XRTable CreateDetailXrTable(DeviceEarCode? ear, AssrTestInformation testDetail, Font font, IConvertFlashToPcDataValueService flashDataConverter)
        {
            // GetAssrPointList is called again for each of these checks and once more for the
            // query below, each time through the converter.
            if (!ear.HasValue ||
                (testDetail?.GetAssrPointList(flashDataConverter) == null ||
                !testDetail.GetAssrPointList(flashDataConverter).Any())
                || font == null)
            {
                return null;
            }

            // Only a single ear is accepted. Both and codes that name no ear throw.
            if (ear == DeviceEarCode.BothEars ||
                !Enum.IsDefined(typeof(DeviceEarCode), ear.Value))
            {
                throw ExceptionFactory.Instance.CreateException<ArgumentOutOfRangeException>();
            }

            //// Get values
            var assrPoints = testDetail.GetAssrPointList(flashDataConverter)
                .Where(ap => ap.EarCode == ear)
                .OrderBy(ap => ap.Level)
                .ThenBy(ap => ap.Frequency)
                .ToList();

            ///// No value
            if (!assrPoints.Any())
            {
                // The ear filter can leave no points even when the test has some, for example a
                // right-ear table for a test that has only left-ear points.
                return null;
            }

            //// Get columns
            var columns = assrPoints.Select(ap => ap.Frequency)
                .OrderBy(ap => ap)
                .Distinct()
                .ToList();

            // widthHerz is the width of the first column and widthNhl the width of the label
            // column in data rows. widthInfo and widthLegend are used as font sizes. With more
            // than three frequencies, the first column widens to 50 and the header font shrinks to
            // 5.
            var widthHerz = 40f;
            var widthNhl = 15f;
            var widthInfo = 7f;
            var widthLegend = 8f;
            var lineColor = Color.Black;
            if (columns.Count() > 3)
            {
                widthInfo = 5;
                widthHerz = 50;
            }

            Font smallFont = new Font(font.FontFamily, widthInfo, FontStyle.Regular);
            Font smallFontLegend = new Font(font.FontFamily, widthLegend, FontStyle.Regular);
            var table = new XRTable();
            // Maps each level to each frequency to the three cells of that point: amplitude, noise
            // and impedance.
            var rowData = new Dictionary<int, Dictionary<int, Tuple<XRTableCell,
                XRTableCell, XRTableCell>>>();
            // The groups come in ascending level order because GroupBy keeps the order of the
            // sorted list. Within a level, points are in ascending frequency.
            foreach (var level in assrPoints.GroupBy(ap => ap.Level))
            {
                var rows = new Dictionary<int, Tuple<XRTableCell, XRTableCell, XRTableCell>>();
                foreach (var testResults in level)
                {
                    // All three cells of a point share the result colouring: black on pale green
                    // for Pass, and white on light coral for any other result.
                    var cell1 = new XRTableCell
                    {
                        Text = $@"{testResults.SignalAmplitude}",
                        TextAlignment = TextAlignment.MiddleCenter,
                        Font = smallFontLegend,
                        ForeColor = testResults.DeviceTestResult == AssrPointResult.Pass ? Color.Black : Color.White,
                        BackColor = testResults.DeviceTestResult == AssrPointResult.Pass ? Color.PaleGreen : Color.LightCoral
                    };
                    var cell2 = new XRTableCell
                    {
                        Text = $@"{testResults.NoiseAmplitude}",
                        TextAlignment = TextAlignment.MiddleCenter,
                        Font = smallFontLegend,
                        ForeColor = testResults.DeviceTestResult == AssrPointResult.Pass ? Color.Black : Color.White,
                        BackColor = testResults.DeviceTestResult == AssrPointResult.Pass ? Color.PaleGreen : Color.LightCoral
                    };
                    // N0 rounds both impedances to whole numbers with group separators. For
                    // example, 4.6 and 12.2 give 5 / 12.
                    var cell3 = new XRTableCell
                    {
                        Text = $@"{testResults.Impedance0EndInKOhm:N0} / {testResults.Impedance1EndInKOhm:N0}",
                        TextAlignment = TextAlignment.MiddleCenter,
                        Font = smallFontLegend,
                        ForeColor = testResults.DeviceTestResult == AssrPointResult.Pass ? Color.Black : Color.White,
                        BackColor = testResults.DeviceTestResult == AssrPointResult.Pass ? Color.PaleGreen : Color.LightCoral
                    };
                    // Dictionary.Add throws if two points of the same ear share both level and
                    // frequency.
                    rows.Add(testResults.Frequency, new Tuple<XRTableCell, XRTableCell, XRTableCell>(cell1, cell2, cell3));
                }
                var rowKey = level.Key;
                // Grouping already makes each level key unique, so every group is added once.
                if (!rowData.ContainsKey(rowKey))
                {
                    rowData.Add(rowKey, rows);
                }
            }

            var cells = new List<XRTableCell>();
            // The header row holds the unit caption, a spacer cell 10 wide, then one frequency
            // caption per column in ascending order.
            var headerLevelNhl = new XRTableCell
            {
                Text = $@"{Resources.AppResources.Common_Abrevation_dBnHL_Hz}",
                Font = smallFont,
                TextAlignment = TextAlignment.MiddleCenter,
                WidthF = widthHerz
            };

            cells.Add(headerLevelNhl);
            var spaceCell = new XRTableCell { WidthF = 10 };
            cells.Add(spaceCell);
            foreach (var frequency in columns)
            {
                var herzCell = new XRTableCell
                {
                    Text = GlobalTestHelper.GetFrequencyText(frequency, true),
                    TextAlignment = TextAlignment.MiddleCenter,
                    Font = smallFontLegend
                };
                cells.Add(herzCell);
            }

            var row = new XRTableRow();
            table.Rows.Add(row);
            row.Cells.AddRange(cells.ToArray());
            row.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            row.BorderColor = lineColor;

            // Each level produces three table rows. The first holds the level and the amplitude
            // label, the second the noise label, and the third the impedance label plus a bottom
            // border that closes the level.
            foreach (var row2 in rowData)
            {
                var rowsList = new List<XRTableCell>();
                var rowsList2 = new List<XRTableCell>();
                var rowsList3 = new List<XRTableCell>();
                var level = row2.Key;
                var cell = new XRTableCell
                {
                    Text = $@"{level}",
                    TextAlignment = TextAlignment.MiddleCenter,
                    Font = smallFontLegend,
                    WidthF = widthHerz
                };
                rowsList.Add(cell);
                var cell2 = new XRTableCell
                {
                    Text = $@"{Resources.AppResources.Common_Abrevation_ResidualNoise}",
                    TextAlignment = TextAlignment.MiddleCenter,
                    Font = smallFontLegend,
                    WidthF = widthNhl
                };
                rowsList.Add(cell2);

                var cell3 = new XRTableCell { WidthF = widthHerz };
                rowsList2.Add(cell3);
                var cell4 = new XRTableCell
                {
                    Text = $@"{Resources.AppResources.Common_Abreviation_NoiseAmplitude}",
                    TextAlignment = TextAlignment.MiddleCenter,
                    Font = smallFontLegend,
                    WidthF = widthNhl
                };
                rowsList2.Add(cell4);

                var cell31 = new XRTableCell { WidthF = widthHerz };
                rowsList3.Add(cell31);
                var cell41 = new XRTableCell
                {
                    Text = $@"{Resources.AppResources.Common_Abrevation_Impedance}",
                    TextAlignment = TextAlignment.MiddleCenter,
                    Font = smallFontLegend,
                    WidthF = widthNhl
                };
                rowsList3.Add(cell41);

                // Frequencies are walked in header order. A frequency not tested at this level
                // gets empty cells in all three rows, so later cells stay under their headers.
                foreach (var frequency2 in columns)
                {
                    if (row2.Value.TryGetValue(frequency2, out var data))
                    {
                        rowsList.Add(data.Item1);
                        rowsList2.Add(data.Item2);
                        rowsList3.Add(data.Item3);
                    }
                    else
                    {
                        rowsList.Add(new XRTableCell());
                        rowsList2.Add(new XRTableCell());
                        rowsList3.Add(new XRTableCell());
                    }
                }

                var row3 = new XRTableRow();
                row3.Cells.AddRange(rowsList.ToArray());
                table.Rows.Add(row3);

                var row4 = new XRTableRow();
                row4.Cells.AddRange(rowsList2.ToArray());
                table.Rows.Add(row4);

                var row5 = new XRTableRow();
                row5.Cells.AddRange(rowsList3.ToArray());
                row5.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
                row5.BorderColor = lineColor;
                table.Rows.Add(row5);
            }

            return table;
        }

        public static XRTable CreateDetailLegendTable(Font font)
        {
            // Only the family of the given font is used, at 8 pt italic. A null font throws when
            // its family is read.
            var table = new XRTable { Font = new Font(font.FontFamily, 8, FontStyle.Italic) };
            var row1 = new XRTableRow();
            // The three legend rows follow the order of the data rows in CreateDetailXrTable:
            // response amplitude, residual noise, then impedance 1 and 2.
            row1.Cells.Add(new XRTableCell { Text = Resources.AppResources.Assr_Legend_ResponseAmplitude });
            var row2 = new XRTableRow();
            row2.Cells.Add(new XRTableCell { Text = Resources.AppResources.Assr_Legend_ResidualNoise });
            var row3 = new XRTableRow();
            row3.Cells.Add(new XRTableCell { Text = Resources.AppResources.Assr_Legend_Impedance_1_2 });
            table.Rows.AddRange(new[] { row1, row2, row3 });
            return table;
        }

        /// <summary>
        /// Removes from the band and disposes the controls that an earlier print of a report added,
        /// so a report printed again shows its tables and legend once.
        /// </summary>
        public static void RemoveAddedControls(DetailBand band, List<XRControl> addedControls)
        {
            foreach (var addedControl in addedControls)
            {
                band.RemoveControlFromBand(addedControl);
                addedControl.Dispose();
            }
            // Clearing leaves the list empty and ready to collect the controls of the next print.
            addedControls.Clear();
        }

        public static XRTable CreateDetailLegendTableOneRow(Font font)
        {
            var table = new XRTable { Font = new Font(font.FontFamily, 8, FontStyle.Italic) };
            var row1 = new XRTableRow();
            // The same three legend texts are joined with commas into a single cell, for a layout
            // that has room for only one row.
            row1.Cells.Add(new XRTableCell
            {
                Text = $"{Resources.AppResources.Assr_Legend_ResponseAmplitude}, " +
                       $"{Resources.AppResources.Assr_Legend_ResidualNoise}, " +
                       $"{Resources.AppResources.Assr_Legend_Impedance_1_2}"
            });
            table.Rows.AddRange(new[] { row1 });
            return table;
        }

        #region Method:"GetTestParameterSummary(assrPoints)" test setting summary => "Stimulus rate: ..."
        /// <summary>
        /// Gets the test configuration summary.
        /// </summary>
        /// <param name="assrPoints">The List of assrPoints.</param>        
        /// <returns>The test summary for the assr test settings.</returns>
        public static string GetTestParameterSummary(List<AssrPoint> assrPoints)
        {
            // Missing or empty parameters give an empty string rather than a bare label.
            var parameters = GetTestParameters(assrPoints)?.ToList();
            if (parameters == null || !parameters.Any())
            {
                return string.Empty;
            }

            var stringBuilder = new StringBuilder();
            var delimiter = string.Empty;
            stringBuilder.Append("Stimulus rate: ");
            // Two rate texts a and b give "Stimulus rate:  Auto (a - b)". A single rate is
            // appended directly after the label.
            if (parameters.Count > 1)
            {
                stringBuilder.Append(" Auto (");
                foreach (var par in parameters)
                {
                    stringBuilder.AppendFormat("{0}{1}", delimiter, par);
                    delimiter = " - ";
                }
                stringBuilder.Append(")");
            }
            else
            {
                stringBuilder.AppendFormat("{0}{1}", delimiter, parameters.First());
            }
            return stringBuilder.ToString();
        }
        #endregion

        #region Method:"GetTestParameters(assrPoints)" stimulus rates of the assr points
        /// <summary>
        /// Gets the stimulus rate texts of the assr points.
        /// </summary>
        /// <param name="assrPoints">The List of assrPoints.</param>      
        /// <returns>The lowest and highest stimulus rate, or the single one.</returns>
        internal static IEnumerable<string> GetTestParameters(List<AssrPoint> assrPoints)
        {
            var list = new List<string>();
            // Only the modulation value and the tested count of each point are kept. Distinct on
            // the anonymous type then removes equal pairs.
            var testFrequencyPoints = GetSingleAssrTestSettings(assrPoints)
                .Select(ts => new { ts.Item2, ts.Item3 })
                .ToList();

            testFrequencyPoints = testFrequencyPoints.Distinct().ToList();
            if (!testFrequencyPoints.Any())
            {
                return list;
            }

            var min = testFrequencyPoints.Min(ts => ts.Item2);
            var max = testFrequencyPoints.Max(ts => ts.Item2);

            // More than one distinct pair gives the lowest and the highest modulation value, in
            // that order. A single pair gives its one value.
            if (testFrequencyPoints.Count > 1)
            {
                list.Add(GlobalTestHelper.GetFrequencyText(min, false));
                list.Add(GlobalTestHelper.GetFrequencyText(max, false));
            }
            else
            {
                list.Add(GlobalTestHelper.GetFrequencyText(min, false));
            }

            return list;
        }

        /// <summary>
        /// Returns one tuple per non-null point: the level cast to int, the modulation value and
        /// the tested frequency count from TryGetAssrFrequency. Null or empty input gives an empty
        /// list.
        /// </summary>
        internal static IEnumerable<Tuple<int, int, int>> GetSingleAssrTestSettings(List<AssrPoint> assrPoints)
        {
            var points = new List<Tuple<int, int, int>>();
            if (assrPoints == null || !assrPoints.Any())
            {
                return points;

            }
            foreach (var point in assrPoints)
            {
                // For a null point, TryGetAssrFrequency returns false, so that point is skipped.
                if (TryGetAssrFrequency(point, out var frequency1, out var tested))
                {
                    points.Add(new Tuple<int, int, int>((int)point.Level, frequency1, tested));
                }
            }
            return points;
        }

        internal static bool TryGetAssrFrequency(AssrPoint assrPoint, out int assrFrequency, out int testedFrequencies)
        {
            assrFrequency = 0;
            testedFrequencies = 0;
            if (assrPoint == null)
            {
                return false;
            }

            // Integer division drops the remainder. For example, Fmod 4000 gives 40 and 8150 gives
            // 81.
            assrFrequency = assrPoint.Fmod / 100;
            testedFrequencies = 4;
            // Below 50, the tested count drops from 4 to 2 when IsAssr40HzWith4Frequencies is 0.
            // For example, 40 gives 2 with flag 0 and 4 with flag 1, while 90 always gives 4.
            if (assrFrequency < 50)
            {
                if (assrPoint.IsAssr40HzWith4Frequencies == 0)
                {
                    testedFrequencies = 2;
                }
            }
            return true;
        }
        #endregion
    }
}
