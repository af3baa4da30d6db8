namespace QuareVel.DataExchange.Audble.Model.Version2_0;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
public class ScreeningApplicationType {
    
    private ScreeningApplicationId idField;
    
    private ScreeningApplicationValue valueField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public ScreeningApplicationId id {
        get {
            return this.idField;
        }
        set {
            this.idField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTextAttribute()]
    public ScreeningApplicationValue Value {
        get {
            return this.valueField;
        }
        set {
            this.valueField = value;
        }
    }
}
