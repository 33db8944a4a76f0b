namespace CallaVik.ServiceReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="BlobUtilChangeImageID", WrapperNamespace="urn:GlobalInterface-IBinaryFile", IsWrapped=true)]
    public class BlobUtilChangeImageIDRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public int PatientID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public int OldImageID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        public int NewImageId;
        
        public BlobUtilChangeImageIDRequest() {
        }
        
        public BlobUtilChangeImageIDRequest(int PatientID, int OldImageID, int NewImageId) {
            this.PatientID = PatientID;
            this.OldImageID = OldImageID;
            this.NewImageId = NewImageId;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="BlobUtilChangePatientID", WrapperNamespace="urn:GlobalInterface-IBinaryFile", IsWrapped=true)]
    public class BlobUtilChangePatientIDRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public int OldPatientID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public int NewPatientID;
        
        public BlobUtilChangePatientIDRequest() {
        }
        
        public BlobUtilChangePatientIDRequest(int OldPatientID, int NewPatientID) {
            this.OldPatientID = OldPatientID;
            this.NewPatientID = NewPatientID;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="BlobUtilChangePatientIDResponse", WrapperNamespace="urn:GlobalInterface-IBinaryFile", IsWrapped=true)]
    public class BlobUtilChangePatientIDResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public bool @return;
        
        public BlobUtilChangePatientIDResponse() {
        }
        
        public BlobUtilChangePatientIDResponse(bool @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="BlobUtilChangeReferralID", WrapperNamespace="urn:GlobalInterface-IBinaryFile", IsWrapped=true)]
    public class BlobUtilChangeReferralIDRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public int PatientID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public int OldImageID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        public int NewImageId;
        
        public BlobUtilChangeReferralIDRequest() {
        }
        
        public BlobUtilChangeReferralIDRequest(int PatientID, int OldImageID, int NewImageId) {
            this.PatientID = PatientID;
            this.OldImageID = OldImageID;
            this.NewImageId = NewImageId;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="BlobUtilChangeReferralIDResponse", WrapperNamespace="urn:GlobalInterface-IBinaryFile", IsWrapped=true)]
    public class BlobUtilChangeReferralIDResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public bool @return;
        
        public BlobUtilChangeReferralIDResponse() {
        }
        
        public BlobUtilChangeReferralIDResponse(bool @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetBlob", WrapperNamespace="urn:GlobalInterface-IBinaryFile", IsWrapped=true)]
    public class GetBlobRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string RequestXML;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public string ResultInfo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        [System.Xml.Serialization.SoapElementAttribute(DataType="base64Binary")]
        public byte[] Data;
        
        public GetBlobRequest() {
        }
        
        public GetBlobRequest(string RequestXML, string ResultInfo, byte[] Data) {
            this.RequestXML = RequestXML;
            this.ResultInfo = ResultInfo;
            this.Data = Data;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetBlobResponse", WrapperNamespace="urn:GlobalInterface-IBinaryFile", IsWrapped=true)]
    public class GetBlobResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string ResultInfo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        [System.Xml.Serialization.SoapElementAttribute(DataType="base64Binary")]
        public byte[] Data;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        public bool @return;
        
        public GetBlobResponse() {
        }
        
        public GetBlobResponse(string ResultInfo, byte[] Data, bool @return) {
            this.ResultInfo = ResultInfo;
            this.Data = Data;
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetBlobInfoForBriefcase", WrapperNamespace="urn:GlobalInterface-IBinaryFile", IsWrapped=true)]
    public class GetBlobInfoForBriefcaseRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public System.DateTime _DateFrom;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public System.DateTime _DateTo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        public long _TotalFiles;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=3)]
        public long _TotalFilesSize;
        
        public GetBlobInfoForBriefcaseRequest() {
        }
        
        public GetBlobInfoForBriefcaseRequest(System.DateTime _DateFrom, System.DateTime _DateTo, long _TotalFiles, long _TotalFilesSize) {
            this._DateFrom = _DateFrom;
            this._DateTo = _DateTo;
            this._TotalFiles = _TotalFiles;
            this._TotalFilesSize = _TotalFilesSize;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetBlobInfoForBriefcaseResponse", WrapperNamespace="urn:GlobalInterface-IBinaryFile", IsWrapped=true)]
    public class GetBlobInfoForBriefcaseResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public long _TotalFiles;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public long _TotalFilesSize;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        public bool @return;
        
        public GetBlobInfoForBriefcaseResponse() {
        }
        
        public GetBlobInfoForBriefcaseResponse(long _TotalFiles, long _TotalFilesSize, bool @return) {
            this._TotalFiles = _TotalFiles;
            this._TotalFilesSize = _TotalFilesSize;
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetConfigurationInfoResponse", WrapperNamespace="urn:GlobalInterface-IBinaryFile", IsWrapped=true)]
    public class GetConfigurationInfoResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string @return;
        
        public GetConfigurationInfoResponse() {
        }
        
        public GetConfigurationInfoResponse(string @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetPatientBlobFile", WrapperNamespace="urn:GlobalInterface-IBinaryFile", IsWrapped=true)]
    public class GetPatientBlobFileRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public int PatientID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public int NextPatient;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        public int LoadPosition;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=3)]
        public int DataSize;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=4)]
        [System.Xml.Serialization.SoapElementAttribute(DataType="base64Binary")]
        public byte[] Data;
        
        public GetPatientBlobFileRequest() {
        }
        
        public GetPatientBlobFileRequest(int PatientID, int NextPatient, int LoadPosition, int DataSize, byte[] Data) {
            this.PatientID = PatientID;
            this.NextPatient = NextPatient;
            this.LoadPosition = LoadPosition;
            this.DataSize = DataSize;
            this.Data = Data;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetPatientBlobFileResponse", WrapperNamespace="urn:GlobalInterface-IBinaryFile", IsWrapped=true)]
    public class GetPatientBlobFileResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public int NextPatient;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public int LoadPosition;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        public int DataSize;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=3)]
        [System.Xml.Serialization.SoapElementAttribute(DataType="base64Binary")]
        public byte[] Data;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=4)]
        public bool @return;
        
        public GetPatientBlobFileResponse() {
        }
        
        public GetPatientBlobFileResponse(int NextPatient, int LoadPosition, int DataSize, byte[] Data, bool @return) {
            this.NextPatient = NextPatient;
            this.LoadPosition = LoadPosition;
            this.DataSize = DataSize;
            this.Data = Data;
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetFullPatientRecord", WrapperNamespace="urn:GlobalInterface-IBinaryFile", IsWrapped=true)]
    public class GetFullPatientRecordRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public int SessionID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public int PatientID;
        
        public GetFullPatientRecordRequest() {
        }
        
        public GetFullPatientRecordRequest(int SessionID, int PatientID) {
            this.SessionID = SessionID;
            this.PatientID = PatientID;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetTravelVaccinationsFileResponse", WrapperNamespace="urn:GlobalInterface-IBinaryFile", IsWrapped=true)]
    public class GetTravelVaccinationsFileResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        [System.Xml.Serialization.SoapElementAttribute(DataType="base64Binary")]
        public byte[] @return;
        
        public GetTravelVaccinationsFileResponse() {
        }
        
        public GetTravelVaccinationsFileResponse(byte[] @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateTravelVaccinationsFromRenmera", WrapperNamespace="urn:GlobalInterface-IBinaryFile", IsWrapped=true)]
    public class UpdateTravelVaccinationsFromRenmeraRequest {
        public UpdateTravelVaccinationsFromRenmeraRequest() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="MoveFileToDBRootDir", WrapperNamespace="urn:GlobalInterface-IBinaryFile", IsWrapped=true)]
    public class MoveFileToDBRootDirRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public int FileTypeInt;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public bool LeaveIfNoDateChange;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        public bool SkipIfNoSourceFile;
        
        public MoveFileToDBRootDirRequest() {
        }
        
        public MoveFileToDBRootDirRequest(int FileTypeInt, bool LeaveIfNoDateChange, bool SkipIfNoSourceFile) {
            this.FileTypeInt = FileTypeInt;
            this.LeaveIfNoDateChange = LeaveIfNoDateChange;
            this.SkipIfNoSourceFile = SkipIfNoSourceFile;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="MoveBlob", WrapperNamespace="urn:GlobalInterface-IBinaryFile", IsWrapped=true)]
    public class MoveBlobRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string RequestXML;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public string ResultInfo;
        
        public MoveBlobRequest() {
        }
        
        public MoveBlobRequest(string RequestXML, string ResultInfo) {
            this.RequestXML = RequestXML;
            this.ResultInfo = ResultInfo;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="MoveBlobResponse", WrapperNamespace="urn:GlobalInterface-IBinaryFile", IsWrapped=true)]
    public class MoveBlobResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string ResultInfo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public bool @return;
        
        public MoveBlobResponse() {
        }
        
        public MoveBlobResponse(string ResultInfo, bool @return) {
            this.ResultInfo = ResultInfo;
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetBlob", WrapperNamespace="urn:GlobalInterface-IBinaryFile", IsWrapped=true)]
    public class SetBlobRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string RequestXML;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public string ResultInfo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        [System.Xml.Serialization.SoapElementAttribute(DataType="base64Binary")]
        public byte[] Data;
        
        public SetBlobRequest() {
        }
        
        public SetBlobRequest(string RequestXML, string ResultInfo, byte[] Data) {
            this.RequestXML = RequestXML;
            this.ResultInfo = ResultInfo;
            this.Data = Data;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetBlobResponse", WrapperNamespace="urn:GlobalInterface-IBinaryFile", IsWrapped=true)]
    public class SetBlobResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string ResultInfo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public bool @return;
        
        public SetBlobResponse() {
        }
        
        public SetBlobResponse(string ResultInfo, bool @return) {
            this.ResultInfo = ResultInfo;
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SAS_ApplyUpdates", WrapperNamespace="urn:GlobalInterface-IBinaryFile", IsWrapped=true)]
    public class SAS_ApplyUpdatesRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string ProviderName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public object Delta;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        public int MaxErrors;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=3)]
        public object OwnerData;
        
        public SAS_ApplyUpdatesRequest() {
        }
        
        public SAS_ApplyUpdatesRequest(string ProviderName, object Delta, int MaxErrors, object OwnerData) {
            this.ProviderName = ProviderName;
            this.Delta = Delta;
            this.MaxErrors = MaxErrors;
            this.OwnerData = OwnerData;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SAS_ApplyUpdatesResponse", WrapperNamespace="urn:GlobalInterface-IBinaryFile", IsWrapped=true)]
    public class SAS_ApplyUpdatesResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public int ErrorCount;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public object OwnerData;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        public object @return;
        
        public SAS_ApplyUpdatesResponse() {
        }
        
        public SAS_ApplyUpdatesResponse(int ErrorCount, object OwnerData, object @return) {
            this.ErrorCount = ErrorCount;
            this.OwnerData = OwnerData;
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SAS_GetRecords", WrapperNamespace="urn:GlobalInterface-IBinaryFile", IsWrapped=true)]
    public class SAS_GetRecordsRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string ProviderName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public int Count;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        public int Options;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=3)]
        public string CommandText;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=4)]
        public object Params;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=5)]
        public object OwnerData;
        
        public SAS_GetRecordsRequest() {
        }
        
        public SAS_GetRecordsRequest(string ProviderName, int Count, int Options, string CommandText, object Params, object OwnerData) {
            this.ProviderName = ProviderName;
            this.Count = Count;
            this.Options = Options;
            this.CommandText = CommandText;
            this.Params = Params;
            this.OwnerData = OwnerData;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SAS_GetRecordsResponse", WrapperNamespace="urn:GlobalInterface-IBinaryFile", IsWrapped=true)]
    public class SAS_GetRecordsResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public int RecsOut;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public object Params;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        public object OwnerData;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=3)]
        public object @return;
        
        public SAS_GetRecordsResponse() {
        }
        
        public SAS_GetRecordsResponse(int RecsOut, object Params, object OwnerData, object @return) {
            this.RecsOut = RecsOut;
            this.Params = Params;
            this.OwnerData = OwnerData;
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SAS_DataRequest", WrapperNamespace="urn:GlobalInterface-IBinaryFile", IsWrapped=true)]
    public class SAS_DataRequestRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string ProviderName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public object Data;
        
        public SAS_DataRequestRequest() {
        }
        
        public SAS_DataRequestRequest(string ProviderName, object Data) {
            this.ProviderName = ProviderName;
            this.Data = Data;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SAS_DataRequestResponse", WrapperNamespace="urn:GlobalInterface-IBinaryFile", IsWrapped=true)]
    public class SAS_DataRequestResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public object @return;
        
        public SAS_DataRequestResponse() {
        }
        
        public SAS_DataRequestResponse(object @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SAS_GetProviderNames", WrapperNamespace="urn:GlobalInterface-IBinaryFile", IsWrapped=true)]
    public class SAS_GetProviderNamesRequest {
        public SAS_GetProviderNamesRequest() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SAS_GetProviderNamesResponse", WrapperNamespace="urn:GlobalInterface-IBinaryFile", IsWrapped=true)]
    public class SAS_GetProviderNamesResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string[] @return;
        
        public SAS_GetProviderNamesResponse() {
        }
        
        public SAS_GetProviderNamesResponse(string[] @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SAS_GetParams", WrapperNamespace="urn:GlobalInterface-IBinaryFile", IsWrapped=true)]
    public class SAS_GetParamsRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string ProviderName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public object OwnerData;
        
        public SAS_GetParamsRequest() {
        }
        
        public SAS_GetParamsRequest(string ProviderName, object OwnerData) {
            this.ProviderName = ProviderName;
            this.OwnerData = OwnerData;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SAS_GetParamsResponse", WrapperNamespace="urn:GlobalInterface-IBinaryFile", IsWrapped=true)]
    public class SAS_GetParamsResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public object OwnerData;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public object @return;
        
        public SAS_GetParamsResponse() {
        }
        
        public SAS_GetParamsResponse(object OwnerData, object @return) {
            this.OwnerData = OwnerData;
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SAS_RowRequest", WrapperNamespace="urn:GlobalInterface-IBinaryFile", IsWrapped=true)]
    public class SAS_RowRequestRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string ProviderName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public object Row;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        public int RequestType;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=3)]
        public object OwnerData;
        
        public SAS_RowRequestRequest() {
        }
        
        public SAS_RowRequestRequest(string ProviderName, object Row, int RequestType, object OwnerData) {
            this.ProviderName = ProviderName;
            this.Row = Row;
            this.RequestType = RequestType;
            this.OwnerData = OwnerData;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SAS_RowRequestResponse", WrapperNamespace="urn:GlobalInterface-IBinaryFile", IsWrapped=true)]
    public class SAS_RowRequestResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public object OwnerData;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public object @return;
        
        public SAS_RowRequestResponse() {
        }
        
        public SAS_RowRequestResponse(object OwnerData, object @return) {
            this.OwnerData = OwnerData;
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SAS_Execute", WrapperNamespace="urn:GlobalInterface-IBinaryFile", IsWrapped=true)]
    public class SAS_ExecuteRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string ProviderName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public string CommandText;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        public object Params;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=3)]
        public object OwnerData;
        
        public SAS_ExecuteRequest() {
        }
        
        public SAS_ExecuteRequest(string ProviderName, string CommandText, object Params, object OwnerData) {
            this.ProviderName = ProviderName;
            this.CommandText = CommandText;
            this.Params = Params;
            this.OwnerData = OwnerData;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SAS_ExecuteResponse", WrapperNamespace="urn:GlobalInterface-IBinaryFile", IsWrapped=true)]
    public class SAS_ExecuteResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public object Params;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public object OwnerData;
        
        public SAS_ExecuteResponse() {
        }
        
        public SAS_ExecuteResponse(object Params, object OwnerData) {
            this.Params = Params;
            this.OwnerData = OwnerData;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DownloadFile", WrapperNamespace="urn:GlobalInterface-IBinaryFile", IsWrapped=true)]
    public class DownloadFileRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public int FileTypeInt;
        
        public DownloadFileRequest() {
        }
        
        public DownloadFileRequest(int FileTypeInt) {
            this.FileTypeInt = FileTypeInt;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DownloadFileResponse", WrapperNamespace="urn:GlobalInterface-IBinaryFile", IsWrapped=true)]
    public class DownloadFileResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        [System.Xml.Serialization.SoapElementAttribute(DataType="base64Binary")]
        public byte[] @return;
        
        public DownloadFileResponse() {
        }
        
        public DownloadFileResponse(byte[] @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="MoveFileToDBRootDirResponse", WrapperNamespace="urn:GlobalInterface-IBinaryFile", IsWrapped=true)]
    public class MoveFileToDBRootDirResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public bool @return;
        
        public MoveFileToDBRootDirResponse() {
        }
        
        public MoveFileToDBRootDirResponse(bool @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetConfigurationInfo", WrapperNamespace="urn:GlobalInterface-IBinaryFile", IsWrapped=true)]
    public class GetConfigurationInfoRequest {
        public GetConfigurationInfoRequest() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetFullPatientRecordResponse", WrapperNamespace="urn:GlobalInterface-IBinaryFile", IsWrapped=true)]
    public class GetFullPatientRecordResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string @return;
        
        public GetFullPatientRecordResponse() {
        }
        
        public GetFullPatientRecordResponse(string @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateTravelVaccinationsFromRenmeraResponse", WrapperNamespace="urn:GlobalInterface-IBinaryFile", IsWrapped=true)]
    public class UpdateTravelVaccinationsFromRenmeraResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public bool @return;
        
        public UpdateTravelVaccinationsFromRenmeraResponse() {
        }
        
        public UpdateTravelVaccinationsFromRenmeraResponse(bool @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetTravelVaccinationsFile", WrapperNamespace="urn:GlobalInterface-IBinaryFile", IsWrapped=true)]
    public class GetTravelVaccinationsFileRequest {
        public GetTravelVaccinationsFileRequest() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="BlobUtilChangeImageIDResponse", WrapperNamespace="urn:GlobalInterface-IBinaryFile", IsWrapped=true)]
    public class BlobUtilChangeImageIDResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public bool @return;
        
        public BlobUtilChangeImageIDResponse() {
        }
        
        public BlobUtilChangeImageIDResponse(bool @return) {
            this.@return = @return;
        }
    }
}
