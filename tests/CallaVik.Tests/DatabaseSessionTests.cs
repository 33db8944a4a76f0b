/*
 * Exercises session discovery and database access. The tests parse session sections from ini
 * files, look sessions up by port through a registry-located ini, open a DatabaseAccess on freshly
 * created Firebird databases, read ini settings, and map postcodes to states. xUnit makes a new
 * instance for each test, so every test writes its files into its own _folder.
 */
using System;
using System.IO;
using CallaVik.common;
using Microsoft.Win32;
using Xunit;

namespace CallaVik.Tests
{
    public class DatabaseSessionTests
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "callavik-sessions-" + Guid.NewGuid().ToString("N"));

        private string WriteIni(string name, string text)
        {
            Directory.CreateDirectory(_folder);
            var path = Path.Combine(_folder, name);
            File.WriteAllText(path, text);
            return path;
        }

        private const string FirebirdAndSqlServer =
            "[Session1]\nPatientsDatabasePath=fbhost:/db/office.fdb\nClinicalDatabasePath=fbhost:/db/clinical.fdb\nPort=9001\n" +
            "[session2]\nClinicalSQLDatabase=sql:1\\inst:practicerenmera\nOfficeSQLDatabase=sql:1\\inst:OfficeDb\n" +
            "OfficeSQLUserId=user\nClinicalSQLUserId=cuser\nClinicalSQLPwd=cpw\nOfficeSQLPwd=opw\nPort=9002\n";

        [Fact]
        public void GetSessionsReadsFirebirdAndSqlServerSectionsUntilAGap()
        {
            // Session1 and a lowercase session2 are read, but Session4 is ignored because no
            // Session3 comes before it.
            var ini = WriteIni("a.ini", FirebirdAndSqlServer + "[Session4]\nPatientsDatabasePath=fbhost:/db/other.fdb\n");

            var sessions = DatabaseSessionHandler.GetSessions(ini);

            Assert.Equal(2, sessions.Count);
            Assert.False(sessions[0].isMsSql());
            // A Firebird section with only office and clinical paths leaves the ICPC and MIMS
            // names empty.
            Assert.Equal(new[] { "fbhost:/db/office.fdb", "fbhost:/db/clinical.fdb", "", "" },
                         new[] { sessions[0].PatientsDBName, sessions[0].ClinicalDBName, sessions[0].IcpcDBName, sessions[0].MimsDBName });
            Assert.Equal(9001, sessions[0].ServerPort);
            Assert.True(sessions[1].isMsSql());
            // Each SQL database value splits at its last colon: "sql:1\inst:practicerenmera" gives
            // server "sql:1\inst" and database "practicerenmera".
            Assert.Equal(new[] { "sql:1\\inst", "practicerenmera", "sql:1\\inst", "OfficeDb", "cuser", "user", "cpw", "opw" },
                         new[] { sessions[1].ClinicalServerName, sessions[1].ClinicalDBName, sessions[1].OfficeServerName, sessions[1].PatientsDBName,
                                 sessions[1].ClinicalUserId, sessions[1].OfficeUserId, sessions[1].ClinicalPwd, sessions[1].OfficePwd });
            Assert.Equal(9002, sessions[1].ServerPort);
            // A section without a Port key gets port 9877.
            Assert.Equal(9877, DatabaseSessionHandler.GetSessions(WriteIni("b.ini", "[Session1]\nPatientsDatabasePath=x:/o.fdb\n"))[0].ServerPort);
        }

        [Fact]
        public void GetSessionsRefusesBadConfigurations()
        {
            var both = WriteIni("both.ini", "[Session1]\nClinicalSQLDatabase=s:cr\nOfficeSQLDatabase=s:o\nPatientsDatabasePath=x:/o.fdb\n");
            var duplicate = WriteIni("dup.ini", "[Session1]\nClinicalSQLDatabase=s1:practicerenmera\nOfficeSQLDatabase=s1:o\n" +
                                                "[Session2]\nClinicalSQLDatabase=s2:practicerenmera\nOfficeSQLDatabase=s2:o\n");

            Assert.Contains("both MS SQL Server and Firebird", Assert.Throws<Exception>(() => DatabaseSessionHandler.GetSessions(both)).Message);
            // Two sessions that name the same clinical database are refused with this message.
            Assert.Equal("Duplicate Database Token: practice", Assert.Throws<Exception>(() => DatabaseSessionHandler.GetSessions(duplicate)).Message);
            Assert.Equal("GetSessions with empty ini file path", Assert.Throws<Exception>(() => DatabaseSessionHandler.GetSessions("")).Message);
            // A file that does not exist gives an empty list, not an exception, unlike an empty
            // path.
            Assert.Empty(DatabaseSessionHandler.GetSessions(Path.Combine(_folder, "missing.ini")));
        }

        [Fact]
        public void SessionsAreFoundThroughTheRegistry()
        {
            // Points Mono's file-backed registry at this test's folder, so the value written below
            // doesn't touch a shared registry.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(_folder, "registry"));
            // With no registry value yet, the looked-up ini path is empty and GetSessions throws.
            Assert.Equal("GetSessions with empty ini file path", Assert.Throws<Exception>(() => DatabaseSessionHandler.GetSessions()).Message);
            WriteIni(Constants.CrsAppServerIniFile, FirebirdAndSqlServer);
            Registry.SetValue(Constants.OfficeRegistryPath, Constants.OfficeServerLocationKey, _folder);

            Assert.Equal(2, DatabaseSessionHandler.GetSessions().Count);
            Assert.Equal(9002, DatabaseSessionHandler.getSessionByPort("9002").ServerPort);
            // A string that is not a number falls back to the first session, 9001.
            Assert.Equal(9001, DatabaseSessionHandler.getSessionByPort("not a port").ServerPort);
            Assert.Equal(9002, DatabaseSessionHandler.getSessionByPort(9002).ServerPort);
            // An unknown numeric port gives null unless the second argument asks for the first
            // session instead, as the next line shows.
            Assert.Null(DatabaseSessionHandler.getSessionByPort(1234));
            Assert.Equal(9001, DatabaseSessionHandler.getSessionByPort(1234, true).ServerPort);
        }

        [Fact]
        public void DatabaseAccessOpensAFirebirdSession()
        {
            var folder = DatabaseFixture.CreateDatabases();
            var session = new DatabaseSession("", "", "", "", "", "", "localhost:" + folder + "/office.fdb", "localhost:" + folder + "/clinical.fdb",
                                              "localhost:" + folder + "/icpc.fdb", "localhost:" + folder + "/mims.fdb", 9877);

            // Builds the connections straight from a session, without the fixture, and seeds rows
            // through the fixture's static Insert.
            using (var access = new DatabaseAccess(session))
            {
                Assert.True(access.IsOpen());
                DatabaseFixture.Insert(access.PatientConnection, "PATIENTS", new { PATIENT_ID = 1, GIVEN_NAME = "Sam" });
                DatabaseFixture.Insert(access.ClinicalConnection, "CRS_RFE_CODE", new { RFE_CODE = "R1", RFE_DESC = "Review" });

                Assert.Equal("Sam", access.GetStringFromPatient("GIVEN_NAME", "select GIVEN_NAME from PATIENTS"));
                Assert.Equal("Review", access.GetStringFromClinical("RFE_DESC", "select RFE_DESC from CRS_RFE_CODE"));
                // A query that finds no rows gives "" rather than null.
                Assert.Equal("", access.GetStringFromClinical("LAB_NAME", "select LAB_NAME from CRS_LABORATORY"));
                // A failing statement comes back as RenmeraException, and its message contains the
                // SQL text.
                var error = Assert.Throws<RenmeraException>(() => access.IcpcExecSql("select * from NO_SUCH_TABLE"));
                Assert.Contains("executing sql [select * from NO_SUCH_TABLE]", error.Message);
                access.CloseDbConnection();
                Assert.False(access.IsOpen());
            }
        }

        [Fact]
        public void IniSettingsMatchWithoutCaseAndFallBackToTheDefault()
        {
            // The padding around the key and the value checks that both are trimmed: " Patient_ID
            // = 42 " reads as "42".
            var ini = WriteIni("c.ini", "[RecordConnect]\n Patient_ID = 42 \n[Other]\nKEY=other\n");

            Assert.Equal("42", IniFileUtils.GetIniSetting(ini, "recordconnect", "PATIENT_ID"));
            // KEY exists only under [Other], so looking for it under RecordConnect without a
            // default gives null.
            Assert.Null(IniFileUtils.GetIniSetting(ini, "RecordConnect", "KEY"));
            Assert.Equal("d", IniFileUtils.GetIniSetting(ini, "Missing", "KEY", "d"));
            // A missing file gives the default the same way a missing section does.
            Assert.Equal("d", IniFileUtils.GetIniSetting(ini + ".none", "Other", "KEY", "d"));
        }

        [Fact]
        public void PostcodesGiveTheirStateOrTerritory()
        {
            // These values probe range edges: 2600 and 2910 are ACT while 2619 is NSW, 0200 is
            // ACT, 8001 is VIC and 9726 is QLD. An empty string, "abc" and a five-digit number all
            // give "".
            var postcodes = new[] { "2000", "2600", "2619", "2910", "0200", "0800", "3000", "8001", "4000", "9726", "5000", "6000", "7000", "", "abc", "10000" };
            Assert.Equal(new[] { "NSW", "ACT", "NSW", "ACT", "ACT", "NT", "VIC", "VIC", "QLD", "QLD", "SA", "WA", "TAS", "", "", "" },
                         Array.ConvertAll(postcodes, Utils.GetStateForPostcode));
        }
    }
}
