using System.ComponentModel;

namespace QuareVel.TestViewer.Dpoae.Common.WindowsForms;

public partial class DpIoFunctionsViewer
{
	private IContainer components;

	private DevExpress.XtraLayout.LayoutControl rootLayoutControl;

	private DevExpress.XtraLayout.LayoutControlGroup layoutRootGroup;

	private System.Windows.Forms.DataVisualization.Charting.Chart chartIoFunctions;

	private DevExpress.XtraLayout.LayoutControlItem layoutDpGramChart;

	private DevExpress.XtraEditors.CheckEdit checkFrequency1;

	private DevExpress.XtraEditors.CheckEdit checkFrequency5;

	private DevExpress.XtraEditors.CheckEdit checkFrequency4;

	private DevExpress.XtraEditors.CheckEdit checkFrequency2;

	private DevExpress.XtraEditors.CheckEdit checkFrequency3;

	private DevExpress.XtraLayout.LayoutControlItem layoutCheckFrequency1;

	private DevExpress.XtraLayout.LayoutControlItem layoutCheckFrequency2;

	private DevExpress.XtraLayout.LayoutControlItem layoutCheckFrequency3;

	private DevExpress.XtraLayout.LayoutControlItem layoutCheckFrequency4;

	private DevExpress.XtraLayout.LayoutControlItem layoutCheckFrequency5;

	private DevExpress.XtraEditors.CheckEdit checkFrequency6;

	private DevExpress.XtraLayout.LayoutControlItem layoutCheckFrequency6;

	private DevExpress.XtraEditors.CheckEdit checkFrequency7;

	private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;

	private DevExpress.XtraEditors.CheckEdit checkFrequency8;

	private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuareVel.TestViewer.Dpoae.Common.WindowsForms.DpIoFunctionsViewer));
		this.rootLayoutControl = new DevExpress.XtraLayout.LayoutControl();
		this.checkFrequency7 = new DevExpress.XtraEditors.CheckEdit();
		this.checkFrequency6 = new DevExpress.XtraEditors.CheckEdit();
		this.chartIoFunctions = new System.Windows.Forms.DataVisualization.Charting.Chart();
		this.checkFrequency2 = new DevExpress.XtraEditors.CheckEdit();
		this.checkFrequency1 = new DevExpress.XtraEditors.CheckEdit();
		this.checkFrequency5 = new DevExpress.XtraEditors.CheckEdit();
		this.checkFrequency3 = new DevExpress.XtraEditors.CheckEdit();
		this.checkFrequency4 = new DevExpress.XtraEditors.CheckEdit();
		this.layoutRootGroup = new DevExpress.XtraLayout.LayoutControlGroup();
		this.layoutDpGramChart = new DevExpress.XtraLayout.LayoutControlItem();
		this.layoutCheckFrequency1 = new DevExpress.XtraLayout.LayoutControlItem();
		this.layoutCheckFrequency2 = new DevExpress.XtraLayout.LayoutControlItem();
		this.layoutCheckFrequency3 = new DevExpress.XtraLayout.LayoutControlItem();
		this.layoutCheckFrequency4 = new DevExpress.XtraLayout.LayoutControlItem();
		this.layoutCheckFrequency5 = new DevExpress.XtraLayout.LayoutControlItem();
		this.layoutCheckFrequency6 = new DevExpress.XtraLayout.LayoutControlItem();
		this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
		this.checkFrequency8 = new DevExpress.XtraEditors.CheckEdit();
		this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
		((System.ComponentModel.ISupportInitialize)(this.rootLayoutControl)).BeginInit();
		this.rootLayoutControl.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.checkFrequency7.Properties)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.checkFrequency6.Properties)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.chartIoFunctions)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.checkFrequency2.Properties)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.checkFrequency1.Properties)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.checkFrequency5.Properties)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.checkFrequency3.Properties)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.checkFrequency4.Properties)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.layoutRootGroup)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.layoutDpGramChart)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.layoutCheckFrequency1)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.layoutCheckFrequency2)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.layoutCheckFrequency3)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.layoutCheckFrequency4)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.layoutCheckFrequency5)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.layoutCheckFrequency6)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.checkFrequency8.Properties)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
		base.SuspendLayout();
		this.rootLayoutControl.AllowCustomization = false;
		this.rootLayoutControl.Controls.Add(this.checkFrequency8);
		this.rootLayoutControl.Controls.Add(this.checkFrequency7);
		this.rootLayoutControl.Controls.Add(this.checkFrequency6);
		this.rootLayoutControl.Controls.Add(this.chartIoFunctions);
		this.rootLayoutControl.Controls.Add(this.checkFrequency2);
		this.rootLayoutControl.Controls.Add(this.checkFrequency1);
		this.rootLayoutControl.Controls.Add(this.checkFrequency5);
		this.rootLayoutControl.Controls.Add(this.checkFrequency3);
		this.rootLayoutControl.Controls.Add(this.checkFrequency4);
		resources.ApplyResources(this.rootLayoutControl, "rootLayoutControl");
		this.rootLayoutControl.Name = "rootLayoutControl";
		this.rootLayoutControl.Root = this.layoutRootGroup;
		resources.ApplyResources(this.checkFrequency7, "checkFrequency7");
		this.checkFrequency7.Name = "checkFrequency7";
		this.checkFrequency7.Properties.Caption = resources.GetString("checkFrequency7.Properties.Caption");
		this.checkFrequency7.StyleController = this.rootLayoutControl;
		resources.ApplyResources(this.checkFrequency6, "checkFrequency6");
		this.checkFrequency6.Name = "checkFrequency6";
		this.checkFrequency6.Properties.Caption = resources.GetString("checkFrequency6.Properties.Caption");
		this.checkFrequency6.StyleController = this.rootLayoutControl;
		resources.ApplyResources(this.chartIoFunctions, "chartIoFunctions");
		this.chartIoFunctions.Name = "chartIoFunctions";
		resources.ApplyResources(this.checkFrequency2, "checkFrequency2");
		this.checkFrequency2.Name = "checkFrequency2";
		this.checkFrequency2.Properties.Caption = resources.GetString("checkFrequency2.Properties.Caption");
		this.checkFrequency2.StyleController = this.rootLayoutControl;
		this.checkFrequency1.Cursor = System.Windows.Forms.Cursors.Arrow;
		resources.ApplyResources(this.checkFrequency1, "checkFrequency1");
		this.checkFrequency1.Name = "checkFrequency1";
		this.checkFrequency1.Properties.Caption = resources.GetString("checkFrequency1.Properties.Caption");
		this.checkFrequency1.StyleController = this.rootLayoutControl;
		resources.ApplyResources(this.checkFrequency5, "checkFrequency5");
		this.checkFrequency5.Name = "checkFrequency5";
		this.checkFrequency5.Properties.Caption = resources.GetString("checkFrequency5.Properties.Caption");
		this.checkFrequency5.StyleController = this.rootLayoutControl;
		resources.ApplyResources(this.checkFrequency3, "checkFrequency3");
		this.checkFrequency3.Name = "checkFrequency3";
		this.checkFrequency3.Properties.Caption = resources.GetString("checkFrequency3.Properties.Caption");
		this.checkFrequency3.StyleController = this.rootLayoutControl;
		resources.ApplyResources(this.checkFrequency4, "checkFrequency4");
		this.checkFrequency4.Name = "checkFrequency4";
		this.checkFrequency4.Properties.Caption = resources.GetString("checkFrequency4.Properties.Caption");
		this.checkFrequency4.StyleController = this.rootLayoutControl;
		resources.ApplyResources(this.layoutRootGroup, "layoutRootGroup");
		this.layoutRootGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
		this.layoutRootGroup.GroupBordersVisible = false;
		this.layoutRootGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[]
		{
			this.layoutDpGramChart,
			this.layoutCheckFrequency1,
			this.layoutCheckFrequency2,
			this.layoutCheckFrequency3,
			this.layoutCheckFrequency4,
			this.layoutCheckFrequency5,
			this.layoutCheckFrequency6,
			this.layoutControlItem1,
			this.layoutControlItem2
		});
		this.layoutRootGroup.Location = new System.Drawing.Point(0, 0);
		this.layoutRootGroup.Name = "Root";
		this.layoutRootGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
		this.layoutRootGroup.Size = new System.Drawing.Size(320, 257);
		this.layoutRootGroup.TextVisible = false;
		this.layoutDpGramChart.Control = this.chartIoFunctions;
		resources.ApplyResources(this.layoutDpGramChart, "layoutDpGramChart");
		this.layoutDpGramChart.Location = new System.Drawing.Point(0, 0);
		this.layoutDpGramChart.Name = "layoutDpGramChart";
		this.layoutDpGramChart.Size = new System.Drawing.Size(320, 234);
		this.layoutDpGramChart.TextSize = new System.Drawing.Size(0, 0);
		this.layoutDpGramChart.TextToControlDistance = 0;
		this.layoutDpGramChart.TextVisible = false;
		this.layoutCheckFrequency1.Control = this.checkFrequency1;
		resources.ApplyResources(this.layoutCheckFrequency1, "layoutCheckFrequency1");
		this.layoutCheckFrequency1.Location = new System.Drawing.Point(0, 234);
		this.layoutCheckFrequency1.Name = "layoutCheckFrequency1";
		this.layoutCheckFrequency1.Size = new System.Drawing.Size(40, 23);
		this.layoutCheckFrequency1.TextSize = new System.Drawing.Size(0, 0);
		this.layoutCheckFrequency1.TextToControlDistance = 0;
		this.layoutCheckFrequency1.TextVisible = false;
		this.layoutCheckFrequency2.Control = this.checkFrequency2;
		resources.ApplyResources(this.layoutCheckFrequency2, "layoutCheckFrequency2");
		this.layoutCheckFrequency2.Location = new System.Drawing.Point(40, 234);
		this.layoutCheckFrequency2.Name = "layoutCheckFrequency2";
		this.layoutCheckFrequency2.Size = new System.Drawing.Size(40, 23);
		this.layoutCheckFrequency2.TextSize = new System.Drawing.Size(0, 0);
		this.layoutCheckFrequency2.TextToControlDistance = 0;
		this.layoutCheckFrequency2.TextVisible = false;
		this.layoutCheckFrequency3.Control = this.checkFrequency3;
		resources.ApplyResources(this.layoutCheckFrequency3, "layoutCheckFrequency3");
		this.layoutCheckFrequency3.Location = new System.Drawing.Point(80, 234);
		this.layoutCheckFrequency3.Name = "layoutCheckFrequency3";
		this.layoutCheckFrequency3.Size = new System.Drawing.Size(40, 23);
		this.layoutCheckFrequency3.TextSize = new System.Drawing.Size(0, 0);
		this.layoutCheckFrequency3.TextToControlDistance = 0;
		this.layoutCheckFrequency3.TextVisible = false;
		this.layoutCheckFrequency4.Control = this.checkFrequency4;
		resources.ApplyResources(this.layoutCheckFrequency4, "layoutCheckFrequency4");
		this.layoutCheckFrequency4.Location = new System.Drawing.Point(120, 234);
		this.layoutCheckFrequency4.Name = "layoutCheckFrequency4";
		this.layoutCheckFrequency4.Size = new System.Drawing.Size(40, 23);
		this.layoutCheckFrequency4.TextSize = new System.Drawing.Size(0, 0);
		this.layoutCheckFrequency4.TextToControlDistance = 0;
		this.layoutCheckFrequency4.TextVisible = false;
		this.layoutCheckFrequency5.Control = this.checkFrequency5;
		resources.ApplyResources(this.layoutCheckFrequency5, "layoutCheckFrequency5");
		this.layoutCheckFrequency5.Location = new System.Drawing.Point(160, 234);
		this.layoutCheckFrequency5.Name = "layoutCheckFrequency5";
		this.layoutCheckFrequency5.Size = new System.Drawing.Size(40, 23);
		this.layoutCheckFrequency5.TextSize = new System.Drawing.Size(0, 0);
		this.layoutCheckFrequency5.TextToControlDistance = 0;
		this.layoutCheckFrequency5.TextVisible = false;
		this.layoutCheckFrequency6.Control = this.checkFrequency6;
		resources.ApplyResources(this.layoutCheckFrequency6, "layoutCheckFrequency6");
		this.layoutCheckFrequency6.Location = new System.Drawing.Point(200, 234);
		this.layoutCheckFrequency6.Name = "layoutCheckFrequency6";
		this.layoutCheckFrequency6.Size = new System.Drawing.Size(40, 23);
		this.layoutCheckFrequency6.TextSize = new System.Drawing.Size(0, 0);
		this.layoutCheckFrequency6.TextToControlDistance = 0;
		this.layoutCheckFrequency6.TextVisible = false;
		this.layoutControlItem1.Control = this.checkFrequency7;
		resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
		this.layoutControlItem1.Location = new System.Drawing.Point(240, 234);
		this.layoutControlItem1.Name = "layoutControlItem1";
		this.layoutControlItem1.Size = new System.Drawing.Size(40, 23);
		this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
		this.layoutControlItem1.TextToControlDistance = 0;
		this.layoutControlItem1.TextVisible = false;
		resources.ApplyResources(this.checkFrequency8, "checkFrequency8");
		this.checkFrequency8.Name = "checkFrequency8";
		this.checkFrequency8.Properties.Caption = resources.GetString("checkEdit1.Properties.Caption");
		this.checkFrequency8.StyleController = this.rootLayoutControl;
		this.layoutControlItem2.Control = this.checkFrequency8;
		resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
		this.layoutControlItem2.Location = new System.Drawing.Point(280, 234);
		this.layoutControlItem2.Name = "layoutControlItem2";
		this.layoutControlItem2.Size = new System.Drawing.Size(40, 23);
		this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
		this.layoutControlItem2.TextToControlDistance = 0;
		this.layoutControlItem2.TextVisible = false;
		resources.ApplyResources(this, "$this");
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		base.Controls.Add(this.rootLayoutControl);
		base.Name = "DpIoFunctionsViewer";
		((System.ComponentModel.ISupportInitialize)(this.rootLayoutControl)).EndInit();
		this.rootLayoutControl.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.checkFrequency7.Properties)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.checkFrequency6.Properties)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.chartIoFunctions)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.checkFrequency2.Properties)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.checkFrequency1.Properties)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.checkFrequency5.Properties)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.checkFrequency3.Properties)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.checkFrequency4.Properties)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.layoutRootGroup)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.layoutDpGramChart)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.layoutCheckFrequency1)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.layoutCheckFrequency2)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.layoutCheckFrequency3)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.layoutCheckFrequency4)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.layoutCheckFrequency5)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.layoutCheckFrequency6)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.checkFrequency8.Properties)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
		base.ResumeLayout(false);
	}
}
