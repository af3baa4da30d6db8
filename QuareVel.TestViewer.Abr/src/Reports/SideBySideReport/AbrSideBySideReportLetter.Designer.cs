using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace QuareVel.TestViewer.Abr.Reports.SideBySideReport {
    partial class AbrSideBySideReportLetter {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.printableComponentContainer2 = new DevExpress.XtraReports.UI.PrintableComponentContainer();
            this.printableComponentContainer1 = new DevExpress.XtraReports.UI.PrintableComponentContainer();
            this.labelAveragesValue = new DevExpress.XtraReports.UI.XRLabel();
            this.labelStimulusPolarityValue = new DevExpress.XtraReports.UI.XRLabel();
            this.labelAverages = new DevExpress.XtraReports.UI.XRLabel();
            this.labelStimulusPolarity = new DevExpress.XtraReports.UI.XRLabel();
            this.labelStimulusRateValue = new DevExpress.XtraReports.UI.XRLabel();
            this.labelStimulusTypeValue = new DevExpress.XtraReports.UI.XRLabel();
            this.labelStimulusRate = new DevExpress.XtraReports.UI.XRLabel();
            this.labelStimulusType = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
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
            this.printableComponentContainer2,
            this.printableComponentContainer1,
            this.labelAveragesValue,
            this.labelStimulusPolarityValue,
            this.labelAverages,
            this.labelStimulusPolarity,
            this.labelStimulusRateValue,
            this.labelStimulusTypeValue,
            this.labelStimulusRate,
            this.labelStimulusType,
            this.xrLabel2});
            this.Detail.HeightF = 511.6667F;
            this.Detail.KeepTogether = true;
            this.Detail.Name = "Detail";
            // 
            // printableComponentContainer2
            // 
            this.printableComponentContainer2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 290.125F);
            this.printableComponentContainer2.Name = "printableComponentContainer2";
            this.printableComponentContainer2.SizeF = new System.Drawing.SizeF(360F, 220F);
            // 
            // printableComponentContainer1
            // 
            this.printableComponentContainer1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 70.12501F);
            this.printableComponentContainer1.Name = "printableComponentContainer1";
            this.printableComponentContainer1.SizeF = new System.Drawing.SizeF(360F, 220F);
            // 
            // labelAveragesValue
            // 
            this.labelAveragesValue.Font = new System.Drawing.Font("Arial", 9F);
            this.labelAveragesValue.LocationFloat = new DevExpress.Utils.PointFloat(273.5417F, 23F);
            this.labelAveragesValue.Name = "labelAveragesValue";
            this.labelAveragesValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.labelAveragesValue.SizeF = new System.Drawing.SizeF(86.45833F, 15.70833F);
            this.labelAveragesValue.StylePriority.UseFont = false;
            // 
            // labelStimulusPolarityValue
            // 
            this.labelStimulusPolarityValue.Font = new System.Drawing.Font("Arial", 9F);
            this.labelStimulusPolarityValue.LocationFloat = new DevExpress.Utils.PointFloat(102.7917F, 54.41669F);
            this.labelStimulusPolarityValue.Name = "labelStimulusPolarityValue";
            this.labelStimulusPolarityValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.labelStimulusPolarityValue.SizeF = new System.Drawing.SizeF(257.2083F, 15.70833F);
            this.labelStimulusPolarityValue.StylePriority.UseFont = false;
            // 
            // labelAverages
            // 
            this.labelAverages.Font = new System.Drawing.Font("Arial", 9F);
            this.labelAverages.LocationFloat = new DevExpress.Utils.PointFloat(190.5416F, 23.00002F);
            this.labelAverages.Name = "labelAverages";
            this.labelAverages.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.labelAverages.SizeF = new System.Drawing.SizeF(82.99998F, 15.70833F);
            this.labelAverages.StylePriority.UseFont = false;
            this.labelAverages.Text = "Averages:";
            // 
            // labelStimulusPolarity
            // 
            this.labelStimulusPolarity.Font = new System.Drawing.Font("Arial", 9F);
            this.labelStimulusPolarity.LocationFloat = new DevExpress.Utils.PointFloat(0F, 54.41667F);
            this.labelStimulusPolarity.Name = "labelStimulusPolarity";
            this.labelStimulusPolarity.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.labelStimulusPolarity.SizeF = new System.Drawing.SizeF(102.7917F, 15.70833F);
            this.labelStimulusPolarity.StylePriority.UseFont = false;
            this.labelStimulusPolarity.Text = "Stim. Polarity:";
            // 
            // labelStimulusRateValue
            // 
            this.labelStimulusRateValue.Font = new System.Drawing.Font("Arial", 9F);
            this.labelStimulusRateValue.LocationFloat = new DevExpress.Utils.PointFloat(102.7917F, 38.70834F);
            this.labelStimulusRateValue.Name = "labelStimulusRateValue";
            this.labelStimulusRateValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.labelStimulusRateValue.SizeF = new System.Drawing.SizeF(63.54165F, 15.70833F);
            this.labelStimulusRateValue.StylePriority.UseFont = false;
            // 
            // labelStimulusTypeValue
            // 
            this.labelStimulusTypeValue.Font = new System.Drawing.Font("Arial", 9F);
            this.labelStimulusTypeValue.LocationFloat = new DevExpress.Utils.PointFloat(102.7917F, 23F);
            this.labelStimulusTypeValue.Name = "labelStimulusTypeValue";
            this.labelStimulusTypeValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.labelStimulusTypeValue.SizeF = new System.Drawing.SizeF(63.54167F, 15.70833F);
            this.labelStimulusTypeValue.StylePriority.UseFont = false;
            // 
            // labelStimulusRate
            // 
            this.labelStimulusRate.Font = new System.Drawing.Font("Arial", 9F);
            this.labelStimulusRate.LocationFloat = new DevExpress.Utils.PointFloat(0F, 38.70835F);
            this.labelStimulusRate.Name = "labelStimulusRate";
            this.labelStimulusRate.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.labelStimulusRate.SizeF = new System.Drawing.SizeF(102.7917F, 15.70833F);
            this.labelStimulusRate.StylePriority.UseFont = false;
            this.labelStimulusRate.Text = "Stim. Rate:";
            // 
            // labelStimulusType
            // 
            this.labelStimulusType.Font = new System.Drawing.Font("Arial", 9F);
            this.labelStimulusType.LocationFloat = new DevExpress.Utils.PointFloat(0F, 23.00002F);
            this.labelStimulusType.Name = "labelStimulusType";
            this.labelStimulusType.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.labelStimulusType.SizeF = new System.Drawing.SizeF(102.7917F, 15.70833F);
            this.labelStimulusType.StylePriority.UseFont = false;
            this.labelStimulusType.Text = "Stim. Type:";
            // 
            // xrLabel2
            // 
            this.xrLabel2.BackColor = System.Drawing.Color.Empty;
            this.xrLabel2.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel2.Font = new System.Drawing.Font("Arial", 11F);
            this.xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel2.SizeF = new System.Drawing.SizeF(360F, 23F);
            this.xrLabel2.StylePriority.UseBackColor = false;
            this.xrLabel2.StylePriority.UseBorders = false;
            this.xrLabel2.StylePriority.UseFont = false;
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            this.xrLabel2.Text = "ABR Traces";
            this.xrLabel2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // AbrSideBySideReportLetter
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.TopMargin,
            this.BottomMargin,
            this.Detail});
            this.Font = new System.Drawing.Font("Arial", 9.75F);
            this.Margins = new System.Drawing.Printing.Margins(60, 430, 40, 40);
            this.Version = "19.1";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion

        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private XRLabel xrLabel2;
        private PrintableComponentContainer printableComponentContainer1;
        private XRLabel labelAveragesValue;
        private XRLabel labelStimulusPolarityValue;
        private XRLabel labelAverages;
        private XRLabel labelStimulusPolarity;
        private XRLabel labelStimulusRateValue;
        private XRLabel labelStimulusTypeValue;
        private XRLabel labelStimulusRate;
        private XRLabel labelStimulusType;
        private PrintableComponentContainer printableComponentContainer2;
    }
}
