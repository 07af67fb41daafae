using System.Xml.Serialization;

namespace Quaretix.InShop.DataConnectors.Configurations.Designer
{
    /// <summary>
    /// Generic object for external database data
    /// </summary>
    public class DatabaseRow
    {
        #region Fields
        private string _id;
        private string _code;
        #endregion

        #region Constructors
        /// <summary>
        /// Initialize new instance of DatabaseRow class
        /// </summary>
        public DatabaseRow()
        {
        }

        /// <summary>
        /// Initialize new instance of DatabaseRow class
        /// </summary>
        public DatabaseRow(string id, string code)
        {
            ID = id;
            Code = code;
        }

        /// <summary>
        /// Initialize new instance of DatabaseRow class
        /// </summary>
        public DatabaseRow(string id)
        {
            // With only an ID, Code is set to the ID, so the row still shows text.
            ID = id;
            Code = id;
        }
        #endregion

        #region Properties

        /// <summary>
        ///  Get or set enternal database ID 
        /// </summary>
        [XmlAttribute]
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Get or set invisible code.
        /// </summary>
        [XmlAttribute]
        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Toes the string.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return Code;
        }
        #endregion

    }
}
