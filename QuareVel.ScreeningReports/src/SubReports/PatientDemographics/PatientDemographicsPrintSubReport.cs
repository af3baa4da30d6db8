/*
 * Prints one patient's demographics block: translated field captions, bound value labels, an
 * optional linear barcode of the record number, an embedded QR code subreport and a patient
 * comments subreport. The constructors snapshot the designer positions once. Each BeforePrint pass
 * then translates captions, applies paper format and font, hands the shared ReportParameterSet to
 * both child reports, initializes the view model and decides which codes stay visible. When the
 * barcode row is dropped, the comments subreport and detail band shift up 48 units from the
 * snapshot. The view model's PatientData becomes the data source last.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraPrinting.BarCode;
using DevExpress.XtraReports.UI;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.PatientManagement.Model;
using QuareVel.ScreeningReports.Extensions;
using QuareVel.UserInterface.Contracts.Reports;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using QuareVel.UserInterface.Reports.DevExpress.Extensions;
using QuareVel.UserInterface.SubReports.WithDevExpress.Comments.PatientComments;

namespace QuareVel.ScreeningReports.SubReports.PatientDemographics;

public partial class PatientDemographicsPrintSubReport : XtraReport, IAcceptReportParameterSet
{
	private readonly ISetupReportService _reportSetupService;
	private readonly PatientDemographicsSubReportViewModel _viewModel;
	private readonly PatientDemographicsQrCodePrintSubReport _demographicsQrCodeSubReport;
	private readonly PatientCommentSubReport _commentSubReport;
	private readonly bool _supportsBarQrCode;
	/// <summary>
	/// Captured right after InitializeComponent so each print pass offsets from the designer
	/// layout, not from an already shifted position; with the designer values the comments start at
	/// Y 140.
	/// </summary>
	private readonly System.Drawing.Point _originalCommentsLocation;
	/// <summary>
	/// Designer height is 167, so dropping the barcode row gives 119.
	/// </summary>
	private readonly float _originalDetailBandHeight;

	public ReportParameterSet ReportParameterSet { get; set; }

	/// <summary>
	/// Builds the designer layout, snapshots it and wires OnBeforePrint, which is detached again
	/// when the report is disposed.
	/// </summary>
	private PatientDemographicsPrintSubReport()
	{
		InitializeComponent();

		_originalCommentsLocation = _patientCommentsSubReportControl.Location;
		_originalDetailBandHeight = detailBand1.HeightF;

		BeforePrint += OnBeforePrint;
		Disposed += (_, _) => BeforePrint -= OnBeforePrint;
	}

	/// <summary>
	/// Throws ArgumentNullException for any null argument. Barcode and QR support is read once
	/// here, and a missing capabilities object counts as unsupported.
	/// </summary>
	public PatientDemographicsPrintSubReport(
		ISetupReportService reportSetupService,
		PatientDemographicsSubReportViewModel viewModel,
		PatientDemographicsQrCodePrintSubReport demographicsQrCodeSubReport,
		PatientCommentSubReport commentSubReport,
		IApplicationSystemInformationService applicationSystemInformationService) : this()
	{
		_reportSetupService = reportSetupService ?? throw new ArgumentNullException(nameof(reportSetupService));
		_viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
		_demographicsQrCodeSubReport = demographicsQrCodeSubReport ?? throw new ArgumentNullException(nameof(demographicsQrCodeSubReport));
		_commentSubReport = commentSubReport ?? throw new ArgumentNullException(nameof(commentSubReport));

		if (applicationSystemInformationService is null)
			throw new ArgumentNullException(nameof(applicationSystemInformationService));
		_supportsBarQrCode = applicationSystemInformationService.Get().SystemConfigurationCapabilities?.SupportsBarQrCodeSetup ?? false;

		_viewModel.UseCondensed = false;
	}

	private void OnBeforePrint(object sender, CancelEventArgs e)
	{
		// Throws if the resource manager is null, before any caption is changed.
		var resources = FieldLabelResources.ResourceManager ?? throw new InvalidOperationException(nameof(FieldLabelResources.ResourceManager) + " is undefined");

		// Assign resource text to labels
		_labelPatientName.ApplyText(_reportSetupService.GetSystemLanguageTranslation(resources, nameof(FieldLabelResources.PatientField_FullPatientName)) + _reportSetupService.GetSystemLanguageTranslation(resources, nameof(FieldLabelResources.PatientField_Suffix)));
		// Like the name caption above, each caption joins a translated field name with the same
		// translated suffix.
		_labelPatientId.ApplyText(_reportSetupService.GetSystemLanguageTranslation(resources, nameof(FieldLabelResources.PatientField_PatientRecordNumber)) + _reportSetupService.GetSystemLanguageTranslation(resources, nameof(FieldLabelResources.PatientField_Suffix)));
		_labelGender.ApplyText(_reportSetupService.GetSystemLanguageTranslation(resources, nameof(FieldLabelResources.PatientField_Gender)) + _reportSetupService.GetSystemLanguageTranslation(resources, nameof(FieldLabelResources.PatientField_Suffix)));
		_labelDateOfBirth.ApplyText(_reportSetupService.GetSystemLanguageTranslation(resources, nameof(FieldLabelResources.PatientField_DateOfBirth)) + _reportSetupService.GetSystemLanguageTranslation(resources, nameof(FieldLabelResources.PatientField_Suffix)));

		// Set paper size
		_reportSetupService.ApplyPaperFormat(this);

		// Override system default font
		_reportSetupService.ApplySystemLanguageFont(this);

		// Both child reports get this report's parameter set before being attached as sources.
		_demographicsQrCodeSubReport.ReportParameterSet = ReportParameterSet;
		_demographicsQrCodeSubReportControl.ReportSource = _demographicsQrCodeSubReport;

		_commentSubReport.ReportParameterSet = ReportParameterSet;
		_patientCommentsSubReportControl.ReportSource = _commentSubReport;

		// Runs before any view model flag below is read.
		_viewModel.Initialize(ReportParameterSet);

		// Blank form mode widens the value labels to 300 and, through the else branch below, also
		// hides both codes.
		if (_viewModel.ShowBlankFormFields)
		{
			// Use box style labels for blank form fields
			_xrLabelPatientPatientRecordNumber?.ApplyBlankFormField(width: 300);

			_xrLabelPatientContactFullName?.ApplyBlankFormField(width: 300);
			_xrLabelPatientContactDateOfBirth?.ApplyBlankFormField(width: 300);
			_xrLabelPatientContactGender?.ApplyBlankFormField(width: 300);
		}

		// Codes can show only when the system supports them and the form is not blank.
		if (_supportsBarQrCode && !_viewModel.ShowBlankFormFields)
		{
			if (_viewModel.BarCodeEnable)
			{
				// Unknown formats fall back to Code128, the designer default; Code39NoChecksum and
				// Interleaved2of5 turn off checksum calculation.
				_xrBarCodePatientId.Symbology = _viewModel.BarCodeFormat switch
				{
					BarCodeFormat.Code39 => new Code39Generator(),

					BarCodeFormat.Code39NoChecksum => new Code39Generator
					{
						CalcCheckSum = false
					},

					BarCodeFormat.Code93 => new Code93Generator(),

					BarCodeFormat.Code128 => new Code128Generator(),

					BarCodeFormat.Interleaved2of5 => new Interleaved2of5Generator
					{
						CalcCheckSum = false
					},

					_ => new Code128Generator(),
				};
			}
			else
			{
				// 48 is the barcode's designer height, so the gap closes exactly: comments move
				// from Y 140 to 92 and the band from 167 to 119.
				HideBarCode();

				// Move the subreport up if no barcode.
				_patientCommentsSubReportControl.Location = new System.Drawing.Point(_originalCommentsLocation.X, _originalCommentsLocation.Y - 48);
				detailBand1.HeightF = _originalDetailBandHeight - 48;
			}

			// The QR code sits at X 615 beside the labels, so hiding it needs no layout shift.
			if (!_viewModel.QrCodeEnable)
			{
				HideQrCode();
			}
		}
		else
		{
			// Hide barcode and qrcode
			HideBarCode();
			HideQrCode();

			// Move the subreport up if no barcode or qrcode.
			_patientCommentsSubReportControl.Location = new System.Drawing.Point(_originalCommentsLocation.X, _originalCommentsLocation.Y - 48);
			detailBand1.HeightF = _originalDetailBandHeight - 48;
		}

		// Set after the layout and child reports are configured.
		DataSource = _viewModel.PatientData;
	}

	/// <summary>
	/// Zero height along with Visible false keeps the empty control from reserving space.
	/// </summary>
	private void HideBarCode()
	{
		_xrBarCodePatientId.Visible = false;
		_xrBarCodePatientId.HeightF = 0;
	}

	private void HideQrCode()
	{
		_demographicsQrCodeSubReportControl.Visible = false;
		_demographicsQrCodeSubReportControl.HeightF = 0;
	}
}
