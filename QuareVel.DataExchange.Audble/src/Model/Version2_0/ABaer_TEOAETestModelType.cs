namespace QuareVel.DataExchange.Audble.Model.Version2_0;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.zalrorio.com/audbleXml")]
public class ABaer_TEOAETestModelType
{

    private byte versionField;

    private LeftTeResultType left_Te_ResultField;

    private RightTeResultType right_Te_ResultField;

    private string uniqueIdField;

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
    public LeftTeResultType Left_Te_Result
    {
        get
        {
            return this.left_Te_ResultField;
        }
        set
        {
            this.left_Te_ResultField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
    public RightTeResultType Right_Te_Result
    {
        get
        {
            return this.right_Te_ResultField;
        }
        set
        {
            this.right_Te_ResultField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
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
