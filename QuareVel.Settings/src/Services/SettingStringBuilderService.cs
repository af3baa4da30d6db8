/*
 * Holds settings as name-to-string pairs that can be loaded from, and written back to, text of the
 * form name=value;name=value. Load replaces the whole set by parsing the text, the indexer reads
 * and writes single entries, and ToString joins the current entries back into one string, all
 * working on one shared concurrent dictionary.
 */
using QuareVel.Settings.Contracts.Services;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Text;

namespace QuareVel.Settings.Services
{
    internal class SettingStringBuilderService : IProvideSettingStringBuilderService
    {
        private readonly ConcurrentDictionary<string, string> _settings;

        private const char StringSettingsSeparator = ';';
        private const char StringSettingsAssignmentOperator = '=';

        public SettingStringBuilderService()
        {
            _settings = new ConcurrentDictionary<string, string>();
        }

        public void Load(string settings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings));
            }

            LoadSettings(settings);
        }

        public void Clear()
        {
            _settings.Clear();
        }

        /// <summary>
        /// Returns null for an unknown name, and the setter adds the name or overwrites its value.
        /// </summary>
        public string? this[string settingName]
        {
            get
            {
                if (_settings.TryGetValue(settingName, out var value))
                {
                    return value;
                }

                return null;
            }
            set
            {
                _settings.AddOrUpdate(settingName, value!, (oldKey, oldValue) => value!);
            }
        }

        public override string ToString()
        {
            // Copying the entries first lets the join work on a fixed set while other calls change
            // the dictionary, and pair order follows the dictionary's enumeration, not the order
            // of loading.
            var settings = _settings.ToArray();
            var settingsString = new StringBuilder();
            var divider = string.Empty;
            foreach (var setting in settings)
            {
                settingsString.Append(
                    $"{divider}{setting.Key}{StringSettingsAssignmentOperator}{setting.Value}");
                // The separator goes before every pair but the first, so a with 1 and b with 2
                // give a=1;b=2.
                divider = StringSettingsSeparator.ToString();
            }

            return settingsString.ToString();
        }

        private void LoadSettings(string settings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings));
            }

            // clean settings
            _settings.Clear();

            // Clearing runs before this check, so loading whitespace leaves no settings.
            if (string.IsNullOrWhiteSpace(settings))
            {
                return;
            }

            var pairs = settings.Split(StringSettingsSeparator);
            foreach (var pair in pairs)
            {
                if(string.IsNullOrWhiteSpace(pair))
                {
                    continue;
                }

                var setting = pair.Split(StringSettingsAssignmentOperator);
                if (setting.Length == 0)
                {
                    continue;
                }

                var settingName = setting[0];
                var settingValue = string.Empty;
                // A pair without '=' gets an empty value, and for x=1=2 only the text between the
                // first and second '=' is kept, giving 1.
                if (setting.Length > 1)
                {
                    settingValue = setting[1];
                }

                if (string.IsNullOrWhiteSpace(settingName))
                {
                    continue;
                }

                // When a name repeats, the first value wins, so a=1;a=2 loads a as 1.
                _settings.AddOrUpdate(settingName, settingValue, (existingKey, existingValue) => existingValue);
            }
        }

    }

}
