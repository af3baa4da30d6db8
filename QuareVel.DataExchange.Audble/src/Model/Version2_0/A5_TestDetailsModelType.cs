namespace QuareVel.DataExchange.Audble.Model.Version2_0;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
public class A5_TestDetailsModelType {
    
    private byte versionField;
    
    private string resultIdField;
    
    private ScreeningMethodType methodField;
    
    private ScreeningApplicationType applicationField;
    
    private string myogenicNoiseField;
    
    private string ambientNoiseField;
    
    private string impedance_vcField;
    
    private string impedance_ncField;
    
    private int blockCountField;
    
    private double durationField;
    
    private System.DateTime startTimeField;
    
    private float totalTestTimeField;
    
    private string screeningInterruptsField;
    
    private string rawDataField;
    
    private A5_LeftAbrDetailsType leftDetailsField;
    
    private A5_RightAbrDetailsType rightDetailsField;
    
    private string uniqueIdField;
    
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
    public string ResultId {
        get {
            return this.resultIdField;
        }
        set {
            this.resultIdField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public ScreeningMethodType Method {
        get {
            return this.methodField;
        }
        set {
            this.methodField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public ScreeningApplicationType Application {
        get {
            return this.applicationField;
        }
        set {
            this.applicationField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=4)]
    public string MyogenicNoise {
        get {
            return this.myogenicNoiseField;
        }
        set {
            this.myogenicNoiseField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=5)]
    public string AmbientNoise {
        get {
            return this.ambientNoiseField;
        }
        set {
            this.ambientNoiseField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=6)]
    public string Impedance_vc {
        get {
            return this.impedance_vcField;
        }
        set {
            this.impedance_vcField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=7)]
    public string Impedance_nc {
        get {
            return this.impedance_ncField;
        }
        set {
            this.impedance_ncField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=8)]
    public int BlockCount {
        get {
            return this.blockCountField;
        }
        set {
            this.blockCountField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=9)]
    public double Duration {
        get {
            return this.durationField;
        }
        set {
            this.durationField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=10)]
    public System.DateTime StartTime {
        get {
            return this.startTimeField;
        }
        set {
            this.startTimeField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=11)]
    public float TotalTestTime {
        get {
            return this.totalTestTimeField;
        }
        set {
            this.totalTestTimeField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=12)]
    public string ScreeningInterrupts {
        get {
            return this.screeningInterruptsField;
        }
        set {
            this.screeningInterruptsField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=13)]
    public string RawData {
        get {
            return this.rawDataField;
        }
        set {
            this.rawDataField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=14)]
    public A5_LeftAbrDetailsType LeftDetails {
        get {
            return this.leftDetailsField;
        }
        set {
            this.leftDetailsField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=15)]
    public A5_RightAbrDetailsType RightDetails {
        get {
            return this.rightDetailsField;
        }
        set {
            this.rightDetailsField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=16)]
    public string UniqueId {
        get {
            return this.uniqueIdField;
        }
        set {
            this.uniqueIdField = value;
        }
    }
}
