using System.ComponentModel;
using DevExpress.XtraPrinting;

namespace QuareVel.TestViewer.Basd.WindowsForms.Report
{
    partial class BasdSideBySideReportLetter
    {
        #region Private Fields

        private IContainer components;

        private global::DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private global::DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private global::DevExpress.XtraReports.UI.DetailBand Detail;
        private global::DevExpress.XtraReports.UI.XRLabel xrSideBySideReportHeaderLabel;
        private global::DevExpress.XtraReports.UI.XRLabel testModeLabel;
        private global::DevExpress.XtraReports.UI.XRLabel testModeValue;
        private global::DevExpress.XtraReports.UI.XRLabel presentationLabel;
        private global::DevExpress.XtraReports.UI.XRLabel presentationValue;
        private global::DevExpress.XtraReports.UI.XRLabel levelLabel;
        private global::DevExpress.XtraReports.UI.XRLabel levelValue;
        private global::DevExpress.XtraReports.UI.XRLabel frequencyLabel;
        private global::DevExpress.XtraReports.UI.XRLabel frequencyValue;
        private global::DevExpress.XtraReports.UI.XRLabel trialsLabel;
        private global::DevExpress.XtraReports.UI.XRLabel trialsValue;
        private global::DevExpress.XtraReports.UI.XRLabel reversalsLabel;
        private global::DevExpress.XtraReports.UI.XRLabel reversalsValue;
        private global::DevExpress.XtraReports.UI.XRLabel resultLabel;
        private global::DevExpress.XtraReports.UI.XRLabel resultValue;

        #endregion

        #region Private Methods

        #region InitializeComponent
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BasdSideBySideReportLetter));
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.xrSideBySideReportHeaderLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.testModeLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.presentationLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.levelLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.frequencyLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.trialsLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.reversalsLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.resultLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.testModeValue = new DevExpress.XtraReports.UI.XRLabel();
            this.presentationValue = new DevExpress.XtraReports.UI.XRLabel();
            this.levelValue = new DevExpress.XtraReports.UI.XRLabel();
            this.frequencyValue = new DevExpress.XtraReports.UI.XRLabel();
            this.trialsValue = new DevExpress.XtraReports.UI.XRLabel();
            this.reversalsValue = new DevExpress.XtraReports.UI.XRLabel();
            this.resultValue = new DevExpress.XtraReports.UI.XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // TopMargin
            // 
            resources.ApplyResources(this.TopMargin, "TopMargin");
            this.TopMargin.Name = "TopMargin";
            // 
            // BottomMargin
            // 
            resources.ApplyResources(this.BottomMargin, "BottomMargin");
            this.BottomMargin.Name = "BottomMargin";
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrSideBySideReportHeaderLabel,
            this.testModeLabel,
            this.presentationLabel,
            this.levelLabel,
            this.frequencyLabel,
            this.trialsLabel,
            this.reversalsLabel,
            this.resultLabel,
            this.testModeValue,
            this.presentationValue,
            this.levelValue,
            this.frequencyValue,
            this.trialsValue,
            this.reversalsValue,
            this.resultValue});
            resources.ApplyResources(this.Detail, "Detail");
            this.Detail.KeepTogether = true;
            this.Detail.Name = "Detail";
            // 
            // xrSideBySideReportHeaderLabel
            //
            resources.ApplyResources(this.xrSideBySideReportHeaderLabel, "xrSideBySideReportHeaderLabel");
            this.xrSideBySideReportHeaderLabel.Borders = ((DevExpress.XtraPrinting.BorderSide)((((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top) 
            | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrSideBySideReportHeaderLabel.Name = "xrSideBySideReportHeaderLabel";
            this.xrSideBySideReportHeaderLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrSideBySideReportHeaderLabel.StylePriority.UseBackColor = false;
            this.xrSideBySideReportHeaderLabel.StylePriority.UseBorders = false;
            this.xrSideBySideReportHeaderLabel.StylePriority.UseFont = false;
            this.xrSideBySideReportHeaderLabel.StylePriority.UsePadding = false;
            this.xrSideBySideReportHeaderLabel.StylePriority.UseTextAlignment = false;
            // 
            // testModeLabel
            // 
            resources.ApplyResources(this.testModeLabel, "testModeLabel");
            this.testModeLabel.Name = "testModeLabel";
            this.testModeLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 3, 0, 100F);
            this.testModeLabel.StylePriority.UsePadding = false;
            // 
            // presentationLabel
            // 
            resources.ApplyResources(this.presentationLabel, "presentationLabel");
            this.presentationLabel.Name = "presentationLabel";
            this.presentationLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 3, 0, 100F);
            this.presentationLabel.StylePriority.UsePadding = false;
            // 
            // levelLabel
            // 
            resources.ApplyResources(this.levelLabel, "levelLabel");
            this.levelLabel.Name = "levelLabel";
            this.levelLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 3, 0, 100F);
            this.levelLabel.StylePriority.UsePadding = false;
            // 
            // frequencyLabel
            // 
            resources.ApplyResources(this.frequencyLabel, "frequencyLabel");
            this.frequencyLabel.Name = "frequencyLabel";
            this.frequencyLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 3, 0, 100F);
            this.frequencyLabel.StylePriority.UsePadding = false;
            // 
            // trialsLabel
            // 
            resources.ApplyResources(this.trialsLabel, "trialsLabel");
            this.trialsLabel.Name = "trialsLabel";
            this.trialsLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 3, 0, 100F);
            this.trialsLabel.StylePriority.UsePadding = false;
            // 
            // reversalsLabel
            // 
            resources.ApplyResources(this.reversalsLabel, "reversalsLabel");
            this.reversalsLabel.Name = "reversalsLabel";
            this.reversalsLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 3, 0, 100F);
            this.reversalsLabel.StylePriority.UsePadding = false;
            // 
            // resultLabel
            // 
            resources.ApplyResources(this.resultLabel, "resultLabel");
            this.resultLabel.Name = "resultLabel";
            this.resultLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 3, 0, 100F);
            this.resultLabel.StylePriority.UsePadding = false;
            // 
            // testModeValue
            // 
            resources.ApplyResources(this.testModeValue, "testModeValue");
            this.testModeValue.Name = "testModeValue";
            this.testModeValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // presentationValue
            // 
            resources.ApplyResources(this.presentationValue, "presentationValue");
            this.presentationValue.Name = "presentationValue";
            this.presentationValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // levelValue
            // 
            resources.ApplyResources(this.levelValue, "levelValue");
            this.levelValue.Name = "levelValue";
            this.levelValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // frequencyValue
            // 
            resources.ApplyResources(this.frequencyValue, "frequencyValue");
            this.frequencyValue.Name = "frequencyValue";
            this.frequencyValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // trialsValue
            // 
            resources.ApplyResources(this.trialsValue, "trialsValue");
            this.trialsValue.Name = "trialsValue";
            this.trialsValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // reversalsValue
            // 
            resources.ApplyResources(this.reversalsValue, "reversalsValue");
            this.reversalsValue.Name = "reversalsValue";
            this.reversalsValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // resultValue
            // 
            resources.ApplyResources(this.resultValue, "resultValue");
            this.resultValue.Name = "resultValue";
            this.resultValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // BasdSideBySideReportLetter
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin});
            resources.ApplyResources(this, "$this");
            this.Version = "19.1";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        #endregion

        #endregion
    }
}
