/*
 * Manages the list of DPOAE measurement presets: it loads every stored preset of the DPOAE preset
 * type, turns each into an editable row, and adds, saves or deletes rows through the instrument
 * preset services. The constructor builds the fixed option lists (levels, frequencies, SNR, auto
 * stop, retest, category, status) once, and the same list instances are handed to every row model.
 * It also builds one ribbon button per supported device type, and each button feeds its device
 * type into AddItem. Save and delete report failures in a message box, using text looked up by
 * message id, and store a fresh cancellation source in one shared field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using QuareVel.ANNA.Modules.Contracts.DeviceManagement.ViewModels;
using QuareVel.ANNA.Modules.DeviceManagement.Models.Dpoae;
using QuareVel.ANNA.Services.Contracts;
using QuareVel.ANNA.Services.Contracts.InstrumentManagement.MeasurementPresetSeeding;
using QuareVel.ANNA.UserInterface.Converters;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.ViewModels;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.InstrumentManagement.Contracts.Services;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Common;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.Infrastructure;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.AccessPermissions;
using QuareVel.Serialization.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using QuareVel.InstrumentManagement.Model.Platform.QScreen.MeasurementPreset.Dpoae;
using System.Windows.Media;
using QuareVel.InstrumentManagement.Model;
using QuareVel.ANNA.UserInterface;
using UiStringResources = QuareVel.ANNA.UserInterface.Resources.StringResources;
using QuareVel.UserInterface.Model.Gui;
using QuareVel.ANNA.Modules.DeviceManagement.Resources;
using QuareVel.InstrumentManagement.Model.Platform.QScreen;

namespace QuareVel.ANNA.Modules.DeviceManagement.ViewModels.Dpoae
{
	public class DpoaeListViewModel : ListViewModelBase<DpoaeListViewItemModel>, IDpoaeListViewModel
	{
		/// <summary>
		/// Reads the stored DPOAE presets for both InitializeAsync and the synchronous Initialize.
		/// </summary>
		private readonly ILoadInstrumentMeasurementPresetListService _loadInstrumentMeasurementPresetListService;

		/// <summary>
		/// Holds both the add path (for rows still marked new) and the update path used by
		/// SaveChangesAsync.
		/// </summary>
		private readonly ISaveInstrumentMeasurementPresetService _saveInstrumentMeasurementPresetService;

		private readonly IDeleteInstrumentMeasurementPresetService _deleteInstrumentMeasurementPresetService;

		/// <summary>
		/// Supplies device icons both for the ribbon buttons and for each row model.
		/// </summary>
		private readonly IProvideInstrumentImage _instrumentImageProvider;

		private readonly IEnumerableExtensionsService _enumerableService;

		/// <summary>
		/// Turns QScreen settings into the string stored as the preset's configuration blob; the
		/// deserializer below reads that blob back in CreateItemModel.
		/// </summary>
		private readonly IEntitySerializationProviderService<string> _serializationProviderService;

		private readonly IEntityDeserializationProviderService<string> _deserializationProviderService;

		/// <summary>
		/// Searched by message category when a save or delete fails, so the returned message id can
		/// be turned into readable text.
		/// </summary>
		private readonly IProvideMessageIdInformationService[] _messageInformationProviders;

		/// <summary>
		/// Used only by the constructor's GetImageSource to turn icon bytes into a WPF image.
		/// </summary>
		private readonly ByteArrayToBitmapImageConverter _byteArrayToBitmapImageConverter = new ByteArrayToBitmapImageConverter();

		/// <summary>
		/// One field shared by save, delete and refresh; each operation overwrites it with a new
		/// source before it starts.
		/// </summary>
		private CancellationTokenSource? _cancellationTokenSource;

		private ICommand? _enablePresetItemCommand;

		private ICommand? _refreshCommand;

		/// <summary>
		/// The command's availability follows IsAddItemAvailable from the base class.
		/// </summary>
		public ICommand EnablePresetItemCommand => _enablePresetItemCommand ?? (_enablePresetItemCommand = new DevExpress.Mvvm.DelegateCommand<object?>(delegate
			{
			}, IsAddItemAvailable, null));

		/// <summary>
		/// Stays disabled while a load is running or the layout is being customized, as decided by
		/// IsRefreshAvailable.
		/// </summary>
		public ICommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new DevExpress.Mvvm.DelegateCommand(Refresh, IsRefreshAvailable));

		/// <summary>
		/// Save, add and delete all require the same ConfigureTestModules permission.
		/// </summary>
		protected override Guid? UserSavePermission => InstrumentManagementPermissions.ConfigureTestModules;

		protected override Guid? UserAddPermission => InstrumentManagementPermissions.ConfigureTestModules;

		protected override Guid? UserDeletePermission => InstrumentManagementPermissions.ConfigureTestModules;

		/// <summary>
		/// Maps each display label, a number plus the unit text from the resources, to its
		/// frequency; it is private and only passed into each row model.
		/// </summary>
		private Dictionary<string, ushort> FrequencyList { get; }

		/// <summary>
		/// Built once from the category provider, with the provider's second tuple item as the name
		/// and the first as the value.
		/// </summary>
		public IEnumerable<BindableNameValueObject<string, ushort>> CategoryList
		{
			get
			{
				return GetProperty(() => CategoryList);
			}
			private set
			{
				SetProperty(() => CategoryList, value);
			}
		}

		public IEnumerable<BindableNameValueObject<string, ushort>> L2List
		{
			get
			{
				return GetProperty(() => L2List);
			}
			private set
			{
				SetProperty(() => L2List, value);
			}
		}

		public IEnumerable<BindableNameValueObject<string, L1Values>> L1List
		{
			get
			{
				return GetProperty(() => L1List);
			}
			private set
			{
				SetProperty(() => L1List, value);
			}
		}

		public IEnumerable<BindableNameValueObject<string, bool>> AutoStopList
		{
			get
			{
				return GetProperty(() => AutoStopList);
			}
			private set
			{
				SetProperty(() => AutoStopList, value);
			}
		}

		public IEnumerable<BindableNameValueObject<string, MinLevelValues>> MinLevelList
		{
			get
			{
				return GetProperty(() => MinLevelList);
			}
			private set
			{
				SetProperty(() => MinLevelList, value);
			}
		}

		public IEnumerable<BindableNameValueObject<string, short>> SnrList
		{
			get
			{
				return GetProperty(() => SnrList);
			}
			private set
			{
				SetProperty(() => SnrList, value);
			}
		}

		public IEnumerable<BindableNameValueObject<string, bool>> StatusList
		{
			get
			{
				return GetProperty(() => StatusList);
			}
			private set
			{
				SetProperty(() => StatusList, value);
			}
		}

		public IEnumerable<RibbonBarButtonItem> PresetTypes
		{
			get
			{
				return GetProperty(() => PresetTypes);
			}
			private set
			{
				SetProperty(() => PresetTypes, value);
			}
		}

		/// <summary>
		/// Retest uses short values rather than bool: 1 for yes and 0 for no.
		/// </summary>
		public IEnumerable<BindableNameValueObject<string, short>> RetestFrequenciesOptionList
		{
			get
			{
				return GetProperty(() => RetestFrequenciesOptionList);
			}
			private set
			{
				SetProperty(() => RetestFrequenciesOptionList, value);
			}
		}

		/// <summary>
		/// The constructor throws ArgumentException for any required service that is null, then
		/// fills every option list and the ribbon buttons before the view shows anything.
		/// </summary>
		public DpoaeListViewModel(ILogFactoryService logFactoryService, ITypeResolverService typeResolverService, IVerifyAccessPermissionService verifyAccessPermissionService, IApplicationSystemInformationService applicationSystemInformationService, ILoadInstrumentMeasurementPresetListService loadInstrumentMeasurementPresetListService, ISaveInstrumentMeasurementPresetService saveInstrumentMeasurementPresetService, IDeleteInstrumentMeasurementPresetService deleteInstrumentMeasurementPresetService, IProvideInstrumentImage instrumentImageProvider, IProvidePresetCategoryService presetCategoryProviderService, IProvidePresetStatusOptionService presetStatusOptionsService, IProvideMessageIdInformationService[] messageInformationProviders, IEntitySerializationProviderService<string> serializationProviderService, IEntityDeserializationProviderService<string> deserializationProviderService, ILoadSystemConfigurationService<QuareVel.SystemConfigurationManagement.Model.DataConfirmationSystemConfiguration> loadSystemConfigurationService, ILoadSystemConfigurationService<UiLayoutConfiguration> layoutConfigurationLoadService, ISaveSystemConfigurationService<UiLayoutConfiguration> layoutConfigurationSaveService, IEnumerableExtensionsService enumerableService)
			: base(logFactoryService, verifyAccessPermissionService, applicationSystemInformationService, loadSystemConfigurationService, layoutConfigurationLoadService, layoutConfigurationSaveService)
		{
			// This check runs only after the base constructor has already received the same
			// service.
			if (verifyAccessPermissionService == null)
			{
				throw new ArgumentException("verifyAccessPermissionService");
			}

			if (presetCategoryProviderService == null)
			{
				throw new ArgumentException("presetCategoryProviderService");
			}

			if (presetStatusOptionsService == null)
			{
				throw new ArgumentException("presetStatusOptionsService");
			}

			_loadInstrumentMeasurementPresetListService = loadInstrumentMeasurementPresetListService ?? throw new ArgumentException("loadInstrumentMeasurementPresetListService");
			_saveInstrumentMeasurementPresetService = saveInstrumentMeasurementPresetService ?? throw new ArgumentException("saveInstrumentMeasurementPresetService");
			_deleteInstrumentMeasurementPresetService = deleteInstrumentMeasurementPresetService ?? throw new ArgumentException("deleteInstrumentMeasurementPresetService");

			_instrumentImageProvider = instrumentImageProvider ?? throw new ArgumentException("instrumentImageProvider");

			_serializationProviderService = serializationProviderService ?? throw new ArgumentException("serializationProviderService");
			_deserializationProviderService = deserializationProviderService ?? throw new ArgumentException("deserializationProviderService");

			_messageInformationProviders = messageInformationProviders ?? throw new ArgumentException("messageInformationProviders");

			_enumerableService = enumerableService ?? throw new ArgumentException("enumerableService");

			// ToList materializes the lists so that each row receives a fixed collection rather
			// than a query that runs again on each read.
			CategoryList = presetCategoryProviderService.GetCategories(null).Select(pc => new BindableNameValueObject<string, ushort>(pc.Item2, pc.Item1)).ToList();

			StatusList = presetStatusOptionsService.GetPresetStatusOptions(null).Select(pc => new BindableNameValueObject<string, bool>(pc.Item2, pc.Item1)).ToList();

			// Local helper that fetches the 32-pixel icon bytes for a device type and converts
			// them, using the invariant culture, into an ImageSource for a ribbon glyph.
			ImageSource GetImageSource(DeviceType deviceType, uint? deviceSerial)
			{
				byte[] imageBlob = _instrumentImageProvider.GetByDeviceType(deviceType, deviceSerial, IconImageSize.ImageSize32);
				return (ImageSource)_byteArrayToBitmapImageConverter.Convert(imageBlob, typeof(ImageSource), null, System.Globalization.CultureInfo.InvariantCulture);
			}

			// Keys are the display labels, so each label must be unique; a repeated key would
			// throw when the dictionary is built.
			FrequencyList = new Dictionary<string, ushort>
			{
				{ $"1000 {StringResources.DpoaeListViewModel_DpoaeListViewModel_Hz}", 1000 },
				{ $"1500 {StringResources.DpoaeListViewModel_DpoaeListViewModel_Hz}", 1500 },
				{ $"2000 {StringResources.DpoaeListViewModel_DpoaeListViewModel_Hz}", 2000 },
				{ $"3000 {StringResources.DpoaeListViewModel_DpoaeListViewModel_Hz}", 3000 },
				{ $"4000 {StringResources.DpoaeListViewModel_DpoaeListViewModel_Hz}", 4000 },
				{ $"5000 {StringResources.DpoaeListViewModel_DpoaeListViewModel_Hz}", 5000 },
				{ $"6000 {StringResources.DpoaeListViewModel_DpoaeListViewModel_Hz}", 6000 }
			};
			// L2 choices run from 50 to 65 in steps of 5, each label being the number followed by
			// the dB unit text.
			List<BindableNameValueObject<string, ushort>> l2List = new List<BindableNameValueObject<string, ushort>>();
			l2List.AddRange(new BindableNameValueObject<string, ushort>[4]
			{
				new BindableNameValueObject<string, ushort>
				{
					Name = $"50 {StringResources.AbrDpoaeListViewModel_AbrDpoaeListViewModel_dB}",
					Value = 50
				},
				new BindableNameValueObject<string, ushort>
				{
					Name = $"55 {StringResources.AbrDpoaeListViewModel_AbrDpoaeListViewModel_dB}",
					Value = 55
				},
				new BindableNameValueObject<string, ushort>
				{
					Name = $"60 {StringResources.AbrDpoaeListViewModel_AbrDpoaeListViewModel_dB}",
					Value = 60
				},
				new BindableNameValueObject<string, ushort>
				{
					Name = $"65 {StringResources.AbrDpoaeListViewModel_AbrDpoaeListViewModel_dB}",
					Value = 65
				}
			});
			L2List = l2List;
			// L1 is offered only relative to L2 (plus 10, plus 5) or as Auto, never as an absolute
			// level.
			List<BindableNameValueObject<string, L1Values>> l1List = new List<BindableNameValueObject<string, L1Values>>();
			l1List.AddRange(new BindableNameValueObject<string, L1Values>[3]
			{
				new BindableNameValueObject<string, L1Values>
				{
					Name = StringResources.Dpoae_DpoaeTemplate_L1Values_L2Plus10,
					Value = L1Values.L2Plus10
				},
				new BindableNameValueObject<string, L1Values>
				{
					Name = StringResources.Dpoae_DpoaeTemplate_L1Values_L2Plus5,
					Value = L1Values.L2Plus5
				},
				new BindableNameValueObject<string, L1Values>
				{
					Name = StringResources.Dpoae_DpoaeTemplate_L1Values_Auto,
					Value = L1Values.Auto
				}
			});
			L1List = l1List;
			List<BindableNameValueObject<string, bool>> autoStopList = new List<BindableNameValueObject<string, bool>>();
			autoStopList.AddRange(new BindableNameValueObject<string, bool>[2]
			{
				new BindableNameValueObject<string, bool>
				{
					Name = StringResources.Dpoae_DpoaeTemplate_AutoStop_Yes,
					Value = true
				},
				new BindableNameValueObject<string, bool>
				{
					Name = StringResources.Dpoae_DpoaeTemplate_AutoStop_No,
					Value = false
				}
			});
			AutoStopList = autoStopList;
			// The first entry, Off, has no number; the others go from 0 down to -15 in steps of 5.
			List<BindableNameValueObject<string, MinLevelValues>> minLevelList = new List<BindableNameValueObject<string, MinLevelValues>>();
			minLevelList.AddRange(new BindableNameValueObject<string, MinLevelValues>[5]
			{
				new BindableNameValueObject<string, MinLevelValues>
				{
					Name = StringResources.Dpoae_DpoaeTemplate_MinLevelValues_Off,
					Value = MinLevelValues.Off
				},
				new BindableNameValueObject<string, MinLevelValues>
				{
					Name = $"0 {StringResources.AbrDpoaeListViewModel_AbrDpoaeListViewModel_dB}",
					Value = MinLevelValues.Zero
				},
				new BindableNameValueObject<string, MinLevelValues>
				{
					Name = $"-5 {StringResources.AbrDpoaeListViewModel_AbrDpoaeListViewModel_dB}",
					Value = MinLevelValues.Minus5
				},
				new BindableNameValueObject<string, MinLevelValues>
				{
					Name = $"-10 {StringResources.AbrDpoaeListViewModel_AbrDpoaeListViewModel_dB}",
					Value = MinLevelValues.Minus10
				},
				new BindableNameValueObject<string, MinLevelValues>
				{
					Name = $"-15 {StringResources.AbrDpoaeListViewModel_AbrDpoaeListViewModel_dB}",
					Value = MinLevelValues.Minus15
				}
			});
			MinLevelList = minLevelList;
			// SNR choices are listed from the highest value to the lowest: 12, 9, 6.
			List<BindableNameValueObject<string, short>> snrList = new List<BindableNameValueObject<string, short>>();
			snrList.AddRange(new BindableNameValueObject<string, short>[3]
			{
				new BindableNameValueObject<string, short>
				{
					Name = $"12 {StringResources.AbrDpoaeListViewModel_AbrDpoaeListViewModel_dB}",
					Value = 12
				},
				new BindableNameValueObject<string, short>
				{
					Name = $"9 {StringResources.AbrDpoaeListViewModel_AbrDpoaeListViewModel_dB}",
					Value = 9
				},
				new BindableNameValueObject<string, short>
				{
					Name = $"6 {StringResources.AbrDpoaeListViewModel_AbrDpoaeListViewModel_dB}",
					Value = 6
				}
			});
			SnrList = snrList;
			ApplicationSystem system = applicationSystemInformationService.Get().ApplicationSystem;
			// The provider for the current application system is used if one is registered.
			// Otherwise the QLink provider is the fallback.
			IProvideSupportedMeasurementPresetDeviceTypesService supportedMeasurementPresetDeviceTypesService = typeResolverService.IsResolvable<IProvideSupportedMeasurementPresetDeviceTypesService>(system) ? typeResolverService.Resolve<IProvideSupportedMeasurementPresetDeviceTypesService>(system) : typeResolverService.Resolve<IProvideSupportedMeasurementPresetDeviceTypesService>(ApplicationSystem.QLink);
			// Only device types listed by the resolved provider can become buttons, and of those,
			// only types whose supported preset types include the DPOAE signature.
			IEnumerable<DeviceType> supportedDeviceTypes = supportedMeasurementPresetDeviceTypesService.GetSupportedDeviceTypes();
			List<RibbonBarButtonItem> presetsList = new List<RibbonBarButtonItem>();
			foreach (DeviceType item in supportedDeviceTypes)
			{
				if (!supportedMeasurementPresetDeviceTypesService.GetSupportedPresetTypes(item).Contains(Signatures.InstrumentMeasurementPresetDpoae))
				{
					continue;
				}

				// The button's label is the enum name; its command is AddItemCommand with the
				// device type as parameter, which AddItem later unboxes.
				presetsList.Add(new RibbonBarButtonItem(item.ToString())
				{
					Glyph = GetImageSource(item, null),
					Command = AddItemCommand,
					CommandParameter = item
				});
			}

			PresetTypes = presetsList;

			// Built after the ribbon buttons but before any row is created, so every row model
			// receives the full set of lists.
			List<BindableNameValueObject<string, short>> retestFrequenciesOptionList = new List<BindableNameValueObject<string, short>>();
			retestFrequenciesOptionList.AddRange(new BindableNameValueObject<string, short>[2]
			{
				new BindableNameValueObject<string, short>
				{
					Name = StringResources.Dpoae_DpoaeTemplate_Retest_Yes,
					Value = 1
				},
				new BindableNameValueObject<string, short>
				{
					Name = StringResources.Dpoae_DpoaeTemplate_Retest_No,
					Value = 0
				}
			});
			RetestFrequenciesOptionList = retestFrequenciesOptionList;
		}

		/// <summary>
		/// While the presets load, IsWaiting is true, which also turns off Refresh; the finally
		/// block clears it again even when the load throws or is cancelled.
		/// </summary>
		public override async Task InitializeAsync(object? parameter, CancellationToken cancellationToken)
		{
			try
			{
				base.IsWaiting = true;
				// Only presets whose type is the DPOAE signature are loaded; the token passed in
				// is the one that can cancel the load.
				var all = await _loadInstrumentMeasurementPresetListService.LoadByPresetTypeIdAsync(Signatures.InstrumentMeasurementPresetDpoae, cancellationToken);
				var query = from p in all
					let result = CreateItemModel(p)
					select result;
				// ToList runs CreateItemModel for every preset now, so a blob that fails to
				// deserialize throws here and leaves Data unchanged.
				List<DpoaeListViewItemModel> items = query.ToList();
				// Data is replaced as a whole before the base initialization runs, so that step
				// already sees the new rows.
				base.Data = items;
				await base.InitializeAsync(parameter, cancellationToken);
			}
			finally
			{
				base.IsWaiting = false;
			}
		}

		/// <summary>
		/// Does the same as InitializeAsync without awaiting: load, map to rows, replace Data, then
		/// run the base initialization, all inside the IsWaiting guard.
		/// </summary>
		public override void Initialize(object? parameter)
		{
			try
			{
				base.IsWaiting = true;
				var all = _loadInstrumentMeasurementPresetListService.LoadByPresetTypeId(Signatures.InstrumentMeasurementPresetDpoae);
				var query = from p in all
					let result = CreateItemModel(p)
					select result;
				List<DpoaeListViewItemModel> items = query.ToList();
				base.Data = items;
				base.Initialize(parameter);
			}
			finally
			{
				base.IsWaiting = false;
			}
		}

		/// <summary>
		/// The parameter comes from a ribbon button's CommandParameter, so it is expected to be a
		/// boxed DeviceType; unboxing a null throws.
		/// </summary>
		protected override void AddItem(object? param)
		{
			// Search and filter are cleared first, so the list is unfiltered when the new row
			// becomes the selection.
			base.SearchString = null;
			base.SelectedFilterString = null;
			DeviceType deviceType = (DeviceType)param;
			// The new entity gets a fresh id and starts out active; name, category and timestamps
			// are left for the user and the save path.
			InstrumentMeasurementPreset presetEntity = new InstrumentMeasurementPreset
			{
				Id = Guid.NewGuid(),
				DeviceType = (int)deviceType,
				IsActive = true
			};
			QScreenDpoaePresetConfigurationSetting? qScreenConfigurationSettings = null;
			// Only QScreen rows start with a default settings object; any other device type is
			// given null settings.
			if (deviceType == DeviceType.QScreen)
			{
				qScreenConfigurationSettings = new QScreenDpoaePresetConfigurationSetting();
			}
			// isNew: true marks the row for the add path in SaveChangesAsync and lets DeleteItem
			// skip the store.
			DpoaeListViewItemModel presetListItemModel = new DpoaeListViewItemModel(_enumerableService, presetEntity, qScreenConfigurationSettings, _instrumentImageProvider, CategoryList, L2List, L1List, FrequencyList, AutoStopList, MinLevelList, SnrList, RetestFrequenciesOptionList, StatusList, isNew: true);
			// Union yields a new sequence that holds the old rows followed by the new one;
			// assigning it to Data is what refreshes the list.
			IEnumerable<DpoaeListViewItemModel> items = base.Data.Union(new DpoaeListViewItemModel[1] { presetListItemModel });
			base.Data = items;
			base.SelectedItem = presetListItemModel;
		}

		/// <summary>
		/// Saves only the selected row and returns false when there is none, when the store rejects
		/// the save, or when an exception is thrown.
		/// </summary>
		protected override async Task<bool> SaveItemChanges()
		{
			DpoaeListViewItemModel? selectedDpoaeElement = base.SelectedItem;
			if (selectedDpoaeElement != null)
			{
				_cancellationTokenSource = new CancellationTokenSource();
				// The row is written with the new token; only after a successful result is the row
				// itself changed.
				var (hasSucceeded, messageId, modified) = await SaveChangesAsync(selectedDpoaeElement, _cancellationTokenSource.Token);
				if (!hasSucceeded)
				{
					// The first provider whose category matches preset messages supplies the text
					// for the returned id; if there is no such provider or no text, the generic
					// store-failure text is used.
					string text = _messageInformationProviders.FirstOrDefault((IProvideMessageIdInformationService x) => x.MessageCategoryId == InstrumentMeasurementPresetMessageIds.CategoryId)?.GetMessageTextOrDefault(messageId.GetValueOrDefault());
					if (text == null)
					{
						text = UiStringResources.Settings_Common_StoreOperation_Unsuccess_MessageBox_Text;
					}

					base.MessageBoxService.Show(text, UiStringResources.Settings_SaveEntity_MessageBox_Caption, MessageBoxButton.OK, MessageBoxImage.Warning);
					return false;
				}

				// modified.Value is read from the entity after the add or update has run, and it
				// requires Modified to have a value.
				selectedDpoaeElement.Modified = modified.Value;
				// Clearing IsNew sends every later save of this row through the update path
				// instead of the add path.
				selectedDpoaeElement.IsNew = false;
				selectedDpoaeElement.Commit();
				// Asks WPF to re-run CanExecute on all commands, since the saved row's state
				// affects which commands are available.
				CommandManager.InvalidateRequerySuggested();
				return true;
			}

			return false;
		}

		/// <summary>
		/// Rows still marked new have never been stored, so they are only removed from the list;
		/// stored rows are deleted first, and the row stays in the list if that delete fails.
		/// </summary>
		protected override async Task<bool> DeleteItem(DpoaeListViewItemModel item)
		{
			// The focused row is captured before any await, so the focus is moved relative to
			// where it was when delete began.
			int currentFocusedRowHandle = base.FocusedRowHandle;
			_cancellationTokenSource = new CancellationTokenSource();
			if (!item.IsNew)
			{
				var (hasSucceeded, messageId) = await _deleteInstrumentMeasurementPresetService.DeleteInstrumentMeasurementPresetAsync(item.Id, _cancellationTokenSource.Token);
				if (!hasSucceeded)
				{
					string text = _messageInformationProviders.FirstOrDefault((IProvideMessageIdInformationService x) => x.MessageCategoryId == InstrumentMeasurementPresetMessageIds.CategoryId)?.GetMessageTextOrDefault(messageId.GetValueOrDefault());
					if (text == null)
					{
						text = UiStringResources.Settings_Common_StoreOperation_Unsuccess_MessageBox_Text;
					}

					base.MessageBoxService.Show(text, UiStringResources.Settings_DeleteEntity_MessageBox_Caption, MessageBoxButton.OK, MessageBoxImage.Warning);
					return false;
				}
			}

			// Except builds a new sequence without this item, and assigning it to Data updates the
			// view.
			base.Data = base.Data.Except(new DpoaeListViewItemModel[1] { item });
			if (base.Data?.Any() == true)
			{
				// Focus moves one row up but never below the first: with row 3 focused it goes to
				// 2, and with row 0 it stays at 0; when the list is empty, focus is left alone.
				base.FocusedRowHandle = Math.Max(currentFocusedRowHandle - 1, 0);
			}

			return true;
		}

		/// <summary>
		/// Virtual, so a derived list can add more conditions; by default refresh is blocked while
		/// a load is running or the layout is being customized.
		/// </summary>
		protected virtual bool IsRefreshAvailable()
		{
			if (base.IsWaiting)
			{
				return false;
			}

			return !base.IsLayoutCustomization;
		}

		/// <summary>
		/// This is async void, so an exception thrown by the load is shown here, not returned to the command.
		/// Refresh only runs while the view is active, and afterwards focus returns to the first
		/// row.
		/// </summary>
		private async void Refresh()
		{
			if (base.IsActive)
			{
				// The new source replaces the one in the shared field, which save and delete also
				// overwrite.
				_cancellationTokenSource = new CancellationTokenSource();
				try
				{
					// Reloads by going through InitializeAsync, which rebuilds every row from
					// storage, so unsaved edits in existing rows are replaced.
					await InitializeAsync(null, _cancellationTokenSource.Token);
					base.FocusedRowHandle = 0;
				}
				catch (OperationCanceledException)
				{
				}
				catch (Exception ex)
				{
					// The exception's own message is shown, with the generic store-failure text as
					// the caption.
					base.MessageBoxService.Show(ex.Message, UiStringResources.Settings_Common_StoreOperation_Unsuccess_MessageBox_Text, MessageBoxButton.OK, MessageBoxImage.Exclamation);
				}
			}
		}

		/// <summary>
		/// Builds a storage entity from the row, chooses add or update from IsNew, and returns the
		/// service's result together with the entity's Modified value.
		/// </summary>
		private async Task<(bool hasSucceeded, Guid? messageId, DateTime? modified)> SaveChangesAsync(DpoaeListViewItemModel selectedPresetElement, CancellationToken cancellationToken)
		{
			if (selectedPresetElement == null)
			{
				throw new ArgumentNullException("selectedPresetElement");
			}

			string? qScreenDpoaePresetConfigSerialized = null;
			// Only QScreen rows get a configuration blob; for every other device type the blob is
			// saved as null.
			if (selectedPresetElement.DeviceType == DeviceType.QScreen)
			{
				// Every selection is unwrapped with .Value.Value, so the row must have an L2, L1,
				// retest, auto stop, min level and SNR choice before a QScreen preset can be
				// saved.
				QScreenDpoaePresetConfigurationSetting settings = new QScreenDpoaePresetConfigurationSetting
				{
					L2 = selectedPresetElement.L2.Value.Value,
					L1 = selectedPresetElement.L1.Value.Value,
					Frequecies = from f in selectedPresetElement.FrequencyList.Value
						where (bool)f.IsChecked
						select f.Value,
					RetestFrequencies = selectedPresetElement.RetestFrequencies.Value.Value,
					PassCriterion = selectedPresetElement.PassCriterion.Value,
					AutoStop = selectedPresetElement.AutoStop.Value.Value,
					MinLevel = selectedPresetElement.MinLevel.Value.Value,
					Snr = selectedPresetElement.Snr.Value.Value
				};
				qScreenDpoaePresetConfigSerialized = _serializationProviderService.Serialize(settings);
			}

			// Category and status are read null-safely: a missing category is stored as null, and
			// the preset is active only when the chosen status value is exactly true.
			InstrumentMeasurementPreset preset = new InstrumentMeasurementPreset
			{
				Id = selectedPresetElement.Id,
				Name = selectedPresetElement.Name,
				Description = selectedPresetElement.Description,
				Category = (int?)selectedPresetElement.Category?.Value?.Value,
				PresetTypeId = Signatures.InstrumentMeasurementPresetDpoae,
				DeviceType = (int)selectedPresetElement.DeviceType,
				ConfigurationBlob = qScreenDpoaePresetConfigSerialized,
				Created = selectedPresetElement.Created,
				Modified = selectedPresetElement.Modified,
				IsActive = selectedPresetElement.Status?.Value?.Value == true
			};
			bool hasSucceeded;
			Guid? messageId;
			if (selectedPresetElement.IsNew == true)
			{
				(hasSucceeded, messageId) = await _saveInstrumentMeasurementPresetService.AddInstrumentMeasurementPresetAsync(preset, cancellationToken);
			}
			else
			{
				(hasSucceeded, messageId) = await _saveInstrumentMeasurementPresetService.UpdateInstrumentMeasurementPresetAsync(preset, cancellationToken);
			}

			// modified is read from the entity after the awaited call, so the caller sees whatever
			// Modified the entity holds after the add or update.
			return (hasSucceeded: hasSucceeded, messageId: messageId, modified: preset.Modified);
		}

		/// <summary>
		/// Turns a stored preset into a row that is not new, deserializing its blob as QScreen
		/// settings whatever its device type, and handing it the shared option lists.
		/// </summary>
		private DpoaeListViewItemModel CreateItemModel(InstrumentMeasurementPreset preset)
		{
			QScreenDpoaePresetConfigurationSetting dpoaeSettings = _deserializationProviderService.Deserialize<QScreenDpoaePresetConfigurationSetting>(preset.ConfigurationBlob);
			return new DpoaeListViewItemModel(_enumerableService, preset, dpoaeSettings, _instrumentImageProvider, CategoryList, L2List, L1List, FrequencyList, AutoStopList, MinLevelList, SnrList, RetestFrequenciesOptionList, StatusList, isNew: false);
		}

	}
}
