/*
 * XML serialization model for the public data of a Noah audiogram action. The root holds repeated
 * tone threshold audiogram and uncomfortable level elements, and each tone threshold audiogram
 * pairs its measurement conditions with its tone points. Every type here takes its XML namespace
 * from the one constant on the root, so all elements must sit in that namespace to be read back.
 * InterimNoahAudiogram is a plain holder, not serialized: it keeps the audiograms converted from
 * one PTA test together with that test's information until they are combined into actions.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using QuareVel.AudiologyTestManagement.Model.Pta;

namespace QuareVel.Connectivity.Noah.Model.NoahAudiogram
{
    /// <summary>
    /// Public data of a Noah audiogram action (format 502).
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = Namespace)]
    [XmlRoot(Namespace = Namespace, IsNullable = false)]
    public class HIMSAAudiometricStandard
    {
        /// <summary>
        /// The types in this file refer to this constant, so changing it moves every element to
        /// another namespace, and XML in the old namespace no longer matches on deserialization.
        /// </summary>
        internal const string Namespace = "http://www.himsa.com/Measurement/Audiogram/502";

        /// <summary>
        /// XmlElement on an array writes each item as a repeated sibling element with no wrapping
        /// element; a null array writes nothing.
        /// </summary>
        [XmlElement("ToneThresholdAudiogram")]
        public HIMSAAudiometricStandardToneThresholdAudiogram[] ToneThresholdAudiogram { get; set; }

        [XmlElement("UncomfortableLevel")]
        public HIMSAAudiometricStandardUncomfortableLevel[] UncomfortableLevel { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = HIMSAAudiometricStandard.Namespace)]
    public class HIMSAAudiometricStandardToneThresholdAudiogram
    {
        /// <summary>
        /// Without an attribute, the element takes the property name, and a null value leaves the
        /// element out.
        /// </summary>
        public AudioMetricMeasurementConditions_Type AudMeasurementConditions { get; set; }

        [XmlElement("TonePoints")]
        public TonePoints_Type[] TonePoints { get; set; }
    }

    /// <summary>
    /// Stimulus and masking conditions of an audiometric measurement.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = HIMSAAudiometricStandard.Namespace)]
    public class AudioMetricMeasurementConditions_Type
    {
        public AudioMetricMeasurementConditions_TypeStimulusSignalType StimulusSignalType { get; set; }

        public SignalOutput_Type StimulusSignalOutput { get; set; }

        public dBweighting_Type StimulusdBWeighting { get; set; }

        public AudioMetricMeasurementConditions_TypeStimulusSignalType MaskingSignalType { get; set; }

        public SignalOutput_Type MaskingSignalOutput { get; set; }

        public dBweighting_Type MaskingdBWeighting { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = HIMSAAudiometricStandard.Namespace)]
    public class AdditionalMasking_Type
    {
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = HIMSAAudiometricStandard.Namespace)]
    public class ShortIncrementSensitivityIndexPoint
    {
    }

    [Serializable]
    [XmlType(Namespace = HIMSAAudiometricStandard.Namespace)]
    public class DifferenceLimenFrequencyPoint_Type
    {
    }

    [Serializable]
    [XmlType(Namespace = HIMSAAudiometricStandard.Namespace)]
    public class DifferenceLimenIntensityPoint_Type
    {
    }

    [Serializable]
    [XmlType(Namespace = HIMSAAudiometricStandard.Namespace)]
    public class DecayPoint_Type
    {
    }

    /// <summary>
    /// The audiograms converted from one PTA test, before they are combined into Noah actions.
    /// </summary>
    public class InterimNoahAudiogram
    {
        public PtaTestInformation PtaTestInformation { get; set; }

        /// <summary>
        /// Get-only and created with the object, so the list is never null: converters add to it
        /// and cannot replace it.
        /// </summary>
        public List<HIMSAAudiometricStandardToneThresholdAudiogram> StandardToneThresholdAudiogram { get; } = new List<HIMSAAudiometricStandardToneThresholdAudiogram>();

        public List<HIMSAAudiometricStandardUncomfortableLevel> StandardUncomfortableLevel { get; } = new List<HIMSAAudiometricStandardUncomfortableLevel>();
    }
}
