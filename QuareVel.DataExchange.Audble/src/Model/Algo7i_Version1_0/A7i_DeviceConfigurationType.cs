namespace QuareVel.DataExchange.Audble.Model.Algo7i_Version1_0 {
    using System.Xml.Serialization;
 
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.audio-vendor.example/audbleXml")]
    public class A7i_DeviceConfigurationType {
        
        private byte versionField;
        
        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
    }
    
}
