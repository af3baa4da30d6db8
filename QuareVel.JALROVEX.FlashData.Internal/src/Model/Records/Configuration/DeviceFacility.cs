/*
 * Carries a facility record for data exchange: a name, a code and up to five location type ids
 * exposed as the columns LocationType0 to LocationType4. Those five properties read and write
 * fixed slots of one array of nullable Guids, which holds ten slots. AssignLocationTypeIds
 * replaces that array wholesale, so what the properties return afterwards depends on the last
 * non-empty call.
 */
using System;
using System.Diagnostics;
using System.Linq;
using QuareVel.DataExchange.Description;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.FlashDataManagement.Model;
using QuareVel.InstrumentManagement.Model;

namespace QuareVel.JALROVEX.FlashData.Internal.Model.Records.Configuration
{
    [DataExchangeRecord(Identifier = (ushort)41216)]
    [DebuggerDisplay("Facility {PrimaryRecordId} {Name}")]
    internal class DeviceFacility : FlashDataRecord
    {
        /// <summary>
        /// Sizes the backing array and caps how many ids AssignLocationTypeIds copies. For example,
        /// 12 input ids leave the last two dropped.
        /// </summary>
        private const int MaxNumberOfLocationTypes = 10;

        /// <summary>
        /// Slot n backs LocationTypeN. A null slot means no id was assigned there.
        /// </summary>
        private Guid?[] _locationTypes;

        /// <summary>
        /// Gets/sets The facility name
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.FacilityName, DataExchangeDataType = DataExchangeDataType.String)]
        public string Name { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.FacilityCode, DataExchangeDataType = DataExchangeDataType.String)]
        public string Code { get; set; }

        /// <summary>
        /// Gets/sets The id of the type of the first location type.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.FacilityLocation0, DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid? LocationType0
        {
            // Reads slot 0 of whichever array is current, so it reflects the most recent
            // AssignLocationTypeIds call.
            get
            {
                return _locationTypes[0];
            }

            set
            {
                _locationTypes[0] = value;
            }
        }

        /// <summary>
        /// Gets/sets The id of the type of the second location type.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.FacilityLocation1, DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid? LocationType1
        {
            get
            {
                return _locationTypes[1];
            }

            set
            {
                _locationTypes[1] = value;
            }
        }

        /// <summary>
        /// Gets/sets The id of the type of the third location type.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.FacilityLocation2, DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid? LocationType2
        {
            get
            {
                return _locationTypes[2];
            }

            set
            {
                _locationTypes[2] = value;
            }
        }

        /// <summary>
        /// Gets/sets The id of the type of the fourth location type.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.FacilityLocation3, DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid? LocationType3
        {
            get
            {
                return _locationTypes[3];
            }

            set
            {
                _locationTypes[3] = value;
            }
        }

        /// <summary>
        /// Gets/sets The id of the type of the fifth location type.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.FacilityLocation4, DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid? LocationType4
        {
            get
            {
                return _locationTypes[4];
            }

            set
            {
                _locationTypes[4] = value;
            }
        }

        /// <summary>
        /// Allocating here lets every location property index the array before any ids are
        /// assigned, reading null instead of failing.
        /// </summary>
        public DeviceFacility()
        {
            _locationTypes = new Guid?[MaxNumberOfLocationTypes];
        }

        public void AssignLocationTypeIds(Guid[] locationTypeIds)
        {
            // A null list is rejected outright, while an empty list is tolerated just below.
            if (locationTypeIds == null)
            {
                throw new ArgumentNullException(nameof(locationTypeIds));
            }

            // An empty list returns early and keeps the previously assigned ids instead of
            // clearing them.
            if (!locationTypeIds.Any())
            {
                return;
            }

            // A fresh array clears slots that the new list does not reach. Previously holding 4
            // ids and then receiving 2 leaves slots 2 and 3 null.
            _locationTypes = new Guid?[MaxNumberOfLocationTypes];
            for (var index = 0; index < MaxNumberOfLocationTypes; index++)
            {
                // Stops copying when the input is shorter than the array. With 3 ids, the loop
                // breaks at index 3, leaving slots 3 to 9 null.
                if (index >= locationTypeIds.Length)
                {
                    break;
                }

                _locationTypes[index] = locationTypeIds[index];
            }
        }
    }
}
