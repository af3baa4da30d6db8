using System.Xml.Serialization;

namespace QuareVel.DataExchange.Audble.Model.Version1_3;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.zalrorio.com/audbleXml")]
public class MedicalRecordsPatientTestRecord {
    
    private MedicalRecordsPatientTestRecordPatientData patientDataField;
    
    private MedicalRecordsPatientTestRecordTest[] testDataField;
    
    public MedicalRecordsPatientTestRecordPatientData PatientData {
        get {
            return this.patientDataField;
        }
        set {
            this.patientDataField = value;
        }
    }
    
    [System.Xml.Serialization.XmlArrayItemAttribute("Test", IsNullable=false)]
    public MedicalRecordsPatientTestRecordTest[] TestData {
        get {
            return this.testDataField;
        }
        set {
            this.testDataField = value;
        }
    }
}
