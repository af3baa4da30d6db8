namespace SoltaRo;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(WrapperName="uploadDataResponse", WrapperNamespace="http://www.myapp.org", IsWrapped=true)]
public class uploadDataResponse {
    
    [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.intersystems.com/SOAPheaders")]
    public SoltaRo.CSPCHD CSPCHD;
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.myapp.org", Order=0)]
    public SoltaRo.uploadDataResponseUploadDataResult uploadDataResult;
    
    /// <remarks/>
    public uploadDataResponse() {
    }
    
    /// <remarks/>
    public uploadDataResponse(SoltaRo.CSPCHD CSPCHD, SoltaRo.uploadDataResponseUploadDataResult uploadDataResult) {
        this.CSPCHD = CSPCHD;
        this.uploadDataResult = uploadDataResult;
    }
}
