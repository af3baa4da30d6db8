#pragma warning disable 1591

namespace QuareVel.DataExchange.Audble.Model.Version2_0 {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.zalrorio.com/audbleXml")]
    [System.Xml.Serialization.XmlRootAttribute("MedicalRecords", Namespace="http://schemas.zalrorio.com/audbleXml", IsNullable=false)]
    public class MedicalRecords {
        
        private MedicalRecordsPatientTestRecord[] patientTestRecordsField;
        
        private MedicalRecordsPatientConfluences patientConfluencesField;
        
        private MedicalRecordsTestConfluences testConfluencesField;
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("PatientTestRecord", IsNullable=false)]
        public MedicalRecordsPatientTestRecord[] PatientTestRecords {
            get {
                return this.patientTestRecordsField;
            }
            set {
                this.patientTestRecordsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public MedicalRecordsPatientConfluences PatientConfluences {
            get {
                return this.patientConfluencesField;
            }
            set {
                this.patientConfluencesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public MedicalRecordsTestConfluences TestConfluences {
            get {
                return this.testConfluencesField;
            }
            set {
                this.testConfluencesField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.zalrorio.com/audbleXml")]
    public class MedicalRecordsPatientTestRecord {
        
        private MedicalRecordsPatientTestRecordPatientData patientDataField;
        
        private MedicalRecordsPatientTestRecordTest[] testDataField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public MedicalRecordsPatientTestRecordPatientData PatientData {
            get {
                return this.patientDataField;
            }
            set {
                this.patientDataField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public PatientModelType PatientModel {
            get {
                return this.patientModelField;
            }
            set {
                this.patientModelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("RiskFactorValuePair", IsNullable=false)]
        public MedicalRecordsPatientTestRecordPatientDataRiskFactorValuePair[] RiskFactors {
            get {
                return this.riskFactorsField;
            }
            set {
                this.riskFactorsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public MedicalRecordsPatientTestRecordPatientDataPatientExtensions PatientExtensions {
            get {
                return this.patientExtensionsField;
            }
            set {
                this.patientExtensionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=3)]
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
}
