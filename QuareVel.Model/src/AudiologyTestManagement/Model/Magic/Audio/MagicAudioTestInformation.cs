/*
 * Extends the magic screen record with the audio record identifier and its own signature Guid, and
 * keeps every column inherited from MagicScreenTestInformation. TestType stays Audiogram, as in
 * the base class.
 */
using System;

using QuareVel;
using QuareVel.DataExchange.Description;
using QuareVel.AudiologyTestManagement.Model.Magic.Screen;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.FlashDataManagement.Model;
using QuareVel.InstrumentManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;

namespace QuareVel.AudiologyTestManagement.Model.Magic.Audio
{
    [DataExchangeRecord(Identifier = FlashDataRecordIdentifiers.MagicAudioRecord)]
    public class MagicAudioTestInformation : MagicScreenTestInformation
    {
        #region Properties

        /// <summary>
        /// This static hides the base class's TestTypeSignature, and the two overrides below return
        /// it, so an audio instance reports TestMagicAudio instead of TestMagicScreen.
        /// </summary>
        public static Guid TestTypeSignature
        {
            get
            {
                return Signatures.TestMagicAudio;
            }
        }

        public override Guid DetailTestTypeSignature
        {
            get { return TestTypeSignature; }
        }

        /// <summary>
        /// Screen and audio instances both report Audiogram here, so telling them apart relies on
        /// the signature Guids or the record identifier.
        /// </summary>
        public override TestType TestType
        {
            get { return TestType.Audiogram; }
        }

        public override Guid DataExchangeEntitySignature
        {
            get { return TestTypeSignature; }
        }

        #endregion

        #region Code Properties

        private int[] _generatedAudiogramSymbols;

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicAudioSymbols, DataExchangeDataType = DataExchangeDataType.Int32Array)]
        public virtual int[] AudiogramSymbolsList { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.MagicScreenAudiogramThresholds, DataExchangeDataType = DataExchangeDataType.Int8Array)]
        public virtual sbyte[] AudiogramThresholdList2 { get; set; }
        #endregion
    }
}
