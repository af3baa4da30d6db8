namespace QuareVel.DataExchange.Audble.Model.Version2_0;

using System.Xml.Serialization;


[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
public class HiTrack_PatientModelType
{

    private byte versionField;

    private string babyRaceField;

    private string reasonNotTestedField;

    private string motherMedicalIdField;

    private string caregiverAddress1Field;

    private string caregiverAddress2Field;

    private string caregiverCityField;

    private string caregiverZIPField;

    private string caregiverPhoneField;

    private string caregiverStateField;

    private string insuranceCodeField;

    private string caregiverLanguageField;

    private string caregiverRelationField;

    private string trackingVariable1Field;

    private string trackingVariable2Field;

    private string timeOfBirthField;

    private System.DateTime deceasedDateField;

    private string nurseryTypeField;

    private string uniqueIdField;

    [XmlElement(Order=0)]
    public byte version
    {
        get
        {
            return this.versionField;
        }
        set
        {
            this.versionField = value;
        }
    }

    [XmlElement(Order=1)]
    public string BabyRace
    {
        get
        {
            return this.babyRaceField;
        }
        set
        {
            this.babyRaceField = value;
        }
    }

    [XmlElement(Order=2)]
    public string ReasonNotTested
    {
        get
        {
            return this.reasonNotTestedField;
        }
        set
        {
            this.reasonNotTestedField = value;
        }
    }

    [XmlElement(Order=3)]
    public string MotherMedicalId
    {
        get
        {
            return this.motherMedicalIdField;
        }
        set
        {
            this.motherMedicalIdField = value;
        }
    }

    [XmlElement(Order=4)]
    public string CaregiverAddress1
    {
        get
        {
            return this.caregiverAddress1Field;
        }
        set
        {
            this.caregiverAddress1Field = value;
        }
    }

    [XmlElement(Order=5)]
    public string CaregiverAddress2
    {
        get
        {
            return this.caregiverAddress2Field;
        }
        set
        {
            this.caregiverAddress2Field = value;
        }
    }

    [XmlElement(Order=6)]
    public string CaregiverCity
    {
        get
        {
            return this.caregiverCityField;
        }
        set
        {
            this.caregiverCityField = value;
        }
    }

    [XmlElement(Order=7)]
    public string CaregiverZIP
    {
        get
        {
            return this.caregiverZIPField;
        }
        set
        {
            this.caregiverZIPField = value;
        }
    }

    [XmlElement(Order=8)]
    public string CaregiverPhone
    {
        get
        {
            return this.caregiverPhoneField;
        }
        set
        {
            this.caregiverPhoneField = value;
        }
    }

    [XmlElement(Order=9)]
    public string CaregiverState
    {
        get
        {
            return this.caregiverStateField;
        }
        set
        {
            this.caregiverStateField = value;
        }
    }

    [XmlElement(Order=10)]
    public string InsuranceCode
    {
        get
        {
            return this.insuranceCodeField;
        }
        set
        {
            this.insuranceCodeField = value;
        }
    }

    [XmlElement(Order=11)]
    public string CaregiverLanguage
    {
        get
        {
            return this.caregiverLanguageField;
        }
        set
        {
            this.caregiverLanguageField = value;
        }
    }

    [XmlElement(Order=12)]
    public string CaregiverRelation
    {
        get
        {
            return this.caregiverRelationField;
        }
        set
        {
            this.caregiverRelationField = value;
        }
    }

    [XmlElement(Order=13)]
    public string TrackingVariable1
    {
        get
        {
            return this.trackingVariable1Field;
        }
        set
        {
            this.trackingVariable1Field = value;
        }
    }

    [XmlElement(Order=14)]
    public string TrackingVariable2
    {
        get
        {
            return this.trackingVariable2Field;
        }
        set
        {
            this.trackingVariable2Field = value;
        }
    }

    [XmlElement(Order=15)]
    public string TimeOfBirth
    {
        get
        {
            return this.timeOfBirthField;
        }
        set
        {
            this.timeOfBirthField = value;
        }
    }

    [XmlElement(Order=16)]
    public System.DateTime DeceasedDate
    {
        get
        {
            return this.deceasedDateField;
        }
        set
        {
            this.deceasedDateField = value;
        }
    }

    [XmlElement(Order=17)]
    public string NurseryType
    {
        get
        {
            return this.nurseryTypeField;
        }
        set
        {
            this.nurseryTypeField = value;
        }
    }

    [XmlElement(Order=18)]
    public string UniqueId
    {
        get
        {
            return this.uniqueIdField;
        }
        set
        {
            this.uniqueIdField = value;
        }
    }
}
