/*
 * Writes a run protocol as an XML file. A PROTOCOL root is stamped with the start time, an
 * optional time-zone description and the manager version, and it holds ACTION elements containing
 * SUBACTION, RESULT, note, error and exception elements. ActionAdded and SubActionAdded record
 * which elements are open, so starting a new action, ending an action or closing the writer first
 * closes whatever is still open. CheckWriter guards every public write method: once the underlying
 * writer reaches the error or closed state, calls return without writing. It also ends a pending
 * attribute before a new element is written.
 */
using System;
using System.IO;
using System.IO.Win32;
using System.Xml;
using System.Xml.XPath;
using System.Collections.Concurrent;

namespace Quaretix.InShop.DataExchange
{
    public class ProtocolWriter
    {
        private string _FileName;
        private string _SubactionName;
        private XmlTextWriter writer;
        public string FileName
        {
            get { return _FileName; }
        }

        private bool ActionAdded = false;
        private string _ActionResult = string.Empty;
        private bool SubActionAdded = false;
        private bool ForceClosed=false;
        private DateTime timer;
      

        public void Close()
        {
            if (!CheckWriter(false))
                return;

            if (SubActionAdded)
                EndSubActionElement();

            if (ActionAdded)
                EndActionElement();

            writer.WriteEndDocument();
            writer.Close();
        }

        private void DoCloseTag()
        {
            if (!CheckWriter(false))
                return;

            // Ends an open attribute. The recursive call then sees a state other than Attribute,
            // so the recursion stops after one level.
            switch (writer.WriteState)
            {
                case WriteState.Attribute: writer.WriteEndAttribute(); DoCloseTag(); break;
            }
        }

        public ProtocolWriter(string lFileName)
        {
            // An existing protocol with the same name is deleted, so each run starts a new file.
            // The path needs a directory part: a bare file name gives an empty directory string,
            // which CreateDirectory rejects.
            if (File.Exists(lFileName))
            {
                File.Delete(lFileName);
            };

            _FileName = lFileName;

            string dir = Path.GetDirectoryName(_FileName);
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);

            writer = new XmlTextWriter(_FileName, System.Text.Encoding.UTF8);           
            
            writer.WriteStartDocument();

            writer.WriteStartElement("PROTOCOL");
            writer.WriteStartAttribute("Run");
            // timer marks the start of the run, and every ACTION and SUBACTION Time attribute is
            // measured from it.
            timer=DateTime.Now;
            writer.WriteString(timer.ToString());
            writer.WriteEndAttribute();

            //vypisuju jen pokud je daylight nebo standart offset jiny nez je ocekavanej
            if ((int)TimeZone.CurrentTimeZone.GetUtcOffset(timer).TotalHours != ((timer.IsDaylightSavingTime()) ? 2 : 1))
            {
                if (timer.IsDaylightSavingTime())
                {
                    writer.WriteAttributeString("TimeZone", TimeZone.CurrentTimeZone.DaylightName);
                    writer.WriteAttributeString("DaylightSavingTime", Boolean.TrueString);
                }
                else
                {
                    writer.WriteAttributeString("TimeZone", TimeZone.CurrentTimeZone.StandardName);
                }
                int offHours = (int)TimeZone.CurrentTimeZone.GetUtcOffset(timer).TotalHours;
                string offset=offHours.ToString();
                if (offHours > 0)
                    offset = "+" + offset;
                writer.WriteAttributeString("UtcTimeOffset", offset);
            }           

            writer.WriteStartAttribute("Manager_Version");
            writer.WriteString(MainExchanger.GetManagerVersion());
            writer.WriteEndAttribute();

            writer.Flush();
        }

        public void Flush()
        {
            if (!CheckWriter(false))
                return;

            writer.Flush();
        }

        public void AddSettings(System.Xml.XmlNode node)
        {
            if (!CheckWriter(true))
                return;

            // The node is copied through its navigator. The false argument means attributes
            // defaulted by a schema or DTD are not written.
            writer.WriteNode(node.CreateNavigator(), false);
        }

        public void AddActionElement(string Name)
        {
            if (!CheckWriter(true))
                return;

            // Any writer exception in this block is swallowed, so the caller never sees a failed
            // write. The action flag is set only when all the writes succeed.
            try
            {
                //ukonèení pøedchozího action 
                if (SubActionAdded)
                    EndSubActionElement();

                if (ActionAdded)
                {
                    writer.WriteEndElement();
                    ActionAdded = false;
                }

                writer.WriteStartElement("ACTION");
                writer.WriteStartAttribute("Name");
                writer.WriteString(Name);
                writer.WriteEndAttribute();
                writer.WriteStartAttribute("Time");
                // Time is the TimeSpan elapsed since the constructor ran, for example
                // 00:01:05.2500000 for one minute and five and a quarter seconds.
                writer.WriteString((DateTime.Now - timer).ToString());
                writer.WriteEndAttribute();

                ActionAdded = true;
            }
            catch { }
        }

        /// <summary>
        /// Writes made through this writer bypass ActionAdded and SubActionAdded. They must leave
        /// the element nesting as they found it, or Close and the end methods will no longer match
        /// the open elements.
        /// </summary>
        public System.Xml.XmlTextWriter Writer { get { return writer; } }

        public void AddSubActionElement(string Name, int Count)
        {
            if (!CheckWriter(true))
                return;

            // Without an open ACTION, the call writes nothing, so a sub-action is only recorded
            // inside an action.
            if (ActionAdded)
            {
                writer.WriteStartElement("SUBACTION");
                _SubactionName = Name;
                writer.WriteStartAttribute("Name");
                writer.WriteString(Name);
                writer.WriteEndAttribute();
                writer.WriteStartAttribute("Time");
                writer.WriteString((DateTime.Now - timer).ToString());
                writer.WriteEndAttribute();
                writer.WriteStartAttribute("Count");
                writer.WriteValue(Count);
                writer.WriteEndAttribute();

                SubActionAdded = true;
            }
        }

        public void EndSubActionElement()
        {
            if (!CheckWriter(true)) return;

            if (SubActionAdded)
            {
                // The finally block resets the flags even when WriteEndElement fails, so the
                // writer is not left believing an element is still open.
                try
                {
                    writer.WriteEndElement();
                }
                catch { }
                finally
                {
                    SubActionAdded = false;
                    _SubactionName = null;
                }
            }
        }

        public void WriteSingleNode(string Name, object Value)
        {
            if (!CheckWriter(true))
                return;

            // A null value writes no element at all, while an empty string writes an empty
            // element.
            if (Value != null)
                writer.WriteElementString(Name, Value.ToString());
        }

        public void EndActionElement()
        {
            if (!CheckWriter(true))
                return;

            if (SubActionAdded)
                EndSubActionElement();

            if (ActionAdded)
            {
                try
                {
                    writer.WriteEndElement();
                }
                catch { }
                finally
                {
                    ActionAdded = false;
                    _ActionResult = string.Empty;
                }
            }
        }

        public void WriteResult(string Value)
        {
            if (!CheckWriter(true))
                return;

            bool add = true;
            // Directly inside an action, the first result is remembered, and a later UNDEFINED
            // that differs from it is dropped. Example: SUCCESS then UNDEFINED writes only
            // SUCCESS; UNDEFINED then SUCCESS writes both. Inside a sub-action, every result is
            // written. EndActionElement clears the remembered value.
            if (ActionAdded && !SubActionAdded)
            {
                if (_ActionResult == string.Empty)
                {
                    _ActionResult = Value;
                }
                else
                {
                    if (_ActionResult != Value)
                    {
                        if (Value == "UNDEFINED")
                            add = false;
                    }
                }
            }

            if (add)
            {
                writer.WriteStartElement("RESULT");
                writer.WriteString(Value);
                writer.WriteEndElement();
            }
        }

        private bool CheckWriter(bool AddTag)
        {
            // On the error state, the writer is flushed and closed once, guarded by ForceClosed.
            // Later calls then see Closed and also return false.
            if (writer.WriteState == WriteState.Error)
            {
                if (!ForceClosed)
                {
                    this.writer.Flush();
                    this.writer.Close();
                    ForceClosed=true;
                }
                return false;
            }
            else if (writer.WriteState == WriteState.Closed)            
                return false;
            else
            {
                // With AddTag set, an attribute still being written is ended first, so the writer
                // does not reject the next start element.
                if (AddTag)
                {
                    switch (writer.WriteState)
                    {
                        case WriteState.Attribute: writer.WriteEndAttribute(); break;
                    }
                }
                return true;
            }
        }

        public void WriteError(string ErrorName, string ErrorDescription)
        {
            if (!CheckWriter(true))
                return;

            writer.WriteStartElement("ErrorName");
            writer.WriteString(ErrorName);
            writer.WriteEndElement();
            writer.WriteStartElement("ErrorDescription");
            writer.WriteString(ErrorDescription);
            writer.WriteEndElement();
        }

        public void WriteException(Exception E)
        {
            if (!CheckWriter(true))
                return;

            WriteException(E, 0);
        }

        protected void WriteException(Exception E, int RecursionDepth)
        {
            if (E == null)
                return;

            // Depths 0 through 10 are written and deeper levels are cut off, which bounds a long
            // or cyclic chain of inner and Data exceptions to eleven levels.
            if (RecursionDepth > 10) //obrana proti zacyklení          
                return;

            // Inner exceptions are written nested inside their parent, right after its Message and
            // before its Status, error-code and Data elements.
            writer.WriteStartElement(RecursionDepth == 0 ? "Exception" : "InnerException");
            writer.WriteAttributeString("Name", E.GetType().FullName);
            writer.WriteStartElement("Message");
            writer.WriteString(E.Message);
            writer.WriteEndElement();

            WriteException(E.InnerException, RecursionDepth + 1);

            //èástí web exception
            if (E is System.Net.WebException)
            {
                writer.WriteStartElement("Status");
                writer.WriteString(((System.Net.WebException)E).Status.ToString());
                writer.WriteEndElement();
            };


            if (E is Win32Exception)
            {
                writer.WriteStartElement("ErrorCode");
                writer.WriteString(((Win32Exception)E).ErrorCode.ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("ErrorDescription");
                writer.WriteString(((Win32Exception)E).ErrorDescription);
                writer.WriteEndElement();
            };

            if (E.Data != null)
            {
                if (E.Data.Count > 0)
                {
                    writer.WriteStartElement("Data");

                    string Key;
                    foreach (object i in E.Data.Keys)
                    {
                        // Data keys become element names, so they are encoded into valid XML
                        // names; for example, a space in a key is escaped as _x0020_.
                        Key = XmlConvert.EncodeLocalName(i.ToString());

                        if (string.IsNullOrEmpty(Key))
                            Key = "no-key-name";

                        writer.WriteStartElement(Key);

                        // An exception stored in Data is written one level deeper, as an
                        // InnerException element inside the key's element.
                        if (E.Data[i] is Exception)
                            WriteException((Exception)E.Data[i], RecursionDepth + 1);
                        else
                        {
                            if (E.Data[i] != null)
                                writer.WriteString(E.Data[i].ToString());
                        };

                        writer.WriteEndElement();
                    };

                    writer.WriteEndElement();
                };
            };

            writer.WriteStartElement("StackTrace");
            writer.WriteString(E.StackTrace);
            writer.WriteEndElement();

            writer.WriteEndElement();
        }

        public void WriteNotes(ProtocolNotes Notes)
        {
            if (!CheckWriter(true))
                return;

            if (Notes != null)
            {
                if (Notes.List != null)
                {
                    // This lock is the same one ProtocolNotes.Add takes, so no note can be added
                    // between writing the list and clearing it. As a result, each call writes only
                    // the notes added since the previous call.
                    lock (Notes.syncRoot)
                    {
                        foreach (var item in Notes.List)
                        {
                            writer.WriteStartElement("Note");
                            if (item.NoteTime != DateTime.MinValue)
                                writer.WriteAttributeString("Time", item.NoteTime.ToString());

                            writer.WriteValue(item.NoteText);
                            writer.WriteEndElement();
                        };

                        //výstup je optimalizován potøeba kolekci smazat po každém zápisu
                        Notes.List.Clear();
                    };
                }
            }
        }
    }
}
