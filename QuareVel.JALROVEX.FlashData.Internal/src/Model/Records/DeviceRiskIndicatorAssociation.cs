using System;
using System.Diagnostics;
using QuareVel.DataExchange.Description;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.InstrumentManagement.Model;

namespace QuareVel.JALROVEX.FlashData.Internal.Model.Records
{
    /// <summary>
    ///     This entity contains a single score value for the risk indicator
    /// </summary>
    [DataExchangeRecord(Identifier = (ushort)QuareVel.FlashDataManagement.Model.FlashDataRecordIdentifiers.RiskIndicatorAssociationRecord)]
    [DebuggerDisplay("RiskFactor-Assoc {PrimaryRecordId}")]
    internal class DeviceRiskIndicatorAssociation : FlashDataRecord
    {
        /// <summary>
        ///     Gets or sets the risk indicator's identifier associated with the score value
        /// </summary>
        [DataExchangeColumn(
            Identifier = UniqueFieldNumbers.RiskIndicatorId,
            DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid RiskIndicatorId { get; set; }

        /// <summary>
        ///     Gets or sets the risk inidcator's value
        /// </summary>
        [DataExchangeColumn(
            Identifier = UniqueFieldNumbers.RiskIndicatorValue,
            DataExchangeDataType = DataExchangeDataType.Int16)]
        public short? RiskIndicatorValue { get; set; }
    }
}
