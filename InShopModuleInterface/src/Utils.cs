using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Non parsable attribute for attributes that should not be parsed in tag processing.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class NotParseableAttribute : Attribute
	{
		/// <summary>
		/// Indicates, whether the attribute exempts control of parsing or not.
		/// </summary>
		public bool ParsingNotEnabled = false;

		/// <summary>
		/// Constructor with the above param
		/// </summary>
		/// <param name="parsingNotEnabled"><see cref="ParsingNotEnabled">parsingNotEnabled</see></param>
		public NotParseableAttribute(bool parsingNotEnabled)
		{
			// True marks the property as exempt from tag parsing; the parameterless constructor
			// keeps it false.
			ParsingNotEnabled = parsingNotEnabled;
		}

		/// <summary>
		/// Default constructor - leaves <see cref="ParsingNotEnabled">ParsingNotEnabled</see> = false
		/// </summary>
		public NotParseableAttribute()
		{ }

	}
	/// <summary>
	/// Specifies the parse type for an attribute (e.g. for output to HTML).
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class ParsingTypeAttribute : Attribute
	{
		/// <summary>
		/// A type of the parsing (e.g. HTML).
		/// </summary>
		public ParseType ParseType = ParseType.TEXT;

		/// <summary>
		/// Constructor with the parse type param
		/// </summary>
		public ParsingTypeAttribute(ParseType parsetype)
		{
			// Overrides the TEXT default that the field initializer sets.
			this.ParseType = parsetype;
		}
		/// <summary>
		/// Default constructor that sets <see cref="ParseType">ParseType</see> equal to TEXT.
		/// </summary>
		public ParsingTypeAttribute() { }

	}

	/// <summary>
	/// Defines if the attribute should be saved in the viewstate or not. MUST overlapp ParsingTypeAttribute if both assigned.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class SaveViewState : Attribute
	{
		/// <summary>
		/// To be saved or not to be saved in the viewstate.
		/// </summary>
		public bool Save = false;

        /// <summary>
        /// Constructor with the save item param.
        /// </summary>
        /// <param name="save"><see cref="Save">Save</see></param>
        public SaveViewState(bool save)
        {
            // When both this and ParsingTypeAttribute are on a property, the summary says this one
            // must take precedence.
            Save = save;
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public SaveViewState()
        { }
    }
}
