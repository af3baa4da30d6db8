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
public class MedicalRecordsPatientTestRecordPatient {
    
    private DemographicDataType demographicDataField;
    
    private MedicalRecordsPatientTestRecordPatientRiskFactor[] riskFactorsField;
    
    private AdditionalDataType additionalDataField;
    
    /// <remarks/>
    [XmlElementAttribute(Order=0)]
    public DemographicDataType DemographicData {
        get {
            return this.demographicDataField;
        }
        set {
            this.demographicDataField = value;
        }
    }
    
    /// <remarks/>
    [XmlArrayAttribute(Order=1)]
    [XmlArrayItemAttribute("RiskFactor", IsNullable=false)]
    public MedicalRecordsPatientTestRecordPatientRiskFactor[] RiskFactors {
        get {
            return this.riskFactorsField;
        }
        set {
            this.riskFactorsField = value;
        }
    }
    
    /// <remarks/>
    [XmlElementAttribute(Order=2)]
    public AdditionalDataType AdditionalData {
        get {
            return this.additionalDataField;
        }
        set {
            this.additionalDataField = value;
        }
    }
}
