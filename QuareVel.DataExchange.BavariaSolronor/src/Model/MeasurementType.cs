namespace QuareVel.DataExchange.BavariaSolronor.Model
{
    using System;
    using System.Xml.Serialization;

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace="urn:solronor-bayern-de:hoerscreening-xml")]
    public class MeasurementType
    {
        private string idField;
        private string testIdField;
        private ScreeningType screeningField;
        private string measurementCommentField;
        private DateTime measurementDateField;
        private DateTime measurementTimeField;
        private MeasurementTypeType measurementType1Field;
        private EarType earField;
        private Nullable<EarResultType> leftResultField;
        private Nullable<EarResultType> rightResultField;
        private string userText1Field;
        private string userText2Field;
        private string userText3Field;
        private string userText4Field;
        private string userText5Field;

        [XmlElement(Order=0)]
        public string Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        [XmlElement(Order=1)]
        public string TestId
        {
            get
            {
                return this.testIdField;
            }
            set
            {
                this.testIdField = value;
            }
        }

        [XmlElement(Order=2)]
        public ScreeningType Screening
        {
            get
            {
                return this.screeningField;
            }
            set
            {
                this.screeningField = value;
            }
        }

        [XmlElement(IsNullable = true, Order=3)]
        public string MeasurementComment
        {
            get
            {
                return this.measurementCommentField;
            }
            set
            {
                this.measurementCommentField = value;
            }
        }

        [XmlElement(DataType = "date", Order=4)]
        public DateTime MeasurementDate
        {
            get
            {
                return this.measurementDateField;
            }
            set
            {
                this.measurementDateField = value;
            }
        }

        [XmlElement(DataType="time", Order=5)]
        public DateTime MeasurementTime
        {
            get
            {
                return this.measurementTimeField;
            }
            set
            {
                this.measurementTimeField = value;
            }
        }

        [XmlElement("MeasurementType", Order=6)]
        public MeasurementTypeType MeasurementType1
        {
            get
            {
                return this.measurementType1Field;
            }
            set
            {
                this.measurementType1Field = value;
            }
        }

        [XmlElement(Order=7)]
        public EarType Ear
        {
            get
            {
                return this.earField;
            }
            set
            {
                this.earField = value;
            }
        }

        [XmlElement(IsNullable = true, Order=8)]
        public Nullable<EarResultType> LeftResult
        {
            get
            {
                return this.leftResultField;
            }
            set
            {
                this.leftResultField = value;
            }
        }

        [XmlElement(IsNullable = true, Order=9)]
        public Nullable<EarResultType> RightResult
        {
            get
            {
                return this.rightResultField;
            }
            set
            {
                this.rightResultField = value;
            }
        }

        [XmlElement(IsNullable=true, Order=10)]
        public string UserText1
        {
            get
            {
                return this.userText1Field;
            }
            set
            {
                this.userText1Field = value;
            }
        }

        [XmlElement(IsNullable=true, Order=11)]
        public string UserText2
        {
            get
            {
                return this.userText2Field;
            }
            set
            {
                this.userText2Field = value;
            }
        }

        [XmlElement(IsNullable=true, Order=12)]
        public string UserText3
        {
            get
            {
                return this.userText3Field;
            }
            set
            {
                this.userText3Field = value;
            }
        }

        [XmlElement(IsNullable=true, Order=13)]
        public string UserText4
        {
            get
            {
                return this.userText4Field;
            }
            set
            {
                this.userText4Field = value;
            }
        }

        [XmlElement(IsNullable=true, Order=14)]
        public string UserText5
        {
            get
            {
                return this.userText5Field;
            }
            set
            {
                this.userText5Field = value;
            }
        }
    }
}
