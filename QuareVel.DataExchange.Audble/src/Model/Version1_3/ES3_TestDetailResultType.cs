namespace QuareVel.DataExchange.Audble.Model.Version1_3 {
    using System.Xml.Serialization;

    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public partial class ES3_TestDetailResultType {
        
        private byte versionField;
        
        private int screeningIdField;
        
        private ES3_LeftEarResultType eS3_LeftEarResultField;
        
        private ES3_RightEarResultType eS3_RightEarResultField;
        
        private bool sequentialField;
        
        private System.DateTime probeCalibrationDateField;
        
        private System.DateTime probeFirstUseDateField;
        
        private bool powerConnectedField;
        
        private bool usbConnectedField;
        
        private bool pcaConnectedField;
        
        private bool oaeConnectedField;
        
        private bool ataConnectedField;
        
        private System.DateTime calibrationStartField;
        
        private System.DateTime calibrationEndField;
        
        private System.DateTime screeningStartField;
        
        private System.DateTime screeningEndField;
        
        private System.DateTime totalStartField;
        
        private System.DateTime totalEndField;
        
        private ES3_TestDetailABRType testDetailABRField;
        
        private ES3_TestDetailDPType testDetailDPField;
        
        private ES3_TestDetailTEType testDetailTEField;
        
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
        public int ScreeningId {
            get {
                return this.screeningIdField;
            }
            set {
                this.screeningIdField = value;
            }
        }
        
        /// <remarks/>
        public ES3_LeftEarResultType ES3_LeftEarResult {
            get {
                return this.eS3_LeftEarResultField;
            }
            set {
                this.eS3_LeftEarResultField = value;
            }
        }
        
        /// <remarks/>
        public ES3_RightEarResultType ES3_RightEarResult {
            get {
                return this.eS3_RightEarResultField;
            }
            set {
                this.eS3_RightEarResultField = value;
            }
        }
        
        /// <remarks/>
        public bool Sequential {
            get {
                return this.sequentialField;
            }
            set {
                this.sequentialField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime ProbeCalibrationDate {
            get {
                return this.probeCalibrationDateField;
            }
            set {
                this.probeCalibrationDateField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime ProbeFirstUseDate {
            get {
                return this.probeFirstUseDateField;
            }
            set {
                this.probeFirstUseDateField = value;
            }
        }
        
        /// <remarks/>
        public bool PowerConnected {
            get {
                return this.powerConnectedField;
            }
            set {
                this.powerConnectedField = value;
            }
        }
        
        /// <remarks/>
        public bool UsbConnected {
            get {
                return this.usbConnectedField;
            }
            set {
                this.usbConnectedField = value;
            }
        }
        
        /// <remarks/>
        public bool PcaConnected {
            get {
                return this.pcaConnectedField;
            }
            set {
                this.pcaConnectedField = value;
            }
        }
        
        /// <remarks/>
        public bool OaeConnected {
            get {
                return this.oaeConnectedField;
            }
            set {
                this.oaeConnectedField = value;
            }
        }
        
        /// <remarks/>
        public bool AtaConnected {
            get {
                return this.ataConnectedField;
            }
            set {
                this.ataConnectedField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime CalibrationStart {
            get {
                return this.calibrationStartField;
            }
            set {
                this.calibrationStartField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime CalibrationEnd {
            get {
                return this.calibrationEndField;
            }
            set {
                this.calibrationEndField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime ScreeningStart {
            get {
                return this.screeningStartField;
            }
            set {
                this.screeningStartField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime ScreeningEnd {
            get {
                return this.screeningEndField;
            }
            set {
                this.screeningEndField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime TotalStart {
            get {
                return this.totalStartField;
            }
            set {
                this.totalStartField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime TotalEnd {
            get {
                return this.totalEndField;
            }
            set {
                this.totalEndField = value;
            }
        }
        
        /// <remarks/>
        public ES3_TestDetailABRType TestDetailABR {
            get {
                return this.testDetailABRField;
            }
            set {
                this.testDetailABRField = value;
            }
        }
        
        /// <remarks/>
        public ES3_TestDetailDPType TestDetailDP {
            get {
                return this.testDetailDPField;
            }
            set {
                this.testDetailDPField = value;
            }
        }
        
        /// <remarks/>
        public ES3_TestDetailTEType TestDetailTE {
            get {
                return this.testDetailTEField;
            }
            set {
                this.testDetailTEField = value;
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
