namespace QuareVel.DataExchange.Audble.Model.Version1_3 {
    using System.Xml.Serialization;

    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public partial class ES3_TestDetailDPType {
        
        private byte versionField;
        
        private string calLevelField;
        
        private string calProgField;
        
        private string calResponseField;
        
        private DpResultEnumType overallResultField;
        
        private int volumeGainField;
        
        private int calResultField;
        
        private int leakSkipFlagField;
        
        private ES3_TestDetailDPFrequencyType[] dPFreqResultListField;
        
        private string typeField;
        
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
        public string CalLevel {
            get {
                return this.calLevelField;
            }
            set {
                this.calLevelField = value;
            }
        }
        
        /// <remarks/>
        public string CalProg {
            get {
                return this.calProgField;
            }
            set {
                this.calProgField = value;
            }
        }
        
        /// <remarks/>
        public string CalResponse {
            get {
                return this.calResponseField;
            }
            set {
                this.calResponseField = value;
            }
        }
        
        /// <remarks/>
        public DpResultEnumType OverallResult {
            get {
                return this.overallResultField;
            }
            set {
                this.overallResultField = value;
            }
        }
        
        /// <remarks/>
        public int VolumeGain {
            get {
                return this.volumeGainField;
            }
            set {
                this.volumeGainField = value;
            }
        }
        
        /// <remarks/>
        public int CalResult {
            get {
                return this.calResultField;
            }
            set {
                this.calResultField = value;
            }
        }
        
        /// <remarks/>
        public int LeakSkipFlag {
            get {
                return this.leakSkipFlagField;
            }
            set {
                this.leakSkipFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("ES3_TestDetailDPFrequency", IsNullable=false)]
        public ES3_TestDetailDPFrequencyType[] DPFreqResultList {
            get {
                return this.dPFreqResultListField;
            }
            set {
                this.dPFreqResultListField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
    }
}
