namespace QuareVel.TestViewer.Maus.WindowsForms
{
    partial class MausTestViewer
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraTab.XtraTabControl TestInformation;
        private DevExpress.XtraTab.XtraTabPage tabResult;
        private DevExpress.XtraTab.XtraTabPage tabDeviceInformation;
        private DevExpress.XtraTab.XtraTabPage tabComments;
        private System.Windows.Forms.TableLayoutPanel resultTable;
        private DevExpress.XtraEditors.LabelControl _ageGroupCaption;
        private DevExpress.XtraEditors.LabelControl _ageGroup;
        private DevExpress.XtraEditors.LabelControl[] _scoreCaptions;
        private DevExpress.XtraEditors.LabelControl[] _scoreLabels;

        /// <summary>Required method for Designer support - do not modify the contents of this method with the code editor.</summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MausTestViewer));
            this.TestInformation = new DevExpress.XtraTab.XtraTabControl();
            this.tabResult = new DevExpress.XtraTab.XtraTabPage();
            this.tabDeviceInformation = new DevExpress.XtraTab.XtraTabPage();
            this.tabComments = new DevExpress.XtraTab.XtraTabPage();
            this.resultTable = new System.Windows.Forms.TableLayoutPanel();
            this._ageGroupCaption = new DevExpress.XtraEditors.LabelControl();
            this._ageGroup = new DevExpress.XtraEditors.LabelControl();
            this._scoreCaptions = new DevExpress.XtraEditors.LabelControl[Constants.MausTotalResults];
            this._scoreLabels = new DevExpress.XtraEditors.LabelControl[Constants.MausTotalResults];
            ((System.ComponentModel.ISupportInitialize)(this.TestInformation)).BeginInit();
            this.TestInformation.SuspendLayout();
            this.tabResult.SuspendLayout();
            this.resultTable.SuspendLayout();
            this.SuspendLayout();
            // 
            // resultTable
            // 
            this.resultTable.ColumnCount = 2;
            this.resultTable.RowCount = Constants.MausTotalResults + 1;
            this.resultTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resultTable.Name = "resultTable";
            this.resultTable.Controls.Add(this._ageGroupCaption, 0, 0);
            this.resultTable.Controls.Add(this._ageGroup, 1, 0);
            for (var i = 0; i < Constants.MausTotalResults; i++)
            {
                this._scoreCaptions[i] = new DevExpress.XtraEditors.LabelControl { Name = "_scoreCaption" + i };
                this._scoreLabels[i] = new DevExpress.XtraEditors.LabelControl { Name = "_score" + i, AutoSize = false, Width = 60 };
                this._scoreLabels[i].Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                resources.ApplyResources(this._scoreCaptions[i], this._scoreCaptions[i].Name);
                this.resultTable.Controls.Add(this._scoreCaptions[i], 0, i + 1);
                this.resultTable.Controls.Add(this._scoreLabels[i], 1, i + 1);
            }
            // 
            // _ageGroupCaption
            // 
            this._ageGroupCaption.Name = "_ageGroupCaption";
            resources.ApplyResources(this._ageGroupCaption, "_ageGroupCaption");
            // 
            // _ageGroup
            // 
            this._ageGroup.Name = "_ageGroup";
            // 
            // tabResult
            // 
            this.tabResult.Controls.Add(this.resultTable);
            this.tabResult.Name = "tabResult";
            resources.ApplyResources(this.tabResult, "tabResult");
            // 
            // tabDeviceInformation
            // 
            this.tabDeviceInformation.Name = "tabDeviceInformation";
            resources.ApplyResources(this.tabDeviceInformation, "tabDeviceInformation");
            // 
            // tabComments
            // 
            this.tabComments.Name = "tabComments";
            resources.ApplyResources(this.tabComments, "tabComments");
            // 
            // TestInformation
            // 
            this.TestInformation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TestInformation.Name = "TestInformation";
            this.TestInformation.SelectedTabPage = this.tabResult;
            this.TestInformation.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabResult,
            this.tabDeviceInformation,
            this.tabComments});
            // 
            // MausTestViewer
            // 
            this.Controls.Add(this.TestInformation);
            this.Name = "MausTestViewer";
            ((System.ComponentModel.ISupportInitialize)(this.TestInformation)).EndInit();
            this.TestInformation.ResumeLayout(false);
            this.tabResult.ResumeLayout(false);
            this.resultTable.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
