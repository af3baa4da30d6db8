/*
 * Holds the stored record of an ASSR test for data exchange. Its signature properties all return
 * one fixed Guid, and it reports TestType.Assr. The class attribute binds it to the AssrRecord
 * identifier, and each column attribute maps a property to a field number and a wire data type.
 * The properties carry the result, raw settings bytes, per-ear threshold arrays, repeatable lists
 * of point and overtone byte blocks, the mode, and an impedance count.
 */
using System;
using System.Collections.Generic;

using QuareVel;
using QuareVel.DataExchange.Description;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.FlashDataManagement.Model;
using QuareVel.InstrumentManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;

namespace QuareVel.AudiologyTestManagement.Model.Assr
{
    /// <summary>
    /// Ties the class to the AssrRecord record identifier, so its tagged properties are exchanged
    /// as columns of that record.
    /// </summary>
    [DataExchangeRecord(Identifier = FlashDataRecordIdentifiers.AssrRecord)]
    public class AssrTestInformation : TestInformationBase
    {
        #region Properties

        /// <summary>
        /// Static so it can be read without an instance; the two instance signature overrides below
        /// return this same value.
        /// </summary>
        public static Guid TestTypeSignature
        {
            get { return Signatures.TestAssr; }
        }

        public override Guid DetailTestTypeSignature
        {
            get { return TestTypeSignature; }
        }

        public override TestType TestType
        {
            get { return TestType.Assr; }
        }

        public override Guid DataExchangeEntitySignature
        {
            get { return TestTypeSignature; }
        }

        /// <summary>
        /// The override only forwards to the base, so the result can be tagged with the ASSR result
        /// field number as Int32.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AssrResult, DataExchangeDataType = DataExchangeDataType.Int32)]
        public override AudiologyTestResultDetail? TestResult
        {
            get { return base.TestResult; }
            set { base.TestResult = value; }
        }

        /// <summary>
        /// Settings stay as raw bytes here with no decoding or length check.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AssrSettings, DataExchangeDataType = DataExchangeDataType.UInt8Array)]
        public virtual byte[] Settings { get; set; }

        /// <summary>
        /// The frequency list and the per-ear value and type lists are separate arrays. Nothing
        /// here keeps their lengths equal, and each is null until assigned.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AssrThresholdFrequencies, DataExchangeDataType = DataExchangeDataType.UInt16Array)]
        public virtual ushort[] ThresholdFrequenciesList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AssrThresholdValuesLeft, DataExchangeDataType = DataExchangeDataType.UInt16Array)]
        public virtual ushort[] ThresholdValuesLeftEarList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AssrThresholdValuesRight, DataExchangeDataType = DataExchangeDataType.UInt16Array)]
        public virtual ushort[] ThresholdValuesRightEarList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AssrThresholdTpyeLeft, DataExchangeDataType = DataExchangeDataType.UInt16Array)]
        public virtual ushort[] ThresholdTypesLeftEarList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AssrThresholdTypeRight, DataExchangeDataType = DataExchangeDataType.UInt16Array)]
        public virtual ushort[] ThresholdTypesRightEarList { get; set; }

        /// <summary>
        /// IsRepeatable marks a column that can occur more than once, and each list entry holds one
        /// occurrence's bytes. Both lists are null until assigned.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AssrPoints, DataExchangeDataType = DataExchangeDataType.UInt8Array, IsRepeatable = true)]
        public List<byte[]> AssrPoints { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AssrOvertones, DataExchangeDataType = DataExchangeDataType.UInt8Array, IsRepeatable = true)]
        public List<byte[]> AssrOvertones { get; set; }

        /// <summary>
        /// Stored as int? but tagged Int8, so only values that fit that column type can be carried.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AssrMode, DataExchangeDataType = DataExchangeDataType.Int8)]
        public int? AssrMode { get; set; }

        /// <summary>
        /// Nullable so a missing value stays distinct from zero. It is mapped to the
        /// AbrQuickImpedanceEvents field number.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.AbrQuickImpedanceEvents, DataExchangeDataType = DataExchangeDataType.Int32)]
        public Int32? ImpedanceBreaks { get; set; }

        #endregion
    }
}
