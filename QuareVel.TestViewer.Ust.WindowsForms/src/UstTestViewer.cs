/*
 * Shows one UST speech test result as a Windows Forms control: a chart of percent correct against
 * level, a grid of scores per level, and summary level texts, plus device and comment tabs filled
 * from injected viewers. The public constructor subscribes to the view model's PropertyChanged
 * event. When TestEntity changes to a UstTestInformation, UpdateTestDetails runs on the UI thread,
 * calls DrawUstChart and PopulateResultGrid, and then sets the labels. The two static methods get
 * the chart, grid and test as arguments and touch no instance state. Both read the same
 * fixed-level arrays of the test by index and skip levels where no items were presented.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Ust;
using QuareVel.FlashDataManagement.Contracts.Services.ValueConverter;
using QuareVel.Infrastructure.Annotations;
using QuareVel.ResourceManagement.Contracts.Services;
using QuareVel.TestViewer.Common.WindowsForms;
using QuareVel.TestViewer.Common.WindowsForms.Common;
using QuareVel.TestViewer.Common.WindowsForms.Common.Helpers;
using QuareVel.TestViewer.Common.WindowsForms.Resources;
using QuareVel.TestViewer.Contracts.Services.TestViewers;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.TestViewer.Contracts.Viewers.TestComments;
using QuareVel.TestViewer.Contracts.Viewers.TestSettings;
using QuareVel.UserInterface.WindowsForms.Extensions;

namespace QuareVel.TestViewer.Ust.WindowsForms
{
    /// <summary>
    /// A tabbed viewer control for one UST test result, hidden from the designer toolbox. The
    /// public constructor takes the services, and the private one only builds and prepares the
    /// controls.
    /// </summary>
    [ToolboxItem(false)]
    public class UstTestViewer : TestViewerBase
    {
        /// <summary>
        /// Set once in the private constructor; UpdateTestDetails uses it to show or hide the ear
        /// images in the layout.
        /// </summary>
        private readonly IDevExpressLayoutHelper _devExpressLayoutHelper;
        /// <summary>
        /// Becomes true after the first Dispose(true), so later disposing calls return at once.
        /// </summary>
        private bool _isDisposed;

        /// <summary>
        /// Initialisiert die einfache Instanz der Klasse <see cref="UstTestViewer" />.
        /// </summary>
        public UstTestViewer([NotNull] ITestViewerViewModel viewModel,
                             [NotNull]
                             IProvideAdditionalInformationViewerService<ITestSettingsViewer, ITestViewerViewModel>
                                 testSettingViewerProviderService,
                             [NotNull]
                             IProvideAdditionalInformationViewerService<ITestCommentViewer, ITestCommentViewerViewModel>
                                 testCommentViewerProviderService,
                             [NotNull] IProvideStaticResourcesService staticResourcesService,
                             [NotNull] AudiologyTestManagement.Contracts.Services.IProvideTestResultTextService
                                 testResultService,
                             [NotNull] IDevExpressLayoutHelper devExpressLayoutHelper,
                             [NotNull] IConvertFlashToPcDataValueService convertFlashToPcDataValueService)
            : this(devExpressLayoutHelper)
        {
            // The layout helper was already checked by the chained private constructor, which has
            // also run InitializeComponent, so the controls exist by the time these checks run.
            if (viewModel == null)
                throw new ArgumentNullException(nameof(viewModel));
            if (testSettingViewerProviderService == null)
                throw new ArgumentNullException(nameof(testSettingViewerProviderService));
            if (testCommentViewerProviderService == null)
                throw new ArgumentNullException(nameof(testCommentViewerProviderService));
            if (staticResourcesService == null)
                throw new ArgumentNullException(nameof(staticResourcesService));
            if (testResultService == null)
                throw new ArgumentNullException(nameof(testResultService));
            if (convertFlashToPcDataValueService == null)
                throw new ArgumentNullException(nameof(convertFlashToPcDataValueService));

            // The handler is attached here and removed in Dispose, so that a view model that
            // outlives this viewer does not keep it alive.
            this.ViewModel = viewModel;
            // The handler reads the view model from the event sender, not from ViewModel.
            this.ViewModel.PropertyChanged += OnTestViewModelPropertyChanged;
            // The settings viewer is passed, together with the tab control and the
            // device-information page, to the base class's ApplyTestSettingsViewer; both controls
            // were created by InitializeComponent in the private constructor.
            ITestSettingsViewer testSettingsViewer = testSettingViewerProviderService.Get();
            ApplyTestSettingsViewer(testSettingsViewer, TestInformation, tabDeviceInformation);

            // Same pattern for the comment viewer and the comments page; both pages are disposed
            // explicitly in Dispose.
            ITestCommentViewer testCommentViewer = testCommentViewerProviderService.Get();
            ApplyTestCommentViewer(testCommentViewer, TestInformation, tabComments);
        }

        /// <summary>
        /// Initialisiert die einfache Instanz der Klasse <see cref="UstTestViewer" />.
        /// </summary>
        /// <param name="devExpressLayoutHelper">The development express layout helper.</param>
        /// <exception cref="System.ArgumentNullException">devExpressLayoutHelper</exception>
        private UstTestViewer([NotNull] IDevExpressLayoutHelper devExpressLayoutHelper)
        {
            // Runs before InitializeComponent, so a null helper throws before any control is
            // created.
            if (devExpressLayoutHelper == null)
                throw new ArgumentNullException(nameof(devExpressLayoutHelper));

            _devExpressLayoutHelper = devExpressLayoutHelper;

            // Must run before the grid, ear images and scroll settings below are touched, since it
            // creates those controls.
            InitializeComponent();

            // The grid view gets the shared defaults and is then made read-only; its columns are
            // built later by PopulateResultGrid.
            DevExpressGridViewHelper.InitializeGridView(gridView1);
            DevExpressGridViewHelper.SetReadOnly(gridView1);

            // The viewer fills its host and scrolls rather than shrinking; AutoScrollMinSize is
            // read after InitializeComponent, so any MinimumSize applied there is used.
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AutoScroll = true;
            // The minimum scroll size follows MinimumSize, so scroll bars appear instead of the
            // layout shrinking below it.
            this.AutoScrollMinSize = this.MinimumSize;

            // The ear images come from the shared common resources; afterwards UpdateTestDetails
            // only toggles their visibility.
            _rightEarImage.Image = QuareVel.TestViewer.Common.WindowsForms.Resources.AppResources.Right_Ear;
            _leftEarImage.Image = QuareVel.TestViewer.Common.WindowsForms.Resources.AppResources.Left_Ear;
            // One empty context menu is shared by both ear images. This replaces the default menu
            // of the picture editor.
            var emptyMenu = new System.Windows.Forms.ContextMenu();
            _rightEarImage.Properties.ContextMenu = emptyMenu;
            _leftEarImage.Properties.ContextMenu = emptyMenu;
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        ///     <c>true</c> to release both managed and unmanaged resources;
        ///     <c>false</c> to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // The _isDisposed flag is set only on the disposing path, so a later call from a
            // finalizer still reaches base.Dispose.
            if (_isDisposed)
            {
                return;
            }

            if (disposing)
            {
                // Guards the case where no view model was ever assigned, so Dispose does not throw
                // on the unsubscribe.
                if (this.ViewModel != null)
                {
                    this.ViewModel.PropertyChanged -= OnTestViewModelPropertyChanged;
                }

                // The device and comment tabs are disposed here explicitly, and then the designer
                // components are disposed.
                this.tabDeviceInformation?.Dispose();
                this.tabComments?.Dispose();

                // InitializeComponent never assigns components, so the null-conditional call is
                // what keeps this line from throwing.
                components?.Dispose();

                _isDisposed = true;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Called when the test view model property changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs" /> instance containing the event data.</param>
        private void OnTestViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A null argument is ignored, since this runs as an event handler.
            if (e == null)
            {
                return;
            }

            // The view refreshes only when the test entity changes and that entity is a
            // UstTestInformation. Any other entity type is ignored.
            if (e.PropertyName == nameof(ITestViewerViewModel.TestEntity))
            {
                var viewModel = sender as ITestViewerViewModel;
                var test = viewModel?.TestEntity as UstTestInformation;
                // A sender that is not an ITestViewerViewModel, a null entity or an entity of
                // another type all end here without touching the view.
                if (test == null)
                {
                    return;
                }

                // The property change may be raised on a thread other than the UI thread, so the
                // update is passed through InvokeIfRequired.
                this.InvokeIfRequired(() => UpdateTestDetails(test));
            }
        }


        /// <summary>
        /// Draws the UST chart.
        /// </summary>
        /// <param name="chart">The chart.</param>
        /// <param name="testInformation">The test information.</param>
        /// <param name="sideBySide">if set to <c>true</c> [side by side].</param>
        /// <exception cref="ArgumentNullException">chart or testInformation</exception>
        public static void DrawUstChart(Chart chart, UstTestInformation testInformation, bool sideBySide)
        {
            // Both arguments are required; sideBySide only changes the font size of the axis
            // texts.
            if (chart == null)
                throw new ArgumentNullException(nameof(chart));
            if (testInformation == null)
                throw new ArgumentNullException(nameof(testInformation));

            // Everything on the chart is removed first, so the chart shows only this test even
            // when it showed another before.
            chart.Series.Clear();
            chart.Annotations.Clear();
            chart.Titles.Clear();
            chart.ChartAreas.Clear();

            //Create Chart Areas if not existing
            var chartArea = chart.ChartAreas.FindByName("ustResultChart");
            // The chart area, its axes, fonts and titles are cleared above and built again on
            // every call, so a chart that shows another test follows its masking mode and category.
            if (chartArea == null)
            {

                // FindByName always returns null right after ChartAreas.Clear, so this block runs
                // on every call. The area is first built for the unmasked case, with both axes
                // from 0 to 100 and grid lines, ticks and labels every 10.
                chartArea = new ChartArea("ustResultChart")
                {
                    AxisX = { Enabled = AxisEnabled.True },
                    AxisY = { IsMarginVisible = true }
                };
                chartArea.AxisX.IsLogarithmic = false;
                chartArea.AxisX.IsLabelAutoFit = true;
                chartArea.AxisX.LabelAutoFitStyle = LabelAutoFitStyles.None;
                chartArea.AxisX.MajorGrid.Enabled = true;
                chartArea.AxisX.MajorGrid.Interval = 10;
                chartArea.AxisX.Maximum = 100;
                chartArea.AxisX.Minimum = 0;
                chartArea.AxisX.Title = CybeVoResources.Common_db;
                chartArea.AxisX.TitleAlignment = StringAlignment.Center;
                chartArea.AxisX.MajorTickMark.Enabled = true;
                chartArea.AxisX.MajorTickMark.Interval = 10;
                chartArea.AxisX.MinorTickMark.Enabled = false;
                chartArea.AxisX.LabelStyle.Enabled = true;
                // The label interval follows the tick interval, so labels stay at 10 even when the
                // masked grid below drops to 5.
                chartArea.AxisX.LabelStyle.Interval = chartArea.AxisX.MajorTickMark.Interval;

                chartArea.AxisY.Enabled = AxisEnabled.True;
                chartArea.AxisY.IsLabelAutoFit = true;
                chartArea.AxisY.LabelAutoFitStyle = LabelAutoFitStyles.None;
                chartArea.AxisY.IsLogarithmic = false;
                chartArea.AxisY.IsMarginVisible = true;
                chartArea.AxisY.MajorGrid.Enabled = true;
                chartArea.AxisY.MajorGrid.Interval = 10;
                chartArea.AxisY.Maximum = 100;
                chartArea.AxisY.Minimum = 0;
                chartArea.AxisY.Title = "%";
                chartArea.AxisY.TitleAlignment = StringAlignment.Center;
                chartArea.AxisY.MajorTickMark.Enabled = true;
                chartArea.AxisY.MajorTickMark.Interval = 10;
                chartArea.AxisY.MinorTickMark.Enabled = false;
                chartArea.AxisY.LabelStyle.Enabled = true;
                chartArea.AxisY.LabelStyle.Interval = chartArea.AxisY.MajorTickMark.Interval;

                // The side-by-side view uses a 8 point font and the single view uses 9 points.
                Font font;
                if (sideBySide)
                {
                    font = new Font("Microsoft Sans Serif", 8);
                }
                else
                {
                    font = new Font("Microsoft Sans Serif", 9);
                }

                // One font object serves all four axis texts.
                chartArea.AxisY.LabelStyle.Font = font;
                chartArea.AxisX.TitleFont = font;
                chartArea.AxisY.TitleFont = font;
                chartArea.AxisX.LabelStyle.Font = font;


                // Masking on switches the X axis from a presentation level of 0 to 100 to a
                // signal-to-noise range of -30 to 30. The grid interval becomes 5, while the tick
                // marks and labels stay at 10.
                if (testInformation.MaskingMode > MaskingModeEnum.maskOff)
                {
                    chartArea.AxisX.MajorGrid.Interval = 5;
                    chartArea.AxisX.Maximum = 30;
                    chartArea.AxisX.Minimum = -30;
                }

                // The category check runs first, so the Nva headings win. The Freiburger check,
                // which goes by test name, applies only to tests outside that category. Any other
                // test keeps the generic dB and % titles set above.
                if (testInformation.TestCategory == SpeechTestCategories.ust_dutch_nva_test)
                {
                    chart.Titles.Add(UstViewerHelper.ustNvaHeader);
                    // The title just added is the only one, since Titles was cleared above. It
                    // gets 10 points, one more than the larger axis font.
                    chart.Titles.Last().Font = new Font("Microsoft Sans Serif", 10);
                    chartArea.AxisY.TitleAlignment = StringAlignment.Center;
                    chartArea.AxisX.TitleAlignment = StringAlignment.Center;
                    chartArea.AxisY.Title = UstViewerHelper.ustNvaScore;
                    if (testInformation.MaskingMode > MaskingModeEnum.maskOff)
                    {
                        chartArea.AxisX.Title = UstViewerHelper.ustNvaSnr;
                    }
                    else
                    {
                        chartArea.AxisX.Title = UstViewerHelper.ustNvaLevel;
                    }
                }
                else if (UstViewerHelper.isFreiburger(testInformation.TestName))
                {
                    chart.Titles.Add(UstViewerHelper.ustFbgHeader);
                    chart.Titles.Last().Font = new Font("Microsoft Sans Serif", 10);
                    chartArea.AxisY.TitleAlignment = StringAlignment.Center;
                    chartArea.AxisX.TitleAlignment = StringAlignment.Center;
                    chartArea.AxisY.Title = UstViewerHelper.ustFbgScore;
                    if (testInformation.MaskingMode > MaskingModeEnum.maskOff)
                        chartArea.AxisX.Title = UstViewerHelper.ustFbgSnr;
                    else
                        chartArea.AxisX.Title = UstViewerHelper.ustFbgLevel;
                }

                // The area is added only after its axes and titles are fully set.
                chart.ChartAreas.Add(chartArea);

            }

            // A bilateral test is drawn in blue and every other ear in red. The marker colour
            // depends on the same choice.
            var manualModeEnabled = testInformation.Ear == DeviceEarCode.BothEars;
            var manualLinesColor = manualModeEnabled ? Color.Blue : Color.Red;

            // These defaults stay for any ear code not matched below, including a null Ear.
            var markerStyle = MarkerStyle.Circle;
            var markerColor = Color.Transparent;

            // Right and bilateral ears get a square marker, or a filled cross when masking is on.
            // Left and quiet-left ears get a triangle, or a circle when masking is on. Any other
            // ear code keeps the transparent circle.
            if (testInformation.Ear != null)
            {
                switch (testInformation.Ear)
                {
                    case DeviceEarCode.RightEar:
                    case DeviceEarCode.BothEars:
                        {
                            markerStyle = testInformation.MaskingMode == MaskingModeEnum.maskOff
                                ? MarkerStyle.Square
                                : MarkerStyle.Cross;

                            // Only the cross marker is filled with the line colour. The square
                            // stays transparent, so only its border shows.
                            markerColor = markerStyle == MarkerStyle.Cross ? manualLinesColor : markerColor;
                            break;
                        }

                    // These cases leave markerColor transparent in both masking modes, so
                    // left-side markers always show as outlines.
                    case DeviceEarCode.LeftEar:
                    case DeviceEarCode.LeftLoudspeaker:
                        {
                            markerStyle = testInformation.MaskingMode == MaskingModeEnum.maskOff
                                ? MarkerStyle.Triangle
                                : MarkerStyle.Circle;
                            break;
                        }
                }
            }

            // Reference curves are black smooth splines without markers, which sets them apart
            // from the coloured measured line.
            var refSeries = new Series
            {
                ChartType = SeriesChartType.Spline,
                BorderWidth = 2,
                Color = Color.Black,
                MarkerStyle = MarkerStyle.None
            };

            // Filled and shown only for the Freiburger test.
            var refSeriesFreiburgerWorte = new Series
            {
                ChartType = SeriesChartType.Spline,
                BorderWidth = 2,
                Color = Color.Black,
                MarkerStyle = MarkerStyle.None
            };

            // The quiet reference tables are the default. Masking switches them to the noise
            // tables, and a Freiburger test replaces both choices with its own tables.
            var NvaListDb = UstViewerHelper.NvaListQuietDb;
            var NvaListPc = UstViewerHelper.NvaListQuietPc;

            if (testInformation.MaskingMode > MaskingModeEnum.maskOff)
            {
                NvaListDb = UstViewerHelper.NvaListNoiseDb;
                NvaListPc = UstViewerHelper.NvaListNoisePc;
            }

            if (UstViewerHelper.isFreiburger(testInformation.TestName))
            {
                // FreiburgerPc serves both Freiburger curves, paired with FreiburgerZahlenDb for
                // the main reference and with FreiburgerWorteDb for the word curve below.
                NvaListDb = UstViewerHelper.FreiburgerZahlenDb;
                NvaListPc = UstViewerHelper.FreiburgerPc;

                // The word reference curve takes its X values from FreiburgerWorteDb and its Y
                // values from FreiburgerPc by the same index. This needs FreiburgerPc to be at
                // least as long as FreiburgerWorteDb, otherwise the indexer throws.
                for (int i = 0; i < UstViewerHelper.FreiburgerWorteDb.Length; i++)
                {
                    refSeriesFreiburgerWorte.Points.Add(new DataPoint(UstViewerHelper.FreiburgerWorteDb[i], NvaListPc[i]));
                }
            }

            // Reference points pair the level and percentage tables by index. The percentage table
            // must be at least as long as the level table.
            for (int i = 0; i < NvaListDb.Length; i++)
            {
                refSeries.Points.Add(new DataPoint(NvaListDb[i], NvaListPc[i]));
            }

            // The measured series uses straight segments, the ear colour and the marker chosen
            // above. Size 12 with a border width of 2 keeps the outline visible on transparent
            // markers.
            var series = new Series
            {
                ChartType = SeriesChartType.Line,
                BorderWidth = 2,
                Color = manualLinesColor,
                MarkerStyle = markerStyle,
                MarkerColor = markerColor,
                MarkerBorderColor = manualLinesColor,
                MarkerSize = 12,
                MarkerBorderWidth = 2
            };

            // Holds the Freiburger points left out of the main series, always drawn as filled
            // crosses in the line colour.
            var seriesFreiburgerZahlen = new Series
            {
                ChartType = SeriesChartType.Line,
                BorderWidth = 2,
                Color = manualLinesColor,
                MarkerStyle = MarkerStyle.Cross,
                MarkerColor = manualLinesColor,
                MarkerBorderColor = manualLinesColor,
                MarkerSize = 12,
                MarkerBorderWidth = 2
            };

            // Every array here is indexed up to the length of the speech level list. The total and
            // correct arrays, the noise array when masking is on, and UstSymbols for a Freiburger
            // test must each be at least that long.
            int[] _fixedLevelModeSpeechLevelList = testInformation.FixedLevelModeSpeechLevelList;
            int[] _fixedLevelModeNrTotalItemsList = testInformation.FixedLevelModeNrTotalItemsList;
            int[] _fixedLevelModeNrCorrectItemsList = testInformation.FixedLevelModeNrCorrectItemsList;
            // When masking is on, each speech level is turned into a signal-to-noise ratio by
            // subtracting the noise level at the same index. Example: speech 65 and noise 70 give
            // -5, which fits the -30 to 30 axis set for masking. dbArray is a copy of the speech
            // level list, so the test's own data stays as it is for the grid and for a later call.
            int[] _fixedLevelModeNoiseLevelList = testInformation.FixedLevelModeNoiseLevelList;
            byte[] _UstSymbols = testInformation.UstSymbols;
            int[] dbArray = (int[])_fixedLevelModeSpeechLevelList.Clone();

            if (testInformation.MaskingMode > MaskingModeEnum.maskOff)
            {
                for (int i = 0; i < _fixedLevelModeSpeechLevelList.Length; i++)
                {
                    dbArray[i] -= _fixedLevelModeNoiseLevelList[i];
                }
            }

            // Nur Punkte anzeigen wenn überhaupt etwas vorgegeben wurde
            for (int i = 0; i < _fixedLevelModeSpeechLevelList.Length; i++)
            {
                // A level with no items presented is skipped here, which also keeps the percentage
                // below from dividing by zero. Example: 7 correct of 20 gives 35 percent on the Y
                // axis.
                if (_fixedLevelModeNrTotalItemsList[i] > 0)
                {
                    // For the Freiburger test only points whose symbol is at least 4 and not 8 go
                    // into the main series. The other points are drawn by the number series below,
                    // so each point lands in exactly one of the two series.
                    if (!UstViewerHelper.isFreiburger(testInformation.TestName) || _UstSymbols[i] != 8 && _UstSymbols[i] >= 4)
                    {
                        // The X value comes from dbArray, so with masking it is the
                        // signal-to-noise value, not the raw level. Example: 13 correct of 20 at
                        // 60 dB speech and 65 dB noise gives the point (-5, 65).
                        series.Points.Add(new DataPoint(dbArray[i],
                            100d * _fixedLevelModeNrCorrectItemsList[i] / _fixedLevelModeNrTotalItemsList[i]));
                    }
                }
            }

            if (UstViewerHelper.isFreiburger(testInformation.TestName))
            {
                for (int i = 0; i < _fixedLevelModeSpeechLevelList.Length; i++)
                {
                    if (_fixedLevelModeNrTotalItemsList[i] > 0)
                    {
                        // This test is the exact inverse of the main series filter above. A symbol
                        // of 8 still adds a point to the line but hides its marker.
                        if (_UstSymbols[i] == 8 || _UstSymbols[i] < 4)
                        {
                            seriesFreiburgerZahlen.Points.Add(new DataPoint(dbArray[i],
                                100d * _fixedLevelModeNrCorrectItemsList[i] / _fixedLevelModeNrTotalItemsList[i]));
                            if (_UstSymbols[i] == 8)
                            {
                                seriesFreiburgerZahlen.Points.Last().MarkerStyle = MarkerStyle.None;
                            }
                        }
                    }
                }
            }

            // The series are cleared a second time before being added. The order of adding sets
            // the drawing order, so the measured series is added last and is drawn on top of the
            // reference curves.
            chart.Series.Clear();
            // Reference curves are shown only for the Nva category and for the Freiburger test.
            // Other tests show the measured points alone.
            if (testInformation.TestCategory == SpeechTestCategories.ust_dutch_nva_test || UstViewerHelper.isFreiburger(testInformation.TestName))
            {
                chart.Series.Add(refSeries);
            }

            if (UstViewerHelper.isFreiburger(testInformation.TestName))
            {
                // The word curve goes in after the main reference curve, and the number series
                // after both, so its points are drawn above the reference curves.
                chart.Series.Add(refSeriesFreiburgerWorte);
                chart.Series.Add(seriesFreiburgerZahlen);
            }
            chart.Series.Add(series);
        }


        /// <summary>
        /// The grid columns are rebuilt on every call, so calling this again does not add duplicate
        /// columns. Rows are listed only for levels where at least one item was presented.
        /// </summary>
        public static void PopulateResultGrid(GridView gridView, GridControl gridControl, UstTestInformation testDetail)
        {
            // A fresh list is built on each call and set as DataSource at the end, replacing
            // whatever the grid showed before.
            List<UstResultTableRow> resultRows = new List<UstResultTableRow>();
            gridView.Columns.Clear();
            // Each column gets centred cell and header text. Its FieldName must match a
            // UstResultTableRow property name for the column to be bound.
            GridColumn column = new GridColumn {FieldName = "Level", Caption = CybeVoResources.Common_LevelDb_Brackets, Visible = true};
            column.AppearanceCell.Options.UseTextOptions = true;
            column.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            column.AppearanceHeader.Options.UseTextOptions = true;
            column.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            gridView.Columns.Add(column);
            column = new GridColumn {FieldName = "Items", Caption = AppResources.UstScore, Visible = true};
            column.AppearanceCell.Options.UseTextOptions = true;
            column.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            column.AppearanceHeader.Options.UseTextOptions = true;
            column.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            gridView.Columns.Add(column);
            column = new GridColumn { FieldName = "PercentCorrect", Caption = AppResources.Ust_Score_Percent, Visible = true };
            column.AppearanceCell.Options.UseTextOptions = true;
            column.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            column.AppearanceHeader.Options.UseTextOptions = true;
            column.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            gridView.Columns.Add(column);
            column = new GridColumn { FieldName = "NoiseLevel", Caption = AppResources.Ust_MaskingLevel, Visible = true };
            column.AppearanceCell.Options.UseTextOptions = true;
            column.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            column.AppearanceHeader.Options.UseTextOptions = true;
            column.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            // The masking level column is made 20 wider than its current width.
            column.Width = column.Width + 20;
            gridView.Columns.Add(column);

            // Unlike DrawUstChart, the grid always shows the raw speech level, with the noise
            // level in a separate column, even when masking is on.
            int[] _fixedLevelModeSpeechLevelList = testDetail.FixedLevelModeSpeechLevelList;
            int[] _fixedLevelModeNrTotalItemsList = testDetail.FixedLevelModeNrTotalItemsList;
            int[] _fixedLevelModeNrCorrectItemsList = testDetail.FixedLevelModeNrCorrectItemsList;
            int[] _fixedLevelModeNoiseLevelList = testDetail.FixedLevelModeNoiseLevelList;
            for (int i = 0; i < _fixedLevelModeSpeechLevelList.Length; i++)
            {
                if (_fixedLevelModeNrTotalItemsList[i] > 0)
                {
                    // PercentCorrect uses integer arithmetic and truncates: 2 correct of 3 gives
                    // 200 / 3 = 66, while the chart plots 66.67 for the same level. Items shows
                    // the raw count, here 2/3.
                    UstResultTableRow tableRow = new UstResultTableRow
                    {
                        Level = _fixedLevelModeSpeechLevelList[i],
                        PercentCorrect = 100 * _fixedLevelModeNrCorrectItemsList[i] /
                                         _fixedLevelModeNrTotalItemsList[i],
                        Items = string.Format("{0}/{1}", _fixedLevelModeNrCorrectItemsList[i],
                            _fixedLevelModeNrTotalItemsList[i]),
                        NoiseLevel = UstViewerHelper.GetLevelText(_fixedLevelModeNoiseLevelList[i])
                    };
                    resultRows.Add(tableRow);
                }
            }
            // Binding happens once, after all rows have been added.
            gridControl.DataSource = resultRows;
        }

        /// <summary>
        /// This is the row model bound to the result grid. Its property names must match the
        /// FieldName values given to the grid columns.
        /// </summary>
        internal class UstResultTableRow
        {
            public int Level { get; set; }
            public int PercentCorrect { get; set; }
            public string Items { get; set; }
            /// <summary>
            /// Holds text from UstViewerHelper.GetLevelText rather than a number, so the grid shows
            /// it as that helper formats it.
            /// </summary>
            public string NoiseLevel { get; set; }
        }

        /// <summary>
        /// Updates the test details.
        /// </summary>
        /// <param name="testInformation">The test information.</param>
        private void UpdateTestDetails(UstTestInformation testInformation)
        {
            // A null test leaves the current display unchanged.
            if (testInformation == null)
            {
                return;
            }

            // The two side checks are independent, so both, one or neither ear image may be shown.
            _devExpressLayoutHelper.SetVisible(_rightEarImage, TestHelper.IsRightSide(testInformation));
            _devExpressLayoutHelper.SetVisible(_leftEarImage, TestHelper.IsLeftSide(testInformation));

            // Drawing leaves the test's speech levels as they are, so the grid and the best score
            // below read them unchanged.
            DrawUstChart(this.ustResultChart, testInformation, false);

            // The chart and the grid read the same arrays, so each grid row matches a chart point.
            // The grid still shows the speech level where the masked chart shows the
            // signal-to-noise value.
            PopulateResultGrid(gridView1, gridControl1, testInformation);

            // These three labels are set for every test before the special cases below.
            this.voiceHearingLevel.Text = UstViewerHelper.GetLevelTextWithDb(testInformation.VoiceHearingLevel);
            this.wordUnderstandingLevel.Text = UstViewerHelper.GetLevelTextWithDb(testInformation.WordUnderstandingLevel);
            this.threshold.Text = UstViewerHelper.SetThresholdText(testInformation);

            // For the Nva test and the Freiburger test, the generic level texts set above are
            // replaced by the best-score values and by test-specific captions. Other tests keep
            // the generic texts.
            if (testInformation.TestCategory == SpeechTestCategories.ust_dutch_nva_test)
            {
                // GetMaxScore fills both texts through out parameters, and these replace the
                // generic texts set above. The captions of the three layout items are changed to
                // match.
                this.TestResultHeader.Text = UstViewerHelper.ustNvaTestName;
                string voiceHearingLevel;
                string wordUnderstandingLevel;
                UstViewerHelper.GetMaxScore(testInformation, out voiceHearingLevel, out wordUnderstandingLevel);
                this.voiceHearingLevel.Text = voiceHearingLevel;
                this.wordUnderstandingLevel.Text = wordUnderstandingLevel;
                this.layoutLevel.Text = UstViewerHelper.ustNvaThresh;
                this.layoutVoiceHearingLevel.Text = UstViewerHelper.ustNvaMaxScore;
                this.layoutWordUnderstandingLevel.Text = UstViewerHelper.ustNvaDbOpt;
            }

            // This is a separate check rather than an else branch, so a test that met both
            // conditions would end with the Freiburger texts.
            if (UstViewerHelper.isFreiburger(testInformation.TestName))
            {
                this.TestResultHeader.Text = UstViewerHelper.ustFbgTestName;
                string voiceHearingLevel;
                string wordUnderstandingLevel;
                UstViewerHelper.GetMaxScore(testInformation, out voiceHearingLevel, out wordUnderstandingLevel);
                this.voiceHearingLevel.Text = voiceHearingLevel;
                this.wordUnderstandingLevel.Text = wordUnderstandingLevel;
                this.layoutLevel.Text = UstViewerHelper.ustFbgThresh;
                this.layoutVoiceHearingLevel.Text = UstViewerHelper.ustFbgMaxScore;
                this.layoutWordUnderstandingLevel.Text = UstViewerHelper.ustFbgDbOpt;
            }
        }

        #region Designer

        /// <summary>
        /// InitializeComponent does not assign this; Dispose reaches it only through a
        /// null-conditional call.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Layout on the result tab that holds the header row, the chart and the group of level
        /// texts.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControl TestLayout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupTestResultViewer;
        private DevExpress.XtraTab.XtraTabPage tabTestResult;
        private PictureEdit _rightEarImage;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemLeftEar;
        private LabelControl TestResultHeader;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemTestResultHeader;
        private PictureEdit _leftEarImage;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemRightEar;
        /// <summary>
        /// The outer tab control, with pages for the result layout, the result grid, device
        /// information and comments. It is the only control added directly to this viewer.
        /// </summary>
        private DevExpress.XtraTab.XtraTabControl TestInformation;
        private DevExpress.XtraTab.XtraTabPage tabDeviceInformation;
        private DevExpress.XtraLayout.LayoutControlItem layoutDeviceSerial;
        private DevExpress.XtraLayout.LayoutControlItem layoutFirmwareBuild;
        private DevExpress.XtraLayout.LayoutControlItem layoutTestFacility;
        private DevExpress.XtraLayout.LayoutControlItem layoutLocation;
        private DevExpress.XtraLayout.LayoutControlItem layoutProbeSerial;
        private DevExpress.XtraLayout.LayoutControlItem layoutProbeCalibrationDate;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private LabelControl threshold;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupTestDetails;
        private DevExpress.XtraGauges.Win.Gauges.State.StateIndicatorComponent stateIndicatorComponent2;

        private DevExpress.XtraTab.XtraTabPage tabComments;
        private System.Windows.Forms.DataVisualization.Charting.Chart ustResultChart;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraTab.XtraTabPage tabResultTable;
        /// <summary>
        /// Caption item for the threshold label; UpdateTestDetails replaces its text for the Nva
        /// and Freiburger tests.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem layoutLevel;
        /// <summary>
        /// Grid on the result-table tab. Its only view is gridView1, whose columns and rows
        /// PopulateResultGrid rebuilds.
        /// </summary>
        private GridControl gridControl1;
        private GridView gridView1;
        private LabelControl voiceHearingLevel;
        private LabelControl wordUnderstandingLevel;
        /// <summary>
        /// Caption items for the word-understanding and voice-hearing labels, renamed in the same
        /// two cases as the threshold caption.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem layoutWordUnderstandingLevel;
        private DevExpress.XtraLayout.LayoutControlItem layoutVoiceHearingLevel;



        /// <summary>
        /// Creates and sets up the controls, taking most texts, sizes and fonts from this type's
        /// resources through ApplyResources. Every control is wrapped in BeginInit or SuspendLayout
        /// before it is set up and in EndInit or ResumeLayout afterwards, so layout is computed
        /// with all settings in place. The result layout has a 30-high top row with the ear images
        /// at either end and the header between them, the chart below it from y 30 with a height of
        /// 169, and the group of three level texts from y 199.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UstTestViewer));
            DevExpress.XtraGauges.Core.Model.IndicatorState indicatorState3 = new DevExpress.XtraGauges.Core.Model.IndicatorState();
            DevExpress.XtraGauges.Core.Model.IndicatorState indicatorState4 = new DevExpress.XtraGauges.Core.Model.IndicatorState();
            this.TestLayout = new DevExpress.XtraLayout.LayoutControl();
            this.voiceHearingLevel = new DevExpress.XtraEditors.LabelControl();
            this.wordUnderstandingLevel = new DevExpress.XtraEditors.LabelControl();
            this.ustResultChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this._leftEarImage = new DevExpress.XtraEditors.PictureEdit();
            this._rightEarImage = new DevExpress.XtraEditors.PictureEdit();
            this.threshold = new DevExpress.XtraEditors.LabelControl();
            this.TestResultHeader = new DevExpress.XtraEditors.LabelControl();
            this.layoutGroupTestResultViewer = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemLeftEar = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemTestResultHeader = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemRightEar = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutGroupTestDetails = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutLevel = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutWordUnderstandingLevel = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutVoiceHearingLevel = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.TestInformation = new DevExpress.XtraTab.XtraTabControl();
            this.tabTestResult = new DevExpress.XtraTab.XtraTabPage();
            this.tabResultTable = new DevExpress.XtraTab.XtraTabPage();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.tabDeviceInformation = new DevExpress.XtraTab.XtraTabPage();
            this.tabComments = new DevExpress.XtraTab.XtraTabPage();
            this.layoutDeviceSerial = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutFirmwareBuild = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutTestFacility = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutLocation = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutProbeSerial = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutProbeCalibrationDate = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.stateIndicatorComponent2 = new DevExpress.XtraGauges.Win.Gauges.State.StateIndicatorComponent();
            ((System.ComponentModel.ISupportInitialize)(this.TestLayout)).BeginInit();
            this.TestLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ustResultChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._leftEarImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._rightEarImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupTestResultViewer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemLeftEar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTestResultHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemRightEar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupTestDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutWordUnderstandingLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutVoiceHearingLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TestInformation)).BeginInit();
            this.TestInformation.SuspendLayout();
            this.tabTestResult.SuspendLayout();
            this.tabResultTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDeviceSerial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutFirmwareBuild)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutTestFacility)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutLocation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProbeSerial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProbeCalibrationDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stateIndicatorComponent2)).BeginInit();
            this.SuspendLayout();
            // 
            // TestLayout
            // 
            this.TestLayout.AllowCustomizationMenu = false;
            this.TestLayout.Controls.Add(this.voiceHearingLevel);
            this.TestLayout.Controls.Add(this.wordUnderstandingLevel);
            this.TestLayout.Controls.Add(this.ustResultChart);
            this.TestLayout.Controls.Add(this._leftEarImage);
            this.TestLayout.Controls.Add(this._rightEarImage);
            this.TestLayout.Controls.Add(this.threshold);
            this.TestLayout.Controls.Add(this.TestResultHeader);
            resources.ApplyResources(this.TestLayout, "TestLayout");
            this.TestLayout.Name = "TestLayout";
            this.TestLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(392, 101, 490, 565);
            this.TestLayout.Root = this.layoutGroupTestResultViewer;
            // 
            // voiceHearingLevel
            // 
            resources.ApplyResources(this.voiceHearingLevel, "voiceHearingLevel");
            this.voiceHearingLevel.Name = "voiceHearingLevel";
            this.voiceHearingLevel.StyleController = this.TestLayout;
            // 
            // wordUnderstandingLevel
            // 
            resources.ApplyResources(this.wordUnderstandingLevel, "wordUnderstandingLevel");
            this.wordUnderstandingLevel.Name = "wordUnderstandingLevel";
            this.wordUnderstandingLevel.StyleController = this.TestLayout;
            // 
            // ustResultChart
            // 
            resources.ApplyResources(this.ustResultChart, "ustResultChart");
            this.ustResultChart.Name = "ustResultChart";
            // 
            // _leftEarImage
            // 
            resources.ApplyResources(this._leftEarImage, "_leftEarImage");
            this._leftEarImage.Name = "_leftEarImage";
            this._leftEarImage.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_leftEarImage.Properties.Appearance.BackColor")));
            this._leftEarImage.Properties.Appearance.Options.UseBackColor = true;
            this._leftEarImage.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._leftEarImage.StyleController = this.TestLayout;
            // 
            // _rightEarImage
            // 
            resources.ApplyResources(this._rightEarImage, "_rightEarImage");
            this._rightEarImage.Name = "_rightEarImage";
            this._rightEarImage.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_rightEarImage.Properties.Appearance.BackColor")));
            this._rightEarImage.Properties.Appearance.Options.UseBackColor = true;
            this._rightEarImage.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._rightEarImage.StyleController = this.TestLayout;
            // 
            // threshold
            // 
            resources.ApplyResources(this.threshold, "threshold");
            this.threshold.Name = "threshold";
            this.threshold.StyleController = this.TestLayout;
            // 
            // TestResultHeader
            // 
            this.TestResultHeader.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("TestResultHeader.Appearance.Font")));
            this.TestResultHeader.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.TestResultHeader.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.TestResultHeader, "TestResultHeader");
            this.TestResultHeader.Name = "TestResultHeader";
            this.TestResultHeader.StyleController = this.TestLayout;
            // 
            // layoutGroupTestResultViewer
            // 
            this.layoutGroupTestResultViewer.AppearanceGroup.BackColor = ((System.Drawing.Color)(resources.GetObject("layoutGroupTestResultViewer.AppearanceGroup.BackColor")));
            this.layoutGroupTestResultViewer.AppearanceGroup.BackColor2 = ((System.Drawing.Color)(resources.GetObject("layoutGroupTestResultViewer.AppearanceGroup.BackColor2")));
            this.layoutGroupTestResultViewer.AppearanceGroup.Options.UseBackColor = true;
            resources.ApplyResources(this.layoutGroupTestResultViewer, "layoutGroupTestResultViewer");
            this.layoutGroupTestResultViewer.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutGroupTestResultViewer.GroupBordersVisible = false;
            this.layoutGroupTestResultViewer.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemLeftEar,
            this.layoutItemTestResultHeader,
            this.layoutItemRightEar,
            this.layoutGroupTestDetails,
            this.layoutControlItem4});
            this.layoutGroupTestResultViewer.Location = new System.Drawing.Point(0, 0);
            this.layoutGroupTestResultViewer.Name = "Root";
            this.layoutGroupTestResultViewer.Size = new System.Drawing.Size(349, 313);
            this.layoutGroupTestResultViewer.TextVisible = false;
            // 
            // layoutItemLeftEar
            // 
            this.layoutItemLeftEar.Control = this._rightEarImage;
            resources.ApplyResources(this.layoutItemLeftEar, "layoutItemLeftEar");
            this.layoutItemLeftEar.Location = new System.Drawing.Point(0, 0);
            this.layoutItemLeftEar.Name = "layoutControlItem1";
            this.layoutItemLeftEar.Size = new System.Drawing.Size(32, 30);
            this.layoutItemLeftEar.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemLeftEar.TextToControlDistance = 0;
            this.layoutItemLeftEar.TextVisible = false;
            // 
            // layoutItemTestResultHeader
            // 
            this.layoutItemTestResultHeader.Control = this.TestResultHeader;
            resources.ApplyResources(this.layoutItemTestResultHeader, "layoutItemTestResultHeader");
            this.layoutItemTestResultHeader.Location = new System.Drawing.Point(32, 0);
            this.layoutItemTestResultHeader.MaxSize = new System.Drawing.Size(0, 30);
            this.layoutItemTestResultHeader.MinSize = new System.Drawing.Size(14, 30);
            this.layoutItemTestResultHeader.Name = "layoutControlItem2";
            this.layoutItemTestResultHeader.Size = new System.Drawing.Size(265, 30);
            this.layoutItemTestResultHeader.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemTestResultHeader.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemTestResultHeader.TextToControlDistance = 0;
            this.layoutItemTestResultHeader.TextVisible = false;
            // 
            // layoutItemRightEar
            // 
            this.layoutItemRightEar.Control = this._leftEarImage;
            resources.ApplyResources(this.layoutItemRightEar, "layoutItemRightEar");
            this.layoutItemRightEar.Location = new System.Drawing.Point(297, 0);
            this.layoutItemRightEar.Name = "layoutControlItem3";
            this.layoutItemRightEar.Size = new System.Drawing.Size(32, 30);
            this.layoutItemRightEar.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemRightEar.TextToControlDistance = 0;
            this.layoutItemRightEar.TextVisible = false;
            // 
            // layoutGroupTestDetails
            // 
            resources.ApplyResources(this.layoutGroupTestDetails, "layoutGroupTestDetails");
            this.layoutGroupTestDetails.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutLevel,
            this.layoutWordUnderstandingLevel,
            this.layoutVoiceHearingLevel});
            this.layoutGroupTestDetails.Location = new System.Drawing.Point(0, 199);
            this.layoutGroupTestDetails.Name = "layoutGroupTestDetails";
            this.layoutGroupTestDetails.Size = new System.Drawing.Size(329, 94);
            // 
            // layoutLevel
            // 
            this.layoutLevel.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutLevel.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutLevel.Control = this.threshold;
            resources.ApplyResources(this.layoutLevel, "layoutLevel");
            this.layoutLevel.Location = new System.Drawing.Point(0, 0);
            this.layoutLevel.Name = "layoutLevel";
            this.layoutLevel.Size = new System.Drawing.Size(305, 17);
            this.layoutLevel.TextSize = new System.Drawing.Size(131, 13);
            // 
            // layoutWordUnderstandingLevel
            // 
            this.layoutWordUnderstandingLevel.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutWordUnderstandingLevel.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutWordUnderstandingLevel.Control = this.wordUnderstandingLevel;
            resources.ApplyResources(this.layoutWordUnderstandingLevel, "layoutWordUnderstandingLevel");
            this.layoutWordUnderstandingLevel.Location = new System.Drawing.Point(0, 34);
            this.layoutWordUnderstandingLevel.Name = "layoutWordUnderstandingLevel";
            this.layoutWordUnderstandingLevel.Size = new System.Drawing.Size(305, 17);
            this.layoutWordUnderstandingLevel.TextSize = new System.Drawing.Size(131, 13);
            // 
            // layoutVoiceHearingLevel
            // 
            this.layoutVoiceHearingLevel.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutVoiceHearingLevel.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutVoiceHearingLevel.Control = this.voiceHearingLevel;
            resources.ApplyResources(this.layoutVoiceHearingLevel, "layoutVoiceHearingLevel");
            this.layoutVoiceHearingLevel.Location = new System.Drawing.Point(0, 17);
            this.layoutVoiceHearingLevel.Name = "layoutVoiceHearingLevel";
            this.layoutVoiceHearingLevel.Size = new System.Drawing.Size(305, 17);
            this.layoutVoiceHearingLevel.TextSize = new System.Drawing.Size(131, 13);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.ustResultChart;
            resources.ApplyResources(this.layoutControlItem4, "layoutControlItem4");
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 30);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(329, 169);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextToControlDistance = 0;
            this.layoutControlItem4.TextVisible = false;
            // 
            // TestInformation
            // 
            resources.ApplyResources(this.TestInformation, "TestInformation");
            this.TestInformation.Name = "TestInformation";
            this.TestInformation.SelectedTabPage = this.tabTestResult;
            this.TestInformation.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabTestResult,
            this.tabResultTable,
            this.tabDeviceInformation,
            this.tabComments});
            // 
            // tabTestResult
            // 
            this.tabTestResult.Controls.Add(this.TestLayout);
            this.tabTestResult.Name = "tabTestResult";
            resources.ApplyResources(this.tabTestResult, "tabTestResult");
            // 
            // tabResultTable
            // 
            this.tabResultTable.Controls.Add(this.gridControl1);
            this.tabResultTable.Name = "tabResultTable";
            resources.ApplyResources(this.tabResultTable, "tabResultTable");
            // 
            // gridControl1
            // 
            resources.ApplyResources(this.gridControl1, "gridControl1");
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            // 
            // tabDeviceInformation
            // 
            this.tabDeviceInformation.Name = "tabDeviceInformation";
            resources.ApplyResources(this.tabDeviceInformation, "tabDeviceInformation");
            // 
            // tabComments
            // 
            this.tabComments.Name = "tabComments";
            resources.ApplyResources(this.tabComments, "tabComments");
            // 
            // layoutDeviceSerial
            // 
            resources.ApplyResources(this.layoutDeviceSerial, "layoutDeviceSerial");
            this.layoutDeviceSerial.Location = new System.Drawing.Point(0, 30);
            this.layoutDeviceSerial.Name = "layoutDeviceSerial";
            this.layoutDeviceSerial.Size = new System.Drawing.Size(328, 17);
            this.layoutDeviceSerial.TextSize = new System.Drawing.Size(112, 13);
            this.layoutDeviceSerial.TextToControlDistance = 5;
            // 
            // layoutFirmwareBuild
            // 
            resources.ApplyResources(this.layoutFirmwareBuild, "layoutFirmwareBuild");
            this.layoutFirmwareBuild.Location = new System.Drawing.Point(0, 47);
            this.layoutFirmwareBuild.Name = "layoutFirmwareBuild";
            this.layoutFirmwareBuild.Size = new System.Drawing.Size(328, 17);
            this.layoutFirmwareBuild.TextSize = new System.Drawing.Size(112, 13);
            this.layoutFirmwareBuild.TextToControlDistance = 5;
            // 
            // layoutTestFacility
            // 
            resources.ApplyResources(this.layoutTestFacility, "layoutTestFacility");
            this.layoutTestFacility.Location = new System.Drawing.Point(0, 64);
            this.layoutTestFacility.Name = "layoutTestFacility";
            this.layoutTestFacility.Size = new System.Drawing.Size(328, 17);
            this.layoutTestFacility.TextSize = new System.Drawing.Size(112, 13);
            this.layoutTestFacility.TextToControlDistance = 5;
            // 
            // layoutLocation
            // 
            resources.ApplyResources(this.layoutLocation, "layoutLocation");
            this.layoutLocation.Location = new System.Drawing.Point(0, 81);
            this.layoutLocation.Name = "layoutLocation";
            this.layoutLocation.Size = new System.Drawing.Size(328, 17);
            this.layoutLocation.TextSize = new System.Drawing.Size(112, 13);
            this.layoutLocation.TextToControlDistance = 5;
            // 
            // layoutProbeSerial
            // 
            resources.ApplyResources(this.layoutProbeSerial, "layoutProbeSerial");
            this.layoutProbeSerial.Location = new System.Drawing.Point(0, 98);
            this.layoutProbeSerial.Name = "layoutProbeSerial";
            this.layoutProbeSerial.Size = new System.Drawing.Size(328, 17);
            this.layoutProbeSerial.TextSize = new System.Drawing.Size(112, 13);
            this.layoutProbeSerial.TextToControlDistance = 5;
            // 
            // layoutProbeCalibrationDate
            // 
            resources.ApplyResources(this.layoutProbeCalibrationDate, "layoutProbeCalibrationDate");
            this.layoutProbeCalibrationDate.Location = new System.Drawing.Point(0, 115);
            this.layoutProbeCalibrationDate.Name = "layoutProbeCalibrationDate";
            this.layoutProbeCalibrationDate.Size = new System.Drawing.Size(328, 17);
            this.layoutProbeCalibrationDate.TextSize = new System.Drawing.Size(112, 13);
            this.layoutProbeCalibrationDate.TextToControlDistance = 5;
            // 
            // layoutControlItem1
            // 
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 30);
            this.layoutControlItem1.Name = "layoutDeviceSerial";
            this.layoutControlItem1.Size = new System.Drawing.Size(328, 17);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(112, 13);
            this.layoutControlItem1.TextToControlDistance = 5;
            // 
            // layoutControlItem2
            // 
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 30);
            this.layoutControlItem2.Name = "layoutDeviceSerial";
            this.layoutControlItem2.Size = new System.Drawing.Size(328, 17);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(112, 13);
            this.layoutControlItem2.TextToControlDistance = 5;
            // 
            // stateIndicatorComponent2
            // 
            this.stateIndicatorComponent2.Center = new DevExpress.XtraGauges.Core.Base.PointF2D(125F, 40F);
            this.stateIndicatorComponent2.Name = "responseIndicator_Indicator1";
            this.stateIndicatorComponent2.Size = new System.Drawing.SizeF(75F, 75F);
            this.stateIndicatorComponent2.StateIndex = 0;
            indicatorState3.Name = "Off";
            indicatorState3.ShapeType = DevExpress.XtraGauges.Core.Model.StateIndicatorShapeType.Circle_9;
            indicatorState4.Name = "On";
            indicatorState4.ShapeType = DevExpress.XtraGauges.Core.Model.StateIndicatorShapeType.Check;
            this.stateIndicatorComponent2.States.AddRange(new DevExpress.XtraGauges.Core.Model.IIndicatorState[] {
            indicatorState3,
            indicatorState4});
            // 
            // UstTestViewer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TestInformation);
            this.DoubleBuffered = true;
            this.Name = "UstTestViewer";
            ((System.ComponentModel.ISupportInitialize)(this.TestLayout)).EndInit();
            this.TestLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ustResultChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._leftEarImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._rightEarImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupTestResultViewer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemLeftEar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTestResultHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemRightEar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupTestDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutWordUnderstandingLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutVoiceHearingLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TestInformation)).EndInit();
            this.TestInformation.ResumeLayout(false);
            this.tabTestResult.ResumeLayout(false);
            this.tabResultTable.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDeviceSerial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutFirmwareBuild)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutTestFacility)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutLocation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProbeSerial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProbeCalibrationDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stateIndicatorComponent2)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
