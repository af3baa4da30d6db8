using System.Xml.Serialization;

namespace QuareVel.DataExchange.Audble.Model.Algo7i_Version1_0;

[XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
[System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
[System.Serializable()]
public enum GenderId {
    
    [XmlEnum("230")]
    Item230,
    
    [XmlEnum("231")]
    Item231,
    
    [XmlEnum("232")]
    Item232,
    
    [XmlEnum("233")]
    Item233,
}
