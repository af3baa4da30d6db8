using QuareVel.TestViewer.Contracts.Viewers;

namespace QuareVel.TestViewer.Common.WindowsForms.Common
{
    partial class TestViewerHeader
    {
        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.layoutControlHeader = new DevExpress.XtraLayout.LayoutControl();
            this.HeaderTitle = new DevExpress.XtraEditors.LabelControl();
            this._leftEarImage = new DevExpress.XtraEditors.PictureEdit();
            this._rightEarImage = new DevExpress.XtraEditors.PictureEdit();
            this.layoutControlGroupHeader = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemLeftEarImage = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemRightEarImage = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlHeader)).BeginInit();
            this.layoutControlHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._leftEarImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._rightEarImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemLeftEarImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemRightEarImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControlHeader
            // 
            this.layoutControlHeader.Controls.Add(this.HeaderTitle);
            this.layoutControlHeader.Controls.Add(this._leftEarImage);
            this.layoutControlHeader.Controls.Add(this._rightEarImage);
            this.layoutControlHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControlHeader.Location = new System.Drawing.Point(0, 0);
            this.layoutControlHeader.Name = "layoutControlHeader";
            this.layoutControlHeader.OptionsView.UseDefaultDragAndDropRendering = false;
            this.layoutControlHeader.Root = this.layoutControlGroupHeader;
            this.layoutControlHeader.Size = new System.Drawing.Size(377, 57);
            this.layoutControlHeader.TabIndex = 0;
            this.layoutControlHeader.Text = "layoutControl1";
            // 
            // HeaderTitle
            // 
            this.HeaderTitle.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
            this.HeaderTitle.Appearance.Options.UseFont = true;
            this.HeaderTitle.Appearance.Options.UseTextOptions = true;
            this.HeaderTitle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.HeaderTitle.Location = new System.Drawing.Point(59, 12);
            this.HeaderTitle.Name = "HeaderTitle";
            this.HeaderTitle.Size = new System.Drawing.Size(252, 33);
            this.HeaderTitle.StyleController = this.layoutControlHeader;
            this.HeaderTitle.TabIndex = 6;
            // 
            // _leftEarImage
            // 
            this._leftEarImage.Location = new System.Drawing.Point(315, 12);
            this._leftEarImage.MaximumSize = new System.Drawing.Size(50, 50);
            this._leftEarImage.MinimumSize = new System.Drawing.Size(30, 30);
            this._leftEarImage.Name = "_leftEarImage";
            this._leftEarImage.Size = new System.Drawing.Size(50, 33);
            this._leftEarImage.StyleController = this.layoutControlHeader;
            this._leftEarImage.TabIndex = 5;
            // 
            // _rightEarImage
            // 
            this._rightEarImage.Location = new System.Drawing.Point(12, 12);
            this._rightEarImage.MaximumSize = new System.Drawing.Size(50, 50);
            this._rightEarImage.MinimumSize = new System.Drawing.Size(30, 30);
            this._rightEarImage.Name = "_rightEarImage";
            this._rightEarImage.Size = new System.Drawing.Size(43, 33);
            this._rightEarImage.StyleController = this.layoutControlHeader;
            this._rightEarImage.TabIndex = 4;
            // 
            // layoutControlGroupHeader
            // 
            this.layoutControlGroupHeader.CustomizationFormText = "layoutControlGroupHeader";
            this.layoutControlGroupHeader.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.layoutControlGroupHeader.GroupBordersVisible = false;
            this.layoutControlGroupHeader.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemLeftEarImage,
            this.layoutControlItemRightEarImage,
            this.layoutControlItem1});
            this.layoutControlGroupHeader.Name = "layoutControlGroupHeader";
            this.layoutControlGroupHeader.Size = new System.Drawing.Size(377, 57);
            this.layoutControlGroupHeader.TextVisible = false;
            // 
            // layoutControlItemLeftEarImage
            // 
            this.layoutControlItemLeftEarImage.Control = this._rightEarImage;
            this.layoutControlItemLeftEarImage.CustomizationFormText = "layoutControlItemLeftEarImage";
            this.layoutControlItemLeftEarImage.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemLeftEarImage.Name = "layoutControlItemLeftEarImage";
            this.layoutControlItemLeftEarImage.Size = new System.Drawing.Size(47, 37);
            this.layoutControlItemLeftEarImage.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemLeftEarImage.TextVisible = false;
            // 
            // layoutControlItemRightEarImage
            // 
            this.layoutControlItemRightEarImage.Control = this._leftEarImage;
            this.layoutControlItemRightEarImage.CustomizationFormText = "layoutControlItemRightEarImage";
            this.layoutControlItemRightEarImage.Location = new System.Drawing.Point(303, 0);
            this.layoutControlItemRightEarImage.Name = "layoutControlItemRightEarImage";
            this.layoutControlItemRightEarImage.Size = new System.Drawing.Size(54, 37);
            this.layoutControlItemRightEarImage.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemRightEarImage.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.HeaderTitle;
            this.layoutControlItem1.CustomizationFormText = "layoutControlItem1";
            this.layoutControlItem1.Location = new System.Drawing.Point(47, 0);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(67, 17);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(256, 37);
            this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            this.layoutControlItem1.TrimClientAreaToControl = false;
            // 
            // TestViewerHeader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControlHeader);
            this.Name = "TestViewerHeader";
            this.Size = new System.Drawing.Size(377, 57);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlHeader)).EndInit();
            this.layoutControlHeader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._leftEarImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._rightEarImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemLeftEarImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemRightEarImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private DevExpress.XtraLayout.LayoutControl layoutControlHeader;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupHeader;
        private DevExpress.XtraEditors.PictureEdit _rightEarImage;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemLeftEarImage;
        private DevExpress.XtraEditors.PictureEdit _leftEarImage;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemRightEarImage;
        public DevExpress.XtraEditors.LabelControl HeaderTitle;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
    }
}
