/*
 * Reads and writes INI-style settings kept in a Money DAT table, which is reached through a COM
 * object of type BFTable. MoneyDatFileAccess opens the table when constructed and releases it on
 * Close, Dispose or finalization. MoneyDatFileAccessForIni turns each record into a TableRow, or
 * updates or appends one record. MoneyDatIniFileHelper loads a real INI file when one exists.
 * Otherwise it fills the base helper's sections from the matching DAT table, and each later
 * TrySetValue writes back to that table through a fresh access object.
 */
using mon2kdbe;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Linq;
using Quaretix.InShop.DataConnectors;

namespace Quaretix.InShop.MoneyConnectors
{
    /// <summary>
    /// Exposes a row's four fields through IEnumerator. The first MoveNext moves to index 0
    /// (Section), and the index goes up to 3 (Type). Reset returns before Section.
    /// </summary>
    internal class TableRow : MoneyDatRow, IEnumerator
    {
        int _fieldIndex = -1;

        public string Section { get; set; }
        public string Variable { get; set; }
        public string Value { get; set; }
        public object Type { get; set; }
  


        private object getField(int index)
        {
            switch (index)
            {
                case 0: return Section;
                case 1: return Variable;
                case 2: return Value;
                case 3: return Type;
                // While the index is -1 (before the first MoveNext or after Reset), Current lands
                // here and yields Value instead of throwing.
                default: return Value;

            }
        }

        public object Current
        {
            get { return getField(_fieldIndex); }
        }

        public bool MoveNext()
        {
            // The fourth successful call reaches index 3 (Type). The fifth returns false and
            // leaves the index at 3, so Current stays on Type.
            if (_fieldIndex < 3)
            {
                _fieldIndex = _fieldIndex + 1;
                return true;
            }
            else
                return false;
        }

        public void Reset()
        {
            _fieldIndex = -1;
        }
    }


    internal abstract class MoneyDatFileAccess : IDisposable
    {
        BFTable table;

        public abstract List<MoneyDatRow> getAllRows();

        public abstract bool WriteValue(string section, string key, string value);

        public MoneyDatFileAccess(string fileName)
        {
            Guid classId = new Guid("86BCE057-6381-4224-A0BD-25E115FBAD94");
            // The table is created from a COM class ID. If nothing is registered under that ID,
            // CreateInstance throws before Open is reached.
            table = (BFTable)Activator.CreateInstance(Type.GetTypeFromCLSID(classId));
            int err = table.Open(fileName);

            // Any nonzero result from Open counts as failure. The table is closed and the field
            // cleared before throwing, so the finalizer finds nothing left to close.
            if (err != 0)   //nepovedlo se otevřít soubor
            {
                table.Close();
                table = null;
                throw new FormatException(string.Format("Chyba při otevírání souboru {0}", fileName));
            }
        }

        /// <summary>
        /// Close clears the field, so the finalizer, Dispose and an explicit Close can run in any
        /// order and the table is closed at most once.
        /// </summary>
        ~MoneyDatFileAccess()
        {
            Close();
        }

        public mon2kdbe.BFTable DatTable
        {
            get { return table; }
        }

        public void Close()
        {
            if (table != null)
            {
                table.Close();
                table = null;
            }
        }

        /// <summary>
        /// Produces a header of column names, then one line per record from Top to EOF, with each
        /// cell followed by ";  ". For example, columns A and B with one record 1, 2 give "A;  B;
        /// \n1;  2;  ". A cell that fails to convert gets the exception text instead. The cursor is
        /// left at EOF.
        /// </summary>
        public string TableToString()
        {
            string s = string.Empty;

            for (int i = 0; i < table.ColCount; i++)
            {
                s += table.get_ColName(i) + ";  ";
            }

            table.Top();

            while (!table.EOF)
            {
                s += "\n";
                for (int i = 0; i < table.ColCount; i++)
                {
                    try
                    {
                        s += Convert.ToString(table[table.get_ColName(i)]) + ";  ";
                    }
                    catch (Exception ex)
                    {
                        s += ex.ToString() + ";  ";
                    }
                }
                table.Next();
            }
            return s;
        }

        public void Dispose()
        {
            Close();
        }
    }



    internal class MoneyDatFileAccessForIni : MoneyDatFileAccess
    {
        public MoneyDatFileAccessForIni(string fileName)
            : base(fileName)
        {
            // Only a table whose first column is Section1 is accepted. The base constructor has
            // already opened the table by this point.
            if (DatTable.get_ColName(0) != "Section1")
            {
                throw new FormatException(string.Format("Soubor {0} nemá INI formát.", fileName));
            }
        }

        public override List<MoneyDatRow> getAllRows()
        {
            List<MoneyDatRow> list = new List<MoneyDatRow>();
            DatTable.Top();

            while (!DatTable.EOF)
            {
                TableRow row = new TableRow() { Section = DatTable["Section1"], Variable = DatTable["Variable"], Type = DatTable["TypeVar"], Value = DatTable["Value"] };
                list.Add(row);
                DatTable.Next();
            }

            return list;
        }

        public override bool WriteValue(string section, string key, string value)
        {
            DatTable.Top();

            // When MultiSeek2 returns 7, the current record's Value is overwritten under a record
            // lock. Any other result appends a new record with Section1, Variable and Value set.
            // The method returns true either way.
            int err = DatTable.MultiSeek2(section, key);
            if (err == 7)
            {
                DatTable.LockRec();
                DatTable["Value"] = value;
                DatTable.Update();
                DatTable.UnlockRec();
            }
            else
            {
                DatTable.Append();
                DatTable.LockRec();

                DatTable["Section1"] = section;
                DatTable["Variable"] = key;
                DatTable["Value"] = value;

                var result = DatTable.Update();
                DatTable.UnlockRec();
            }

            return true;
        }
    }




    internal class MoneyDatIniFileHelper : IniFileHelper
    {
        /// <summary>
        /// Decides whether TrySetValue writes through to the DAT table and whether Save writes an
        /// INI file.
        /// </summary>
        bool _isDatFile = false;

        public bool IsDatFile { get { return _isDatFile; } }

        public MoneyDatIniFileHelper(string iniFile)
            : this(iniFile, null)
        {
        }

        public MoneyDatIniFileHelper(string iniFile, Encoding encoding)
        {
            if (File.Exists(iniFile))
            {
                if (encoding != null)
                    base.Load(iniFile, encoding);
                else
                    base.Load(iniFile);

                _isDatFile = false;
            }
            else    //nenašel se ini soubor, načte se dat soubor
            {
                var directory = System.IO.Path.GetDirectoryName(iniFile);
                // The DAT file is looked for next to the requested INI file under the same base
                // name, so C:\Money\Settings.ini becomes C:\Money\Settings.DAT.
                var datFile = System.IO.Path.GetFileNameWithoutExtension(iniFile) + ".DAT";
                string fileName = System.IO.Path.Combine(directory, datFile);
                LoadDat(fileName);
            }
        }

        public void LoadDat(string path)
        {
            if (!File.Exists(path))
                throw new FileNotFoundException(string.Format("Soubor {0} nebyl nalezen.", path));
            try
            {
                _isDatFile = true;
                _path = path;
                // A fresh section dictionary replaces earlier content, so a second LoadDat does
                // not merge with the first. Section names are compared ignoring case under the
                // current culture.
                sections = new Dictionary<string, Section>(StringComparer.CurrentCultureIgnoreCase);

                using (MoneyDatFileAccessForIni datFileAccess = new MoneyDatFileAccessForIni(path))
                {
                    List<MoneyDatRow> table = datFileAccess.getAllRows();

                    foreach (TableRow row in table)
                    {
                        var value = row.Value;
                        var sectionName = "[" + row.Section + "]";
                        var variable = row.Variable;
                        var val = row.Value;
                        if (val == null)
                            val = string.Empty;

                        // The base method is called directly so that loading fills memory only.
                        // The derived TrySetValue would reopen the table and rewrite each value.
                        base.TrySetValue(sectionName, variable, val);
                    }
                }
            }
            catch(Exception ex)
            {
                ex.Data["IniFilePath"] = path;
                throw;
            }
        }

        /// <summary>
        /// Nastaví hodnotu proměnné ve vnitřní struktuře (pokud existuje) a soubor uloží. Pokud proměnná neexistuje, vytvoří ji.
        /// </summary>
        /// <param name="sectionName">Název sekce s hranatými závorkami.</param>
        /// <param name="variable">Název proměnné.</param>
        /// <param name="value">Nová hodnota proměnné.</param>
        public void TrySetValue(string sectionName, string variable, string value)
        {
            // This method hides the base one rather than overriding it, so a caller holding an
            // IniFileHelper reference updates memory only.
            base.TrySetValue(sectionName, variable, value);

            if (_isDatFile)
            {
                // Brackets are stripped before writing, so "[Main]" is stored as section Main. The
                // table is opened and closed again for every value.
                if (sectionName.StartsWith("[") && sectionName.EndsWith("]"))
                    sectionName = sectionName.Substring(1, sectionName.Length - 2);
                using (MoneyDatFileAccessForIni datFileAccess = new MoneyDatFileAccessForIni(_path))
                {
                    datFileAccess.WriteValue(sectionName, variable, value);
                }
            }
        }

        /// <summary>
        /// For a DAT-backed helper this does nothing, because TrySetValue already wrote each
        /// change. Being declared new, it applies only through a MoneyDatIniFileHelper reference.
        /// </summary>
        public new void Save(Encoding encoding)
        {
            if (!_isDatFile)
                base.Save(encoding);
        }
    }




}
