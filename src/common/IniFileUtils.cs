using System;
using System.IO;

namespace CallaVik.common
{
    /// <summary>
    /// Reads Windows-style ini files: [Section] headers and key=value lines, with section and key
    /// names matched without regard to case.
    /// </summary>
    public static class IniFileUtils
    {
        /// <summary>
        /// Null when the file, the section or the key is absent.
        /// </summary>
        public static string GetIniSetting(string file, string section, string key)
        {
            return GetIniSetting(file, section, key, null);
        }

        /// <summary>
        /// The trimmed value of the key in the section, or defaultValue when the file, the section
        /// or the key is absent.
        /// </summary>
        public static string GetIniSetting(string file, string section, string key, string defaultValue)
        {
            if (!File.Exists(file))
                return defaultValue;

            string currentSection = null;
            foreach (var rawLine in File.ReadAllLines(file))
            {
                var line = rawLine.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    currentSection = line.Substring(1, line.Length - 2).Trim();
                    continue;
                }

                var separator = line.IndexOf('=');
                if (separator > 0 && string.Equals(currentSection, section, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(line.Substring(0, separator).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return line.Substring(separator + 1).Trim();
                }
            }

            return defaultValue;
        }
    }
}
