namespace SoltaRo;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(WrapperName="uploadData", WrapperNamespace="http://www.myapp.org", IsWrapped=true)]
public class uploadDataRequest {
    
    [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.intersystems.com/SOAPheaders")]
    public SoltaRo.CSPCHD CSPCHD;
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.myapp.org", Order=0)]
    public string thisMessageXML;
    
    /// <remarks/>
    public uploadDataRequest() {
    }
    
    /// <remarks/>
    public uploadDataRequest(SoltaRo.CSPCHD CSPCHD, string thisMessageXML) {
        this.CSPCHD = CSPCHD;
        this.thisMessageXML = thisMessageXML;
    }
}
