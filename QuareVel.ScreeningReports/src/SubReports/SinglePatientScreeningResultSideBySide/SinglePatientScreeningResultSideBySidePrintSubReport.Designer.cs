#nullable disable
namespace QuareVel.ScreeningReports.SubReports.SinglePatientScreeningResultSideBySide
{
    partial class SinglePatientScreeningResultSideBySidePrintSubReport
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Designer

        private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
        private DevExpress.XtraReports.UI.DetailBand detailBand1;
        private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        private DevExpress.XtraReports.UI.XRPictureBox _tcImageLeftEarColumn;
        private DevExpress.XtraReports.UI.XRPictureBox _tcImageRightEarColumn;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            this.detailBand1 = new DevExpress.XtraReports.UI.DetailBand();
            this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            this._tcImageLeftEarColumn = new DevExpress.XtraReports.UI.XRPictureBox();
            this._tcImageRightEarColumn = new DevExpress.XtraReports.UI.XRPictureBox();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // topMarginBand1
            // 
            this.topMarginBand1.HeightF = 0F;
            this.topMarginBand1.Name = "topMarginBand1";
            // 
            // detailBand1
            // 
            this.detailBand1.HeightF = 0F;
            this.detailBand1.Name = "detailBand1";
            // 
            // bottomMarginBand1
            // 
            this.bottomMarginBand1.HeightF = 0F;
            this.bottomMarginBand1.Name = "bottomMarginBand1";
            // 
            // PageHeader
            // 
            this.PageHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this._tcImageLeftEarColumn,
            this._tcImageRightEarColumn});
            this.PageHeader.HeightF = 25.75F;
            this.PageHeader.Name = "PageHeader";
            // 
            // _tcImageLeftEarColumn
            // 
            this._tcImageLeftEarColumn.AnchorVertical = DevExpress.XtraReports.UI.VerticalAnchorStyles.Both;
            this._tcImageLeftEarColumn.LocationFloat = new DevExpress.Utils.PointFloat(510.5F, 0F);
            this._tcImageLeftEarColumn.Name = "_tcImageLeftEarColumn";
            this._tcImageLeftEarColumn.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this._tcImageLeftEarColumn.SizeF = new System.Drawing.SizeF(32F, 25.75F);
            this._tcImageLeftEarColumn.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            this._tcImageLeftEarColumn.StylePriority.UsePadding = false;
            // 
            // _tcImageRightEarColumn
            // 
            this._tcImageRightEarColumn.AnchorVertical = DevExpress.XtraReports.UI.VerticalAnchorStyles.Both;
            this._tcImageRightEarColumn.ImageAlignment = DevExpress.XtraPrinting.ImageAlignment.MiddleCenter;
            this._tcImageRightEarColumn.LocationFloat = new DevExpress.Utils.PointFloat(162.5F, 0F);
            this._tcImageRightEarColumn.Name = "_tcImageRightEarColumn";
            this._tcImageRightEarColumn.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this._tcImageRightEarColumn.SizeF = new System.Drawing.SizeF(32F, 25.75F);
            this._tcImageRightEarColumn.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            this._tcImageRightEarColumn.StylePriority.UsePadding = false;
            // 
            // SinglePatientScreeningResultSideBySidePrintSubReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.topMarginBand1,
            this.detailBand1,
            this.bottomMarginBand1,
            this.PageHeader});
            this.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
            this.Margins = new DevExpress.Drawing.DXMargins(60F, 60F, 0F, 0F);
            this.PageHeight = 1169;
            this.PageWidth = 827;
            this.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
            this.Version = "24.2";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        #endregion Designer
    }
}
#nullable restore
