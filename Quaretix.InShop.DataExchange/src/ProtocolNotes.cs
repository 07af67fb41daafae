/*
 * Collects protocol notes, each an optional time plus text, in a list guarded by syncRoot, so that
 * several threads can add notes and notes can be moved between collections. TransferFrom empties a
 * source collection into this one. ProtocolWriter.WriteNotes also locks syncRoot to write and then
 * clear the list.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.DataExchange
{
    public struct ProtocolNotesItem
    {
        public readonly DateTime NoteTime;
        public readonly string NoteText;

        public ProtocolNotesItem(string NoteText, DateTime NoteTime)
        {
            this.NoteTime = NoteTime;
            this.NoteText = NoteText;
        }

        public override string ToString()
        {
            // DateTime.MinValue marks a note without a time. Such a note prints only its text;
            // other notes print the time, a colon and the text. A null text prints as empty.
            if (NoteTime == DateTime.MinValue)
                return NoteText ?? string.Empty;
            else
                return NoteTime.ToString() + ": " + (NoteText ?? string.Empty);
        }
    }

    public class ProtocolNotes
    {
        //zámek
        public readonly object syncRoot=new object();
        /// <summary>
        /// The list is public, so code that touches it directly should hold syncRoot, as Add and
        /// WriteNotes do.
        /// </summary>
        public readonly List<ProtocolNotesItem> List = new List<ProtocolNotesItem>();

        public void Add(string NoteText)
        {
            lock (syncRoot)
            {
                List.Add(new ProtocolNotesItem(NoteText, DateTime.MinValue));
            }
        }

        public void Add(string NoteText, DateTime NoteTime)
        {
            lock (syncRoot)
            {
                List.Add(new ProtocolNotesItem(NoteText, NoteTime));
            }
        }
        
        public void TransferFrom(ProtocolNotes SourceNotes)
        {
            if (SourceNotes != null)
            {
                // The source lock is taken before this collection's lock, and the source is
                // cleared only after all its items have been added.
                lock (SourceNotes.syncRoot)
                {
                    if (SourceNotes.List != null)
                    {
                        if (SourceNotes.List.Count > 0)
                        {
                            lock (syncRoot)
                            {
                                //  procházim kolekci a co je potøeba vyprazdòuju
                                foreach (ProtocolNotesItem item in SourceNotes.List)
                                {
                                    List.Add(item);
                                }

                                SourceNotes.List.Clear();
                            }
                        }
                    }
                }
            }
        }
    }
}
