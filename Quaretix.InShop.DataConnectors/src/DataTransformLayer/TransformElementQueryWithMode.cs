using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaretix.InShop.DataConnectors.DataTransformLayer
{
    /// <summary>
    /// An XML text query that applies only to the modes listed in its Modes attribute.
    /// </summary>
    public class TransformElementQueryWithMode
    {
        #region Fields
        private List<Mode> _modes;
        private string _query;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="TransformElementQueryWithMode"/> class.
        /// </summary>
        public TransformElementQueryWithMode()
        {
            _modes = new List<Mode>();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the modes.
        /// </summary>
        /// <value>The modes.</value>
        [XmlAttribute]
        public string Modes
        {
            get
            {
                string result = string.Empty;
                foreach (Mode mode in _modes)
                {
                    if (!string.IsNullOrEmpty(result)) result += ";";
                    result += mode.ToString();
                }
                return result;
            }
            set
            {
                // Each value is appended, never replaced, and is parsed case-insensitively. A null
                // value throws; an empty value or an empty segment such as "All;" makes Enum.Parse
                // throw.
                string[] values = value.Split(new char[] { ';' });
                foreach (string val in values)
                {
                    Mode m = (Mode)Enum.Parse(typeof(Mode), val, true);
                    _modes.Add(m);
                }
            }
        }

        /// <summary>
        /// Gets or sets the query.
        /// </summary>
        /// <value>The query.</value>
        [XmlText]
        public string Query
        {
            get { return _query; }
            set { _query = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the query.
        /// </summary>
        /// <param name="mode">The mode.</param>
        /// <returns></returns>
        public string getQuery(Mode mode)
        {
            // Returns the query only for a listed mode, otherwise an empty string.
            foreach (Mode m in _modes) if (m == mode) return _query;
            return string.Empty;
        }
        #endregion
    }
}
