using System.Xml.Serialization;

namespace QuareVel.DataExchange.Audble.Model.Algo7i_Version1_0;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://schemas.zalrorio.com/audbleXml")]
[System.Xml.Serialization.XmlRootAttribute(Namespace = "http://schemas.zalrorio.com/audbleXml", IsNullable = false)]
public class audbleDead
{

    private MedicalRecordsType medicalRecordsField;

    private DeviceConfigurationType deviceConfigurationField;

    /// <remarks/>
    public MedicalRecordsType MedicalRecords
    {
        get
        {
            return this.medicalRecordsField;
        }
        set
        {
            this.medicalRecordsField = value;
        }
    }

    /// <remarks/>
    public DeviceConfigurationType DeviceConfiguration
    {
        get
        {
            return this.deviceConfigurationField;
        }
        set
        {
            this.deviceConfigurationField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.zalrorio.com/audbleXml")]
public class MedicalRecordsType
{
    private MedicalRecordsTypePatientTestRecord[] patientTestRecordsField;

    private MedicalRecordsTypePatientConfluences patientConfluencesField;

    private MedicalRecordsTypeTestConfluences testConfluencesField;

    /// <remarks/>
    [System.Xml.Serialization.XmlArrayItemAttribute("PatientTestRecord", IsNullable = false)]
    public MedicalRecordsTypePatientTestRecord[] PatientTestRecords
    {
        get
        {
            return this.patientTestRecordsField;
        }
        set
        {
            this.patientTestRecordsField = value;
        }
    }

    /// <remarks/>
    public MedicalRecordsTypePatientConfluences PatientConfluences
    {
        get
        {
            return this.patientConfluencesField;
        }
        set
        {
            this.patientConfluencesField = value;
        }
    }

    /// <remarks/>
    public MedicalRecordsTypeTestConfluences TestConfluences
    {
        get
        {
            return this.testConfluencesField;
        }
        set
        {
            this.testConfluencesField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://schemas.zalrorio.com/audbleXml")]
public class MedicalRecordsTypePatientTestRecord
{

    private MedicalRecordsTypePatientTestRecordPatientData patientDataField;

    private MedicalRecordsTypePatientTestRecordTest[] testDataField;

    /// <remarks/>
    public MedicalRecordsTypePatientTestRecordPatientData PatientData
    {
        get
        {
            return this.patientDataField;
        }
        set
        {
            this.patientDataField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlArrayItemAttribute("Test", IsNullable = false)]
    public MedicalRecordsTypePatientTestRecordTest[] TestData
    {
        get
        {
            return this.testDataField;
        }
        set
        {
            this.testDataField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://schemas.zalrorio.com/audbleXml")]
public class MedicalRecordsTypePatientTestRecordPatientData
{
    private PatientModelType patientModelField;

    private MedicalRecordsTypePatientTestRecordPatientDataRiskFactorValuePair[] riskFactorsField;

    private MedicalRecordsTypePatientTestRecordPatientDataPatientExtensions patientExtensionsField;

    private object patientConfluenceReferencesField;

    /// <remarks/>
    public PatientModelType PatientModel
    {
        get
        {
            return this.patientModelField;
        }
        set
        {
            this.patientModelField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlArrayItemAttribute("RiskFactorValuePair", IsNullable = false)]
    public MedicalRecordsTypePatientTestRecordPatientDataRiskFactorValuePair[] RiskFactors
    {
        get
        {
            return this.riskFactorsField;
        }
        set
        {
            this.riskFactorsField = value;
        }
    }

    /// <remarks/>
    public MedicalRecordsTypePatientTestRecordPatientDataPatientExtensions PatientExtensions
    {
        get
        {
            return this.patientExtensionsField;
        }
        set
        {
            this.patientExtensionsField = value;
        }
    }

    /// <remarks/>
    public object PatientConfluenceReferences
    {
        get
        {
            return this.patientConfluenceReferencesField;
        }
        set
        {
            this.patientConfluenceReferencesField = value;
        }
    }
}
