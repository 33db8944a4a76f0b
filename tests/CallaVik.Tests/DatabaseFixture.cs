/*
 * Creates a fresh set of Firebird test databases in a uniquely named temp folder by running a bash
 * script from the repository, then writes a client ini beside them. It builds the plugin's
 * property dictionary from the database paths and opens a DatabaseAccess on the same files. Tests
 * use that connection through Clinical and Office to seed rows, and use Open to start a plugin on
 * the same properties. Dispose closes the connection and then deletes the whole folder.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Linq;
using CallaVik.common;
using FirebirdSql.Data.FirebirdClient;
using Xunit;

namespace CallaVik.Tests
{
    /// <summary>
    /// The four test databases, made by stubs/db/create-databases.sh in a new folder that also holds
    /// CRS_Client.ini and the log; Db is a connection of the tests' own for putting rows in.
    /// </summary>
    public class DatabaseFixture : IDisposable
    {
        public static readonly DateTime MinDate = new DateTime(1900, 1, 1);

        public string Folder { get; }
        public Dictionary<string, string> Properties { get; }
        public DatabaseAccess Db { get; } = new DatabaseAccess();

        public DatabaseFixture()
        {
            // Folder has to be set first, because WriteClientIni writes into it and every path
            // below is built from it.
            Folder = CreateDatabases();
            WriteClientIni("", "");
            Properties = new RenmeRaProperties
            {
                ClinicalPath = "localhost:" + Folder + "/clinical.fdb",
                OfficePath = "localhost:" + Folder + "/office.fdb",
                IcpcPath = "localhost:" + Folder + "/icpc.fdb",
                MimsPath = "localhost:" + Folder + "/mims.fdb",
                InstallPath = Folder + "/",
                LoggingLevel = "4",
                LoggingPath = Folder
            }.Properties;
            // Reads the four connection strings back out of the dictionary, so the tests'
            // connection reaches exactly the databases the plugin will use.
            Db.InitFb(Properties[RenmeRaProperties.ClinicalDb], Properties[RenmeRaProperties.OfficeDb],
                      Properties[RenmeRaProperties.ICPCDb], Properties[RenmeRaProperties.MIMSDb]);
        }

        public static string RepoRoot
        {
            get
            {
                var folder = AppDomain.CurrentDomain.BaseDirectory;
                // Walks up one directory at a time until the solution file is found; trimming a
                // trailing '/' makes each GetDirectoryName step really go up a level. If the file
                // is never found, GetDirectoryName returns null at the root and Path.Combine then
                // throws.
                while (!File.Exists(Path.Combine(folder, "CallaVik.slnx")))
                    folder = Path.GetDirectoryName(folder.TrimEnd('/'));
                return folder;
            }
        }

        public static string CreateDatabases()
        {
            // The "N" format gives 32 hex digits without dashes, so each fixture gets its own
            // folder and parallel runs don't share databases.
            var folder = Path.Combine(Path.GetTempPath(), "callavik-tests-" + Guid.NewGuid().ToString("N"));
            RunScript("stubs/db/create-databases.sh", "\"" + folder + "\"");
            return folder;
        }

        /// <summary>
        /// Runs one of the project's bash scripts, given by its path in the project, and checks it succeeds.
        /// </summary>
        public static void RunScript(string script, string arguments)
        {
            // The script path and any quoted arguments stay single bash arguments even when they
            // contain spaces. UseShellExecute is false, so bash runs directly, and a nonzero exit
            // fails the calling test.
            var process = Process.Start(new ProcessStartInfo("bash", "\"" + Path.Combine(RepoRoot, script) + "\" " + arguments) { UseShellExecute = false });
            process.WaitForExit();
            Assert.Equal(0, process.ExitCode);
        }

        public void WriteClientIni(string patientId, string doctorCode, string url = "")
        {
            // Rewrites the whole file on each call, so values left by an earlier call don't carry
            // over.
            File.WriteAllText(Path.Combine(Folder, "CRS_Client.ini"),
                "[AppServer]\nURL=" + url + "\n[RecordConnect]\nPATIENT_ID=" + patientId + "\nDOCTOR_CODE=" + doctorCode + "\n");
        }

        public CallaVik Open(bool delayedLoading = true)
        {
            // DelayedLoading is set before Open, which receives the same properties the fixture
            // built.
            var plugin = new CallaVik { DelayedLoading = delayedLoading };
            plugin.Open(Properties);
            return plugin;
        }

        /// <summary>
        /// Inserts one row; the names of the row's properties are the columns.
        /// </summary>
        public static void Insert(DbConnection connection, string table, object row)
        {
            var columns = row.GetType().GetProperties();
            // For new { PATIENT_ID = 1, GIVEN_NAME = "Sam" } this builds "insert into PATIENTS
            // (PATIENT_ID, GIVEN_NAME) values (@PATIENT_ID, @GIVEN_NAME)". The cast throws if the
            // connection is not a Firebird one.
            using (var command = new FbCommand("insert into " + table + " (" + string.Join(", ", columns.Select(c => c.Name)) +
                                               ") values (" + string.Join(", ", columns.Select(c => "@" + c.Name)) + ")",
                                               (FbConnection)connection))
            {
                foreach (var column in columns)
                    command.Parameters.AddWithValue("@" + column.Name, column.GetValue(row) ?? DBNull.Value);
                command.ExecuteNonQuery();
            }
        }

        public void Clinical(string table, object row) => Insert(Db.ClinicalConnection, table, row);

        /// <summary>
        /// Office rows go through PatientConnection.
        /// </summary>
        public void Office(string table, object row) => Insert(Db.PatientConnection, table, row);

        public void Dispose()
        {
            // Releases the connection before its database files are removed.
            Db.Dispose();
            Directory.Delete(Folder, true);
        }
    }

    /// <summary>
    /// Tests marked [Collection("Database")] share one DatabaseFixture and one AppServerFixture,
    /// created once for the collection.
    /// </summary>
    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture>, ICollectionFixture<AppServerFixture>
    {
    }
}
