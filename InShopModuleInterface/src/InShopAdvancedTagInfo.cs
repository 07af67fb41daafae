/*
 * Holds a tag's name, description, group number and list of parameter descriptions as plain
 * settable fields behind the IInShopAdvancedTagInfo interface. Both constructors create an empty
 * parameter list, so TagParams is non-null until a caller assigns null through its setter.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Description of tags that are recognized by the module.
	/// </summary>
	public class InShopAdvancedTagInfo : IInShopAdvancedTagInfo
	{
		private string tagName;
		private string tagDescription;
		private int tagGroupID;
		/// <summary>
		/// The getter returns this same list object, so callers adding to TagParams change this
		/// instance's contents.
		/// </summary>
		private List<InShopAdvancedTagParamInfo> tagParams;
		
		/// <summary>
		/// Default constructor.
		/// </summary>
		public InShopAdvancedTagInfo()
		{
			tagParams = new List<InShopAdvancedTagParamInfo>();
		}



		/// <summary>
		/// Overriden constructor.
		/// </summary>
		public InShopAdvancedTagInfo(String tagName, String tagDescription, int tagGroupID)
		{
			// Name and description are stored as passed, including null, with no check.
			this.tagName = tagName;
			this.tagDescription = tagDescription;
			this.tagGroupID = tagGroupID;
			tagParams = new List<InShopAdvancedTagParamInfo>();
		}

		#region getters and setters

		public string TagName
		{
			get
			{
				return tagName;
			}
			set
			{
				tagName = value;
			}
		}
		public string TagDescription
		{
			get
			{
				return tagDescription;
			}
			set
			{
				tagDescription = value;
			}
		}
		public int TagGroupID
		{
			get
			{
				return tagGroupID;
			}
			set
			{
				tagGroupID = value;
			}
		}
		public List<InShopAdvancedTagParamInfo> TagParams
		{
			get
			{
				return tagParams;
			}
			set
			{
				tagParams = value;
			}
		}
		#endregion getters and setters
	}
}
