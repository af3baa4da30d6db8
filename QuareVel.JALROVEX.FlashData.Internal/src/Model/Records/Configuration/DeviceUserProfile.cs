/*
 * Declares a flash data record made of ten nullable Guid permission properties, each bound by its
 * column attribute to its own profile permission field number. It has no logic and no constructor,
 * so unlike DeviceConfiguration it does not set a primary record id; callers must set it.
 */
using System;
using QuareVel.DataExchange.Description;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.FlashDataManagement.Model;
using QuareVel.InstrumentManagement.Model;

namespace QuareVel.JALROVEX.FlashData.Internal.Model.Records.Configuration
{
    /// <summary>
    /// User profile record under identifier 30976, with ten fixed permission slots. Unused slots
    /// stay null.
    /// </summary>
    [DataExchangeRecord(Identifier = (ushort)30976)]
    internal class DeviceUserProfile : FlashDataRecord
    {
        /// <summary>
        /// Permission slots 1 to 10 map in order to permission key fields 1 to 10. Adding an
        /// eleventh permission needs a new field number and a new property.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.ProfilePermission1, DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid? Permission1 { get; set; }

        /// <summary>
        /// No column in this record sets an OrderNumber, unlike DevicePatientConfiguration.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.ProfilePermission2, DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid? Permission2 { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.ProfilePermission3, DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid? Permission3 { get; set; }

        /// <summary>
        /// Slots are independent. Permission3 can stay null while Permission4 is set, because
        /// nothing here packs or checks the slots.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.ProfilePermission4, DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid? Permission4 { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.ProfilePermission5, DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid? Permission5 { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.ProfilePermission6, DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid? Permission6 { get; set; }

        /// <summary>
        /// Each slot holds either one permission id or nothing. A profile therefore carries at most
        /// ten ids.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.ProfilePermission7, DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid? Permission7 { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.ProfilePermission8, DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid? Permission8 { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.ProfilePermission9, DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid? Permission9 { get; set; }

        /// <summary>
        /// Permission10 pairs with ProfilePermission10, which ends the one-to-one run of property
        /// numbers and field numbers.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.ProfilePermission10, DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid? Permission10 { get; set; }
    }
}
