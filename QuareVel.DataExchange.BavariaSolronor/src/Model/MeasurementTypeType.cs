using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace QuareVel.DataExchange.BavariaSolronor.Model
{
    [GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [SerializableAttribute()]
    [XmlType(AnonymousType = false, Namespace = "urn:solronor-bayern-de:hoerscreening-xml")]
    public enum MeasurementTypeType
    {
        ABR,

        DPOAE,

        TEOAE,

        DIAGNOSTIC,

        DPOAE_DIAGNOSTIC,

        CSDPOAEEXTENDED,

        CSDPOAEGRAM,

        CSPTAUDIOGRAM,

        CLINICAL,

        UNKNOWN,
    }
}
