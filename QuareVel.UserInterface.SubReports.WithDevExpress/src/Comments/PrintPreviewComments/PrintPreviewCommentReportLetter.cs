/*
 * Lays out a comment sheet with a "Comment:" caption, a bordered multiline label 730 units wide,
 * two hidden dotted lines and an examiner signature line. No PaperKind or page size is set, so the
 * report's default paper applies. Before printing, the report passes its ReportParameterSet to the
 * view model, which rebuilds its data, and then writes the comment it found into the label. Assign
 * ReportParameterSet before the document is generated, or the label prints empty.
 */
using System;
using System.ComponentModel;
using global::DevExpress.XtraReports.UI;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;

namespace QuareVel.UserInterface.SubReports.WithDevExpress.Comments.PrintPreviewComments
{
    public class PrintPreviewCommentReportLetter : XtraReport, IAcceptReportParameterSet
    {
        private readonly PrintPreviewCommentReportViewModel _viewModel;
        public ReportParameterSet ReportParameterSet { get; set; }

        private PrintPreviewCommentReportLetter()
        {
            this.InitializeComponent();
            this.BeforePrint += OnBeforePrint;
        }

        public PrintPreviewCommentReportLetter(PrintPreviewCommentReportViewModel viewModel)
        : this()
        {
            this._viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
        }


        /// <summary>
        /// Initialize replaces PrintPreviewData, so it must run before Comment is read on the next
        /// line.
        /// </summary>
        private void OnBeforePrint(object sender, CancelEventArgs e)
        {
            _viewModel.Initialize(ReportParameterSet);
            if (_xrCommentPreviewLine != null) this._xrCommentPreviewLine.Text = _viewModel.PrintPreviewData?.Comment;
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the container that holds the binding source, then lets the base report
            // release its bands.
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        #region Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.TopMargin = new global::DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new global::DevExpress.XtraReports.UI.BottomMarginBand();
            this.Detail = new global::DevExpress.XtraReports.UI.DetailBand();
            this._xrLabelComment = new global::DevExpress.XtraReports.UI.XRLabel();
            this._xrCommentPreviewLine = new global::DevExpress.XtraReports.UI.XRLabel();
            this._xrLabelExaminer = new global::DevExpress.XtraReports.UI.XRLabel();
            this._xrExaminer = new global::DevExpress.XtraReports.UI.XRLabel();
            this._xrCommentLine2 = new global::DevExpress.XtraReports.UI.XRLabel();
            this._xrCommentLine1 = new global::DevExpress.XtraReports.UI.XRLabel();
            this._reportBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._reportBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // TopMargin
            // 
            this.TopMargin.HeightF = 40F;
            this.TopMargin.Name = "TopMargin";
            // 
            // BottomMargin
            // 
            this.BottomMargin.HeightF = 40F;
            this.BottomMargin.Name = "BottomMargin";
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new global::DevExpress.XtraReports.UI.XRControl[] {
            this._xrLabelComment,
            this._xrCommentPreviewLine,
            this._xrLabelExaminer,
            this._xrExaminer,
            this._xrCommentLine2,
            this._xrCommentLine1});
            this.Detail.HeightF = 188.75F;
            this.Detail.Name = "Detail";
            // 
            // _xrLabelComment
            // 
            this._xrLabelComment.Font = new global::DevExpress.Drawing.DXFont("Arial", 9.75F);
            this._xrLabelComment.LocationFloat = new global::DevExpress.Utils.PointFloat(0F, 0F);
            this._xrLabelComment.Name = "_xrLabelComment";
            this._xrLabelComment.Padding = new global::DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this._xrLabelComment.ProcessDuplicatesMode = global::DevExpress.XtraReports.UI.ProcessDuplicatesMode.SuppressAndShrink;
            this._xrLabelComment.ProcessNullValues = global::DevExpress.XtraReports.UI.ValueSuppressType.SuppressAndShrink;
            this._xrLabelComment.SizeF = new System.Drawing.SizeF(178.75F, 25F);
            this._xrLabelComment.StylePriority.UseFont = false;
            this._xrLabelComment.StylePriority.UseTextAlignment = false;
            this._xrLabelComment.Text = "Comment:";
            // 
            // _xrCommentPreviewLine
            // 
            this._xrCommentPreviewLine.BackColor = System.Drawing.Color.Transparent;
            this._xrCommentPreviewLine.Borders = global::DevExpress.XtraPrinting.BorderSide.Left | global::DevExpress.XtraPrinting.BorderSide.Top | global::DevExpress.XtraPrinting.BorderSide.Right | global::DevExpress.XtraPrinting.BorderSide.Bottom;
            this._xrCommentPreviewLine.EditOptions.Enabled = true;
            this._xrCommentPreviewLine.Font = new global::DevExpress.Drawing.DXFont("Arial", 11.25F, global::DevExpress.Drawing.DXFontStyle.Bold);
            this._xrCommentPreviewLine.LocationFloat = new global::DevExpress.Utils.PointFloat(0F, 25F);
            this._xrCommentPreviewLine.Multiline = true;
            this._xrCommentPreviewLine.Name = "_xrCommentPreviewLine";
            this._xrCommentPreviewLine.Padding = new global::DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this._xrCommentPreviewLine.SizeF = new System.Drawing.SizeF(730.0001F, 99.99998F);
            this._xrCommentPreviewLine.StylePriority.UseBackColor = false;
            this._xrCommentPreviewLine.StylePriority.UseBorders = false;
            this._xrCommentPreviewLine.StylePriority.UseFont = false;
            this._xrCommentPreviewLine.StylePriority.UseTextAlignment = false;
            // 
            // _xrLabelExaminer
            // 
            this._xrLabelExaminer.Font = new global::DevExpress.Drawing.DXFont("Arial", 9.75F);
            this._xrLabelExaminer.LocationFloat = new global::DevExpress.Utils.PointFloat(0F, 145F);
            this._xrLabelExaminer.Name = "_xrLabelExaminer";
            this._xrLabelExaminer.Padding = new global::DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this._xrLabelExaminer.ProcessDuplicatesMode = global::DevExpress.XtraReports.UI.ProcessDuplicatesMode.SuppressAndShrink;
            this._xrLabelExaminer.ProcessNullValues = global::DevExpress.XtraReports.UI.ValueSuppressType.SuppressAndShrink;
            this._xrLabelExaminer.SizeF = new System.Drawing.SizeF(135F, 25F);
            this._xrLabelExaminer.StylePriority.UseFont = false;
            this._xrLabelExaminer.StylePriority.UseTextAlignment = false;
            this._xrLabelExaminer.Text = "Examiner/Signature:";
            // 
            // _xrExaminer
            // 
            this._xrExaminer.BorderDashStyle = global::DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this._xrExaminer.Borders = global::DevExpress.XtraPrinting.BorderSide.Bottom;
            this._xrExaminer.BorderWidth = 1F;
            this._xrExaminer.Font = new global::DevExpress.Drawing.DXFont("Arial", 9.75F);
            this._xrExaminer.LocationFloat = new global::DevExpress.Utils.PointFloat(135F, 145F);
            this._xrExaminer.Name = "_xrExaminer";
            this._xrExaminer.Padding = new global::DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this._xrExaminer.SizeF = new System.Drawing.SizeF(300F, 25F);
            this._xrExaminer.StylePriority.UseFont = false;
            // 
            // _xrCommentLine2
            // 
            this._xrCommentLine2.BorderDashStyle = global::DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this._xrCommentLine2.Borders = global::DevExpress.XtraPrinting.BorderSide.Bottom;
            this._xrCommentLine2.Font = new global::DevExpress.Drawing.DXFont("Arial", 11.25F);
            this._xrCommentLine2.LocationFloat = new global::DevExpress.Utils.PointFloat(0F, 76.91669F);
            this._xrCommentLine2.Name = "_xrCommentLine2";
            this._xrCommentLine2.Padding = new global::DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this._xrCommentLine2.SizeF = new System.Drawing.SizeF(730.0001F, 25F);
            this._xrCommentLine2.StylePriority.UseBorderDashStyle = false;
            this._xrCommentLine2.StylePriority.UseBorders = false;
            this._xrCommentLine2.StylePriority.UseFont = false;
            this._xrCommentLine2.Visible = false;
            // 
            // _xrCommentLine1
            // 
            this._xrCommentLine1.BorderDashStyle = global::DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this._xrCommentLine1.Borders = global::DevExpress.XtraPrinting.BorderSide.Bottom;
            this._xrCommentLine1.Font = new global::DevExpress.Drawing.DXFont("Arial", 11.25F);
            this._xrCommentLine1.LocationFloat = new global::DevExpress.Utils.PointFloat(0F, 38.91668F);
            this._xrCommentLine1.Name = "_xrCommentLine1";
            this._xrCommentLine1.Padding = new global::DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this._xrCommentLine1.SizeF = new System.Drawing.SizeF(730.0001F, 25F);
            this._xrCommentLine1.StylePriority.UseBorderDashStyle = false;
            this._xrCommentLine1.StylePriority.UseBorders = false;
            this._xrCommentLine1.StylePriority.UseFont = false;
            this._xrCommentLine1.Visible = false;
            // 
            // _reportBindingSource
            // 
            this._reportBindingSource.DataSource = typeof(PrintPreviewCommentUiData);
            // 
            // PrintPreviewCommentReportLetter
            // 
            this.Bands.AddRange(new global::DevExpress.XtraReports.UI.Band[] {
            this.TopMargin,
            this.BottomMargin,
            this.Detail});
            this.ComponentStorage.AddRange(new System.ComponentModel.IComponent[] {
            this._reportBindingSource});
            this.DataSource = this._reportBindingSource;
            this.Font = new global::DevExpress.Drawing.DXFont("Arial", 9.75F);
            this.Margins = new global::DevExpress.Drawing.DXMargins(60F, 60F, 40F, 40F);
            this.Version = "19.1";
            ((System.ComponentModel.ISupportInitialize)(this._reportBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.XRLabel _xrCommentPreviewLine;
        private DevExpress.XtraReports.UI.XRLabel _xrCommentLine2;
        private DevExpress.XtraReports.UI.XRLabel _xrCommentLine1;
        private DevExpress.XtraReports.UI.XRLabel _xrLabelExaminer;
        private DevExpress.XtraReports.UI.XRLabel _xrExaminer;
        #endregion

        private System.Windows.Forms.BindingSource _reportBindingSource;
        private DevExpress.XtraReports.UI.XRLabel _xrLabelComment;
    }
}
