namespace SoltaRo;

/// <remarks/>
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
public class DataUploadSoapClient : System.ServiceModel.ClientBase<SoltaRo.DataUploadSoap>, SoltaRo.DataUploadSoap {

    /// <remarks/>
    public DataUploadSoapClient() : 
            base(DataUploadSoapClient.GetDefaultBinding(), DataUploadSoapClient.GetDefaultEndpointAddress()) {
        this.Endpoint.Name = EndpointConfiguration.DataUploadSoap.ToString();
    }
    
    /// <remarks/>
    public DataUploadSoapClient(EndpointConfiguration endpointConfiguration) : 
            base(DataUploadSoapClient.GetBindingForEndpoint(endpointConfiguration), DataUploadSoapClient.GetEndpointAddress(endpointConfiguration)) {
        this.Endpoint.Name = endpointConfiguration.ToString();
    }
    
    /// <remarks/>
    public DataUploadSoapClient(EndpointConfiguration endpointConfiguration, string remoteAddress) : 
            base(DataUploadSoapClient.GetBindingForEndpoint(endpointConfiguration), new System.ServiceModel.EndpointAddress(remoteAddress)) {
        this.Endpoint.Name = endpointConfiguration.ToString();
    }
    
    /// <remarks/>
    public DataUploadSoapClient(EndpointConfiguration endpointConfiguration, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(DataUploadSoapClient.GetBindingForEndpoint(endpointConfiguration), remoteAddress) {
        this.Endpoint.Name = endpointConfiguration.ToString();
    }
    
    /// <remarks/>
    public DataUploadSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(binding, remoteAddress) {
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<SoltaRo.downloadSyncDataResponse> SoltaRo.DataUploadSoap.downloadSyncDataAsync(SoltaRo.downloadSyncDataRequest request) {
        return base.Channel.downloadSyncDataAsync(request);
    }
    
    /// <remarks/>
    public System.Threading.Tasks.Task<SoltaRo.downloadSyncDataResponse> downloadSyncDataAsync(SoltaRo.CSPCHD CSPCHD, string SyncAllXML) {
        SoltaRo.downloadSyncDataRequest inValue = new SoltaRo.downloadSyncDataRequest();
        inValue.CSPCHD = CSPCHD;
        inValue.SyncAllXML = SyncAllXML;
        return ((SoltaRo.DataUploadSoap)(this)).downloadSyncDataAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<SoltaRo.uploadDataResponse> SoltaRo.DataUploadSoap.uploadDataAsync(SoltaRo.uploadDataRequest request) {
        return base.Channel.uploadDataAsync(request);
    }
    
    /// <remarks/>
    public System.Threading.Tasks.Task<SoltaRo.uploadDataResponse> uploadDataAsync(SoltaRo.CSPCHD CSPCHD, string thisMessageXML) {
        SoltaRo.uploadDataRequest inValue = new SoltaRo.uploadDataRequest();
        inValue.CSPCHD = CSPCHD;
        inValue.thisMessageXML = thisMessageXML;
        return ((SoltaRo.DataUploadSoap)(this)).uploadDataAsync(inValue);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<SoltaRo.validateEquipmentResponse> SoltaRo.DataUploadSoap.validateEquipmentAsync(SoltaRo.validateEquipmentRequest request) {
        return base.Channel.validateEquipmentAsync(request);
    }
    
    /// <remarks/>
    public System.Threading.Tasks.Task<SoltaRo.validateEquipmentResponse> validateEquipmentAsync(SoltaRo.CSPCHD CSPCHD, string equipXML) {
        SoltaRo.validateEquipmentRequest inValue = new SoltaRo.validateEquipmentRequest();
        inValue.CSPCHD = CSPCHD;
        inValue.equipXML = equipXML;
        return ((SoltaRo.DataUploadSoap)(this)).validateEquipmentAsync(inValue);
    }
    
    /// <remarks/>
    public virtual System.Threading.Tasks.Task OpenAsync() {
        return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndOpen));
    }
    
    /// <remarks/>
    public virtual System.Threading.Tasks.Task CloseAsync() {
        return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginClose(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndClose));
    }
    
    private static System.ServiceModel.Channels.Binding GetBindingForEndpoint(EndpointConfiguration endpointConfiguration) {
        if ((endpointConfiguration == EndpointConfiguration.DataUploadSoap)) {
            System.ServiceModel.BasicHttpBinding result = new System.ServiceModel.BasicHttpBinding();
            result.MaxBufferSize = int.MaxValue;
            result.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max;
            result.MaxReceivedMessageSize = 2147483647;
            result.AllowCookies = true;
            result.Security.Mode = System.ServiceModel.BasicHttpSecurityMode.Transport;
            return result;
        }
        throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
    }
    
    private static System.ServiceModel.EndpointAddress GetEndpointAddress(EndpointConfiguration endpointConfiguration) {
        if ((endpointConfiguration == EndpointConfiguration.DataUploadSoap)) {
            return new System.ServiceModel.EndpointAddress("https://203.0.113.4/csp/esp/ProxyService.cls");
        }
        throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
    }
    
    private static System.ServiceModel.Channels.Binding GetDefaultBinding() {
        return DataUploadSoapClient.GetBindingForEndpoint(EndpointConfiguration.DataUploadSoap);
    }
    
    private static System.ServiceModel.EndpointAddress GetDefaultEndpointAddress() {
        return DataUploadSoapClient.GetEndpointAddress(EndpointConfiguration.DataUploadSoap);
    }
    
    /// <remarks/>
    public enum EndpointConfiguration {
        
        /// <remarks/>
        DataUploadSoap,
    }
}
