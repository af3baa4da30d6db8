namespace SoltaRo;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(WrapperName="downloadSyncDataResponse", WrapperNamespace="http://www.myapp.org", IsWrapped=true)]
public class downloadSyncDataResponse {
    
    [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.intersystems.com/SOAPheaders")]
    public SoltaRo.CSPCHD CSPCHD;
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.myapp.org", Order=0)]
    public SoltaRo.downloadSyncDataResponseDownloadSyncDataResult downloadSyncDataResult;

    /// <remarks/>
    public downloadSyncDataResponse() {
    }
    
    /// <remarks/>
    public downloadSyncDataResponse(SoltaRo.CSPCHD CSPCHD, SoltaRo.downloadSyncDataResponseDownloadSyncDataResult downloadSyncDataResult) {
        this.CSPCHD = CSPCHD;
        this.downloadSyncDataResult = downloadSyncDataResult;
    }
}
