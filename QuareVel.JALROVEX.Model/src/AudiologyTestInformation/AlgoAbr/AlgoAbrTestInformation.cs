/*
 * Maps one ABR screening flash data record, tagged with the AlgoAbrRecord identifier, onto a test
 * information object. The class attribute ties the type to the flash record path. Each property's
 * column attribute binds it to a field number and an exchange data type, which the data exchange
 * layer uses to fill the property or write it out. Three overrides give the object its identity:
 * two return the same static guid and one returns the AbrScreening enum value. The properties are
 * plain storage with no logic of their own.
 */
using QuareVel.DataExchange.Model.Attribute;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Model.FlashData;
using System;

namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.AlgoAbr
{
    /// <summary>
    /// Uses the flash-record test base class, unlike the other tests.
    /// </summary>
    [DataExchangeRecord(QuareVel.DataExchange.Model.DataExchangeSystem.PathFlashDataRecord, Identifier = FlashDataRecordIdentifier.AlgoAbrRecord)]
    public class AlgoAbrTestInformation : AsagFlashRecordTestInformationBase
    {
        /// <summary>
        /// Declared static with new, so it hides the base member rather than overriding it. Code
        /// that reads TestTypeSignature through the base type sees the base value, so the instance
        /// overrides below are what carry this guid polymorphically.
        /// </summary>
        public static new Guid TestTypeSignature { get { return TestTypeSignatures.TestAlgoAbrScreening; } }

        /// <summary>
        /// Returns the hidden static guid, so a caller holding only a base reference still gets
        /// this class's signature.
        /// </summary>
        public override Guid DetailTestTypeSignature { get { return TestTypeSignature; } }

        /// <summary>
        /// Reports only the broad enum category, while the guid properties carry this class's own
        /// signature.
        /// </summary>
        public override TestType TestType { get { return TestType.AbrScreening; } }

        /// <summary>
        /// Uses the same guid as DetailTestTypeSignature, so one value identifies both the test
        /// type and the exchanged entity.
        /// </summary>
        public override Guid DataExchangeEntitySignature { get { return TestTypeSignature; } }

        /// <summary>
        /// The columns are exchanged as 8-bit values and widened to uint.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.AlgoAabrResult, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.Int8)]
        public virtual uint? AabrResult { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.AlgoAabrBinaryResult, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.Int8)]
        public virtual uint? AabrBinaryResult { get; set; }

        /// <summary>
        /// Exchanged through an 8-bit whole-number column, so the ratio carries no fractional part.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.AlgoAabrLr, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.Int8)]
        public virtual uint? LikelihoodRatio { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.AlgoAabrNSweep, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.Int8)]
        public virtual uint? Sweeps { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.AlgoAabrAmbientInPercent, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.Int8)]
        public virtual uint? AmbientNoisePercent { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.AlgoAabrMyogenicInPercent, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.Int8)]
        public virtual uint? MyogenicNoisePercent { get; set; }

        /// <summary>
        /// TemplateShift and the two impedances are read as 16-bit values into signed int.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.AlgoAbrShift, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.Int16)]
        public virtual int? TemplateShift { get; set; }

        /// <summary>
        /// Method and level share one 8-bit column, and this class does not split them apart.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.AlgoAabrScreeningMethodAndLevel, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.Int8)]
        public virtual uint? ScreeningMethodAndLevel { get; set; }

        /// <summary>
        /// Declared as a double array on the exchange side but held as float[], so values are
        /// converted between the two widths.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrScreeningNotchAmplifier, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.FloatArray)]
        public virtual float[] NotchFrequencyAmplifier { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.AlgoAabrImpedance1, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.Int16)]
        public virtual int? Impedance1 { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.AlgoAabrImpedance2, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.Int16)]
        public virtual int? Impedance2 { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumber.AlgoCableType, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.Int8)]
        public virtual uint? CableType { get; set; }

        /// <summary>
        /// The curve samples are 16-bit values held as ushort.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.AbrCurveData, DataExchangeDataType = DataExchange.Model.DataExchangeDataType.Int16Array)]
        public virtual ushort[] AbrCurveData { get; set; }
    }
}
