/*
 * Holds one row of the database login dialog: the grouped data store IDs, a display name, the
 * connection information for each store ID, and the login and password the user types. The
 * property setters raise change notifications only when the new value differs from the current
 * one.
 */
using System;
using System.Collections.Generic;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.UserInterface.Model.Gui;

namespace QuareVel.ANNA.Application.ViewModels
{
    public class UiDatabaseInformation : ObservableEntity
    {
        /// <summary>
        /// Data store IDs mapping to storage IDs in connection information service.
        /// </summary>
        private IEnumerable<Guid> _dataStoreIds;
        private string _loginPassword;

        /// <summary>
        /// Mapping of internal storage IDs to connection information.
        /// </summary>
        public Dictionary<Guid, DataStoreConnectionInformation> DataStoreDictionary { get; set; }
        /// <summary>
        /// Equals compares a List by reference, so assigning a new list that holds the same IDs
        /// still raises a notification.
        /// </summary>
        public IEnumerable<Guid> DataStoreIds
        {
            get => _dataStoreIds;
            set
            {
                if (Equals(value, _dataStoreIds)) return;
                _dataStoreIds = value;
                OnPropertyChanged();
            }
        }

        private string _databaseName;
        public string DatabaseName
        {
            get => _databaseName;
            set
            {
                if (value == _databaseName) return;
                _databaseName = value;
                OnPropertyChanged();
            }
        }

        private string _loginName;
        /// <summary>
        /// The value is kept in _loginName. The dialog's store command puts it into every store's
        /// connection string, and the clear command sets it to null.
        /// </summary>
        public string LoginId
        {
            get => _loginName;
            set
            {
                if (value == _loginName) return;
                _loginName = value;
                OnPropertyChanged();
            }
        }

        public string LoginPassword
        {
            get => _loginPassword;
            set
            {
                if (value == _loginPassword) return;

                _loginPassword = value;
                OnPropertyChanged();
            }
        }
    }
}
