using System;
using System.Collections;

namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Holds layout schema paths, template paths keyed by usage in upper case, and redirect data
	/// for one response.
	/// </summary>
	public class LayoutInfo
	{
		/// <summary>
		/// Path to layout xml. This path is direct pasted in the output.
		/// </summary>
		private string _originalSchemaPath;
		/// <summary>
		/// Path to layout xml. This is pasted to the output, but is prepended with relative anchor (or something similar).
		/// </summary>
		private string _schemaPath;
		/// <summary>
		/// Paths to templates. There are pasted to the output, but are prepended with relative anchor (or something similar)
		/// </summary>
		private Hashtable _templatesPath;
        /// <summary>
        /// Redirect flag.
        /// </summary>
        private bool redirected = false;
        /// <summary>
        /// Redirect url.
        /// </summary>
        private string redirectUrl = string.Empty;        


		/// <summary>
		/// Default constructor
		/// </summary>
		public LayoutInfo()
		{
			// OriginalSchemaPath is not initialized and stays null until it is set.
			_schemaPath = "";
			_templatesPath = new Hashtable();
		}

		/// <summary>
		/// Path to layout xml. This path is direct pasted in the output.
		/// </summary>
		public string OriginalSchemaPath
		{
			get
			{
				return _originalSchemaPath;
			}
			set
			{
				_originalSchemaPath = value;
			}
		}
		/// <summary>
		/// Path to layout xml. This is pasted to the output, but is prepended with relative anchor (or something similar).
		/// </summary>
		public string SchemaPath
		{
			get
			{
				return _schemaPath;
			}
			set
			{
				_schemaPath = value;
			}
		}
		/// <summary>
		/// Paths to templates. Hash tabled qith keyword paraetr to one of the UNIPLACEHOLDER_USAGE constants. There are pasted to the output, but are prepended with relative anchor (or something similar)
		/// </summary>
		public Hashtable TemplatesPath
		{
			get
			{
				return _templatesPath;
			}
			set
			{
				_templatesPath = value;
			}
		}

		/// <summary>
		/// Holds boolean value true also fllag of redirect action.
		/// </summary>
		public bool Redirected
		{
			get { return redirected; }
			set { redirected = value; }
		}

		/// <summary>
		/// Holds real url for redirection.
		/// </summary>
		public string RedirectUrl
		{
			get { return redirectUrl; }
			set { redirectUrl = value; }
		}
        /// <summary>
        /// Specify HTTP status code for redirection. (need Redirected=True)
        /// </summary>
        public string RedirectStatus
        {
            // Only meaningful when Redirected is true.
            get { return _redirectStatus; }
            set { _redirectStatus = value; }
        }

        private string _redirectStatus;

        private bool _returnNotChanged = false;

        /// <summary>
        /// Gets or sets a value that determines whether return full layout or not changed layout.
        /// </summary>
        /// <value><c>true</c> if return full layout; <c>false</c> if return layout with changes only.</value>
        public bool ReturnNotChanged
        {
            get { return _returnNotChanged; }
            set { _returnNotChanged = value; }
        }

		/// <summary>
		/// Copies the schema path, the templates and the redirect values from object passed as parameter.
		/// </summary>
		public void Copy(LayoutInfo LI)
		{
			// Copies the template table entry by entry, so later edits to either table do not
			// affect the other. OriginalSchemaPath, RedirectStatus and ReturnNotChanged are not
			// copied.
			_schemaPath = LI._schemaPath;
			_templatesPath = new Hashtable();

			foreach (DictionaryEntry de in LI._templatesPath)
				_templatesPath.Add(de.Key, de.Value);

			this.redirected = LI.redirected;
			this.redirectUrl = LI.redirectUrl;
		}

		/// <summary>
		/// Updates the template information stored inside of the instance of this object
		/// during start up of the action structure.
		/// </summary>
		/// <param name="usage">Template usage type. One of the constants MODULETEXTCONFIG_USAGE_xxx.</param>
		/// <param name="path">Path to the template file.</param>
		public void UpdateTemplateByUsageType(object usage, string path)
		{

            // Keys are upper-cased, so usages that differ only in case share one entry. A null
            // usage throws NullReferenceException.
            string _usage = usage.ToString().ToUpper();
            
            // The indexer alone would upsert as well; either branch ends with exactly one entry
            // for the key.
            if (this.TemplatesPath.Contains(_usage))
			    this.TemplatesPath[_usage] = path;
            else
                this.TemplatesPath.Add(_usage, path);

		}
        /// <summary>
        /// Returns true, if the templates contain the given key.
        /// </summary>
        public bool ContainsTemplate(object key)
        {
            // Upper-cases the key the same way UpdateTemplateByUsageType stores it.
            return this.TemplatesPath.Contains(key.ToString().ToUpper());
        }

		/// <summary>
		/// Provides path of template in dependance fo placeholder. args: name of a placeholder
		/// </summary>
		public string GetTemplatePathByPosition(object position)
		{
			// Returns an empty string, not null, when the table has entries but not this position,
			// because Convert.ToString(null) yields "".
			if (this.TemplatesPath != null && this.TemplatesPath.Count > 0)
				return Convert.ToString(this.TemplatesPath[position.ToString().ToUpper()]);
            return null;
		}



		/// <summary>
		/// Returns the first path of templates in upper case, or null if there are no templates.
		/// </summary>
		public string GetFirstTemplatePath()
		{
			// Hashtable has no defined order, so "first" means whichever key enumeration yields
			// first, not the first one inserted.
			if (this.TemplatesPath != null && this.TemplatesPath.Count > 0)
			foreach (object key in this.TemplatesPath.Keys)
				return Convert.ToString(this.TemplatesPath[key]).ToUpper();
			return null;
		}
	}
}
