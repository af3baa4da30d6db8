using System.Xml.Serialization;

namespace QuareVel.DataExchange.Audble.Model.Version1_3;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.zalrorio.com/audbleXml")]
[System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.zalrorio.com/audbleXml", IsNullable=false)]
public class MedicalRecords13 {
    
    private MedicalRecordsPatientTestRecord[] patientTestRecordsField;
    
    private MedicalRecordsPatientConfluences patientConfluencesField;
    
    private MedicalRecordsTestConfluences testConfluencesField;
    
    [System.Xml.Serialization.XmlArrayItemAttribute("PatientTestRecord", IsNullable=false)]
    public MedicalRecordsPatientTestRecord[] PatientTestRecords {
        get {
            return this.patientTestRecordsField;
        }
        set {
            this.patientTestRecordsField = value;
        }
    }
    
    public MedicalRecordsPatientConfluences PatientConfluences {
        get {
            return this.patientConfluencesField;
        }
        set {
            this.patientConfluencesField = value;
        }
    }
    
    public MedicalRecordsTestConfluences TestConfluences {
        get {
            return this.testConfluencesField;
        }
        set {
            this.testConfluencesField = value;
        }
    }
}
