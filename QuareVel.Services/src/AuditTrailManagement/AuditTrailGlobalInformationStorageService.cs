/*
 * Keeps named values of any type in an in-memory dictionary for the life of the instance and reads
 * them back with a cast to the requested type.
 */
using System;
using System.Collections.Generic;
using QuareVel.AuditTrail.Contracts.Services;

namespace QuareVel.AuditTrailManagement
{
    internal class AuditTrailGlobalInformationStorageService : IAuditTrailGlobalInformationStorageService
    {
        #region Constructors

        public AuditTrailGlobalInformationStorageService()
        {
            this._storage = new Dictionary<String, Object>();
        }

        #endregion

        #region GlobalInformationStorageService

        /// <summary>
        /// Overwrites any value already stored under the name and always returns true.
        /// </summary>
        public Boolean TryStore<T>(String settingName, T value)
        {
            this._storage[settingName] = value;
            return true;
        }

        public Boolean TryGet<T>(String settingName, out T value)
        {
            value = default(T);
            Object storedValue;
            if (this._storage.TryGetValue(settingName, out storedValue))
            {
                // Throws InvalidCastException if the stored value is not a T; a missing name
                // leaves value at default and returns false.
                value = (T)storedValue;
                return true;
            }
            return false;
        }

        #endregion

        #region Fields

        private readonly Dictionary<String, Object> _storage;

        #endregion
    }
}
