namespace QuareVel.DataExchange.Audble.Model.Version1_3 {
  
  
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
  public class ABaer_TEOAETestModelType {
    
    private byte versionField;
    
    private LeftTeResultType left_Te_ResultField;
    
    private RightTeResultType right_Te_ResultField;
    
    private string uniqueIdField;
    
    public byte version {
      get {
        return this.versionField;
      }
      set {
        this.versionField = value;
      }
    }
    
    public LeftTeResultType Left_Te_Result {
      get {
        return this.left_Te_ResultField;
      }
      set {
        this.left_Te_ResultField = value;
      }
    }
    
    public RightTeResultType Right_Te_Result {
      get {
        return this.right_Te_ResultField;
      }
      set {
        this.right_Te_ResultField = value;
      }
    }
    
    public string UniqueId {
      get {
        return this.uniqueIdField;
      }
      set {
        this.uniqueIdField = value;
      }
    }
  }
  
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
  public class LeftTeResultType {
    
    private byte versionField;
    
    private string artifactsField;
    
    private string aUDXSerialField;
    
    private string audxTestIDField;
    
    private bool printedField;

    private string protocolIDField;
    
    private string stabilityField;
    
    private string sweepsField;
    
    private bool testOriginField;
    
    private string typeField;
    
    public byte version {
      get {
        return this.versionField;
      }
      set {
        this.versionField = value;
      }
    }
    
    public string Artifacts {
      get {
        return this.artifactsField;
      }
      set {
        this.artifactsField = value;
      }
    }
    
    public string AUDXSerial {
      get {
        return this.aUDXSerialField;
      }
      set {
        this.aUDXSerialField = value;
      }
    }
    
    public string AudxTestID {
      get {
        return this.audxTestIDField;
      }
      set {
        this.audxTestIDField = value;
      }
    }
    
    public bool Printed {
      get {
        return this.printedField;
      }
      set {
        this.printedField = value;
      }
    }
    
    public string ProtocolID {
      get {
        return this.protocolIDField;
      }
      set {
        this.protocolIDField = value;
      }
    }
    
    public string Stability {
      get {
        return this.stabilityField;
      }
      set {
        this.stabilityField = value;
      }
    }
    
    public string Sweeps {
      get {
        return this.sweepsField;
      }
      set {
        this.sweepsField = value;
      }
    }
    
    public bool TestOrigin {
      get {
        return this.testOriginField;
      }
      set {
        this.testOriginField = value;
      }
    }
    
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

  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
  public class RightTeResultType {
    
    private byte versionField;
    
    private string artifactsField;
    
    private string aUDXSerialField;
    
    private string audxTestIDField;
    
    private bool printedField;
    
    private string protocolIDField;
    
    private string stabilityField;
    
    private string sweepsField;

    private bool testOriginField;
    
    private string typeField;
    
    public byte version {
      get {
        return this.versionField;
      }
      set {
        this.versionField = value;
      }
    }
    
    public string Artifacts {
      get {
        return this.artifactsField;
      }
      set {
        this.artifactsField = value;
      }
    }
    
    public string AUDXSerial {
      get {
        return this.aUDXSerialField;
      }
      set {
        this.aUDXSerialField = value;
      }
    }
    
    public string AudxTestID {
      get {
        return this.audxTestIDField;
      }
      set {
        this.audxTestIDField = value;
      }
    }
    
    public bool Printed {
      get {
        return this.printedField;
      }
      set {
        this.printedField = value;
      }
    }
    
    public string ProtocolID {
      get {
        return this.protocolIDField;
      }
      set {
        this.protocolIDField = value;
      }
    }
    
    public string Stability {
      get {
        return this.stabilityField;
      }
      set {
        this.stabilityField = value;
      }
    }
    
    public string Sweeps {
      get {
        return this.sweepsField;
      }
      set {
        this.sweepsField = value;
      }
    }
    
    public bool TestOrigin {
      get {
        return this.testOriginField;
      }
      set {
        this.testOriginField = value;
      }
    }
    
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
}
