/*
 * Holds the Renmera connection settings as string properties and hands them to the caller through
 * Properties as one dictionary. CallaVik.Open indexes that dictionary with the constants below, so
 * every key must be present even when its value was never set.
 */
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
        /// <summary>
        /// IniPath is joined directly to the ini file name, so the value must end with a path
        /// separator.
        /// </summary>
        public const string OfficeDb = "OfficeDb";
        public const string ClinicalDb = "ClinicalDb";
        public const string ICPCDb = "ICPCDb";
        public const string MIMSDb = "MIMSDb";
        public const string IniPath = "IniPath";

        /// <summary>
        /// LogLevel must hold an integer string, because Open passes it to Int32.Parse and maps the
        /// number to a TraceLevel.
        /// </summary>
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
            notificationMethod = GpxNotificationMethod.Messaging;
        }

        public string OfficePath
        {
            get { return _officePath; }
            set { _officePath = value; }
        }

        public string ClinicalPath
        {
            get { return _clinicalPath; }
            set { _clinicalPath = value; }
        }

        public string IcpcPath
        {
            get { return _icpcPath; }
            set { _icpcPath = value; }
        }

        public string MimsPath
        {
            get { return _mimsPath; }
            set { _mimsPath = value; }
        }

        public string InstallPath
        {
            get { return _installPath; }
            set { _installPath = value; }
        }

        public string LoggingLevel
        {
            get { return _logLevel; }
            set { _logLevel = value; }
        }

        public string LoggingPath
        {
            get { return _logPath; }
            set { _logPath = value; }
        }

        /// <summary>
        /// Hidden from property grids, so only the individual path and logging properties are shown
        /// for editing.
        /// </summary>
        [Browsable(false)]
        public override Dictionary<string, string> Properties
        {
            get
            {
                // A new dictionary is built on every get, so changing the returned copy never
                // alters the fields.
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
