namespace QuareVel.DataExchange.Audble.Model.Version2_0;

using System.Xml.Serialization;


[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
public class A5PatientExtensionType
{

    private byte versionField;

    private string userText1Field;

    private string userText2Field;

    private string userText3Field;

    private string userText4Field;

    private string userText5Field;

    private System.DateTime userDate1Field;

    private System.DateTime userDate2Field;

    private System.DateTime userDate3Field;

    private System.DateTime userDate4Field;

    private System.DateTime userDate5Field;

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

    [XmlElement(Order=2)]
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

    [XmlElement(Order=3)]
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

    [XmlElement(Order=4)]
    public string UserText4
    {
        get
        {
            return this.userText4Field;
        }
        set
        {
            this.userText4Field = value;
        }
    }

    [XmlElement(Order=5)]
    public string UserText5
    {
        get
        {
            return this.userText5Field;
        }
        set
        {
            this.userText5Field = value;
        }
    }

    [XmlElement(Order=6)]
    public System.DateTime UserDate1
    {
        get
        {
            return this.userDate1Field;
        }
        set
        {
            this.userDate1Field = value;
        }
    }

    [XmlElement(Order=7)]
    public System.DateTime UserDate2
    {
        get
        {
            return this.userDate2Field;
        }
        set
        {
            this.userDate2Field = value;
        }
    }

    [XmlElement(Order=8)]
    public System.DateTime UserDate3
    {
        get
        {
            return this.userDate3Field;
        }
        set
        {
            this.userDate3Field = value;
        }
    }

    [XmlElement(Order=9)]
    public System.DateTime UserDate4
    {
        get
        {
            return this.userDate4Field;
        }
        set
        {
            this.userDate4Field = value;
        }
    }

    [XmlElement(Order=10)]
    public System.DateTime UserDate5
    {
        get
        {
            return this.userDate5Field;
        }
        set
        {
            this.userDate5Field = value;
        }
    }

    [XmlElement(Order=11)]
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
