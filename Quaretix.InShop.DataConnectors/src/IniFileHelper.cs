/*
 * Reads, edits and writes INI-style files. Section stores its keys lowercased, so key lookups
 * ignore case. IniFileHelper keeps sections in a dictionary under their lowercased names. Load
 * replaces all sections with the file's content, TrySetValue and the indexers change values in
 * memory, and Save or SaveAs writes them back. Save reuses the path and encoding remembered by the
 * last Load.
 */
using System;
using System.Collections.Generic;

using System.IO;
using System.Text;
using Quaretix.InShop.DataConnectors.Exceptions;

namespace Quaretix.InShop.DataConnectors
{
    /// <summary>
    /// Sekce konfiguračního souboru s klíči a hodnotami.
    /// </summary>
    public class Section : IEnumerable<KeyValuePair<string, string>>
    {
        string _name;
        /// <summary>
        /// Original key case is lost: enumeration and SaveAs return the lowercased keys.
        /// </summary>
        Dictionary<string, string> values=new Dictionary<string, string>();

        /// <summary>
        /// vytvoří sekci s daným názvem
        /// </summary>
        /// <param name="name"></param>
        public Section(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Section name
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }


        public string this[string key]
        {
            // A missing key throws KeyNotFoundException. The setter adds or overwrites.
            get { return values[key.ToLower()]; }
            set { values[key.ToLower()] = value; }
        }

        public bool ExistKey(string key)
        {
            return values.ContainsKey(key.ToLower());
        }

        /// <summary>
        /// přidá klíč, pokud ještě neexistuje
        /// </summary>
        /// <param name="key"></param>
        public void Add(string key, string value)
        {
            // Unlike the indexer setter, Add refuses a key that already exists.
            if (ExistKey(key))
                throw new DataConnectorException(string.Format("Klíč {0} v nastavení už existuje", key));

            values.Add(key.ToLower(), value);
        }


        #region IEnumerable<KeyValuePair<string,string>> Members

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            foreach (KeyValuePair<string, string> item in values)
            {
                yield return item;
            }
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }

    public class IniFileHelper : IEnumerable<Section>
    {
        /// <summary>
        /// Callers also lowercase names before using them as keys, so both the comparer and the
        /// keys ignore case.
        /// </summary>
        protected Dictionary<string, Section> sections = new Dictionary<string, Section>(StringComparer.CurrentCultureIgnoreCase);
        /// <summary>
        /// Cesta k souboru pro načtení konfigurace
        /// </summary>
        protected string _path;
        /// <summary>
        /// Path to Inshop configuration file.
        /// </summary>
        public string Path
        {
            get { return _path; }
            private set { _path = value; }
        }

        /// <summary>
        /// Stays UTF8 until a Load sets it.
        /// </summary>
        Encoding _encoding = Encoding.UTF8;
        public Encoding Encoding
        {
            get { return _encoding; }
            private set { _encoding = value; }
        }

		/// <summary>
		/// Načte soubor s konfigurací z cesty s použitím výchozího kódování.
		/// </summary>
		/// <param name="path">cesta k souboru s konfigurací</param>
		public void Load(string path)
        {
            // Uses Encoding.Default, not the UTF8 that the field starts with or that SaveAs(path)
            // uses.
            Load(path, Encoding.Default);
        }

        /// <summary>
        /// Načte soubor s konfigurací s vlastní kódovou stránkou
        /// </summary>
        /// <param name="path">cesta k souboru s konfigurací</param>
        /// <param name="encoding">kódování mezi hodnotou a souborem</param>
        public void Load(string path, Encoding encoding)
        {
            // Checked outside the try, so a missing file leaves the current sections untouched and
            // gets no Data entries.
            if (!File.Exists(path))
                throw new System.IO.FileNotFoundException(string.Format("Soubor {0} nebyl nalezen.", path));

            try
            {
                // These are set before parsing, so they remain even if parsing throws. At that
                // point sections hold only partial content.
                Path = path;
                Encoding = encoding;

                sections = new Dictionary<string, Section>(StringComparer.CurrentCultureIgnoreCase);
                // Keys before the first header go to this nameless section. It is never added to
                // sections, so they are read and then dropped.
                Section section = new Section(string.Empty);

                foreach (string lineSource in File.ReadAllLines(path, encoding))
                {
                    string line = lineSource.Trim();

                    // Only whole lines starting with ';' are skipped. A ';' later in the line
                    // stays part of the value.
                    if (string.IsNullOrEmpty(line) || line.StartsWith(";"))
                        continue;

                    // The header keeps its brackets. For example, "[Main]" is stored under
                    // "[main]", so lookups must include the brackets. A repeated header makes
                    // AddSection throw.
                    if (line.StartsWith("[") && line.EndsWith("]"))
                    {
                        section = new Section(line);
                        AddSection(section);
                        continue;
                    }

                    // Only the first '=' separates key and value; further '=' stay in the value.
                    string[] keyValue = line.Split(new char[] { '=' }, 2);
                    // Neither side is trimmed. For example, "a = b" gives key "a " and value " b".
                    string key = keyValue[0];
                    // A line without '=' becomes a key with an empty value.
                    string value = keyValue.Length == 2 ? keyValue[1] : string.Empty;

                    // A key repeated within one section keeps its last value.
                    if (section.ExistKey(key))
                        section[key] = value;
                    else
                        section.Add(key, value);
                }
            }
            catch (Exception ex)
            {
                // The path and encoding are attached to the exception's Data, and the bare throw
                // keeps the original stack trace.
                ex.Data["IniFilePath"] = path;
                ex.Data["IniFileEncoding"] = encoding.ToString();
                throw;
            }
        }

        /// <summary>
        /// Section with values
        /// </summary>
        /// <param name="sectionName">Section name</param>
        /// <returns>Contents of section is IDictionary with key value pairs</returns>
        public Section this[string sectionName]
        {
            get
            {
                Section section = null;
                try
                {
                    // A missing name throws KeyNotFoundException, which is replaced by an
                    // Exception that lists the path and the stored names.
                    section = sections[sectionName.ToLower()];
                }
                catch (System.Exception ex)
                {
                    string exceptionMessage = "SectionName: \"" + sectionName + "\" not exist in file: \"";
                    if (this != null && !string.IsNullOrEmpty(Path))
                    {
                        exceptionMessage += Path + "\"";
                    }
                    else
                    {
                        exceptionMessage += "Object not exist or FileName is Empty\"";
                    }

                    // Names are appended without separators. For example, sections "[a]" and "[b]"
                    // give " Sections(2):\"[a]\"\"[b]\"".
                    exceptionMessage += string.Format(" Sections({0}):", sections.Count);
                    if (sections.Count == 0)
                        exceptionMessage += " Empty";
                    else
                    {
                        foreach (KeyValuePair<string, Section> keyValue in sections)
                        {
                            exceptionMessage += "\"" + keyValue.Key.ToString() + "\"";
                        }
                    }
                    throw new Exception(exceptionMessage, ex);
                }
                return section;

            }
            set
            {
                // The setter stores the section under the lowercased name without comparing it to
                // section.Name, which SaveAs writes as the header.
                sections[sectionName.ToLower()] = value;
            }
        }

        /// <summary>
        /// Vrátí sekci podle názvu, pokud existuje, jinak null
        /// </summary>
        public Section TryGetSection(string sectionName)
        {
            // Checking first avoids the exception thrown by the indexer getter.
            if (ExistSection(sectionName))
                return this[sectionName];
            else return null;
        }

        /// <summary>
        /// přídání sekce, pokud neexistuje
        /// </summary>
        /// <param name="section"></param>
        public void AddSection(Section section)
        {
            if (ExistSection(section.Name))
                throw new DataConnectorException(string.Format("INI soubor {0} již obsahuje definici sekce {1}.", Path, section.Name));

            // The name is lowercased to match the keys used by ExistSection and the indexer.
            sections.Add(section.Name.ToLower(), section);
        }

        public bool ExistSection(string sectionName)
        {
            return sections.ContainsKey(sectionName.ToLower());
        }

        public void TrySetValue(string sectionName, string key, string value)
        {
            Section section = TryGetSection(sectionName);
            if (section == null)
            {
                // The new section's Name is sectionName as given. SaveAs writes Name verbatim, so
                // sectionName must include brackets to produce a header line.
                section = new Section(sectionName);
                AddSection(section);
            }

            if (section.ExistKey(key))
                section[key] = value;
            else
                section.Add(key, value);
        }

        /// <summary>
        /// uložení do aktuálního souboru s použitím aktuálního kódování
        /// </summary>
        /// <exception  cref="Exception">Pokud není definována proměnná cesta k ini souboru Path</exception>
        public void Save()
        {
            Save(Encoding);
        }

        /// <summary>
        /// uložení hodnot s použitím poslední cesty k souboru 
        /// </summary>
        /// <param name="encoding"></param>
        /// <exception  cref="Exception">Pokud není definována proměnná cesta k ini souboru Path</exception>
        public void Save(Encoding encoding)
        {
            // Path comes only from Load. SaveAs does not set it, so Save fails until a file has
            // been loaded.
            if (string.IsNullOrEmpty(Path))
                throw new Exception(ExceptionsMessages.IniFileHelperSaveExecption);

            SaveAs(Path, encoding);
        }

        public void SaveAs(string path)
        {
            // Uses UTF8 rather than the encoding remembered from Load.
            SaveAs(path, Encoding.UTF8);
        }

        public void SaveAs(string path, Encoding encoding)
        {
            StringBuilder sb = new StringBuilder();
            // Comments and blank lines from the source file are not kept. Sections come out in
            // dictionary enumeration order.
            foreach (Section section in this)
            {
                sb.AppendLine(section.Name);
                foreach (KeyValuePair<string, string> item in section)
                {
                    sb.AppendLine(string.Format("{0}={1}", item.Key, item.Value));
                }
            }
            // Any existing file at path is overwritten.
            File.WriteAllText(path, sb.ToString(), encoding);
        }

        #region IEnumerable<Section> Members

        public IEnumerator<Section> GetEnumerator()
        {
            foreach (Section section in sections.Values)
            {
                yield return section;
            }
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
