namespace QuareVel.DataExchange.Audble.Model.Algo7i_Version1_0 {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.audio-vendor.example/audbleXml")]
    public class LeftTestResultType {
        
        private LeftTestResultId idField;
        
        private LeftTestResultValue valueField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public LeftTestResultId id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public LeftTestResultValue Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
}
