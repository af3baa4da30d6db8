/*
 * Extends the flash data record with localization codes kept in one zero-based dictionary, 48 of
 * which are reachable through numbered properties. Each LocalizationNN property is one-based and
 * maps to dictionary key NN-1, so Localization01 reads and writes key 0. AssignTranslationNames
 * replaces the whole dictionary from a caller-supplied index-to-name map and drops names that
 * repeat the one at index 0. The property setters change single keys. Localizations and
 * SupportedLocalizations expose the same data as a gap-filled array and as a copied dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Attribute;

namespace QuareVel.JALROVEX.Model.FlashDataRecords
{
    /// <summary>
    /// The localization map is separate storage from the base class field dictionary, so AddField,
    /// GetAll and GetRawData never see these codes.
    /// </summary>
    public class FlashRecordBaseWithLocalization : FlashDataRecord
    {
        
        /// <summary>
        /// Contains the synchronized localization entries.
        /// </summary>
        private readonly Dictionary<int, string> _localizationMap;

        /// <summary>
        /// Gets the array of synchronized localizations.
        /// The array is zero based but the available localization index starts at 1.
        /// </summary>
        public string[] Localizations
        {
            // Builds an array sized to the highest key plus one and fills only the keys that are
            // present, so missing keys stay null. For keys {0, 3} the array has length 4, with
            // entries 1 and 2 null.
            get
            {
                // Convert the dictionary to an array
                Dictionary<int, string>.KeyCollection keyCollection = _localizationMap.Keys;
                // Checking the count first avoids calling Max on an empty key set, which would
                // throw; an empty map gives a zero-length array.
                int arrayLength = keyCollection.Count > 0 ? keyCollection.Max() + 1 : 0;

                // A new array is built on every read, so changes a caller makes to it never reach
                // the dictionary.
                string[] result = new string[arrayLength];

                // Each key is used directly as the array index, so Localizations[0] holds the same
                // value as Localization01.
                foreach (KeyValuePair<int, string> entry in _localizationMap)
                    result[entry.Key] = entry.Value;

                return result;
            }
        }
        
        /// <summary>
        /// Gets the currently active supported localizations.
        /// </summary>
        protected Dictionary<int, string> SupportedLocalizations => new Dictionary<int, string>(_localizationMap);

        #region Localization Fields

        /// <summary>
        /// The attribute ties each property to its UniqueFieldNumber for data exchange, while the
        /// getter and setter turn the one-based number in the name into the zero-based dictionary
        /// key. Setting Localization01 = "en" stores key 0, and after AssignTranslationNames,
        /// Localization01 returns the name given for index 0.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization01, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization01 { get => GetLocalization(1); set => SetLocalization(1, value); }

        /// <summary>
        /// Maps to key 1, the lowest key that AssignTranslationNames can drop for matching the name
        /// at index 0.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization02, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization02 { get => GetLocalization(2); set => SetLocalization(2, value); }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization03, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization03 { get => GetLocalization(3); set => SetLocalization(3, value); }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization04, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization04 { get => GetLocalization(4); set => SetLocalization(4, value); }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization05, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization05 { get => GetLocalization(5); set => SetLocalization(5, value); }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization06, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization06 { get => GetLocalization(6); set => SetLocalization(6, value); }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization07, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization07 { get => GetLocalization(7); set => SetLocalization(7, value); }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization08, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization08 { get => GetLocalization(8); set => SetLocalization(8, value); }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization09, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization09 { get => GetLocalization(9); set => SetLocalization(9, value); }

        /// <summary>
        /// Two-digit numbers follow the same rule: Localization10 uses key 9.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization10, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization10 { get => GetLocalization(10); set => SetLocalization(10, value); }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization11, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization11 { get => GetLocalization(11); set => SetLocalization(11, value); }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization12, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization12 { get => GetLocalization(12); set => SetLocalization(12, value); }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization13, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization13 { get => GetLocalization(13); set => SetLocalization(13, value); }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization14, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization14 { get => GetLocalization(14); set => SetLocalization(14, value); }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization15, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization15 { get => GetLocalization(15); set => SetLocalization(15, value); }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization16, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization16 { get => GetLocalization(16); set => SetLocalization(16, value); }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization17, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization17 { get => GetLocalization(17); set => SetLocalization(17, value); }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization18, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization18 { get => GetLocalization(18); set => SetLocalization(18, value); }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization19, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization19 { get => GetLocalization(19); set => SetLocalization(19, value); }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization20, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization20 { get => GetLocalization(20); set => SetLocalization(20, value); }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization21, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization21 { get => GetLocalization(21); set => SetLocalization(21, value); }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization22, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization22 { get => GetLocalization(22); set => SetLocalization(22, value); }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization23, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization23 { get => GetLocalization(23); set => SetLocalization(23, value); }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization24, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization24 { get => GetLocalization(24); set => SetLocalization(24, value); }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization25, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization25 { get => GetLocalization(25); set => SetLocalization(25, value); }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization26, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization26 { get => GetLocalization(26); set => SetLocalization(26, value); }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization27, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization27 { get => GetLocalization(27); set => SetLocalization(27, value); }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization28, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization28 { get => GetLocalization(28); set => SetLocalization(28, value); }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization29, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization29 { get => GetLocalization(29); set => SetLocalization(29, value); }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization30, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization30 { get => GetLocalization(30); set => SetLocalization(30, value); }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization31, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization31 { get => GetLocalization(31); set => SetLocalization(31, value); }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization32, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization32 { get => GetLocalization(32); set => SetLocalization(32, value); }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization33, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization33 { get => GetLocalization(33); set => SetLocalization(33, value); }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization34, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization34 { get => GetLocalization(34); set => SetLocalization(34, value); }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization35, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization35 { get => GetLocalization(35); set => SetLocalization(35, value); }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization36, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization36 { get => GetLocalization(36); set => SetLocalization(36, value); }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization37, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization37 { get => GetLocalization(37); set => SetLocalization(37, value); }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization38, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization38 { get => GetLocalization(38); set => SetLocalization(38, value); }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization39, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization39 { get => GetLocalization(39); set => SetLocalization(39, value); }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization40, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization40 { get => GetLocalization(40); set => SetLocalization(40, value); }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization41, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization41 { get => GetLocalization(41); set => SetLocalization(41, value); }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization42, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization42 { get => GetLocalization(42); set => SetLocalization(42, value); }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization43, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization43 { get => GetLocalization(43); set => SetLocalization(43, value); }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization44, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization44 { get => GetLocalization(44); set => SetLocalization(44, value); }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization45, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization45 { get => GetLocalization(45); set => SetLocalization(45, value); }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization46, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization46 { get => GetLocalization(46); set => SetLocalization(46, value); }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization47, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization47 { get => GetLocalization(47); set => SetLocalization(47, value); }

        /// <summary>
        /// The highest numbered property uses key 47; setting only this one makes Localizations
        /// return a 48-element array with null in the first 47 slots.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.Localization48, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization48 { get => GetLocalization(48); set => SetLocalization(48, value); }
        #endregion

        #region Constructor

        /// <summary>
        /// Protected, so only derived record types create instances; the map starts empty, so every
        /// localization property reads null until it is set.
        /// </summary>
        protected FlashRecordBaseWithLocalization()
        {
            _localizationMap = new Dictionary<int, string>();
        }
        #endregion

        /// <summary>
        /// Assigns the names of the translations
        /// </summary>
        /// <param name="names">Mapping of the index to the name of the translation, starting with 0 (local translation)</param>
        /// <remarks>
        /// All older translation entries will be cleared by this method.
        /// </remarks>
        public void AssignTranslationNames(Dictionary<int, string> names)
        {
            // A null or empty map returns before the clear, so the existing entries stay as they
            // were.
            if (names == null || names.Count == 0)
                return;

            // Clear previous entries
            _localizationMap.Clear();

            // Now fill it with the new data
            names.TryGetValue(0, out string locale);
            // The name at index 0 serves as the local translation; if index 0 is absent, locale is
            // null and only null names are filtered out. For {0:"de", 1:"en", 2:"de"} the loop
            // keeps keys 0 and 1 and drops key 2 because its name equals the local one, so
            // Localization03 then reads null.
            foreach (var kvp in names)
            {
                // Indices at or below zero are always kept, whatever their name, so index 0
                // survives the duplicate filter.
                int index = kvp.Key;
                // The comparison is ordinal, so "de" and "DE" count as different names and both
                // are kept.
                string localizationKey = kvp.Value;

                // Keep index 0 and all entries that differ from the local translation
                if (index <= 0 || !string.Equals(locale, localizationKey, StringComparison.Ordinal))
                    _localizationMap[index] = localizationKey;
            }
        }

        /// <summary>
        /// Sets the specified localization value.
        /// </summary>
        /// <param name="index">Index of the localization one based</param>
        /// <param name="code">Code to set</param>
        private void SetLocalization(int index, string code)
        {
            // Indices below one will be ignored
            if (index <= 0)
                return;

            // Stores at index - 1 and overwrites any existing value. A null code is stored as a
            // key with a null value, so it still counts toward the length of the Localizations
            // array. The shown callers pass 1 to 48, so the check above never returns early for
            // them.
            _localizationMap[index - 1] = code;
        }

        /// <summary>
        /// Gets the specified localization value.
        /// </summary>
        /// <param name="index">Index of the localization one based</param>
        /// <returns>Localization code for the specified index or null</returns>
        private string GetLocalization(int index)
        {
            // TryGetValue leaves value null for a missing key, so absent entries and entries set
            // to null both read as null.
            _localizationMap.TryGetValue(index - 1, out var value);
            return value;
        }
    }
}
