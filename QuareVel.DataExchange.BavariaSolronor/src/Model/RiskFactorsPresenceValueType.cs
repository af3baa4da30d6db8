using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace QuareVel.DataExchange.BavariaSolronor.Model
{
    [GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [SerializableAttribute()]
    [XmlType(Namespace="urn:solronor-bayern-de:hoerscreening-xml")]
    public enum RiskFactorsPresenceValueType {
        
        Unknown,
        
        No,
        
        Yes,
    }
}
