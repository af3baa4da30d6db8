namespace QuareVel.DataExchange.Audble.Model.Version1_3 {
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.zalrorio.com/audbleXml")]
    public class A3i_ABRModelType {
        private byte versionField;
        private string firmwareVersionField;
        private ScreeningMethodType methodField;
        private ScreeningApplicationType applicationField;
        private ushort percent_AmbientField;
        private ushort percent_MyogenicField;
        private RightEarResultType rightEarField;
        private LeftEarResultType leftEarField;
        private string uniqueIdField;

        public byte version {
            get { return versionField; }
            set { versionField = value; }
        }

        public string FirmwareVersion {
            get { return firmwareVersionField; }
            set { firmwareVersionField = value; }
        }

        public ScreeningMethodType Method {
            get { return methodField; }
            set { methodField = value; }
        }

        public ScreeningApplicationType Application {
            get { return applicationField; }
            set { applicationField = value; }
        }

        public ushort Percent_Ambient {
            get { return percent_AmbientField; }
            set { percent_AmbientField = value; }
        }

        public ushort Percent_Myogenic {
            get { return percent_MyogenicField; }
            set { percent_MyogenicField = value; }
        }

        public RightEarResultType RightEar {
            get { return rightEarField; }
            set { rightEarField = value; }
        }

        public LeftEarResultType LeftEar {
            get { return leftEarField; }
            set { leftEarField = value; }
        }

        public string UniqueId {
            get { return uniqueIdField; }
            set { uniqueIdField = value; }
        }
    }
}
