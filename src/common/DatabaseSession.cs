/*
 * Holds one ini session's database settings: database names or paths, server names, user ids and
 * passwords for the clinical and office sides, and the app server port.
 */
namespace CallaVik.common
{
    public class DatabaseSession
    {
        public string ClinicalDBName { get; set; }
        public string PatientsDBName { get; set; }
        public string IcpcDBName { get; set; }
        public string MimsDBName { get; set; }

        public string ClinicalServerName { get; set; }
        public string OfficeServerName { get; set; }
        public string ClinicalUserId { get; set; }
        public string OfficeUserId { get; set; }
        public string ClinicalPwd { get; set; }
        public string OfficePwd { get; set; }

        public int ServerPort { get; set; }

        /// <summary>
        /// A non-empty ClinicalServerName marks a SQL Server session. GetSessions fills it only in
        /// that case, so Firebird sessions return false.
        /// </summary>
        public bool isMsSql()
        {
            return !string.IsNullOrEmpty(ClinicalServerName);
        }

        /// <summary>
        /// Parameters come in a different order from the properties: clinical then office server,
        /// user and password first, then the patients database before the clinical one. Positional
        /// calls must follow this order.
        /// </summary>
        public DatabaseSession(string clinicalservername,
                                string clinicaluserid,
                                string clinicalpwd,
                                string officeservername,
                                string officeuserid,
                                string officepwd,
                               string patientsDbName,
                               string clinicalDbName,
                               string icpcDbName,
                               string mimsDbName,
                               int serverPort)
        {
            ClinicalDBName = clinicalDbName;
            PatientsDBName = patientsDbName;
            IcpcDBName = icpcDbName;
            MimsDBName = mimsDbName;

            ClinicalServerName = clinicalservername;
            OfficeServerName = officeservername;
            ClinicalUserId = clinicaluserid;
            OfficeUserId = officeuserid;
            ClinicalPwd = clinicalpwd;
            OfficePwd = officepwd;

            ServerPort = serverPort;
        }
    }
}
