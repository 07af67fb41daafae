using System;
using System.Xml;
using System.Collections.Generic;

namespace Quaretix.InShop.Designer.GUI.ExchangeProtocol
{
	/// <summary>
	/// Summary description for ExchangeProtocol.
	/// </summary>
	public class ExchangeProtocol
	{
        internal List<ProtocolSection> sections = new List<ProtocolSection>();
		/// <summary>
		/// opens file and loads preformated exchange messages into memory
		/// </summary>
		/// <param name="fileName">file with message to load</param>
		public ExchangeProtocol(string fileName, Quaretix.InShop.Designer.Languages.LanguageManager languageManager)
		{
            // A file may contain several PROTOCOL elements under a PROTOCOLS root or a single
            // PROTOCOL root; any other layout leaves the list empty, and every aggregate then
            // returns its empty value.
            sections = new List<ProtocolSection>();
			XmlDocument doc = new XmlDocument();
			doc.Load(fileName);
			XmlNodeList nodes = doc.SelectNodes("/PROTOCOLS/PROTOCOL");
            if (nodes.Count > 0)
            {
                ProtocolSection pr;
                foreach (XmlNode node in nodes)
                {
                    pr = new ProtocolSection();
                    // The language manager must be set before load, because loading creates error
                    // items that choose their rule language from it.
                    pr.LanguageManager = languageManager;
                    pr.load(node);
                    sections.Add(pr);
                }
            }
            else
            {
                XmlNode node = doc.SelectSingleNode("/PROTOCOL");
                if (node != null)
                {
                    ProtocolSection pr = new ProtocolSection();
                    pr.LanguageManager = languageManager;
                    pr.load(node);
                    sections.Add(pr);
                }
            }
		}

        #region Public properties exchange protocol

        /// <summary>
        /// returns the start time of export
        /// </summary>
        public DateTime StartTime { get { return getStartTime(); } }
        /// <summary>
        /// returns wheter there was an errr
        /// </summary>
        public Boolean WasError { get { return getWasError(); } }
        /// <summary>
        /// returns wheter there were some errors in specific items
        /// </summary>
        public Boolean WithErrorItems { get { return getWithErrorItems(); } }
        /// <summary>
        /// returns wheter some of exchange actions was cancelled
        /// </summary>
        public Boolean Cancelled { get { return getCancelled(); } }
        /// <summary>
        /// returns exceptionn fo first failed export action
        /// </summary>
        public ProtocolException FirstException { get { return getFirstException(); } }
        /// <summary>
        /// returns human-readable name of the first failed export action
        /// </summary>
        public string FirstErrorActionName { get { return getFirstErrorActionName(); } }
        /// <summary>
        /// array of error item in the result (if there were some)
        /// </summary>
        internal List<ErrorItem> ErrorneousItems { get { return getAllErrorItems(); } }
        /// <summary>
        /// returns finish time of exchange progress
        /// </summary>
        public DateTime LastTime { get { return getLastTime(); } }
        /// <summary>
        /// returns version of exchange manager used in the progress
        /// </summary>
        public string ManagerVersion { get { return getManagerVersion(); } }

        private DateTime getStartTime()
        {
            if (sections != null && sections.Count > 0)
            {
                // Start time comes from the first section and finish time from the last, so
                // sections are kept in file order.
                return sections[0].StartTime;
            }
            else return DateTime.MinValue;
        }
        private DateTime getLastTime()
        {
            if (sections != null && sections.Count > 0)
            {
                return sections[sections.Count-1].lastTime; //only last one has actual data in lastTime
            }
            else return DateTime.MinValue;
        }
        private string getManagerVersion()
        {
            if (sections != null && sections.Count > 0)
            {
                return sections[sections.Count-1].ManagerVersion;
            }
            else return string.Empty;
        }
        private bool getWasError()
        {
            foreach (ProtocolSection item in sections)
            {
                if (item.WasError) return true;
            }
            return false;
        }
        private bool getWithErrorItems()
        {
            foreach (ProtocolSection item in sections)
            {
                if (item.WithErrorItems) return true;
            }
            return false;
        }
        private bool getCancelled()
        {
            foreach (ProtocolSection item in sections)
            {
                if (item.Cancelled) return true;
            }
            return false;
        }
        private List<ErrorItem> getAllErrorItems()
        {
            // Returns null instead of an empty list both when no section reports error items and
            // when the reporting sections yield none, so callers must check for null.
            if (WithErrorItems)
            {
                List<ErrorItem> ret = new List<ErrorItem>();
                foreach (ProtocolSection item in sections)
                {
                    if (item.ErrorneousItemsCount>0) ret.AddRange(item.ErrorneousItems);
                }
                if (ret.Count==0) return null; //no errornous items
                return ret;
            }
            else return null;
        }
        private ProtocolException getFirstException()
        {
            ProtocolException ret;
            foreach (ProtocolSection item in sections)
            {
                // The First* lookups scan sections in file order and return the value from the
                // earliest section that has one, or null when none does.
                ret = item.firstException;
                if (ret!=null) return ret;
            }
            return null;
        }
        private string getFirstErrorActionName()
        {
            foreach (ProtocolSection item in sections)
            {
                if (!string.IsNullOrEmpty(item.FirstFailedActionName)) return item.FirstFailedActionName;
            }
            return null;
        }

        public string FirstFTPAddress { get { return getFirstFTPAddress(); } }
        private string getFirstFTPAddress()
        {
            foreach (ProtocolSection item in sections)
            {
                if (!string.IsNullOrEmpty(item.FTPAddress)) return item.FTPAddress;
            }
            return null;
        }

        public string FirstWWWAddress { get { return getFirstWWWAddress(); } }
        private string getFirstWWWAddress()
        {
            foreach (ProtocolSection item in sections)
            {
                if (!string.IsNullOrEmpty(item.WWWAddress)) return item.WWWAddress;
            }
            return null;
        }

        #endregion
	}
}
