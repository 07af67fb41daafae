/*
 * Holds an INI file in memory as named sections of key/value strings. Load fills the sections from
 * disk using code page 1250. The readers look values up and optionally parse them as bool or int,
 * with a default. The writers change memory only; Save writes every section back at once. Section
 * names match case-insensitively under the current culture. Only Load and Save touch the disk, and
 * both catch all exceptions and report failure by returning false.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Quaretix.InShop.DataExchange
{
    public class INIFile
    {
        /// <summary>
        /// Path used by both Load and Save. Changing it does not reload the file.
        /// </summary>
        private string _FileName;
        private Dictionary<string, INISection> SectionList;

        public INIFile()
        {
            // The case-insensitive comparer means "settings" and "SETTINGS" name the same section.
            SectionList = new Dictionary<string,INISection>(StringComparer.CurrentCultureIgnoreCase);
        }

        public INIFile(string FileName) : this()
        {
            this.FileName = FileName;

            // The result of loading is discarded. A missing file leaves the object empty, without
            // any error.
            this.Load();
        }

        public string FileName
        {
            set { _FileName = value; }
            get { return _FileName; }
        }

        /// <summary>
        /// Empties each section's data before dropping the sections themselves, leaving no sections
        /// at all.
        /// </summary>
        public void Clear()
        {
            INISection Section;
            for (Dictionary<string,INISection>.ValueCollection.Enumerator enumSections = SectionList.Values.GetEnumerator(); enumSections.MoveNext(); )
            {
                Section = enumSections.Current;
                Section.Data.Clear();
                Section.Data = null;
            }

            SectionList.Clear();
        }

        public bool Load()
        {
            bool retVal = false;

            // Clearing first means that a missing file returns false with no content. An exception
            // part-way through keeps whatever had been parsed before it.
            Clear();
            try
            {
                if (System.IO.File.Exists(FileName))
                {
                    string[] iniLines = System.IO.File.ReadAllLines(FileName, System.Text.Encoding.GetEncoding(1250));
                    INISection curSection = null;
                    string iCurLine;
                    string iCurLine_Trim;
                    string iCurSectionStr;
                    string iCurKey;
                    string iCurValue;
                    int i_Pos;

                    foreach (string tmpLine in iniLines)
                    {

                        iCurLine_Trim = tmpLine.Trim();


                        // A line such as "[ STEPS ]" selects the section "STEPS". A repeated
                        // header merges its keys into the section that already exists.
                        if (iCurLine_Trim.StartsWith("[") && iCurLine_Trim.EndsWith("]"))
                        {
                            iCurSectionStr = iCurLine_Trim.Substring(1, iCurLine_Trim.Length - 2).Trim();

                            // An empty header "[]" sets the current section to null. Every line
                            // after it is then dropped until the next valid header.
                            if (iCurSectionStr.Length > 0)
                                curSection = GetOrCreateSection(iCurSectionStr);
                            else curSection = null;

                        }
                        else
                        {
                            if (iCurLine_Trim.Length > 0)
                            {
                                // The split happens at the first '=' only. For example, "a=b=c"
                                // gives key "a" and value "b=c".
                                i_Pos = iCurLine_Trim.IndexOf('=');

                                if (i_Pos >= 0)
                                {
                                    iCurKey = iCurLine_Trim.Substring(0, i_Pos);
                                    iCurValue = iCurLine_Trim.Substring(i_Pos + 1, iCurLine_Trim.Length - i_Pos - 1);
                                }
                                else
                                {
                                    // A line without '=' becomes a key with an empty value. There
                                    // is no comment syntax, so ";note" is stored as the key
                                    // ";note".
                                    iCurKey = iCurLine_Trim;
                                    iCurValue = "";
                                }
                                // Lines before any header, or after an empty header, are ignored
                                // here because the section is null. A duplicate key overwrites the
                                // earlier value, so the last one wins.
                                WriteValueToSection(curSection, iCurKey, iCurValue);
                            }
                        }
                    }
                    // True means the file existed and every line was parsed.
                    retVal = true;
                }
            }
            catch
            {
            }
            return retVal;
        }

        public bool Save()
        {
            bool retVal = false;
            List<String> outFile = new List<string>();

            INISection Section;
            String Key;

            for (Dictionary<string, INISection>.ValueCollection.Enumerator enumSections = SectionList.Values.GetEnumerator(); enumSections.MoveNext(); )
            {
                Section = enumSections.Current;

                // Each section is written as a header, then its "key=value" lines, then a blank
                // line. A section with no keys still gets its header.
                outFile.Add("[" + Section.Name + "]");

                for (Dictionary<string, string>.KeyCollection.Enumerator enumKeys = Section.Data.Keys.GetEnumerator(); enumKeys.MoveNext(); )
                {
                    Key = enumKeys.Current;
                    outFile.Add(Key + "=" + Section.Data[Key]);
                }
                outFile.Add("");
            }

            try
            {
                // Replaces the whole file. Any text that Load did not keep is lost.
                System.IO.File.WriteAllLines(FileName, outFile.ToArray(), System.Text.Encoding.GetEncoding(1250));
                retVal = true;
            }
            catch
            { 
            }
            return retVal;
        }

        /// <summary>
        /// Returns null for a blank or whitespace-only name, so callers that write to it end up
        /// writing nothing. Otherwise it returns the existing section or adds a new one.
        /// </summary>
        private INISection GetOrCreateSection(String SectionName)
        {
            INISection retVal = null;
            SectionName = SectionName.Trim();

            if (SectionName.Length > 0)
            {
                if (!SectionList.TryGetValue(SectionName, out retVal))
                {
                    retVal = new INISection(SectionName);
                    SectionList.Add(retVal.Name, retVal);
                }
            }
            return retVal;
        }

        public void AddSection(String SectionName)
        {
            GetOrCreateSection(SectionName);
        }

        /// <summary>
        /// A null section or a blank key is rejected, and the method returns false. Both the key
        /// and the value are trimmed, so a null value throws a NullReferenceException.
        /// </summary>
        private bool WriteValueToSection(INISection Section, String Key, String Value)
        {
            bool retVal = false;

            if (Section != null)
            {
                Key = Key.Trim();
                Value = Value.Trim();

                if (Key != "")
                {
                    Section.Data[Key] = Value;
                    retVal = true;
                }
            }

            return retVal;
        }
        
        /// <summary>
        /// Creates the section if it is missing, even when the key turns out to be blank and
        /// nothing else is written.
        /// </summary>
        public bool WriteValue(String SectionName, String Key, String Value)
        {
            bool retVal = false;
            SectionName = SectionName.Trim();
            INISection Section = GetOrCreateSection(SectionName);

            retVal = WriteValueToSection(Section, Key, Value);

            return retVal;
        }        

        /// <summary>
        /// Returns false only when the section or the key is missing. A present empty value returns
        /// true with "".
        /// </summary>
        public bool ReadValue(String SectionName, String Key, out String Value)
        {
            Value = ReadValue(SectionName, Key);
            if (Value == null) return false; else return true;
        }
        public String ReadValue(String SectionName, String Key)
        {
            String ret;

            INISection Section;

            // Unlike WriteValue, the section name is not trimmed here. For example, " SETTINGS "
            // finds nothing.
            if (SectionList.TryGetValue(SectionName, out Section))
            {
                if(! Section.Data.TryGetValue(Key, out ret))
                    ret = null;
                
            }
            else ret = null;

            return ret;
        }

        /// <summary>
        /// The default replaces only a missing value, not an empty one.
        /// </summary>
        public String ReadValueDef(String SectionName, String Key, String Def)
        {
            String ret = ReadValue(SectionName, Key);
            if (ret == null) ret = Def;

            return ret;
        }

        public String ReadValueDefEmpty(String SectionName, String Key)
        {
            return ReadValueDef(SectionName, Key, String.Empty);
        }
        

        /// <summary>
        /// Empty and missing values both give Default. "true"/"false" in any case, "0" and "1" are
        /// accepted. Any other text gives Default.
        /// </summary>
        public bool ReadBoolValueDef(String Section, String Key, bool Default)
        {
            bool ret;
            String val = ReadValueDefEmpty(Section, Key);
            if (String.IsNullOrEmpty(val))
                return Default;

            if (!bool.TryParse(val, out ret))
            {
                if (val.Trim() == "0")
                    ret = false;
                else if (val.Trim() == "1")
                    ret = true;
                else ret = Default;

            }
            return ret;
        }

        /// <summary>
        /// Returns null where ReadBoolValueDef would return its default. Here an empty value gives
        /// null.
        /// </summary>
        public Nullable<bool> ReadBoolValue(String Section, String Key)
        {
            bool temp;
            String val = ReadValue(Section, Key);
            if (val == null)
            {
                return null;
            }

            if (bool.TryParse(val, out temp))
                return temp;
            else
            {
                if (val.Trim() == "0")
                    return false;
                else if (val.Trim() == "1")
                    return true;
            }

            return null;
        }

        /// <summary>
        /// Returns null for a missing key or for text that int.TryParse rejects, including numbers
        /// out of the int range.
        /// </summary>
        public Nullable<int> ReadIntValue(String Section, String Key)
        {
            int temp;
            String val = ReadValue(Section, Key);
            if (val == null)
            {
                return null;
            }

            if (int.TryParse(val, out temp))
                return temp;

            return null;
        }

        /// <summary>
        /// Returns Default when the value is empty, missing, non-numeric or outside the int range.
        /// </summary>
        public int ReadIntValueDef(String Section, String Key, int Default)
        {
            int ret;
            String val = ReadValueDefEmpty(Section, Key);
            if (String.IsNullOrEmpty(val))
                return Default;

            if (!int.TryParse(val, out ret))
            {
                ret = Default;
            }
            return ret;
        }

        public void WriteBoolValue(String Section, String Key, bool Value)
        {
            // Writes "True" or "False", which ReadBoolValueDef and ReadBoolValue parse back.
            WriteValue(Section, Key, Value.ToString());
        }

        public void WriteIntValue(String Section, String Key, int Value)
        {
            WriteValue(Section, Key, Value.ToString());
        }



        //
        // Slouží k získání seznamu názvů sekcí v souboru.
        //
        public String[] GetSections()
        {
            // Returns an empty array, not null, when there are no sections. The names are copied,
            // so changing the array does not affect the sections.
            if (SectionList == null) return new String[0];
            if (SectionList.Keys == null) return new String[0];
            if (SectionList.Keys.Count == 0) return new String[0];

            String[] ret = new String[SectionList.Keys.Count];

            int i = 0;
            foreach (String KeyName in SectionList.Keys)
            {
                ret[i++] = KeyName;
            }

            return ret;
        }

        //
        // Slouží k získání seznamu názvů klíčů (parametrů) v sekci.
        // 'SectionName'  - řetězec s názvem sekce.
        //
        public String[] GetKeys(String SectionName)
        {
            INISection Section;

            if (SectionList == null) return new String[0];
            if (string.IsNullOrEmpty(SectionName)) return new String[0];

            // Returns an empty array for a blank name or an unknown section. The section lookup
            // ignores case.
            if (!SectionList.TryGetValue(SectionName, out Section)) return new String[0];
            if (Section == null) return new String[0];
            if (Section.Data.Keys == null) return new String[0];
            if (Section.Data.Keys.Count == 0) return new String[0];

            String[] ret = new String[Section.Data.Keys.Count];

            int i = 0;
            foreach (String KeyName in Section.Data.Keys)
            {
                ret[i++] = KeyName;
            }

            return ret;
        }

    }
}
