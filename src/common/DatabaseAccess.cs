/*
 * Opens and holds the database connections for one DatabaseSession and runs SQL on them, on either
 * SQL Server or Firebird. The constructor picks the provider from the session. For SQL Server it
 * opens a clinical and a patient connection to the same database; for Firebird it opens four
 * connections (clinical, patients, ICPC and MIMS). The command getters build a provider-specific
 * command on one connection, and the read and exec helpers run it. The date helpers format
 * literals for the provider behind the clinical connection. CloseDbConnection and Dispose skip any
 * connection that was never set.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;
using FirebirdSql.Data.FirebirdClient;
using JetBrains.Annotations;

namespace CallaVik.common
{
    public class DatabaseAccess : IDisposable
    {
        public DbConnection ClinicalConnection { get; private set; }
        public DbConnection PatientConnection { get; private set; }
        public DbConnection IcpcConnection { get; private set; }
        public DbConnection MimsConnection { get; private set; }

        /// <summary>
        /// SQL Server gets an ISO 8601 style string with a literal T, Firebird a month-first one.
        /// No culture is passed, so the ':' and '/' in these formats become the current culture's
        /// time and date separators.
        /// </summary>
        [NotNull]
        public string SqlDateTime(DateTime dateTime)
        {
            return (ClinicalConnection is SqlConnection) ? dateTime.ToString(@"yyyyMMdd\THH:mm:ss") : dateTime.ToString("MM/dd/yyyy HH:mm:ss");
        }

        /// <summary>
        /// Builds a value to paste into SQL text: null becomes the bare word NULL, and a date is
        /// wrapped in single quotes using the same formats as SqlDateTime.
        /// </summary>
        public string SqlInsertUpdateDateTime(DateTime? dateTime)
        {
            if (dateTime == null) return "NULL";
            return "'" + ((ClinicalConnection is SqlConnection) ? dateTime.Value.ToString(@"yyyyMMdd\THH:mm:ss") : dateTime.Value.ToString("MM/dd/yyyy HH:mm:ss")) + "'";
        }

        /// <summary>
        /// Integers need no quotes; null gives the bare word NULL.
        /// </summary>
        public static string SqlInsertUpdateInt(int? number)
        {
            return number != null ? number.Value.ToString() : "NULL";
        }

        /// <summary>
        /// Leaves every connection null; InitFb can be called afterwards to open Firebird
        /// connections.
        /// </summary>
        public DatabaseAccess()
        {
        }

        public DatabaseAccess(DatabaseSession session)
        {
            if (session == null)
                throw new Exception("session cannot be null");

            // The choice rests on DatabaseSession.isMsSql, which checks that ClinicalServerName is
            // non-empty.
            if (session.isMsSql())
                InitMsSql(session.OfficeServerName, session.PatientsDBName);
            else //firebird
                InitFb(session.ClinicalDBName, session.PatientsDBName, session.IcpcDBName,session.MimsDBName);
        }

        /// <summary>
        /// Both connections use one connection string, built from the office server and the
        /// patients database. The login comes from Constants, and the session's clinical names,
        /// user ids and passwords are not used. IcpcConnection and MimsConnection stay null.
        /// </summary>
        private void InitMsSql(string serverName, string dbName)
        {
            string cs = string.Format("Server={0};Database={1};User Id={2}; Password={3};", serverName, dbName,
                                      Constants.LOGIN_MS, Constants.PASSWORD_MS);
            ClinicalConnection = new SqlConnection(cs);
            ClinicalConnection.Open();

            PatientConnection = new SqlConnection(cs);
            PatientConnection.Open();
        }

        /// <summary>
        /// Each connection is opened as soon as it is built. If one Open throws, the connections
        /// already opened stay open until CloseDbConnection or Dispose.
        /// </summary>
        public void InitFb(string clinicalPath, string patientsPath, string icpcPath,string mimsPath)
        {
            ClinicalConnection = new FbConnection(GetFbConnectionString(clinicalPath));
            ClinicalConnection.Open();
            PatientConnection = new FbConnection(GetFbConnectionString(patientsPath));
            PatientConnection.Open();
            IcpcConnection = new FbConnection(GetFbConnectionString(icpcPath));
            IcpcConnection.Open();
            MimsConnection = new FbConnection(GetFbConnectionString(mimsPath));
            MimsConnection.Open();
        }

        /// <summary>
        /// Expects "server:path" and splits at the first colon, so "srv:C:\data\clinical.fdb" gives
        /// server "srv" and path "C:\data\clinical.fdb"; a value with no colon makes Substring
        /// throw. Pooling is off, so the pool sizes have no effect. The port is fixed at 3050.
        /// </summary>
        private string GetFbConnectionString(string database)
        {
            var server = database.Substring(0, database.IndexOf(':'));
            var path = database.Substring(database.IndexOf(':') + 1);
            var fb = new FbConnectionStringBuilder
                         {
                             MinPoolSize = 1,
                             MaxPoolSize = 10,
                             Pooling = false,
                             UserID = "sysdba",
                             Password = "<FIREBIRD-PASSWORD>",
                             Database = path,
                             DataSource = server,
                             Port = 3050,
                         };
            return fb.ConnectionString;
        }

        /// <summary>
        /// close the clinical and patient connections for the given session.
        /// Always wrap your session in a try..finally and call CloseDbConnection() at the end!
        /// </summary>
        public void CloseDbConnection()
        {
            // The null checks matter because SQL Server sessions and the parameterless constructor
            // leave some connections unset.
            if (ClinicalConnection != null)
                ClinicalConnection.Close();
            if (PatientConnection != null)
                PatientConnection.Close();
            if (IcpcConnection != null)
                IcpcConnection.Close();
            if (MimsConnection != null)
                MimsConnection.Close();
        }

        public bool IsOpen()
        {
            return ClinicalConnection != null
                   && ClinicalConnection.State == System.Data.ConnectionState.Open
                   && PatientConnection != null
                   && PatientConnection.State == System.Data.ConnectionState.Open
                   && IcpcConnection != null
                   && IcpcConnection.State == System.Data.ConnectionState.Open
                   && MimsConnection != null
                   && MimsConnection.State == System.Data.ConnectionState.Open;
        }

        /// <summary>
        /// dispose connections.
        /// Always wrap your session in a try..finally and call CloseDbConnection() at the end!
        /// </summary>
        public void Dispose()
        {
            if (ClinicalConnection != null)
                ClinicalConnection.Dispose();
            if (PatientConnection != null)
                PatientConnection.Dispose();
            if (IcpcConnection != null)
                IcpcConnection.Dispose();
            if (MimsConnection != null)
                MimsConnection.Dispose();
        }

        /// <summary>
        /// The provider is chosen by the connection's runtime type; anything that is not a Firebird
        /// connection is treated as SQL Server.
        /// </summary>
        public DbCommand getClinicalCommand(string sql)
        {
            return ClinicalConnection is FbConnection
                       ? (DbCommand) new FbCommand(sql, (FbConnection) ClinicalConnection)
                       : new SqlCommand(sql, (SqlConnection) ClinicalConnection);
        }

        public DbCommand getPatientsCommand(string sql)
        {
            return PatientConnection is FbConnection
                       ? (DbCommand) new FbCommand(sql, (FbConnection) PatientConnection)
                       : new SqlCommand(sql, (SqlConnection) PatientConnection);
        }
        /// <summary>
        /// Always builds a Firebird command, since the ICPC and MIMS connections are opened only by
        /// InitFb.
        /// </summary>
        public DbCommand getIcpcCommand(string sql)
        {
            return new FbCommand(sql, (FbConnection)IcpcConnection);
        }
        public DbCommand getMimsCommand(string sql)
        {
            return new FbCommand(sql, (FbConnection)MimsConnection);
        }

        public string GetStringFromClinical(string fieldName, string sql)
        {
            var outstr = "";
            using (var cmd = getClinicalCommand(sql))
            {
                using (var reader = cmd.ExecuteReader())
                {
                    // Only the first row is read. With no rows, or a NULL, the result is "".
                    if (reader.Read())
                    {
                        outstr = reader.IsDBNull(reader.GetOrdinal(fieldName)) ? "" : reader.GetString(reader.GetOrdinal(fieldName));
                    }
                }
            }

            return outstr;
        }

        /// <summary>
        /// Works like GetStringFromClinical on the patients connection: only the first row is read,
        /// and NULL or no rows give an empty string.
        /// </summary>
        public string GetStringFromPatient(string fieldName, string sql)
        {
            var outstr = "";
            using (var cmd = getPatientsCommand(sql))
            {
                using (var reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        outstr = reader.IsDBNull(reader.GetOrdinal(fieldName)) ? "" : reader.GetString(reader.GetOrdinal(fieldName));
                    }
                }
            }

            return outstr;
        }
        /// <summary>
        /// Returns the affected-row count from ExecuteNonQuery. Only DbException is caught; it is
        /// rethrown wrapped with its message and the SQL text and kept as the inner exception,
        /// while other exceptions pass through unchanged.
        /// </summary>
        public int ClinicalExecSql(string sql)
        {
            int result;
            using (var cmd = getClinicalCommand(sql))
            {
                try
                {
                    result = cmd.ExecuteNonQuery();
                }
                catch (DbException ex)
                {
                    throw new RenmeraException(string.Format("Error {0} executing sql [{1}]", ex.Message, sql), ex);
                }

            }
            return result;
        }
        /// <summary>
        /// Same as ClinicalExecSql, on the patients connection.
        /// </summary>
        public int PatientsExecSql(string sql)
        {
            int result;
            using (var cmd = getPatientsCommand(sql))
            {
                try
                {
                    result = cmd.ExecuteNonQuery();
                }
                catch (DbException ex)
                {
                    throw new RenmeraException(string.Format("Error {0} executing sql [{1}]", ex.Message, sql), ex);
                }

            }
            return result;
        }
        /// <summary>
        /// Same as ClinicalExecSql, on the ICPC connection.
        /// </summary>
        public int IcpcExecSql(string sql)
        {
            int result;
            using (var cmd = getIcpcCommand(sql))
            {
                try
                {
                    result = cmd.ExecuteNonQuery();
                }
                catch (DbException ex)
                {
                    throw new RenmeraException(string.Format("Error {0} executing sql [{1}]", ex.Message, sql), ex);
                }

            }
            return result;
        }
        /// <summary>
        /// Same as ClinicalExecSql, on the MIMS connection.
        /// </summary>
        public int MimsExecSql(string sql)
        {
            int result;
            using (var cmd = getMimsCommand(sql))
            {
                try
                {
                    result = cmd.ExecuteNonQuery();
                }
                catch (DbException ex)
                {
                    throw new RenmeraException(string.Format("Error {0} executing sql [{1}]", ex.Message, sql), ex);
                }

            }
            return result;
        }

        /// <summary>
        /// Returns null for a database NULL instead of calling GetDateTime on it.
        /// </summary>
        public static DateTime? GetDateTime(DbDataReader reader, string columnName)
        {
            int ordinal = reader.GetOrdinal(columnName);

            if (!reader.IsDBNull(ordinal))
                return reader.GetDateTime(ordinal);
            else
                return null;
        }

        /// <summary>
        /// These formats are for callers to use. The two request-friendly ones contain no
        /// separators, so the culture cannot change their output.
        /// </summary>
        public static string DateTimeFormat { get { return "dd.MM.yyyy HH:mm:ss"; } }
        public static string TimeFormat { get { return "HH:mm:ss"; } }
        public static string OfficeDateTimeFormat { get { return "dd/MM/yyyy HH:mm:ss"; } }
        public static string RequestFriendlyDateTimeFormat { get { return "yyyyMMddHHmmss"; } }
        public static string RequestFriendlyDateFormat { get { return "yyyyMMdd"; } }
    }
}
