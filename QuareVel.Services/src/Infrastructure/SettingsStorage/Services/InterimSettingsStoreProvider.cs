using System.Collections.Generic;
using QuareVel.Infrastructure.SettingsStorage.Contracts;

namespace QuareVel.Infrastructure.SettingsStorage.Services
{
    /// <summary>
    /// Interim for local internal settings storage
    /// </summary>
    public class InterimSettingsStoreProvider : IProvideInternalSettingsStorage
    {
        /// <summary>
        /// Internal storage for values
        /// </summary>
        private readonly Dictionary<string, object> _storage;

        /// <summary>
        /// To create interim settings store provider
        /// </summary>
        public InterimSettingsStoreProvider()
        {
            this._storage = new Dictionary<string, object>();
        }

        /// <summary>
        /// Stores a value within the systems settings store
        /// </summary>
        /// <param name="settingName">The name of the setting.</param>
        /// <param name="value">The value to be stored within the setting. All values need to be able to be serializable, to be stored properly.</param>
        /// <typeparam name="T">The type of the value to be stored, it has to be serializable, to be stored properly.</typeparam>
        /// <returns>True if successful, false if not.</returns>
        public bool TryStore<T>(string settingName, T value)
        {
            // Overwrites any earlier value stored under the same name, and a null name throws.
            this._storage[settingName] = value;
            return true;
        }

        /// <summary>
        /// Tries to load an internal setting setting.
        /// </summary>
        /// <typeparam name="T">The type of the value, that should be obtained.</typeparam>
        /// <param name="settingName">The name of the settings.</param>
        /// <param name="value">The converted value or the default if not successful.</param>
        /// <returns>True if the setting was found, otherwise false.</returns>
        public bool TryGet<T>(string settingName, out T value)
        {
            value = default(T);
            object val;
            if (_storage.TryGetValue(settingName,out val))
            {
                // The cast throws InvalidCastException when the stored value is not of type T, so
                // a type mismatch surfaces as an exception rather than a false return.
                value = (T)val;
                return true;
            }
            return false;
        }
    }
}
