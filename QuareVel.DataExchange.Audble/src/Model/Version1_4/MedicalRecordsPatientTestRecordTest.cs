using System.Xml.Serialization;

namespace QuareVel.DataExchange.Audble.Model.Version1_4;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.zalrorio.com/audbleXml")]
public class MedicalRecordsPatientTestRecordTest {
    
    private TestModelType testModelField;
    
    private MedicalRecordsPatientTestRecordTestTestExtensions testExtensionsField;
    
    private string[] testConfluenceReferencesField;
    
    public TestModelType TestModel {
        get {
            return this.testModelField;
        }
        set {
            this.testModelField = value;
        }
    }
    
    public MedicalRecordsPatientTestRecordTestTestExtensions TestExtensions {
        get {
            return this.testExtensionsField;
        }
        set {
            this.testExtensionsField = value;
        }
    }
    
    [System.Xml.Serialization.XmlArrayItemAttribute("Guid", IsNullable=false)]
    public string[] TestConfluenceReferences {
        get {
            return this.testConfluenceReferencesField;
        }
        set {
            this.testConfluenceReferencesField = value;
        }
    }
}
