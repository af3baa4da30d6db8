namespace QuareVel.TestViewer.Common.WindowsForms.Common.TestComments
{
    partial class TestCommentViewer
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TestCommentViewer));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.layoutTestCommentPanel = new DevExpress.XtraLayout.LayoutControl();
            this._comboEditComment = new DevExpress.XtraEditors.ComboBoxEdit();
            this.addCommentButton = new DevExpress.XtraEditors.SimpleButton();
            this._testCommentsGrid = new DevExpress.XtraGrid.GridControl();
            this._testCommentGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this._gridColumnText = new DevExpress.XtraGrid.Columns.GridColumn();
            this._gridColumnDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this._gridColumnExaminer = new DevExpress.XtraGrid.Columns.GridColumn();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutAddCommentButton = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutTestCommentPanel)).BeginInit();
            this.layoutTestCommentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._comboEditComment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._testCommentsGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._testCommentGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutAddCommentButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutTestCommentPanel
            // 
            this.layoutTestCommentPanel.AllowCustomization = false;
            this.layoutTestCommentPanel.Controls.Add(this._comboEditComment);
            this.layoutTestCommentPanel.Controls.Add(this.addCommentButton);
            this.layoutTestCommentPanel.Controls.Add(this._testCommentsGrid);
            resources.ApplyResources(this.layoutTestCommentPanel, "layoutTestCommentPanel");
            this.layoutTestCommentPanel.Name = "layoutTestCommentPanel";
            this.layoutTestCommentPanel.Root = this.layoutControlGroup1;
            // 
            // _comboEditComment
            // 
            this._comboEditComment.EnterMoveNextControl = true;
            resources.ApplyResources(this._comboEditComment, "_comboEditComment");
            this._comboEditComment.Name = "_comboEditComment";
            this._comboEditComment.Properties.Appearance.BorderColor = ((System.Drawing.Color)(resources.GetObject("_comboEditComment.Properties.Appearance.BorderColor")));
            this._comboEditComment.Properties.Appearance.Options.UseBorderColor = true;
            this._comboEditComment.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this._comboEditComment.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("_comboEditComment.Properties.Buttons"))))});
            this._comboEditComment.Properties.MaxLength = 255;
            this._comboEditComment.StyleController = this.layoutTestCommentPanel;
            // 
            // addCommentButton
            // 
            resources.ApplyResources(this.addCommentButton, "addCommentButton");
            this.addCommentButton.Name = "addCommentButton";
            this.addCommentButton.StyleController = this.layoutTestCommentPanel;
            // 
            // _testCommentsGrid
            // 
            gridLevelNode1.RelationName = "Level1";
            this._testCommentsGrid.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            resources.ApplyResources(this._testCommentsGrid, "_testCommentsGrid");
            this._testCommentsGrid.MainView = this._testCommentGridView;
            this._testCommentsGrid.Name = "_testCommentsGrid";
            this._testCommentsGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this._testCommentGridView});
            // 
            // _testCommentGridView
            // 
            this._testCommentGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this._gridColumnText,
            this._gridColumnDate,
            this._gridColumnExaminer});
            this._testCommentGridView.GridControl = this._testCommentsGrid;
            this._testCommentGridView.Name = "_testCommentGridView";
            this._testCommentGridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this._testCommentGridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this._testCommentGridView.OptionsBehavior.Editable = false;
            this._testCommentGridView.OptionsBehavior.ReadOnly = true;
            this._testCommentGridView.OptionsCustomization.AllowFilter = false;
            this._testCommentGridView.OptionsFilter.AllowFilterEditor = false;
            this._testCommentGridView.OptionsMenu.EnableColumnMenu = false;
            this._testCommentGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this._testCommentGridView.OptionsView.ShowDetailButtons = false;
            this._testCommentGridView.OptionsView.ShowGroupPanel = false;
            this._testCommentGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this._gridColumnDate, DevExpress.Data.ColumnSortOrder.Descending)});
            // 
            // _gridColumnText
            // 
            resources.ApplyResources(this._gridColumnText, "_gridColumnText");
            this._gridColumnText.FieldName = "Text";
            this._gridColumnText.Name = "_gridColumnText";
            // 
            // _gridColumnDate
            // 
            resources.ApplyResources(this._gridColumnDate, "_gridColumnDate");
            this._gridColumnDate.DisplayFormat.FormatString = "G";
            this._gridColumnDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this._gridColumnDate.FieldName = "CreationDate";
            this._gridColumnDate.Name = "_gridColumnDate";
            // 
            // _gridColumnExaminer
            // 
            resources.ApplyResources(this._gridColumnExaminer, "_gridColumnExaminer");
            this._gridColumnExaminer.FieldName = "Examiner";
            this._gridColumnExaminer.Name = "_gridColumnExaminer";
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutAddCommentButton,
            this.layoutControlItem2});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(423, 313);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this._testCommentsGrid;
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(403, 267);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextToControlDistance = 0;
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutAddCommentButton
            // 
            this.layoutAddCommentButton.Control = this.addCommentButton;
            resources.ApplyResources(this.layoutAddCommentButton, "layoutAddCommentButton");
            this.layoutAddCommentButton.Location = new System.Drawing.Point(312, 267);
            this.layoutAddCommentButton.Name = "layoutAddCommentButton";
            this.layoutAddCommentButton.Size = new System.Drawing.Size(91, 26);
            this.layoutAddCommentButton.TextSize = new System.Drawing.Size(0, 0);
            this.layoutAddCommentButton.TextToControlDistance = 0;
            this.layoutAddCommentButton.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this._comboEditComment;
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 267);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(312, 26);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextToControlDistance = 0;
            this.layoutControlItem2.TextVisible = false;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutTestCommentPanel);
            this.Name = "TestCommentViewer";
            ((System.ComponentModel.ISupportInitialize)(this.layoutTestCommentPanel)).EndInit();
            this.layoutTestCommentPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._comboEditComment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._testCommentsGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._testCommentGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutAddCommentButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl layoutTestCommentPanel;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.SimpleButton addCommentButton;
        private DevExpress.XtraGrid.GridControl _testCommentsGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView _testCommentGridView;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutAddCommentButton;
        private DevExpress.XtraGrid.Columns.GridColumn _gridColumnText;
        private DevExpress.XtraGrid.Columns.GridColumn _gridColumnDate;
        private DevExpress.XtraGrid.Columns.GridColumn _gridColumnExaminer;
        private DevExpress.XtraEditors.ComboBoxEdit _comboEditComment;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
    }
}
