using System;

namespace QuareVel.DataExchange.Audble.Model.Version1_3 {
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.zalrorio.com/audbleXml")]
    public class A5PatientExtensionType {
        private byte versionField;
        private string userText1Field;
        private string userText2Field;
        private string userText3Field;
        private string userText4Field;
        private string userText5Field;
        private DateTime userDate1Field;
        private DateTime userDate2Field;
        private DateTime userDate3Field;
        private DateTime userDate4Field;
        private DateTime userDate5Field;
        private string uniqueIdField;

        public byte version {
            get { return versionField; }
            set { versionField = value; }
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

        public string UserText4 {
            get { return userText4Field; }
            set { userText4Field = value; }
        }

        public string UserText5 {
            get { return userText5Field; }
            set { userText5Field = value; }
        }

        public DateTime UserDate1 {
            get { return userDate1Field; }
            set { userDate1Field = value; }
        }

        public DateTime UserDate2 {
            get { return userDate2Field; }
            set { userDate2Field = value; }
        }

        public DateTime UserDate3 {
            get { return userDate3Field; }
            set { userDate3Field = value; }
        }

        public DateTime UserDate4 {
            get { return userDate4Field; }
            set { userDate4Field = value; }
        }

        public DateTime UserDate5 {
            get { return userDate5Field; }
            set { userDate5Field = value; }
        }

        public string UniqueId {
            get { return uniqueIdField; }
            set { uniqueIdField = value; }
        }
    }
}
