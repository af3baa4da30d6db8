namespace QuareVel.DataExchange.Audble.Model.Version2_0;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.zalrorio.com/audbleXml")]
public class ABaer_DPOAETestModelType
{

    private byte versionField;

    private LeftDpResultType left_Dp_ResultField;

    private RightDpResultType right_Dp_ResultField;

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
    public LeftDpResultType Left_Dp_Result
    {
        get
        {
            return this.left_Dp_ResultField;
        }
        set
        {
            this.left_Dp_ResultField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
    public RightDpResultType Right_Dp_Result
    {
        get
        {
            return this.right_Dp_ResultField;
        }
        set
        {
            this.right_Dp_ResultField = value;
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
