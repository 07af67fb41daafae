/*
 * Describes an action by name and description plus a list of its parameter descriptions, exposed
 * through IInShopModuleActionInfo with plain get and set properties. Each constructor starts with
 * an empty parameter list, so ActionParameters can be added to without a null check unless a
 * caller replaces it with null.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Description of actions that are recognized by the module.
	/// </summary>
	public class InShopModuleActionInfo : IInShopModuleActionInfo 
	{
		private string actionName;
		private string actionDescription;
		private List<InShopModuleActionInfoParam> actionParameters;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public InShopModuleActionInfo()
		{
			actionParameters=new List<InShopModuleActionInfoParam>();
		}
		/// <summary>
		/// Overriden constructor.
		/// </summary>
		public InShopModuleActionInfo(String actionName, String actionDescription)
		{
			actionParameters = new List<InShopModuleActionInfoParam>();
			this.actionName=actionName;
			this.actionDescription=actionDescription;
		}

		#region getters and setters

		public string ActionName
		{
			get
			{
				return actionName;
			}
			set
			{
				actionName = value;
			}
		}
		public string ActionDescription
		{
			get
			{
				return actionDescription;
			}
			set
			{
				actionDescription = value;
			}
		}
		/// <summary>
		/// The setter replaces the list wholesale, and the getter hands back the live list rather
		/// than a copy.
		/// </summary>
		public List<InShopModuleActionInfoParam> ActionParameters
		{
			get
			{
				return actionParameters;
			}
			set
			{
				actionParameters = value;
			}
		}
		#endregion getters and setters

	}
}
