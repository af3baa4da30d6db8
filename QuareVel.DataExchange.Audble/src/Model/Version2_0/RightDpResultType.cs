namespace QuareVel.DataExchange.Audble.Model.Version2_0;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.zalrorio.com/audbleXml")]
public class RightDpResultType
{

    private byte versionField;

    private string artifactsField;

    private string aUDXSerialField;

    private string audxTestIDField;

    private string printedField;

    private string protocolIDField;

    private string stabilityField;

    private string sweepsField;

    private string testOriginField;

    private string typeField;

    [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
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

    [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
    public string Artifacts
    {
        get
        {
            return this.artifactsField;
        }
        set
        {
            this.artifactsField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
    public string AUDXSerial
    {
        get
        {
            return this.aUDXSerialField;
        }
        set
        {
            this.aUDXSerialField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
    public string AudxTestID
    {
        get
        {
            return this.audxTestIDField;
        }
        set
        {
            this.audxTestIDField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
    public string Printed
    {
        get
        {
            return this.printedField;
        }
        set
        {
            this.printedField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
    public string ProtocolID
    {
        get
        {
            return this.protocolIDField;
        }
        set
        {
            this.protocolIDField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
    public string Stability
    {
        get
        {
            return this.stabilityField;
        }
        set
        {
            this.stabilityField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
    public string Sweeps
    {
        get
        {
            return this.sweepsField;
        }
        set
        {
            this.sweepsField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
    public string TestOrigin
    {
        get
        {
            return this.testOriginField;
        }
        set
        {
            this.testOriginField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string type
    {
        get
        {
            return this.typeField;
        }
        set
        {
            this.typeField = value;
        }
    }
}
