using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace QuareVel.DataExchange.BavariaSolronor.Model;

/// <remarks/>
[GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[SerializableAttribute()]
[DebuggerStepThroughAttribute()]
[DesignerCategoryAttribute("code")]
[XmlTypeAttribute(AnonymousType=true, Namespace="urn:solronor-bayern-de:hoerscreening-xml")]
public partial class MedicalRecordsPatientTestRecord {
    
    private MedicalRecordsPatientTestRecordPatient patientField;
    
    private MedicalRecordsPatientTestRecordTest[] testField;
    
    /// <remarks/>
    [XmlElementAttribute(Order=0)]
    public MedicalRecordsPatientTestRecordPatient Patient {
        get {
            return this.patientField;
        }
        set {
            this.patientField = value;
        }
    }
    
    /// <remarks/>
    [XmlElementAttribute("Test", Order=1)]
    public MedicalRecordsPatientTestRecordTest[] Test {
        get {
            return this.testField;
        }
        set {
            this.testField = value;
        }
    }
}
