namespace QuareVel.TestViewer.Sun.WindowsForms.Reports
{
    partial class SunDetailReportLetter
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SunDetailReportLetter));
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.resultLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.scoreValue = new DevExpress.XtraReports.UI.XRLabel();
            this.scoreLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.resultValue = new DevExpress.XtraReports.UI.XRLabel();
            this.levelValue = new DevExpress.XtraReports.UI.XRLabel();
            this.levelLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.noiseLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.noiseValue = new DevExpress.XtraReports.UI.XRLabel();
            this.charactersValue = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            this.LanguageValue = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLanguage = new DevExpress.XtraReports.UI.XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // levelValue
            // 
            resources.ApplyResources(this.levelValue, "levelValue");
            this.levelValue.Name = "levelValue";
            this.levelValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.levelValue.StylePriority.UsePadding = false;
            // 
            // levelLabel
            // 
            resources.ApplyResources(this.levelLabel, "levelLabel");
            this.levelLabel.Name = "levelLabel";
            this.levelLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.levelLabel.StylePriority.UsePadding = false;
            this.levelLabel.StylePriority.UseTextAlignment = false;
            // 
            // scoreValue
            // 
            resources.ApplyResources(this.scoreValue, "scoreValue");
            this.scoreValue.Name = "scoreValue";
            this.scoreValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.scoreValue.StylePriority.UsePadding = false;
            // 
            // scoreLabel
            // 
            resources.ApplyResources(this.scoreLabel, "scoreLabel");
            this.scoreLabel.Name = "scoreLabel";
            this.scoreLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.scoreLabel.StylePriority.UsePadding = false;
            this.scoreLabel.StylePriority.UseTextAlignment = false;
            // 
            // resultValue
            // 
            resources.ApplyResources(this.resultValue, "resultValue");
            this.resultValue.Name = "resultValue";
            this.resultValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.resultValue.StylePriority.UsePadding = false;
            // 
            // resultLabel
            // 
            resources.ApplyResources(this.resultLabel, "resultLabel");
            this.resultLabel.Name = "resultLabel";
            this.resultLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.resultLabel.StylePriority.UsePadding = false;
            this.resultLabel.StylePriority.UseTextAlignment = false;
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
            this.noiseLabel,
            this.noiseValue,
            this.charactersValue,
            this.xrLabel2,
            this.LanguageValue,
            this.xrLanguage,
            this.resultValue,
            this.resultLabel,
            this.levelValue,
            this.scoreValue,
            this.levelLabel,
            this.scoreLabel});
            resources.ApplyResources(this.Detail, "Detail");
            this.Detail.Name = "Detail";
            this.Detail.StylePriority.UseFont = false;
            // 
            // noiseLabel
            // 
            resources.ApplyResources(this.noiseLabel, "noiseLabel");
            this.noiseLabel.Name = "noiseLabel";
            this.noiseLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.noiseLabel.StylePriority.UsePadding = false;
            this.noiseLabel.StylePriority.UseTextAlignment = false;
            // 
            // noiseValue
            // 
            resources.ApplyResources(this.noiseValue, "noiseValue");
            this.noiseValue.Name = "noiseValue";
            this.noiseValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.noiseValue.StylePriority.UsePadding = false;
            // 
            // charactersValue
            // 
            resources.ApplyResources(this.charactersValue, "charactersValue");
            this.charactersValue.Name = "charactersValue";
            this.charactersValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.charactersValue.StylePriority.UsePadding = false;
            // 
            // xrLabel2
            // 
            resources.ApplyResources(this.xrLabel2, "xrLabel2");
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.xrLabel2.StylePriority.UsePadding = false;
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            // 
            // LanguageValue
            // 
            resources.ApplyResources(this.LanguageValue, "LanguageValue");
            this.LanguageValue.Name = "LanguageValue";
            this.LanguageValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.LanguageValue.StylePriority.UsePadding = false;
            // 
            // xrLanguage
            // 
            resources.ApplyResources(this.xrLanguage, "xrLanguage");
            this.xrLanguage.Name = "xrLanguage";
            this.xrLanguage.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.xrLanguage.StylePriority.UsePadding = false;
            this.xrLanguage.StylePriority.UseTextAlignment = false;
            // 
            // SunDetailReportLetter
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

        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.XRLabel resultLabel;
        private DevExpress.XtraReports.UI.XRLabel scoreValue;
        private DevExpress.XtraReports.UI.XRLabel scoreLabel;
        private DevExpress.XtraReports.UI.XRLabel resultValue;
        private DevExpress.XtraReports.UI.XRLabel levelValue;
        private DevExpress.XtraReports.UI.XRLabel levelLabel;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.XRLabel LanguageValue;
        private DevExpress.XtraReports.UI.XRLabel xrLanguage;
        private DevExpress.XtraReports.UI.XRLabel charactersValue;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.XRLabel noiseLabel;
        private DevExpress.XtraReports.UI.XRLabel noiseValue;
    }
}
