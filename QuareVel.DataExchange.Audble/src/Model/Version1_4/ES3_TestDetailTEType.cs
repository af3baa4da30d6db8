namespace QuareVel.DataExchange.Audble.Model.Version1_4 {
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public class ES3_TestDetailTEType {
        private byte versionField;
        
        private int frameCounterField;
        
        private int badFramesField;
        
        private int instableFramesField;
        
        private int volumeGainField;
        
        private string qCountersField;
        
        private int evalStartField;
        
        private int bestClassField;
        
        private int criteriaField;
        
        private int peakMaxField;
        
        private string teoaeProgressField;
        
        private string percentArtifactsField;
        
        private string percentNoiseField;
        
        private string graphDataField;
        
        private string markerDataField;
        
        private string calLevelField;
        
        private string stabilityField;
        
        private int scoreNumeratorField;
        
        private int scoreDenominatorField;
        
        private int lowerThresholdField;
        
        private int upperThresholdField;
        
        private string typeField;

        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }

        public int FrameCounter {
            get {
                return this.frameCounterField;
            }
            set {
                this.frameCounterField = value;
            }
        }

        public int BadFrames {
            get {
                return this.badFramesField;
            }
            set {
                this.badFramesField = value;
            }
        }

        public int InstableFrames {
            get {
                return this.instableFramesField;
            }
            set {
                this.instableFramesField = value;
            }
        }

        public int VolumeGain {
            get {
                return this.volumeGainField;
            }
            set {
                this.volumeGainField = value;
            }
        }

        public string QCounters {
            get {
                return this.qCountersField;
            }
            set {
                this.qCountersField = value;
            }
        }

        public int EvalStart {
            get {
                return this.evalStartField;
            }
            set {
                this.evalStartField = value;
            }
        }

        public int BestClass {
            get {
                return this.bestClassField;
            }
            set {
                this.bestClassField = value;
            }
        }

        public int Criteria {
            get {
                return this.criteriaField;
            }
            set {
                this.criteriaField = value;
            }
        }

        public int PeakMax {
            get {
                return this.peakMaxField;
            }
            set {
                this.peakMaxField = value;
            }
        }

        public string TeoaeProgress {
            get {
                return this.teoaeProgressField;
            }
            set {
                this.teoaeProgressField = value;
            }
        }

        public string PercentArtifacts {
            get {
                return this.percentArtifactsField;
            }
            set {
                this.percentArtifactsField = value;
            }
        }

        public string PercentNoise {
            get {
                return this.percentNoiseField;
            }
            set {
                this.percentNoiseField = value;
            }
        }

        public string GraphData {
            get {
                return this.graphDataField;
            }
            set {
                this.graphDataField = value;
            }
        }

        public string MarkerData {
            get {
                return this.markerDataField;
            }
            set {
                this.markerDataField = value;
            }
        }

        public string CalLevel {
            get {
                return this.calLevelField;
            }
            set {
                this.calLevelField = value;
            }
        }

        public string Stability {
            get {
                return this.stabilityField;
            }
            set {
                this.stabilityField = value;
            }
        }

        public int ScoreNumerator {
            get {
                return this.scoreNumeratorField;
            }
            set {
                this.scoreNumeratorField = value;
            }
        }

        public int ScoreDenominator {
            get {
                return this.scoreDenominatorField;
            }
            set {
                this.scoreDenominatorField = value;
            }
        }

        public int LowerThreshold {
            get {
                return this.lowerThresholdField;
            }
            set {
                this.lowerThresholdField = value;
            }
        }

        public int UpperThreshold {
            get {
                return this.upperThresholdField;
            }
            set {
                this.upperThresholdField = value;
            }
        }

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
