#pragma warning disable 1591

namespace QuareVel.DataExchange.XML {
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/Ximple.xsd")]
    public enum EthnicityType {
        
        /// <remarks/>
        Unknown,
        
        /// <remarks/>
        Hispanic,
        
        /// <remarks/>
        NotHispanic,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/Ximple.xsd")]
    public enum GenderType {
        
        /// <remarks/>
        Male,
        
        /// <remarks/>
        Female,
        
        /// <remarks/>
        Indeterminate,

        /// <remarks>Not supported but used in RSee database</remarks>
        Empty,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/Ximple.xsd")]
    public enum TestObjectType {
        
        /// <remarks/>
        None,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Left Ear")]
        LeftEar,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Right Ear")]
        RightEar,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Both Ears")]
        BothEars,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/Ximple.xsd")]
    public enum TestResultType {

        /// <remarks/>
        Empty,
        
        /// <remarks/>
        Pass,
        
        /// <remarks/>
        Refer,
        
        /// <remarks/>
        Incomplete,
        
        /// <remarks/>
        Diagnostic,

        /// <remarks>Not supported but used in RSee database</remarks>
        DiagnosticValidResponse,

        /// <remarks>Not supported but used in RSee database</remarks>
        DiagnosticInvalidResponse,

        /// <remarks>Not supported but used in RSee database</remarks>
        DiagnosticIncompleteResponse,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/Ximple.xsd")]
    public enum ContactTypeType {

        /// <remarks/>
        Patient,
        
        /// <remarks/>
        Mother,
        
        /// <remarks/>
        Caregiver,
        
        /// <remarks/>
        Audiologist,
        
        /// <remarks/>
        Physician,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/Ximple.xsd")]
    public enum YesNoType {
        
        /// <remarks/>
        Yes,
        
        /// <remarks/>
        No,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/Ximple.xsd")]
    public enum RiskFactorValueType {
        
        /// <remarks>If risk is not answered this is used so that it will be skipped</remarks>
        Unknown,
        
        No,
        
        Yes,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/Ximple.xsd")]
    public enum TrackingConsentType {

        /// <remarks>Patient consents to complete tracking (audiologist and physician data)</remarks>
        FullTracking,

        /// <remarks>Patient consents to simple tracking (audiologist data only)</remarks>
        SimpleTracking,

        /// <remarks>Patient does not consent to tracking</remarks>
        NoTracking,

        /// <remarks>unknown (legacy)</remarks>
        Unknown,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/Ximple.xsd")]
    public enum EducationLevelType {

        /// <remarks>unknown (legacy)</remarks>
        Unknown,

        /// <remarks>In RSee customized</remarks>
        [System.Xml.Serialization.XmlEnumAttribute("Some Degree")]
        SomeDegree,

        /// <remarks>In RSee customized</remarks>
        [System.Xml.Serialization.XmlEnumAttribute("Below High School")]
        BelowHighSchool,

        /// <remarks>In RSee customized</remarks>
        [System.Xml.Serialization.XmlEnumAttribute("High School")]
        HighSchool,

        /// <remarks>Last value previously used</remarks>
        College,
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/Ximple.xsd")]
    public enum ConsentStateType {

        /// <remarks/>
        Full,

        /// <remarks/>
        Screening,

        /// <remarks/>
        None,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/Ximple.xsd")]
    public enum YesNoUnknownType {

        /// <remarks/>
        Yes,
        
        /// <remarks/>
        No,

        /// <remarks>Used for risk factor</remarks>
        Unknown,
    }
}

#pragma warning restore 1591
