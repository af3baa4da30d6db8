using System.Xml.Serialization;

namespace QuareVel.DataExchange.Audble.Model.Version1_4;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.zalrorio.com/audbleXml")]
public class MedicalRecordsTestConfluences {
    
    private _PreampModelType[] preampModelCollectionField;
    
    private _ProbeModelType[] probeModelCollectionField;
    
    private _SystemModelType[] systemModelCollectionField;
    
    [System.Xml.Serialization.XmlArrayItemAttribute("PreampModelItemNode", IsNullable=false)]
    public _PreampModelType[] PreampModelCollection {
        get {
            return this.preampModelCollectionField;
        }
        set {
            this.preampModelCollectionField = value;
        }
    }
    
    [System.Xml.Serialization.XmlArrayItemAttribute("ProbeModelItemNode", IsNullable=false)]
    public _ProbeModelType[] ProbeModelCollection {
        get {
            return this.probeModelCollectionField;
        }
        set {
            this.probeModelCollectionField = value;
        }
    }
    
    [System.Xml.Serialization.XmlArrayItemAttribute("SystemModelItemNode", IsNullable=false)]
    public _SystemModelType[] SystemModelCollection {
        get {
            return this.systemModelCollectionField;
        }
        set {
            this.systemModelCollectionField = value;
        }
    }
}
