/*
 * Holds a facility's name, code and location type ids for export on the flash data path. Location
 * types live in a fixed array of nullable Guids. The five LocationType properties read and write
 * slots 0 to 4 of that array directly. AssignLocationTypeIds replaces the whole array at once
 * instead of editing slots, so ids from earlier calls or property sets do not survive it.
 */
using QuareVel.DataExchange.Model.Attribute;
using DataExchangeDataType = QuareVel.DataExchange.Model.DataExchangeDataType;
using DataExchangeSystem = QuareVel.DataExchange.Model.DataExchangeSystem;
using System;
using System.Diagnostics;
using System.Linq;
using QuareVel.JALROVEX.Model.FlashData;


namespace QuareVel.JALROVEX.Model.FlashDataRecords.SiteManagement
{
    [DebuggerDisplay("Facility {PrimaryRecordId} {Name}")]
    [DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord,Identifier = 0xA100)]
    public class FacilityFlashRecord : FlashDataRecord
    {
        #region data members
        /// <summary>
        /// Size of every location type array this class allocates.
        /// </summary>
        private const int MaxNumberOfLocationTypes = 10;
        /// <summary>
        /// Every slot is null until assigned.
        /// </summary>
        private Guid?[] _locationTypes;
        #endregion
        /// <summary>
        /// Allocating here lets the LocationType properties index the array before any assignment.
        /// </summary>
        public FacilityFlashRecord()
        {
            _locationTypes = new Guid?[MaxNumberOfLocationTypes];
        }

        #region exchange model members
        [DataExchangeColumn(Identifier = UniqueFieldNumber.FacilityName, DataExchangeDataType = DataExchangeDataType.String)]
        public string Name { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.FacilityCode, DataExchangeDataType = DataExchangeDataType.String)]
        public string Code { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.FacilityLocation0, DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid? LocationType0 { get => _locationTypes[0]; set => _locationTypes[0] = value; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.FacilityLocation1, DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid? LocationType1 { get => _locationTypes[1]; set => _locationTypes[1] = value; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.FacilityLocation2, DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid? LocationType2 { get => _locationTypes[2]; set => _locationTypes[2] = value; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.FacilityLocation3, DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid? LocationType3 { get => _locationTypes[3]; set => _locationTypes[3] = value; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.FacilityLocation4, DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid? LocationType4 { get => _locationTypes[4]; set => _locationTypes[4] = value; }
        #endregion

        /// <summary>
        /// Copies at most the first ten ids in order; for example, three ids fill slots 0 to 2 and
        /// leave LocationType3 and LocationType4 null, while twelve ids drop the last two.
        /// </summary>
        public void AssignLocationTypeIds(Guid[] locationTypeIds)
        {
            // Null is rejected, while an empty array is accepted and clears the slots.
            if (locationTypeIds == null)
            {
                throw new ArgumentNullException(nameof(locationTypeIds));
            }

            // An empty array clears all current location types.
            if (!locationTypeIds.Any())
            {
                _locationTypes = new Guid?[MaxNumberOfLocationTypes];
                return;
            }

            // A fresh array drops whatever was stored before, so a shorter input leaves no stale
            // ids behind.
            _locationTypes = new Guid?[MaxNumberOfLocationTypes];
            for (int i = 0; i < MaxNumberOfLocationTypes; i++)
            {
                // Stops at the shorter of the input length and the ten slots.
                if (i >= locationTypeIds.Length)
                {
                    break;
                }

                _locationTypes[i] = locationTypeIds[i];
            }
        }
    }
}
