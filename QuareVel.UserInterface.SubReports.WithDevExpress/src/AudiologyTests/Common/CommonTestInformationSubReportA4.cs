/*
 * Prints rows of test information as a sub-report. A group header holds a one-row, six-cell title
 * table with a bottom border, and a detail band holds six labels whose text comes from expression
 * bindings to fields of each data row. Sizes, positions and captions are loaded from this class's
 * resources. At print time OnBeforePrint passes ReportParameterSet to the view model, points the
 * binding source at TestData and hides the header when that data is null.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;

namespace QuareVel.UserInterface.SubReports.WithDevExpress.AudiologyTests.Common
{
    public class CommonTestInformationSubReportA4 : XtraReport, IAcceptReportParameterSet
    {
        /// <summary>
        /// Set only by the public constructor, which rejects null, so OnBeforePrint calls it
        /// without a check.
        /// </summary>
        private readonly CommonTestInformationViewModel _viewModel;
        private bool _isDisposed;
        private IContainer components;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private DetailBand Detail;
        private GroupHeaderBand GroupHeader1;
        private XRTable _xrHeaderTable;
        private XRTableRow _xrHeaderRow;
        private XRTableCell _xrHeaderEarTitle;
        private XRTableCell _xrHeaderTestDateTitle;
        private XRTableCell _xrHeaderTestResult;
        private XRTableCell _xrHeaderInstrument;
        private XRTableCell _xrHeaderTransducerTitle;
        private System.Windows.Forms.BindingSource _reportBindingSource;
        private XRLabel xrLabel5;
        private XRLabel xrLabel4;
        private XRLabel xrLabel3;
        private XRLabel xrLabel2;
        private XRLabel xrLabel1;
        private XRLabel xrLabel7;
        private XRTableCell xrTableCell1;

        /// <summary>
        /// Passed as is to the view model on every BeforePrint, so it must be assigned before the
        /// report prints.
        /// </summary>
        public ReportParameterSet ReportParameterSet { get; set; }

        /// <summary>
        /// Builds the layout and hooks the print handler; it is private, so every instance also
        /// gets a view model through the public constructor.
        /// </summary>
        private CommonTestInformationSubReportA4()
        {
            InitializeComponent();
            BeforePrint += OnBeforePrint;
        }

        public CommonTestInformationSubReportA4(CommonTestInformationViewModel viewModel)
            : this()
        {
            _viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
        }

        protected override void Dispose(bool disposing)
        {
            // Makes repeat calls do nothing. The flag is set only on the disposing path, so a call
            // with disposing false leaves it clear.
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

            if (_reportBindingSource != null)
            {
                _reportBindingSource.DataSource = _viewModel.TestData;
            }

            if (GroupHeader1 != null)
            {
                // A null TestData hides the column titles.
                GroupHeader1.Visible = _viewModel.TestData != null;
            }
        }

        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(CommonTestInformationSubReportA4));
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            Detail = new DetailBand();
            xrLabel7 = new XRLabel();
            xrLabel5 = new XRLabel();
            xrLabel4 = new XRLabel();
            xrLabel3 = new XRLabel();
            xrLabel2 = new XRLabel();
            xrLabel1 = new XRLabel();
            GroupHeader1 = new GroupHeaderBand();
            _xrHeaderTable = new XRTable();
            _xrHeaderRow = new XRTableRow();
            xrTableCell1 = new XRTableCell();
            _xrHeaderEarTitle = new XRTableCell();
            _xrHeaderTestDateTitle = new XRTableCell();
            _xrHeaderTestResult = new XRTableCell();
            _xrHeaderInstrument = new XRTableCell();
            _xrHeaderTransducerTitle = new XRTableCell();
            _reportBindingSource = new System.Windows.Forms.BindingSource(components);
            ((ISupportInitialize)_xrHeaderTable).BeginInit();
            ((ISupportInitialize)_reportBindingSource).BeginInit();
            ((ISupportInitialize)this).BeginInit();

            // TopMargin
            resources.ApplyResources(TopMargin, "TopMargin");
            TopMargin.Name = "TopMargin";

            // BottomMargin
            resources.ApplyResources(BottomMargin, "BottomMargin");
            BottomMargin.Name = "BottomMargin";

            // Detail
            Detail.Controls.AddRange(new XRControl[] { xrLabel7, xrLabel5, xrLabel4, xrLabel3, xrLabel2, xrLabel1 });
            resources.ApplyResources(Detail, "Detail");
            Detail.Name = "Detail";

            // xrLabel7
            xrLabel7.ExpressionBindings.AddRange(new[] { new ExpressionBinding("BeforePrint", "Text", "[TestType]") });
            resources.ApplyResources(xrLabel7, "xrLabel7");
            xrLabel7.Multiline = true;
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
            xrLabel7.StylePriority.UseTextAlignment = false;

            // xrLabel5
            xrLabel5.ExpressionBindings.AddRange(new[] { new ExpressionBinding("BeforePrint", "Text", "[Instrument]") });
            resources.ApplyResources(xrLabel5, "xrLabel5");
            xrLabel5.Multiline = true;
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
            xrLabel5.StylePriority.UseTextAlignment = false;

            // xrLabel4
            xrLabel4.ExpressionBindings.AddRange(new[] { new ExpressionBinding("BeforePrint", "Text", "[Transducer]") });
            resources.ApplyResources(xrLabel4, "xrLabel4");
            xrLabel4.Multiline = true;
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
            xrLabel4.StylePriority.UseTextAlignment = false;

            // xrLabel3
            xrLabel3.ExpressionBindings.AddRange(new[] { new ExpressionBinding("BeforePrint", "Text", "[TestResult]") });
            resources.ApplyResources(xrLabel3, "xrLabel3");
            xrLabel3.Multiline = true;
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
            xrLabel3.StylePriority.UseTextAlignment = false;

            // xrLabel2
            xrLabel2.ExpressionBindings.AddRange(new[] { new ExpressionBinding("BeforePrint", "Text", "[TestDate]") });
            resources.ApplyResources(xrLabel2, "xrLabel2");
            xrLabel2.Multiline = true;
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
            xrLabel2.StylePriority.UseTextAlignment = false;

            // xrLabel1
            xrLabel1.ExpressionBindings.AddRange(new[] { new ExpressionBinding("BeforePrint", "Text", "[Ear]") });
            resources.ApplyResources(xrLabel1, "xrLabel1");
            xrLabel1.Multiline = true;
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
            xrLabel1.StylePriority.UseTextAlignment = false;

            // GroupHeader1
            GroupHeader1.Controls.AddRange(new XRControl[] { _xrHeaderTable });
            resources.ApplyResources(GroupHeader1, "GroupHeader1");
            GroupHeader1.Name = "GroupHeader1";

            // _xrHeaderTable
            resources.ApplyResources(_xrHeaderTable, "_xrHeaderTable");
            _xrHeaderTable.Name = "_xrHeaderTable";
            _xrHeaderTable.Rows.AddRange(new[] { _xrHeaderRow });
            _xrHeaderTable.StylePriority.UseTextAlignment = false;

            // _xrHeaderRow
            _xrHeaderRow.Borders = BorderSide.Bottom;
            _xrHeaderRow.Cells.AddRange(new[] { xrTableCell1, _xrHeaderEarTitle, _xrHeaderTestDateTitle, _xrHeaderTestResult, _xrHeaderInstrument, _xrHeaderTransducerTitle });
            resources.ApplyResources(_xrHeaderRow, "_xrHeaderRow");
            _xrHeaderRow.Name = "_xrHeaderRow";
            _xrHeaderRow.StylePriority.UseBorders = false;
            _xrHeaderRow.StylePriority.UseFont = false;

            // xrTableCell1
            xrTableCell1.Multiline = true;
            xrTableCell1.Name = "xrTableCell1";
            resources.ApplyResources(xrTableCell1, "xrTableCell1");

            // _xrHeaderEarTitle
            _xrHeaderEarTitle.Name = "_xrHeaderEarTitle";
            resources.ApplyResources(_xrHeaderEarTitle, "_xrHeaderEarTitle");

            // _xrHeaderTestDateTitle
            _xrHeaderTestDateTitle.Name = "_xrHeaderTestDateTitle";
            resources.ApplyResources(_xrHeaderTestDateTitle, "_xrHeaderTestDateTitle");

            // _xrHeaderTestResult
            _xrHeaderTestResult.Name = "_xrHeaderTestResult";
            resources.ApplyResources(_xrHeaderTestResult, "_xrHeaderTestResult");

            // _xrHeaderInstrument
            _xrHeaderInstrument.Name = "_xrHeaderInstrument";
            resources.ApplyResources(_xrHeaderInstrument, "_xrHeaderInstrument");

            // _xrHeaderTransducerTitle
            _xrHeaderTransducerTitle.Name = "_xrHeaderTransducerTitle";
            resources.ApplyResources(_xrHeaderTransducerTitle, "_xrHeaderTransducerTitle");

            // _reportBindingSource
            _reportBindingSource.DataSource = typeof(CommonTestInformationUiData);

            // CommonTestInformationSubReportA4
            Bands.AddRange(new Band[] { TopMargin, BottomMargin, Detail, GroupHeader1 });
            ComponentStorage.AddRange(new IComponent[] { _reportBindingSource });
            DataSource = _reportBindingSource;
            resources.ApplyResources(this, "$this");
            Version = "19.1";
            ((ISupportInitialize)_xrHeaderTable).EndInit();
            ((ISupportInitialize)_reportBindingSource).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
