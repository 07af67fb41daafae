using System;
using System.Collections;
using System.Collections.Generic;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Description of result of Process method of the InShopModuleActionProcessor interface.
	/// </summary>
	public class InShopModuleActionProcessorResult :IInShopModuleActionProcessorResult
	{
        private bool redirected = false;
        private string redirectUrl = string.Empty;
        private bool returnNotChanged = false;

        /// <summary>
        /// Key in ResultData under which the dictionary of Google data is stored.
        /// </summary>
        public const string GOOGLE_RESULTDATA = "GA_KEY";

        /// <summary>
        /// Creates the dictionary on first use, and also replaces a non-dictionary value already
        /// stored under the key. A repeated key overwrites the earlier value.
        /// </summary>
        public void SetGoogleData(string key, string value)
        {
            Dictionary<string, string> gData = null;
            if (_ResultData.ContainsKey(GOOGLE_RESULTDATA))
            {
                gData = (_ResultData[GOOGLE_RESULTDATA] as Dictionary<string, string>);
            }
            if (gData == null)
            {
                gData = new Dictionary<string, string>();
                _ResultData[GOOGLE_RESULTDATA] = gData;
            }
            gData[key] = value;
        }

        /// <summary>
        /// Returns null when SetGoogleData was never called, because a Hashtable indexer yields
        /// null for a missing key.
        /// </summary>
        public Dictionary<string, string> GetGoogleData()
        {
            return _ResultData[GOOGLE_RESULTDATA] as Dictionary<string, string>;
        }

		/// <summary>
		/// Returns the live table, not a copy, so callers can add entries directly.
		/// </summary>
		public Hashtable ResultData
		{
			get
			{
                return _ResultData;
			}
		}

		private bool result;
		private string pageIdentifier;

        /// <summary>
        /// Layout is included by default; only the three-argument constructor or the setter turns
        /// it off.
        /// </summary>
        private bool _LayoutIncluded = true;

		private InShopNextAction nextAction = null;
        private Hashtable templatesPath = null;
        private string error;
        private object _SystemMessage;

        /// <summary>
        /// Contains detailed information about what was passed to templates from the action.
        /// </summary>
        private Hashtable _ResultData = new Hashtable();

        //Contains the page identifier subtype
        private string _PageIdentifierSubType = string.Empty;

        /// <summary>
        /// Gets or sets the page identifier subtype.
        /// </summary>
        /// <value>The page identifier subtype.</value>
        public string PageIdentifierSubType
        {
            get { return _PageIdentifierSubType; }
            set { _PageIdentifierSubType = value; }
        }

        //Contains an action error
        private Error _ActionError = null;

        /// <summary>
        /// Gets or sets the action error.
        /// </summary>
        /// <value>The action error.</value>
        public Error ActionError
        {
            get { return _ActionError; }
            set { _ActionError = value; }
        }
        /// <summary>
        /// Backing field of the LayoutDisabledByParameter property.
        /// </summary>
        public bool _LayoutDisabledByParameter = false;

		/// <summary>
		/// Default constructor
		/// </summary>
		public InShopModuleActionProcessorResult()
		{
		}
		/// <summary>
		/// Overriden constructor
		/// </summary>
		public InShopModuleActionProcessorResult(bool result, string pageIdentifier)
		{
			// The Error, ActionError and NextAction members keep their defaults here.
			this.result = result;
			this.pageIdentifier = pageIdentifier;
		}
		/// <summary>
		/// Overriden constructor
		/// </summary>
		public InShopModuleActionProcessorResult(bool result, string pageIdentifier, bool layInclude)
		{
			this.result = result;
			this.pageIdentifier = pageIdentifier;
			this._LayoutIncluded = layInclude;
		}
		/// <summary>
		/// Overriden constructor
		/// </summary>
		public InShopModuleActionProcessorResult(bool result, string pageIdentifier, string nextActName, InShopModuleParametersTable param)
		{
			this.result = result;
			this.pageIdentifier = pageIdentifier;
			// The next action is always created with these arguments, even when nextActName is
			// null or empty.
			this.nextAction = new InShopNextAction(nextActName, param);
		}
        /// <summary>
        /// Overriden constructor
        /// </summary>
        public InShopModuleActionProcessorResult(bool result, string pageIdentifier, Hashtable tempPath)
        {
            this.result = result;
            this.pageIdentifier = pageIdentifier;
            // The table is stored as given, so later changes made through TemplatesPath are
            // visible to the caller that passed it.
            this.templatesPath = tempPath;
        }
		#region getters and setters

		public bool Result
		{
			get
			{
				return result;
			}
			set
			{
				result = value;
			}
		}
		public string PageIdentifier
		{
			get
			{
				return pageIdentifier;
			}
			set
			{
				pageIdentifier = value;
			}
		}

		/// <summary>
		/// Flag, that indicated redirect action.
		/// </summary>
		public bool Redirected
		{
			get { return redirected; }
			set { redirected = value; }
		}

		/// <summary>
		/// Url for redirect action.
		/// </summary>
		public string RedirectUrl
		{
			get { return redirectUrl; }
			set { redirectUrl = value; }
		}

        /// <summary>
        /// Gets or sets a value that determines whether return full layout or not changed layout.
        /// </summary>
        /// <value><c>true</c> if return full layout; <c>false</c> if return layout with changes only.</value>
        public bool ReturnNotChanged
        {
            get { return returnNotChanged; }
            set { returnNotChanged = value; }
        }

		/// <summary>
		/// should I include layout?
		/// </summary>
		public bool LayoutIncluded
		{
			get { return _LayoutIncluded; }
			set { _LayoutIncluded = value; }
		}

        /// <summary>
        /// should the layout be included according to the parameter of the action?
        /// </summary>
        public bool LayoutDisabledByParameter
        {
            get { return _LayoutDisabledByParameter; }
            set { _LayoutDisabledByParameter = value; }
        }

		/// <summary>
		/// Next Action - if no other actions will be performed.
		/// </summary>
		public InShopNextAction NextAction
		{
			get { return nextAction; }
			set { nextAction = value; }
		}
        /// <summary>
        /// Templates - that override current ones.
        /// </summary>
        public Hashtable TemplatesPath
        {
            get
            {
                // Created lazily, so this getter never returns null and even a read allocates a
                // table.
                if (templatesPath == null) templatesPath = new Hashtable();
                return templatesPath;
            }
            set { templatesPath = value; }
        }
        /// <summary>
        /// error returned from action processor
        /// </summary>
        public string Error
        {
            get { return error; }
            set { error = value; }
        }

		#endregion getters and setters

        public object SystemMessage
        {
            get { return _SystemMessage; }
            set { _SystemMessage = value; }
        }

        /// <summary>
        /// Indicates, whether property PageIdentifier has the value.
        /// </summary>
        public bool HasPageIdentifier(string PageIdent)
        {
            // Matching ignores case, so "StaticPage" matches "staticpage". A null identifier never
            // matches.
            if (pageIdentifier != null) return pageIdentifier.Equals(PageIdent, StringComparison.OrdinalIgnoreCase);
            return false;
        }

        /// <summary>
        /// A result is cacheable unless the layout is disabled by parameter. A "staticpage" result
        /// is cacheable only if it has a mainbar template whose path does not contain "404".
        /// </summary>
        public bool canCache()
        {
            if(_LayoutDisabledByParameter) 
                return false;

            // TemplatesPath is never null here because of its lazy getter, so for "staticpage" the
            // decision rests on the mainbar entry alone.
            return 
                !(PageIdentifier == "staticpage" && TemplatesPath != null) || 
                (TemplatesPath["mainbar"]!=null && 
                 !TemplatesPath["mainbar"].ToString().Contains("404")
                );
        }
	}
}
