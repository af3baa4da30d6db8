// The right-ear counterpart of A5_LeftAbrDetailsType.
namespace QuareVel.DataExchange.Audble.Model.Version2_0;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
public class A5_RightAbrDetailsType {
    
    private byte versionField;
    
    private string detailsIdField;
    
    private EarType testedEarField;
    
    private RightTestResultType resultField;
    
    private EarScreeningStateType fullResultField;
    
    private int sweepsField;
    
    private int sweepsRejectedField;
    
    private int lrField;
    
    private int templateShiftField;
    
    private string binoRanField;
    
    private string aBRSummaryDataField;
    
    private string likehoodRatioHistoryField;
    
    private short likehoodRatioHistoryCountField;
    
    private string typeField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public byte version {
        get {
            return this.versionField;
        }
        set {
            this.versionField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public string DetailsId {
        get {
            return this.detailsIdField;
        }
        set {
            this.detailsIdField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public EarType TestedEar {
        get {
            return this.testedEarField;
        }
        set {
            this.testedEarField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public RightTestResultType Result {
        get {
            return this.resultField;
        }
        set {
            this.resultField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=4)]
    public EarScreeningStateType FullResult {
        get {
            return this.fullResultField;
        }
        set {
            this.fullResultField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=5)]
    public int Sweeps {
        get {
            return this.sweepsField;
        }
        set {
            this.sweepsField = value;
        }
    }
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=6)]
    public int SweepsRejected {
        get {
            return this.sweepsRejectedField;
        }
        set {
            this.sweepsRejectedField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=7)]
    public int LR {
        get {
            return this.lrField;
        }
        set {
            this.lrField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=8)]
    public int TemplateShift {
        get {
            return this.templateShiftField;
        }
        set {
            this.templateShiftField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=9)]
    public string BinoRan {
        get {
            return this.binoRanField;
        }
        set {
            this.binoRanField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=10)]
    public string ABRSummaryData {
        get {
            return this.aBRSummaryDataField;
        }
        set {
            this.aBRSummaryDataField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=11)]
    public string LikehoodRatioHistory {
        get {
            return this.likehoodRatioHistoryField;
        }
        set {
            this.likehoodRatioHistoryField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=12)]
    public short LikehoodRatioHistoryCount {
        get {
            return this.likehoodRatioHistoryCountField;
        }
        set {
            this.likehoodRatioHistoryCountField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string type {
        get {
            return this.typeField;
        }
        set {
            this.typeField = value;
        }
    }
}
