/*
 * Keeps settings in memory as name-to-object pairs in a plain dictionary, so stored values last
 * only as long as the provider instance.
 */
using QuareVel.Settings.Contracts.Services;
using System.Collections.Generic;

namespace QuareVel.Settings.Services
{
    internal class InterimSettingsStoreProvider : IProvideSettingsStorage
    {
        private readonly Dictionary<string, object> _storage;

        public InterimSettingsStoreProvider()
        {
            _storage = new Dictionary<string, object>();
        }

        public bool TryStore<T>(string settingName, T value)
        {
            _storage[settingName] = value!;
            return true;
        }

        public bool TryGet<T>(string settingName, out T? value)
        {
            value = default(T);
            if (_storage.TryGetValue(settingName, out var outValue))
            {
                // A value stored under a different type makes this cast throw InvalidCastException
                // instead of returning false.
                value = (T)outValue;
                return true;
            }

            return false;
        }
    }
}
