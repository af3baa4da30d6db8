using System.Xml.Serialization;

namespace QuareVel.DataExchange.Audble.Model.Version1_3;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.zalrorio.com/audbleXml")]
public class MedicalRecordsPatientTestRecordPatientData {
    
    private PatientModelType patientModelField;
    
    private MedicalRecordsPatientTestRecordPatientDataRiskFactorValuePair[] riskFactorsField;
    
    private MedicalRecordsPatientTestRecordPatientDataPatientExtensions patientExtensionsField;
    
    private string[] patientConfluenceReferencesField;
    
    public PatientModelType PatientModel {
        get {
            return this.patientModelField;
        }
        set {
            this.patientModelField = value;
        }
    }
    
    [System.Xml.Serialization.XmlArrayItemAttribute("RiskFactorValuePair", IsNullable=false)]
    public MedicalRecordsPatientTestRecordPatientDataRiskFactorValuePair[] RiskFactors {
        get {
            return this.riskFactorsField;
        }
        set {
            this.riskFactorsField = value;
        }
    }
    
    public MedicalRecordsPatientTestRecordPatientDataPatientExtensions PatientExtensions {
        get {
            return this.patientExtensionsField;
        }
        set {
            this.patientExtensionsField = value;
        }
    }
    
    [System.Xml.Serialization.XmlArrayItemAttribute("Guid", IsNullable=false)]
    public string[] PatientConfluenceReferences {
        get {
            return this.patientConfluenceReferencesField;
        }
        set {
            this.patientConfluenceReferencesField = value;
        }
    }
}
