namespace CallaVik.ServiceReference {
    using CallaVik = global::CallaVik;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class BinaryFileClient : System.ServiceModel.ClientBase<CallaVik.ServiceReference.IBinaryFile>, CallaVik.ServiceReference.IBinaryFile {
        
        public BinaryFileClient() {
        }
        
        public BinaryFileClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public BinaryFileClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public BinaryFileClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public BinaryFileClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CallaVik.ServiceReference.SAS_ApplyUpdatesResponse CallaVik.ServiceReference.IBinaryFile.SAS_ApplyUpdates(CallaVik.ServiceReference.SAS_ApplyUpdatesRequest request) {
            return base.Channel.SAS_ApplyUpdates(request);
        }
        
        public int SAS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, ref object OwnerData, out object @return) {
            CallaVik.ServiceReference.SAS_ApplyUpdatesRequest inValue = new CallaVik.ServiceReference.SAS_ApplyUpdatesRequest();
            inValue.ProviderName = ProviderName;
            inValue.Delta = Delta;
            inValue.MaxErrors = MaxErrors;
            inValue.OwnerData = OwnerData;
            CallaVik.ServiceReference.SAS_ApplyUpdatesResponse retVal = ((CallaVik.ServiceReference.IBinaryFile)(this)).SAS_ApplyUpdates(inValue);
            OwnerData = retVal.OwnerData;
            @return = retVal.@return;
            return retVal.ErrorCount;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CallaVik.ServiceReference.SAS_GetRecordsResponse CallaVik.ServiceReference.IBinaryFile.SAS_GetRecords(CallaVik.ServiceReference.SAS_GetRecordsRequest request) {
            return base.Channel.SAS_GetRecords(request);
        }
        
        public int SAS_GetRecords(string ProviderName, int Count, int Options, string CommandText, ref object Params, ref object OwnerData, out object @return) {
            CallaVik.ServiceReference.SAS_GetRecordsRequest inValue = new CallaVik.ServiceReference.SAS_GetRecordsRequest();
            inValue.ProviderName = ProviderName;
            inValue.Count = Count;
            inValue.Options = Options;
            inValue.CommandText = CommandText;
            inValue.Params = Params;
            inValue.OwnerData = OwnerData;
            CallaVik.ServiceReference.SAS_GetRecordsResponse retVal = ((CallaVik.ServiceReference.IBinaryFile)(this)).SAS_GetRecords(inValue);
            Params = retVal.Params;
            OwnerData = retVal.OwnerData;
            @return = retVal.@return;
            return retVal.RecsOut;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CallaVik.ServiceReference.SAS_DataRequestResponse CallaVik.ServiceReference.IBinaryFile.SAS_DataRequest(CallaVik.ServiceReference.SAS_DataRequestRequest request) {
            return base.Channel.SAS_DataRequest(request);
        }
        
        public object SAS_DataRequest(string ProviderName, object Data) {
            CallaVik.ServiceReference.SAS_DataRequestRequest inValue = new CallaVik.ServiceReference.SAS_DataRequestRequest();
            inValue.ProviderName = ProviderName;
            inValue.Data = Data;
            CallaVik.ServiceReference.SAS_DataRequestResponse retVal = ((CallaVik.ServiceReference.IBinaryFile)(this)).SAS_DataRequest(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CallaVik.ServiceReference.SAS_GetProviderNamesResponse CallaVik.ServiceReference.IBinaryFile.SAS_GetProviderNames(CallaVik.ServiceReference.SAS_GetProviderNamesRequest request) {
            return base.Channel.SAS_GetProviderNames(request);
        }
        
        public string[] SAS_GetProviderNames() {
            CallaVik.ServiceReference.SAS_GetProviderNamesRequest inValue = new CallaVik.ServiceReference.SAS_GetProviderNamesRequest();
            CallaVik.ServiceReference.SAS_GetProviderNamesResponse retVal = ((CallaVik.ServiceReference.IBinaryFile)(this)).SAS_GetProviderNames(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CallaVik.ServiceReference.SAS_GetParamsResponse CallaVik.ServiceReference.IBinaryFile.SAS_GetParams(CallaVik.ServiceReference.SAS_GetParamsRequest request) {
            return base.Channel.SAS_GetParams(request);
        }
        
        public object SAS_GetParams(string ProviderName, ref object OwnerData) {
            CallaVik.ServiceReference.SAS_GetParamsRequest inValue = new CallaVik.ServiceReference.SAS_GetParamsRequest();
            inValue.ProviderName = ProviderName;
            inValue.OwnerData = OwnerData;
            CallaVik.ServiceReference.SAS_GetParamsResponse retVal = ((CallaVik.ServiceReference.IBinaryFile)(this)).SAS_GetParams(inValue);
            OwnerData = retVal.OwnerData;
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CallaVik.ServiceReference.SAS_RowRequestResponse CallaVik.ServiceReference.IBinaryFile.SAS_RowRequest(CallaVik.ServiceReference.SAS_RowRequestRequest request) {
            return base.Channel.SAS_RowRequest(request);
        }
        
        public object SAS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData) {
            CallaVik.ServiceReference.SAS_RowRequestRequest inValue = new CallaVik.ServiceReference.SAS_RowRequestRequest();
            inValue.ProviderName = ProviderName;
            inValue.Row = Row;
            inValue.RequestType = RequestType;
            inValue.OwnerData = OwnerData;
            CallaVik.ServiceReference.SAS_RowRequestResponse retVal = ((CallaVik.ServiceReference.IBinaryFile)(this)).SAS_RowRequest(inValue);
            OwnerData = retVal.OwnerData;
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CallaVik.ServiceReference.SAS_ExecuteResponse CallaVik.ServiceReference.IBinaryFile.SAS_Execute(CallaVik.ServiceReference.SAS_ExecuteRequest request) {
            return base.Channel.SAS_Execute(request);
        }
        
        public void SAS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData) {
            CallaVik.ServiceReference.SAS_ExecuteRequest inValue = new CallaVik.ServiceReference.SAS_ExecuteRequest();
            inValue.ProviderName = ProviderName;
            inValue.CommandText = CommandText;
            inValue.Params = Params;
            inValue.OwnerData = OwnerData;
            CallaVik.ServiceReference.SAS_ExecuteResponse retVal = ((CallaVik.ServiceReference.IBinaryFile)(this)).SAS_Execute(inValue);
            Params = retVal.Params;
            OwnerData = retVal.OwnerData;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CallaVik.ServiceReference.DownloadFileResponse CallaVik.ServiceReference.IBinaryFile.DownloadFile(CallaVik.ServiceReference.DownloadFileRequest request) {
            return base.Channel.DownloadFile(request);
        }
        
        public byte[] DownloadFile(int FileTypeInt) {
            CallaVik.ServiceReference.DownloadFileRequest inValue = new CallaVik.ServiceReference.DownloadFileRequest();
            inValue.FileTypeInt = FileTypeInt;
            CallaVik.ServiceReference.DownloadFileResponse retVal = ((CallaVik.ServiceReference.IBinaryFile)(this)).DownloadFile(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CallaVik.ServiceReference.MoveFileToDBRootDirResponse CallaVik.ServiceReference.IBinaryFile.MoveFileToDBRootDir(CallaVik.ServiceReference.MoveFileToDBRootDirRequest request) {
            return base.Channel.MoveFileToDBRootDir(request);
        }
        
        public bool MoveFileToDBRootDir(int FileTypeInt, bool LeaveIfNoDateChange, bool SkipIfNoSourceFile) {
            CallaVik.ServiceReference.MoveFileToDBRootDirRequest inValue = new CallaVik.ServiceReference.MoveFileToDBRootDirRequest();
            inValue.FileTypeInt = FileTypeInt;
            inValue.LeaveIfNoDateChange = LeaveIfNoDateChange;
            inValue.SkipIfNoSourceFile = SkipIfNoSourceFile;
            CallaVik.ServiceReference.MoveFileToDBRootDirResponse retVal = ((CallaVik.ServiceReference.IBinaryFile)(this)).MoveFileToDBRootDir(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CallaVik.ServiceReference.GetConfigurationInfoResponse CallaVik.ServiceReference.IBinaryFile.GetConfigurationInfo(CallaVik.ServiceReference.GetConfigurationInfoRequest request) {
            return base.Channel.GetConfigurationInfo(request);
        }
        
        public string GetConfigurationInfo() {
            CallaVik.ServiceReference.GetConfigurationInfoRequest inValue = new CallaVik.ServiceReference.GetConfigurationInfoRequest();
            CallaVik.ServiceReference.GetConfigurationInfoResponse retVal = ((CallaVik.ServiceReference.IBinaryFile)(this)).GetConfigurationInfo(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CallaVik.ServiceReference.GetFullPatientRecordResponse CallaVik.ServiceReference.IBinaryFile.GetFullPatientRecord(CallaVik.ServiceReference.GetFullPatientRecordRequest request) {
            return base.Channel.GetFullPatientRecord(request);
        }
        
        public string GetFullPatientRecord(int SessionID, int PatientID) {
            CallaVik.ServiceReference.GetFullPatientRecordRequest inValue = new CallaVik.ServiceReference.GetFullPatientRecordRequest();
            inValue.SessionID = SessionID;
            inValue.PatientID = PatientID;
            CallaVik.ServiceReference.GetFullPatientRecordResponse retVal = ((CallaVik.ServiceReference.IBinaryFile)(this)).GetFullPatientRecord(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CallaVik.ServiceReference.UpdateTravelVaccinationsFromRenmeraResponse CallaVik.ServiceReference.IBinaryFile.UpdateTravelVaccinationsFromRenmera(CallaVik.ServiceReference.UpdateTravelVaccinationsFromRenmeraRequest request) {
            return base.Channel.UpdateTravelVaccinationsFromRenmera(request);
        }
        
        public bool UpdateTravelVaccinationsFromRenmera() {
            CallaVik.ServiceReference.UpdateTravelVaccinationsFromRenmeraRequest inValue = new CallaVik.ServiceReference.UpdateTravelVaccinationsFromRenmeraRequest();
            CallaVik.ServiceReference.UpdateTravelVaccinationsFromRenmeraResponse retVal = ((CallaVik.ServiceReference.IBinaryFile)(this)).UpdateTravelVaccinationsFromRenmera(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CallaVik.ServiceReference.GetTravelVaccinationsFileResponse CallaVik.ServiceReference.IBinaryFile.GetTravelVaccinationsFile(CallaVik.ServiceReference.GetTravelVaccinationsFileRequest request) {
            return base.Channel.GetTravelVaccinationsFile(request);
        }
        
        public byte[] GetTravelVaccinationsFile() {
            CallaVik.ServiceReference.GetTravelVaccinationsFileRequest inValue = new CallaVik.ServiceReference.GetTravelVaccinationsFileRequest();
            CallaVik.ServiceReference.GetTravelVaccinationsFileResponse retVal = ((CallaVik.ServiceReference.IBinaryFile)(this)).GetTravelVaccinationsFile(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CallaVik.ServiceReference.GetBlobResponse CallaVik.ServiceReference.IBinaryFile.GetBlob(CallaVik.ServiceReference.GetBlobRequest request) {
            return base.Channel.GetBlob(request);
        }
        
        public bool GetBlob(string RequestXML, ref string ResultInfo, ref byte[] Data) {
            CallaVik.ServiceReference.GetBlobRequest inValue = new CallaVik.ServiceReference.GetBlobRequest();
            inValue.RequestXML = RequestXML;
            inValue.ResultInfo = ResultInfo;
            inValue.Data = Data;
            CallaVik.ServiceReference.GetBlobResponse retVal = ((CallaVik.ServiceReference.IBinaryFile)(this)).GetBlob(inValue);
            ResultInfo = retVal.ResultInfo;
            Data = retVal.Data;
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CallaVik.ServiceReference.SetBlobResponse CallaVik.ServiceReference.IBinaryFile.SetBlob(CallaVik.ServiceReference.SetBlobRequest request) {
            return base.Channel.SetBlob(request);
        }
        
        public bool SetBlob(string RequestXML, ref string ResultInfo, byte[] Data) {
            CallaVik.ServiceReference.SetBlobRequest inValue = new CallaVik.ServiceReference.SetBlobRequest();
            inValue.RequestXML = RequestXML;
            inValue.ResultInfo = ResultInfo;
            inValue.Data = Data;
            CallaVik.ServiceReference.SetBlobResponse retVal = ((CallaVik.ServiceReference.IBinaryFile)(this)).SetBlob(inValue);
            ResultInfo = retVal.ResultInfo;
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CallaVik.ServiceReference.MoveBlobResponse CallaVik.ServiceReference.IBinaryFile.MoveBlob(CallaVik.ServiceReference.MoveBlobRequest request) {
            return base.Channel.MoveBlob(request);
        }
        
        public bool MoveBlob(string RequestXML, ref string ResultInfo) {
            CallaVik.ServiceReference.MoveBlobRequest inValue = new CallaVik.ServiceReference.MoveBlobRequest();
            inValue.RequestXML = RequestXML;
            inValue.ResultInfo = ResultInfo;
            CallaVik.ServiceReference.MoveBlobResponse retVal = ((CallaVik.ServiceReference.IBinaryFile)(this)).MoveBlob(inValue);
            ResultInfo = retVal.ResultInfo;
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CallaVik.ServiceReference.GetBlobInfoForBriefcaseResponse CallaVik.ServiceReference.IBinaryFile.GetBlobInfoForBriefcase(CallaVik.ServiceReference.GetBlobInfoForBriefcaseRequest request) {
            return base.Channel.GetBlobInfoForBriefcase(request);
        }
        
        public bool GetBlobInfoForBriefcase(System.DateTime _DateFrom, System.DateTime _DateTo, ref long _TotalFiles, ref long _TotalFilesSize) {
            CallaVik.ServiceReference.GetBlobInfoForBriefcaseRequest inValue = new CallaVik.ServiceReference.GetBlobInfoForBriefcaseRequest();
            inValue._DateFrom = _DateFrom;
            inValue._DateTo = _DateTo;
            inValue._TotalFiles = _TotalFiles;
            inValue._TotalFilesSize = _TotalFilesSize;
            CallaVik.ServiceReference.GetBlobInfoForBriefcaseResponse retVal = ((CallaVik.ServiceReference.IBinaryFile)(this)).GetBlobInfoForBriefcase(inValue);
            _TotalFiles = retVal._TotalFiles;
            _TotalFilesSize = retVal._TotalFilesSize;
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CallaVik.ServiceReference.BlobUtilChangePatientIDResponse CallaVik.ServiceReference.IBinaryFile.BlobUtilChangePatientID(CallaVik.ServiceReference.BlobUtilChangePatientIDRequest request) {
            return base.Channel.BlobUtilChangePatientID(request);
        }
        
        public bool BlobUtilChangePatientID(int OldPatientID, int NewPatientID) {
            CallaVik.ServiceReference.BlobUtilChangePatientIDRequest inValue = new CallaVik.ServiceReference.BlobUtilChangePatientIDRequest();
            inValue.OldPatientID = OldPatientID;
            inValue.NewPatientID = NewPatientID;
            CallaVik.ServiceReference.BlobUtilChangePatientIDResponse retVal = ((CallaVik.ServiceReference.IBinaryFile)(this)).BlobUtilChangePatientID(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CallaVik.ServiceReference.BlobUtilChangeImageIDResponse CallaVik.ServiceReference.IBinaryFile.BlobUtilChangeImageID(CallaVik.ServiceReference.BlobUtilChangeImageIDRequest request) {
            return base.Channel.BlobUtilChangeImageID(request);
        }
        
        public bool BlobUtilChangeImageID(int PatientID, int OldImageID, int NewImageId) {
            CallaVik.ServiceReference.BlobUtilChangeImageIDRequest inValue = new CallaVik.ServiceReference.BlobUtilChangeImageIDRequest();
            inValue.PatientID = PatientID;
            inValue.OldImageID = OldImageID;
            inValue.NewImageId = NewImageId;
            CallaVik.ServiceReference.BlobUtilChangeImageIDResponse retVal = ((CallaVik.ServiceReference.IBinaryFile)(this)).BlobUtilChangeImageID(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CallaVik.ServiceReference.BlobUtilChangeReferralIDResponse CallaVik.ServiceReference.IBinaryFile.BlobUtilChangeReferralID(CallaVik.ServiceReference.BlobUtilChangeReferralIDRequest request) {
            return base.Channel.BlobUtilChangeReferralID(request);
        }
        
        public bool BlobUtilChangeReferralID(int PatientID, int OldImageID, int NewImageId) {
            CallaVik.ServiceReference.BlobUtilChangeReferralIDRequest inValue = new CallaVik.ServiceReference.BlobUtilChangeReferralIDRequest();
            inValue.PatientID = PatientID;
            inValue.OldImageID = OldImageID;
            inValue.NewImageId = NewImageId;
            CallaVik.ServiceReference.BlobUtilChangeReferralIDResponse retVal = ((CallaVik.ServiceReference.IBinaryFile)(this)).BlobUtilChangeReferralID(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CallaVik.ServiceReference.GetPatientBlobFileResponse CallaVik.ServiceReference.IBinaryFile.GetPatientBlobFile(CallaVik.ServiceReference.GetPatientBlobFileRequest request) {
            return base.Channel.GetPatientBlobFile(request);
        }
        
        public bool GetPatientBlobFile(int PatientID, ref int NextPatient, ref int LoadPosition, ref int DataSize, ref byte[] Data) {
            CallaVik.ServiceReference.GetPatientBlobFileRequest inValue = new CallaVik.ServiceReference.GetPatientBlobFileRequest();
            inValue.PatientID = PatientID;
            inValue.NextPatient = NextPatient;
            inValue.LoadPosition = LoadPosition;
            inValue.DataSize = DataSize;
            inValue.Data = Data;
            CallaVik.ServiceReference.GetPatientBlobFileResponse retVal = ((CallaVik.ServiceReference.IBinaryFile)(this)).GetPatientBlobFile(inValue);
            NextPatient = retVal.NextPatient;
            LoadPosition = retVal.LoadPosition;
            DataSize = retVal.DataSize;
            Data = retVal.Data;
            return retVal.@return;
        }
    }
}
