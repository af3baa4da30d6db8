namespace SoltaRo;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(WrapperName="downloadSyncData", WrapperNamespace="http://www.myapp.org", IsWrapped=true)]
public class downloadSyncDataRequest {
    
    [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.intersystems.com/SOAPheaders")]
    public SoltaRo.CSPCHD CSPCHD;
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.myapp.org", Order=0)]
    public string SyncAllXML;
    
    /// <remarks/>
    public downloadSyncDataRequest() {
    }
    
    /// <remarks/>
    public downloadSyncDataRequest(SoltaRo.CSPCHD CSPCHD, string SyncAllXML) {
        this.CSPCHD = CSPCHD;
        this.SyncAllXML = SyncAllXML;
    }
}
