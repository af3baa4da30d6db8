using System;

namespace QuareVel.DataExchange.Audble.Model.Version1_3 {
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.zalrorio.com/audbleXml")]
    public class HiTrack_PatientModelType {
        private byte versionField;
        private string babyRaceField;
        private string reasonNotTestedField;
        private string motherMedicalIdField;
        private string caregiverAddress1Field;
        private string caregiverAddress2Field;
        private string caregiverCityField;
        private string caregiverZIPField;
        private string caregiverPhoneField;
        private string caregiverStateField;
        private string insuranceCodeField;
        private string caregiverLanguageField;
        private string caregiverRelationField;
        private string trackingVariable1Field;
        private string trackingVariable2Field;
        private string timeOfBirthField;
        private DateTime deceasedDateField;
        private string nurseryTypeField;
        private string uniqueIdField;

        public byte version {
            get { return versionField; }
            set { versionField = value; }
        }

        public string BabyRace {
            get { return babyRaceField; }
            set { babyRaceField = value; }
        }

        public string ReasonNotTested {
            get { return reasonNotTestedField; }
            set { reasonNotTestedField = value; }
        }

        public string MotherMedicalId {
            get { return motherMedicalIdField; }
            set { motherMedicalIdField = value; }
        }

        public string CaregiverAddress1 {
            get { return caregiverAddress1Field; }
            set { caregiverAddress1Field = value; }
        }

        public string CaregiverAddress2 {
            get { return caregiverAddress2Field; }
            set { caregiverAddress2Field = value; }
        }

        public string CaregiverCity {
            get { return caregiverCityField; }
            set { caregiverCityField = value; }
        }

        public string CaregiverZIP {
            get { return caregiverZIPField; }
            set { caregiverZIPField = value; }
        }

        public string CaregiverPhone {
            get { return caregiverPhoneField; }
            set { caregiverPhoneField = value; }
        }

        public string CaregiverState {
            get { return caregiverStateField; }
            set { caregiverStateField = value; }
        }

        public string InsuranceCode {
            get { return insuranceCodeField; }
            set { insuranceCodeField = value; }
        }

        public string CaregiverLanguage {
            get { return caregiverLanguageField; }
            set { caregiverLanguageField = value; }
        }

        public string CaregiverRelation {
            get { return caregiverRelationField; }
            set { caregiverRelationField = value; }
        }

        public string TrackingVariable1 {
            get { return trackingVariable1Field; }
            set { trackingVariable1Field = value; }
        }

        public string TrackingVariable2 {
            get { return trackingVariable2Field; }
            set { trackingVariable2Field = value; }
        }

        public string TimeOfBirth {
            get { return timeOfBirthField; }
            set { timeOfBirthField = value; }
        }

        public DateTime DeceasedDate {
            get { return deceasedDateField; }
            set { deceasedDateField = value; }
        }

        public string NurseryType {
            get { return nurseryTypeField; }
            set { nurseryTypeField = value; }
        }

        public string UniqueId {
            get { return uniqueIdField; }
            set { uniqueIdField = value; }
        }
    }
}
