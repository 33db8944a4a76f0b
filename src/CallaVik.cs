using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Ers.Util;
using Gpx;
using CallaVik.common;
using JetBrains.Annotations;

namespace CallaVik
{
    /// <summary>
    ///   Implementation of the GpxBase class allowing extraction of GPX data from
    ///   the Renmera application's database.
    /// </summary>
    public class CallaVik : GpxBase, IDisposable
    {
        #region Private Class Fields

        private const string INI_FILE_NAME = "CRS_Client.ini";
        private const string SECTION_RECORD_CONNECT = "RecordConnect";
        private const string SECTION_APP_SERVER = "AppServer";
        private const string URL_INI_KEY = "URL";

        private const string DOCTOR_CODE = "DOCTOR_CODE";
        private const string DOCTOR_BRANCH = "CLINIC_CODE";

        private const string PATIENT_ID = "PATIENT_ID";

        private string _installPath;


        private string _iniFile;

        private string url = "";
        private Dictionary<string, string> doctors;

        private DatabaseAccess DataAccess { get; set; }

        private bool _delayLoading;
        #endregion

        /// <summary>
        ///  Implements the DelayedLoading property.</summary>
        public override bool DelayedLoading
        {
            get { return _delayLoading; }
            set
            {
                _delayLoading = value;
                Logger.LogInfo("Renmera, DelayedLoading, LazyLoadingSet:" + value);
            }
        }

        #region Constructors

        /// <summary>
        /// Public zero args constructor</summary>
        public CallaVik()
        {
        }

        #endregion
        #region Public Class Methods

        /// <summary>
        ///   Establish the connection for use in various methods.</summary>
        /// <param name="properties">
        ///   connection properties sent from client code as a dictionary collection </param>
        /// <returns>
        ///   void</returns>
        public override void Open(Dictionary<string, string> properties)
        {
            //reading all parameters from dictionary collection
            string installOfficeDbPath = "";
            string clinicalDbPath = "";
            string icpcDbPath = "";
            string mimsDbPath = "";
            string logLevel = "";
            string logPath = "";

            // Indexing the dictionary throws KeyNotFoundException if any expected key is absent,
            // so callers must supply all seven keys, even with empty values.
            installOfficeDbPath = properties[RenmeRaProperties.OfficeDb];
            clinicalDbPath = properties[RenmeRaProperties.ClinicalDb];
            icpcDbPath = properties[RenmeRaProperties.ICPCDb];
            mimsDbPath = properties[RenmeRaProperties.MIMSDb];
            _installPath = properties[RenmeRaProperties.IniPath];

            logLevel = properties[RenmeRaProperties.LogLevel];
            logPath = properties[RenmeRaProperties.LogPath];

            //Logging setup
            Logger.SetApplicationName("Renmera");
            Logger.SetLogPath(logPath);
            // LogLevel must be an integer string; Int32.Parse throws on an empty or non-numeric
            // value, and this happens before any logging is configured, so such a failure leaves
            // no log entry.
            TraceLevel level = Utils.NumToEnum<TraceLevel>(Int32.Parse(logLevel));
            Logger.SetLevel(level);

            Logger.LogInfo("Renmera, Open method");
            Logger.LogInfo("LogPath: " + logPath);
            Logger.LogInfo("LogLevel: " + logLevel);

            Logger.LogInfo("OfficePath: " + installOfficeDbPath);
            Logger.LogInfo("ClinicalPath: " + clinicalDbPath);
            Logger.LogInfo("IcpcPath: " + icpcDbPath);
            Logger.LogInfo("MimsPath: " + mimsDbPath);
            Logger.LogInfo("_installPath: " + _installPath);

            // The database access object is created here and nowhere else, so Close, Dispose and
            // every data query require Open(Dictionary) to have run first.
            DataAccess = new DatabaseAccess();
            DataAccess.InitFb(clinicalDbPath, installOfficeDbPath, icpcDbPath, mimsDbPath);

            // The ini file name is appended directly to the install path, so IniPath must already
            // end with a directory separator; without it the path runs the folder name into the
            // file name.
            _iniFile = _installPath + INI_FILE_NAME;
            // The application server URL is read once here and passed on to the pathology and
            // document services for every later request.
            url = IniFileUtils.GetIniSetting(_iniFile, SECTION_APP_SERVER, URL_INI_KEY);
            // The doctor map is loaded once at open and reused by the immunisation, pathology and
            // document calls, so doctors added afterwards are not seen until Open runs again.
            doctors = GpxServices.GetTreatingDoctorsName(DataAccess);
        }

        /// <summary>
        ///   Establish the connection for use in various methods.</summary>
        /// <param name="connectionString">
        ///   connection properties sent from client code</param>
        /// <returns>
        ///   void</returns>
        override public void Open(string connectionString)
        {
            // This overload only logs; it sets up no database access, so IsOpen stays false after
            // it.
            Logger.LogInfo("RenmeRa: Open(" + connectionString + ")");
        }

        /// <summary>
        ///   Close the open connection to the database </summary>
        /// <returns>
        ///   void</returns>
        public override void Close()
        {
            Logger.LogInfo("RenmeRa: Close()");
            // Throws NullReferenceException if Open(Dictionary) has not run, since DataAccess is
            // set only there.
            DataAccess.CloseDbConnection();
        }

        /// <summary>
        ///   Returns true if the connection is currently open, false if not</summary>
        /// <value>
        ///   True if the connection is currently open, false if not</value>
        public override bool IsOpen
        {
            // False before Open(Dictionary), since DataAccess is null until then.
            get { return DataAccess != null && DataAccess.IsOpen(); }
        }

        /// <summary>
        ///   Gets the current provider id used in the application</summary>
        public override string GetCurrentProviderId()
        {
            // The doctor code is read from the ini file on every call, so it follows changes made
            // by the running application without reopening.
            string currentDoctorCode = IniFileUtils.GetIniSetting(_iniFile, SECTION_RECORD_CONNECT, DOCTOR_CODE);
            Logger.LogInfo("Renmera GetCurrentProviderId, doctorCode=" + currentDoctorCode);
            return currentDoctorCode;
        }

        /// <summary>
        ///   Gets an object representing the provider identified by "providerId"</summary>
        /// <param name="providerId">
        ///   the id of the provided whose information is to be retrieved </param>
        /// <returns>
        ///   A GpxProvider object</returns>
        public override GpxProvider GetProviderDetails(string providerId)
        {
            Logger.LogInfo("RenmeRa: GetProviderDetails(" + providerId + ")");

            GpxProvider provider = null;

            // This line runs before the lookup, so the logged provider is always null.
            Logger.LogInfo("RenmeRa: GetProviderDetails(" + providerId + "): " + provider);

            provider = GpxServices.GetProviderDetails(DataAccess, providerId);
            return provider;
        }

        /// <summary>
        ///   Returns the current patient id (PAT_ID) selected in the CRS Client for the doctor currently
        ///   using your product</summary>
        /// <returns>
        ///   The patient id, or null if no patient is selected</returns>
        public override string GetCurrentPatientId()
        {
            string patientId = "";
            // The ini file is read only while the connection is open and the checked process is
            // running; otherwise the id stays empty and is reported as no patient.
            if (IsOpen && GpxServices.IsProcessRunning())
            {
                patientId = IniFileUtils.GetIniSetting(_iniFile, SECTION_RECORD_CONNECT, PATIENT_ID);
            }
            // A null id from the ini reader is returned as null without being logged.
            if (patientId != null)
            {
                // Both an empty value and "0" in the ini file mean no patient is selected, and
                // both give null to the caller.
                if (patientId.Equals("") || patientId.Equals("0"))
                {
                    return null;
                }
            }
            Logger.LogInfo("RenmeRa: GetCurrentPatientId(): " + patientId);

            return patientId;
        }

        /// <summary>
        ///   Returns an Gpxpatient object for the patient identified by patientId</summary>
        /// <param name="patientId">
        ///   The patient's identifier (PAT_ID in Renmera)</param>
        /// <returns>
        ///   A GpxPatient object</returns>
        public override GpxPatient GetPatientDetails(string patientId)
        {
            Logger.LogInfo("RenmeRa: GetPatientDetails(" + patientId + ")");
            if (String.IsNullOrEmpty(patientId))
            {
                return null;
            }
            // Int32.Parse throws on a non-numeric id; only null and empty ids are turned away by
            // the check above, and the same holds in each method below.
            int patient = Int32.Parse(patientId);

            GpxPatient retvalue = GpxServices.GetPatientDetails(DataAccess, patient);
            Logger.LogInfo("RenmeRa: GetPatientDetails(" + patientId + "): " + retvalue);
            return retvalue;
        }

        /// <summary>
        ///   Returns a list of adverse reactions for the current patient
        ///   which are on or after the minEnteredDate.</summary>
        /// <param name="patientId">
        ///   The patient's identifier (PAT_ID in Renmera)</param>
        /// <param name="minEnteredDate">
        ///   Only adverse reactions recorded on or after this date will be considered </param>
        /// <returns>
        ///   A list of GpxAdverseReaction objects</returns>
        public override List<GpxAdverseReaction> GetAdverseReactions(string patientId, DateTime minEnteredDate)
        {
            Logger.LogInfo("RenmeRa: GetPatientDetails(" + patientId + ")");
            if (String.IsNullOrEmpty(patientId))
            {
                return null;
            }
            int patient = Int32.Parse(patientId);

            List<GpxAdverseReaction> retvalue = GpxServices.GetAdverseReactionList(DataAccess, patient, minEnteredDate);
            // Count is read with no null check, so the service must return a list, possibly empty,
            // never null.
            Logger.LogInfo("RenmeRa: GetAdverseReactions(" + patientId + "): found " + retvalue.Count);
            return retvalue;
        }

        /// <summary>
        ///   Return a list of diagnoses
        ///   for the current patient on or after the minEnteredDate.</summary>
        /// <param name="patientId">
        ///   The patient's identifier (PAT_ID in Renmera)</param>
        /// <param name="minEnteredDate">
        ///   Only diagnoses recorded on or after this date will be considered </param>
        /// <returns>
        ///   A list of GpxDiagnosis objects</returns>
        public override List<GpxDiagnosis> GetDiagnoses(string patientId, DateTime minEnteredDate)
        {
            Logger.LogInfo("RenmeRa: GetPatientDetails(" + patientId + ")");
            if (String.IsNullOrEmpty(patientId))
            {
                return null;
            }
            Int32 patient = Int32.Parse(patientId);

            List<GpxDiagnosis> retvalue = GpxServices.GetDiagnosesList(DataAccess, patient, minEnteredDate);
            // Zero matching records give an empty list, not null; null comes back only for a null
            // or empty patient id.
            Logger.LogInfo("RenmeRa: GetDiagnoses(" + patientId + "): found " + retvalue.Count + " records.  Unable to extract ");
            return retvalue;
        }

        /// <summary>
        ///   Return a list of immunisations for the current patient on or after the
        ///   minEnteredDate</summary>
        /// <param name="patientId">
        ///   The patient's identifier (PAT_ID in Renmera)</param>
        /// <param name="minEnteredDate">
        ///   Only immunisations recorded on or after this date will be considered </param>
        /// <returns>
        ///   A list of GpxImmunisation objects</returns>
        public override List<GpxImmunisation> GetImmunisations(string patientId, DateTime minEnteredDate)
        {
            Logger.LogInfo("RenmeRa: GetPatientDetails(" + patientId + ")");
            if (String.IsNullOrEmpty(patientId))
            {
                return null;
            }
            int patient = Int32.Parse(patientId);

            List<GpxImmunisation> retvalue = GpxServices.GetImmunisationList(DataAccess, patient, minEnteredDate,doctors);
            Logger.LogInfo("RenmeRa: GetDiagnoses(" + patientId + "): found " + retvalue.Count + " records.  Unable to extract ");
            return retvalue;
        }

        /// <summary>
        ///   Return a list of medicines prescribed/provided by the provider</summary>
        /// <param name="patientId">
        ///   The patient's identifier (PAT_ID in Renmera)</param>
        /// <param name="minEnteredDate">
        ///   Only medications prescribed/provided on or after this date will be considered </param>
        /// <returns>
        ///   A list of GpxMedication objects</returns>
        public override List<GpxMedication> GetMedications(string patientId, DateTime minEnteredDate)
        {
            Logger.LogInfo("RenmeRa: GetPatientDetails(" + patientId + ")");
            if (String.IsNullOrEmpty(patientId))
            {
                return null;
            }
            int patient = Int32.Parse(patientId);

            List<GpxMedication> retvalue = GpxServices.GetMedicationsList(DataAccess, patient, minEnteredDate);
            Logger.LogInfo("RenmeRa: GetMedications(" + patientId + "): found " + retvalue.Count + " records.  Unable to extract ");
            return retvalue;
        }

        /// <summary>
        ///   Return a list of observational data for the current patient</summary>
        /// <param name="patientId">
        ///   The patient's identifier (PAT_ID in Renmera)</param>
        /// <param name="minEnteredDate">
        ///   Only observations recorded on or after this date will be considered </param>
        /// <returns>
        ///   A list of GpxObservation objects</returns>
        public override List<GpxObservation> GetObservations(string patientId, DateTime minEnteredDate)
        {
            Logger.LogInfo("RenmeRa: GetPatientObservations(" + patientId + ")");
            if (String.IsNullOrEmpty(patientId))
            {
                return null;
            }
            int patient = Int32.Parse(patientId);

            List<GpxObservation> retvalue = GpxServices.GetObservations(DataAccess, patient, minEnteredDate);
            Logger.LogInfo("RenmeRa: GetObservations(" + patientId + "): found " + retvalue.Count + " records.  Unable to extract ");
            return retvalue;
        }

        /// <summary>
        ///   Extract specific observation data attributes that have been requested,
        ///   e.g. most recent tobacco reading, BP reading etc</summary>
        public static int ExtractSpecificObservations(GpxObservationManager observationManager,
                                                      Dictionary<GpxCode, List<GpxCode>> observationCodes)
        {
            Logger.LogInfo("RenmeRa: ExtractSpecificObservations");

            List<GpxObservation> tmpList = new List<GpxObservation>();
            // An empty list is passed in and 0 is always returned, whatever codes are requested.
            observationManager.AddObservationGroups(tmpList);
            return 0;
        }

        /// <summary>
        ///   Return a list of recently performed pathology tests on or after the minEnteredDate</summary>
        /// <param name="patientId">
        ///   The patient's identifier (PAT_ID in Renmera)</param>
        /// <param name="minEnteredDate">
        ///   Only pathology reports recorded on or after this date will be considered </param>
        /// <returns>
        ///   A list of GpxPathologyReport objects</returns>
        public override List<GpxPathologyReport> GetPathologyReports(string patientId, DateTime minEnteredDate)
        {
            Logger.LogInfo("RenmeRa: GetPathologyReports(" + patientId + ")");
            if (String.IsNullOrEmpty(patientId))
            {
                return null;
            }
            int patient = Int32.Parse(patientId);

            List<GpxPathologyReport> retvalue;
                        
            retvalue = GpxServices.GetPathologyReports(DataAccess, patient, minEnteredDate, doctors, url);
            Logger.LogInfo("RenmeRa: PathologyReports(" + patientId + "): found " + retvalue.Count + " records.  Unable to extract ");

            return retvalue;
        }

        /// <summary>
        ///   Returns a list of procedures on or after minEnteredDate.</summary>
        /// <param name="patientId">
        ///   The patient's identifier(PAT_ID in Renmera)</param>
        /// <param name="minEnteredDate">
        ///   Only procedure records occurring on or after this date will be considered </param>
        public override List<GpxProcedure> GetProcedures(string patientId, DateTime minEnteredDate)
        {
            Logger.LogInfo("RenmeRa: GetProcedures(" + patientId + ")");
            if (String.IsNullOrEmpty(patientId))
            {
                return null;
            }
            int patient = Int32.Parse(patientId);

            List<GpxProcedure> retvalue = GpxServices.GetProcedures(DataAccess, patient, minEnteredDate);
            Logger.LogInfo("RenmeRa: Procedures(" + patientId + "): found " + retvalue.Count + " records.  Unable to extract ");
            return retvalue;
        }

        /// <summary>
        ///   Return a list of Attachments for the current patient on or after the minEnteredDate</summary>
        /// <param name="patientId">
        ///   The patient's identifier(PAT_ID in Renmera)</param>
        /// <param name="minEnteredDate">
        ///   Only document records recorded on or after this date will be considered </param>
        /// <returns>
        ///   A list of GpxDocument objects</returns>
        public override List<GpxDocument> GetDocuments(string patientId, DateTime minEnteredDate)
        {
            Logger.LogInfo("RenmeRa: GetDocuments(" + patientId + ")");
            Logger.LogInfo("RenmeRa: GetDocuments LAZYLOADING(" + DelayedLoading + ")");
            if (String.IsNullOrEmpty(patientId))
            {
                return null;
            }
            int patient = Int32.Parse(patientId);

            List<GpxDocument> retvalue;
            
            Logger.LogInfo("RenmeRa: Documents before GpxDocumentService");
            // DelayedLoading is passed through to the document service, which decides from it how
            // document content is fetched.
            retvalue = GpxDocumentService.GetDocuments(url, DelayedLoading, DataAccess, patient, minEnteredDate, doctors);
            Logger.LogInfo("RenmeRa: Documents after GpxDocumentService");

            Logger.LogInfo("RenmeRa: Documents(" + patientId + "): found " + retvalue.Count + " records.");

            return retvalue;
        }

        /// <summary>
        ///   Return a list of provider notes for the current patient on or after the
        ///   minEnteredDate.</summary>
        /// <param name="patientId">
        ///   The patient's identifier (PAT_ID in Renmera)</param>
        /// <param name="minEnteredDate">
        ///   Only provider notes recorded on or after this date will be considered </param>
        /// <returns>
        ///   A list of GpxProviderNotes objects</returns>
        public override List<GpxProviderNotes> GetProviderNotes(string patientId, DateTime minEnteredDate)
        {
            Logger.LogInfo("RenmeRa: GetProviderNotes(" + patientId + ")");
            if (String.IsNullOrEmpty(patientId))
            {
                return null;
            }
            int patient = Int32.Parse(patientId);

            List<GpxProviderNotes> retvalue = GpxServices.GetProviderNotes(DataAccess, patient, minEnteredDate);
            Logger.LogInfo("RenmeRa: GetProviderNotes(" + patientId + "): found " + retvalue.Count + " records.  Unable to extract ");
            return retvalue;
        }
        #endregion

        public override List<GpxDocument> GetDocumentContent(GpxDocument document)
        {
            // A null document gives null without any call to the service.
            if (document == null)
                return null; 

            Logger.LogInfo("RenmeRa: GetDocumentContent(" + document.DocumentId + ")");
            Logger.LogInfo("RenmeRa: Documents before GpxDocumentService");
            // Content is fetched by way of the application server URL read in Open, not from the
            // database connection.
            List<GpxDocument> retvalue = GpxDocumentService.GetDocumentContent(document, url);
            Logger.LogInfo("RenmeRa: Documents after GpxDocumentService");
            return retvalue;
        }
        
        public void Dispose()
        {
            if (DataAccess != null)
                DataAccess.Dispose();
        }
    }
}
