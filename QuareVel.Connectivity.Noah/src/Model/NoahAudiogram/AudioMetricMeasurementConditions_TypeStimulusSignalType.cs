using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace QuareVel.Connectivity.Noah.Model.NoahAudiogram
{
    [Serializable]
    [GeneratedCode("xsd", "4.6.1590.0")]
    [XmlType(Namespace = "http://www.himsa.com/Measurement/Audiogram/502")]
    public enum AudioMetricMeasurementConditions_TypeStimulusSignalType
    {
        Unknown,
        NoSignalApplied,
        PureTone,
        Warble,
        NarrowBandNoise,
        SpeechNoise,
        WhiteNoise,
        PinkNoise,
        AuxiliarySignal,
        Microphone,
        User1,
        User2,
        User3 ,
    }
}
