namespace SoltaRo;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
[System.ServiceModel.ServiceContractAttribute(Namespace="http://www.myapp.org", ConfigurationName="SoltaRo.DataUploadSoap")]
public interface DataUploadSoap {
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.myapp.org/northgate.esp.sedq.bserv.ProxySEDQ.downloadSyncData", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    System.Threading.Tasks.Task<SoltaRo.downloadSyncDataResponse> downloadSyncDataAsync(SoltaRo.downloadSyncDataRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.myapp.org/northgate.esp.sedq.bserv.ProxySEDQ.uploadData", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    System.Threading.Tasks.Task<SoltaRo.uploadDataResponse> uploadDataAsync(SoltaRo.uploadDataRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.myapp.org/northgate.esp.sedq.bserv.ProxySEDQ.validateEquipment", ReplyAction="*")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    System.Threading.Tasks.Task<SoltaRo.validateEquipmentResponse> validateEquipmentAsync(SoltaRo.validateEquipmentRequest request);
}
#pragma warning restore
