/*
 * Each read and write loads the whole file again, and each write saves the whole file with
 * File.WriteAllLines, so nothing is cached between calls. FindSection and FindKey scan the lines
 * in order: the first matching section wins, and within it the first matching key. A key is
 * searched for only up to the next section header. A missing file reads as empty and is created by
 * the first write.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ZALRELIN.Configuration
{
    /// <summary>
    /// Reads and writes an ini (profile) file the way Windows profile files behave: sections and
    /// keys are found without regard to case, and a write keeps the rest of the file, adding the
    /// section or key when it is missing.
    /// </summary>
    public class IniConfig
    {
        private readonly string path;

        public IniConfig(string path)
        {
            this.path = path;
        }

        public string ReadValue(string section, string key, string defaultValue)
        {
            List<string> lines = ReadLines();
            int index = FindKey(lines, section, key);
            if (index < 0)
            {
                return defaultValue;
            }
            string line = lines[index];
            // The value is everything after the first '=', trimmed; for example, "Path = a=b "
            // gives "a=b".
            return line.Substring(line.IndexOf('=') + 1).Trim();
        }

        /// <summary>
        /// A missing key gives the default; a value that is no number gives 0.
        /// </summary>
        public int ReadInt(string section, string key, int defaultValue)
        {
            string value = ReadValue(section, key, null);
            if (value == null)
            {
                return defaultValue;
            }
            int result;
            // An empty value counts as present, so it also gives 0 rather than the default.
            return Int32.TryParse(value, out result) ? result : 0;
        }

        public void WriteValue(string section, string key, string value)
        {
            List<string> lines = ReadLines();
            string entry = key + "=" + value;
            int index = FindKey(lines, section, key);
            if (index >= 0)
            {
                // The whole line is replaced, so the key is rewritten in the case passed in and
                // any spacing around '=' is dropped.
                lines[index] = entry;
            }
            else
            {
                int start = FindSection(lines, section);
                if (start < 0)
                {
                    // A missing section is appended at the end of the file, together with the key.
                    lines.Add("[" + section + "]");
                    lines.Add(entry);
                }
                else
                {
                    // The key goes after the section's last entry, before any blank lines.
                    int end = start + 1;
                    // For example, with the lines [A], x=1, a blank line and [B], start is 0 and
                    // end stops at 2. The key is inserted before the blank line and stays in
                    // section A.
                    for (int i = start + 1; i < lines.Count && !IsSection(lines[i]); i++)
                    {
                        if (lines[i].Trim().Length > 0)
                        {
                            end = i + 1;
                        }
                    }
                    lines.Insert(end, entry);
                }
            }
            File.WriteAllLines(path, lines.ToArray());
        }

        public void WriteInt(string section, string key, int value)
        {
            WriteValue(section, key, value.ToString());
        }

        private List<string> ReadLines()
        {
            return File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
        }

        private static bool IsSection(string line)
        {
            string text = line.Trim();
            return text.StartsWith("[") && text.EndsWith("]");
        }

        private static int FindSection(List<string> lines, string section)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                string text = lines[i].Trim();
                // Brackets and surrounding spaces are stripped before comparing, so "[ Product ]"
                // matches Product.
                if (IsSection(text) && string.Equals(text.Substring(1, text.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }

        private static int FindKey(List<string> lines, string section, string key)
        {
            int start = FindSection(lines, section);
            if (start < 0)
            {
                return -1;
            }
            for (int i = start + 1; i < lines.Count && !IsSection(lines[i]); i++)
            {
                int equals = lines[i].IndexOf('=');
                // equals > 0 skips lines with no '=' and lines that begin with '='. A line
                // starting with ';' is a comment and never counts as a key, even if it contains
                // '='.
                if (equals > 0 && !lines[i].TrimStart().StartsWith(";")
                    && string.Equals(lines[i].Substring(0, equals).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
