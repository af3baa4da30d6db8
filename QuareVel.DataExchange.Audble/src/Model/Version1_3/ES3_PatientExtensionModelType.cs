using System;

namespace QuareVel.DataExchange.Audble.Model.Version1_3 {
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.zalrorio.com/audbleXml")]
    public class ES3_PatientExtensionModelType {
        private byte versionField;
        private bool onWorklistField;
        private long patientKeyField;
        private string customField1Field;
        private string customField2Field;
        private string customField3Field;
        private string customField4Field;
        private bool readOnlyField;
        private string lastModifiedByUserField;
        private DateTime lastModifiedDateField;
        private string uniqueIdField;

        public byte version {
            get { return versionField; }
            set { versionField = value; }
        }

        public bool OnWorklist {
            get { return onWorklistField; }
            set { onWorklistField = value; }
        }

        public long PatientKey {
            get { return patientKeyField; }
            set { patientKeyField = value; }
        }

        public string CustomField1 {
            get { return customField1Field; }
            set { customField1Field = value; }
        }

        public string CustomField2 {
            get { return customField2Field; }
            set { customField2Field = value; }
        }

        public string CustomField3 {
            get { return customField3Field; }
            set { customField3Field = value; }
        }

        public string CustomField4 {
            get { return customField4Field; }
            set { customField4Field = value; }
        }

        public bool ReadOnly {
            get { return readOnlyField; }
            set { readOnlyField = value; }
        }

        public string LastModifiedByUser {
            get { return lastModifiedByUserField; }
            set { lastModifiedByUserField = value; }
        }

        public DateTime LastModifiedDate {
            get { return lastModifiedDateField; }
            set { lastModifiedDateField = value; }
        }

        public string UniqueId {
            get { return uniqueIdField; }
            set { uniqueIdField = value; }
        }
    }
}
