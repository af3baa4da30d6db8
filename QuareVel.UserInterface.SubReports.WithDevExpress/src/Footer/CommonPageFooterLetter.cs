/*
 * Prints the same three-part page footer as the A4 variant, driven the same way by the view model
 * at BeforePrint. It differs only in the widths and positions of its controls and in setting no
 * paper kind or page size.
 */
using System.ComponentModel;
using DevExpress.XtraReports.UI;

namespace QuareVel.UserInterface.SubReports.WithDevExpress.Footer;

public class CommonPageFooterLetter : XtraReport
{
    private readonly CommonPageFooterViewModel _viewModel;

    private System.ComponentModel.IContainer components;
    private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
    private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
    private DevExpress.XtraReports.UI.DetailBand Detail;
    private System.Windows.Forms.BindingSource _reportBindingSource;
    private DevExpress.XtraReports.UI.XRLabel _xrReportDate;
    private DevExpress.XtraReports.UI.XRLabel _xrApplicationInformation;
    private DevExpress.XtraReports.UI.XRPageInfo _xrPageInfo1;

    private CommonPageFooterLetter()
    {
        InitializeComponent();

        BeforePrint += OnBeforePrint;
    }

    public CommonPageFooterLetter(CommonPageFooterViewModel viewModel) : this()
    {
        _viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
    }

    private void OnBeforePrint(object? sender, CancelEventArgs e)
    {
        // Rebuilds the footer data on each print, so the timestamp reflects the print time.
        _viewModel.Initialize(null);

        if (_reportBindingSource != null)
        {
            _reportBindingSource.DataSource = _viewModel.CommonReportInformationUiData;
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// The field names [ReportCreationText] and [ApplicationInformation] must match the properties
    /// of ReportInformationUiData. The typeof data source only supplies the schema until the print
    /// handler replaces it.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
        this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
        this.Detail = new DevExpress.XtraReports.UI.DetailBand();
        this._reportBindingSource = new System.Windows.Forms.BindingSource(this.components);
        this._xrReportDate = new DevExpress.XtraReports.UI.XRLabel();
        this._xrApplicationInformation = new DevExpress.XtraReports.UI.XRLabel();
        this._xrPageInfo1 = new DevExpress.XtraReports.UI.XRPageInfo();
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
        this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this._xrReportDate,
            this._xrApplicationInformation,
            this._xrPageInfo1});
        this.Detail.HeightF = 25.41669F;
        this.Detail.Name = "Detail";
        // 
        // _reportBindingSource
        // 
        this._reportBindingSource.DataSource = typeof(ReportInformationUiData);
        // 
        // _xrReportDate
        // 
        this._xrReportDate.AutoWidth = true;
        this._xrReportDate.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ReportCreationText]")});
        this._xrReportDate.Font = new DevExpress.Drawing.DXFont("Arial", 10F, DevExpress.Drawing.DXFontStyle.Italic);
        this._xrReportDate.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
        this._xrReportDate.Name = "_xrReportDate";
        this._xrReportDate.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
        this._xrReportDate.SizeF = new System.Drawing.SizeF(230.5416F, 25F);
        this._xrReportDate.StylePriority.UseFont = false;
        this._xrReportDate.StylePriority.UseTextAlignment = false;
        this._xrReportDate.WordWrap = false;
        // 
        // _xrApplicationInformation
        // 
        this._xrApplicationInformation.AutoWidth = true;
        this._xrApplicationInformation.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ApplicationInformation]")});
        this._xrApplicationInformation.Font = new DevExpress.Drawing.DXFont("Arial", 10F, DevExpress.Drawing.DXFontStyle.Italic);
        this._xrApplicationInformation.LocationFloat = new DevExpress.Utils.PointFloat(240.625F, 0F);
        this._xrApplicationInformation.Name = "_xrApplicationInformation";
        this._xrApplicationInformation.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
        this._xrApplicationInformation.SizeF = new System.Drawing.SizeF(271.6668F, 25F);
        this._xrApplicationInformation.StylePriority.UseFont = false;
        this._xrApplicationInformation.StylePriority.UseTextAlignment = false;
        this._xrApplicationInformation.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
        this._xrApplicationInformation.WordWrap = false;
        // 
        // _xrPageInfo1
        // 
        this._xrPageInfo1.Font = new DevExpress.Drawing.DXFont("Arial", 10F, DevExpress.Drawing.DXFontStyle.Italic);
        this._xrPageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(537F, 0F);
        this._xrPageInfo1.Name = "_xrPageInfo1";
        this._xrPageInfo1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
        this._xrPageInfo1.SizeF = new System.Drawing.SizeF(193.0001F, 25F);
        this._xrPageInfo1.StylePriority.UseFont = false;
        this._xrPageInfo1.StylePriority.UseTextAlignment = false;
        this._xrPageInfo1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
        this._xrPageInfo1.TextFormatString = "Page {0} / {1}";
        // 
        // CommonPageFooterLetter
        // 
        this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.TopMargin,
            this.BottomMargin,
            this.Detail});
        this.ComponentStorage.AddRange(new System.ComponentModel.IComponent[] {
            this._reportBindingSource});
        this.DataSource = this._reportBindingSource;
        this.Font = new DevExpress.Drawing.DXFont("Arial", 9.75F);
        this.Margins = new DevExpress.Drawing.DXMargins(60F, 60F, 40F, 40F);
        this.Version = "19.1";
        ((System.ComponentModel.ISupportInitialize)(this._reportBindingSource)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
    }
}
