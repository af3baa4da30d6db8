using System.Xml.Serialization;

namespace QuareVel.DataExchange.Audble.Model.Algo7i_Version1_0;

[XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
[System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
[System.Serializable()]
public enum EarScreeningStateId {
    
    [XmlEnum("110")]
    Item110,
    
    [XmlEnum("111")]
    Item111,
    
    [XmlEnum("112")]
    Item112,
    
    [XmlEnum("113")]
    Item113,
    
    [XmlEnum("114")]
    Item114,
    
    [XmlEnum("115")]
    Item115,
    
    [XmlEnum("116")]
    Item116,
    
    [XmlEnum("117")]
    Item117,
    
    [XmlEnum("118")]
    Item118,
    
    [XmlEnum("119")]
    Item119,
    
    [XmlEnum("120")]
    Item120,
    
    [XmlEnum("121")]
    Item121,
    
    [XmlEnum("122")]
    Item122,
}
