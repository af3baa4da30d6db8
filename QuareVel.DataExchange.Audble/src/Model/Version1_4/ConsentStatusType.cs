using System.Xml.Serialization;

namespace QuareVel.DataExchange.Audble.Model.Version1_4;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
public class ConsentStatusType {
    
    private ConsentStatusId idField;
    
    private ConsentStatusValue valueField;
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public ConsentStatusId id {
        get {
            return this.idField;
        }
        set {
            this.idField = value;
        }
    }
    
    [System.Xml.Serialization.XmlTextAttribute()]
    public ConsentStatusValue Value {
        get {
            return this.valueField;
        }
        set {
            this.valueField = value;
        }
    }
}
