/*
 * Reads a patient's demographic and clinical records from several databases reached through
 * DatabaseAccess and maps each row into Gpx model objects. Each reader builds a SQL string with
 * its values written inline, runs it through a command and reader that are disposed on exit, and
 * copies trimmed column values into new objects. A DateTime equal to MIN_DATE means "no date
 * filter"; any other value adds a ">=" clause on a column that differs per record type. Diagnoses
 * and procedures split the same problem table using IsItProblem against the ICPC database, and
 * medications look up a generic name per row in the MIMS database. Pathology reports pull their
 * measures through PopulatePathologyResult and their body from a remote service. Observations are
 * read in two passes: groups first, then one query per group. The doctor-name map from
 * GetTreatingDoctorsName is passed into the immunisation and pathology readers.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.OleDb;
using System.Diagnostics;
using System.Globalization;
using System.Linq;

using Ers.Util;

using Gpx;

using CallaVik.common;

namespace CallaVik
{
    /// <summary>
    /// Stateless static class: apart from the two constants, nothing is kept between calls. Each
    /// method takes the caller's DatabaseAccess and opens its own command and reader, so calls can
    /// be made in any order.
    /// </summary>
    public static class GpxServices
    {
        // ReSharper disable InconsistentNaming
        private const string PROCESS_NAME = "CRS_Client";
        // ReSharper restore InconsistentNaming
        private static DateTime MIN_DATE = new DateTime(1900, 1, 1);

        /// <summary>
        /// Doubles each single quote so a string can sit inside a quoted SQL literal, e.g. O'Brien
        /// becomes O''Brien. Null passes through, and string.Format renders it as empty. Integer
        /// ids are formatted straight into the SQL and never go through this.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Looks up the provider number for one doctor at one clinic in the patients database.
        /// Returns null when either code is null or empty, or when no row matches. If several rows
        /// match, only the first one the reader returns is used.
        /// </summary>
        public static string GetProviderNumber(DatabaseAccess dataAccess, string doctorCode, string doctorBranch)
        {
            string providerNumber = null;
            // Logs before the guard, so calls with missing codes still appear in the log.
            Logger.LogInfo("GetProviderNumber Renmera doctorCode:" + doctorCode + " Renmera doctorBranch:" + doctorBranch);

            if (string.IsNullOrEmpty(doctorCode) || string.IsNullOrEmpty(doctorBranch))
            {
                return null;
            }

            // Both codes are trimmed before escaping, so padded input such as " D1 " is compared
            // as "D1".
            var sql = string.Format("select PROVIDER_NUMBER from TREATING_DOCTOR_LOCATIONS where DOCTOR_CODE='{0}' and CLINIC_CODE='{1}'", EscapeSql(doctorCode.Trim()), EscapeSql(doctorBranch.Trim()));
            using (DbCommand command = dataAccess.getPatientsCommand(sql))
            {
                // ReSharper disable AccessToDisposedClosure
                using (DbDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        // Trim() leaves NUL characters in place because NUL is not whitespace, so
                        // a second pass with Trim(char 0) strips NULs from both ends.
                        providerNumber = reader.GetString(reader.GetOrdinal("PROVIDER_NUMBER")).Trim().Trim(Convert.ToChar(0));
                    }
                }
                // ReSharper restore AccessToDisposedClosure
            }
            Logger.LogInfo("providerNumber:" + providerNumber);
            return providerNumber;
        }

        /// <summary>
        /// Builds a GpxProvider for a doctor code by joining doctor locations, doctors and clinics.
        /// Returns null for a null or empty id, or when the join yields no row.
        /// </summary>
        public static GpxProvider GetProviderDetails(DatabaseAccess dataAccess, string providerId)
        {
            GpxProvider gpxProvider = null;
            Logger.LogInfo("GetProviderDetails Renmera providerId:" + providerId);
            if (string.IsNullOrEmpty(providerId))
            {
                return null;
            }

            // The comma joins act as inner joins, so a doctor with no location, or a location with
            // no clinic, yields no row and the method returns null. With several locations there
            // is no ORDER BY, so which clinic's phone and address are used depends on the row
            // order the database returns.
            var sql = string.Format(@"
                     SELECT TDL.PROVIDER_NUMBER, TDL.DOCTOR_CODE, TD.PRESCRIBER_NO, TD.TITLE,
                     TD.GIVEN_NAME, TD.FAMILY_NAME, TD.EMAIL,
                     CL.PHONE_NUMBER_1, CL.PHONE_NUMBER_2, CL.PHONE_NUMBER_3, CL.FAX_NUMBER,
                     CL.ADDRESS_LINE_1, CL.ADDRESS_LINE_2,
                     CL.SUBURB_TOWN, CL.POSTCODE
                     FROM TREATING_DOCTOR_LOCATIONS TDL, TREATING_DOCTORS TD, CLINICS CL
                     WHERE TDL.DOCTOR_CODE='{0}'
                     AND TDL.CLINIC_CODE=CL.CLINIC_CODE
                     AND TD.DOCTOR_CODE=TDL.DOCTOR_CODE
                     ", EscapeSql(providerId.Trim()));
            using (DbCommand command = dataAccess.getPatientsCommand(sql))
            {
                // ReSharper disable AccessToDisposedClosure
                using (DbDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        // Every string column is trimmed and NUL-stripped the same way as in
                        // GetProviderNumber.
                        gpxProvider = new GpxProvider
                                          {
                                              Email = reader.GetString(reader.GetOrdinal("EMAIL")).Trim().Trim(Convert.ToChar(0)),
                                              ProviderNumber = reader.GetString(reader.GetOrdinal("PROVIDER_NUMBER")).Trim().Trim(Convert.ToChar(0)),
                                              Fax = reader.GetString(reader.GetOrdinal("FAX_NUMBER")).Trim().Trim(Convert.ToChar(0)),
                                              GivenNames = reader.GetString(reader.GetOrdinal("GIVEN_NAME")).Trim().Trim(Convert.ToChar(0)),
                                              Surname = reader.GetString(reader.GetOrdinal("FAMILY_NAME")).Trim().Trim(Convert.ToChar(0)),
                                              PrescriberNumber = reader.GetString(reader.GetOrdinal("PRESCRIBER_NO")).Trim().Trim(Convert.ToChar(0)),
                                              ProviderId = reader.GetString(reader.GetOrdinal("DOCTOR_CODE")).Trim().Trim(Convert.ToChar(0)),
                                              Title = reader.GetString(reader.GetOrdinal("TITLE")).Trim().Trim(Convert.ToChar(0)),
                                          };
                        // WorkPhone takes the first non-empty of the three clinic phone numbers;
                        // e.g. with PHONE_NUMBER_1 empty and PHONE_NUMBER_2 set, PHONE_NUMBER_2 is
                        // used. If all three are empty it stays empty.
                        gpxProvider.WorkPhone = reader.GetString(reader.GetOrdinal("PHONE_NUMBER_1")).Trim().Trim(Convert.ToChar(0));
                        if (string.IsNullOrEmpty(gpxProvider.WorkPhone))
                            gpxProvider.WorkPhone = reader.GetString(reader.GetOrdinal("PHONE_NUMBER_2")).Trim().Trim(Convert.ToChar(0));
                        if (string.IsNullOrEmpty(gpxProvider.WorkPhone))
                            gpxProvider.WorkPhone = reader.GetString(reader.GetOrdinal("PHONE_NUMBER_3")).Trim().Trim(Convert.ToChar(0));

                        // Address fields come from the clinic row, not the doctor.
                        gpxProvider.Address.Line1 = reader.GetString(reader.GetOrdinal("ADDRESS_LINE_1")).Trim().Trim(Convert.ToChar(0));
                        gpxProvider.Address.Line2 = reader.GetString(reader.GetOrdinal("ADDRESS_LINE_2")).Trim().Trim(Convert.ToChar(0));
                        gpxProvider.Address.Postcode = reader.GetString(reader.GetOrdinal("POSTCODE")).Trim().Trim(Convert.ToChar(0));
                        gpxProvider.Address.Suburb = reader.GetString(reader.GetOrdinal("SUBURB_TOWN")).Trim().Trim(Convert.ToChar(0));
                    }
                }
                // ReSharper restore AccessToDisposedClosure
            }
            // Only logged when a row was found.
            if (gpxProvider != null)
                Logger.LogInfo("GetProviderDetails Renmera providerid:" + gpxProvider.ProviderId + " Renmera ProviderNumber:" + gpxProvider.ProviderNumber);
            return gpxProvider;
        }
        /// <summary>
        /// Reads one PATIENTS row by numeric id and returns null when no row exists. The id is an
        /// int, so it is written into the SQL unquoted and needs no escaping.
        /// </summary>
        public static GpxPatient GetPatientDetails(DatabaseAccess dataAccess, int patientId)
        {
            // PATIENTS
            GpxPatient gpxPatient = null;
            Logger.LogInfo("GetPatientDetails Renmera patientId:" + patientId);
            var sql = string.Format(@"
                     select PATIENT_ID, TITLE, GIVEN_NAME, FAMILY_NAME, DATE_OF_BIRTH,
                     GENDER, ATSI, EMAIL_ADDRESS, HOME_PHONE, WORK_PHONE, MOBILE_PHONE,
                     HOME_ADDRESS_LINE_1, HOME_ADDRESS_LINE_2, HOME_SUBURB_TOWN, HOME_POSTCODE
                     from PATIENTS
                     where PATIENT_ID={0}
                    ", patientId);
            // Uses the patients database command, as the provider lookups do.
            using (DbCommand command = dataAccess.getPatientsCommand(sql))
            {
                // ReSharper disable AccessToDisposedClosure
                using (DbDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    // ReSharper restore AccessToDisposedClosure
                    {
                        gpxPatient = new GpxPatient
                            {
                                PatientId = patientId.ToString(CultureInfo.InvariantCulture),
                                Email = reader.GetString(reader.GetOrdinal("EMAIL_ADDRESS")).Trim().Trim(Convert.ToChar(0)),
                                GivenNames = reader.GetString(reader.GetOrdinal("GIVEN_NAME")).Trim().Trim(Convert.ToChar(0)),
                                Surname = reader.GetString(reader.GetOrdinal("FAMILY_NAME")).Trim().Trim(Convert.ToChar(0)),
                                HomePhone = reader.GetString(reader.GetOrdinal("HOME_PHONE")).Trim().Trim(Convert.ToChar(0)),
                                MobilePhone = reader.GetString(reader.GetOrdinal("MOBILE_PHONE")).Trim().Trim(Convert.ToChar(0)),
                                WorkPhone = reader.GetString(reader.GetOrdinal("WORK_PHONE")).Trim().Trim(Convert.ToChar(0)),
                                Title = reader.GetString(reader.GetOrdinal("TITLE")).Trim().Trim(Convert.ToChar(0)),
                                AtsiStatus = GetAtsiStatus(reader)
                            };

                        // DATE_OF_BIRTH is the only nullable column checked here; a NULL leaves
                        // DateOfBirth null instead of failing on GetDateTime.
                        var ordinal = reader.GetOrdinal("DATE_OF_BIRTH");
                        if (!reader.IsDBNull(ordinal))
                        {
                            gpxPatient.DateOfBirth = reader.GetDateTime(ordinal);
                        }
                        else
                        {
                            gpxPatient.DateOfBirth = null;
                        }
                        // Gender is trimmed, NUL-stripped and upper-cased before matching, so "f "
                        // becomes "F". Anything other than F or M, including an empty string, maps
                        // to IndeterminateGender.
                        switch (reader.GetString(reader.GetOrdinal("GENDER")).Trim().Trim(Convert.ToChar(0)).ToUpper())
                        {
                            case "F":
                                gpxPatient.Gender = GpxGenderCode.FemaleGender;
                                break;
                            case "M":
                                gpxPatient.Gender = GpxGenderCode.MaleGender;
                                break;
                            default:
                                gpxPatient.Gender = GpxGenderCode.IndeterminateGender;
                                break;
                        }

                        gpxPatient.Address.Line1 = reader.GetString(reader.GetOrdinal("HOME_ADDRESS_LINE_1")).Trim().Trim(Convert.ToChar(0));
                        gpxPatient.Address.Line2 = reader.GetString(reader.GetOrdinal("HOME_ADDRESS_LINE_2")).Trim().Trim(Convert.ToChar(0));
                        gpxPatient.Address.Postcode = reader.GetString(reader.GetOrdinal("HOME_POSTCODE")).Trim().Trim(Convert.ToChar(0));
                        gpxPatient.Address.Suburb = reader.GetString(reader.GetOrdinal("HOME_SUBURB_TOWN")).Trim().Trim(Convert.ToChar(0));
                        // Runs after Postcode is assigned because the state is derived from it;
                        // moving it above the postcode line would pass the old value.
                        gpxPatient.Address.State = Utils.GetStateForPostcode(gpxPatient.Address.Postcode);
                    }
                }
            }
            return gpxPatient;
        }

        /// <summary>
        /// True when at least one local process with PROCESS_NAME exists, regardless of who started
        /// it.
        /// </summary>
        public static bool IsProcessRunning()
        {
            return Process.GetProcessesByName(PROCESS_NAME).Length > 0;
        }

        /// <summary>
        /// Maps the numeric ATSI column to a GpxATSICode. NULL and a FormatException both give
        /// Other; codes 1 to 4 get their own values, and 5, 6 and any other number fall to Other.
        /// Only FormatException is caught, so any other exception from the read reaches
        /// GetPatientDetails.
        /// </summary>
        private static GpxATSICode GetAtsiStatus(DbDataReader reader)
        {

            if (!reader.IsDBNull(reader.GetOrdinal("ATSI")))
            {
                int atsi;
                try
                {
                    atsi = reader.GetInt32(reader.GetOrdinal("ATSI"));
                }
                catch (FormatException)
                {
                    return GpxATSICode.Other;
                }

                switch (atsi)
                {
                    case 1:
                        return GpxATSICode.Aboriginal;
                    case 2:
                        return GpxATSICode.TorresStraitIslander;
                    case 3:
                        return GpxATSICode.AboriginalAndTorresStraitIslander;
                    case 4:
                        return GpxATSICode.NotStated;
                    case 5:
                    case 6:
                    default:
                        return GpxATSICode.Other;
                }
            }
            return GpxATSICode.Other;
        }

        /// <summary>
        /// Returns the patient's non-deleted allergy rows, excluding ALLERGY_TYPE_ID 7, created on
        /// or after minEnteredDate. Unlike the other list readers, this one always adds the date
        /// clause, even when MIN_DATE is passed.
        /// </summary>
        public static List<GpxAdverseReaction> GetAdverseReactionList(DatabaseAccess dataAccess, int patientId,
                                                                     DateTime minEnteredDate)
        {
            var list = new List<GpxAdverseReaction>();
            Logger.LogInfo("GetAdverseReactionList Renmera patientId:" + patientId);
            var sql = string.Format("SELECT * FROM CRS_PATIENT_ALLERGY WHERE ALLERGY_TYPE_ID!=7 AND PATIENT_ID={0} AND CREATION_DATETIME>='{1}'",
                                    patientId, minEnteredDate.ToString(DatabaseAccess.DateTimeFormat));
            dataAccess.ClinicalExecSql(sql);
            // The rows are read through a clinical database command.
            using (var command = dataAccess.getClinicalCommand(sql))
            {
                // ReSharper disable AccessToDisposedClosure
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    // ReSharper restore AccessToDisposedClosure
                    {
                        // Rows with a deletion timestamp are skipped; only rows with a NULL
                        // DEL_DATETIME become allergies.
                        if (reader.IsDBNull(reader.GetOrdinal("DEL_DATETIME")))
                        {
                            // EnteredDate and IdentificationDate are both filled from
                            // CREATION_DATETIME. Active is true only when CURRENT_FLAG trims and
                            // upper-cases to "Y", so " y" counts as active while "N" or an empty
                            // value does not.
                            var gpxAllergy = new GpxAdverseReaction
                                           {
                                               Reaction =
                                                   {
                                                       Value =
                                                           (reader.GetString(reader.GetOrdinal("REACTION"))
                                                            ?? "")
                                                           .Trim()
                                                   },
                                               Description =
                                                   {
                                                       Value =
                                                           (reader.GetString(
                                                               reader.GetOrdinal("SUB_REACTION")) ?? "")
                                                           .Trim()
                                                   },
                                               DescriptionText =
                                                   (reader.GetString(reader.GetOrdinal("ALLERGY_DESCRIPTION")) ?? "").Trim(),
                                               EnteredDate =
                                                   reader.GetDateTime(reader.GetOrdinal("CREATION_DATETIME")),
                                               IdentificationDate =
                                                   reader.GetDateTime(reader.GetOrdinal("CREATION_DATETIME")),
                                               Active =
                                                   (reader.GetString(reader.GetOrdinal("CURRENT_FLAG")) ?? "").Trim().ToUpper().Equals("Y"),
                                           };
                            // SEVERITY is used as an index into this table: "1" gives Mild, "2"
                            // Moderate, "3" Severe, and "0" an empty string.
                            string[] severity = {"", "Mild", "Moderate", "Severe"};
                            string s = (reader.GetString(reader.GetOrdinal("SEVERITY")) ?? "").Trim();

                            // Every allergy returned here is marked with the allergy precaution
                            // type.
                            gpxAllergy.PrecautionType.setCodedText(GpxTerminology.PRECAUTION_TYPE_ALLERGY);

                            // An empty SEVERITY gives an empty string. A non-numeric value throws
                            // FormatException from int.Parse, and a number above 3 throws
                            // IndexOutOfRangeException, which aborts the whole list.
                            gpxAllergy.Severity.Value = s.Equals("") ? "" : severity[int.Parse(s)];
                            list.Add(gpxAllergy);
                        }
                    }
                }
            }
            return list;
        }
        /// <summary>
        /// Decides whether a problem code counts as a diagnosis (true) or a procedure (false). An
        /// empty code returns true without a query. Otherwise it is true when an active ICPC term
        /// whose ICPCCODE, a space and TERMCODE form exactly this code has a component of 1, 7, 8,
        /// 9, 10, 11 or 12. Components are matched in both one- and two-digit text forms, e.g. '7'
        /// and '07'. The code must not be null; both callers pass a trimmed, null-coalesced value.
        /// </summary>
        private static bool IsItProblem(DatabaseAccess dataAccess, string ProblemCode)
        {
            Logger.LogInfo("IsItProblem ProblemCode:" + ProblemCode);
            if (ProblemCode.Trim() == "")
            {
                return true;
            }

            string sql;

            sql = @"SELECT
                ICPCCODE || ' ' || TERMCODE CODE,
                COMPONENT
                FROM TERM, ICPC_2_CODE
                WHERE
                TERM.STATUS = 'A'
                AND TERM.ICPCCODE = ICPC_2_CODE.ICPC_CODE
                AND ICPCCODE|| ' ' || TERMCODE = '{0}'
                AND((ICPC_2_CODE.COMPONENT = '07')
                OR(ICPC_2_CODE.COMPONENT = '7')
                OR(ICPC_2_CODE.COMPONENT = '01')
                OR(ICPC_2_CODE.COMPONENT = '1')
                OR(ICPC_2_CODE.COMPONENT = '08')
                OR(ICPC_2_CODE.COMPONENT = '8')
                OR(ICPC_2_CODE.COMPONENT = '09')
                OR(ICPC_2_CODE.COMPONENT = '9')
                OR(ICPC_2_CODE.COMPONENT = '10')
                OR(ICPC_2_CODE.COMPONENT = '11')
                OR(ICPC_2_CODE.COMPONENT = '12'))";

            // The {0} placeholder is the only brace pair in the SQL, so string.Format fills it
            // without errors.
            sql = string.Format(sql, EscapeSql(ProblemCode.Trim()));

            // ReSharper disable InconsistentNaming
            using (DbCommand icpcCmd = dataAccess.getIcpcCommand(sql))
            // ReSharper restore InconsistentNaming
            {
                // ReSharper disable AccessToDisposedClosure
                using (DbDataReader icpcReader = icpcCmd.ExecuteReader())
                // ReSharper restore AccessToDisposedClosure
                {
                    // Any matching row is enough; the column values are not read.
                    if (icpcReader.Read())
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns non-deleted problem rows that IsItProblem classifies as diagnoses. GetProcedures
        /// reads the same rows and keeps the complement, so each non-deleted problem goes to
        /// exactly one of the two lists.
        /// </summary>
        public static List<GpxDiagnosis> GetDiagnosesList(DatabaseAccess dataAccess, int patientId, DateTime minEnteredDate)
        {
            var list = new List<GpxDiagnosis>();
            Logger.LogInfo("GetDiagnosesList patientId:" + patientId);
            var sql = string.Format("SELECT * FROM CRS_PATIENT_PROBLEM WHERE PATIENT_ID={0}", patientId);
            // The onset-date clause is added only when minEnteredDate differs from MIN_DATE. Rows
            // with a NULL ONSET_DATE fail the >= comparison and are dropped when it is present.
            sql += (minEnteredDate != MIN_DATE) ? string.Format(" AND (ONSET_DATE>='{0}') ", minEnteredDate.ToString(DatabaseAccess.DateTimeFormat)) : "";

            using (var command = dataAccess.getClinicalCommand(sql))
            {
                // ReSharper disable AccessToDisposedClosure
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    // ReSharper restore AccessToDisposedClosure
                    {

                        // IsItProblem is evaluated first, so an ICPC query runs for every problem
                        // row, including deleted ones, before the deletion check.
                        if (IsItProblem(dataAccess, (reader.GetString(reader.GetOrdinal("PROBLEM_CODE")) ?? "").Trim()) && reader.IsDBNull(reader.GetOrdinal("DEL_DATETIME")))
                        {
                            var gpxDiagnosis = new GpxDiagnosis
                                                   {
                                                       Active =(reader.GetString(reader.GetOrdinal("CURRENT_FLAG")) ?? "").Trim().ToUpper().Equals("Y"),
                                                       Comments = (reader.GetString(reader.GetOrdinal("COMMENTS")) ?? "").Trim()
                                                   };

                            // ONSET_PRECISION controls how much of the onset date is kept: 0 keeps
                            // year, month and day, 1 keeps year and month, and 2 keeps only the
                            // year. A precision of 3 or more, or a NULL onset, leaves
                            // DiagnosisDate unset. For example, an onset in some month of some
                            // year with precision 1 becomes GpxPartialDate(year, month, null).
                            if (!reader.IsDBNull(reader.GetOrdinal("ONSET_DATE")) && reader.GetInt16(reader.GetOrdinal("ONSET_PRECISION")) < 3)
                            {

                                var onsetDate = reader.GetDateTime(reader.GetOrdinal("ONSET_DATE"));
                                var onsetPrecision = reader.GetInt16(reader.GetOrdinal("ONSET_PRECISION"));
                                switch (onsetPrecision)
                                {
                                    case 0:
                                        gpxDiagnosis.DiagnosisDate = new GpxPartialDate(onsetDate.Year,
                                                                                        onsetDate.Month,
                                                                                        onsetDate.Day);

                                        break;
                                    case 1:
                                        gpxDiagnosis.DiagnosisDate = new GpxPartialDate(onsetDate.Year,
                                                                                        onsetDate.Month,
                                                                                        null);

                                        break;
                                    case 2:
                                        gpxDiagnosis.DiagnosisDate = new GpxPartialDate(onsetDate.Year,
                                                                                        null,
                                                                                        null);
                                        break;
                                }
                            }

                            // Code and display text come from the same problem row, whether or not
                            // a date was set.
                            gpxDiagnosis.DiagnosisName.Code = (reader.GetString(reader.GetOrdinal("PROBLEM_CODE"))
                                                               ?? "").Trim();
                            gpxDiagnosis.DiagnosisName.Value = (reader.GetString(reader.GetOrdinal("PROBLEM_TEXT"))
                                                                ?? "").Trim();
                            list.Add(gpxDiagnosis);
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Returns the patient's non-deleted immunisations. Each one is found through its
        /// encounter, with the vaccine type joined optionally. doctors maps trimmed doctor codes to
        /// display names and is normally the result of GetTreatingDoctorsName.
        /// </summary>
        public static List<GpxImmunisation> GetImmunisationList(DatabaseAccess dataAccess, int patientId, DateTime minEnteredDate,Dictionary<string,string> doctors)
        {
            var list = new List<GpxImmunisation>();
            Logger.LogInfo("GetImmunisationList patientId:" + patientId+ " minEnteredDate"+minEnteredDate.ToString(CultureInfo.InvariantCulture));
            // The inner JOIN to CRS_ENCOUNTER drops immunisations whose encounter is missing. The
            // LEFT JOIN to CRS_IMM_TYPE keeps those without a type. The SQL comments keep the old
            // vaccine-group join inactive.
            var sql = string.Format(@"
                     SELECT ESI.BATCH, ESI.DOCTOR_CODE, ENC.PATIENT_ID, ESI.IMM_DATETIME, ESI.SEQ, ENC.START_DATETIME, 
                     IT.IMM_DESC, IT.CODE, IT.ACIR_CODE, IT.DESCRIPTION, -- AG.VACCINE, 
                     ESI.COMMENT, ESI.DEL_DATETIME
                     FROM CRS_ENC_SEGMENT_IMM ESI
                     LEFT JOIN CRS_IMM_TYPE IT
                     ON ESI.IMM_TYPE_ID = IT.IMM_TYPE_ID
                   --  LEFT JOIN CRS_IMM_ACIR_GROUP AG
                   --  ON ESI.IMM_TYPE_ID = AG.IMM_TYPE_ID
                     JOIN CRS_ENCOUNTER ENC
                     ON ENC.ENCOUNTER_ID = ESI.ENCOUNTER_ID
                     WHERE
                     ENC.PATIENT_ID = {0}                     
                    ", patientId);
            // The filter is on the immunisation time, not on the encounter start.
            sql += (minEnteredDate != MIN_DATE) ? string.Format(" AND (ESI.IMM_DATETIME >='{0}') ", minEnteredDate.ToString(DatabaseAccess.DateTimeFormat)) : "";

            using (var command = dataAccess.getClinicalCommand(sql))
            {
                // ReSharper disable AccessToDisposedClosure
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    // ReSharper restore AccessToDisposedClosure
                    {
                        if (reader.IsDBNull(reader.GetOrdinal("DEL_DATETIME")))
                        {
                            var gpxImmunisation = new GpxImmunisation
                                                     {
                                                         BatchCode = (reader.GetString(reader.GetOrdinal("BATCH"))??"").Trim(),
                                                         Notes = (reader.GetString(reader.GetOrdinal("COMMENT"))??"").Trim()
                                                     };

                            // Each date and the sequence are set only when the column is non-NULL,
                            // so absent values keep whatever default the Gpx object has.
                            if (!reader.IsDBNull(reader.GetOrdinal("IMM_DATETIME")))
                            {
                                gpxImmunisation.ImmunisationDate = reader.GetDateTime(reader.GetOrdinal("IMM_DATETIME"));
                            }
                            if (!reader.IsDBNull(reader.GetOrdinal("START_DATETIME")))
                            {
                                gpxImmunisation.EnteredDate = reader.GetDateTime(reader.GetOrdinal("START_DATETIME"));
                            }
                            if (!reader.IsDBNull(reader.GetOrdinal("SEQ")))
                            {
                                gpxImmunisation.Sequence = reader.GetInt32(reader.GetOrdinal("SEQ")).ToString();
                            }
                            // The ACIR code is preferred and tagged "ACIR". When it is empty, the
                            // local type CODE is used instead and tagged "Not Specified"; e.g. an
                            // empty ACIR_CODE with CODE "X" gives Code "X" and TerminologyId "Not
                            // Specified".
                            gpxImmunisation.Vaccine.Code = (reader.GetString(reader.GetOrdinal("ACIR_CODE")) ?? "").Trim();
                            if (!string.IsNullOrEmpty(gpxImmunisation.Vaccine.Code))
                            {
                                gpxImmunisation.Vaccine.TerminologyId = "ACIR";
                            }
                            else
                            {
                                gpxImmunisation.Vaccine.Code = (reader.GetString(reader.GetOrdinal("CODE")) ?? "").Trim();
                                gpxImmunisation.Vaccine.TerminologyId = "Not Specified";
                            }
                            gpxImmunisation.Vaccine.Value = (reader.GetString(reader.GetOrdinal("IMM_DESC")) ??   "").Trim();
                            Logger.LogInfo("GetImmunisationList gpxImmunisation.Vaccine.Code:" + gpxImmunisation.Vaccine.Code);
                            Logger.LogInfo("GetImmunisationList gpxImmunisation.Vaccine.Value:" + gpxImmunisation.Vaccine.Value);
                            Logger.LogInfo("gpxImmunisation.Vaccine.TerminologyId:" + gpxImmunisation.Vaccine.TerminologyId);

                            // The doctor code is trimmed to match the trimmed keys built by
                            // GetTreatingDoctorsName.
                            var doctorCode = (reader.GetString(reader.GetOrdinal("DOCTOR_CODE")) ?? "").Trim();
                            gpxImmunisation.AdministeredBy = Utils.GetTreatingDoctorNameByCode(doctors, doctorCode);

                            list.Add(gpxImmunisation);
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Builds a map from trimmed DOCTOR_CODE to "given family"; e.g. given "A" and family "B"
        /// give "A B", and an empty given name leaves a leading space. Two rows whose codes are
        /// equal after trimming make Dictionary.Add throw ArgumentException.
        /// </summary>
        public static Dictionary<string, string> GetTreatingDoctorsName(DatabaseAccess dataAccess)
        {

            Logger.LogInfo("GetTreatingDoctorsName");
            // ReSharper disable InconsistentNaming
            var DoctorNames = new Dictionary<string, string>();
            // ReSharper restore InconsistentNaming

            var sql = "SELECT DOCTOR_CODE, GIVEN_NAME, FAMILY_NAME FROM TREATING_DOCTORS";

            using (DbCommand command = dataAccess.getPatientsCommand(sql))
            {
                // ReSharper disable AccessToDisposedClosure
                using (DbDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        DoctorNames.Add(reader.GetString(reader.GetOrdinal("DOCTOR_CODE")).Trim(),
                            reader.GetString(reader.GetOrdinal("GIVEN_NAME")).Trim() + " " +
                            reader.GetString(reader.GetOrdinal("FAMILY_NAME")).Trim()
                            );
                    }
                }
            }
            return DoctorNames;
        }

        /// <summary>
        /// Returns the patient's non-deleted drugs, each paired with the encounter segment that
        /// last recorded it and that segment's problem text as the reason. The RIGHT JOIN keeps
        /// segments that have no linked problem. The correlated subquery keeps only segment rows
        /// from the highest encounter_id in which this patient has that drug.
        /// </summary>
        public static List<GpxMedication> GetMedicationsList(DatabaseAccess dataAccess, int patientId, DateTime minEnteredDate)
        {

            Logger.LogInfo("GetMedicationsList patientId:" + patientId + " minEnteredDate" + minEnteredDate.ToString(CultureInfo.InvariantCulture));

            var list = new List<GpxMedication>();
            
            var sql = string.Format(@"
                        SELECT P_DRUG.DRUG_ID, PAT_PROBLEM.PROBLEM_TEXT, P_DRUG.SHORT_DESC,
                       P_DRUG.DOSAGE_FULL_TEXT, P_DRUG.NOTES, P_DRUG.GGPIREFERENCEGUID,
                       P_DRUG.CURRENT_FLAG, P_DRUG.REPEATS, P_DRUG.QUANTITY, P_DRUG.PRODUCTREFERENCEGUID,
                       P_DRUG.DATE_FIRST_PRESCRIBED, P_DRUG.DEL_DATETIME
                       FROM
                       CRS_PATIENT_DRUG P_DRUG, CRS_ENC_SEGMENT_DRUG SEG_DRUG,
                       CRS_PATIENT_PROBLEM PAT_PROBLEM RIGHT JOIN CRS_ENC_SEGMENT SEG_PROBLEM ON
                       (SEG_PROBLEM.PATIENT_ID = PAT_PROBLEM.PATIENT_ID) AND(SEG_PROBLEM.PROBLEM_ID = PAT_PROBLEM.PROBLEM_ID)
                       WHERE
                       P_DRUG.PATIENT_ID = {0}                       
                       AND P_DRUG.PATIENT_ID = SEG_PROBLEM.PATIENT_ID
                       AND P_DRUG.DRUG_ID = SEG_DRUG.DRUG_ID
                       AND P_DRUG.PATIENT_ID = SEG_PROBLEM.PATIENT_ID
                       AND SEG_PROBLEM.ENCOUNTER_ID = SEG_DRUG.ENCOUNTER_ID
                       AND SEG_PROBLEM.SEGMENT_ID = SEG_DRUG.SEGMENT_ID
                       AND SEG_DRUG.encounter_id =
                       (
                       select Max(SEG.encounter_id) from CRS_ENC_SEGMENT_DRUG SEG, CRS_ENC_SEGMENT SEG_PRB
                       WHERE SEG.SEGMENT_ID = SEG_PRB.SEGMENT_ID
                       AND SEG.ENCOUNTER_ID = SEG_PRB.ENCOUNTER_ID
                       AND SEG_PRB.PATIENT_ID = {0}
                       AND SEG.DRUG_ID = SEG_DRUG.DRUG_ID
                       )
                       
                    ", patientId);
            // This clause is appended after the subquery's closing parenthesis, so it filters the
            // outer drug rows by DATE_FIRST_PRESCRIBED.
            sql += (minEnteredDate != MIN_DATE) ? string.Format(" AND (P_DRUG.DATE_FIRST_PRESCRIBED>='{0}') ", minEnteredDate.ToString(DatabaseAccess.DateTimeFormat)) : "";

            // ORDER BY has to be added last, after the optional date clause. If the latest
            // encounter holds the same drug in several segments, the drug yields several rows,
            // newest expiry first, and each one becomes its own GpxMedication.
            sql += " ORDER BY P_DRUG.DRUG_ID, SEG_DRUG.EXPIRY_DATETIME DESC ";

            using (var command = dataAccess.getClinicalCommand(sql))
            {
                // ReSharper disable AccessToDisposedClosure
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    // ReSharper restore AccessToDisposedClosure
                    {
                        if (reader.IsDBNull(reader.GetOrdinal("DEL_DATETIME")))
                        {
                            var gpxMedication = new GpxMedication()
                            {
                                Current = (reader.GetString(reader.GetOrdinal("CURRENT_FLAG")) ?? "").Trim().ToUpper().Equals("Y"),
                                Dose = (reader.GetString(reader.GetOrdinal("DOSAGE_FULL_TEXT"))??"").Trim(),
                                Drug = { Value = (reader.GetString(reader.GetOrdinal("SHORT_DESC"))??"").Trim() },                               
                                Instructions = (reader.GetString(reader.GetOrdinal("NOTES")) ?? "").Trim(),
                                Quantity = (reader.GetString(reader.GetOrdinal("QUANTITY"))??"").Trim(),
                                Reason = { Value = (reader.GetString(reader.GetOrdinal("PROBLEM_TEXT"))??"").Trim() },
                                Repeats = reader.GetInt32(reader.GetOrdinal("REPEATS"))
                            };

                            if (!reader.IsDBNull(reader.GetOrdinal("DATE_FIRST_PRESCRIBED")))
                            {
                                gpxMedication.EnteredDate = reader.GetDateTime(reader.GetOrdinal("DATE_FIRST_PRESCRIBED"));
                            }
                            // Runs one MIMS lookup per medication row while the clinical reader is
                            // still open.
                            gpxMedication.GenericName.Value = GetGenericName(dataAccess, (reader.GetString(reader.GetOrdinal("PRODUCTREFERENCEGUID"))??"").Trim());
                            list.Add(gpxMedication);
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Looks up the generic product name for a product GUID in the MIMS mapping table. Returns
        /// an empty string for a null or empty GUID, without a query, and also when no mapping row
        /// exists.
        /// </summary>
        private static string GetGenericName(DatabaseAccess dataAccess, string productGuid)
        {
            Logger.LogInfo("GetGenericName productGuid:" + productGuid);
            var genericName = "";
            if (string.IsNullOrEmpty(productGuid))
            {
                return "";
            }
            // Braces are removed so a GUID stored as "{abc-123}" is compared as "abc-123" against
            // PRODGUID.
            productGuid = productGuid.Replace("{", "");
            productGuid = productGuid.Replace("}", "");
            var sql = string.Format("select GGPINAME from MAPPING where PRODGUID='{0}'", EscapeSql(productGuid));
            using (DbCommand command = dataAccess.getMimsCommand(sql))
            {
                // ReSharper disable AccessToDisposedClosure
                using (DbDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        genericName = reader.GetString(reader.GetOrdinal("GGPINAME")).Trim().Trim(Convert.ToChar(0));
                    }
                }
                // ReSharper restore AccessToDisposedClosure
            }
            Logger.LogInfo("GetGenericName genericName:" + genericName);
            return genericName;
        }

        /// <summary>
        /// Returns one report per result row for the patient, without a deletion check. Rows with a
        /// positive EDOC_ID also get their measures and an HTML body from the application service
        /// at url.
        /// </summary>
        public static List<GpxPathologyReport> GetPathologyReports(DatabaseAccess dataAccess, int patientId, DateTime minEnteredDate, Dictionary<string, string> doctors, string url)
        {
            Logger.LogInfo("GetPathologyReports patientId:" + patientId + " minEnteredDate" + minEnteredDate.ToString(CultureInfo.InvariantCulture));

            var list = new List<GpxPathologyReport>();
            // Every join is LEFT, so a result without a referral, lab or encounter is still
            // returned with NULL columns.
            var sql = string.Format(@"
                        select REF.SP_REF_LETTER_DATE, ENC.DOCTOR_CODE, LAB.LAB_NAME,
                        REF.PLACER_ORDER_NUMBER,
                        CRR.SAVED_DATETIME,
                        DOC.RESULT_HEADER, CRR.LAST_NOTE, CRR.DESCRIPTION, CRR.EDOC_ID
                        FROM CRS_REF_RESULT CRR
                        LEFT JOIN CRS_EDOCUMENT DOC ON CRR.EDOC_ID=DOC.EDOC_ID
                        LEFT JOIN CRS_REFERRAL REF ON CRR.REFERRAL_ID=REF.REFERRAL_ID
                        LEFT JOIN CRS_LABORATORY LAB ON REF.LAB_ID = LAB.LAB_ID
                        LEFT JOIN CRS_ENCOUNTER ENC ON REF.ENCOUNTER_ID = ENC.ENCOUNTER_ID
                        LEFT JOIN CRS_ENC_SEGMENT SEG ON REF.ENCOUNTER_ID = SEG.ENCOUNTER_ID AND REF.SEGMENT_ID=SEG.SEGMENT_ID 
                        WHERE CRR.PATIENT_ID = {0} 
                    ", patientId);
            // When the filter is applied, results whose encounter is missing have a NULL
            // START_DATETIME and fail the comparison, so they are excluded.
            sql += (minEnteredDate != MIN_DATE) ? string.Format(" AND (ENC.START_DATETIME >='{0}') ", minEnteredDate.ToString(DatabaseAccess.DateTimeFormat)) : "";

            using (var command = dataAccess.getClinicalCommand(sql))
            {
                // ReSharper disable AccessToDisposedClosure
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    // ReSharper restore AccessToDisposedClosure
                    {
                        var gpxPathologyReport = new GpxPathologyReport
                                          {
                                              Comments = (reader.GetString(reader.GetOrdinal("LAST_NOTE")) ?? " ").Trim(),
                                              LabName = (reader.GetString(reader.GetOrdinal("LAB_NAME")) ?? "").Trim(),
                                              LabReference =
                                                  (reader.GetString(reader.GetOrdinal("PLACER_ORDER_NUMBER")) ?? "").Trim(),
                                              ReportHead = (reader.GetString(reader.GetOrdinal("RESULT_HEADER")) ?? "").Trim(),
                                              TestName = (reader.GetString(reader.GetOrdinal("DESCRIPTION")) ?? "").Trim(),
                                              RequestedBy = (reader.GetString(reader.GetOrdinal("DOCTOR_CODE")) ?? "").Trim()
                                          };
                        if (gpxPathologyReport.Comments == null)
                            gpxPathologyReport.Comments = "";
                        // Replace removes NUL characters anywhere in the note, not just at the
                        // ends as Trim(char 0) does elsewhere.
                        gpxPathologyReport.Comments = gpxPathologyReport.Comments.Replace("\0", string.Empty);

                        if (!reader.IsDBNull(reader.GetOrdinal("SAVED_DATETIME")))
                        {
                            gpxPathologyReport.ReportDate = reader.GetDateTime(reader.GetOrdinal("SAVED_DATETIME"));
                        }
                      
                        if (!reader.IsDBNull(reader.GetOrdinal("SP_REF_LETTER_DATE")))
                        {
                            gpxPathologyReport.RequestDate = reader.GetDateTime(reader.GetOrdinal("SP_REF_LETTER_DATE"));
                        }
                        int edocId;

                        // Only a positive, non-NULL EDOC_ID triggers the measure query and the
                        // remote fetch; other reports keep no results and no body.
                        if (!reader.IsDBNull(reader.GetOrdinal("EDOC_ID")) && reader.GetInt32(reader.GetOrdinal("EDOC_ID")) > 0)
                        {
                            edocId = reader.GetInt32(reader.GetOrdinal("EDOC_ID"));
                            // Measures are added to the report's PathologyResults before the body
                            // is fetched.
                            PopulatePathologyResult(dataAccess, gpxPathologyReport, patientId, edocId);

                            var edocblobresult = CrsAppServiceWrapper.GetEDocumentBlobAsStringResult(url, patientId, edocId).Trim();
                            // The comparison is made in upper case, so the empty HTML wrapper the
                            // service returns in any letter case becomes an empty body.
                            if (edocblobresult.ToUpper().Equals("<HTML><PRE WIDTH=\"200\"><FONT SIZE=\"1\"></FONT></PRE>"))
                                edocblobresult = "";
                            gpxPathologyReport.ReportBody = edocblobresult;
                        }
                        var doctorCode = (reader.GetString(reader.GetOrdinal("DOCTOR_CODE")) ?? "").Trim();
                        // Replaces the raw code set in the initializer with the name from the
                        // doctors map.
                        gpxPathologyReport.RequestedBy = Utils.GetTreatingDoctorNameByCode(doctors, doctorCode);
                        list.Add(gpxPathologyReport);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Appends one GpxPathologyResult per measure tied to this e-document. The MEASURE_TYPE_ID
        /// list here is the same one GetObservations and GetObservationGroups exclude, which keeps
        /// pathology measures and general observations apart; the three lists must change together.
        /// </summary>
        private static void PopulatePathologyResult(DatabaseAccess dataAccess, GpxPathologyReport gpxPathologyReport, int patientId, int edocId)
        {
            Logger.LogInfo("PopulatePathologyResult patientId:" + patientId + " edocId"+edocId);
            var sql = string.Format(@"
                        SELECT MES.MEASURE_VALUE, MTYPE.MEASURE_DESC
                        FROM CRS_ENC_SEGMENT_MEASURE MES, CRS_MEASURE_TYPE MTYPE
                        where PATIENT_ID = {0}
                        AND EDOC_ID = {1}
                        AND MES.MEASURE_TYPE_ID = MTYPE.MEASURE_TYPE_ID
                        AND MTYPE.MEASURE_TYPE_ID IN (15,18,19,20,21,22,28,29,10041)
                    ", patientId, edocId);

            using (var command = dataAccess.getClinicalCommand(sql))
            {
                // ReSharper disable AccessToDisposedClosure
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    // ReSharper restore AccessToDisposedClosure
                    {
                        // Name holds the measure's description and Value its raw text; no unit or
                        // range is set here.
                        var gpxPathologyResult = new GpxPathologyResult
                                                     {
                                                        Name = { Value = (reader.GetString(reader.GetOrdinal("MEASURE_DESC")) ?? "").Trim() },
                                                        Value = (reader.GetString(reader.GetOrdinal("MEASURE_VALUE")) ?? "").Trim()                                                     
                                                     };
                        gpxPathologyReport.PathologyResults.Add(gpxPathologyResult);
                    }
                }
            }
        }

        /// <summary>
        /// Returns non-deleted problem rows that IsItProblem rejects, the complement of
        /// GetDiagnosesList. A row with an empty PROBLEM_CODE counts as a diagnosis and never
        /// appears here.
        /// </summary>
        public static List<GpxProcedure> GetProcedures(DatabaseAccess dataAccess, int patientId, DateTime minEnteredDate)
        {
            Logger.LogInfo("GetProcedures patientId:" + patientId + " minEnteredDate" + minEnteredDate.ToString(CultureInfo.InvariantCulture));

            var list = new List<GpxProcedure>();

            var sql = string.Format("SELECT * FROM CRS_PATIENT_PROBLEM WHERE PATIENT_ID={0} ", patientId);
            // Uses the same optional onset-date clause as GetDiagnosesList, so both lists cover
            // the same date window.
            sql += (minEnteredDate != MIN_DATE) ? string.Format(" AND (ONSET_DATE>='{0}')", minEnteredDate.ToString(DatabaseAccess.DateTimeFormat)) : "";

            using (var command = dataAccess.getClinicalCommand(sql))
            {
                // ReSharper disable AccessToDisposedClosure
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    // ReSharper restore AccessToDisposedClosure
                    {

                        if (!IsItProblem(dataAccess, (reader.GetString(reader.GetOrdinal("PROBLEM_CODE")) ?? "").Trim()) && reader.IsDBNull(reader.GetOrdinal("DEL_DATETIME")))
                        {
                            var gpxProcedure = new GpxProcedure();

                            // Uses the same precision rules as the diagnosis date: 0 keeps the
                            // full date, 1 keeps year and month, 2 keeps only the year, and 3 or
                            // more or a NULL onset leaves ProcedureDate unset.
                            if (!reader.IsDBNull(reader.GetOrdinal("ONSET_DATE")) && reader.GetInt16(reader.GetOrdinal("ONSET_PRECISION")) < 3)
                            {

                                var onsetDate = reader.GetDateTime(reader.GetOrdinal("ONSET_DATE"));
                                var onsetPrecision = reader.GetInt16(reader.GetOrdinal("ONSET_PRECISION"));
                                switch (onsetPrecision)
                                {
                                    case 0:
                                        gpxProcedure.ProcedureDate = new GpxPartialDate(onsetDate.Year,
                                                                                        onsetDate.Month,
                                                                                        onsetDate.Day);

                                        break;
                                    case 1:
                                        gpxProcedure.ProcedureDate = new GpxPartialDate(onsetDate.Year,
                                                                                        onsetDate.Month,
                                                                                        null);

                                        break;
                                    case 2:
                                        gpxProcedure.ProcedureDate = new GpxPartialDate(onsetDate.Year,
                                                                                        null,
                                                                                        null);
                                        break;
                                }
                            }

                            // The problem code and text become the procedure's coded name.
                            gpxProcedure.ProcedureName.Code = (reader.GetString(reader.GetOrdinal("PROBLEM_CODE")) ?? "").Trim();
                            gpxProcedure.ProcedureName.Value = (reader.GetString(reader.GetOrdinal("PROBLEM_TEXT")) ?? "").Trim();
                            list.Add(gpxProcedure);
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Returns one note per encounter segment that has non-empty SECTION_NOTES, dated by the
        /// encounter start. When a reason-for-encounter description exists, it becomes the note
        /// type.
        /// </summary>
        public static List<GpxProviderNotes> GetProviderNotes(DatabaseAccess dataAccess, int patientId, DateTime minEnteredDate)
        {
            Logger.LogInfo("GetProviderNotes patientId:" + patientId + " minEnteredDate" + minEnteredDate.ToString(CultureInfo.InvariantCulture));

            var list = new List<GpxProviderNotes>();

            // The segment join checks the patient id in its ON clause, so segments of other
            // patients are not attached to this patient's encounters. The remaining joins are
            // LEFT, so an encounter without notes still returns a row and is then dropped by the
            // empty-notes check.
            var sql = string.Format(@"SELECT SECTION_NOTES, SEGMENT_TYPE, START_DATETIME, SEG.RFE_CODE, RFE.RFE_DESC RDESC
                     FROM CRS_ENCOUNTER ENC
                     LEFT JOIN CRS_ENC_SEGMENT SEG
                     ON ENC.ENCOUNTER_ID = SEG.ENCOUNTER_ID AND SEG.PATIENT_ID = {0}
                     LEFT JOIN CRS_ENC_SEGMENT_NOTES SEG_NOTES
                     ON SEG.SEGMENT_ID = SEG_NOTES.SEGMENT_ID and ENC.ENCOUNTER_ID = SEG_NOTES.ENCOUNTER_ID
                     LEFT JOIN CRS_RFE_CODE RFE
                     ON SEG.RFE_CODE= RFE.RFE_CODE

                     WHERE
                     ENC.PATIENT_ID = {0}
                     ", patientId);
            sql += (minEnteredDate != MIN_DATE) ? string.Format(" AND (ENC.START_DATETIME >='{0}') ", minEnteredDate.ToString(DatabaseAccess.DateTimeFormat)) : "";

            using (var command = dataAccess.getClinicalCommand(sql))
            {
                // ReSharper disable AccessToDisposedClosure
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    // ReSharper restore AccessToDisposedClosure
                    {
                        var notes = (reader.GetString(reader.GetOrdinal("SECTION_NOTES")) ?? "").Trim();

                        // Only rows whose trimmed notes are non-empty produce an entry.
                        if (notes != "")
                        {
                            var gpxProviderNotes = new GpxProviderNotes
                            {
                                EnteredDate = reader.GetDateTime(reader.GetOrdinal("START_DATETIME"))
                            };

                            // The description gets a "; " suffix, e.g. "Review" becomes "Review;
                            // ", and NoteType stays unset when there is no description.
                            if ((reader.GetString(reader.GetOrdinal("RDESC")) ?? "").Trim() != "") {
                                gpxProviderNotes.NoteType.Value = (reader.GetString(reader.GetOrdinal("RDESC")) ?? "").Trim() + "; ";
                            }

                            gpxProviderNotes.Notes = notes;
                            Logger.LogInfo("GetProviderNotes:" + gpxProviderNotes);
                            list.Add(gpxProviderNotes);
                        }
                    }
                }
            }
            return list;
        }


        /// <summary>
        /// Builds one GpxObservation per measure group id returned by GetObservationGroups and
        /// fills it with that group's non-empty measure values. Returns an empty list without
        /// further queries when there are no groups.
        /// </summary>
        internal static List<GpxObservation> GetObservations(DatabaseAccess dataAccess, int patientId, DateTime minEnteredDate)
        {
            Logger.LogInfo("GetObservations patientId:" + patientId + " minEnteredDate" + minEnteredDate.ToString(CultureInfo.InvariantCulture));

            var groups = GetObservationGroups(dataAccess, patientId, minEnteredDate);

            var retVal = new List<GpxObservation>();

            if (groups.Count == 0)
                return retVal;

            foreach (var kvp in groups)
            {
               
                // Pathology measure types are excluded with the same id list
                // PopulatePathologyResult selects. COALESCE turns a NULL group id into '', so the
                // key "" matches ungrouped measures. The query filters by group id only, not by
                // the date stored with the group, so all matching measures of that group are read.
                var sql = string.Format(@"
                        select esm.MEASURE_TIME, esm.MEASURE_VALUE, mt.measure_desc,mt.measure_long_desc,esm.patient_id,
                        enc.START_DATETIME
                        from CRS_Enc_segment_measure esm, crs_measure_type mt, crs_encounter enc
                        WHERE esm.measure_type_id = mt.measure_type_id
                        and enc.encounter_id=esm.encounter_id
                        and enc.patient_id=esm.patient_id
                        and ENC.PATIENT_ID = {0}
                        
                        and mt.MEASURE_TYPE_ID NOT IN (15,18,19,20,21,22,28,29,10041)
                        and COALESCE(esm.MEASURE_GROUP_ID, '' ) = '{1}'
                    ", patientId, EscapeSql(kvp.Key));
                // Applies the same encounter-start filter as GetObservationGroups, so both passes
                // see the same measures.
                sql += (minEnteredDate != MIN_DATE) ? string.Format(" and (ENC.START_DATETIME >='{0}') ", minEnteredDate.ToString(DatabaseAccess.DateTimeFormat)) : "";

                using (var command = dataAccess.getClinicalCommand(sql))
                {
                    // ReSharper disable AccessToDisposedClosure
                    var observation = new GpxObservation(GpxTerminology.GPX_GENERAL_OBSERVATIONS);
                    {
                    
                        // The group's date becomes both dates of the observation. The observation
                        // is added to retVal before any rows are read, so a group whose values are
                        // all empty still appears in the result with no items.
                        observation.EnteredDate = kvp.Value;
                        observation.ObservationDate = kvp.Value;
                        retVal.Add(observation);
                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            // ReSharper restore AccessToDisposedClosure
                            {
                                // Measures with an empty value are skipped.
                                if ((reader.GetString(reader.GetOrdinal("MEASURE_VALUE")) ?? "").Trim() != "")
                                {
                                    // The item starts with the measure time, the short description
                                    // and the value.
                                    var gpxObservationItem = new GpxObservationItem(reader.GetDateTime(reader.GetOrdinal("MEASURE_TIME")), (reader.GetString(reader.GetOrdinal("measure_desc")) ?? "").Trim(),(reader.GetString(reader.GetOrdinal("MEASURE_VALUE")) ?? "").Trim(), "");
                                    // When the encounter start is present, it replaces the item's
                                    // observation date.
                                    if (!reader.IsDBNull(reader.GetOrdinal("START_DATETIME"))) {
                                        gpxObservationItem.ObservationDate = reader.GetDateTime(reader.GetOrdinal("START_DATETIME"));
                                    }

                                    Logger.LogInfo("GetObservations full:MEASURE_TIME:" + minEnteredDate.ToString(CultureInfo.InvariantCulture) + 
                                        " measure_desc:" + (reader.GetString(reader.GetOrdinal("measure_desc")) ?? "").Trim() + 
                                        " MEASURE_VALUE:" + (reader.GetString(reader.GetOrdinal("MEASURE_VALUE")) ?? "").Trim());
                                    observation.Add(gpxObservationItem);
                                   
                                }
                            }
                            
                        }
                       
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Returns each distinct measure group id mapped to a calendar day, built by extracting
        /// day, month and year from MEASURE_TIME and casting them back to a DATE so the time of day
        /// is dropped. Only non-pathology measure types are considered, and the optional
        /// encounter-start filter is applied.
        /// </summary>
        private static Dictionary<string, DateTime> GetObservationGroups(DatabaseAccess dataAccess, int patientId, DateTime minEnteredDate)
        {
            var sql = string.Format(@"
                        select
                        esm.MEASURE_GROUP_ID,
                        CAST(
                        EXTRACT(DAY FROM esm.MEASURE_TIME)||'.'||
                        EXTRACT(MONTH FROM esm.MEASURE_TIME)||
                        '.'||
                        EXTRACT(YEAR FROM esm.MEASURE_TIME) AS DATE) as MEASURE_TIME
                        from CRS_Enc_segment_measure esm, crs_measure_type mt, crs_encounter enc
                        WHERE esm.measure_type_id = mt.measure_type_id
                        and enc.encounter_id=esm.encounter_id
                        and enc.patient_id=esm.patient_id
                        and ENC.PATIENT_ID = {0}
                        
                        and mt.MEASURE_TYPE_ID NOT IN (15,18,19,20,21,22,28,29,10041)
                    ", patientId);
            sql += (minEnteredDate != MIN_DATE) ? string.Format(" and (ENC.START_DATETIME >='{0}') ", minEnteredDate.ToString(DatabaseAccess.DateTimeFormat)) : "";
            // Grouping by group id and day gives one row per pair, so a group measured on several
            // days returns several rows.
            sql += " group by esm.MEASURE_GROUP_ID, MEASURE_TIME";
            var retVal = new Dictionary<string, DateTime>();

            using (var command = dataAccess.getClinicalCommand(sql))
            {
                // ReSharper disable AccessToDisposedClosure
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    // ReSharper restore AccessToDisposedClosure
                    {
                        // Only the first row seen for each group id is kept. With no ORDER BY,
                        // which day wins for a group spread over several days depends on the order
                        // the database returns the rows.
                        var key = reader.GetString(reader.GetOrdinal("MEASURE_GROUP_ID")) ?? "";
                        if (!retVal.ContainsKey(key))
                            retVal.Add(key, reader.GetDateTime(reader.GetOrdinal("MEASURE_TIME")));
                    }
                }
            }
            return retVal;
        }
    }
}
