namespace SoltaRo;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(WrapperName="validateEquipmentResponse", WrapperNamespace="http://www.myapp.org", IsWrapped=true)]
public class validateEquipmentResponse {
    
    [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.intersystems.com/SOAPheaders")]
    public SoltaRo.CSPCHD CSPCHD;
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.myapp.org", Order=0)]
    public SoltaRo.validateEquipmentResponseValidateEquipmentResult validateEquipmentResult;
    
    /// <remarks/>
    public validateEquipmentResponse() {
    }
    
    /// <remarks/>
    public validateEquipmentResponse(SoltaRo.CSPCHD CSPCHD, SoltaRo.validateEquipmentResponseValidateEquipmentResult validateEquipmentResult) {
        this.CSPCHD = CSPCHD;
        this.validateEquipmentResult = validateEquipmentResult;
    }
}
