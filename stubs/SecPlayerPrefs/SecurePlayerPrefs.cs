// Stand-in for the SecPlayerPrefs secure prefs store: values by key, all written to one file on Save
// and read back by a later start. The file is SECURE_PREFS_FILE, or SecurePlayerPrefs.txt in the
// working directory.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace SecPlayerPrefs
{
    public static class SecurePlayerPrefs
    {
        static string loadedPath;
        static Dictionary<string, string> values;

        static string FilePath
        {
            get { return System.Environment.GetEnvironmentVariable("SECURE_PREFS_FILE") ?? "SecurePlayerPrefs.txt"; }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (loadedPath != FilePath)
                {
                    loadedPath = FilePath;
                    values = new Dictionary<string, string>();
                    if (File.Exists(loadedPath))
                        foreach (string line in File.ReadAllLines(loadedPath))
                            values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
                }
                return values;
            }
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value.ToString(CultureInfo.InvariantCulture);
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out string s) ? int.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void SetBool(string key, bool value)
        {
            Values[key] = value ? "1" : "0";
        }

        public static bool GetBool(string key, bool defaultValue)
        {
            return Values.TryGetValue(key, out string s) ? s == "1" : defaultValue;
        }

        public static void Save()
        {
            Dictionary<string, string> all = Values;
            File.WriteAllLines(loadedPath, all.Select(p => p.Key + "=" + p.Value));
        }
    }
}
