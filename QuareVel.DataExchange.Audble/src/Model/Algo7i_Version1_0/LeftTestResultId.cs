using System.Xml.Serialization;

namespace QuareVel.DataExchange.Audble.Model.Algo7i_Version1_0;

[XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
[System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
[System.Serializable()]
public enum LeftTestResultId {
    
    [XmlEnum("30")]
    Item30,
    
    [XmlEnum("31")]
    Item31,
    
    [XmlEnum("32")]
    Item32,
    
    [XmlEnum("33")]
    Item33,
    
    [XmlEnum("34")]
    Item34,
}
