/*
 * Holds logging settings for XML: an enabled flag, a configured folder, an old folder, a
 * runtime-only current folder and nested backup settings. CurrentFolder falls back to Folder and
 * is excluded from XML. The backup attempt count and wait time fall back to constants when they
 * were never assigned.
 */
using System.Xml.Serialization;

namespace Quaretix.InShop.DataConnectors.Log
{
    public class LogService
    {
        #region Fields

        private bool _isEnable;
        private string _folder;
        private string _oldFolder;
        private string _currentFolder;

        private Backup _backup;

        #endregion

        #region Constructor

        public LogService()
        {
            // Creates Backup up front, so a freshly constructed instance has backup settings
            // before anything is deserialized into it.
            Backup = new Backup();
        }

        #endregion

        #region Properfties

        [XmlAttribute]
        public bool IsEnable
        {
            get { return _isEnable; }
            set { _isEnable = value; }
        }

        [XmlAttribute]
        public string Folder
        {
            get { return _folder; }
            set { _folder = value; }
        }

        public string OldFolder
        {
            get { return _oldFolder; }
            set { _oldFolder = value; }
        }

        [XmlIgnore]
        public string CurrentFolder
        {
            // Null and empty both count as unset. For example, with Folder "logs" and no current
            // folder, the getter returns "logs".
            get { return string.IsNullOrEmpty(_currentFolder) ? _folder : _currentFolder; }
            set { _currentFolder = value; }
        }

        [XmlElement]
        public Backup Backup
        {
            get { return _backup; }
            set { _backup = value; }
        }

        #endregion
    }

    public class Backup
    {
        #region Fields

        public const int DefaultAttempt = 10;
        public const int DefaultStayTime = 1000;

        private bool _isEnable;
        /// <summary>
        /// Nullable, so "never assigned" is told apart from an explicit value; once set, even 0
        /// replaces the default.
        /// </summary>
        private int? _attempt;
        private int? _stayTime;

        #endregion

        #region Properfties

        [XmlAttribute]
        public bool IsEnable
        {
            get { return _isEnable; }
            set { _isEnable = value; }
        }

        [XmlAttribute]
        public int Attempt
        {
            // An unset attempt count reads 10, and an unset StayTime reads 1000.
            get { return _attempt ?? DefaultAttempt; }
            set { _attempt = value; }
        }

        [XmlAttribute]
        public int StayTime
        {
            get { return _stayTime ?? DefaultStayTime; }
            set { _stayTime = value; }
        }

        #endregion
    }
}
