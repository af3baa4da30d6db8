namespace QuareVel.DataExchange.Audble.Model.Version1_4 {
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public class ESII_DPOAEModelType {
        private byte versionField;
        
        private ESII_RightDpTestDataType rightEarDataField;
        
        private ESII_LeftDpTestDataType leftEarDataField;
        
        private string uniqueIdField;

        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }

        public ESII_RightDpTestDataType RightEarData {
            get {
                return this.rightEarDataField;
            }
            set {
                this.rightEarDataField = value;
            }
        }

        public ESII_LeftDpTestDataType LeftEarData {
            get {
                return this.leftEarDataField;
            }
            set {
                this.leftEarDataField = value;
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
}
