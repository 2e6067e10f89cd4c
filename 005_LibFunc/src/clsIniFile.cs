using System;
using System.Collections.Generic;
using System.IO;

namespace LibFunc
{
    /// <summary>
    /// Reads and writes a plain INI file ("[Section]" lines followed by "Key=Value" lines) in
    /// managed code. Section and key names are matched without regard to case, as the Windows
    /// profile functions do.
    /// </summary>
    public class clsIniFile
    {
        private string m_FileName;

        public clsIniFile(string FileName)
        {
            m_FileName = FileName;
        }

        #region <<< Read >>>
        /// <summary>
        /// A missing file, section or key gives the default.
        /// </summary>
        public string ReadString(string Section, string Key, string Default)
        {
            List<string> Lines = ReadLines();

            int KeyIndex = FindKey(Lines, Section, Key);
            if (KeyIndex < 0)
            {
                return Default;
            }

            string Line = Lines[KeyIndex];
            return Line.Substring(Line.IndexOf('=') + 1).Trim();
        }

        /// <summary>
        /// A value that is not a whole number gives the default.
        /// </summary>
        public int ReadInt(string Section, string Key, int Default)
        {
            int Value;
            if (int.TryParse(ReadString(Section, Key, ""), out Value))
            {
                return Value;
            }

            return Default;
        }

        /// <summary>
        /// Only "true" and "false" (in any case) are read; anything else gives the default.
        /// </summary>
        public bool ReadBool(string Section, string Key, bool Default)
        {
            bool Value;
            if (bool.TryParse(ReadString(Section, Key, ""), out Value))
            {
                return Value;
            }

            return Default;
        }
        #endregion

        #region <<< Write >>>
        /// <summary>
        /// Creates the file, the section or the key as needed and keeps every other line.
        /// </summary>
        public void WriteString(string Section, string Key, string Value)
        {
            List<string> Lines = ReadLines();
            string KeyLine = Key + "=" + Value;

            int KeyIndex = FindKey(Lines, Section, Key);
            if (KeyIndex >= 0)
            {
                Lines[KeyIndex] = KeyLine;
            }
            else
            {
                int SectionIndex = FindSection(Lines, Section);
                if (SectionIndex < 0)
                {
                    Lines.Add("[" + Section + "]");
                    Lines.Add(KeyLine);
                }
                else
                {
                    // The new key goes after the last non-empty line of its section.
                    int InsertIndex = SectionIndex + 1;
                    for (int i = SectionIndex + 1; i < Lines.Count && !IsSection(Lines[i]); i++)
                    {
                        if (Lines[i].Trim().Length > 0)
                        {
                            InsertIndex = i + 1;
                        }
                    }
                    Lines.Insert(InsertIndex, KeyLine);
                }
            }

            File.WriteAllLines(m_FileName, Lines);
        }

        public void WriteInt(string Section, string Key, int Value)
        {
            WriteString(Section, Key, Value.ToString());
        }

        public void WriteBool(string Section, string Key, bool Value)
        {
            WriteString(Section, Key, Value.ToString());
        }
        #endregion

        #region <<< Lines >>>
        private List<string> ReadLines()
        {
            List<string> Lines = new List<string>();

            try
            {
                if (File.Exists(m_FileName))
                {
                    Lines.AddRange(File.ReadAllLines(m_FileName));
                }
            }
            catch (Exception)
            {
            }

            return Lines;
        }

        private static bool IsSection(string Line)
        {
            Line = Line.Trim();
            return Line.StartsWith("[") && Line.EndsWith("]");
        }

        private static int FindSection(List<string> Lines, string Section)
        {
            for (int i = 0; i < Lines.Count; i++)
            {
                if (IsSection(Lines[i]) && string.Equals(Lines[i].Trim().Trim('[', ']').Trim(), Section, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Index of the key's line within its section, or -1.
        /// </summary>
        private static int FindKey(List<string> Lines, string Section, string Key)
        {
            int SectionIndex = FindSection(Lines, Section);
            if (SectionIndex < 0)
            {
                return -1;
            }

            for (int i = SectionIndex + 1; i < Lines.Count && !IsSection(Lines[i]); i++)
            {
                int Equal = Lines[i].IndexOf('=');
                if (Equal > 0 && string.Equals(Lines[i].Substring(0, Equal).Trim(), Key, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }

            return -1;
        }
        #endregion
    }
}
