/*
 * Holds the settings and state of one data transfer run as a plain mutable object: directories,
 * import and export options, server credentials, XSLT settings, and result slots such as a DataSet
 * and an error DataTable. The constructor takes the ConfigTable, which afterward can only be read.
 * Nearly every other value is a get/set property over a private field with a fixed starting value,
 * and no setter checks or copies what it receives. ActionParams exposes one Hashtable created with
 * the object and cannot be replaced. ProtocolPathSec is the only value the class derives: it is
 * computed from ProtocolPath on first read and then cached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Quaretix.InShop.DataConnectors;
using System.Data;
using System.Xml;
using Quaretix.InShop.Designer;

namespace Quaretix.InShop.DataTransfer
{
	public class UserData
	{
		/// <summary>
		/// The constructor is the only place _ConfigTable is assigned, and a null cfgTable is
		/// stored as it is.
		/// </summary>
		public UserData(ConfigTable cfgTable)
		{
			this._ConfigTable = cfgTable;
		}
		public Filter Filter
		{get{ return this._filter;}set{ this._filter = value;}
      }
      public bool IsEsExchange
      {
         get { return _IsESExchange; }
         set { _IsESExchange = value; }
      }
		/// <summary>
		/// Filter starts as null, so code that reads it before a caller sets it gets null.
		/// </summary>
		private Filter _filter = null;
        private bool _IsESExchange = false;
        private DataConnector _DataConnector;
        public DataConnector DataConnector
        {
            get { return _DataConnector; }
            set { _DataConnector = value; }
        }


        SpecialImportProduct _SpecialImportData = null;
        public SpecialImportProduct SpecialImportData
        {
            get { return _SpecialImportData; }
            set { _SpecialImportData = value; }
        }

        /// <summary>
        /// The table is created together with the object and has no setter, so every caller shares
        /// this one instance for the object's lifetime. Writing through the indexer replaces an
        /// existing key, while Hashtable.Add throws on a duplicate key.
        /// </summary>
        private Hashtable _ActionParams = new Hashtable();
        public Hashtable ActionParams
        {
            get { return _ActionParams; }
        }

		/// <summary>
		/// RecordCounts has no starting value and stays null until it is set.
		/// </summary>
		private RecordCountsByObjectType _RecordCounts;
		public RecordCountsByObjectType RecordCounts{get{return _RecordCounts;}set{_RecordCounts=value;}}

      private string _ActiveProfile = "DEFAULTPROFILE";
      public string ActiveProfile
      {
         get { return _ActiveProfile; }
         set { _ActiveProfile = value; }
      }

		/// <summary>
		/// Starts as an empty dictionary with the default string comparer, so keys differing only
		/// in case are separate entries. The setter replaces the whole instance and also accepts
		/// null.
		/// </summary>
		private Dictionary<string, DateTime> _LastExports = new Dictionary<string, DateTime>();
		public Dictionary<string, DateTime> ESLastExports
		{
			get { return _LastExports; }
			set { _LastExports = value; }
		}

		private bool _SendNewsLetter;
		public bool SendNewsLetter
		{get{return _SendNewsLetter;}set{_SendNewsLetter = value;}
      }
      
   private bool _ImportFromInshop3;
		public bool ImportFromInshop3
		{get{ return _ImportFromInshop3;}set{ _ImportFromInshop3 = value;}
      }

		private string _CSVImportPictureFile;
		public string CSVImportPictureFile
		{get{ return _CSVImportPictureFile;}set{ _CSVImportPictureFile = value;}
      }

      /// <summary>
      /// This field and _TxtTransformType start as empty strings, not null, so reading either
      /// before it is set yields "".
      /// </summary>
      private string _TxtTransformAssembly = string.Empty;
      public string TxtTransformAssembly
      {
         get { return _TxtTransformAssembly; }
         set { _TxtTransformAssembly = value; }
      }
      private string _TxtTransformType = string.Empty;
      public string TxtTransformType
      {
         get { return _TxtTransformType; }
         set { _TxtTransformType = value; }
      }

		private XmlDocument _ImportCSVSchema;
		public XmlDocument ImportCSVSchema
		{get{ return _ImportCSVSchema;}set{ _ImportCSVSchema = value;}
      }
		private string _LanguageCode;
		public string LanguageCode
		{get{ return _LanguageCode;}set{ _LanguageCode = value;}
      }

      private string _ImportFileInfoPath = string.Empty;
      public string ImportFileInfoPath { get { return _ImportFileInfoPath; } set { _ImportFileInfoPath = value; } }

      private string _ImportFileRootDir = string.Empty;
      public string ImportFileRootDir { get { return _ImportFileRootDir; } set { _ImportFileRootDir = value; } }
      
      private TxtExportAttrs _TxtExportAttrs = new TxtExportAttrs();
      public TxtExportAttrs TxtExportAttribs { get { return _TxtExportAttrs; } set { _TxtExportAttrs = value; } }


      /// <summary>
      /// Starts at -1 rather than int's default of 0, so a caller can tell whether a value was ever
      /// assigned.
      /// </summary>
      private int _ForcedImportType = -1;
      public int ForcedImportType { get { return _ForcedImportType; } set { _ForcedImportType = value; } }

      private bool _InsertDisabled = false;
      public bool InsertDisabled
      {
         get { return _InsertDisabled; }
         set { _InsertDisabled = value; }
      }

      private bool _CreateImportFileList = false;
		public bool CreateImportFileList
      {
			get { return _CreateImportFileList;} 
         set {_CreateImportFileList = value;}
      }
		private int _IDSelectedLanguage = 0;
		public int IDSelectedLanguage
		{
			get{ return _IDSelectedLanguage;}
			set{ _IDSelectedLanguage = value;}
      }

      private bool _BuiltMode = false;
      public bool BuiltMode
      {
         get { return _BuiltMode; }
         set { _BuiltMode = value; }
      }
      
   private int _ExportfileType = 0;
		public int ExportFileType
      {get{ return _ExportfileType;}
         set{_ExportfileType = value;}
      }
      
      private string _ImportXmlDocument = String.Empty;
		public string ImportXmlDocument
		{get{ return _ImportXmlDocument;}set{ _ImportXmlDocument = value;}
      }
      
      private string _ExportXmlDocument = String.Empty;
		public string ExportXmlDocument
      {
         get { return _ExportXmlDocument; }
         set { _ExportXmlDocument = value;}
      }

      /// <summary>
      /// Typed as object, so callers must cast whatever they stored here back to its real type.
      /// </summary>
      private object _DBFileInfos;
		public object DBFileInfos
      {
         get { return _DBFileInfos; }
         set { _DBFileInfos = value;}
      }

      private string _InstallDir;
		public string InstallDir
      {
         get { return _InstallDir; }
         set { _InstallDir = value;}
      }
      private string _InstallDBDir;
		public string InstallDBDir
		{get{ return _InstallDBDir;}set{ _InstallDBDir = value;}
      }

      private DataSet _ResultData;
		public DataSet ResultData
      {
         get { return _ResultData; }
         set { _ResultData = value;}
      }

      private DataTable _ErrorTable;
		public DataTable ErrorTable
      {
         get { return _ErrorTable; }
         set { _ErrorTable = value;}
      }

      private string _ProtocolPath;
		public string ProtocolPath
      {
         get { return _ProtocolPath; }
         set { _ProtocolPath = value;}
      }

      /// <summary>
      /// An empty string means "not yet derived", and the getter fills the field on its first read.
      /// </summary>
      private string _ProtocolPathSec = string.Empty;
      public string ProtocolPathSec
      {
         get
         {
            // The value is derived only when ProtocolPath has text. With a null or empty
            // ProtocolPath the getter returns "" and caches nothing, so a later ProtocolPath still
            // takes effect.
            if (_ProtocolPathSec == string.Empty && !string.IsNullOrEmpty(_ProtocolPath))
            {
               // Example: ProtocolPath "C:\log\proto.txt" gives dir "C:\log", fn "proto_sec.txt"
               // and the result "C:\log\proto_sec.txt". With no extension, "proto" becomes
               // "proto_sec". A bare "proto.txt" has an empty directory and yields
               // "proto_sec.txt".
               string dir = Path.GetDirectoryName(_ProtocolPath);
               string fn = Path.GetFileNameWithoutExtension(_ProtocolPath);
               fn += "_sec" + Path.GetExtension(_ProtocolPath);
               // Once cached, the value is never recomputed, so changing ProtocolPath after the
               // first read leaves ProtocolPathSec pointing at the old name.
               _ProtocolPathSec = Path.Combine(dir, fn);
            }
            return _ProtocolPathSec;
         }
      }

      private string _DestDir;
		public string DestDir
		{get{ return _DestDir;}set{ _DestDir = value;}
      }

      /// <summary>
      /// ServerRule starts at LEAVESERVERVERSION and LocalRule starts at ASKBEFOREREWRITE until a
      /// caller sets them.
      /// </summary>
      private EnumServerImportVersionRule _ServerRule = EnumServerImportVersionRule.LEAVESERVERVERSION;
		public EnumServerImportVersionRule ServerRule
      {
         get { return _ServerRule; }
         set { _ServerRule = value;}
      }

      private EnumLocalImportVersionRule _LocalRule = EnumLocalImportVersionRule.ASKBEFOREREWRITE;
		public EnumLocalImportVersionRule LocalRule
      {
         get { return _LocalRule; }
         set { _LocalRule = value;}
      }

		private ConfigTable _ConfigTable;
		/// <summary>
		/// There is no setter, so the table given to the constructor stays for the object's
		/// lifetime; only its contents can change.
		/// </summary>
		public ConfigTable ConfigTable
		{ get { return _ConfigTable; } }

      private string _InputDir;
		public string InputDir
      {get{ return _InputDir;}set{_InputDir = value;}
      }

      private string _OutputDir;
		public string OutputDir
      {get{ return _OutputDir;} set { _OutputDir = value;}
      }
      private string _RemoteZipOutDir;
		public string RemoteZipOutDir
      {
         get { return _RemoteZipOutDir; }
         set { _RemoteZipOutDir = value;}
      }
      
      private string _RemoteOutDir;
		public string RemoteOutDir
      {
         get { return _RemoteOutDir; }
         set { _RemoteOutDir = value;}
      }
      private string _LocalInDir;
		public string LocalInDir
      {
         get { return _LocalInDir; }
         set { _LocalInDir = value;}
      }
      private string _LocalZipInDir;
		public string LocalZipInDir
		{
			get { return _LocalZipInDir;}
         set {_LocalZipInDir = value;}
      }
      private string _RemoteZipInDir;
		public string RemoteZipInDir
      {
         get { return _RemoteZipInDir; }
         set { _RemoteZipInDir = value;}
      }
      private string _RemoteInDir;
		public string RemoteInDir
      {
         get { return _RemoteInDir; }
         set { _RemoteInDir = value;}
      }
      private string _ZipOutputDir;
		public string ZipOutputDir
      {
         get { return _ZipOutputDir; }
         set { _ZipOutputDir = value;}
      }
		private bool _InShop3Emulation = false;
		public bool InShop3Emulation
      {
         get { return _InShop3Emulation; }
         set { _InShop3Emulation = value;}
      }
      /// <summary>
      /// ExchangeMode starts at CHANGES.
      /// </summary>
      EnumExchangeMode _ExchangeMode = EnumExchangeMode.CHANGES;
		public EnumExchangeMode ExchangeMode
		{
			get { return _ExchangeMode; }
			set { _ExchangeMode = value; }
		}
      private int _ExchangeDirect;
		public int ExchangeDirect
		{get{ return _ExchangeDirect;}set{ _ExchangeDirect = value;}
      }
      private DateTime _LastModifiedDate;
		public DateTime LastModifiedDate
		{get{ return _LastModifiedDate;}set{ _LastModifiedDate = value;}
      }
      /// <summary>
      /// The field is named _Form but backs the From property.
      /// </summary>
      private DateTime _Form;
		public DateTime From
		{get{ return _Form;}set{ _Form = value;}
      }
		/// <summary>
		/// DateChanged is set explicitly to DateTime.MinValue. That equals the default already held
		/// by LastModifiedDate, From and ExportDateTime, so none of the four can be told apart from
		/// unset by its value alone.
		/// </summary>
		private DateTime _DateChanged = DateTime.MinValue;
		public DateTime DateChanged
		{
			get { return _DateChanged; }
			set { _DateChanged = value; }
		}
		private string _ExportType;
		public string ExportType
		{get{ return _ExportType;}set{_ExportType = value;}
      }
      private int _ExportTypeNum;
		public int ExportTypeNum
      {
         get { return _ExportTypeNum; }
         set { _ExportTypeNum = value;}
      }
      private string _ExchangerID;
		public string ExchangerID
      {
         get { return _ExchangerID; }
         set { _ExchangerID = value;}
      }
      private DateTime _ExportDateTime;
		public DateTime ExportDateTime
		{get{return _ExportDateTime;}set{_ExportDateTime = value;}
      }

      // local files export
      private string _LocalFilesZipInDir;
		public string LocalFilesZipInDir
		{get{ return _LocalFilesZipInDir;}set{ _LocalFilesZipInDir = value;}
      }

		private string _LocalFilesInDir;
		public string LocalFilesInDir
      {
         get { return _LocalFilesInDir; }
         set { _LocalFilesInDir = value;}
      }
		private string _ServerPassword;
		public string ServerPassword
      {
         get { return _ServerPassword; }
         set { _ServerPassword = value;}
      }
      
   private string _ServerUser;
		public string ServerUser
      {
         get { return _ServerUser; }
         set { _ServerUser = value;}
      }
      
		private bool _WithPictures = false;
		public bool WithPictures
		{
			get { return _WithPictures; }
			set { _WithPictures = value; }
		}

		/// <summary>
		/// Unlike the other bool flags here, this one starts as true.
		/// </summary>
		private bool _FilePathWithObjectDef = true;
		public bool FilePathWithObjectDef
		{
			get { return _FilePathWithObjectDef; }
			set { _FilePathWithObjectDef = value; }
		}
		private bool _WithPreview = false;
		public bool WithPreview
		{
			get { return _WithPreview; }
			set { _WithPreview = value; }
		}

		private bool _CompleteMailing = false;
		public bool CompleteMailing
		{
			get { return _CompleteMailing; }
			set { _CompleteMailing = value; }
		}

		private XslTransformationList _XslTransformations;
		public XslTransformationList XslTransformations
		{get{ return _XslTransformations;}set{ _XslTransformations = value;}
      }
		/// <summary>
		/// This field and _CopyDownloadedXMLsDestDir start as null, so consumers must handle a
		/// missing directory.
		/// </summary>
		private string _XslTransformationTemplatesDir = null;
		public string XslTransformationTemplatesDir
		{get{ return _XslTransformationTemplatesDir;}set{ _XslTransformationTemplatesDir = value;}
      }
		private string _XslInputDir;
		public string XslInputDir
		{get{ return _XslInputDir;}set{ _XslInputDir = value;}
      }
		private string _XslOutputDir;
		public string XslOutputDir
		{get{ return _XslOutputDir;}set{ _XslOutputDir = value;}
      }

		private bool _AllowLongPathNames = false;
		public bool AllowLongPathNames
		{
			get { return _AllowLongPathNames; }
			set { _AllowLongPathNames = value; }
		}

		private bool _CopyDownloadedXMLs = false;
		public bool CopyDownloadedXMLs
		{
			get { return _CopyDownloadedXMLs; }
			set { _CopyDownloadedXMLs = value; }
		}
		private string _CopyDownloadedXMLsDestDir = null;
		public string CopyDownloadedXMLsDestDir
		{
			get { return _CopyDownloadedXMLsDestDir; }
			set { _CopyDownloadedXMLsDestDir = value; }
		}

      /// <summary>
      /// These four are public fields, not properties, with no starting value; each is null until
      /// assigned.
      /// </summary>
      public string ManagerVersion;
      public string ClientID;
      public string ClientComputerName;
      public string ClientUserName;
	}
}
