namespace QuareVel.DataExchange.Audble.Model.Version1_3 {
    using System.Xml.Serialization;

    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public partial class ES3_TestDetailABRType {
        
        private byte versionField;
        
        private int frameCounterField;
        
        private int badFramesField;
        
        private int instableFramesField;
        
        private int volumeGainField;
        
        private string qCountersField;
        
        private int peakMaximumField;
        
        private int criticalMaximumField;
        
        private int bestClassField;
        
        private string esPeaksField;
        
        private string pcaImpedanceVcField;
        
        private string pcaImpedanceNcField;
        
        private string progressTimeField;
        
        private string abrProgressField;
        
        private string abrMyogenicNoiseField;
        
        private string ambientNoiseLevelField;
        
        private string graphDataField;
        
        private string calLevelField;
        
        private string calCanalField;
        
        private ES3_AabrStimulusLevelEnumType stimLevelField;
        
        private ABRStimulusTypeEnumType stimTypeField;
        
        private NotchFilterTypeType notchFilterField;
        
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
        public int FrameCounter {
            get {
                return this.frameCounterField;
            }
            set {
                this.frameCounterField = value;
            }
        }
        
        /// <remarks/>
        public int BadFrames {
            get {
                return this.badFramesField;
            }
            set {
                this.badFramesField = value;
            }
        }
        
        /// <remarks/>
        public int InstableFrames {
            get {
                return this.instableFramesField;
            }
            set {
                this.instableFramesField = value;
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
        public string QCounters {
            get {
                return this.qCountersField;
            }
            set {
                this.qCountersField = value;
            }
        }
        
        /// <remarks/>
        public int PeakMaximum {
            get {
                return this.peakMaximumField;
            }
            set {
                this.peakMaximumField = value;
            }
        }
        
        /// <remarks/>
        public int CriticalMaximum {
            get {
                return this.criticalMaximumField;
            }
            set {
                this.criticalMaximumField = value;
            }
        }
        
        /// <remarks/>
        public int BestClass {
            get {
                return this.bestClassField;
            }
            set {
                this.bestClassField = value;
            }
        }
        
        /// <remarks/>
        public string EsPeaks {
            get {
                return this.esPeaksField;
            }
            set {
                this.esPeaksField = value;
            }
        }
        
        /// <remarks/>
        public string PcaImpedanceVc {
            get {
                return this.pcaImpedanceVcField;
            }
            set {
                this.pcaImpedanceVcField = value;
            }
        }
        
        /// <remarks/>
        public string PcaImpedanceNc {
            get {
                return this.pcaImpedanceNcField;
            }
            set {
                this.pcaImpedanceNcField = value;
            }
        }
        
        /// <remarks/>
        public string ProgressTime {
            get {
                return this.progressTimeField;
            }
            set {
                this.progressTimeField = value;
            }
        }
        
        /// <remarks/>
        public string AbrProgress {
            get {
                return this.abrProgressField;
            }
            set {
                this.abrProgressField = value;
            }
        }
        
        /// <remarks/>
        public string AbrMyogenicNoise {
            get {
                return this.abrMyogenicNoiseField;
            }
            set {
                this.abrMyogenicNoiseField = value;
            }
        }
        
        /// <remarks/>
        public string AmbientNoiseLevel {
            get {
                return this.ambientNoiseLevelField;
            }
            set {
                this.ambientNoiseLevelField = value;
            }
        }
        
        /// <remarks/>
        public string GraphData {
            get {
                return this.graphDataField;
            }
            set {
                this.graphDataField = value;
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
        public string CalCanal {
            get {
                return this.calCanalField;
            }
            set {
                this.calCanalField = value;
            }
        }
        
        /// <remarks/>
        public ES3_AabrStimulusLevelEnumType StimLevel {
            get {
                return this.stimLevelField;
            }
            set {
                this.stimLevelField = value;
            }
        }
        
        /// <remarks/>
        public ABRStimulusTypeEnumType StimType {
            get {
                return this.stimTypeField;
            }
            set {
                this.stimTypeField = value;
            }
        }
        
        /// <remarks/>
        public NotchFilterTypeType NotchFilter {
            get {
                return this.notchFilterField;
            }
            set {
                this.notchFilterField = value;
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
