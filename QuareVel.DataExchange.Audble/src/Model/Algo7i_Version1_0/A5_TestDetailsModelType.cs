namespace QuareVel.DataExchange.Audble.Model.Algo7i_Version1_0 {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.audio-vendor.example/audbleXml")]
    public class A5_TestDetailsModelType {
        
        private byte versionField;
        
        private string resultIdField;
        
        private ScreeningMethodType methodField;
        
        private ScreeningApplicationType applicationField;
        
        private string myogenicNoiseField;
        
        private string ambientNoiseField;
        
        private string impedance_vcField;
        
        private string impedance_ncField;
        
        private string impedance_baField;
        
        private int blockCountField;
        
        private double durationField;
        
        private System.DateTime startTimeField;
        
        private float totalTestTimeField;
        
        private string screeningInterruptsField;
        
        private string rawDataField;
        
        private A5_LeftAbrDetailsType leftDetailsField;
        
        private A5_RightAbrDetailsType rightDetailsField;
        
        private string uniqueIdField;
        
        private NotchFilterTypeType notchFilterField;
        
        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        public string ResultId {
            get {
                return this.resultIdField;
            }
            set {
                this.resultIdField = value;
            }
        }
        
        public ScreeningMethodType Method {
            get {
                return this.methodField;
            }
            set {
                this.methodField = value;
            }
        }
        
        public ScreeningApplicationType Application {
            get {
                return this.applicationField;
            }
            set {
                this.applicationField = value;
            }
        }
        
        public string MyogenicNoise {
            get {
                return this.myogenicNoiseField;
            }
            set {
                this.myogenicNoiseField = value;
            }
        }
        
        public string AmbientNoise {
            get {
                return this.ambientNoiseField;
            }
            set {
                this.ambientNoiseField = value;
            }
        }
        
        public string Impedance_vc {
            get {
                return this.impedance_vcField;
            }
            set {
                this.impedance_vcField = value;
            }
        }
        
        public string Impedance_nc {
            get {
                return this.impedance_ncField;
            }
            set {
                this.impedance_ncField = value;
            }
        }
        
        public string Impedance_ba {
            get {
                return this.impedance_baField;
            }
            set {
                this.impedance_baField = value;
            }
        }
        
        public int BlockCount {
            get {
                return this.blockCountField;
            }
            set {
                this.blockCountField = value;
            }
        }
        
        public double Duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
            }
        }
        
        public System.DateTime StartTime {
            get {
                return this.startTimeField;
            }
            set {
                this.startTimeField = value;
            }
        }
        
        public float TotalTestTime {
            get {
                return this.totalTestTimeField;
            }
            set {
                this.totalTestTimeField = value;
            }
        }
        
        public string ScreeningInterrupts {
            get {
                return this.screeningInterruptsField;
            }
            set {
                this.screeningInterruptsField = value;
            }
        }
        
        public string RawData {
            get {
                return this.rawDataField;
            }
            set {
                this.rawDataField = value;
            }
        }
        
        public A5_LeftAbrDetailsType LeftDetails {
            get {
                return this.leftDetailsField;
            }
            set {
                this.leftDetailsField = value;
            }
        }
        
        public A5_RightAbrDetailsType RightDetails {
            get {
                return this.rightDetailsField;
            }
            set {
                this.rightDetailsField = value;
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
        
        public NotchFilterTypeType NotchFilter {
            get {
                return this.notchFilterField;
            }
            set {
                this.notchFilterField = value;
            }
        }
    }
}
