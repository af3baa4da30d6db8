using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace QuareVel.DataExchange.BavariaSolronor.Model
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=false, Namespace="urn:solronor-bayern-de:hoerscreening-xml")]
    public enum ScreeningType {
        
        UNKNOWN,
        
        INITIAL,
        
        FOLLOW_UP,
    }
}
