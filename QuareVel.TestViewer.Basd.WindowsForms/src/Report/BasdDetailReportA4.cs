/*
 * Fills a DevExpress report section with one test's detail values at print time. The constructor
 * builds the bands and labels from resources and then hooks BeforePrint. The caller supplies a
 * ReportParameterSet through the public property. On each print, OnBeforePrint checks its entries
 * and passes the test information to FillFields, which writes the prepared strings into the value
 * labels through SetTextOrHide. Until valid entries are present, nothing is written and the labels
 * keep their resource text.
 */
using System;
using System.ComponentModel;
using System.Drawing.Printing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using QuareVel.AudiologyTestManagement.Extensions.Basd;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Basd;
using QuareVel;
using QuareVel.TestViewer.Common.WindowsForms.Common.Helpers;
using QuareVel.UserInterface.Contracts.Reports;
using ITestInformation = QuareVel.AudiologyTestManagement.Contracts.Model.ITestInformation;
using ReportParameterSet = QuareVel.UserInterface.Model.Reports.ReportParameterSet;
using SubReportInformation = QuareVel.UserInterface.Model.Reports.SubReports.SubReportInformation;
using SubReportPageConsumption = QuareVel.UserInterface.Model.Reports.SubReports.SubReportPageConsumption;
using ReportPaperFormat = QuareVel.UserInterface.Model.Reports.ReportPaperFormat;
using SubReportContentType = QuareVel.UserInterface.Model.Reports.SubReports.SubReportContentType;

namespace QuareVel.TestViewer.Basd.WindowsForms.Report
{
	/// <summary>
	/// A4 twin of the Letter detail section; the fill logic is identical and only the paper format
	/// and layout resources differ.
	/// </summary>
	public class BasdDetailReportA4 : XtraReport, IAcceptReportParameterSet
	{
		private bool _isDisposed;
		private IContainer components;
		private TopMarginBand TopMargin;
		private BottomMarginBand BottomMargin;
		private DetailBand Detail;
		/// <summary>
		/// The value labels get their text in FillFields. The caption labels keep their resource
		/// text; for frequency, trials and reversals they are also passed to SetTextOrHide, where
		/// only their being non-null matters.
		/// </summary>
		private XRLabel testModeValue;
		private XRLabel testModeLabel;
		private XRLabel presentationLabel;
		private XRLabel presentationValue;
		private XRLabel levelLabel;
		private XRLabel levelValue;
		private XRLabel frequencyLabel;
		private XRLabel frequencyValue;
		private XRLabel resultLabel;
		private XRLabel resultValue;
		private XRLabel reversalsLabel;
		private XRLabel reversalsValue;
		private XRLabel trialsLabel;
		private XRLabel trialsValue;
		/// <summary>
		/// Same as the Letter entry except for the A4 paper format, so both sizes can be picked by
		/// paper.
		/// </summary>
		public static readonly SubReportInformation SubReportInformation = new SubReportInformation(ReportPaperFormat.A4, SubReportPageConsumption.HalfPage, SubReportContentType.TestDetail, typeof(BasdDetailReportA4), BasdTestInformation.TestTypeSignature);

		public BasdDetailReportA4()
		{
			InitializeComponent();
			// The handler is hooked after InitializeComponent, so it only ever runs against the
			// finished layout; Dispose removes it again.
			BeforePrint += OnBeforePrint;
		}

		/// <summary>
		/// Unhooks BeforePrint once; repeat calls return early.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (_isDisposed)
			{
				return;
			}
			// The flag is set only on this path. A call with disposing false still runs
			// base.Dispose and does not block a later disposing call.
			if (disposing)
			{
				BeforePrint -= OnBeforePrint;
				components?.Dispose();
				_isDisposed = true;
			}
			base.Dispose(disposing);
		}

		private void OnBeforePrint(object sender, PrintEventArgs e)
		{
			// The id and the audiology test information only decide whether the fill happens;
			// neither value is read after these checks.
			if (ReportParameterSet == null || !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailId, out var testDetailId) || !(testDetailId is Guid))
			{
				return;
			}
			// A wrong type here ends the fill silently, like a missing detail id above.
			if (ReportParameterSet == null || !ReportParameterSet.TryGetValue(Signatures.ReportParameterAudiologyTestInformation, out var testInformation) || !(testInformation is AudiologyTestInformation))
			{
				return;
			}
			// Here a missing or wrong-typed value throws rather than returning, so a print with no
			// detail data fails loudly.
			if (ReportParameterSet == null || !ReportParameterSet.TryGetValue(Signatures.ReportParameterTestDetailInformation, out var testDetailInformation) || !(testDetailInformation is ITestInformation))
			{
				throw new ArgumentNullException("TestDetailInformation");
			}
			// Details from other test types are ignored.
			if (!(testDetailInformation is BasdTestInformation basdTestInformation))
			{
				return;
			}
		  FillFields(basdTestInformation);
    }

		private void FillFields(BasdTestInformation testInformation)
		{
			if (testInformation == null)
			{
				return;
			}
			// PrepareResult yields the display strings read below, formatted with
			// GlobalTestHelper.FormatUnit.
			var basdResult = testInformation.PrepareResult(GlobalTestHelper.FormatUnit);
			SetTextOrHide(testModeValue, basdResult.TestMode);
			SetTextOrHide(presentationValue, basdResult.Presentation);
			SetTextOrHide(levelValue, basdResult.Level);
			SetTextOrHide(resultValue, basdResult.Result);
			// Frequency, trials and reversals print "--" when empty because their caption label is
			// passed.
			SetTextOrHide(frequencyValue, basdResult.Frequency, frequencyLabel);
			SetTextOrHide(trialsValue, basdResult.Trials, trialsLabel);
			SetTextOrHide(reversalsValue, basdResult.Reversals, reversalsLabel);
		}

		/// <summary>
		/// Null with a caption label yields "--"; with no caption the value is set as is, so null
		/// gives an empty field.
		/// </summary>
		public static void SetTextOrHide(XRLabel valueLabel, string value, XRLabel labelLabel = null)
		{
			// Only null counts as empty. With trialsLabel passed, Trials null gives "--", while
			// Trials "" is written as "" and shows a blank field.
			valueLabel.Text = (value == null && labelLabel != null) ? "--" : value;
		}

    /// <summary>
    /// This stays null until the caller assigns it. While it is null, OnBeforePrint returns at its
    /// first check and no label is written.
    /// </summary>
    public ReportParameterSet ReportParameterSet { get; set; }

		/// <summary>
		/// Every control is created first. Between BeginInit and EndInit, each one takes its
		/// localizable properties from this class's resources, keyed by its name, and the report
		/// itself uses "$this". The bands are then added: Detail first, then the two margins.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new ComponentResourceManager(typeof(BasdDetailReportA4));
			this.TopMargin = new TopMarginBand();
			this.BottomMargin = new BottomMarginBand();
			this.Detail = new DetailBand();
			this.resultLabel = new XRLabel();
			this.resultValue = new XRLabel();
			this.reversalsLabel = new XRLabel();
			this.reversalsValue = new XRLabel();
			this.trialsLabel = new XRLabel();
			this.trialsValue = new XRLabel();
			this.frequencyLabel = new XRLabel();
			this.frequencyValue = new XRLabel();
			this.levelLabel = new XRLabel();
			this.levelValue = new XRLabel();
			this.presentationLabel = new XRLabel();
			this.presentationValue = new XRLabel();
			this.testModeValue = new XRLabel();
			this.testModeLabel = new XRLabel();
			((ISupportInitialize)this).BeginInit();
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
			this.Detail.Controls.AddRange(new XRControl[] {
				this.resultLabel,
				this.resultValue,
				this.reversalsLabel,
				this.reversalsValue,
				this.trialsLabel,
				this.trialsValue,
				this.frequencyLabel,
				this.frequencyValue,
				this.levelLabel,
				this.levelValue,
				this.presentationLabel,
				this.presentationValue,
				this.testModeValue,
				this.testModeLabel});
			resources.ApplyResources(this.Detail, "Detail");
			this.Detail.Name = "Detail";
			this.Detail.StylePriority.UseFont = false;
			// 
			// resultLabel
			// 
			resources.ApplyResources(this.resultLabel, "resultLabel");
			this.resultLabel.Name = "resultLabel";
			this.resultLabel.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			this.resultLabel.StylePriority.UseFont = false;
			// 
			// resultValue
			// 
			resources.ApplyResources(this.resultValue, "resultValue");
			this.resultValue.Name = "resultValue";
			this.resultValue.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			// 
			// reversalsLabel
			// 
			resources.ApplyResources(this.reversalsLabel, "reversalsLabel");
			this.reversalsLabel.Name = "reversalsLabel";
			this.reversalsLabel.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			this.reversalsLabel.StylePriority.UseFont = false;
			// 
			// reversalsValue
			// 
			resources.ApplyResources(this.reversalsValue, "reversalsValue");
			this.reversalsValue.Name = "reversalsValue";
			this.reversalsValue.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			// 
			// trialsLabel
			// 
			resources.ApplyResources(this.trialsLabel, "trialsLabel");
			this.trialsLabel.Name = "trialsLabel";
			this.trialsLabel.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			this.trialsLabel.StylePriority.UseFont = false;
			// 
			// trialsValue
			// 
			resources.ApplyResources(this.trialsValue, "trialsValue");
			this.trialsValue.Name = "trialsValue";
			this.trialsValue.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			// 
			// frequencyLabel
			// 
			resources.ApplyResources(this.frequencyLabel, "frequencyLabel");
			this.frequencyLabel.Name = "frequencyLabel";
			this.frequencyLabel.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			this.frequencyLabel.StylePriority.UseFont = false;
			// 
			// frequencyValue
			// 
			resources.ApplyResources(this.frequencyValue, "frequencyValue");
			this.frequencyValue.Name = "frequencyValue";
			this.frequencyValue.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			// 
			// levelLabel
			// 
			resources.ApplyResources(this.levelLabel, "levelLabel");
			this.levelLabel.Name = "levelLabel";
			this.levelLabel.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			this.levelLabel.StylePriority.UseFont = false;
			// 
			// levelValue
			// 
			resources.ApplyResources(this.levelValue, "levelValue");
			this.levelValue.Name = "levelValue";
			this.levelValue.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			// 
			// presentationLabel
			// 
			resources.ApplyResources(this.presentationLabel, "presentationLabel");
			this.presentationLabel.Name = "presentationLabel";
			this.presentationLabel.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			this.presentationLabel.StylePriority.UseFont = false;
			// 
			// presentationValue
			// 
			resources.ApplyResources(this.presentationValue, "presentationValue");
			this.presentationValue.Name = "presentationValue";
			this.presentationValue.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			// 
			// testModeValue
			// 
			resources.ApplyResources(this.testModeValue, "testModeValue");
			this.testModeValue.Name = "testModeValue";
			this.testModeValue.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			// 
			// testModeLabel
			// 
			resources.ApplyResources(this.testModeLabel, "testModeLabel");
			this.testModeLabel.Name = "testModeLabel";
			this.testModeLabel.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
			this.testModeLabel.StylePriority.UseFont = false;
			// 
			// BasdDetailReportA4
			// 
			this.Bands.AddRange(new Band[] {
				this.Detail,
				this.TopMargin,
				this.BottomMargin});
			resources.ApplyResources(this, "$this");
			this.Version = "19.1";
			((ISupportInitialize)this).EndInit();
		}
	}
}
