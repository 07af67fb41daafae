/*
 * Acts as the shared parent that every submodule receives. It holds the DBEngine, LogObject and
 * CacheManager passed to its constructor, so all submodules use the same database engine and
 * logger. Each feature submodule is created on its first property read, given `this`, and cached
 * until ReleaseSubModuls drops the reference. Errors go through SetLastError, which keeps the
 * latest message and exception. The WriteError overloads then send a business-layer error to
 * LogObject. CreateHash is a static helper that needs no instance.
 */
using System;
using System.Collections;

using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Logging;

namespace Quaretix.InShop.MicroCore
{
	/// <summary>
	/// Summary description for MicroCore.
	/// </summary>
	public class MicroCoreModule
	{
		#region VARIABLES

		public const int	SESSION_TIMEOUT	= 30;	// Timeout in minutes.	
		
		/// <summary>
		/// These three are assigned only in the constructor and exposed read-only, so they stay
		/// fixed for the life of the instance.
		/// </summary>
		private	CacheManager	_CacheMod;
		private	DBEngine		_DBEngineMod;
		private	LogObject		_LogObject;
		private	Hashtable		_ConfigTable;
		/// <summary>
		/// Created with the instance, so ColumnMapping never returns null.
		/// </summary>
		private Hashtable		_ColumnMapping = new Hashtable();

		private	UsersModule				_Users;
		private	BasesModule				_Bases;
		private	CatalogueModule			_Catalogue;
		private	OrdersModule			_Orders;
		private	GlobalSettingsModule	_GlobalSettings;
		private	LanguageModule			_Language;
		private	LoggedRequestModule		_LoggedRequest;
		private	LangDependantModule		_LangDependant;
		private	CacheModule				_Cache;

		/// <summary>
		/// LastError stays empty and LastException null until SetLastError first runs.
		/// </summary>
		private	string	_LastError		= string.Empty;
		private	Exception	_LastException	= null;


		#endregion VARIABLES
		#region PROPERTIES

		public	CacheManager	CacheMod
		{
			get	{	return this._CacheMod;	}
		}
		public	DBEngine	DBEngineMod
		{
			get	{	return this._DBEngineMod;	}
		}
		public	LogObject	LogObjectMod
		{
			get	{	return this._LogObject;	}
		}

		/// <summary>
		/// Returns the live table, so whatever one caller adds is visible to every other holder of
		/// this instance.
		/// </summary>
		public	Hashtable	ColumnMapping
		{
			get	{	return this._ColumnMapping;	}
		}

		#endregion PROPERTIES

		/// <summary> Constructor </summary>
		/// <param name="inDBEngine"> DBEngine instance</param>
		/// <param name="inLogModule"> LogObject instance</param>
		/// <param name="inCache">Cache manager</param>
		public MicroCoreModule(	DBEngine inDBEngine, LogObject inLogModule,
						   CacheManager inCache, Hashtable configTable)
		{
			// The services are stored without null checks, so a null logger surfaces only on the
			// first WriteError call.
			this._LogObject		= inLogModule;
			this._DBEngineMod	= inDBEngine;
			this._CacheMod		= inCache;
		
			// configTable must be non-null and contain "ConfigPath". Hashtable returns null for a
			// missing key, so ToString would throw and construction would fail.
			string	configPath		= configTable["ConfigPath"].ToString();
		}

		public	void	RefreshConfig(Hashtable configTable)
		{
		}
		
		///<summary>Users submodule.</summary>
		public	UsersModule	Users
		{
			get
			{
				// Built on the first read, then the same instance is returned until
				// ReleaseSubModuls clears it.
				if (this._Users == null)
					this._Users	= new	UsersModule(this);
				return	this._Users;
			}
		}
		
		/// <summary> create hash from string </summary>
		public static	RESULT_STATE	CreateHash(string inpPassword, ref string outHash)
		{
			//use Unicode encoding
			System.Text.UnicodeEncoding	encoding	= new	System.Text.UnicodeEncoding();
			
			//convert password to an array of bytes
			byte[] unicodePassword	= encoding.GetBytes(inpPassword);
			
			//calculate hash
			System.Security.Cryptography.MD5	md5	=
					new	System.Security.Cryptography.MD5CryptoServiceProvider();
			// UnicodeEncoding writes UTF-16 little-endian, two bytes per character, so "abc"
			// becomes 6 bytes. MD5 always yields 16 bytes. A null password makes GetBytes throw
			// before this point.
			byte[]	hash	= md5.ComputeHash(unicodePassword);
			
			//convert hash back to string
			outHash	= Convert.ToBase64String(hash);
			
			// Always FINISHED when reached, since failures surface as exceptions. The 16 hash
			// bytes encode to 24 Base64 characters, ending in "==" padding.
			return	RESULT_STATE.FINISHED;
		}
		
		///<summary>Bases submodule.</summary>
		public	BasesModule	Bases
		{
			get
			{
				// The other submodule properties follow the same rule: create on first read with
				// `this`, then reuse.
				if (this._Bases == null)
					this._Bases	= new	BasesModule(this);
				return	this._Bases;
			}
		}
		
		///<summary>Catalogue submodule.</summary>
		public	CatalogueModule	Catalogue
		{
			get
			{
				if (this._Catalogue == null)
					this._Catalogue	= new	CatalogueModule(this);
				return	this._Catalogue;
			}
		}
		
		///<summary>Orders submodule.</summary>
		public	OrdersModule	Orders
		{
			get
			{
				if (this._Orders == null)
					this._Orders	= new	OrdersModule(this);
				return	this._Orders;
			}
		}
		
		///<summary>GlobalSettings submodule.</summary>
		public	GlobalSettingsModule	GlobalSettings
		{
			get
			{
				if (this._GlobalSettings == null)
					this._GlobalSettings	= new	GlobalSettingsModule(this);
				return	this._GlobalSettings;
			}
		}
		
		///<summary>Language submodule.</summary>
		public	LanguageModule	Language
		{
			get
			{
				if (this._Language == null)
					this._Language	= new	LanguageModule(this);
				return	this._Language;
			}
		}

		///<summary>LogRequest submodule.</summary>
		public	LoggedRequestModule	LoggedRequest
		{
			get
			{
				if (this._LoggedRequest == null)
					this._LoggedRequest	= new	LoggedRequestModule(this);
				return	this._LoggedRequest;
			}
		}

		///<summary>LanguageDependant submodule.</summary>
		public	LangDependantModule	LangDependant
		{
			get
			{
				if (this._LangDependant == null)
					this._LangDependant	= new	LangDependantModule(this);
				return	this._LangDependant;
			}
		}

		///<summary>Cache submodule.</summary>
		public	CacheModule	Cache
		{
			get
			{
				if (this._Cache == null)
					this._Cache	= new	CacheModule(this);
				return	this._Cache;
			}
		}

		/// <summary>Releases all submodules.</summary>
		public	void	ReleaseSubModuls()
		{
			// Only references are dropped, and nothing is disposed here. Each submodule property
			// builds a new instance on its next read.
			if (this._Users != null)
				this._Users	= null;

			if (this._Bases != null)
				this._Bases	= null;

			if (this._Catalogue != null)
				this._Catalogue	= null;

			if (this._Orders != null)
				this._Orders	= null;

			if (this._GlobalSettings != null)
				this._GlobalSettings	= null;

			if (this._Language != null)
				this._Language	= null;

			if (this._LoggedRequest != null)
				this._LoggedRequest	= null;

			if (this._LangDependant != null)
				this._LangDependant	= null;

			if (this._Cache != null)
				this._Cache	= null;
		}

		public	string		LastError
		{
			get
			{
				return	this._LastError;
			}
		}

		/// <summary>
		/// Holds the same object last passed to SetLastError, or null before any error.
		/// </summary>
		public	Exception	LastException
		{
			get
			{
				return	this._LastException;
			}
		}

		///<summary>Stores logging message.</summary>
		public	void	WriteError(Exception e, int Priority = 1)
		{
			// Called first, so LastError is updated even if the log write below throws. A null `e`
			// fails here with a NullReferenceException.
			this.SetLastError(e);
			// The message body is Message and Source joined by CRLF, for example
			// "Timeout\r\nSystem.Data". The stack trace goes as the third argument.
			MessageLogRequest	outMessageRequest	=
				new	MessageLogRequest(Priority, e.Message + "\r\n"	+	e.Source, e.StackTrace);
			outMessageRequest.LogFileID		= LogFileIdentifier.BusinessLayer;
			outMessageRequest.RequestType	= LogRequestType.Error;
			this._LogObject.WriteMessage(outMessageRequest);			
		}

		///<summary>Stores logging message of specified type.</summary>
		public	void	WriteError(Exception e, int Priority, String Type)
		{
			this.SetLastError(e);
			// Adds Type as a third CRLF-separated line after Message and Source.
			MessageLogRequest	outMessageRequest	=
				new	MessageLogRequest(Priority, e.Message + "\r\n"	+ e.Source + "\r\n"	+ Type, e.StackTrace);
			outMessageRequest.LogFileID		= LogFileIdentifier.BusinessLayer;
			outMessageRequest.RequestType	= LogRequestType.Error;
			this._LogObject.WriteMessage(outMessageRequest);			
		}

		///<summary>Stores logging message of specified type.</summary>
		public	void	WriteError(Exception e, int Priority, String Type, String OtherInfo)
		{
			this.SetLastError(e);
			// Adds OtherInfo as a fourth line. A null Type or OtherInfo concatenates as an empty
			// string.
			MessageLogRequest	outMessageRequest	=
				new	MessageLogRequest(Priority,
				    e.Message + "\r\n" + e.Source + "\r\n" + Type + "\r\n" + OtherInfo, e.StackTrace);
			outMessageRequest.LogFileID		= LogFileIdentifier.BusinessLayer;
			outMessageRequest.RequestType	= LogRequestType.Error;
			this._LogObject.WriteMessage(outMessageRequest);
		}
		
		/// <summary>
		/// Reads e.Message before storing anything, so a null `e` throws and leaves both fields
		/// unchanged.
		/// </summary>
		public	void	SetLastError(System.Exception e)
		{
			this._LastError		= e.Message;
			this._LastException	= e;
		}

	}
}
