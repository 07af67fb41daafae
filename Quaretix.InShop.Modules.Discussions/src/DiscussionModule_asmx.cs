/*
 * Declares the module's page tags and two reCAPTCHA data holders. Each tag class derives from an
 * InShop provider base and adds only settings or fixed names, such as the item tag and the action
 * a discussion list reports. ToolboxData gives the markup each tag emits when dropped onto a page
 * in a designer.
 */
using System;
using System.Web;
using System.Data.SqlClient;

using System.Security.Cryptography;


using Quaretix.InShop;
using Quaretix.InShop.BusinessLayer;
using System.Xml.Xsl;

namespace Quaretix.InShop.Modules.Discussions
{
	// BUSSINESS LAYER
	public class RecaptchaResult
	{
		/// <summary>
		/// A result starts as false with an empty error code until a verification outcome is filled
		/// in.
		/// </summary>
		public bool result = false;
		public string errCode = String.Empty;
	}
	public class RecaptchaParameters
	{
		public string challenge;
		public string response;
		public string clientIP;
		public string privateKey;
	}
	#region tag providers

	[System.Web.UI.ToolboxData("<{0}:GetDiscussions runat=server></{0}:GetDiscussions>")]
	public class GetDiscussions : InshopBaseSubCollectionProvider
	{
		/// <summary>
		/// Defaults to 32766 items per page unless the page sets PageSize.
		/// </summary>
		int _PageSize = 32766;
		/// <summary>
		/// Defaults to true, so only allowed records are returned unless a page turns it off.
		/// </summary>
		bool _OnlyAllowed = true;
		private String _Descending;

		/// <summary>
		/// Nastavuje se velikost jedne stranky.
		/// </summary>
		public override int PageSize
		{
			get { return _PageSize; }
			set { _PageSize = value; }
		}
		
		public override String CollectionItem
		{
			get { return "GetDiscItem"; }
		}

		public override String CollectionAction
		{
			get { return "DoChangeLevel"; }
		}
		
		/// <summary>
		/// Vraci se pouze povolene zaznamy
		/// </summary>
		public bool OnlyAllowed
		{
			get { return _OnlyAllowed; }
			set { _OnlyAllowed = value; }
		}

		public String Descending
		{
			get { return _Descending; }
			set { _Descending = value; }
		}
	}
	
	[System.Web.UI.ToolboxData("<{0}:GetAdminDiscussions runat=server></{0}:GetAdminDiscussions>")]
	public class GetAdminDiscussions : GetDiscussions
	{
		/// <summary>
		/// Returns the same item tag and action names as GetDiscussions, so the admin tag differs
		/// in its markup name only.
		/// </summary>
		public override String CollectionItem
		{
			get { return "GetDiscItem"; }
		}

		public override String CollectionAction
		{
			get { return "DoChangeLevel"; }
		}
	}
	
	[System.Web.UI.ToolboxData("<{0}:GetDiscItem runat=server />")]
	public class GetDiscItem :  InshopBaseCollectionItemProvider
	{
		private String _Format = "html";

		public override string ParentCollectionType
		{
			// Forwards both accessors to the base implementation unchanged.
			get	{return base.ParentCollectionType;}
			set {base.ParentCollectionType = value;}
		}

		public String Format
		{
			get { return _Format; }
			set { _Format = value; }
		}
	}

	[System.Web.UI.ToolboxData("<{0}:GetDiscAdminSettings runat=server />")]
	public class GetDiscAdminSettings :  InShopBaseTagProvider
	{}
	
	[System.Web.UI.ToolboxData("<{0}:GetDiscForum runat=server />")]
	public class GetDiscForum : InShopBaseTagProvider
	{}

	[System.Web.UI.ToolboxData("<{0}:GetBallot runat=server />")]
	public class GetBallot : InShopBaseTagProvider
	{}
    
    /// <summary>
    /// Holds only a public key property; unlike the other tag classes it carries no ToolboxData
    /// attribute.
    /// </summary>
    public class GoogleRecaptcha : InShopBaseTagProvider
	{
        private string _PublicKey;
        public string PublicKey
        {
            get {return _PublicKey;}
            set {_PublicKey = value;}
        }
	}

	#endregion

}
