/*
 * Drives a dialog that collects database logins for the data stores. Initialize reads the
 * configured connection-information storage, loads the patient, configuration and audit-trail
 * entries, and groups entries with the same provider-specific description into rows. For every
 * store in every row, the store command builds a connection string that carries the login and
 * saves it to the internal interim storage. It then switches the storage-type setting to that
 * storage and sets DialogResult to OK. The clear command blanks the entered credentials.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using QuareVel.AdoNetCore.Contracts.Services.Connection;
using QuareVel.ANNA.UserInterface.ViewModels.Contracts;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Settings.Contracts.Services;
using DevExpress.Mvvm.Native;
using DevExpress.Utils.CommonDialogs.Internal;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.IoC.Contracts.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;
using QuareVel.UserInterface.Wpf.WithDevExpress.FocusRequest;

namespace QuareVel.ANNA.Application.ViewModels
{
    class DbLoginWindowViewModel : FocusRequesterViewModel<AddUserLoginFocusRequest.FocusToken>, IDbLoginViewModel, IProvideViewModelInitialization
    {
        #region data

        private readonly ILogger _logger;
        private readonly ITypeResolverService _typeResolverService;
        private readonly IProvideConnectionInformationStorageTypeService _connectionInformationStorageTypeProviderService;
        /// <summary>
        /// Resolved once, always for the internal-storage signature, whatever storage type
        /// Initialize later reads; StoreDatabaseLogin saves into it.
        /// </summary>
        private readonly IProvideDataStoreConnectionInformationService _interimStorageConnectionInformationService;

        #endregion

        #region properties

        public DevExpress.Mvvm.IMessageBoxService MessageBoxService => GetService<DevExpress.Mvvm.IMessageBoxService>();
        
        /// <summary>
        /// Holds one row for each group of stores that share a provider composite description.
        /// Initialize replaces the whole list, and the commands edit each row's credentials in
        /// place.
        /// </summary>
        public ObservableCollection<UiDatabaseInformation> DatabaseInformationList
        {
            get => GetProperty(() => DatabaseInformationList);
            set => SetProperty(() => DatabaseInformationList, value);
        }

        public bool UseSameLoginDataForAllDataStores
        {
            get => GetProperty(() => UseSameLoginDataForAllDataStores);
            set => SetProperty(() => UseSameLoginDataForAllDataStores, value);
        }

        /// <summary>
        /// Set to OK only after every row is saved without an exception; a failure leaves it
        /// unchanged.
        /// </summary>
        public DialogResult DialogResult
        {
            get => GetProperty(() => DialogResult);
            set => SetProperty(() => DialogResult, value);
        }

        public bool IsLoading
        {
            get => GetProperty(() => IsLoading);
            set => SetProperty(() => IsLoading, value);
        }

        #endregion

        #region commands

        private ICommand _storeDatabaseLoginCommand;
        /// <summary>
        /// Created on first access and then cached, so bindings keep a single instance; it runs
        /// StoreDatabaseLogin only when IsStoreDatabaseLoginAvailable returns true.
        /// </summary>
        public ICommand StoreDatabaseLoginCommand =>
            _storeDatabaseLoginCommand ?? (_storeDatabaseLoginCommand = new DevExpress.Mvvm.DelegateCommand(StoreDatabaseLogin, IsStoreDatabaseLoginAvailable));
        
        private ICommand _clearDatabaseLoginCommand;
        public ICommand ClearDatabaseLoginCommand =>
            _clearDatabaseLoginCommand ?? (_clearDatabaseLoginCommand = new DevExpress.Mvvm.DelegateCommand(ClearFormData, IsClearFormDataAvailable));

        #endregion

        #region constructor

        public DbLoginWindowViewModel(ILogFactoryService logFactoryService, 
            ITypeResolverService typeResolverService, 
            IProvideConnectionInformationStorageTypeService connectionInformationStorageTypeProviderService,
            IProvideSettingsStorage settingsStorage)
        {
            if (logFactoryService is null)
                throw new ArgumentNullException(nameof(logFactoryService));

            _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
            _connectionInformationStorageTypeProviderService = connectionInformationStorageTypeProviderService ?? throw new ArgumentNullException(nameof(connectionInformationStorageTypeProviderService));
            _interimStorageConnectionInformationService = _typeResolverService.Resolve<IProvideDataStoreConnectionInformationService>(Signatures.DataStoreConnectionInformationStorageTypeInternalStorage);
            _logger = logFactoryService.Create("DbLoginWindow");
        }
        #endregion

        #region private interface

        /// <summary>
        /// Disabled as soon as any row has a blank login or password, and a null row counts as
        /// blank because db?.LoginId yields null. A null or empty list leaves it enabled. Example:
        /// the rows ("user1","x") and ("user1"," ") give false, because the second password is
        /// whitespace.
        /// </summary>
        private bool IsStoreDatabaseLoginAvailable()
        {
            return !((DatabaseInformationList?.Any(db => string.IsNullOrWhiteSpace(db?.LoginId)) ?? false) ||
                (DatabaseInformationList?.Any(db => string.IsNullOrWhiteSpace(db?.LoginPassword)) ?? false));
        }

        private void StoreDatabaseLogin()
        {
            // With no rows there is nothing to save, and DialogResult stays unset.
            if(DatabaseInformationList == null) return;

            try
            {
                foreach (var item in DatabaseInformationList)
                {
                    // Rows with a null entry or a null dictionary are skipped. For any other row,
                    // each store is saved and the storage-type setting is then set to internal
                    // storage. Initialize resolves its storage from that setting, so a later
                    // Initialize reads the values saved here.
                    if (item?.DataStoreDictionary != null)
                    {
                        foreach (var connectionInformation in item.DataStoreDictionary.Values)
                        {
                            if (connectionInformation == null)
                                continue;

                            // Create data store connection string
                            var providerService = _typeResolverService.Resolve<IDbConnectionInformationService>(connectionInformation.ProviderId);
                            // If no provider resolves for ProviderId, the ?. leaves
                            // connectionString null and the entry is still saved. Otherwise the
                            // row's single login and password go into every store of that row.
                            var connectionString =
                                    providerService?.GetConnectionStringWithDbLoginInformation(
                                    connectionInformation, item.LoginId, item.LoginPassword);

                            // A new record is built instead of editing the loaded one; it keeps
                            // the store ID, provider ID and protection flag and replaces only the
                            // connection string.
                            var connectionInfo = new DataStoreConnectionInformation()
                            {
                                DataStoreId = connectionInformation.DataStoreId,
                                ProviderId = connectionInformation.ProviderId,
                                ConnectionString = connectionString,
                                IsProtected = connectionInformation.IsProtected
                            };

                            // Save login information in interim data storage
                            _interimStorageConnectionInformationService.Save(connectionInfo);
                        }

                        // update connection information storage type setting
                        _connectionInformationStorageTypeProviderService.Set(
                            Signatures.DataStoreConnectionInformationStorageTypeInternalStorage);
                    }
                }

                DialogResult = DialogResult.OK;
            }
            catch (Exception e)
            {
                // Any exception from resolving, building or saving ends the loop. It is logged and
                // then shown in a message box, and DialogResult is left as it was.
                _logger.Error(e, "Failure while saving authentication information for interim storage.");

                DevExpress.Mvvm.MessageBoxServicePlatformExtensions.Show(MessageBoxService, "An error occurred while saving authentication information.", "Error", MessageBoxButton.OK);
            }
        }
        /// <summary>
        /// Enabled when at least one row has a non-blank login or password. A null list gives
        /// false.
        /// </summary>
        private bool IsClearFormDataAvailable()
        {
            return (DatabaseInformationList?.Any(db => !string.IsNullOrWhiteSpace(db?.LoginId)) ?? false) ||
                   (DatabaseInformationList?.Any(db => !string.IsNullOrWhiteSpace(db?.LoginPassword)) ?? false);
        }
        private void ClearFormData()
        {
            // Returning early on an empty list also leaves UseSameLoginDataForAllDataStores
            // untouched.
            if (DatabaseInformationList is null || !DatabaseInformationList.Any()) return;

            foreach (var db in DatabaseInformationList)
            {
                if(db == null) continue;
                db.LoginId = null;
                db.LoginPassword = null;
            }

            UseSameLoginDataForAllDataStores = false;
        }

        /// <summary>
        /// Throws InvalidOperationException if the configured storage type resolves no service; in
        /// that case no rows are set.
        /// </summary>
        public void Initialize(object parameter)
        {
            var type = _connectionInformationStorageTypeProviderService.Get();
            var connectionInformationStorage = _typeResolverService.Resolve<IProvideDataStoreConnectionInformationService>(type);

            if (connectionInformationStorage == null)
            {
                throw new InvalidOperationException(
                    $"No service to provide connection information for data store with storage type \"{type}\" has been found.");
            }

            // Each Load may return null, and those entries are filtered out before grouping.
            var connectionInformationList = new List<DataStoreConnectionInformation>()
            {
                connectionInformationStorage.Load(Signatures.DataStorePatientAndTests),
                connectionInformationStorage.Load(Signatures.DataStoreConfigurations),
                connectionInformationStorage.Load(Signatures.DataStoreAuditTrail),
            };

            // group by provider specific composite key
            var model = (from i in connectionInformationList.Where(i => i != null)
                group i by
                    _typeResolverService.Resolve<IDbConnectionInformationService>(i.ProviderId)
                        ?.GetCompositeUniqueDescription(i)
                into g
                orderby g.Count() descending
                select new UiDatabaseInformation
                {
                    // An unresolved provider gives a null key, so all such stores land in one
                    // group. Groups are ordered largest first. Example: if patients and
                    // configuration share a description and the audit trail does not, the rows are
                    // "Patients & Configuration" and then "AuditTrail". ToDictionary throws
                    // ArgumentException if a group holds the same DataStoreId twice.
                    DataStoreIds = g.Where(x => x != null).Select(x => x.DataStoreId).ToList(),
                    DatabaseName = string.Join(" & ", g.Where(i => i != null).Select(i => GetDatabaseName(i.DataStoreId))),
                    DataStoreDictionary = g.Where(x => x != null).ToDictionary(x => x.DataStoreId, x => x)

                }).ToObservableCollection();

            DatabaseInformationList = model;
        }

        /// <summary>
        /// Maps the three known store IDs to display names. Any other ID gives null, which
        /// string.Join renders as an empty segment.
        /// </summary>
        private string GetDatabaseName(Guid dataStoreId)
        {
            if (dataStoreId == Signatures.DataStorePatientAndTests)
                return "Patients";
            if (dataStoreId == Signatures.DataStoreConfigurations)
                return "Configuration";
            if (dataStoreId == Signatures.DataStoreAuditTrail)
                return "AuditTrail";

            return null;
        }
        #endregion
    }


}
