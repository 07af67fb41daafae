using System;
using System.Collections.Generic;
using System.Web.SessionState;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.DatabaseLayer;
using System.Collections;
using Quaretix.InShop.Misc.Cache;
using System.Security.Principal;
using Quaretix.InShop.Modules.StatLog;


namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Contains helper methods and classes that you can use for your InShop module.
	/// </summary>
	public class InShopModuleInfrastructure
	{
		private DBEngine dbEngine;
		private LogObject logObject;
		private CacheManager cacheManager;
		private BusinessCore businessCore;
		private HttpSessionState frontEndSession;
		private IBaseShopManager shopManager;
		private IStatLogger statLogger;

		/// <summary>
		/// Initialize infrastructure class
		/// </summary>
		/// <param name="dbEngine">Database enginge object</param>
		public InShopModuleInfrastructure(DBEngine dbEngine, LogObject logObject, CacheManager cacheManager, BusinessCore businessCore, HttpSessionState session, IBaseShopManager shopManager)
		{
			this.dbEngine = dbEngine;
			this.logObject = logObject;
			this.cacheManager = cacheManager;
			this.businessCore = businessCore;
			this.frontEndSession = session;
			this.shopManager = shopManager;
		}

		/// <summary>
		/// Initialize infrastructure class
		/// </summary>
		/// <param name="dbEngine">Database enginge object</param>
		public InShopModuleInfrastructure(DBEngine dbEngine, LogObject logObject, CacheManager cacheManager, BusinessCore businessCore, HttpSessionState session, IBaseShopManager shopManager, IStatLogger statLogger)
		{
			this.dbEngine = dbEngine;
			this.logObject = logObject;
			this.cacheManager = cacheManager;
			this.businessCore = businessCore;
			this.frontEndSession = session;
			this.shopManager = shopManager;
			// The six-argument constructor leaves statLogger null, so StatLogger can return null.
			this.statLogger = statLogger;
		}

        /// <summary>
        /// Database enginge object
        /// </summary>
        public DBEngine DBEngine
        {
            get { return dbEngine; }
        }

        /// <summary>
        /// LogObject 
        /// </summary>
        public LogObject LogObject
        {
            get { return logObject; }
        }

        /// <summary>
        /// CacheManager
        /// </summary>
        public CacheManager CacheManager
        {
            get { return cacheManager; }
        }

        /// <summary>
        /// Business Core of service
        /// </summary>
        public BusinessCore BusinessCore
        {
            get { return businessCore; }
        }
	
		/// <summary>
		/// Shop manager
		/// </summary>
        public IBaseShopManager BaseShopManager
        {
            get { return shopManager; }
        }


   
        /// <summary>
        /// Session
        /// </summary>
        public HttpSessionState FrontEndSession
        {
            get { return frontEndSession; }
        }

		/// <summary>
		/// Service that logs statistic data
		/// </summary>
		public IStatLogger StatLogger
		{
			get {return statLogger;}
		}

		/// <summary>
		/// ErrorsList
		/// </summary>
		public ErrorList ErrorList
		{
			// Throws NullReferenceException if no shop manager was supplied.
			get { return this.BaseShopManager.ErrorList; }
		}

		/// <summary>
		/// Method GetFirst a error  of last try from Error List
		/// </summary>
		/// <returns>Error structure or null.</returns>
		public Error GetFirstError()
		{
			Error error = null;
			// Returns null both when the list is missing and when it is empty.
			if (this.BaseShopManager.ErrorList != null)
				error = this.BaseShopManager.ErrorList.GetFirstError();

			return error;
		}

		/// <summary>
		/// Method Get a error  of last try from Error List
		/// </summary>
		/// <returns>Error structure or null.</returns>
		public Error GetLastError()
		{
			Error error = null;
			if (this.BaseShopManager.ErrorList != null) 
				error = this.BaseShopManager.ErrorList.GetLastError();
				
			return error;
		}

		/// <summary>
		/// Metoda nahradi aktualni chybu predanou v parametru
		/// Method placed current error of last try in Error List
		/// </summary>
		/// <param name="error">Error structure</param>
		public void SetLastError(Error error)
		{
			// Passing null clears every collected error and logs nothing to the database.
			if (error == null) this.BaseShopManager.ErrorList.Clear();
			else
			{
				this.BaseShopManager.ErrorList.Add(error);
				// The error is both appended to the list and written to the database log.
				this.BaseShopManager.LogToDB(error);
			}
		}

		/// <summary>
		/// Metoda nahradi aktualni chybu vytvorenou s predanych parametru.
		/// Method place current error of last try, that was make from param.
		/// </summary>
		/// <param name="lastException">Exception that was caught during try of process.</param>
		public void SetLastError(Exception lastException)
		{
			if (lastException == null) this.BaseShopManager.ErrorList.Clear();
			else
			{
				// ErrorList.Add wraps the exception in a new Error, and LogToDB then receives the
				// raw exception.
				this.BaseShopManager.ErrorList.Add(lastException);
				this.BaseShopManager.LogToDB(lastException);
			}
		}

		/// <summary>
		/// Metoda nahradi aktualni chybu vytvorenou s predanych parametru.
		/// Method place current error of last try, that was make from params.
		/// </summary>
		/// <param name="lastException">Exception that was caught during try of process.</param>
		/// <param name="userMessage">Information that may helps user to understand error. (eg. to help fill a form)</param>
		public void SetLastError(Exception lastException, string userMessage)
		{
			// Unlike the single-argument overloads, a null exception is stored and logged instead
			// of clearing the list.
			this.BaseShopManager.ErrorList.Add(lastException, userMessage);
            // A separate Error instance is built for the database log, so the logged object is not
            // the one held in the list.
            Error tmpError = new Error(lastException, userMessage, null);
            this.BaseShopManager.LogToDB(tmpError);
		}

		/// <summary>
		/// Metoda nahradi aktualni chybu vytvorenou s predanych parametru.
		/// Method place current error of last try, that was make from params.
		/// </summary>
		/// <param name="lastException">Exception that was caught during try of process.</param>
		/// <param name="userArray">Structured information that may helps user to understand error. 
		/// (eg. to help fill a form, or to provide list of free names for a file)</param>
		/// <remarks>The parameter can not be a two-dimension array. 
		/// Can be used as ArrayList or multidimension array of ArrayList. 
		/// The structure is processed separately.</remarks>
		public void SetLastError(Exception lastException, ArrayList userArray)
		{
			this.BaseShopManager.ErrorList.Add(lastException, userArray);
            Error tmpError = new Error(lastException, null, userArray);
            this.BaseShopManager.LogToDB(tmpError);
		}

		/// <summary>
		/// Method place current error of last try, that was make from params.
		/// </summary>
		/// <param name="lastException">Exception that was caught during try of process.</param>
		/// <param name="userMessage">Information that may helps user to understand error. (eg. to help fill a form)</param>
		/// <param name="userArray">Structured information that may helps user to understand error. 
		/// (eg. to help fill a form, or to provide list of free names for a file)</param>
		/// <remarks>The parameter can not be a two-dimension array. Can be used as ArrayList or multidimension array of ArrayList. The structure is processed separately.</remarks>
		public void SetLastError(Exception lastException, string userMessage, ArrayList userArray)
		{
			this.BaseShopManager.ErrorList.Add(lastException, userMessage, userArray);
            Error tmpError = new Error(lastException, userMessage, userArray);
            this.BaseShopManager.LogToDB(tmpError);
		}
	}
}
