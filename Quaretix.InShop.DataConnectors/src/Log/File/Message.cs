using System;
using System.Xml.Serialization;


namespace Quaretix.InShop.DataConnectors.Log.File
{
    /// <summary>
    /// Provides abstract for message information in log protocol.
    /// </summary>
    public class Message
    {
        #region Fields
        private DateTime _dateTime;
        private string _text;
        private string _error;
        private MessageType _type; 
        #endregion
        #region Constructors
        /// <summary>
        /// Initialize new instance of <see cref="Message"/> class.
        /// </summary>
        public Message()
        {
            this.Type = MessageType.Info;
        }

        /// <summary>
        /// Initialize new instance of <see cref="Message"/> class.
        /// </summary>
        /// <param name="type">E.g <see cref="MessageType"/> Warning</param>
        /// <param name="text">The text.</param>
        public Message(MessageType type, string text)
            : this(type, text, null)
        {
        }

        /// <summary>
        /// Initialize new instance of <see cref="Message"/> class.
        /// </summary>
        /// <param name="type">E.g <see cref="MessageType"/> Error</param>
        /// <param name="text">Popis chyby.</param>
        /// <param name="error">The error exception.</param>
        public Message(MessageType type, string text, Exception error)
        {
            Type = type;
            // Stamped with local time, not UTC, when the message is created.
            DateTime = DateTime.Now;
            Text = text;
            // Stores the full exception text, including the stack trace and inner exceptions, so
            // the message can be serialized as plain text.
            if (error != null) Error = error.ToString();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Get or set datetime of message
        /// </summary>
        /// <value>The date time.</value>
        [XmlAttribute]
        public DateTime DateTime
        {
            get { return _dateTime; }
            set { _dateTime = value; }
        }

        /// <summary>
        /// Get or set message text
        /// </summary>
        /// <value>The text.</value>
        [XmlElement]
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        /// <summary>
        /// Get or set mesasge type
        /// </summary>
        /// <value>The type.</value>
        [XmlAttribute]
        public MessageType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Get or set error description for error messages
        /// </summary>
        /// <value>The error.</value>
        [XmlElement]
        public string Error
        {
            get { return _error; }
            set { _error = value; }
        } 
        #endregion
    }
}
