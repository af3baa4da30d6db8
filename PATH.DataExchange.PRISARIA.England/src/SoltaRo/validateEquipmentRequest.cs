namespace SoltaRo;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(WrapperName="validateEquipment", WrapperNamespace="http://www.myapp.org", IsWrapped=true)]
public class validateEquipmentRequest {
    
    [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.intersystems.com/SOAPheaders")]
    public SoltaRo.CSPCHD CSPCHD;
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.myapp.org", Order=0)]
    public string equipXML;
    
    /// <remarks/>
    public validateEquipmentRequest() {
    }
    
    /// <remarks/>
    public validateEquipmentRequest(SoltaRo.CSPCHD CSPCHD, string equipXML) {
        this.CSPCHD = CSPCHD;
        this.equipXML = equipXML;
    }
}
