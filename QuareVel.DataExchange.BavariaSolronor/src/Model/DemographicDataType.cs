using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace QuareVel.DataExchange.BavariaSolronor.Model;

/// <remarks/>
[GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[SerializableAttribute()]
[DebuggerStepThroughAttribute()]
[DesignerCategoryAttribute("code")]
[XmlTypeAttribute(Namespace="urn:solronor-bayern-de:hoerscreening-xml")]
public class DemographicDataType {
    
    private string idField;
    
    private string medicalRecordNumberField;
    
    private string firstNameField;
    
    private string lastNameField;
    
    private System.Nullable<System.DateTime> birthdateField;
    
    private System.Nullable<GenderValueType> genderField;
    
    private string nationalityField;
    
    private string legalGuardianNameField;
    
    private string streetField;
    
    private string postalCodeField;
    
    private string cityField;
    
    private string telephoneField;
    
    private System.Nullable<YesNoType> mehrlingField;
    
    private string remarkField;
    
    private ConsentStatusValueType consentStatusField;
    
    private RiskFactorsPresenceValueType riskFactorsPresenceField;
    
    /// <remarks/>
    [XmlElementAttribute(Order=0)]
    public string Id {
        get {
            return this.idField;
        }
        set {
            this.idField = value;
        }
    }
    
    /// <remarks/>
    [XmlElementAttribute(DataType="positiveInteger", IsNullable=true, Order=1)]
    public string MedicalRecordNumber {
        get {
            return this.medicalRecordNumberField;
        }
        set {
            this.medicalRecordNumberField = value;
        }
    }
    
    /// <remarks/>
    [XmlElementAttribute(IsNullable=true, Order=2)]
    public string FirstName {
        get {
            return this.firstNameField;
        }
        set {
            this.firstNameField = value;
        }
    }
    
    /// <remarks/>
    [XmlElementAttribute(IsNullable=true, Order=3)]
    public string LastName {
        get {
            return this.lastNameField;
        }
        set {
            this.lastNameField = value;
        }
    }
    
    /// <remarks/>
    [XmlElementAttribute(IsNullable=true, Order=4)]
    public System.Nullable<System.DateTime> Birthdate {
        get {
            return this.birthdateField;
        }
        set {
            this.birthdateField = value;
        }
    }
    
    /// <remarks/>
    [XmlElementAttribute(IsNullable=true, Order=5)]
    public Nullable<GenderValueType> Gender {
        get {
            return this.genderField;
        }
        set {
            this.genderField = value;
        }
    }
    
    /// <remarks/>
    [XmlElementAttribute(IsNullable=true, Order=6)]
    public string Nationality {
        get {
            return this.nationalityField;
        }
        set {
            this.nationalityField = value;
        }
    }
    
    /// <remarks/>
    [XmlElementAttribute(IsNullable=true, Order=7)]
    public string LegalGuardianName {
        get {
            return this.legalGuardianNameField;
        }
        set {
            this.legalGuardianNameField = value;
        }
    }
    
    /// <remarks/>
    [XmlElementAttribute(IsNullable=true, Order=8)]
    public string Street {
        get {
            return this.streetField;
        }
        set {
            this.streetField = value;
        }
    }
    
    /// <remarks/>
    [XmlElementAttribute(IsNullable=true, Order=9)]
    public string PostalCode {
        get {
            return this.postalCodeField;
        }
        set {
            this.postalCodeField = value;
        }
    }
    
    /// <remarks/>
    [XmlElementAttribute(IsNullable=true, Order=10)]
    public string City {
        get {
            return this.cityField;
        }
        set {
            this.cityField = value;
        }
    }
    
    /// <remarks/>
    [XmlElementAttribute(IsNullable=true, Order=11)]
    public string Telephone {
        get {
            return this.telephoneField;
        }
        set {
            this.telephoneField = value;
        }
    }
    
    /// <remarks/>
    [XmlElementAttribute(IsNullable=true, Order=12)]
    public Nullable<YesNoType> Mehrling {
        get {
            return this.mehrlingField;
        }
        set {
            this.mehrlingField = value;
        }
    }
    
    /// <remarks/>
    [XmlElementAttribute(IsNullable=true, Order=13)]
    public string Remark {
        get {
            return this.remarkField;
        }
        set {
            this.remarkField = value;
        }
    }
    
    /// <remarks/>
    [XmlElementAttribute(Order=14)]
    public ConsentStatusValueType ConsentStatus {
        get {
            return this.consentStatusField;
        }
        set {
            this.consentStatusField = value;
        }
    }
    
    /// <remarks/>
    [XmlElementAttribute(Order=15)]
    public RiskFactorsPresenceValueType RiskFactorsPresence {
        get {
            return this.riskFactorsPresenceField;
        }
        set {
            this.riskFactorsPresenceField = value;
        }
    }
}
