using System;

namespace QuareVel.DataExchange.Audble.Model.Version1_3 {
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.zalrorio.com/audbleXml")]
    public class ABaer_PatientModelType {
        private byte versionField;
        private string heightField;
        private string weightField;
        private string handednessField;
        private string historyField;
        private string userNumberField;
        private DateTime userDateField;
        private bool userLogicalField;
        private string userMemoField;
        private string userText1Field;
        private string userText2Field;
        private string userText3Field;
        private string statusField;
        private string riskFactorsField;
        private string memoCombo1Field;
        private string memoCombo2Field;
        private string textCombo1Field;
        private string textCombo2Field;
        private string uniqueIdField;

        public byte version {
            get { return versionField; }
            set { versionField = value; }
        }

        public string Height {
            get { return heightField; }
            set { heightField = value; }
        }

        public string Weight {
            get { return weightField; }
            set { weightField = value; }
        }

        public string Handedness {
            get { return handednessField; }
            set { handednessField = value; }
        }

        public string History {
            get { return historyField; }
            set { historyField = value; }
        }

        public string UserNumber {
            get { return userNumberField; }
            set { userNumberField = value; }
        }

        public DateTime UserDate {
            get { return userDateField; }
            set { userDateField = value; }
        }

        public bool UserLogical {
            get { return userLogicalField; }
            set { userLogicalField = value; }
        }

        public string UserMemo {
            get { return userMemoField; }
            set { userMemoField = value; }
        }

        public string UserText1 {
            get { return userText1Field; }
            set { userText1Field = value; }
        }

        public string UserText2 {
            get { return userText2Field; }
            set { userText2Field = value; }
        }

        public string UserText3 {
            get { return userText3Field; }
            set { userText3Field = value; }
        }

        public string Status {
            get { return statusField; }
            set { statusField = value; }
        }

        public string RiskFactors {
            get { return riskFactorsField; }
            set { riskFactorsField = value; }
        }

        public string MemoCombo1 {
            get { return memoCombo1Field; }
            set { memoCombo1Field = value; }
        }

        public string MemoCombo2 {
            get { return memoCombo2Field; }
            set { memoCombo2Field = value; }
        }

        public string TextCombo1 {
            get { return textCombo1Field; }
            set { textCombo1Field = value; }
        }

        public string TextCombo2 {
            get { return textCombo2Field; }
            set { textCombo2Field = value; }
        }

        public string UniqueId {
            get { return uniqueIdField; }
            set { uniqueIdField = value; }
        }
    }
}
