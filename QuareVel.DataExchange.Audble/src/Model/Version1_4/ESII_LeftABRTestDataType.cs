namespace QuareVel.DataExchange.Audble.Model.Version1_4 {
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public class ESII_LeftABRTestDataType {
        private byte versionField;
        
        private string qCountersField;
        
        private ushort frameCounterField;
        
        private ushort badFramesField;
        
        private ushort instFramesField;
        
        private byte masterVolField;
        
        private byte peakMaxField;
        
        private byte bestClassField;
        
        private string impedancesField;
        
        private byte critMaxField;
        
        private byte relativeTimeField;
        
        private byte abrStimLevelField;
        
        private byte abrCouplerField;
        
        private ProbeTypeType probeTypeField;
        
        private ushort abrVersionField;
        
        private sbyte waveExpField;
        
        private string waveDataField;
        
        private string esPeaksField;
        
        private string typeField;

        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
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

        public ushort FrameCounter {
            get {
                return this.frameCounterField;
            }
            set {
                this.frameCounterField = value;
            }
        }

        public ushort BadFrames {
            get {
                return this.badFramesField;
            }
            set {
                this.badFramesField = value;
            }
        }

        public ushort InstFrames {
            get {
                return this.instFramesField;
            }
            set {
                this.instFramesField = value;
            }
        }

        public byte MasterVol {
            get {
                return this.masterVolField;
            }
            set {
                this.masterVolField = value;
            }
        }

        public byte PeakMax {
            get {
                return this.peakMaxField;
            }
            set {
                this.peakMaxField = value;
            }
        }

        public byte BestClass {
            get {
                return this.bestClassField;
            }
            set {
                this.bestClassField = value;
            }
        }

        public string Impedances {
            get {
                return this.impedancesField;
            }
            set {
                this.impedancesField = value;
            }
        }

        public byte CritMax {
            get {
                return this.critMaxField;
            }
            set {
                this.critMaxField = value;
            }
        }

        public byte RelativeTime {
            get {
                return this.relativeTimeField;
            }
            set {
                this.relativeTimeField = value;
            }
        }

        public byte AbrStimLevel {
            get {
                return this.abrStimLevelField;
            }
            set {
                this.abrStimLevelField = value;
            }
        }

        public byte AbrCoupler {
            get {
                return this.abrCouplerField;
            }
            set {
                this.abrCouplerField = value;
            }
        }

        public ProbeTypeType ProbeType {
            get {
                return this.probeTypeField;
            }
            set {
                this.probeTypeField = value;
            }
        }

        public ushort AbrVersion {
            get {
                return this.abrVersionField;
            }
            set {
                this.abrVersionField = value;
            }
        }

        public sbyte WaveExp {
            get {
                return this.waveExpField;
            }
            set {
                this.waveExpField = value;
            }
        }

        public string WaveData {
            get {
                return this.waveDataField;
            }
            set {
                this.waveDataField = value;
            }
        }

        public string EsPeaks {
            get {
                return this.esPeaksField;
            }
            set {
                this.esPeaksField = value;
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
