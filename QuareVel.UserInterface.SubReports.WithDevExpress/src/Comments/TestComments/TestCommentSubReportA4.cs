/*
 * Defines a comment list sub-report whose detail band binds three labels to the Date, Comment and
 * UserName fields of each row. A group header holds a column header table with a bottom border. At
 * print time the view model is initialized from ReportParameterSet, and its Comments become the
 * binding source's data. The header shows only when that list is non-empty. Dispose detaches the
 * print handler and disposes the component container.
 */
using System;
using System.ComponentModel;
using System.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using QuareVel.TestViewer.Dto.CommentManagement;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;

namespace QuareVel.UserInterface.SubReports.WithDevExpress.Comments.TestComments;

public class TestCommentSubReportA4 : XtraReport, IAcceptReportParameterSet
{
    private readonly TestCommentSubReportViewModel _viewModel;

    /// <summary>
    /// Set only on a disposing call, so later Dispose calls return before they reach the base
    /// class.
    /// </summary>
    private bool _isDisposed;

    private IContainer components;
    private TopMarginBand TopMargin;
    private BottomMarginBand BottomMargin;
    private DetailBand Detail;
    private GroupHeaderBand GroupHeader1;
    private XRTable _xrCommentHeaderTable;
    private XRTableRow _xrCommentHeaderRow;
    private XRTableCell _xrTestTimestampHeaderCell;
    private XRTableCell _xrCommentDetailHeaderCell;
    private XRTableCell _xrExaminerHeaderCell;
    private System.Windows.Forms.BindingSource _reportBindingSource;
    private XRLabel xrLabel3;
    private XRLabel xrLabel2;
    private XRLabel xrLabel1;

    private TestCommentSubReportA4()
    {
        InitializeComponent();
        BeforePrint += OnBeforePrint;
    }

    public TestCommentSubReportA4(TestCommentSubReportViewModel viewModel) : this()
    {
        _viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
    }

    public ReportParameterSet ReportParameterSet { get; set; } = null!;

    /// <summary>
    /// The handler is removed so a disposed report no longer reacts to BeforePrint. A non-disposing
    /// call skips cleanup but still reaches base.Dispose.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (_isDisposed)
        {
            return;
        }

        if (disposing)
        {
            BeforePrint -= OnBeforePrint;
            components?.Dispose();
            _isDisposed = true;
        }

        base.Dispose(disposing);
    }

    private void OnBeforePrint(object sender, CancelEventArgs e)
    {
        _viewModel.Initialize(ReportParameterSet);

        if (_reportBindingSource is not null)
        {
            // Replaces the design-time source, typeof(UiCommentData), with the real comment list
            // before the rows are generated.
            _reportBindingSource.DataSource = _viewModel.Comments;
        }

        if (GroupHeader1 is not null)
        {
            GroupHeader1.Visible = _viewModel.Comments?.Any() == true;
        }
    }

    /// <summary>
    /// Sizes, positions and texts come from this type's resource file through ApplyResources, and
    /// the bindings refer to field names of the data rows.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        var resources = new ComponentResourceManager(typeof(TestCommentSubReportA4));
        TopMargin = new TopMarginBand();
        BottomMargin = new BottomMarginBand();
        Detail = new DetailBand();
        xrLabel3 = new XRLabel();
        xrLabel2 = new XRLabel();
        xrLabel1 = new XRLabel();
        GroupHeader1 = new GroupHeaderBand();
        _xrCommentHeaderTable = new XRTable();
        _xrCommentHeaderRow = new XRTableRow();
        _xrTestTimestampHeaderCell = new XRTableCell();
        _xrCommentDetailHeaderCell = new XRTableCell();
        _xrExaminerHeaderCell = new XRTableCell();
        _reportBindingSource = new System.Windows.Forms.BindingSource(components);
        ((ISupportInitialize)_xrCommentHeaderTable).BeginInit();
        ((ISupportInitialize)_reportBindingSource).BeginInit();
        ((ISupportInitialize)this).BeginInit();
        // 
        // TopMargin
        // 
        resources.ApplyResources(TopMargin, "TopMargin");
        TopMargin.Name = "TopMargin";
        // 
        // BottomMargin
        // 
        resources.ApplyResources(BottomMargin, "BottomMargin");
        BottomMargin.Name = "BottomMargin";
        // 
        // Detail
        // 
        Detail.Controls.AddRange(new XRControl[] { xrLabel3, xrLabel2, xrLabel1 });
        resources.ApplyResources(Detail, "Detail");
        Detail.Name = "Detail";
        // 
        // xrLabel3
        // 
        xrLabel3.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "[UserName]") });
        resources.ApplyResources(xrLabel3, "xrLabel3");
        xrLabel3.Multiline = true;
        xrLabel3.Name = "xrLabel3";
        xrLabel3.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
        // 
        // xrLabel2
        // 
        xrLabel2.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "[Comment]") });
        resources.ApplyResources(xrLabel2, "xrLabel2");
        xrLabel2.Multiline = true;
        xrLabel2.Name = "xrLabel2";
        xrLabel2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
        // 
        // xrLabel1
        // 
        xrLabel1.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "[Date]") });
        resources.ApplyResources(xrLabel1, "xrLabel1");
        xrLabel1.Multiline = true;
        xrLabel1.Name = "xrLabel1";
        xrLabel1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
        // 
        // GroupHeader1
        // 
        GroupHeader1.Controls.AddRange(new XRControl[] { _xrCommentHeaderTable });
        resources.ApplyResources(GroupHeader1, "GroupHeader1");
        GroupHeader1.Name = "GroupHeader1";
        // 
        // _xrCommentHeaderTable
        // 
        resources.ApplyResources(_xrCommentHeaderTable, "_xrCommentHeaderTable");
        _xrCommentHeaderTable.Name = "_xrCommentHeaderTable";
        _xrCommentHeaderTable.Rows.AddRange(new XRTableRow[] { _xrCommentHeaderRow });
        // 
        // _xrCommentHeaderRow
        // 
        _xrCommentHeaderRow.Borders = BorderSide.Bottom;
        _xrCommentHeaderRow.Cells.AddRange(new XRTableCell[] { _xrTestTimestampHeaderCell, _xrCommentDetailHeaderCell, _xrExaminerHeaderCell });
        resources.ApplyResources(_xrCommentHeaderRow, "_xrCommentHeaderRow");
        _xrCommentHeaderRow.Name = "_xrCommentHeaderRow";
        _xrCommentHeaderRow.StylePriority.UseBorders = false;
        _xrCommentHeaderRow.StylePriority.UseFont = false;
        // 
        // _xrTestTimestampHeaderCell
        // 
        _xrTestTimestampHeaderCell.Name = "_xrTestTimestampHeaderCell";
        resources.ApplyResources(_xrTestTimestampHeaderCell, "_xrTestTimestampHeaderCell");
        // 
        // _xrCommentDetailHeaderCell
        // 
        _xrCommentDetailHeaderCell.Name = "_xrCommentDetailHeaderCell";
        resources.ApplyResources(_xrCommentDetailHeaderCell, "_xrCommentDetailHeaderCell");
        // 
        // _xrExaminerHeaderCell
        // 
        _xrExaminerHeaderCell.Name = "_xrExaminerHeaderCell";
        resources.ApplyResources(_xrExaminerHeaderCell, "_xrExaminerHeaderCell");
        // 
        // _reportBindingSource
        // 
        _reportBindingSource.DataSource = typeof(UiCommentData);
        // 
        // TestCommentSubReportA4
        // 
        Bands.AddRange(new Band[] { TopMargin, BottomMargin, Detail, GroupHeader1 });
        Bookmark = "Test Comments";
        ComponentStorage.AddRange(new IComponent[] { _reportBindingSource });
        DataSource = _reportBindingSource;
        resources.ApplyResources(this, "$this");
        Version = "19.1";
        ((ISupportInitialize)_xrCommentHeaderTable).EndInit();
        ((ISupportInitialize)_reportBindingSource).EndInit();
        ((ISupportInitialize)this).EndInit();
    }
}
