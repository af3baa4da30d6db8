namespace QuareVel.DataExchange.Audble.Model.Version1_4 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public class DpResultEnumType {
        private DpResultEnumId idField;

        private DpResultEnumValue valueField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public DpResultEnumId id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }

        [System.Xml.Serialization.XmlTextAttribute()]
        public DpResultEnumValue Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
}
