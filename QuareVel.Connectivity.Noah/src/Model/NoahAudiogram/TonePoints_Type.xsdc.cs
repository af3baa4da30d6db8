namespace QuareVel.Connectivity.Noah.Model.NoahAudiogram {

    
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1590.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.himsa.com/Measurement/Audiogram/502")]
    public class TonePoints_Type {
        
        private string stimulusFrequencyField;
        
        private decimal stimulusLevelField;
        
        private string maskingFrequencyField;
        
        private decimal maskingLevelField;
        
        private bool maskingLevelFieldSpecified;
        
        private PointStatus_Type tonePointStatusField;
        
        private AdditionalMasking_Type additionalMaskingPointField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string StimulusFrequency {
            get {
                return this.stimulusFrequencyField;
            }
            set {
                this.stimulusFrequencyField = value;
            }
        }
        
        public decimal StimulusLevel {
            get {
                return this.stimulusLevelField;
            }
            set {
                this.stimulusLevelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string MaskingFrequency {
            get {
                return this.maskingFrequencyField;
            }
            set {
                this.maskingFrequencyField = value;
            }
        }
        
        public decimal MaskingLevel {
            get {
                return this.maskingLevelField;
            }
            set {
                this.maskingLevelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaskingLevelSpecified {
            get {
                return this.maskingLevelFieldSpecified;
            }
            set {
                this.maskingLevelFieldSpecified = value;
            }
        }
        
        public PointStatus_Type TonePointStatus {
            get {
                return this.tonePointStatusField;
            }
            set {
                this.tonePointStatusField = value;
            }
        }
        
        public AdditionalMasking_Type AdditionalMaskingPoint {
            get {
                return this.additionalMaskingPointField;
            }
            set {
                this.additionalMaskingPointField = value;
            }
        }
    }
}
