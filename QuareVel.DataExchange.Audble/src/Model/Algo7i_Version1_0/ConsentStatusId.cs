using System.Xml.Serialization;

namespace QuareVel.DataExchange.Audble.Model.Algo7i_Version1_0;

[XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
[System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
[System.Serializable()]
public enum ConsentStatusId {
    
    [XmlEnum("290")]
    Item290,
    
    [XmlEnum("291")]
    Item291,
    
    [XmlEnum("292")]
    Item292,
    
    [XmlEnum("293")]
    Item293,
}
