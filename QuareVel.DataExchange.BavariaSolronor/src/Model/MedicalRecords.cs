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
[XmlRootAttribute(Namespace="urn:solronor-bayern-de:hoerscreening-xml", IsNullable=false)]
public class MedicalRecords {
    
    private MedicalRecordsPatientTestRecord[] patientTestRecordField;
    
    /// <remarks/>
    [XmlElementAttribute("PatientTestRecord", Order=0)]
    public MedicalRecordsPatientTestRecord[] PatientTestRecord {
        get {
            return this.patientTestRecordField;
        }
        set {
            this.patientTestRecordField = value;
        }
    }
}
