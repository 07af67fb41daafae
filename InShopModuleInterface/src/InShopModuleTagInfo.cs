using System;
using System.Collections.Generic;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Description of tags that are recognized by the module.
	/// </summary>
	public class InShopModuleTagInfo : IInShopModuleTagInfo
	{
		private string tagName;
		private string tagDescription;
		private InShopModuleTagType tagType;
		private List<InShopModuleTagInfoParam> tagParameters;
		private InShopModulePrecompilableType precompilableType;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public InShopModuleTagInfo()
		{
			// Every constructor creates an empty parameter list so TagParameters is never null
			// unless it is set to null.
			tagParameters = new List<InShopModuleTagInfoParam>();
		}
		/// <summary>
		/// Overriden constructor - Precompilable type defaults to NotPrecompilable.
		/// </summary>
		public InShopModuleTagInfo(String tagName, String tagDescription, InShopModuleTagType tagType)
		{
			// This constructor always sets NotPrecompilable, which is also the enum default only
			// if that member is the first one.
			tagParameters = new List<InShopModuleTagInfoParam>();
			this.tagName = tagName;
			this.tagDescription = tagDescription;
			this.tagType = tagType;
			this.precompilableType = InShopModulePrecompilableType.NotPrecompilable;
		}
		/// <summary>
		/// Overriden constructor.
		/// </summary>
		public InShopModuleTagInfo(String tagName, String tagDescription, InShopModuleTagType tagType, InShopModulePrecompilableType precompType)
		{
			tagParameters = new List<InShopModuleTagInfoParam>();
			this.tagName = tagName;
			this.tagDescription = tagDescription;
			this.tagType = tagType;
			this.precompilableType = precompType;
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
		/// <summary>
		/// The setter replaces the whole list reference, and null is accepted.
		/// </summary>
		public List<InShopModuleTagInfoParam> TagParameters
		{
			get
			{
				return tagParameters;
			}
			set
			{
				tagParameters = value;
			}
		}
		public InShopModuleTagType TagType
		{
			get
			{
				return tagType;
			}
			set
			{
				tagType = value;
			}
		}

		/// <summary>
		/// Type of precompilation:
		/// NotPrecompilable - cannot be precompiled
		/// CannotRecompile - can be precompiled, but should be inside of a modulepanel
		/// CanRecompile - can be precompiled
		/// </summary>
		public InShopModulePrecompilableType PrecompilableType
		{
			// NotPrecompilable means the tag cannot be precompiled. CannotRecompile means it can
			// be precompiled but must sit inside a modulepanel. CanRecompile means it can be
			// precompiled freely.
			get
			{
				return this.precompilableType;
			}
			set
			{
				this.precompilableType = value;
			}
		}
		#endregion getters and setters
	}
}
