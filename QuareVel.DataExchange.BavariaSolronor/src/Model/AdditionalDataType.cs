namespace QuareVel.DataExchange.BavariaSolronor.Model
{
    using System.Xml.Serialization;

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace="urn:solronor-bayern-de:hoerscreening-xml")]
    public class AdditionalDataType
    {
        private string childIdField;
        private string birthWeightField;
        private string pregnancyWeekField;
        private string pregnancyWeekDayField;
        private string siblingField;
        private string titleField;
        private string additonalNameField;
        private string motherNameField;
        private string motherStreetField;
        private string motherPostalCodeField;
        private string motherCityField;
        private string motherTelephoneField;
        private YesNoType publicHealthServicesRejectedField;
        private string importantRemarkField;

        [XmlElement(Order=0)]
        public string ChildId
        {
            get
            {
                return this.childIdField;
            }
            set
            {
                this.childIdField = value;
            }
        }

        [XmlElement(IsNullable=true, Order=1)]
        public string BirthWeight
        {
            get
            {
                return this.birthWeightField;
            }
            set
            {
                this.birthWeightField = value;
            }
        }

        [XmlElement(IsNullable=true, Order=2)]
        public string PregnancyWeek {
            get {
                return this.pregnancyWeekField;
            }
            set {
                this.pregnancyWeekField = value;
            }
        }

        [XmlElement(IsNullable=true, Order=3)]
        public string PregnancyWeekDay {
            get {
                return this.pregnancyWeekDayField;
            }
            set {
                this.pregnancyWeekDayField = value;
            }
        }

        [XmlElement(IsNullable=true, Order=4)]
        public string Sibling {
            get {
                return this.siblingField;
            }
            set {
                this.siblingField = value;
            }
        }

        [XmlElement(IsNullable=true, Order=5)]
        public string Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }

        [XmlElement(IsNullable=true, Order=6)]
        public string AdditonalName {
            get {
                return this.additonalNameField;
            }
            set {
                this.additonalNameField = value;
            }
        }

        [XmlElement(IsNullable=true, Order=7)]
        public string MotherName {
            get {
                return this.motherNameField;
            }
            set {
                this.motherNameField = value;
            }
        }

        [XmlElement(IsNullable=true, Order=8)]
        public string MotherStreet {
            get {
                return this.motherStreetField;
            }
            set {
                this.motherStreetField = value;
            }
        }

        [XmlElement(IsNullable=true, Order=9)]
        public string MotherPostalCode {
            get {
                return this.motherPostalCodeField;
            }
            set {
                this.motherPostalCodeField = value;
            }
        }

        [XmlElement(IsNullable=true, Order=10)]
        public string MotherCity {
            get {
                return this.motherCityField;
            }
            set {
                this.motherCityField = value;
            }
        }

        [XmlElement(IsNullable=true, Order=11)]
        public string MotherTelephone {
            get {
                return this.motherTelephoneField;
            }
            set {
                this.motherTelephoneField = value;
            }
        }

        [XmlElement(Order=12)]
        public YesNoType PublicHealthServicesRejected {
            get {
                return this.publicHealthServicesRejectedField;
            }
            set {
                this.publicHealthServicesRejectedField = value;
            }
        }

        [XmlElement(IsNullable=true, Order=13)]
        public string ImportantRemark {
            get {
                return this.importantRemarkField;
            }
            set {
                this.importantRemarkField = value;
            }
        }
    }
}
