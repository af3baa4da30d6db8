namespace QuareVel.DataExchange.Audble.Model.Version2_0;

using System.Xml.Serialization;


[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
public class ABaer_PatientModelType
{

    private byte versionField;

    private string heightField;

    private string weightField;

    private string handednessField;

    private string historyField;

    private string userNumberField;

    private System.DateTime userDateField;

    private bool userLogicalField;

    private string userMemoField;

    private string userText1Field;

    private string userText2Field;

    private string userText3Field;

    private string statusField;

    private string riskFactorsField;

    private string memoCombo1Field;

    private string memoCombo2Field;

    private string textCombo1Field;

    private string textCombo2Field;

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
    public string Height
    {
        get
        {
            return this.heightField;
        }
        set
        {
            this.heightField = value;
        }
    }

    [XmlElement(Order=2)]
    public string Weight
    {
        get
        {
            return this.weightField;
        }
        set
        {
            this.weightField = value;
        }
    }

    [XmlElement(Order=3)]
    public string Handedness
    {
        get
        {
            return this.handednessField;
        }
        set
        {
            this.handednessField = value;
        }
    }

    [XmlElement(Order=4)]
    public string History
    {
        get
        {
            return this.historyField;
        }
        set
        {
            this.historyField = value;
        }
    }

    [XmlElement(Order=5)]
    public string UserNumber
    {
        get
        {
            return this.userNumberField;
        }
        set
        {
            this.userNumberField = value;
        }
    }

    [XmlElement(Order=6)]
    public System.DateTime UserDate
    {
        get
        {
            return this.userDateField;
        }
        set
        {
            this.userDateField = value;
        }
    }

    [XmlElement(Order=7)]
    public bool UserLogical
    {
        get
        {
            return this.userLogicalField;
        }
        set
        {
            this.userLogicalField = value;
        }
    }

    [XmlElement(Order=8)]
    public string UserMemo
    {
        get
        {
            return this.userMemoField;
        }
        set
        {
            this.userMemoField = value;
        }
    }

    [XmlElement(Order=9)]
    public string UserText1
    {
        get
        {
            return this.userText1Field;
        }
        set
        {
            this.userText1Field = value;
        }
    }

    [XmlElement(Order=10)]
    public string UserText2
    {
        get
        {
            return this.userText2Field;
        }
        set
        {
            this.userText2Field = value;
        }
    }

    [XmlElement(Order=11)]
    public string UserText3
    {
        get
        {
            return this.userText3Field;
        }
        set
        {
            this.userText3Field = value;
        }
    }

    [XmlElement(Order=12)]
    public string Status
    {
        get
        {
            return this.statusField;
        }
        set
        {
            this.statusField = value;
        }
    }

    [XmlElement(Order=13)]
    public string RiskFactors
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

    [XmlElement(Order=14)]
    public string MemoCombo1
    {
        get
        {
            return this.memoCombo1Field;
        }
        set
        {
            this.memoCombo1Field = value;
        }
    }

    [XmlElement(Order=15)]
    public string MemoCombo2
    {
        get
        {
            return this.memoCombo2Field;
        }
        set
        {
            this.memoCombo2Field = value;
        }
    }

    [XmlElement(Order=16)]
    public string TextCombo1
    {
        get
        {
            return this.textCombo1Field;
        }
        set
        {
            this.textCombo1Field = value;
        }
    }

    [XmlElement(Order=17)]
    public string TextCombo2
    {
        get
        {
            return this.textCombo2Field;
        }
        set
        {
            this.textCombo2Field = value;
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
