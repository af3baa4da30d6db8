/*
 * Shows a grid of ABR trace rows from a view model and turns the user's edits in that grid into
 * view-model commands. The view model's PropertyChanged drives the grid: a new UiDetailData
 * rebinds the grid and resets columns and the result label, and a new FocusedAbrTraceNumber moves
 * the focused row. Toggling visibility, editing a label, picking a style or moving between rows
 * calls the matching command once CanExecute passes. The _processingViewModelChanges flag is set
 * while view-model changes are applied, and the focus and visibility handlers ignore grid events
 * while it is set. Style choices show preview bitmaps that are drawn once from the chart marker
 * map and shared by all instances.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Input;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using QuareVel.AudiologyTestManagement.Contracts.Services;
using QuareVel.AudiologyTestManagement.Extensions.Abr;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Abr;
using QuareVel.Infrastructure.Annotations;
using QuareVel.TestViewer.Abr.Services;
using QuareVel.TestViewer.Abr.Viewer.UiData;
using QuareVel.TestViewer.Common.WindowsForms.Common.Helpers;
using QuareVel.TestViewer.Common.WindowsForms.Resources;
using QuareVel.UserInterface.WindowsForms.Extensions;
using MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle;

#endregion

namespace QuareVel.TestViewer.Abr.Viewer.AbrDetailsViewer
{
    /// <summary>
    ///     Describes ABR detail information.
    ///     Contains elements:
    ///     1) List of test elements.
    /// </summary>
    [ToolboxItem(false)]
    public partial class AbrDetailsInformationView : UserControl
    {
        /// <summary>
        /// Supplies the rows, the focused trace and the commands. It stays null when the view is
        /// built through the designer constructor, which is why several handlers check it.
        /// </summary>
        private readonly AbrViewModel _viewModel;

        /// <summary>
        /// Gives the display text of a quick test's result for the label under the grid.
        /// </summary>
        private readonly IProvideTestResultTextService _testResultTextService;

        /// <summary>
        /// Shared by OnViewModelPropertyChanged, which sets and clears it, and by the focus and
        /// visibility handlers, which return early while it is true.
        /// </summary>
        private bool _processingViewModelChanges = false;

        /// <summary>
        /// Label text captured when a label cell editor gains focus. OnTraceLabelLeave compares it
        /// with the text on leave to decide whether an edit happened.
        /// </summary>
        private string _textEditEnter;

        /// <summary>
        /// Designer captions of the level and averages columns. UpdateDetailData restores them
        /// after a test that needed the rate or reject captions.
        /// </summary>
        private readonly string _defaultLevelCaption;

        private readonly string _defaultAveragesCaption;

        internal AbrDetailsInformationView()
        {
            InitializeComponent();

            // Read right after InitializeComponent, so these hold the designer values before any
            // refresh has changed them.
            _defaultLevelCaption = levelColumn.Caption;
            _defaultAveragesCaption = averagesColumn.Caption;

            gridView1.PopupMenuShowing += DevExpressGridViewHelper.PopupMenuShowing;

            // Columns are fixed in place and cannot be hidden by the user. Visibility is set only
            // by UpdateDetailData.
            foreach (var o in gridView1.Columns)
            {
                if (o is GridColumn c)
                {
                    c.OptionsColumn.AllowMove = false;
                    c.OptionsColumn.AllowShowHide = false;
                }
            }

            // The first read of StyleBitmapMapper.Value below draws every preview bitmap. Later
            // views reuse the same bitmaps and only build their own image collection.
            var imagecollection = new ImageCollection { ImageSize = new Size(60, 20) };
            var mapper = StyleBitmapMapper.Value;
            var itemcollection = repositoryItemImageComboBox1.Items;

            // Keys are sorted so the dropdown lists styles in ascending key order. Each item's
            // value is the style key and its image index is its position, which matches the order
            // the images are added in.
            var keys = mapper.Keys.OrderBy(i => i).ToList();

            int j = 0;
            foreach (var i in keys)
            {
                imagecollection.AddImage(mapper[i]);
                // Example: keys 5, 0 and 3 sort to 0, 3, 5 and give the items (0, image 0), (3,
                // image 1) and (5, image 2).
                itemcollection.Add(new ImageComboBoxItem(null, i, j++));
            }

            repositoryItemImageComboBox1.SmallImages = imagecollection;

            // Highlights the whole focused row rather than a single cell.
            gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridView1.FocusedRowChanged += OnFocusedRowChanged;
            gridControl1.Load += OnGridControlLoaded;

            // Each of these editor events turns one user edit in a grid cell into a view-model
            // command.
            repositoryItemCheckEditIsVisisble.EditValueChanged += OnAbrTraceVisibilityChanged;
            repositoryItemTextEdit1.Enter += OnTraceLabelEnter;
            repositoryItemTextEdit1.Leave += OnTraceLabelLeave;
            repositoryItemImageComboBox1.EditValueChanged += ImageComboValueChanged;
        }

        public AbrDetailsInformationView(
            [NotNull] AbrViewModel viewModel,
            IProvideTestResultTextService testResultTextService)
            : this()
        {
            // Both services are required. The parameterless constructor exists only for the
            // designer.
            if (viewModel == null) throw new ArgumentNullException(nameof(viewModel));
            if (testResultTextService == null) throw new ArgumentNullException(nameof(testResultTextService));

            _viewModel = viewModel;
            _testResultTextService = testResultTextService;

            // From here on, view-model changes reach the grid only through this handler.
            _viewModel.PropertyChanged += OnViewModelPropertyChanged;
        }

        private void OnGridControlLoaded(object sender, EventArgs e)
        {
            // Applies the view model's focused trace once the grid has loaded, because the grid
            // may have no rows to focus before that.
            HighlightRowByTraceNumber(_viewModel.FocusedAbrTraceNumber);
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e is null)
            {
                return;
            }
            try
            {
                // The flag is raised before the branch so that grid events fired while the view
                // follows the view model (focus moves, rebinding) are not sent back as commands.
                // The early return below still reaches the finally block, so the flag is always
                // cleared.
                _processingViewModelChanges = true;
                // Property names are matched as literal strings, so any other property change is
                // ignored apart from setting and clearing the flag.
                if (e.PropertyName == "FocusedAbrTraceNumber")
                {
                    this.InvokeIfRequired(() => HighlightRowByTraceNumber(_viewModel.FocusedAbrTraceNumber));
                    return;
                }

                if (e.PropertyName == "UiDetailData")
                {
                    // must use "Invoke"(not "BeginInvoke") to update data immediately.
                    this.InvokeIfRequired(UpdateDetailData);
                }
            }
            finally
            {
                _processingViewModelChanges = false;
            }
        }

        private void OnAbrTraceVisibilityChanged(object sender, EventArgs e)
        {
            // Skips visibility changes raised while the grid is being refreshed from the view
            // model, so that rebinding is not echoed back as a user edit.
            if (_processingViewModelChanges)
            {
                return;
            }
            // Only the checked state is passed. The command gets no row, so which trace it applies
            // to is decided by the view model.
            if (sender is CheckEdit checkEdit
                && _viewModel != null)
            {
                var command = _viewModel.SetAbrTraceNumberVisibleCommand;
                // Example: unticking a cell sends false, but only if CanExecute(false) returns
                // true; otherwise the edit stays in the grid alone.
                if (command.CanExecute(checkEdit.Checked))
                {
                    command.Execute(checkEdit.Checked);
                }
            }
        }

        private static string GetTextEditText(object sender)
        {
            // Gives null when the sender is not a TextEdit, which OnTraceLabelLeave then treats
            // like any other text value.
            TextEdit textEdit = sender as TextEdit;
            return textEdit?.Text;
        }

        /// <summary>
        /// The trace style chosen in the image combo box; null when none is chosen.
        /// </summary>
        private static int? GetComboValue(object sender)
        {
            // A boxed int comes back as its value. Null, or an edit value of any other type, gives
            // null.
            return (sender as BaseEdit)?.EditValue as int?;
        }

        private void OnTraceLabelEnter(object sender, EventArgs e)
        {
            _textEditEnter = GetTextEditText(sender);
        }

        private void OnTraceLabelLeave(object sender, EventArgs e)
        {
            var newText = GetTextEditText(sender);
            // The ordinal comparison treats a change of case alone as an edit. When the text is
            // the same as on entry, including both null, no command is sent.
            if (string.Equals(_textEditEnter, newText, StringComparison.Ordinal))
            {
                // no change
                return;
            }

            if (_viewModel != null)
            {
                var command = _viewModel.SetAbrTraceLabelCommand;
                if (command.CanExecute(newText))
                {
                    // Example: entering "Wave" and leaving with "wave" sends "wave". Leaving with
                    // "Wave" unchanged sends nothing.
                    command.Execute(newText);
                }
            }
        }

        /// <summary>
        /// Runs on every value change of the style combo, not when the editor is left, so each pick
        /// is sent at once.
        /// </summary>
        private void ImageComboValueChanged(object sender, EventArgs e)
        {
            if (_viewModel is null)
            {
                return;
            }

            var styleValue = GetComboValue(sender);
            // When the combo yields no style value, no command is sent.
            if (!styleValue.HasValue)
            {
                return;
            }

            var command = _viewModel.SetAbrTraceStyleCommand;
            if (command.CanExecute(styleValue.Value))
            {
                command.Execute(styleValue.Value);
            }
        }

        private void OnFocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            if (e is null || _processingViewModelChanges)
            {
                return;
            }

            // Both handles must be valid, so a focus change coming from no row (such as the first
            // focus after binding) is not sent to the view model. Only a move between two real
            // rows counts as a user choice.
            if (gridView1.IsValidRowHandle(e.FocusedRowHandle)
                && gridView1.IsValidRowHandle(e.PrevFocusedRowHandle))
            {
                // GetRow returns the bound row object. A row of any other type is skipped without
                // a command.
                var row = gridView1.GetRow(e.FocusedRowHandle) as AbrDetailsUiData;
                if (row != null
                    && _viewModel.ChangeFocusedAbrTraceNumberCommand.CanExecute(row.TraceNumber))
                {
                    _viewModel.ChangeFocusedAbrTraceNumberCommand.Execute(row.TraceNumber);
                }
            }
        }

        /// <summary>
        /// Built once, on first use, and shared by every instance of the view.
        /// </summary>
        private static readonly Lazy<StyleBitmapMap> StyleBitmapMapper = new Lazy<StyleBitmapMap>(CreateStyleMapper);

        /// <summary>
        /// Maps a style key to its preview bitmap. The keys come from
        /// AbrChartDataProviderService.MarkerMap and are also the values stored in the combo items.
        /// </summary>
        internal class StyleBitmapMap : Dictionary<int, Bitmap>
        {
        }

        /// <summary>
        /// Draws one preview bitmap per marker style key: a black horizontal line through three
        /// points with a large marker on the middle point. One chart is reused, and only the middle
        /// marker's style changes between images.
        /// </summary>
        private static StyleBitmapMap CreateStyleMapper()
        {
            var map = new StyleBitmapMap();

            // The chart is never shown. It is used only to render the preview bitmaps.
            var chart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            var series = new System.Windows.Forms.DataVisualization.Charting.Series
            {
                ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line,
                Color = Color.Black,
                BorderWidth = 6
            };

            // The points at x = 0, 2 and 4, all at y = 0, make the horizontal line. Only the
            // middle point carries a marker.
            series.Points.AddXY(0, 0);
            var middlePoint = new System.Windows.Forms.DataVisualization.Charting.DataPoint(2, 0)
            {
                MarkerSize = 40
            };
            series.Points.Add(middlePoint);
            series.Points.AddXY(4, 0);

            var chartArea = chart.ChartAreas.Add("test");
            chartArea.Visible = true;

            var yaxis = chartArea.AxisY;
            // With the Y range -10 to 10, the line at y = 0 sits in the vertical middle of the
            // image.
            yaxis.Minimum = -10;
            yaxis.Maximum = 10;
            yaxis.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.False;
            var xaxis = chartArea.AxisX;
            // With 0.2 of margin on each side of the 0 to 4 range, the line ends are not cut off
            // at the image edge.
            xaxis.Minimum = -0.2;
            xaxis.Maximum = 4.2;
            xaxis.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.False;

            chart.Series.Add(series);

            // Each bitmap and the chart are both 320 by 80, so the drawn chart fills the whole
            // image.
            var rect = new Rectangle(0, 0, 320, 80);

            foreach (var firstTuple in AbrChartDataProviderService.MarkerMap.Value)
            {
                var key = firstTuple.Key;
                MarkerStyle style = firstTuple.Value;
                // Because the same DataPoint is reused, changing its style is all that differs
                // between draws.
                middlePoint.MarkerStyle = style;
                var bmp = new Bitmap(320, 80);
                chart.Width = 320;
                chart.Height = 80;
                chart.DrawToBitmap(bmp, rect);
                // Clears the chart background so that only the line and the marker show in the
                // combo cell.
                bmp.MakeTransparent();
                // The indexer stores the bitmap, so a key that comes up again replaces its earlier
                // image.
                map[key] = bmp;
            }

            return map;
        }

        #region Methods

        private void UpdateDetailData()
        {
            if (_viewModel is null)
            {
                return;
            }
            try
            {
                // Layout is resumed in the finally block, so an exception while binding does not
                // leave the control suspended.
                SuspendLayout();

                var curUiData = _viewModel.UiDetailData;
                var entity = _viewModel.AbrTestEntity;
                // With no entity, both flags are false, so the mask, label and style columns stay
                // visible and the result label stays hidden.
                bool isQuickAbr = entity?.IsQuickAbr() == true;
                bool isECochG = entity?.IsECochG() == true;
                AudiologyTestResultDetail? testResult = entity?.TestResult;
                // When the RateMode option is on, the level column is retitled as rate.
                var hideMaskingLevel = TestHelper.IsAbrOptionEnabled(entity?.Options, AbrOptions.RateMode);
                // The averages column is retitled whenever the entity carries a rejected-frames
                // list, even an empty one.
                bool showAverageReject = _viewModel.AbrTestEntity?.AbrRejectedFramesList != null;

                // A fresh BindingContext gives the grid its own position over the list instead of
                // sharing it with other controls bound to the same data.
                gridControl1.BindingContext = new BindingContext();
                // Setting the data source can raise focus events. The calling handler has already
                // set the flag, so these are not sent back as commands.
                gridControl1.DataSource = curUiData;
                if (hideMaskingLevel)
                {
                    gridView1.Columns.ColumnByName("levelColumn").Caption = AbrViewerResources.AbrQuickViewer_Rate;
                }
                else
                {
                    gridView1.Columns.ColumnByName("levelColumn").Caption = _defaultLevelCaption;
                }
                if (showAverageReject)
                {
                    gridView1.Columns.ColumnByName("averagesColumn").Caption = AbrViewerResources.Abr_AveragesReject;
                }
                else
                {
                    gridView1.Columns.ColumnByName("averagesColumn").Caption = _defaultAveragesCaption;
                }

                // Example: a quick ABR hides the mask, label and style columns. An ECochG test
                // keeps the mask column but hides the label and style columns. Any other test
                // shows all three.
                gridView1.Columns.ColumnByName("maskColumn").Visible = !isQuickAbr;
                gridView1.Columns.ColumnByName("labelColumn").Visible = !(isQuickAbr || isECochG);
                gridView1.Columns.ColumnByName("traceStyleColumn").Visible = !(isQuickAbr || isECochG);

                // The result label is cleared on every refresh so an earlier result does not stay
                // on screen when the current test has none.
                testResultLabel.Visible = false;
                testResultLabel.Text = null;
                testResultLabel.Appearance.Image = null;
                // The label is filled and shown only for a quick ABR that has a result. Other
                // tests keep the cleared, hidden label.
                if (isQuickAbr && testResult.HasValue)
                {
                    testResultLabel.Text = _testResultTextService.GetCommonTestResultName(testResult);
                    switch (testResult)
                    {
                        case AudiologyTestResultDetail.Pass:
                            testResultLabel.Appearance.Image = AppResources.TestResultPass;
                            break;
                        case AudiologyTestResultDetail.Referred:
                            testResultLabel.Appearance.Image = AppResources.TestResultRefer;
                            break;
                        // Any result other than Pass or Refer shows the skipped image.
                        default:
                            testResultLabel.Appearance.Image = AppResources.TestResultSkipped;
                            break;
                    }

                    testResultLabel.Visible = true;
                }
            }
            finally
            {
                ResumeLayout();
            }
        }

        /// <summary>
        /// Called from the view-model handler, where the flag is set so that the focus move is not
        /// echoed back, and from grid load, where the flag is clear.
        /// </summary>
        private void HighlightRowByTraceNumber(int? traceNumber)
        {
            if (!traceNumber.HasValue)
            {
                return;
            }

            // Only the first row with a matching trace number is focused. A null trace number, or
            // one not in the grid, leaves the focus where it is.
            for (int i = 0; i < gridView1.RowCount; i++)
            {
                if (gridView1.IsValidRowHandle(i)
                    && gridView1.GetRow(i) is AbrDetailsUiData row
                    && row.TraceNumber == traceNumber)
                {
                    // Setting FocusedRowHandle raises FocusedRowChanged, which OnFocusedRowChanged
                    // filters by the flag and by the previous row handle.
                    gridView1.FocusedRowHandle = i;
                    break;
                }
            }
        }

        #endregion

        #region Component Designer generated code

        private IContainer components = null;
        private LayoutControl layoutControl1;
        private LayoutControlGroup layoutControlGroup1;
        private GridControl gridControl1;
        private LayoutControlItem layoutControlItem1;
        private GridView gridView1;
        private GridColumn levelColumn;
        private GridColumn impedanceWhiteColumn;
        private GridColumn impedanceRedColumn;
        private GridColumn averagesColumn;
        private GridColumn noiseColumn;
        private GridColumn maskColumn;
        private GridColumn criterionColumn;
        private LabelControl testResultLabel;
        private LayoutControlItem layoutControlItem12;
        private GridColumn isVisibleColumn;
        /// <summary>
        /// The check editor for the IsVisible column; its value changes go to
        /// OnAbrTraceVisibilityChanged.
        /// </summary>
        private RepositoryItemCheckEdit repositoryItemCheckEditIsVisisble;
        private GridColumn labelColumn;
        /// <summary>
        /// The editor for trace labels; InitializeComponent limits it to seven characters, so
        /// longer labels cannot be typed.
        /// </summary>
        private RepositoryItemTextEdit repositoryItemTextEdit1;
        private GridColumn traceStyleColumn;
        /// <summary>
        /// The editor for the trace style column; its items and images are filled in by the
        /// constructor, not here.
        /// </summary>
        private RepositoryItemImageComboBox repositoryItemImageComboBox1;

        /// <summary>
        /// Disposes the designer components container when the control is disposed from code.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the grid on top and the result label in a 23-pixel row beneath it. The ten
        /// columns are bound by field name to the row objects' properties. Only the visibility,
        /// label and style columns are left editable; every other column is read-only.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(AbrDetailsInformationView));
            layoutControl1 = new LayoutControl();
            testResultLabel = new LabelControl();
            gridControl1 = new GridControl();
            gridView1 = new GridView();
            isVisibleColumn = new GridColumn();
            repositoryItemCheckEditIsVisisble = new RepositoryItemCheckEdit();
            levelColumn = new GridColumn();
            labelColumn = new GridColumn();
            repositoryItemTextEdit1 = new RepositoryItemTextEdit();
            traceStyleColumn = new GridColumn();
            repositoryItemImageComboBox1 = new RepositoryItemImageComboBox();
            maskColumn = new GridColumn();
            impedanceWhiteColumn = new GridColumn();
            impedanceRedColumn = new GridColumn();
            averagesColumn = new GridColumn();
            noiseColumn = new GridColumn();
            criterionColumn = new GridColumn();
            layoutControlGroup1 = new LayoutControlGroup();
            layoutControlItem1 = new LayoutControlItem();
            layoutControlItem12 = new LayoutControlItem();
            ((ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((ISupportInitialize)gridControl1).BeginInit();
            ((ISupportInitialize)gridView1).BeginInit();
            ((ISupportInitialize)repositoryItemCheckEditIsVisisble).BeginInit();
            ((ISupportInitialize)repositoryItemTextEdit1).BeginInit();
            ((ISupportInitialize)repositoryItemImageComboBox1).BeginInit();
            ((ISupportInitialize)layoutControlGroup1).BeginInit();
            ((ISupportInitialize)layoutControlItem1).BeginInit();
            ((ISupportInitialize)layoutControlItem12).BeginInit();
            SuspendLayout();
            // 
            // layoutControl1
            // 
            layoutControl1.Controls.Add(testResultLabel);
            layoutControl1.Controls.Add(gridControl1);
            resources.ApplyResources(layoutControl1, "layoutControl1");
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(1586, 402, 250, 350);
            layoutControl1.Root = layoutControlGroup1;
            // 
            // testResultLabel
            // 
            testResultLabel.Appearance.Font = (Font)resources.GetObject("testResultLabel.Appearance.Font");
            testResultLabel.Appearance.ImageAlign = ContentAlignment.BottomLeft;
            testResultLabel.ImageAlignToText = ImageAlignToText.LeftBottom;
            resources.ApplyResources(testResultLabel, "testResultLabel");
            testResultLabel.Name = "testResultLabel";
            testResultLabel.StyleController = layoutControl1;
            // 
            // gridControl1
            // 
            resources.ApplyResources(gridControl1, "gridControl1");
            gridControl1.MainView = gridView1;
            gridControl1.Name = "gridControl1";
            gridControl1.RepositoryItems.AddRange(new RepositoryItem[]
            {
                repositoryItemCheckEditIsVisisble,
                repositoryItemTextEdit1,
                repositoryItemImageComboBox1
            });
            gridControl1.ViewCollection.AddRange(new BaseView[] { gridView1 });
            // 
            // gridView1
            // 
            gridView1.Columns.AddRange(new GridColumn[]
            {
                isVisibleColumn,
                levelColumn,
                labelColumn,
                traceStyleColumn,
                maskColumn,
                impedanceWhiteColumn,
                impedanceRedColumn,
                averagesColumn,
                noiseColumn,
                criterionColumn
            });
            gridView1.GridControl = gridControl1;
            gridView1.Name = "gridView1";
            gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // isVisibleColumn
            // 
            resources.ApplyResources(isVisibleColumn, "isVisibleColumn");
            isVisibleColumn.ColumnEdit = repositoryItemCheckEditIsVisisble;
            isVisibleColumn.FieldName = "IsVisible";
            isVisibleColumn.Name = "isVisibleColumn";
            isVisibleColumn.OptionsColumn.AllowGroup = DefaultBoolean.False;
            isVisibleColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
            isVisibleColumn.OptionsColumn.ShowCaption = false;
            isVisibleColumn.OptionsFilter.AllowAutoFilter = false;
            isVisibleColumn.OptionsFilter.AllowFilter = false;
            // 
            // repositoryItemCheckEditIsVisisble
            // 
            resources.ApplyResources(repositoryItemCheckEditIsVisisble, "repositoryItemCheckEditIsVisisble");
            repositoryItemCheckEditIsVisisble.Name = "repositoryItemCheckEditIsVisisble";
            // 
            // levelColumn
            // 
            levelColumn.AppearanceCell.Options.UseTextOptions = true;
            levelColumn.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            levelColumn.AppearanceHeader.Options.UseTextOptions = true;
            levelColumn.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            resources.ApplyResources(levelColumn, "levelColumn");
            levelColumn.FieldName = "DbValue";
            levelColumn.Name = "levelColumn";
            levelColumn.OptionsColumn.AllowEdit = false;
            levelColumn.OptionsColumn.AllowGroup = DefaultBoolean.False;
            levelColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
            levelColumn.OptionsFilter.AllowAutoFilter = false;
            levelColumn.OptionsFilter.AllowFilter = false;
            // 
            // labelColumn
            // 
            resources.ApplyResources(labelColumn, "labelColumn");
            labelColumn.ColumnEdit = repositoryItemTextEdit1;
            labelColumn.FieldName = "TraceLabel";
            labelColumn.Name = "labelColumn";
            labelColumn.OptionsColumn.AllowGroup = DefaultBoolean.False;
            labelColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
            labelColumn.OptionsFilter.AllowAutoFilter = false;
            labelColumn.OptionsFilter.AllowFilter = false;
            // 
            // repositoryItemTextEdit1
            // 
            resources.ApplyResources(repositoryItemTextEdit1, "repositoryItemTextEdit1");
            repositoryItemTextEdit1.MaxLength = 7;
            repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // traceStyleColumn
            // 
            resources.ApplyResources(traceStyleColumn, "traceStyleColumn");
            traceStyleColumn.ColumnEdit = repositoryItemImageComboBox1;
            traceStyleColumn.FieldName = "TraceStyle";
            traceStyleColumn.Name = "traceStyleColumn";
            traceStyleColumn.OptionsColumn.AllowGroup = DefaultBoolean.False;
            traceStyleColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
            traceStyleColumn.OptionsFilter.AllowAutoFilter = false;
            traceStyleColumn.OptionsFilter.AllowFilter = false;
            // 
            // repositoryItemImageComboBox1
            // 
            resources.ApplyResources(repositoryItemImageComboBox1, "repositoryItemImageComboBox1");
            repositoryItemImageComboBox1.Buttons.AddRange(new EditorButton[]
            {
                new EditorButton((ButtonPredefines)resources.GetObject("repositoryItemImageComboBox1.Buttons"))
            });
            repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
            // 
            // maskColumn
            // 
            maskColumn.AppearanceCell.Options.UseTextOptions = true;
            maskColumn.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            maskColumn.AppearanceHeader.Options.UseTextOptions = true;
            maskColumn.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            resources.ApplyResources(maskColumn, "maskColumn");
            maskColumn.FieldName = "MaskValue";
            maskColumn.Name = "maskColumn";
            maskColumn.OptionsColumn.AllowEdit = false;
            maskColumn.OptionsColumn.AllowGroup = DefaultBoolean.False;
            maskColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
            maskColumn.OptionsFilter.AllowAutoFilter = false;
            maskColumn.OptionsFilter.AllowFilter = false;
            // 
            // impedanceWhiteColumn
            // 
            impedanceWhiteColumn.AppearanceCell.Options.UseTextOptions = true;
            impedanceWhiteColumn.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            impedanceWhiteColumn.AppearanceHeader.Options.UseTextOptions = true;
            impedanceWhiteColumn.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            resources.ApplyResources(impedanceWhiteColumn, "impedanceWhiteColumn");
            impedanceWhiteColumn.FieldName = "Electrode1Impedance";
            impedanceWhiteColumn.Name = "impedanceWhiteColumn";
            impedanceWhiteColumn.OptionsColumn.AllowEdit = false;
            impedanceWhiteColumn.OptionsColumn.AllowGroup = DefaultBoolean.False;
            impedanceWhiteColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
            impedanceWhiteColumn.OptionsFilter.AllowAutoFilter = false;
            impedanceWhiteColumn.OptionsFilter.AllowFilter = false;
            // 
            // impedanceRedColumn
            // 
            impedanceRedColumn.AppearanceCell.Options.UseTextOptions = true;
            impedanceRedColumn.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            impedanceRedColumn.AppearanceHeader.Options.UseTextOptions = true;
            impedanceRedColumn.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            resources.ApplyResources(impedanceRedColumn, "impedanceRedColumn");
            impedanceRedColumn.FieldName = "Electrode2Impedance";
            impedanceRedColumn.Name = "impedanceRedColumn";
            impedanceRedColumn.OptionsColumn.AllowEdit = false;
            impedanceRedColumn.OptionsColumn.AllowGroup = DefaultBoolean.False;
            impedanceRedColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
            impedanceRedColumn.OptionsFilter.AllowAutoFilter = false;
            impedanceRedColumn.OptionsFilter.AllowFilter = false;
            // 
            // averagesColumn
            // 
            averagesColumn.AppearanceCell.Options.UseTextOptions = true;
            averagesColumn.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            averagesColumn.AppearanceHeader.Options.UseTextOptions = true;
            averagesColumn.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            resources.ApplyResources(averagesColumn, "averagesColumn");
            averagesColumn.FieldName = "Averages";
            averagesColumn.Name = "averagesColumn";
            averagesColumn.OptionsColumn.AllowEdit = false;
            averagesColumn.OptionsColumn.AllowGroup = DefaultBoolean.False;
            averagesColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
            averagesColumn.OptionsFilter.AllowAutoFilter = false;
            averagesColumn.OptionsFilter.AllowFilter = false;
            // 
            // noiseColumn
            // 
            noiseColumn.AppearanceCell.Options.UseTextOptions = true;
            noiseColumn.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            noiseColumn.AppearanceHeader.Options.UseTextOptions = true;
            noiseColumn.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            resources.ApplyResources(noiseColumn, "noiseColumn");
            noiseColumn.FieldName = "ResidualNoise";
            noiseColumn.Name = "noiseColumn";
            noiseColumn.OptionsColumn.AllowEdit = false;
            noiseColumn.OptionsColumn.AllowGroup = DefaultBoolean.False;
            noiseColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
            noiseColumn.OptionsFilter.AllowAutoFilter = false;
            noiseColumn.OptionsFilter.AllowFilter = false;
            // 
            // criterionColumn
            // 
            criterionColumn.AppearanceCell.Options.UseTextOptions = true;
            criterionColumn.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            criterionColumn.AppearanceHeader.Options.UseTextOptions = true;
            criterionColumn.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            resources.ApplyResources(criterionColumn, "criterionColumn");
            criterionColumn.FieldName = "Criterion";
            criterionColumn.Name = "criterionColumn";
            criterionColumn.OptionsColumn.AllowEdit = false;
            criterionColumn.OptionsColumn.AllowGroup = DefaultBoolean.False;
            criterionColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
            criterionColumn.OptionsFilter.AllowAutoFilter = false;
            criterionColumn.OptionsFilter.AllowFilter = false;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.AppearanceItemCaption.Options.UseTextOptions = true;
            layoutControlGroup1.AppearanceItemCaption.TextOptions.HAlignment = HorzAlignment.Far;
            resources.ApplyResources(layoutControlGroup1, "layoutControlGroup1");
            layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new BaseLayoutItem[]
            {
                layoutControlItem1,
                layoutControlItem12
            });
            layoutControlGroup1.Location = new Point(0, 0);
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup1.Size = new Size(310, 278);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = gridControl1;
            resources.ApplyResources(layoutControlItem1, "layoutControlItem1");
            layoutControlItem1.Location = new Point(0, 0);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new Size(310, 255);
            layoutControlItem1.TextSize = new Size(0, 0);
            layoutControlItem1.TextToControlDistance = 0;
            layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem12
            // 
            layoutControlItem12.Control = testResultLabel;
            layoutControlItem12.ControlAlignment = ContentAlignment.TopCenter;
            resources.ApplyResources(layoutControlItem12, "layoutControlItem12");
            layoutControlItem12.Location = new Point(0, 255);
            layoutControlItem12.Name = "layoutControlItem12";
            layoutControlItem12.Size = new Size(310, 23);
            layoutControlItem12.TextSize = new Size(0, 0);
            layoutControlItem12.TextToControlDistance = 0;
            layoutControlItem12.TextVisible = false;
            // 
            // AbrDetailsInformationView
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(layoutControl1);
            Name = "AbrDetailsInformationView";
            ((ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((ISupportInitialize)gridControl1).EndInit();
            ((ISupportInitialize)gridView1).EndInit();
            ((ISupportInitialize)repositoryItemCheckEditIsVisisble).EndInit();
            ((ISupportInitialize)repositoryItemTextEdit1).EndInit();
            ((ISupportInitialize)repositoryItemImageComboBox1).EndInit();
            ((ISupportInitialize)layoutControlGroup1).EndInit();
            ((ISupportInitialize)layoutControlItem1).EndInit();
            ((ISupportInitialize)layoutControlItem12).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
