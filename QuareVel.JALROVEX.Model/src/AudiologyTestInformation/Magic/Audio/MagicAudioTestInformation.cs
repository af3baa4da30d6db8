/*
 * Extends the Magic screening record into an audiogram variant. It keeps every screening column,
 * adds a symbol array and a signed threshold array, and is bound to its own flash data record
 * identifier. Its own static signature feeds both instance signature overrides, so code holding it
 * as a screening record still sees the audio signature.
 */
using QuareVel;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Attribute;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Magic.Screen;

namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Magic.Audio
{
    [DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord, Identifier = FlashData.FlashDataRecordIdentifier.MagicAudioRecord)]
    public class MagicAudioTestInformation : MagicScreenTestInformation
    {
        /// <summary>
        /// Hides the screening class's static signature. Static members do not dispatch virtually,
        /// so it is the instance overrides below that make a base-typed reference report
        /// TestMagicAudio.
        /// </summary>
        public static new Guid TestTypeSignature { get => TestTypeSignatures.TestMagicAudio; }

        public override Guid DetailTestTypeSignature { get => TestTypeSignature; }

        /// <summary>
        /// Like the screening record, it reports TestType.Audiogram.
        /// </summary>
        public override TestType TestType { get => TestType.Audiogram; }

        public override Guid DataExchangeEntitySignature { get => TestTypeSignature; }

        #region Test_Information

        /// <summary>
        /// Declares a property with the same name and column as the base class's non-virtual
        /// AudiogramSymbolsList, so it hides that property rather than overriding it. Each has its
        /// own storage, and which one is read depends on the static type of the reference.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.MagicAudioSymbols, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[]? AudiogramSymbolsList { get; set; }

        /// <summary>
        /// Holds signed 8-bit values (sbyte, Int8Array), while the base AudiogramThresholds holds
        /// unsigned bytes.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.MagicScreenAudiogramThresholds, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[]? AudiogramThresholdList2 { get; set; }

        #endregion
    }
}
