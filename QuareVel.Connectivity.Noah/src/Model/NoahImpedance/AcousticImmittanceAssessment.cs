/*
 * XML serialization model for the public data of a Noah immittance action, read and written with
 * XmlSerializer. All types share the root's namespace constant. Several properties are typed
 * object with one or more XmlElement attributes, so the element name on the wire picks the runtime
 * type and the runtime type picks the element name. ResultOfReflexTest_Type instead uses an
 * explicit choice identifier, because two of its choices share a type. Properties paired with a
 * matching Specified flag are written only when that flag is true.
 */
using System;
using System.Xml.Serialization;

namespace QuareVel.Connectivity.Noah.Model.NoahImpedance
{
    /// <summary>
    /// Public data of a Noah immittance action (format 501): tympanograms, reflexes and Eustachian
    /// tube function tests of one ear.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = Namespace)]
    [XmlRoot(Namespace = Namespace, IsNullable = false)]
    public class AcousticImmittanceAssessment
    {
        /// <summary>
        /// Every XmlType in this file points here, so all tympanogram, reflex and tube function
        /// elements are read and written in this one namespace.
        /// </summary>
        internal const string Namespace = "http://www.himsa.com/Measurement/Admittance/501";

        /// <summary>
        /// Repeated TympanogramTest elements with no wrapper; a null array writes none.
        /// </summary>
        [XmlElement("TympanogramTest")]
        public TympanogramTest_Type[] TympanogramTest { get; set; }

        [XmlElement("ReflexTest")]
        public ReflexTest_Type[] ReflexTest { get; set; }

        /// <summary>
        /// A single element rather than an array, so at most one intact eardrum test is written;
        /// null leaves it out.
        /// </summary>
        public EustachianTubeFunctionIntactEarDrumTest EustachianTubeFunctionIntactEarDrumTest { get; set; }

        public EustachianTubeFunctionPerforatedEarDrumTest EustachianTubeFunctionPerforatedEarDrumTest { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = AcousticImmittanceAssessment.Namespace)]
    public class TympanogramTest_Type
    {
        public TympanogramMeasurementConditions_Type MeasurementCondition { get; set; }

        public Admittance_Type CanalVolume { get; set; }

        /// <summary>
        /// Kept as text: the serializer writes and reads the string as it stands, without parsing
        /// it as a number.
        /// </summary>
        public string Pressure { get; set; }

        public StaticAdmittance_Type StaticAdmittance { get; set; }

        public Admittance_Type MaximumAdmittance { get; set; }

        public Gradient_Type Gradient { get; set; }

        public TympanogramResult_Type Result { get; set; }

        /// <summary>
        /// XmlSerializer pairs this flag with Result by name. When it is false, Result is left out
        /// of the output whatever its value, and on reading it is set true only when a Result
        /// element was present. XmlIgnore keeps the flag itself out of the XML.
        /// </summary>
        [XmlIgnore]
        public bool ResultSpecified { get; set; }

        public AdmittanceCurve_Type AdmittanceCurve { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = AcousticImmittanceAssessment.Namespace)]
    public class TympanogramMeasurementConditions_Type
    {
        public string SweepSpeed { get; set; }

        public RecordingMode_Type RecordMode { get; set; }

        public TympanogramMeasurementConditions_TypeProbeFrequency ProbeFrequency { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = AcousticImmittanceAssessment.Namespace)]
    public class TympanogramMeasurementConditions_TypeProbeFrequency
    {
        /// <summary>
        /// The serializer writes Item as Frequency when it holds a string and as FrequencyOther
        /// when it holds a FrequencyOther_Type. On reading, the element name decides which of the
        /// two is created. A value of any other type cannot be serialized.
        /// </summary>
        [XmlElement("Frequency", typeof(string))]
        [XmlElement("FrequencyOther", typeof(FrequencyOther_Type))]
        public object Item { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = AcousticImmittanceAssessment.Namespace)]
    public class Admittance_Type
    {
        /// <summary>
        /// The runtime type decides the element: Admittance_TypeCalculated becomes Calculated and
        /// Admittance_TypeMeasured becomes Measured, so readers must test Item's type before
        /// casting.
        /// </summary>
        [XmlElement("Calculated", typeof(Admittance_TypeCalculated))]
        [XmlElement("Measured", typeof(Admittance_TypeMeasured))]
        public object Item { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = AcousticImmittanceAssessment.Namespace)]
    public class Admittance_TypeCalculated
    {
        public AdmittanceValueCalculated_Type AdmittanceValueCalculated { get; set; }

        public AdmittanceUnitCalculated_Type CalculatedAdmittanceUnit { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = AcousticImmittanceAssessment.Namespace)]
    public class Admittance_TypeMeasured
    {
        public AdmittanceValueMeasured_Type AdmittancePointMeasured { get; set; }

        public AdmittanceUnitMeasured_Type AdmittanceUnitMeasured { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = AcousticImmittanceAssessment.Namespace)]
    public class AdmittanceValueCalculated_Type
    {
        public decimal Y { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = AcousticImmittanceAssessment.Namespace)]
    public class AdmittanceValueMeasured_Type
    {
        public decimal B { get; set; }

        public decimal G { get; set; }
    }

    /// <summary>
    /// Unlike AdmittanceValueMeasured_Type, each point carries its own Pressure, which lets a curve
    /// list its B and G values along a pressure sweep.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = AcousticImmittanceAssessment.Namespace)]
    public class AdmittanceValuePointMeasured_Type
    {
        public decimal B { get; set; }

        public decimal G { get; set; }

        public string Pressure { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = AcousticImmittanceAssessment.Namespace)]
    public class AdmittanceUnitCalculated_Type
    {
        public Unit_Type YUnit { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = AcousticImmittanceAssessment.Namespace)]
    public class AdmittanceUnitMeasured_Type
    {
        public Unit_Type BUnit { get; set; }

        public Unit_Type GUnit { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = AcousticImmittanceAssessment.Namespace)]
    public class AdmittanceValue_Type
    {
        /// <summary>
        /// The same Calculated/Measured choice as Admittance_Type, but between the bare value
        /// types; StaticAdmittance_Type and Gradient_Type pair it with the matching unit choice.
        /// </summary>
        [XmlElement("Calculated", typeof(AdmittanceValueCalculated_Type))]
        [XmlElement("Measured", typeof(AdmittanceValueMeasured_Type))]
        public object Item { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = AcousticImmittanceAssessment.Namespace)]
    public class AdmittanceUnit_Type
    {
        [XmlElement("Calculated", typeof(AdmittanceUnitCalculated_Type))]
        [XmlElement("Measured", typeof(AdmittanceUnitMeasured_Type))]
        public object Item { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = AcousticImmittanceAssessment.Namespace)]
    public class StaticAdmittance_Type
    {
        public AdmittanceValue_Type StaticAdmittanceValue { get; set; }

        public AdmittanceUnit_Type StaticAdmittanceUnit { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = AcousticImmittanceAssessment.Namespace)]
    public class Gradient_Type
    {
        public AdmittanceValue_Type GradientValue { get; set; }

        public AdmittanceUnit_Type GradientUnit { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = AcousticImmittanceAssessment.Namespace)]
    public class AdmittanceCurve_Type
    {
        /// <summary>
        /// Only one choice is declared, so Item must be null or an AdmittanceCurve_TypeMeasured.
        /// </summary>
        [XmlElement("Measured", typeof(AdmittanceCurve_TypeMeasured))]
        public object Item { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = AcousticImmittanceAssessment.Namespace)]
    public class AdmittanceCurve_TypeMeasured
    {
        public AdmittanceUnitMeasured_Type MeasuredAdmittanceUnit { get; set; }

        /// <summary>
        /// The curve points are written as repeated elements in array order, and all of them share
        /// the single unit element above.
        /// </summary>
        [XmlElement("MeasuredAdmittancePoints")]
        public AdmittanceValuePointMeasured_Type[] MeasuredAdmittancePoints { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = AcousticImmittanceAssessment.Namespace)]
    public class ReflexTest_Type
    {
        public AdmittanceMeasurementCondition_Type AdmittanceMeasurementCondition { get; set; }

        public ReflexCurve_Type ReflexCurve { get; set; }

        public ResultOfReflexTest_Type ResultOfReflexTest { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = AcousticImmittanceAssessment.Namespace)]
    public class AdmittanceMeasurementCondition_Type
    {
        public ReflexTestType_Type TestType { get; set; }

        public SignalType_Type SignalType { get; set; }

        public SignalOutput_Type SignalOutput { get; set; }

        public SignalLevel_Type SignalLevel { get; set; }

        public string Frequency { get; set; }

        public string Pressure { get; set; }

        public string ProbeFrequency { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = AcousticImmittanceAssessment.Namespace)]
    public class SignalLevel_Type
    {
        /// <summary>
        /// Item must hold a boxed decimal: the serializer matches on the exact runtime type, so a
        /// boxed int or double is not accepted.
        /// </summary>
        [XmlElement("Level", typeof(decimal))]
        public object Item { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = AcousticImmittanceAssessment.Namespace)]
    public class ReflexCurve_Type
    {
        [XmlElement("NumericDelta", typeof(ReflexCurve_TypeNumericDelta))]
        public object Item { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = AcousticImmittanceAssessment.Namespace)]
    public class ReflexCurve_TypeNumericDelta
    {
        public AdmittanceUnitCalculated_Type CalculatedAdmittanceUnit { get; set; }

        /// <summary>
        /// One element per point, in array order, all in the one calculated unit given above.
        /// </summary>
        [XmlElement("NumericDeltaYPoints")]
        public ReflexValuePointCalculated_Type[] NumericDeltaYPoints { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = AcousticImmittanceAssessment.Namespace)]
    public class ReflexValuePointCalculated_Type
    {
        public decimal Time { get; set; }

        public decimal NumericDeltaY { get; set; }

        /// <summary>
        /// Defaults to false, so NumericDeltaY is left out of the output, even when non-zero, until
        /// this is set; on reading it shows whether the element was present.
        /// </summary>
        [XmlIgnore]
        public bool NumericDeltaYSpecified { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = AcousticImmittanceAssessment.Namespace)]
    public class ResultOfReflexTest_Type
    {
        /// <summary>
        /// DecayPercent and LatencyTime are both decimal, so the runtime type cannot tell them
        /// apart. XmlChoiceIdentifier makes the serializer take the element name from
        /// ItemElementName instead.
        /// </summary>
        [XmlElement("DecayBasicResult", typeof(ResultOfReflexTest_TypeDecayBasicResult))]
        [XmlElement("DecayPercent", typeof(decimal))]
        [XmlElement("LatencyTime", typeof(decimal))]
        [XmlElement("ReflexDetected", typeof(bool))]
        [XmlChoiceIdentifier(nameof(ItemElementName))]
        public object Item { get; set; }

        /// <summary>
        /// Must be set together with Item and must name the element that Item's value belongs to;
        /// on reading, the serializer fills it from the element it found.
        /// </summary>
        [XmlIgnore]
        public ItemChoiceType ItemElementName { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = AcousticImmittanceAssessment.Namespace)]
    public class EustachianTubeFunctionIntactEarDrumTest
    {
        public TympanogramMeasurementConditions_Type MeasurementCondition { get; set; }

        public Admittance_Type CanalVolume { get; set; }

        /// <summary>
        /// Repeated Pressure elements, each kept as unparsed text, with no wrapper.
        /// </summary>
        [XmlElement("Pressure")]
        public string[] Pressure { get; set; }

        [XmlElement("AdmittanceCurve")]
        public AdmittanceCurve_Type[] AdmittanceCurve { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = AcousticImmittanceAssessment.Namespace)]
    public class EustachianTubeFunctionPerforatedEarDrumTest
    {
        /// <summary>
        /// Repeated PressurePoint elements, each pairing a decimal Time with the pressure text at
        /// that time.
        /// </summary>
        [XmlElement("PressurePoint")]
        public PressurePoint_Type[] PressurePoint { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = AcousticImmittanceAssessment.Namespace)]
    public class PressurePoint_Type
    {
        public decimal Time { get; set; }

        public string Pressure { get; set; }
    }
}
