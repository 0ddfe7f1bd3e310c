using System;
using System.IO;

namespace ArtOfTest.Common.Win32.NativeMethods
{
    /// <summary>
    /// Reads a value of an .ini file as kernel32's GetPrivateProfileString does (section and key
    /// names without regard to case, blanks around them ignored, an empty string when either is
    /// missing), by reading the file itself, so it also works where kernel32 isn't there.
    /// </summary>
    public static class PrivateProfile
    {
        public static string ReadPrivateProfileString(string fileName, string section, string key)
        {
            bool inSection = false;
            foreach (string rawLine in File.ReadAllLines(fileName))
            {
                string line = rawLine.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                    continue;
                }

                int equals = line.IndexOf('=');
                if (inSection && equals > 0 && string.Equals(line.Substring(0, equals).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return line.Substring(equals + 1).Trim();
                }
            }

            return string.Empty;
        }
    }
}
