using System.Xml.Serialization;

namespace QuareVel.DataExchange.Audble.Model.Algo7i_Version1_0;

[XmlType(Namespace="http://schemas.zalrorio.com/audbleXml")]
[System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
[System.Diagnostics.DebuggerStepThrough]
[System.ComponentModel.DesignerCategory("code")]
[System.Serializable()]
public class DiagnosticsType {
    
    private DiagnosticsId idField;
    
    private DiagnosticsValue valueField;
    
    [XmlAttribute()]
    public DiagnosticsId id {
        get => idField;
        set => idField = value;
    }
    
    [XmlText()]
    public DiagnosticsValue Value {
        get => valueField;
        set => valueField = value;
    }
}
