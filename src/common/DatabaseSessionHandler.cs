/*
 * Reads database sessions from an ini file and looks one up by app server port. GetSessions walks
 * numbered sections Session1, Session2 and so on, builds a SQL Server or a Firebird session from
 * each, and stops at the first section that has neither. checkSessions then rejects SQL Server
 * sessions whose clinical database names collide once a fixed number of trailing characters is
 * cut. The port lookups re-read and re-check the ini file on every call through the parameterless
 * GetSessions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace CallaVik.common
{
    public class DatabaseSessionHandler
    {
        /// <summary>
        /// Only its length is used, by checkSessions.
        /// </summary>
        private static string RENMERA_SUFFIX = "renmera";
        /// <summary>
        /// Key names read from each Session section.
        /// </summary>
        private static string INI_CLINICAL_DB_PATH = "ClinicalDatabasePath";
        private static string INI_PATIENTS_DB_PATH = "PatientsDatabasePath";
        private static string INI_MSSQL_CLINICAL_DB_PATH = "ClinicalSQLDatabase";
        private static string INI_MSSQL_OFFICE_DB_PATH = "OfficeSQLDatabase";
        private static string INI_MSSQL_OFFICE_USER_ID = "OfficeSQLUserId";
        private static string INI_MSSQL_CLINICAL_USER_ID = "ClinicalSQLUserId";
        private static string INI_MSSQL_OFFICE_PWD = "OfficeSQLPwd";
        private static string INI_MSSQL_CLINICAL_PWD = "ClinicalSQLPwd";

        /// <summary>
        /// Sections are named with this prefix plus a number starting at 1, as in Session1.
        /// </summary>
        private static string INI_SESSION_SECTION_PREFIX = "Session";
        private static string INI_SESSION_CRS_APP_SERVER_PORT = "Port";



        /// <summary>
        /// Throws if two sessions share a clinical database name once the length of "renmera" is cut
        /// from its end. Only sessions with both a clinical server and a database name are counted.
        /// </summary>
        private static void checkSessions(List<DatabaseSession> sessions)
        {
            // Maps each shortened name to the number of sessions that use it.
            var dbs = new Dictionary<string,int>();
            string token;
            int currCount;

            foreach (var s in sessions) {
                if (!string.IsNullOrEmpty(s.ClinicalServerName) && !string.IsNullOrEmpty(s.ClinicalDBName)) {
                    // Drops as many characters as "renmera" has, so "practicerenmera" becomes
                    // "practice". Shorter names throw.
                    token = s.ClinicalDBName.Substring(0, s.ClinicalDBName.Length - RENMERA_SUFFIX.Length);

                    // Remove followed by Add stores the incremented count, starting from 0 for a
                    // new name.
                    currCount = 0;
                    if (dbs.ContainsKey(token))
                        currCount = dbs[token];
                    dbs.Remove(token);
                    dbs.Add(token, ++currCount);
                }
            }

            // The first name counted more than once throws, and the message names it.
            foreach (var s in dbs.Keys)
                if (dbs[s] > 1)
                    throw new Exception("Duplicate Database Token: " + s);
        }

        public static List<DatabaseSession> GetSessions(string iniLocation)
        {
            var dbs = new List<DatabaseSession>();

            // Only the empty string is rejected here; the else branch throws for it.
            if (iniLocation != string.Empty) {
                int sessionCnt = 1;
                // Section numbers must run without gaps. An absent or empty section ends the loop,
                // so Session3 is never read if Session2 is missing.
                while (true) {
                    string section = INI_SESSION_SECTION_PREFIX +
                                     sessionCnt.ToString(CultureInfo.InvariantCulture);

                    string patientDbPath = IniFileUtils.GetIniSetting(iniLocation, section,
                                                                      INI_PATIENTS_DB_PATH, "");
                    string clinicalDbPath = IniFileUtils.GetIniSetting(iniLocation, section,
                                                                       INI_CLINICAL_DB_PATH, "");
                    // The port defaults to 9877 when the key is absent; a non-numeric value makes
                    // int.Parse throw.
                    int crsAppServerPort = int.Parse(IniFileUtils.GetIniSetting(iniLocation, section,
                                                                                INI_SESSION_CRS_APP_SERVER_PORT, "9877"));

                    string clinicalSQLDB = IniFileUtils.GetIniSetting(iniLocation, section,
                                                                      INI_MSSQL_CLINICAL_DB_PATH, "");
                    string officeSQLDB = IniFileUtils.GetIniSetting(iniLocation, section,
                                                                      INI_MSSQL_OFFICE_DB_PATH, "");
                    string clinicalSQLUser = IniFileUtils.GetIniSetting(iniLocation, section,
                                                                      INI_MSSQL_CLINICAL_USER_ID, "");
                    string clinicalSQLPwd  = IniFileUtils.GetIniSetting(iniLocation, section,
                                                                      INI_MSSQL_CLINICAL_PWD, "");
                    string officeSQLUser   = IniFileUtils.GetIniSetting(iniLocation, section,
                                                                      INI_MSSQL_OFFICE_USER_ID, "");
                    string officeSQLPwd    = IniFileUtils.GetIniSetting(iniLocation, section,
                                                                      INI_MSSQL_OFFICE_PWD, "");

                    string sqlpatientDbPath = String.Empty;
                    string sqlclinicalDbPath = String.Empty;

                    string mimsDbPath = String.Empty;
                    string icpcDbPath = String.Empty;

                    // A section may not mix SQL Server and Firebird keys. If the clinical SQL key
                    // is set together with either Firebird path, the whole read fails.
                    if (!string.IsNullOrEmpty(clinicalSQLDB))
                    {
                        if (!String.IsNullOrEmpty(patientDbPath) || !String.IsNullOrEmpty(clinicalDbPath))
                            throw new Exception("Found configuration for both MS SQL Server and Firebird. Cannot return sessions.");
                        else
                        {
                            //Database path for sql is in the following format {server}:{database} need to split the SERVER path from DB
                            sqlpatientDbPath = officeSQLDB.Substring(officeSQLDB.LastIndexOf(':') + 1, officeSQLDB.Length - officeSQLDB.LastIndexOf(':') - 1);
                            // The office value is split at its last colon, so "srv:patients" gives
                            // server "srv" and database "patients". An OfficeSQLDatabase with no
                            // colon, including an empty one, makes this Substring throw.
                            officeSQLDB = officeSQLDB.Substring(0, officeSQLDB.LastIndexOf(':'));
                            //Database path for ClinicalDatabase is in the format {server}:{database} => Need to split it
                            sqlclinicalDbPath = clinicalSQLDB.Substring(clinicalSQLDB.LastIndexOf(':') + 1, clinicalSQLDB.Length - clinicalSQLDB.LastIndexOf(':') - 1);
                            // The clinical value is split the same way, leaving the server part in
                            // clinicalSQLDB, which later becomes ClinicalServerName.
                            clinicalSQLDB = clinicalSQLDB.Substring(0, clinicalSQLDB.LastIndexOf(':'));



                        }
                    }

                    if (!string.IsNullOrEmpty(clinicalSQLDB))
                    {
                        // The arguments are positional. The two server parts become
                        // ClinicalServerName and OfficeServerName, the database parts become
                        // PatientsDBName and ClinicalDBName, and the ICPC and MIMS names are
                        // empty.
                        dbs.Add(new DatabaseSession(

                            clinicalSQLDB
                          , clinicalSQLUser
                          , clinicalSQLPwd
                          , officeSQLDB
                          , officeSQLUser
                          , officeSQLPwd
                          , sqlpatientDbPath
                          , sqlclinicalDbPath
                            ,icpcDbPath
                            ,mimsDbPath
                          , crsAppServerPort));

                    }
                    else if (!string.IsNullOrEmpty(patientDbPath))
                    {
                        // A Firebird session keeps the full server:path strings and empty server
                        // names, so isMsSql is false for it; the ICPC and MIMS names are empty
                        // here too.
                        dbs.Add(new DatabaseSession("", "", "", "", "", "", patientDbPath,
                                                    clinicalDbPath,"","", crsAppServerPort));
                    }
                    else
                    {
                        // A section with neither a SQL Server clinical database nor a Firebird
                        // patients path ends the list.
                        break;
                    }

                    sessionCnt++;
                }
                checkSessions(dbs);
            } else {
                throw new Exception("GetSessions with empty ini file path");
            }
            return dbs;
        }

        /// <summary>
        /// A port string that Convert.ToInt32 cannot read becomes 0, and a null string also gives
        /// 0. The default is then allowed, so "abc" returns the first session unless a session is
        /// on port 0.
        /// </summary>
        public static DatabaseSession getSessionByPort(string port)
        {
            int intPort;
            try
            {
                intPort = Convert.ToInt32(port);
            }
            catch (Exception)
            {
                intPort = 0;
            }
            return getSessionByPort(intPort, true);
        }

        /// <summary>
        /// Returns the first session whose ServerPort equals port. With no match, useDefault true
        /// gives the first session in ini order and false gives null. With no sessions at all the
        /// result is null.
        /// </summary>
        public static DatabaseSession getSessionByPort(int port, bool useDefault = false)
        {
            var sessions = GetSessions();

            foreach (var s in sessions)
            {
                if (s.ServerPort == port) 
                {
                    return s;
                }
            }

            if (sessions.Count > 0)
            {
                if (useDefault) 
                {
                    return sessions[0];
                }
            }

            return null;
        }

        /// <summary>
        /// Nothing is cached: each call reads the ini file again and repeats the duplicate check.
        /// </summary>
        public static List<DatabaseSession> GetSessions()
        {
            var iniLocation = Utils.GetOfficeAppServerIni();
            return GetSessions(iniLocation);
        }
    }
}
