/*
 * Lets a user view and edit report settings (paper format, output type, address, logo,
 * print-preview comment visibility, photo comment count, and barcode and QR code display) as one
 * editable item. On initialization the stored configuration is loaded, and each stored int or bool
 * is matched against a fixed option list built in the constructor. The result is a single
 * ReportConfigurationViewItemModel that becomes both Data and SelectedItem. The browse and reset
 * commands swap that item's logo for a chosen image file or for the default logo fetched during
 * initialization. Saving runs on a background task, maps the selected options back to ints and
 * bools with fallback defaults, stores them, then commits the item or shows a warning.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using ReportConfiguration = QuareVel.SystemConfigurationManagement.Model.ReportConfiguration;
using System.Windows.Input;
using DevExpress.Mvvm;
using QuareVel.ANNA.Modules.Contracts.SystemConfiguration.ViewModel;
using QuareVel.ANNA.Modules.SystemConfiguration.Models;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.ViewModels;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.AccessPermissions;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.UserInterface.Gui.Extensions;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.ANNA.Modules.SystemConfiguration.Resources;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.Infrastructure;
using UiStringResources = QuareVel.ANNA.UserInterface.Resources.StringResources;

namespace QuareVel.ANNA.Modules.SystemConfiguration.ViewModels;

/// <summary>
/// The list base class holds Data and SelectedItem; here Data always holds exactly one item, built
/// by Initialize or InitializeAsync.
/// </summary>
public class ReportConfigurationViewModel : ListViewModelBase<ReportConfigurationViewItemModel>, IReportConfigurationViewModel
{
    private readonly IProvideDefaultReportLogoService _defaultReportLogoProviderService;
    private readonly IProvideMessageIdInformationService[] _messageInformationProviders;
    private readonly ILoadConfigurationService<ReportConfiguration> _loadReportConfigurationService;
    private readonly ISaveConfigurationService<ReportConfiguration> _saveReportConfigurationService;

    /// <summary>
    /// Set by each initialization and reused by ResetLogo and as the fallback when no logo is
    /// stored, so every reset assigns this same Bitmap instance.
    /// </summary>
    private Bitmap _defaultLogo;
    private ICommand _browseFileCommand;
    private ICommand _resetLogoCommand;

    /// <summary>
    /// Each of the four report-specific dependencies throws ArgumentNullException when null;
    /// applicationSystemInformationService is dereferenced directly below to read the capabilities.
    /// </summary>
    public ReportConfigurationViewModel(
        ILogFactoryService logFactoryService,
        IVerifyAccessPermissionService verifyAccessPermissionService,
        IApplicationSystemInformationService applicationSystemInformationService,
        ILoadSystemConfigurationService<DataConfirmationSystemConfiguration> loadSystemConfigurationService,
        ILoadSystemConfigurationService<UiLayoutConfiguration> loadUiLayoutSystemConfigurationService,
        ISaveSystemConfigurationService<UiLayoutConfiguration> saveUiLayoutSystemConfigurationService,
        IProvideDefaultReportLogoService defaultReportLogoProviderService,
        IProvideMessageIdInformationService[] messageProviderServices,
        ILoadConfigurationService<ReportConfiguration> loadReportConfigurationService,
        ISaveConfigurationService<ReportConfiguration> saveReportConfigurationService)
	    : base(logFactoryService,
		    verifyAccessPermissionService,
		    applicationSystemInformationService,
		    loadSystemConfigurationService,
		    loadUiLayoutSystemConfigurationService,
		    saveUiLayoutSystemConfigurationService)
    {
        _defaultReportLogoProviderService = defaultReportLogoProviderService ?? throw new ArgumentNullException(nameof(defaultReportLogoProviderService));
        _messageInformationProviders = messageProviderServices ?? throw new ArgumentNullException(nameof(messageProviderServices));
        _loadReportConfigurationService = loadReportConfigurationService ?? throw new ArgumentNullException(nameof(loadReportConfigurationService));
        _saveReportConfigurationService = saveReportConfigurationService ?? throw new ArgumentNullException(nameof(saveReportConfigurationService));

        // The option lists are fixed here and their setters are private. Initialization matches
        // stored values against these entries, so a stored value with no matching entry leaves the
        // corresponding selection null.
        PaperFormats = new List<BindableNameValueObject<string, ReportPaperFormat>>
        {
	        new() { Name = StringResources.SystemConfig_A4_ComboBox_Item, Value = ReportPaperFormat.A4 },
	        new() { Name = StringResources.SystemConfig_Letter_ComboBox_Item, Value = ReportPaperFormat.Letter },
	        new() { Name = StringResources.SystemConfig_A5_ComboBox_Item, Value = ReportPaperFormat.A5 }
        };

        ReportOutputTypes = new List<BindableNameValueObject<string, FileReportOutputType>>
        {
	        new() { Name = StringResources.SystemConfig_Pdf_ComboBox_Item, Value = FileReportOutputType.Pdf },
	        new() { Name = StringResources.SystemConfig_Png_ComboBox_Item, Value = FileReportOutputType.Png }
        };

        PrintPreviewCommentPresences = new List<BindableNameValueObject<string, ReportPrintPreviewCommentPresence>>
        {
	        new() { Name = StringResources.ReportConfig_PrintPreviewCommentPresence_HiddenIfEmpty_ComboBox_Item, Value = ReportPrintPreviewCommentPresence.HiddenIfEmpty },
	        new() { Name = StringResources.ReportConfig_PrintPreviewCommentPresence_AlwaysHidden_ComboBox_Item, Value = ReportPrintPreviewCommentPresence.AlwaysHidden },
	        new() { Name = StringResources.ReportConfig_PrintPreviewCommentPresence_AlwaysDisplayed_ComboBox_Item, Value = ReportPrintPreviewCommentPresence.AlwaysDisplayed }
        };

        // Values are photo comment counts compared directly with the stored int. A stored 3
        // matches none of 0, 1 or 5, so the selection is null, and a later save writes the default
        // 1.
        IncludedPatientTestPhotoComments = new List<BindableNameValueObject<string, int>>
        {
	        new() { Name = StringResources.ReportConfig_IncludedPatientTestPhotoComments_None_ComboBox_Item, Value = 0 },
	        new() { Name = StringResources.ReportConfig_IncludedPatientTestPhotoComments_One_ComboBox_Item, Value = 1 },
	        new() { Name = StringResources.ReportConfig_IncludedPatientTestPhotoComments_Five_ComboBox_Item, Value = 5 }
        };

        // A missing capabilities object counts as unsupported, so the bar/QR code and photo
        // comment setup stay hidden unless the flag is explicitly true.
        DisplayBarQrCodeSetup = applicationSystemInformationService.Get().SystemConfigurationCapabilities?.SupportsBarQrCodeSetup ?? false;
        DisplayPhotoCommentSetup = applicationSystemInformationService.Get().SystemConfigurationCapabilities?.SupportPhotoComments ?? false;

        // The Yes and No entries carry true and false, which match the stored bool flags directly.
        DisplayBarcodes = new List<BindableNameValueObject<string, bool>>
        {
	        new() { Name = UiStringResources.Settings_Yes_ComboBox_Item, Value = true },
	        new() { Name = UiStringResources.Settings_No_ComboBox_Item, Value = false }
        };

        DisplayQrcodes = new List<BindableNameValueObject<string, bool>>
        {
	        new() { Name = UiStringResources.Settings_Yes_ComboBox_Item, Value = true },
	        new() { Name = UiStringResources.Settings_No_ComboBox_Item, Value = false }
        };
    }

    /// <summary>
    /// Supplies EditConfiguration as the permission tied to saving for this view.
    /// </summary>
    protected override Guid? UserSavePermission => SystemConfigurationPermissions.EditConfiguration;

    #region Properties

    public IEnumerable<BindableNameValueObject<string, ReportPaperFormat>> PaperFormats
    {
        // GetProperty and SetProperty come from the DevExpress MVVM base, which stores the value
        // per property and raises change notification on set.
        get => GetProperty(() => PaperFormats);
	    private set => SetProperty(() => PaperFormats, value);
    }

    public IEnumerable<BindableNameValueObject<string, FileReportOutputType>> ReportOutputTypes
    {
        get => GetProperty(() => ReportOutputTypes);
	    private set => SetProperty(() => ReportOutputTypes, value);
    }

    public IEnumerable<BindableNameValueObject<string, ReportPrintPreviewCommentPresence>> PrintPreviewCommentPresences
    {
        get => GetProperty(() => PrintPreviewCommentPresences);
	    private set => SetProperty(() => PrintPreviewCommentPresences, value);
    }

    public IEnumerable<BindableNameValueObject<string, int>> IncludedPatientTestPhotoComments
    {
        get => GetProperty(() => IncludedPatientTestPhotoComments);
	    private set => SetProperty(() => IncludedPatientTestPhotoComments, value);
    }

    public bool DisplayBarQrCodeSetup
    {
	    get => GetProperty(() => DisplayBarQrCodeSetup);
	    private set => SetProperty(() => DisplayBarQrCodeSetup, value);
    }

    public bool DisplayPhotoCommentSetup
    {
	    get => GetProperty(() => DisplayPhotoCommentSetup);
	    private set => SetProperty(() => DisplayPhotoCommentSetup, value);
    }

    public IEnumerable<BindableNameValueObject<string, bool>> DisplayBarcodes
    {
	    get => GetProperty(() => DisplayBarcodes);
	    private set => SetProperty(() => DisplayBarcodes, value);
    }

    public IEnumerable<BindableNameValueObject<string, bool>> DisplayQrcodes
    {
	    get => GetProperty(() => DisplayQrcodes);
	    private set => SetProperty(() => DisplayQrcodes, value);
    }

    /// <summary>
    /// The command is created on first access and the same instance is returned afterwards.
    /// </summary>
    public ICommand BrowseFileCommand => _browseFileCommand ??= new DelegateCommand(BrowseFile);

	public ICommand ResetLogoCommand => _resetLogoCommand ??= new DelegateCommand(ResetLogo);
    #endregion

    /// <summary>
    /// The body mirrors Initialize; a change to how the item is built must be made in both places.
    /// </summary>
    public override async Task InitializeAsync(object parameter, CancellationToken cancellationToken)
	{
        try
		{
			IsWaiting = true;

	        // The load runs synchronously on the calling thread, and the token is only passed on
	        // to the base initialization.
	        var reportConfiguration = _loadReportConfigurationService.Load();

			_defaultLogo = _defaultReportLogoProviderService.Get().ConvertToBitmap();

	        // Stored enums are plain ints, so each option's enum value is cast to int for the
	        // match. For example, a stored value equal to (int)ReportPaperFormat.Letter selects
	        // the Letter entry.
	        var viewModel = new ReportConfigurationViewItemModel
	        {
		        PaperFormat = PaperFormats.FirstOrDefault(x => x is not null && (int)x.Value == reportConfiguration.PaperFormat),
                ReportAddress = reportConfiguration.ReportAddress,
		        ReportOutputType = ReportOutputTypes.FirstOrDefault(x => x is not null && (int)x.Value == reportConfiguration.ReportOutputType),
		        Logo = reportConfiguration.ReportLogo?.ConvertToBitmap() ?? _defaultLogo,
		        PrintPreviewCommentPresence  = PrintPreviewCommentPresences.FirstOrDefault(x => x is not null && (int)x.Value == reportConfiguration.PrintPreviewCommentPresence),
                IncludedPatientTestPhotoComment = IncludedPatientTestPhotoComments.FirstOrDefault(x => x is not null && x.Value == reportConfiguration.IncludedPatientTestPhotoComment),
                DisplayBarcode = DisplayBarcodes.FirstOrDefault(x => x is not null && x.Value == reportConfiguration.DisplayBarcode),
				DisplayQrcode = DisplayQrcodes.FirstOrDefault(x => x is not null && x.Value == reportConfiguration.DisplayQrcode)
            };

            // Data must be set before base initialization so that the base class sees the single
            // item.
            Data = new[] { viewModel };

            await base.InitializeAsync(parameter, cancellationToken);

            // Selecting the only item lets the editor bind to it and gives the logo commands and
            // the save step their target.
            SelectedItem = Data?.FirstOrDefault();
		}
		finally
		{
			// Reset in finally so the busy state ends even when loading or conversion throws.
			IsWaiting = false;
		}
	}

	public override void Initialize(object parameter)
	{
        try
        {
			IsWaiting = true;

            var reportConfiguration = _loadReportConfigurationService.Load();

            _defaultLogo = _defaultReportLogoProviderService.Get().ConvertToBitmap();

			var viewModel = new ReportConfigurationViewItemModel
			{
				PaperFormat = PaperFormats.FirstOrDefault(x => x is not null && (int)x.Value == reportConfiguration.PaperFormat),
				ReportAddress = reportConfiguration.ReportAddress,
				ReportOutputType = ReportOutputTypes.FirstOrDefault(x => x is not null && (int)x.Value == reportConfiguration.ReportOutputType),
				Logo = reportConfiguration.ReportLogo?.ConvertToBitmap() ?? _defaultLogo,
				PrintPreviewCommentPresence = PrintPreviewCommentPresences.FirstOrDefault(x => x is not null && (int)x.Value == reportConfiguration.PrintPreviewCommentPresence),
				IncludedPatientTestPhotoComment = IncludedPatientTestPhotoComments.FirstOrDefault(x => x is not null && x.Value == reportConfiguration.IncludedPatientTestPhotoComment),
				DisplayBarcode = DisplayBarcodes.FirstOrDefault(x => x is not null && x.Value == reportConfiguration.DisplayBarcode),
				DisplayQrcode = DisplayQrcodes.FirstOrDefault(x => x is not null && x.Value == reportConfiguration.DisplayQrcode)
			};

            Data = new[] { viewModel };

	        base.Initialize(parameter);

            SelectedItem = Data?.FirstOrDefault();
        }
        finally
        {
            IsWaiting = false;
        }
    }

    /// <summary>
    /// Exceptions thrown by the save service inside Task.Run are rethrown at the await, so they
    /// bypass both the warning and the commit.
    /// </summary>
    protected override async Task<bool> SaveItemChanges()
    {
	    (var auditTrailSettingsSaveResult, var auditTrailStateChangeId, var saveUiLayoutConfigurationSettingLastModifiedStamp) =
			await Task.Run(SaveAuditTrailConfigurationSettingChanges);

	    // A false result also comes back when no item is selected or the item has no changes, so
	    // those cases show this warning too.
	    if (!auditTrailSettingsSaveResult)
	    {
			// Uses the first provider registered for the system configuration category. When no
			// such provider exists, or it gives no text, the generic unsuccessful-store text is
			// shown instead.
			var controlMessageBoxText = _messageInformationProviders
									       .FirstOrDefault(x => x is not null && x.MessageCategoryId == SystemConfigurationManagementMessageIds.CategoryId)
									       ?.GetMessageTextOrDefault(auditTrailStateChangeId.GetValueOrDefault())
								           ?? UiStringResources.Settings_Common_StoreOperation_Unsuccess_MessageBox_Text;

		    MessageBoxService.Show(controlMessageBoxText, UiStringResources.Settings_SaveEntity_MessageBox_Caption, MessageBoxButton.OK, MessageBoxImage.Warning);

			return false;
	    }

	    if (SelectedItem is not null)
	    {
		    if (saveUiLayoutConfigurationSettingLastModifiedStamp.HasValue)
		    {
			    // Applies the timestamp returned by the save helper before Commit, so the
			    // committed state includes it.
			    SelectedItem.Modified = saveUiLayoutConfigurationSettingLastModifiedStamp.Value;
		    }

		    // Commit marks the current values as the saved baseline, so IsChanged becomes false
		    // until the next edit.
		    SelectedItem.Commit();
	    }

	    // Makes WPF re-query every command's CanExecute, so buttons that depend on unsaved changes
	    // update at once.
	    CommandManager.InvalidateRequerySuggested();
	    return true;
    }

	private void BrowseFile()
	{
		// The filter follows the dialog format of a label, a pipe, then the patterns.
		// RestoreDirectory puts the process's current directory back after the dialog closes.
		var openImageDialog = new OpenFileDialog
		{
			Filter = $"{StringResources.SystemConfig_Images_DialogBox_Item}(*.bmp;*.jpg;*.gif;*.png;*.tif)|*.bmp;*.jpg;*.gif;*.png;*.tif",
			RestoreDirectory = true
		};

		if (openImageDialog.ShowDialog() == DialogResult.OK)
		{
			// The logo is changed through the item's Logo wrapper, so nothing happens when there
			// is no selection or no wrapper.
			if (SelectedItem?.Logo is not null)
			{
				// The Bitmap constructor throws on an unreadable or non-image file; the current
				// logo is then kept.
				try
				{
					SelectedItem.Logo.Value = new Bitmap(openImageDialog.FileName);
				}
				catch (Exception ex) when (ex is ArgumentException or OutOfMemoryException or System.Runtime.InteropServices.ExternalException)
				{
				}
			}
		}
	}

	private void ResetLogo()
	{
		if (SelectedItem?.Logo is not null)
		{
			// Reassigning the shared default Bitmap through Value lets change tracking mark the
			// item as changed when it differed.
			SelectedItem.Logo.Value = _defaultLogo;
		}
	}

	/// <summary>
	/// Runs on a thread-pool thread via Task.Run and reads SelectedItem there. The middle element
	/// of every tuple returned here is default.
	/// </summary>
	private (bool AuditTrailSettingsSaveResult, Guid? AuditTrailStateChangeId, DateTime? NewLastModifiedTime) SaveAuditTrailConfigurationSettingChanges()
	{
		if (SelectedItem is null)
		{
			return (false, default, default);
		}

		// Unchanged items are not written, and false is returned.
		if (SelectedItem.IsChanged)
		{
			// Each selection is nullable and falls back to a fixed default: A4, Pdf,
			// HiddenIfEmpty, one photo comment, and both codes shown. Enums are cast to int to
			// match the form in which initialization compares them.
			var reportConfiguration = new ReportConfiguration
			{
                PaperFormat = (int)(SelectedItem.PaperFormat?.Value?.Value ?? ReportPaperFormat.A4),
                ReportOutputType = (int)(SelectedItem.ReportOutputType?.Value?.Value ?? FileReportOutputType.Pdf),
                ReportAddress = SelectedItem.ReportAddress,
                ReportLogo = SelectedItem.Logo?.Value.ConvertToPngByteArray(),
				PrintPreviewCommentPresence = (int)(SelectedItem.PrintPreviewCommentPresence?.Value.Value ?? ReportPrintPreviewCommentPresence.HiddenIfEmpty),
                IncludedPatientTestPhotoComment = SelectedItem.IncludedPatientTestPhotoComment?.Value.Value ?? 1,
				DisplayBarcode = SelectedItem.DisplayBarcode?.Value.Value ?? true,
				DisplayQrcode = SelectedItem.DisplayQrcode?.Value.Value ?? true
            };

			_saveReportConfigurationService.Save(reportConfiguration);

			// Returns the item's current Modified stamp, which the caller writes back before
			// committing.
			return (true, default, SelectedItem.Modified);
		}

		return (false, default, default);
	}
}
