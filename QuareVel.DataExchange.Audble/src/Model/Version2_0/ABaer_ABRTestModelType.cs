namespace QuareVel.DataExchange.Audble.Model.Version2_0 {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public class ABaer_ABRTestModelType {
        
        private byte versionField;
        
        private LeftAbrResultType left_Abr_ResultField;
        
        private RightAbrResultType right_Abr_ResultField;
        
        private string uniqueIdField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public LeftAbrResultType Left_Abr_Result {
            get {
                return this.left_Abr_ResultField;
            }
            set {
                this.left_Abr_ResultField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public RightAbrResultType Right_Abr_Result {
            get {
                return this.right_Abr_ResultField;
            }
            set {
                this.right_Abr_ResultField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string UniqueId {
            get {
                return this.uniqueIdField;
            }
            set {
                this.uniqueIdField = value;
            }
        }
    }
}
