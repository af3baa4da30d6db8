using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace QuareVel.Connectivity.Noah.Model.NoahImpedance
{
    [Serializable]
    [GeneratedCode("xsd", "4.6.1590.0")]
    [XmlType(Namespace = "http://www.himsa.com/Measurement/Admittance/501")]
    public enum SignalType_Type
    {
        PureTone,

        MultiTone,

        NarrowBandNoise,

        BroadBandNoise,

        LowPassNoise,

        HighPassNoise,
    }
}
