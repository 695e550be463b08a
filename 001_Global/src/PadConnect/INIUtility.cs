using System;
using System.Collections.Generic;
using System.IO;

namespace PadConnect
{
    /// <summary>
    /// Reads and writes the [Section] / key=value file of the settings (keys and sections ignore case).
    /// </summary>
    public class INIUtility
    {
        private static readonly object locker = new object();

        private static bool IsSection(string line, out string name)
        {
            name = null;
            if (!line.StartsWith("[") || !line.EndsWith("]"))
                return false;
            name = line.Substring(1, line.Length - 2).Trim();
            return true;
        }

        private static bool IsKey(string line, string key)
        {
            int eq = line.IndexOf('=');
            return eq > 0 && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase);
        }

        public static string INIRead(string path, string section, string key, string defaultValue)
        {
            lock (locker)
            {
                if (!File.Exists(path))
                    return defaultValue;
                bool inSection = false;
                foreach (string raw in File.ReadAllLines(path))
                {
                    string line = raw.Trim();
                    string name;
                    if (IsSection(line, out name))
                        inSection = string.Equals(name, section, StringComparison.OrdinalIgnoreCase);
                    else if (inSection && IsKey(line, key))
                        return line.Substring(line.IndexOf('=') + 1).Trim();
                }
                return defaultValue;
            }
        }

        public static void INIWrite(string path, string section, string key, string value)
        {
            lock (locker)
            {
                List<string> lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
                int insertAt = -1;
                bool inSection = false;
                for (int i = 0; i < lines.Count; i++)
                {
                    string line = lines[i].Trim();
                    string name;
                    if (IsSection(line, out name))
                    {
                        if (inSection)
                            break;
                        inSection = string.Equals(name, section, StringComparison.OrdinalIgnoreCase);
                        if (inSection)
                            insertAt = i + 1;
                    }
                    else if (inSection && IsKey(line, key))
                    {
                        lines[i] = key + "=" + value;
                        File.WriteAllLines(path, lines);
                        return;
                    }
                    else if (inSection && line.Length > 0)
                        insertAt = i + 1;
                }
                if (insertAt < 0)
                {
                    lines.Add("[" + section + "]");
                    insertAt = lines.Count;
                }
                lines.Insert(insertAt, key + "=" + value);
                File.WriteAllLines(path, lines);
            }
        }
    }
}
