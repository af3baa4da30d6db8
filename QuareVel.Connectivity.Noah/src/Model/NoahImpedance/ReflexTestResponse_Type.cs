using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace QuareVel.Connectivity.Noah.Model.NoahImpedance
{
    [Serializable]
    [GeneratedCode("xsd", "4.6.1590.0")]
    [XmlType(Namespace = "http://www.himsa.com/Measurement/Admittance/501")]
    public enum ReflexTestResponse_Type
    {
        [XmlEnum("Normal ")]
        Normal,

        NoResponse,

        CouldNotSeal,

        [XmlEnum("DidNotTest ")]
        DidNotTest,

        CouldNotTest,

        NR_at100,

        NR_at105,

        NR_at110,

        NR_at115,

        NR_at120,
    }
}
