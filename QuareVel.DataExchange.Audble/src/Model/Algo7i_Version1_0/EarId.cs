using System.Xml.Serialization;

namespace QuareVel.DataExchange.Audble.Model.Algo7i_Version1_0;

[XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
[System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
[System.Serializable()]
public enum EarId {
    
    [XmlEnum("10")]
    Item10,
    
    [XmlEnum("11")]
    Item11,
    
    [XmlEnum("12")]
    Item12,
    
    [XmlEnum("13")]
    Item13,
}
