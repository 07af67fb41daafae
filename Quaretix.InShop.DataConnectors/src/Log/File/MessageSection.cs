using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaretix.InShop.DataConnectors.Log.File
{
    /// <summary>
    /// Abstartn class for all section in log protocol
    /// </summary>
    public abstract class MessageSection
    {
        #region Fields
        private List<Message> _messages; 
        #endregion

        #region Constructors
        /// <summary>
        /// Initialize new instance of <see cref="MessageSection"/> class.
        /// </summary>
        public MessageSection()
        {
            // Starts with an empty list so the HasWarnings and HasErrors scans work on a new
            // section.
            this.Messages = new List<Message>();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Get or set messages that are logged in this section
        /// </summary>
        /// <value>The messages.</value>
        [XmlArray]
        public List<Message> Messages
        {
            get { return _messages; }
            set { _messages = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets the messages by type.
        /// </summary>
        /// <param name="messageType">Type of the message.</param>
        /// <returns></returns>
        public List<Message> GetMessagesByType(MessageType messageType)
        {
            // Returns a new list each time and never null; a null Messages list throws here.
            return Messages.FindAll(m => m.Type == messageType);
        }

        /// <summary>
        /// Gets a value indicating whether this instance has warnings.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has warnings; otherwise, <c>false</c>.
        /// </value>
        [XmlIgnore]
        public bool HasWarnings
        {
            get { return getHasMessageType(MessageType.Warning); }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has errors.
        /// </summary>
        /// <value><c>true</c> if this instance has errors; otherwise, <c>false</c>.</value>
        [XmlIgnore]
        public bool HasErrors
        {
            get { return getHasMessageType(MessageType.Error); }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has a type of messages.
        /// </summary>
        private bool getHasMessageType(MessageType type)
        {
            List<Message> msg = GetMessagesByType(type);
            // The null check cannot be true, since FindAll never returns null; only the count
            // matters.
            return (msg != null && msg.Count > 0);
        }
        #endregion
    }

    /// <summary>
    /// Class for managing data provider section in log.
    /// </summary>
    public class DataProviderSection: MessageSection
    {
    }

    /// <summary>
    /// Log protocol section for managing transform section in protocol.
    /// </summary>
    public class TransformSection : MessageSection
    {
        #region Fields
        private string _sourceDataFile;
        private string _styleSheet;
        private string _targetDataFile;
        #endregion

        #region Properties
        [XmlAttribute]
        public string SourceDataFile
        {
            get { return _sourceDataFile; }
            set { _sourceDataFile = value; }
        }

        [XmlAttribute]
        public string StyleSheet
        {
            get { return _styleSheet; }
            set { _styleSheet = value; }
        }

        [XmlAttribute]
        public string TargetDataFile
        {
            get { return _targetDataFile; }
            set { _targetDataFile = value; }
        }
        #endregion
    }
}
