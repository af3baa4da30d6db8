namespace QuareVel.DataExchange.Audble.Model.Version2_0;

using System.Xml.Serialization;


[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
public class ES3_PatientExtensionModelType
{

    private byte versionField;

    private bool onWorklistField;

    private long patientKeyField;

    private string customField1Field;

    private string customField2Field;

    private string customField3Field;

    private string customField4Field;

    private bool readOnlyField;

    private string lastModifiedByUserField;

    private System.DateTime lastModifiedDateField;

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
    public bool OnWorklist
    {
        get
        {
            return this.onWorklistField;
        }
        set
        {
            this.onWorklistField = value;
        }
    }

    [XmlElement(Order=2)]
    public long PatientKey
    {
        get
        {
            return this.patientKeyField;
        }
        set
        {
            this.patientKeyField = value;
        }
    }

    [XmlElement(Order=3)]
    public string CustomField1
    {
        get
        {
            return this.customField1Field;
        }
        set
        {
            this.customField1Field = value;
        }
    }

    [XmlElement(Order=4)]
    public string CustomField2
    {
        get
        {
            return this.customField2Field;
        }
        set
        {
            this.customField2Field = value;
        }
    }

    [XmlElement(Order=5)]
    public string CustomField3
    {
        get
        {
            return this.customField3Field;
        }
        set
        {
            this.customField3Field = value;
        }
    }

    [XmlElement(Order=6)]
    public string CustomField4
    {
        get
        {
            return this.customField4Field;
        }
        set
        {
            this.customField4Field = value;
        }
    }

    [XmlElement(Order=7)]
    public bool ReadOnly
    {
        get
        {
            return this.readOnlyField;
        }
        set
        {
            this.readOnlyField = value;
        }
    }

    [XmlElement(Order=8)]
    public string LastModifiedByUser
    {
        get
        {
            return this.lastModifiedByUserField;
        }
        set
        {
            this.lastModifiedByUserField = value;
        }
    }

    [XmlElement(Order=9)]
    public System.DateTime LastModifiedDate
    {
        get
        {
            return this.lastModifiedDateField;
        }
        set
        {
            this.lastModifiedDateField = value;
        }
    }

    [XmlElement(Order=10)]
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
