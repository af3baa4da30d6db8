namespace QuareVel.DataExchange.Audble.Model.Version1_3 {
    using System.Xml.Serialization;

    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public partial class ASII_DPOAEDiagModelType {
        
        private byte versionField;
        
        private ASII_RightDpDiagTestDataType rightEarDataField;
        
        private ASII_LeftDpDiagTestDataType leftEarDataField;
        
        private string uniqueIdField;
        
        /// <remarks/>
        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        /// <remarks/>
        public ASII_RightDpDiagTestDataType RightEarData {
            get {
                return this.rightEarDataField;
            }
            set {
                this.rightEarDataField = value;
            }
        }
        
        /// <remarks/>
        public ASII_LeftDpDiagTestDataType LeftEarData {
            get {
                return this.leftEarDataField;
            }
            set {
                this.leftEarDataField = value;
            }
        }
        
        /// <remarks/>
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
