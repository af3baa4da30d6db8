/*
 * Stores up to 48 localization strings for a flash data record in one sparse dictionary with
 * zero-based keys. Each of these slots is also exposed as its own attributed string column, so the
 * data exchange layer can read and write them one at a time. Each LocalizationNN property passes
 * its one-based number to GetLocalization or SetLocalization, which shift it down to the
 * dictionary key. The two AssignTranslationNames overloads replace the whole map at once.
 * Localizations reads the map back as a dense array, and SupportedLocalizations returns it as a
 * copied dictionary. Property writes and bulk assignment share the same map, so a later
 * AssignTranslationNames call discards slots that were set earlier through the properties.
 */
using QuareVel.DataExchange.Description;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.InstrumentManagement.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuareVel.JALROVEX.FlashData.Internal.Model.Records
{
    /// <summary>
    /// DeviceRecord has the 48 localization columns and other mechanisms to handle messages in different languages from IVD
    /// </summary>
    internal class DeviceRecordBaseWithLocalization : FlashDataRecord
    {

        /// <summary>
        /// Default ctor
        /// </summary>
        protected DeviceRecordBaseWithLocalization()
        {
            // The map starts empty, so every LocalizationNN property reads null and Localizations
            // returns an empty array until a slot is set or names are assigned.
            _localizationMap = new Dictionary<int, string>();
        }

        #region Localizaions


        /// <summary>
        /// Keys are zero-based slot numbers: key 0 backs Localization01 and key 47 backs
        /// Localization48. Only slots that have been written are present, and a missing key reads
        /// as null. Bulk assignment can store keys outside 0 to 47. No property reaches those keys,
        /// but Localizations and SupportedLocalizations still return them.
        /// </summary>
        private readonly Dictionary<int, string> _localizationMap;

        /// <summary>
        /// Every LocalizationNN property follows this pattern: the attribute binds it to its own
        /// unique field number as a string column, and the accessors pass the one-based number NN,
        /// so Localization01 reads and writes map key 0.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization01, DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization01 { get { return GetLocalization(1); } set { SetLocalization(1, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization02 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization02 { get { return GetLocalization(2); } set { SetLocalization(2, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization03 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization03 { get { return GetLocalization(3); } set { SetLocalization(3, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization04 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization04 { get { return GetLocalization(4); } set { SetLocalization(4, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization05 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization05 { get { return GetLocalization(5); } set { SetLocalization(5, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization06 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization06 { get { return GetLocalization(6); } set { SetLocalization(6, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization07 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization07 { get { return GetLocalization(7); } set { SetLocalization(7, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization08 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization08 { get { return GetLocalization(8); } set { SetLocalization(8, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization09 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization09 { get { return GetLocalization(9); } set { SetLocalization(9, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization10 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization10 { get { return GetLocalization(10); } set { SetLocalization(10, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization11 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization11 { get { return GetLocalization(11); } set { SetLocalization(11, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization12 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization12 { get { return GetLocalization(12); } set { SetLocalization(12, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization13 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization13 { get { return GetLocalization(13); } set { SetLocalization(13, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization14 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization14 { get { return GetLocalization(14); } set { SetLocalization(14, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization15 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization15 { get { return GetLocalization(15); } set { SetLocalization(15, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization16 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization16 { get { return GetLocalization(16); } set { SetLocalization(16, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization17 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization17 { get { return GetLocalization(17); } set { SetLocalization(17, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization18 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization18 { get { return GetLocalization(18); } set { SetLocalization(18, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization19 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization19 { get { return GetLocalization(19); } set { SetLocalization(19, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization20 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization20 { get { return GetLocalization(20); } set { SetLocalization(20, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization21 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization21 { get { return GetLocalization(21); } set { SetLocalization(21, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization22 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization22 { get { return GetLocalization(22); } set { SetLocalization(22, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization23 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization23 { get { return GetLocalization(23); } set { SetLocalization(23, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization24 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization24 { get { return GetLocalization(24); } set { SetLocalization(24, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization25 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization25 { get { return GetLocalization(25); } set { SetLocalization(25, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization26 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization26 { get { return GetLocalization(26); } set { SetLocalization(26, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization27 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization27 { get { return GetLocalization(27); } set { SetLocalization(27, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization28 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization28 { get { return GetLocalization(28); } set { SetLocalization(28, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization29 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization29 { get { return GetLocalization(29); } set { SetLocalization(29, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization30 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization30 { get { return GetLocalization(30); } set { SetLocalization(30, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization31 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization31 { get { return GetLocalization(31); } set { SetLocalization(31, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization32 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization32 { get { return GetLocalization(32); } set { SetLocalization(32, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization33 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization33 { get { return GetLocalization(33); } set { SetLocalization(33, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization34 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization34 { get { return GetLocalization(34); } set { SetLocalization(34, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization35 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization35 { get { return GetLocalization(35); } set { SetLocalization(35, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization36 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization36 { get { return GetLocalization(36); } set { SetLocalization(36, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization37 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization37 { get { return GetLocalization(37); } set { SetLocalization(37, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization38 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization38 { get { return GetLocalization(38); } set { SetLocalization(38, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization39 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization39 { get { return GetLocalization(39); } set { SetLocalization(39, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization40 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization40 { get { return GetLocalization(40); } set { SetLocalization(40, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization41 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization41 { get { return GetLocalization(41); } set { SetLocalization(41, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization42 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization42 { get { return GetLocalization(42); } set { SetLocalization(42, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization43 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization43 { get { return GetLocalization(43); } set { SetLocalization(43, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization44 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization44 { get { return GetLocalization(44); } set { SetLocalization(44, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization45 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization45 { get { return GetLocalization(45); } set { SetLocalization(45, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization46 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization46 { get { return GetLocalization(46); } set { SetLocalization(46, value); } }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization47 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization47 { get { return GetLocalization(47); } set { SetLocalization(47, value); } }

        /// <summary>
        /// Localization48 is the last slot a property can reach, and it maps to key 47.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.Localization48 , DataExchangeDataType = DataExchangeDataType.String)]
        public string Localization48 { get { return GetLocalization(48); } set { SetLocalization(48, value); } }

        #region Private Functions

        /// <summary>
        /// Set the internal string index
        /// </summary>
        /// <param name="index">(1-48)</param>
        /// <param name="code">Localization string e.g "SEXMAN_SID_xxx_lo"</param>
        private void SetLocalization(int index, string code)
        {
            // Slot numbers of zero or below are dropped without any error, because they would map
            // to a negative key. The properties only pass numbers from 1 to 48.
            if (index <= 0)
            {
                return;
            }

            // Assigning replaces any earlier value for the slot. A null value is stored as an
            // entry rather than removing the key, so the slot still counts toward the length of
            // Localizations.
            _localizationMap[index - 1] = code;
        }

        /// <summary>
        /// Get the internal string index
        /// </summary>
        /// <param name="index">(1-48)</param>

        private string GetLocalization(int index)
        {

            // TryGetValue leaves ret null when the key is absent, so an unset slot reads as null
            // instead of throwing.
            _localizationMap.TryGetValue(index - 1, out string ret);
            return ret;

        }

        #endregion
        /// <summary>
        /// The list of localization strings.
        /// </summary>
        public string[] Localizations
        {
            get
            {
                var keys = _localizationMap.Keys;
                // The array is sized by the highest key, not by the number of entries, so slots
                // that were never set stay null. For example, keys 0 and 3 give an array of length
                // 4 with entries 1 and 2 null, and an empty map gives length 0.
                var count = keys.Count <= 0 ? 0 : keys.Max() + 1;
                string[] names = new string[count];

                // Each stored value is placed at its own key as the array index, so position i of
                // the result matches map key i and property Localization(i+1).
                foreach (var item in _localizationMap)
                {
                    names[item.Key] = item.Value;
                }
                return names;
            }
        }


        /// <summary>
        /// The list of localization settings.
        /// </summary>
        protected Dictionary<int, string> SupportedLocalizations
        {
            get
            {
                // Each access returns a new dictionary with the same entries, so callers can
                // change the result without touching the record's slots.
                return new Dictionary<int, string>(_localizationMap);
            }
        }

        /// <summary>
        /// Assigns the language key values.
        /// </summary>
        /// <param name="names">The names of the languages.</param>
        public void AssignTranslationNames(Dictionary<int, string> names)
        {
            // A null or empty argument leaves the current slots untouched instead of clearing
            // them.
            if (null == names || names.Count == 0)
            {
                return;
            }

            // Clearing first makes the argument the complete new set of slots, so any slot not
            // present in names reads as null afterwards.
            _localizationMap.Clear();
            // Key 0 holds the default language name. If key 0 is missing, defaultLanguage stays
            // null.
            names.TryGetValue(0, out string defaultLanguage);

            foreach (var name in names)
            {
                // Skip the default localization.
                if (name.Key > 0)
                {
                    // An entry with a positive key is dropped when its name equals the default
                    // under an ordinal, case-sensitive comparison, so the default name is stored
                    // only under key 0. For example, {0:"en", 1:"en", 2:"de"} yields {0:"en",
                    // 2:"de"}, and Localizations then has length 3 with entry 1 null. When there
                    // is no key 0, defaultLanguage is null, so positive-key entries with null
                    // names are the ones dropped instead.
                    if (string.Equals(defaultLanguage, name.Value, StringComparison.Ordinal))
                    {
                        continue;
                    }
                }

                // Key 0 and any key that is not positive are always copied. Kept keys are stored
                // unchanged rather than renumbered, so a dropped duplicate leaves a null gap in
                // Localizations.
                _localizationMap[name.Key] = name.Value;
            }
        }

        /// <summary>
        /// Assigns the language key values.
        /// </summary>
        /// <param name="names">The names of the languages.</param>
        public void AssignTranslationNames(string[] names)
        {
            // A null or empty array leaves the current slots untouched.
            if (null == names || names.Length == 0)
            {
                return;
            }

            // Clearing first means that an array shorter than the previous set of names removes
            // the trailing slots.
            _localizationMap.Clear();

            for (int item = 0; item < names.Length; item++)
            {
                // Array position maps directly to the key, with no default-language filtering, so
                // duplicates and null entries are kept. For example, {"en", "de"} sets
                // Localization01 to "en" and Localization02 to "de".
                _localizationMap[item] = names[item];
            }
        }
        #endregion
    }
}
