/*
 * Describes one page identifier of a module: its name, its description, whether it is the default,
 * and a keyword, behind IInShopModulePageIdentifierInfo. The three-argument constructor sets the
 * keyword to an empty string. The parameterless constructor leaves every field at its default, so
 * Keyword is null there until it is set.
 */
using System;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Description of PageIdentifier for the module.
	/// </summary>
	public class InshopModulePageIdentifierInfo : IInShopModulePageIdentifierInfo  
	{
		private string pageIdentName;
		private string pageIdentDescription;
		/// <summary>
		/// Only a stored flag; nothing in this class stops several instances from being marked as
		/// the default.
		/// </summary>
		private bool isDefault;
		/// <summary>
		/// Stored and returned unchanged, and the four-argument constructor accepts null here as
		/// well.
		/// </summary>
		private string keyword;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public InshopModulePageIdentifierInfo() 
		{ 
		}

		/// <summary>
		/// Overriden constructor.
		/// </summary>
		public InshopModulePageIdentifierInfo(String pageIdentName, String pageIdentDescription, bool isDefault)
		{
			this.pageIdentName = pageIdentName;
			this.pageIdentDescription = pageIdentDescription;
			this.isDefault = isDefault;
			this.keyword = string.Empty;
		}

		/// <summary>
		/// Overriden constructor.
		/// </summary>
		public InshopModulePageIdentifierInfo(String pageIdentName, String pageIdentDescription, bool isDefault, string keyword)
		{
			this.pageIdentName = pageIdentName;
			this.pageIdentDescription = pageIdentDescription;
			this.isDefault = isDefault;
			this.keyword = keyword;
		}

		#region getters and setters

		public string PageIdentName
		{
			get
			{
				return pageIdentName;
			}
			set
			{
				pageIdentName = value;
			}
		}
		public string PageIdentDescription
		{
			get
			{
				return pageIdentDescription;
			}
			set
			{
				pageIdentDescription = value;
			}
		}
		public bool IsDefault
		{
			get
			{
				return isDefault;
			}
			set
			{
				isDefault = value;
			}
		}

		/// <summary>
		/// Keyword for cached urls
		/// </summary>
		public string Keyword
		{
			get
			{
				return keyword;
			}
			set
			{
				keyword = value;
			}
		}
		#endregion getters and setters
	}

}
