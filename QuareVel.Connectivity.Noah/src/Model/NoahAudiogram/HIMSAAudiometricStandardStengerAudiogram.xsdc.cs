namespace QuareVel.Connectivity.Noah.Model.NoahAudiogram {

    
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1590.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.himsa.com/Measurement/Audiogram/502")]
    public class HIMSAAudiometricStandardStengerAudiogram {
        
        private AudioMetricMeasurementConditions_Type audMeasurementConditionsField;
        
        private TonePoints_Type[] stengerPointsField;

        public AudioMetricMeasurementConditions_Type AudMeasurementConditions {
            get {
                return this.audMeasurementConditionsField;
            }
            set {
                this.audMeasurementConditionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("StengerPoints")]
        public TonePoints_Type[] StengerPoints {
            get {
                return this.stengerPointsField;
            }
            set {
                this.stengerPointsField = value;
            }
        }
    }
}
