/*
 * Collects timed trace entries in memory and appends the slow ones to a semicolon-separated text
 * file. LogNewTracer starts an entry, and FinishLastTracer closes the most recent open one. Flush
 * writes finished entries that took longer than 50 ms, then drops every finished entry while
 * keeping open ones for a later flush. The constructor deletes any existing file of the same name,
 * so each Tracer starts a fresh log.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// This class allows Tracking function calls.
    /// </summary>
    internal class TracerItem
    {
        public DateTime StartTime;
        public DateTime FinishTime = DateTime.MinValue;
        public string Description = String.Empty;
        public string Function = string.Empty;
        public string Ident = string.Empty;
        public bool Written = false;       
    }

    internal class Tracer
    {
        private string _FileName;
        private List<TracerItem> tracers = new List<TracerItem>();

        public Tracer(string Filename)
        {
            _FileName = Filename;

            //drop the file when we set the trace
            if (File.Exists(_FileName))
            {
                File.Delete(_FileName);
            } 
        }

        public void LogNewTracer(string Function, string Description,string ident)
        {
            //add tracer item to the list
            TracerItem item = new TracerItem();
            item.StartTime = DateTime.Now;
            item.Description = Description;
            item.Function = Function;
            item.Ident = ident;
            tracers.Add(item);
        }

        /// <summary>
        /// Closes the newest entry that has no finish time, so nested calls close inner-first:
        /// after starting A and then B, the first call finishes B and the second finishes A. With
        /// no open entry nothing changes.
        /// </summary>
        public void FinishLastTracer()
        {
            //find last unfinished log and set the finish time
            for (int i = tracers.Count - 1; i > -1; i--)
            {
                if (tracers[i].FinishTime == DateTime.MinValue)
                {
                    tracers[i].FinishTime = DateTime.Now;
                    return;
                }
            }
        } 

        public void Flush()
        {
            // The file is opened in append mode, so successive flushes add to the file started
            // since construction.
            using (StreamWriter sw = new StreamWriter(_FileName, true))
            {
                for (int i = 0; i < tracers.Count; i++)
                {
                    if (tracers[i].FinishTime != DateTime.MinValue)
                    {
                        // The tick difference is taken in milliseconds and divided by 1000, which
                        // gives seconds: a 120 ms call gives 0.12 and is written, while a 30 ms
                        // call gives 0.03 and is not.
                        double time = ((TimeSpan.FromTicks(tracers[i].FinishTime.Ticks).TotalMilliseconds
                            - TimeSpan.FromTicks(tracers[i].StartTime.Ticks).TotalMilliseconds)/1000d);

                        if (time > 0.05)
                        {
                            sw.WriteLine(string.Format("\"{0}\";\"{1}\";\"{2}\";\"{3}\"",
                                tracers[i].Function, 
                                tracers[i].Description,
                                tracers[i].Ident,
                                time
                                ));
                        }
                        // Short finished entries are also marked as written, so they are removed
                        // below without ever being logged.
                        tracers[i].Written = true;
                    }

                }
                sw.Close();
            }

            //delete written
            for (int i = tracers.Count - 1; i >= 0; i--)
            {
                if (tracers[i].Written)
                    tracers.RemoveAt(i);
            }
        }

    }
}
