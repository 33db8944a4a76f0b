/*
 * Shared constants: a kilobyte size, registry paths and key names for finding server installs, the
 * app server ini file name, a web service path, and the SQL Server login used by DatabaseAccess.
 */
namespace CallaVik.common
{
    public class Constants
    {
        public const int CONST_BYTES_IN_KILOBYTE = 1024;

        public const string OfficeRegistryPath = @"HKEY_LOCAL_MACHINE\Software\Renmera Office Instances";
        public const string ClinicalRegistryPath = @"HKEY_LOCAL_MACHINE\Software\Renmera Clinical Server";
        public const string CrsAppServerIniFile = "CRS_App_Server.ini";

        public const string OfficeServerLocationKey = "OfficeServerLocation";
        public const string ClinicalServerLocationKey = "Location";

        public const string ARGUS_API_PATH = "/ArgusWebServiceAPI/ArgusWebServiceAPI";
        public const string PASSWORD_MS = "<MSSQL-PASSWORD>";
        public const string LOGIN_MS = "ZEDMEDRW";
    }
}
