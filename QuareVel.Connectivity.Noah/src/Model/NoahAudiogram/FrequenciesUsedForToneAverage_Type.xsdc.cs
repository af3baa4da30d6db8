namespace QuareVel.Connectivity.Noah.Model.NoahAudiogram {

    
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1590.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.himsa.com/Measurement/Audiogram/502")]
    public class FrequenciesUsedForToneAverage_Type {
        
        private FrequenciesUsedForToneAverage_TypeLeftEar1[] leftEar1Field;
        
        private FrequenciesUsedForToneAverage_TypeLeftEar1[] leftEar2Field;
        
        private FrequenciesUsedForToneAverage_TypeLeftEar1[] rightEar1Field;
        
        private FrequenciesUsedForToneAverage_TypeLeftEar1[] rightEar2Field;
        
        [System.Xml.Serialization.XmlElementAttribute("LeftEar1")]
        public FrequenciesUsedForToneAverage_TypeLeftEar1[] LeftEar1 {
            get {
                return this.leftEar1Field;
            }
            set {
                this.leftEar1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("LeftEar2")]
        public FrequenciesUsedForToneAverage_TypeLeftEar1[] LeftEar2 {
            get {
                return this.leftEar2Field;
            }
            set {
                this.leftEar2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("RightEar1")]
        public FrequenciesUsedForToneAverage_TypeLeftEar1[] RightEar1 {
            get {
                return this.rightEar1Field;
            }
            set {
                this.rightEar1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("RightEar2")]
        public FrequenciesUsedForToneAverage_TypeLeftEar1[] RightEar2 {
            get {
                return this.rightEar2Field;
            }
            set {
                this.rightEar2Field = value;
            }
        }
    }
}
