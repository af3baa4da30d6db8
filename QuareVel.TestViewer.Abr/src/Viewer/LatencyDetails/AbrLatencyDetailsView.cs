/*
 * A WinForms user control that shows ABR latency rows in a DevExpress banded grid and keeps the
 * grid in step with an AbrViewModel. Changes from the view model come in through
 * OnViewModelPropertyChanged, which either rebinds the grid or moves the focused row. User actions
 * go out as view model commands, either when the focused row changes or when a row's visibility
 * checkbox is toggled. The _processingViewModelChanges flag is the state shared between these two
 * directions. The public constructor must be used to attach a view model, because the designer
 * constructor leaves it null.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using QuareVel.AudiologyTestManagement.Model.Abr;
using QuareVel.TestViewer.Abr.Viewer.UiData;
using QuareVel.TestViewer.Common.WindowsForms.Common.Helpers;
using QuareVel.UserInterface.WindowsForms.Extensions;

namespace QuareVel.TestViewer.Abr.Viewer.LatencyDetails
{
    /// <summary>
    /// Represents the view that displays the ABR data in a table
    /// </summary>
    [ToolboxItem(false)]
    public partial class AbrLatencyDetailsView : UserControl
    {
        /// <summary>
        /// Supplies the row data, the test options and the two commands. It is set once by the
        /// public constructor and stays null when the control is built through the designer
        /// constructor.
        /// </summary>
        private readonly AbrViewModel _viewModel;
        /// <summary>
        /// True only while OnViewModelPropertyChanged runs its try block. OnFocusedRowChanged and
        /// OnAbrTraceVisibilityClicked read it to tell changes driven by the view model from user
        /// input.
        /// </summary>
        private bool _processingViewModelChanges;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridView bandedGridView1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn levelColumn;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn jewett1Column;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn jewett3Column;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn j3ToJ1Column;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn j5ToJ1Column;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn jewett5Column;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn j5ToJ5Column;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand levelBand;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn isVisibleColumn;
        /// <summary>
        /// One checkbox editor shared by every row of the IsVisible column, so its EditValueChanged
        /// event covers the in-place editor of any row.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryCheckEditIsVisible;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand latenciesBand;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand InterpeaksBand;

        /// <summary>
        /// The constructor for the Designer. Don't use it!
        /// </summary>
        internal AbrLatencyDetailsView()
        {
            // This must run first, because every later step reads the columns, bands and
            // repository item that it creates.
            InitializeComponent();
            DevExpressGridViewHelper.InitializeGridView(bandedGridView1);

            bandedGridView1.RowCellStyle += OnRowCellStyle;
            bandedGridView1.PopupMenuShowing += DevExpressGridViewHelper.PopupMenuShowing;
            // Every column is locked read-only and fixed in place except the visibility checkbox,
            // the only cell the user may change.
            foreach (var obj in bandedGridView1.Columns)
            {
                var gridColumn = obj as GridColumn;
                if (gridColumn != null)
                {
                    gridColumn.OptionsColumn.AllowMove = false;
                    gridColumn.OptionsColumn.AllowShowHide = false;
                    gridColumn.OptionsColumn.AllowEdit = false;
                    if (gridColumn == isVisibleColumn)
                        gridColumn.OptionsColumn.AllowEdit = true;
                }
            }
            foreach (var obj in bandedGridView1.Bands)
            {
                var gridBand = obj as GridBand;
                if (gridBand != null)
                {
                    gridBand.OptionsBand.AllowMove = false;
                }
            }

            gridControl1.Load += OnGridControlLoaded;
            bandedGridView1.FocusedRowChanged += OnFocusedRowChanged;
            // The handler receives the in-place CheckEdit as sender, not this repository item, and
            // reads the new checked state from it.
            repositoryCheckEditIsVisible.EditValueChanged += OnAbrTraceVisibilityClicked;
        }

        /// <summary>
        /// Runs the designer setup through this(), then rejects a null view model before
        /// subscribing to its property changes.
        /// </summary>
        public AbrLatencyDetailsView(AbrViewModel viewModel)
            : this()
        {
            if (viewModel == null)
            {
                throw new ArgumentNullException("viewModel");
            }
            _viewModel = viewModel;
            _viewModel.PropertyChanged += OnViewModelPropertyChanged;
        }

        /// <summary>
        /// Only two property names are handled, and any other name, including null, does nothing.
        /// Each lambda reads the view model again when it runs instead of capturing the values at
        /// call time.
        /// </summary>
        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e == null || _viewModel == null)
                return;

            try
            {
                // Set while applying view model changes so that the grid events raised by that
                // work are not sent back to the view model as user actions.
                _processingViewModelChanges = true;

                // The names are compared as literal strings, so renaming either view model
                // property stops the matching update without any error.
                if (e.PropertyName == "FocusedAbrTraceNumber")
                {
                    this.InvokeIfRequired(() => HighlightRowByTraceNumber(_viewModel?.FocusedAbrTraceNumber));
                }
                else if (e.PropertyName == "UiDetailData")
                {
                    this.InvokeIfRequired(() => UpdateLatencyData(_viewModel?.UiDetailData));
                }
            }
            finally
            {
                _processingViewModelChanges = false;
            }
        }

        /// <summary>
        /// Applies the current focused trace once the grid has loaded, in case the view model
        /// already had one before any rows existed.
        /// </summary>
        private void OnGridControlLoaded(object sender, EventArgs e)
        {
            HighlightRowByTraceNumber(_viewModel?.FocusedAbrTraceNumber);
        }

        private void OnFocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // Setting FocusedRowHandle in HighlightRowByTraceNumber raises this event, so the flag
            // keeps the view model's own focus change from being executed again as a command.
            if (e == null || _processingViewModelChanges)
                return;

            // The change is forwarded only when both the new and the previous handle are valid.
            // Focus arriving from an invalid handle, such as the first row focused after binding,
            // is not reported.
            if(bandedGridView1.IsValidRowHandle(e.FocusedRowHandle) 
                && bandedGridView1.IsValidRowHandle(e.PrevFocusedRowHandle))
            {
                // The row handle is not passed on; the bound item's TraceNumber is what identifies
                // the trace to the view model.
                var row = bandedGridView1.GetRow(e.FocusedRowHandle) as AbrDetailsUiData;
                if(row != null)
                {
                    // If CanExecute refuses, the grid keeps focus on the new row while the view
                    // model's focused trace stays unchanged.
                    if (_viewModel.ChangeFocusedAbrTraceNumberCommand.CanExecute(row.TraceNumber))
                    {
                        _viewModel.ChangeFocusedAbrTraceNumberCommand.Execute(row.TraceNumber);
                    }
                }
            }
        }

        /// <summary>
        /// Runs for each value change of any row's checkbox. The command receives only the new
        /// checked state, not a trace number.
        /// </summary>
        private void OnAbrTraceVisibilityClicked(object sender, EventArgs e)
        {
            if (_processingViewModelChanges)
                return;

            // Any sender that is not a CheckEdit is ignored.
            var checkEdit = sender as CheckEdit;
            if (checkEdit != null && _viewModel != null)
            {
                // The new checked state is passed to the command as its parameter.
                if (_viewModel.SetAbrTraceNumberVisibleCommand.CanExecute(checkEdit.Checked))
                {
                    _viewModel.SetAbrTraceNumberVisibleCommand.Execute(checkEdit.Checked);
                }
            }
        }

        private void OnRowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            // Index 0 is the checkbox column and index 1 the level column (the order in
            // Columns.AddRange), so only the latency and interval cells are highlighted. Those
            // cells must hold strings or null, because the direct cast throws on any other type.
            // An empty cell gets its default background back.
            if (e.Column.AbsoluteIndex > 1 && !string.IsNullOrEmpty((string)e.CellValue))
            {
                e.Appearance.BackColor = System.Drawing.Color.LawnGreen;
            }
            else
                e.Appearance.BackColor = System.Drawing.Color.Empty;
        }

        /// <summary>
        /// Rebinds the grid to the collection it is given. The focused row is not restored here; it
        /// is set only when FocusedAbrTraceNumber changes or the grid loads.
        /// </summary>
        private void UpdateLatencyData(ObservableCollection<AbrDetailsUiData> uiAbrDetailData)
        {
            // A fresh BindingContext gives the grid its own currency manager, so its position is
            // not shared with other controls bound to the same list.
            gridControl1.BindingContext = new BindingContext();
            gridControl1.DataSource = uiAbrDetailData;

            // With presentation rate correction on, the first data column shows rate instead of
            // level, so its caption is swapped to match.
            if (TestHelper.IsAbrOptionEnabled(_viewModel?.AbrTestEntity?.Options, AbrOptions.RateMode))
            {
                (bandedGridView1.Columns.ColumnByName(levelColumn.Name) as GridColumn).Caption =
                    AbrViewerResources.AbrQuickViewer_Rate;
            }
        }

        /// <summary>
        /// Focuses the first row whose TraceNumber matches. A null number or no match leaves the
        /// focus unchanged.
        /// </summary>
        private void HighlightRowByTraceNumber(int? traceNumber)
        {
            // Row handles 0 to RowCount - 1 are walked in display order. For example, rows with
            // trace numbers 4, 7 and 9 and a traceNumber of 7 focus handle 1.
            for (int i = 0; i < bandedGridView1.RowCount; i++)
            {
                var row = bandedGridView1.GetRow(i) as AbrDetailsUiData;
                if (row != null)
                {
                    // The int is compared with an int? through lifted equality, so a null
                    // traceNumber matches no row.
                    if (row.TraceNumber == traceNumber)
                    {
                        // This raises FocusedRowChanged. When the call comes from
                        // OnGridControlLoaded the flag is not set, so that handler may forward the
                        // change to the view model if the previous handle was valid.
                        bandedGridView1.FocusedRowHandle = i;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Only the designer's component container is disposed here; the base class disposes the
        /// child controls.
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
        /// The order in Columns.AddRange below sets each column's AbsoluteIndex, which
        /// OnRowCellStyle relies on, so the checkbox and level columns must stay first. Captions,
        /// sizes and other localizable settings come from the resource file through ApplyResources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AbrLatencyDetailsView));
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.bandedGridView1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridView();
            this.levelBand = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.isVisibleColumn = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.repositoryCheckEditIsVisible = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.levelColumn = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.latenciesBand = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.jewett1Column = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.jewett3Column = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.jewett5Column = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.InterpeaksBand = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.j3ToJ1Column = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.j5ToJ1Column = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.j5ToJ5Column = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bandedGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryCheckEditIsVisible)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.gridControl1);
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            // 
            // gridControl1
            // 
            resources.ApplyResources(this.gridControl1, "gridControl1");
            this.gridControl1.MainView = this.bandedGridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryCheckEditIsVisible});
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.bandedGridView1});
            // 
            // bandedGridView1
            // 
            this.bandedGridView1.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.levelBand,
            this.latenciesBand,
            this.InterpeaksBand});
            this.bandedGridView1.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.isVisibleColumn,
            this.levelColumn,
            this.jewett1Column,
            this.jewett3Column,
            this.jewett5Column,
            this.j3ToJ1Column,
            this.j5ToJ1Column,
            this.j5ToJ5Column});
            this.bandedGridView1.GridControl = this.gridControl1;
            this.bandedGridView1.Name = "bandedGridView1";
            this.bandedGridView1.OptionsView.ShowGroupPanel = false;
            // 
            // levelBand
            // 
            this.levelBand.Columns.Add(this.isVisibleColumn);
            this.levelBand.Columns.Add(this.levelColumn);
            resources.ApplyResources(this.levelBand, "levelBand");
            this.levelBand.VisibleIndex = 0;
            // 
            // isVisibleColumn
            // 
            resources.ApplyResources(this.isVisibleColumn, "isVisibleColumn");
            this.isVisibleColumn.ColumnEdit = this.repositoryCheckEditIsVisible;
            this.isVisibleColumn.FieldName = "IsVisible";
            this.isVisibleColumn.Name = "isVisibleColumn";
            this.isVisibleColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.isVisibleColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.isVisibleColumn.OptionsColumn.FixedWidth = true;
            this.isVisibleColumn.OptionsColumn.ShowCaption = false;
            this.isVisibleColumn.OptionsFilter.AllowAutoFilter = false;
            this.isVisibleColumn.OptionsFilter.AllowFilterModeChanging = DevExpress.Utils.DefaultBoolean.False;
            // 
            // repositoryCheckEditIsVisible
            // 
            resources.ApplyResources(this.repositoryCheckEditIsVisible, "repositoryCheckEditIsVisible");
            this.repositoryCheckEditIsVisible.Name = "repositoryCheckEditIsVisible";
            // 
            // levelColumn
            // 
            this.levelColumn.AppearanceCell.Options.UseTextOptions = true;
            this.levelColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.levelColumn.AppearanceHeader.Options.UseTextOptions = true;
            this.levelColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.levelColumn, "levelColumn");
            this.levelColumn.FieldName = "DbValue";
            this.levelColumn.MinWidth = 41;
            this.levelColumn.Name = "levelColumn";
            this.levelColumn.OptionsColumn.AllowEdit = false;
            this.levelColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.levelColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.levelColumn.OptionsFilter.AllowAutoFilter = false;
            this.levelColumn.OptionsFilter.AllowFilter = false;
            // 
            // latenciesBand
            // 
            this.latenciesBand.AppearanceHeader.Options.UseTextOptions = true;
            this.latenciesBand.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.latenciesBand, "latenciesBand");
            this.latenciesBand.Columns.Add(this.jewett1Column);
            this.latenciesBand.Columns.Add(this.jewett3Column);
            this.latenciesBand.Columns.Add(this.jewett5Column);
            this.latenciesBand.VisibleIndex = 1;
            // 
            // jewett1Column
            // 
            this.jewett1Column.AppearanceCell.Options.UseTextOptions = true;
            this.jewett1Column.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.jewett1Column.AppearanceHeader.Options.UseTextOptions = true;
            this.jewett1Column.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.jewett1Column, "jewett1Column");
            this.jewett1Column.FieldName = "Jewett1Value";
            this.jewett1Column.MinWidth = 66;
            this.jewett1Column.Name = "jewett1Column";
            this.jewett1Column.OptionsColumn.AllowEdit = false;
            this.jewett1Column.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.jewett1Column.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.jewett1Column.OptionsFilter.AllowAutoFilter = false;
            this.jewett1Column.OptionsFilter.AllowFilter = false;
            // 
            // jewett3Column
            // 
            this.jewett3Column.AppearanceCell.Options.UseTextOptions = true;
            this.jewett3Column.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.jewett3Column.AppearanceHeader.Options.UseTextOptions = true;
            this.jewett3Column.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.jewett3Column, "jewett3Column");
            this.jewett3Column.FieldName = "Jewett3Value";
            this.jewett3Column.MinWidth = 66;
            this.jewett3Column.Name = "jewett3Column";
            this.jewett3Column.OptionsColumn.AllowEdit = false;
            this.jewett3Column.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.jewett3Column.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.jewett3Column.OptionsFilter.AllowAutoFilter = false;
            this.jewett3Column.OptionsFilter.AllowFilter = false;
            // 
            // jewett5Column
            // 
            this.jewett5Column.AppearanceCell.Options.UseTextOptions = true;
            this.jewett5Column.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.jewett5Column.AppearanceHeader.Options.UseTextOptions = true;
            this.jewett5Column.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.jewett5Column, "jewett5Column");
            this.jewett5Column.FieldName = "Jewett5Value";
            this.jewett5Column.MinWidth = 66;
            this.jewett5Column.Name = "jewett5Column";
            this.jewett5Column.OptionsColumn.AllowEdit = false;
            this.jewett5Column.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.jewett5Column.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.jewett5Column.OptionsFilter.AllowAutoFilter = false;
            this.jewett5Column.OptionsFilter.AllowFilter = false;
            // 
            // InterpeaksBand
            // 
            this.InterpeaksBand.AppearanceHeader.Options.UseTextOptions = true;
            this.InterpeaksBand.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.InterpeaksBand, "InterpeaksBand");
            this.InterpeaksBand.Columns.Add(this.j3ToJ1Column);
            this.InterpeaksBand.Columns.Add(this.j5ToJ1Column);
            this.InterpeaksBand.Columns.Add(this.j5ToJ5Column);
            this.InterpeaksBand.VisibleIndex = 2;
            // 
            // j3ToJ1Column
            // 
            this.j3ToJ1Column.AppearanceCell.Options.UseTextOptions = true;
            this.j3ToJ1Column.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.j3ToJ1Column.AppearanceHeader.Options.UseTextOptions = true;
            this.j3ToJ1Column.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.j3ToJ1Column, "j3ToJ1Column");
            this.j3ToJ1Column.FieldName = "Jewett3ToJewett1Value";
            this.j3ToJ1Column.MinWidth = 25;
            this.j3ToJ1Column.Name = "j3ToJ1Column";
            this.j3ToJ1Column.OptionsColumn.AllowEdit = false;
            this.j3ToJ1Column.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.j3ToJ1Column.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.j3ToJ1Column.OptionsFilter.AllowAutoFilter = false;
            this.j3ToJ1Column.OptionsFilter.AllowFilter = false;
            // 
            // j5ToJ1Column
            // 
            this.j5ToJ1Column.AppearanceCell.Options.UseTextOptions = true;
            this.j5ToJ1Column.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.j5ToJ1Column.AppearanceHeader.Options.UseTextOptions = true;
            this.j5ToJ1Column.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.j5ToJ1Column, "j5ToJ1Column");
            this.j5ToJ1Column.FieldName = "Jewett5ToJewett1Value";
            this.j5ToJ1Column.MinWidth = 25;
            this.j5ToJ1Column.Name = "j5ToJ1Column";
            this.j5ToJ1Column.OptionsColumn.AllowEdit = false;
            this.j5ToJ1Column.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.j5ToJ1Column.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.j5ToJ1Column.OptionsFilter.AllowAutoFilter = false;
            this.j5ToJ1Column.OptionsFilter.AllowFilter = false;
            // 
            // j5ToJ5Column
            // 
            this.j5ToJ5Column.AppearanceCell.Options.UseTextOptions = true;
            this.j5ToJ5Column.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.j5ToJ5Column.AppearanceHeader.Options.UseTextOptions = true;
            this.j5ToJ5Column.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.j5ToJ5Column, "j5ToJ5Column");
            this.j5ToJ5Column.FieldName = "Jewett5ToJewett3Value";
            this.j5ToJ5Column.MinWidth = 25;
            this.j5ToJ5Column.Name = "j5ToJ5Column";
            this.j5ToJ5Column.OptionsColumn.AllowEdit = false;
            this.j5ToJ5Column.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.j5ToJ5Column.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.j5ToJ5Column.OptionsFilter.AllowAutoFilter = false;
            this.j5ToJ5Column.OptionsFilter.AllowFilter = false;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlGroup1.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.emptySpaceItem1});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(627, 510);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.gridControl1;
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(627, 508);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem1, "emptySpaceItem1");
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 508);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(104, 1);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(627, 2);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // AbrLatencyDetailsView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "AbrLatencyDetailsView";
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bandedGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryCheckEditIsVisible)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
