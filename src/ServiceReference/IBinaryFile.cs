namespace CallaVik.ServiceReference {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceReference.IBinaryFile")]
    public interface IBinaryFile {
        
        // CODEGEN: Generating message contract since element name SAS_ApplyUpdatesResult from namespace GlobalInterface-IBinaryFile is not marked nillable
        [System.ServiceModel.OperationContractAttribute(Action="urn:GlobalInterface-IBinaryFile#SAS_ApplyUpdates", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        SAS_ApplyUpdatesResponse SAS_ApplyUpdates(SAS_ApplyUpdatesRequest request);
        
        // CODEGEN: Generating message contract since element name SAS_GetRecordsResult from namespace GlobalInterface-IBinaryFile is not marked nillable
        [System.ServiceModel.OperationContractAttribute(Action="urn:GlobalInterface-IBinaryFile#SAS_GetRecords", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        SAS_GetRecordsResponse SAS_GetRecords(SAS_GetRecordsRequest request);
        
        // CODEGEN: Generating message contract since element name SAS_DataRequestResult from namespace GlobalInterface-IBinaryFile is not marked nillable
        [System.ServiceModel.OperationContractAttribute(Action="urn:GlobalInterface-IBinaryFile#SAS_DataRequest", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        SAS_DataRequestResponse SAS_DataRequest(SAS_DataRequestRequest request);
        
        // CODEGEN: Generating message contract since element name SAS_GetProviderNamesResult from namespace GlobalInterface-IBinaryFile is not marked nillable
        [System.ServiceModel.OperationContractAttribute(Action="urn:GlobalInterface-IBinaryFile#SAS_GetProviderNames", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        SAS_GetProviderNamesResponse SAS_GetProviderNames(SAS_GetProviderNamesRequest request);
        
        // CODEGEN: Generating message contract since element name SAS_GetParamsResult from namespace GlobalInterface-IBinaryFile is not marked nillable
        [System.ServiceModel.OperationContractAttribute(Action="urn:GlobalInterface-IBinaryFile#SAS_GetParams", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        SAS_GetParamsResponse SAS_GetParams(SAS_GetParamsRequest request);
        
        // CODEGEN: Generating message contract since element name SAS_RowRequestResult from namespace GlobalInterface-IBinaryFile is not marked nillable
        [System.ServiceModel.OperationContractAttribute(Action="urn:GlobalInterface-IBinaryFile#SAS_RowRequest", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        SAS_RowRequestResponse SAS_RowRequest(SAS_RowRequestRequest request);
        
        // CODEGEN: Generating message contract since element name SAS_ExecuteResult from namespace GlobalInterface-IBinaryFile is not marked nillable
        [System.ServiceModel.OperationContractAttribute(Action="urn:GlobalInterface-IBinaryFile#SAS_Execute", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        SAS_ExecuteResponse SAS_Execute(SAS_ExecuteRequest request);
        
        // CODEGEN: Generating message contract since element name DownloadFileResult from namespace GlobalInterface-IBinaryFile is not marked nillable
        [System.ServiceModel.OperationContractAttribute(Action="urn:GlobalInterface-IBinaryFile#DownloadFile", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        DownloadFileResponse DownloadFile(DownloadFileRequest request);
        
        // CODEGEN: Generating message contract since element name MoveFileToDBRootDirResult from namespace GlobalInterface-IBinaryFile is not marked nillable
        [System.ServiceModel.OperationContractAttribute(Action="urn:GlobalInterface-IBinaryFile#MoveFileToDBRootDir", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        MoveFileToDBRootDirResponse MoveFileToDBRootDir(MoveFileToDBRootDirRequest request);
        
        // CODEGEN: Generating message contract since element name GetConfigurationInfoResult from namespace GlobalInterface-IBinaryFile is not marked nillable
        [System.ServiceModel.OperationContractAttribute(Action="urn:GlobalInterface-IBinaryFile#GetConfigurationInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        GetConfigurationInfoResponse GetConfigurationInfo(GetConfigurationInfoRequest request);
        
        // CODEGEN: Generating message contract since element name GetFullPatientRecordResult from namespace GlobalInterface-IBinaryFile is not marked nillable
        [System.ServiceModel.OperationContractAttribute(Action="urn:GlobalInterface-IBinaryFile#GetFullPatientRecord", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        GetFullPatientRecordResponse GetFullPatientRecord(GetFullPatientRecordRequest request);
        
        // CODEGEN: Generating message contract since element name UpdateTravelVaccinationsFromRenmeraResult from namespace GlobalInterface-IBinaryFile is not marked nillable
        [System.ServiceModel.OperationContractAttribute(Action="urn:GlobalInterface-IBinaryFile#UpdateTravelVaccinationsFromRenmera", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        UpdateTravelVaccinationsFromRenmeraResponse UpdateTravelVaccinationsFromRenmera(UpdateTravelVaccinationsFromRenmeraRequest request);
        
        // CODEGEN: Generating message contract since element name GetTravelVaccinationsFileResult from namespace GlobalInterface-IBinaryFile is not marked nillable
        [System.ServiceModel.OperationContractAttribute(Action="urn:GlobalInterface-IBinaryFile#GetTravelVaccinationsFile", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        GetTravelVaccinationsFileResponse GetTravelVaccinationsFile(GetTravelVaccinationsFileRequest request);
        
        // CODEGEN: Generating message contract since element name GetBlobResult from namespace GlobalInterface-IBinaryFile is not marked nillable
        [System.ServiceModel.OperationContractAttribute(Action="urn:GlobalInterface-IBinaryFile#GetBlob", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        GetBlobResponse GetBlob(GetBlobRequest request);
        
        // CODEGEN: Generating message contract since element name SetBlobResult from namespace GlobalInterface-IBinaryFile is not marked nillable
        [System.ServiceModel.OperationContractAttribute(Action="urn:GlobalInterface-IBinaryFile#SetBlob", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        SetBlobResponse SetBlob(SetBlobRequest request);
        
        // CODEGEN: Generating message contract since element name MoveBlobResult from namespace GlobalInterface-IBinaryFile is not marked nillable
        [System.ServiceModel.OperationContractAttribute(Action="urn:GlobalInterface-IBinaryFile#MoveBlob", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        MoveBlobResponse MoveBlob(MoveBlobRequest request);
        
        // CODEGEN: Generating message contract since element name GetBlobInfoForBriefcaseResult from namespace GlobalInterface-IBinaryFile is not marked nillable
        [System.ServiceModel.OperationContractAttribute(Action="urn:GlobalInterface-IBinaryFile#GetBlobInfoForBriefcase", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        GetBlobInfoForBriefcaseResponse GetBlobInfoForBriefcase(GetBlobInfoForBriefcaseRequest request);
        
        // CODEGEN: Generating message contract since element name BlobUtilChangePatientIDResult from namespace GlobalInterface-IBinaryFile is not marked nillable
        [System.ServiceModel.OperationContractAttribute(Action="urn:GlobalInterface-IBinaryFile#BlobUtilChangePatientID", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        BlobUtilChangePatientIDResponse BlobUtilChangePatientID(BlobUtilChangePatientIDRequest request);
        
        // CODEGEN: Generating message contract since element name BlobUtilChangeImageIDResult from namespace GlobalInterface-IBinaryFile is not marked nillable
        [System.ServiceModel.OperationContractAttribute(Action="urn:GlobalInterface-IBinaryFile#BlobUtilChangeImageID", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        BlobUtilChangeImageIDResponse BlobUtilChangeImageID(BlobUtilChangeImageIDRequest request);
        
        // CODEGEN: Generating message contract since element name BlobUtilChangeReferralIDResult from namespace GlobalInterface-IBinaryFile is not marked nillable
        [System.ServiceModel.OperationContractAttribute(Action="urn:GlobalInterface-IBinaryFile#BlobUtilChangeReferralID", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        BlobUtilChangeReferralIDResponse BlobUtilChangeReferralID(BlobUtilChangeReferralIDRequest request);
        
        // CODEGEN: Generating message contract since element name GetPatientBlobFileResult from namespace GlobalInterface-IBinaryFile is not marked nillable
        [System.ServiceModel.OperationContractAttribute(Action="urn:GlobalInterface-IBinaryFile#GetPatientBlobFile", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Style=System.ServiceModel.OperationFormatStyle.Rpc, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        GetPatientBlobFileResponse GetPatientBlobFile(GetPatientBlobFileRequest request);
    }
}
