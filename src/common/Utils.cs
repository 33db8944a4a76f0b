using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;

namespace CallaVik.common
{
    public static class Utils
    {
        /// <summary>
        /// The member of the enum T that has the given value.
        /// </summary>
        public static T NumToEnum<T>(int number)
        {
            return (T)Enum.ToObject(typeof(T), number);
        }

        /// <summary>
        /// The name that GpxServices.GetTreatingDoctorsName mapped to the trimmed code; empty when
        /// the code is not in the map.
        /// </summary>
        public static string GetTreatingDoctorNameByCode(Dictionary<string, string> doctors, string code)
        {
            string name;
            return doctors.TryGetValue(code.Trim(), out name) ? name : "";
        }

        /// <summary>
        /// The state or territory of an Australian postcode, by Australia Post's ranges (PO box
        /// ranges included); empty for an empty, non-numeric or unknown postcode.
        /// </summary>
        public static string GetStateForPostcode(string postcode)
        {
            int code;
            if (!int.TryParse((postcode ?? "").Trim(), out code))
                return "";
            if ((code >= 200 && code <= 299) || (code >= 2600 && code <= 2618) || (code >= 2900 && code <= 2920))
                return "ACT";
            if (code >= 800 && code <= 999)
                return "NT";
            if (code >= 1000 && code <= 2999)
                return "NSW";
            if ((code >= 3000 && code <= 3999) || (code >= 8000 && code <= 8999))
                return "VIC";
            if ((code >= 4000 && code <= 4999) || (code >= 9000 && code <= 9999))
                return "QLD";
            if (code >= 5000 && code <= 5999)
                return "SA";
            if (code >= 6000 && code <= 6999)
                return "WA";
            if (code >= 7000 && code <= 7999)
                return "TAS";
            return "";
        }

        /// <summary>
        /// The application server's ini file in the folder that the office registry key names;
        /// string.Empty when the registry holds no such folder.
        /// </summary>
        public static string GetOfficeAppServerIni()
        {
            var folder = Registry.GetValue(Constants.OfficeRegistryPath, Constants.OfficeServerLocationKey, null) as string;
            return string.IsNullOrEmpty(folder) ? string.Empty : Path.Combine(folder, Constants.CrsAppServerIniFile);
        }
    }
}
