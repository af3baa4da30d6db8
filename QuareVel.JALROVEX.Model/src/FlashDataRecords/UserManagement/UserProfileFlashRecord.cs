/*
 * Holds a user permission profile as twenty nullable Guid slots, each bound to its own exchange
 * column, and offers two indexers besides the properties. The string indexer maps an exact
 * property name to a slot through one switch per accessor. The integer indexer turns a zero-based
 * number into that name and calls the string indexer, so both share one mapping. There is no
 * backing array: the twenty auto-properties are the only state, and a read or write by any path
 * reaches the same property.
 */
using QuareVel.DataExchange.Model.Attribute;
using DataExchangeDataType = QuareVel.DataExchange.Model.DataExchangeDataType;
using DataExchangeSystem = QuareVel.DataExchange.Model.DataExchangeSystem;
using QuareVel.JALROVEX.Model.FlashData;
using System;

namespace QuareVel.JALROVEX.Model.FlashDataRecords.UserManagement
{
    /// <summary>
    /// Permission profile exchanged under record identifier 0x7900, holding up to twenty permission
    /// slots as nullable Guids.
    /// </summary>
    [DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord,Identifier = 0x7900)]
    public class UserProfileFlashRecord: FlashDataRecord
    {
        #region properties
        /// <summary>
        /// Slots are numbered from 1 here, while the integer indexer below counts from 0.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.ProfilePermission1,
                          DataExchangeDataType=DataExchangeDataType.Guid)]
        public Guid? Permission1 { set; get; }

        /// <summary>
        /// Each slot is independent and not packed, so Permission2 can hold a value while
        /// Permission1 stays null.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.ProfilePermission2,
                          DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid? Permission2 { set; get; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.ProfilePermission3,
                          DataExchangeDataType=DataExchangeDataType.Guid)]
        public Guid? Permission3 { set; get; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.ProfilePermission4,
                          DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid? Permission4 { set; get; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.ProfilePermission5,
                          DataExchangeDataType=DataExchangeDataType.Guid)]
        public Guid? Permission5 { set; get; }

        /// <summary>
        /// None of the slot columns sets an OrderNumber, unlike the columns of the patient
        /// configuration record.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.ProfilePermission6,
                          DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid? Permission6 { set; get; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.ProfilePermission7,
                          DataExchangeDataType=DataExchangeDataType.Guid)]
        public Guid? Permission7 { set; get; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.ProfilePermission8,
                          DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid? Permission8 { set; get; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.ProfilePermission9,
                          DataExchangeDataType=DataExchangeDataType.Guid)]
        public Guid? Permission9 { set; get; }

        /// <summary>
        /// Permission10 is reached by integer index 9, because the integer indexer adds one before
        /// it builds the name.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.ProfilePermission10,
                          DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid? Permission10 { set; get; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.ProfilePermission11,
                          DataExchangeDataType=DataExchangeDataType.Guid)]
        public Guid? Permission11 { set; get; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.ProfilePermission12,
                          DataExchangeDataType=DataExchangeDataType.Guid)]
        public Guid? Permission12 { set; get; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.ProfilePermission13,
                          DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid? Permission13 { set; get; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.ProfilePermission14,
                          DataExchangeDataType=DataExchangeDataType.Guid)]
        public Guid? Permission14 { set; get; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.ProfilePermission15,
                          DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid? Permission15 { set; get; }

        /// <summary>
        /// Slots past ten follow the same rule; Permission16 is integer index 15.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.ProfilePermission16,
                          DataExchangeDataType=DataExchangeDataType.Guid)]
        public Guid? Permission16 { set; get; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.ProfilePermission17,
                          DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid? Permission17 { set; get; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.ProfilePermission18,
                          DataExchangeDataType=DataExchangeDataType.Guid)]
        public Guid? Permission18 { set; get; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.ProfilePermission19,
                          DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid? Permission19 { set; get; }

        /// <summary>
        /// This is the last slot, so "Permission20" and integer index 19 are the upper bounds the
        /// indexers accept.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.ProfilePermission20,
                          DataExchangeDataType=DataExchangeDataType.Guid)]
        public Guid? Permission20 { set; get; }

        /// <summary>
        /// access operator to permission by permission name
        /// </summary>
        /// <param name="propertyName">Permission1|2|3|4...</param>
        /// <returns>value of specified property</returns>
        public Guid? this[string propertyName]
        {
            // Returns the current property value, so a slot written through either indexer or the
            // property itself reads back the same.
            get
            {
                // The name must match exactly and is case-sensitive; any other name, including
                // null, falls through to a null result.
                switch (propertyName)
                {
                    // Integer index 0 lands here after its shift to one-based.
                    case "Permission1":
                        return Permission1;
                    case "Permission2":
                        return Permission2;
                    case "Permission3":
                        return Permission3;
                    case "Permission4":
                        return Permission4;
                    case "Permission5":
                        return Permission5;
                    case "Permission6":
                        return Permission6;
                    case "Permission7":
                        return Permission7;
                    case "Permission8":
                        return Permission8;
                    case "Permission9":
                        return Permission9;
                    // Case labels compare whole strings, so "Permission10" matches here and never
                    // the "Permission1" case; "permission10" or "Permission10 " with a trailing
                    // space matches nothing.
                    case "Permission10":
                        return Permission10;
                    case "Permission11":
                        return Permission11;
                    case "Permission12":
                        return Permission12;
                    case "Permission13":
                        return Permission13;
                    case "Permission14":
                        return Permission14;
                    case "Permission15":
                        return Permission15;
                    case "Permission16":
                        return Permission16;
                    case "Permission17":
                        return Permission17;
                    case "Permission18":
                        return Permission18;
                    case "Permission19":
                        return Permission19;
                    case "Permission20":
                        // Highest accepted name; "Permission21" or "Permission0" match no case and
                        // fall through.
                        return Permission20;
                }
                // Unknown names give null, which cannot be told apart from a slot that is simply
                // unset.
                return null;
            }
            // Each case assigns the public property, so a value set here is the one its exchange
            // column carries.
            set
            {
                // Setting an unknown name is silently ignored, so a misspelled name loses the
                // value without an error.
                switch (propertyName)
                {
                    // Assigning null clears the slot; any Guid is stored as given, with no check.
                    case "Permission1":
                        Permission1 = value;
                        break;
                    case "Permission2":
                        Permission2 = value;
                        break;
                    case "Permission3":
                        Permission3 = value;
                        break;
                    case "Permission4":
                        Permission4 = value;
                        break;
                    case "Permission5":
                        Permission5 = value;
                        break;
                    case "Permission6":
                        Permission6 = value;
                        break;
                    case "Permission7":
                        Permission7 = value;
                        break;
                    case "Permission8":
                        Permission8 = value;
                        break;
                    case "Permission9":
                        Permission9 = value;
                        break;
                    // Integer index 9 lands here, so this[9] = id sets Permission10.
                    case "Permission10":
                        Permission10 = value;
                        break;
                    case "Permission11":
                        Permission11 = value;
                        break;
                    case "Permission12":
                        Permission12 = value;
                        break;
                    case "Permission13":
                        Permission13 = value;
                        break;
                    case "Permission14":
                        Permission14 = value;
                        break;
                    case "Permission15":
                        Permission15 = value;
                        break;
                    case "Permission16":
                        Permission16 = value;
                        break;
                    case "Permission17":
                        Permission17 = value;
                        break;
                    case "Permission18":
                        Permission18 = value;
                        break;
                    case "Permission19":
                        Permission19 = value;
                        break;
                    // Every case ends in break and there is no default case, which is why an
                    // unknown name leaves all slots unchanged.
                    case "Permission20":
                        Permission20 = value;
                        break;
                }
            }
        }

        /// <summary>
        /// access operator to permission by permission number
        /// </summary>
        /// <param name="permissionNumber">0|1|2|3...</param>
        /// <returns>value of specified property</returns>
        public Guid? this[int permissionNumber]
        {
            // The increment changes only the local copy of permissionNumber, not the caller's
            // variable. For example, this[4] builds "Permission5", and this[-1] builds
            // "Permission0", which no case matches.
            get
            {
                // Converts the zero-based number to the one-based property name, e.g. 0 becomes
                // "Permission1" and 19 becomes "Permission20". Numbers outside 0 to 19 give a name
                // no case matches, so the getter returns null.
                string propertyName = "Permission" + (++permissionNumber); 
                // Delegates to the string indexer so the name-to-slot mapping exists in one place
                // per accessor.
                return this[propertyName];
            }
            // Adding a slot needs a new property and a case in both switches of the string
            // indexer; this accessor needs no change while the names keep the same numbering.
            set
            {
                // Same zero-based to one-based shift as the getter; a number outside 0 to 19 makes
                // this setter do nothing.
                string propertyName = "Permission" + (++permissionNumber);
                // Writes through the string indexer's setter, so this[0] = id ends up assigning
                // Permission1.
                this[propertyName]= value;
            }
        }
        #endregion
    }
}
