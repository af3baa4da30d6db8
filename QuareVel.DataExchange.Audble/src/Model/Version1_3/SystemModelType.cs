using System.Xml.Serialization;

namespace QuareVel.DataExchange.Audble.Model.Version1_3;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
public class SystemModelType {
    
    private byte versionField;
    
    private string firmwareVersionField;
    
    private string softwareVersionField;
    
    private string hardwareVersionField;
    
    private byte hardwareTypeField;
    
    private byte compatibleHardwareTypeField;
    
    private string hardwareSerialNumberField;
    
    private System.DateTime manufacturingDateField;
    
    private string uniqueIdField;
    
    public byte version {
        get {
            return this.versionField;
        }
        set {
            this.versionField = value;
        }
    }
    
    public string FirmwareVersion {
        get {
            return this.firmwareVersionField;
        }
        set {
            this.firmwareVersionField = value;
        }
    }
    
    public string SoftwareVersion {
        get {
            return this.softwareVersionField;
        }
        set {
            this.softwareVersionField = value;
        }
    }
    
    public string HardwareVersion {
        get {
            return this.hardwareVersionField;
        }
        set {
            this.hardwareVersionField = value;
        }
    }
    
    public byte HardwareType {
        get {
            return this.hardwareTypeField;
        }
        set {
            this.hardwareTypeField = value;
        }
    }
    
    public byte CompatibleHardwareType {
        get {
            return this.compatibleHardwareTypeField;
        }
        set {
            this.compatibleHardwareTypeField = value;
        }
    }
    
    public string HardwareSerialNumber {
        get {
            return this.hardwareSerialNumberField;
        }
        set {
            this.hardwareSerialNumberField = value;
        }
    }
    
    public System.DateTime ManufacturingDate {
        get {
            return this.manufacturingDateField;
        }
        set {
            this.manufacturingDateField = value;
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
