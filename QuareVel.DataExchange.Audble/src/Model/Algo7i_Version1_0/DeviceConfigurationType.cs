namespace QuareVel.DataExchange.Audble.Model.Algo7i_Version1_0 {
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.audio-vendor.example/audbleXml")]
    public class DeviceConfigurationType {
        
        private A7i_DeviceConfigurationType a7i_DeviceConfigurationField;
        
        public A7i_DeviceConfigurationType A7i_DeviceConfiguration {
            get {
                return this.a7i_DeviceConfigurationField;
            }
            set {
                this.a7i_DeviceConfigurationField = value;
            }
        }
    }
}
