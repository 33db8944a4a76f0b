/*
 * Checks that the plugin reads the current patient and provider from the client ini. The
 * crs-client.sh script starts and stops the client around the patient checks.
 */
using Xunit;

namespace CallaVik.Tests
{
    [Collection("Database")]
    public class CurrentSelectionTests
    {
        private readonly DatabaseFixture _db;

        public CurrentSelectionTests(DatabaseFixture db)
        {
            _db = db;
        }

        private static void ClientStandIn(string command)
        {
            DatabaseFixture.RunScript("stubs/crs-client.sh", command);
        }

        [Fact]
        public void GetCurrentPatientIdReadsTheIniWhileTheClientRuns()
        {
            var plugin = _db.Open();
            _db.WriteClientIni("1234", "DR1");
            ClientStandIn("start");
            try
            {
                // With the client running, the patient id comes from the ini. A CallaVik that was
                // never opened gives null, and a patient id of "0" or an empty one also gives
                // null.
                Assert.Equal("1234", plugin.GetCurrentPatientId());
                Assert.Null(new CallaVik().GetCurrentPatientId());
                _db.WriteClientIni("0", "DR1");
                Assert.Null(plugin.GetCurrentPatientId());
                _db.WriteClientIni("", "DR1");
                Assert.Null(plugin.GetCurrentPatientId());
            }
            finally
            {
                ClientStandIn("stop");
            }
            _db.WriteClientIni("1234", "DR1");
            // Once the client has stopped, the ini's patient id is ignored.
            Assert.Null(plugin.GetCurrentPatientId());
            plugin.Close();
        }

        [Fact]
        public void GetCurrentProviderIdReadsTheIniOnEachCall()
        {
            var plugin = _db.Open();
            _db.WriteClientIni("", "DR1");
            // Each call rereads the ini, so rewriting it changes the very next result.
            Assert.Equal("DR1", plugin.GetCurrentProviderId());
            _db.WriteClientIni("", "DR2");
            Assert.Equal("DR2", plugin.GetCurrentProviderId());
            plugin.Close();
        }
    }
}
