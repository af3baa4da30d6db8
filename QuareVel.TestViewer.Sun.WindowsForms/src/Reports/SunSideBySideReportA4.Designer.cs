namespace QuareVel.TestViewer.Sun.WindowsForms.Reports
{
    partial class SunSideBySideReportA4
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Vom Komponenten-Designer generierter Code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SunSideBySideReportA4));
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            this.scoreLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.resultValue = new DevExpress.XtraReports.UI.XRLabel();
            this.resultLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.scoreValue = new DevExpress.XtraReports.UI.XRLabel();
            this.levelLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.levelText = new DevExpress.XtraReports.UI.XRLabel();
            this.noiseValue = new DevExpress.XtraReports.UI.XRLabel();
            this.noiseLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLanguage = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLanguageValue = new DevExpress.XtraReports.UI.XRLabel();
            this.charactersValue = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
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
            this.xrLabel2,
            this.scoreLabel,
            this.resultValue,
            this.resultLabel,
            this.scoreValue,
            this.levelLabel,
            this.levelText,
            this.noiseValue,
            this.noiseLabel,
            this.xrLanguage,
            this.xrLanguageValue,
            this.charactersValue,
            this.xrLabel1});
            this.Detail.KeepTogether = true;
            resources.ApplyResources(this.Detail, "Detail");
            this.Detail.Name = "Detail";
            // 
            // xrLabel2
            // 
            resources.ApplyResources(this.xrLabel2, "xrLabel2");
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel2.StylePriority.UseBackColor = false;
            this.xrLabel2.StylePriority.UseFont = false;
            this.xrLabel2.StylePriority.UseTextAlignment = false;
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
            this.resultValue.StylePriority.UseTextAlignment = false;
            // 
            // resultLabel
            //
            resources.ApplyResources(this.resultLabel, "resultLabel");
            this.resultLabel.Name = "resultLabel";
            this.resultLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.resultLabel.StylePriority.UsePadding = false;
            this.resultLabel.StylePriority.UseTextAlignment = false;
            // 
            // scoreValue
            // 
            resources.ApplyResources(this.scoreValue, "scoreValue");
            this.scoreValue.Name = "scoreValue";
            this.scoreValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.scoreValue.StylePriority.UsePadding = false;
            this.scoreValue.StylePriority.UseTextAlignment = false;
            // 
            // levelLabel
            // 
            resources.ApplyResources(this.levelLabel, "levelLabel");
            this.levelLabel.Name = "levelLabel";
            this.levelLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.levelLabel.StylePriority.UsePadding = false;
            this.levelLabel.StylePriority.UseTextAlignment = false;
            // 
            // levelText
            // 
            resources.ApplyResources(this.levelText, "levelText");
            this.levelText.Name = "levelText";
            this.levelText.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.levelText.StylePriority.UsePadding = false;
            this.levelText.StylePriority.UseTextAlignment = false;
            // 
            // noiseValue
            // 
            resources.ApplyResources(this.noiseValue, "noiseValue");
            this.noiseValue.Name = "noiseValue";
            this.noiseValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.noiseValue.StylePriority.UsePadding = false;
            this.noiseValue.StylePriority.UseTextAlignment = false;
            // 
            // noiseLabel
            // 
            resources.ApplyResources(this.noiseLabel, "noiseLabel");
            this.noiseLabel.Name = "noiseLabel";
            this.noiseLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.noiseLabel.StylePriority.UsePadding = false;
            this.noiseLabel.StylePriority.UseTextAlignment = false;
            // 
            // xrLanguage
            // 
            resources.ApplyResources(this.xrLanguage, "xrLanguage");
            this.xrLanguage.Name = "xrLanguage";
            this.xrLanguage.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.xrLanguage.StylePriority.UsePadding = false;
            this.xrLanguage.StylePriority.UseTextAlignment = false;
            // 
            // xrLanguageValue
            // 
            resources.ApplyResources(this.xrLanguageValue, "xrLanguageValue");
            this.xrLanguageValue.Name = "xrLanguageValue";
            this.xrLanguageValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.xrLanguageValue.StylePriority.UsePadding = false;
            this.xrLanguageValue.StylePriority.UseTextAlignment = false;
            // 
            // charactersValue
            // 
            resources.ApplyResources(this.charactersValue, "charactersValue");
            this.charactersValue.Name = "charactersValue";
            this.charactersValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.charactersValue.StylePriority.UsePadding = false;
            this.charactersValue.StylePriority.UseTextAlignment = false;
            // 
            // xrLabel1
            // 
            resources.ApplyResources(this.xrLabel1, "xrLabel1");
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.xrLabel1.StylePriority.UsePadding = false;
            this.xrLabel1.StylePriority.UseTextAlignment = false;
            // 
            // SunSideBySideReportA4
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

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (this._isDisposed) return;
            if (disposing)
            {
                BeforePrint -= OnBeforePrint;
                if (components != null)
                    components.Dispose();
                this._isDisposed = true;
            }
            base.Dispose(disposing);
        }

        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.XRLabel xrLanguage;
        private DevExpress.XtraReports.UI.XRLabel resultValue;
        private DevExpress.XtraReports.UI.XRLabel xrLanguageValue;
        private DevExpress.XtraReports.UI.XRLabel charactersValue;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        
        private DevExpress.XtraReports.UI.XRLabel levelLabel;
        private DevExpress.XtraReports.UI.XRLabel scoreLabel;
        private DevExpress.XtraReports.UI.XRLabel scoreValue;
        private DevExpress.XtraReports.UI.XRLabel resultLabel;
        private DevExpress.XtraReports.UI.XRLabel levelText;
        private DevExpress.XtraReports.UI.XRLabel noiseLabel;
        private DevExpress.XtraReports.UI.XRLabel noiseValue;
    }
}
