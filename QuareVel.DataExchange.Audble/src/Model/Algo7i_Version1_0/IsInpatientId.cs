using System.Xml.Serialization;

namespace QuareVel.DataExchange.Audble.Model.Algo7i_Version1_0;

[XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
[System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
[System.Serializable()]
public enum IsInpatientId {
    
    [XmlEnum("310")]
    Item310,
    
    [XmlEnum("311")]
    Item311,
    
    [XmlEnum("312")]
    Item312,
    
    [XmlEnum("313")]
    Item313,
}
