using System.Xml.Serialization;

namespace QuareVel.DataExchange.Audble.Model.Algo7i_Version1_0;

[XmlType(AnonymousType=true, Namespace="http://schemas.zalrorio.com/audbleXml")]
[System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
[System.Diagnostics.DebuggerStepThrough]
[System.ComponentModel.DesignerCategory("code")]
[System.Serializable()]
public class MedicalRecordsTypeTestConfluences {
    
    private _PreampModelType[] preampModelCollectionField;
    
    private _ProbeModelType[] probeModelCollectionField;
    
    private _SystemModelType[] systemModelCollectionField;
    
    [XmlArrayItem("PreampModelItemNode", IsNullable=false)]
    public _PreampModelType[] PreampModelCollection {
        get => preampModelCollectionField;
        set => preampModelCollectionField = value;
    }
    
    [XmlArrayItem("ProbeModelItemNode", IsNullable=false)]
    public _ProbeModelType[] ProbeModelCollection {
        get => probeModelCollectionField;
        set => probeModelCollectionField = value;
    }
    
    [XmlArrayItem("SystemModelItemNode", IsNullable=false)]
    public _SystemModelType[] SystemModelCollection {
        get => systemModelCollectionField;
        set => systemModelCollectionField = value;
    }
}
