using System.Collections.Generic;
using System.ComponentModel;
using Gpx;

namespace CallaVik.common
{
    /// <summary>
    /// Gathers the Renmera connection settings; the key constants must match the ones
    /// CallaVik.Open reads.
    /// </summary>
    public class RenmeRaProperties : GpxConnectionProperties
    {
        public const string OfficeDb = "OfficeDb";
        public const string ClinicalDb = "ClinicalDb";
        public const string ICPCDb = "ICPCDb";
        public const string MIMSDb = "MIMSDb";
        public const string IniPath = "IniPath";

        public const string LogLevel = "LogLevel";
        public const string LogPath = "LogPath";

        private string _clinicalPath;
        private string _icpcPath;
        private string _installPath;
        private string _logLevel;
        private string _logPath;
        private string _mimsPath;
        private string _officePath;

        public RenmeRaProperties()
        {
            // Notification defaults to messaging for every new property set.
            notificationMethod = GpxNotificationMethod.Messaging;
        }

        [Browsable(false)]
        public override Dictionary<string, string> Properties
        {
            get
            {
                // A new dictionary is built on each read, so changing the returned one has no
                // effect on these fields.
                return new Dictionary<string, string>()
                {
                    { OfficeDb, _officePath },
                    { ClinicalDb, _clinicalPath },
                    { IniPath,_installPath },
                    { ICPCDb ,_icpcPath },
                    { MIMSDb ,_mimsPath },
                    { LogLevel, _logLevel },
                    { LogPath, _logPath }
                };
            }
        }
    }
}
