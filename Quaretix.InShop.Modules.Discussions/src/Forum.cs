/*
 * Represents a discussion forum as an ISObjectBase of object type ISOT. Its ballot and answer
 * settings live in a ForumAtributes instance, and its profile assignments live in a lazily created
 * ForumInProfileCollection. AddProfile links a profile that is not linked yet, Enabled checks
 * whether the active profile has such a link, and SaveAttrs writes the forum's attributes and then
 * the links, if the collection was ever created. The linked BallotDef is resolved from
 * IDBallotDefinition, and GetDiscussions builds a new admin discussions collection owned by this
 * forum.
 */
using System.Data; using System.Xml;using System.Text;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.LayoutModule;


namespace Quaretix.InShop.Modules.Discussions
{
	#region Forum
	/// <summary>
	/// Summary description for Forum.
	/// </summary>
	public class Forum: ISObjectBase
	{
		/// <summary>
		/// Object type number passed to the base constructors that create a new forum or look one
		/// up by external ID.
		/// </summary>
		public const int ISOT = 6002;

		/// <summary>
		/// 
		/// </summary>
		private ForumAtributes _Attributes = new ForumAtributes();
		/// <summary>
		/// 
		/// </summary>
		protected override BaseAttributes Attributes
		{
			get { return _Attributes; }
		}

		/// <summary>
		/// 
		/// </summary>
		public int IDForum
		{
			get { return this._Attributes.IDForum; }
		}

		#region Kontruktory
		/// <summary>
		/// 
		/// </summary>
		/// <param name="inBusinessCore"></param>
		/// <param name="PrimaryKey"></param>
		public Forum(BusinessCore inBusinessCore, int PrimaryKey): base(inBusinessCore, PrimaryKey)
		{
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="inBusinessCore"></param>
		/// <param name="inExternalID"></param>
		/// <param name="NestID"></param>
		/// <param name="InvokeErrorOnMissing"></param>
		public Forum(BusinessCore inBusinessCore, string inExternalID, int NestID, bool InvokeErrorOnMissing): base(ISOT, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing)
		{
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="inBusinessCore"></param>
		public Forum(BusinessCore inBusinessCore): base(ISOT, inBusinessCore)
		{
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="inBusinessCore"></param>
		/// <param name="Data"></param>
		/// <param name="Property"></param>
		public Forum(BusinessCore inBusinessCore, ObjectData Data, string Property): base(inBusinessCore, Data, Property)
		{
		}

		#endregion

		#region Members

		/// <summary>
		/// 
		/// </summary>
		/// <param name="profile"></param>
		public void AddProfile(Profile profile)
		{
			// A null profile is ignored, and a profile that is already linked is not added again,
			// so two calls with the same profile leave one link. The new link stays in the
			// collection until SaveAttrs saves it.
			if (profile != null)
			{
				if (!this.ForumInProfileCollection.ForumIsDefinedForProfile(profile.IDProfile))
				{
					ForumInProfile forumProfile = new ForumInProfile(this._BusinessCore);
					forumProfile.Profile = profile;
					forumProfile.Forum = this;

					this.ForumInProfileCollection.Add(forumProfile);
				}
			}
		}


		/// <summary>
		/// Property
		/// </summary>
		public int IDBallotDefinition 
		{ 
			get 
			{
				CheckAttributes("IDBallotDefinition");
				return _Attributes.IDBallotDefinition;
			} 
			set {this._Attributes.IDBallotDefinition = SetAttrribute(this._Attributes.IDBallotDefinition, value);}
		}
		/// <summary>
		/// Property
		/// </summary>
		public bool AllowBallot 
		{ 
			get 
			{
				CheckAttributes("AllowBallot");
				return _Attributes.AllowBallot;
			} 
			set {this._Attributes.AllowBallot = SetAttrribute(this._Attributes.AllowBallot, value);}
		}
		/// <summary>
		/// Property
		/// </summary>
		public string TagGroups 
		{ 
			get 
			{
				CheckAttributes("TagGroups");
				return _Attributes.TagGroups;
			} 
			set {this._Attributes.TagGroups = SetAttrribute(this._Attributes.TagGroups, value);}
		}
		/// <summary>
		/// Property
		/// </summary>
		public bool AnswerOnlyAdmin 
		{ 
			get 
			{
				CheckAttributes("AnswerOnlyAdmin");
				return _Attributes.AnswerOnlyAdmin;
			} 
			set {this._Attributes.AnswerOnlyAdmin = SetAttrribute(this._Attributes.AnswerOnlyAdmin, value);}
		}
		/// <summary>
		/// Property
		/// </summary>
		public bool Enabled
		{
			get
			{
				bool res = false;
				// Without an active profile the forum reports disabled. Otherwise a FindForProfile
				// result of -1 means there is no link, and any index from 0 up means enabled.
				if (this._BusinessCore.ActiveProfile != null)
					res = this.ForumInProfileCollection.FindForProfile(this._BusinessCore.ActiveProfile.PrimaryKey) > -1 ? true : false;
				return res;
			}
		}
		/// <summary>
		/// Property
		/// </summary>
		public bool AnswerAllowed 
		{ 
			get 
			{
				CheckAttributes("AnswerAllowed");
				return _Attributes.AnswerAllowed;
			} 
			set {this._Attributes.AnswerAllowed = SetAttrribute(this._Attributes.AnswerAllowed, value);}
		}
		#endregion

		#region Objects
		private BallotDef _BallotDef = null;
		/// <summary>
		/// 
		/// </summary>
		public BallotDef BallotDef
		{
			get {return _BallotDef = (BallotDef) GetPropertyValue("BallotDef", _BallotDef, this.IDBallotDefinition);}
			// Clearing the definition stores int.MinValue in IDBallotDefinition, matching the
			// default in ForumAtributes.
			internal set { _BallotDef = (BallotDef) SetProperty(_BallotDef, value, ref this._Attributes.IDBallotDefinition, value != null ? value.PrimaryKey:int.MinValue);}
		}
		private ForumInProfileCollection _ForumInProfileCollection = null;
		/// <summary>
		/// 
		/// </summary>
		[ExchangeAttrs(true, "Forum")]
		public ForumInProfileCollection ForumInProfileCollection
		{
			get
			{
				// The collection is created on first read with this forum as owner, so it stays
				// null until something touches it.
				if (this._ForumInProfileCollection == null)
					this._ForumInProfileCollection = new ForumInProfileCollection(this._BusinessCore, "ForumsInProfile", this);

				return this._ForumInProfileCollection;
			}
		}
		#endregion
		
		#region Method
		/// <summary>
		/// 
		/// </summary>
		/// <param name="CheckVersion"></param>
		protected override void SaveAttrs(bool CheckVersion)
		{
			base.SaveAttrs (CheckVersion);
			// The forum's own attributes are saved first and the profile links second, both with
			// the same CheckVersion flag. A collection that was never created is skipped.
			if (_ForumInProfileCollection != null)
				_ForumInProfileCollection.SaveCollection(CheckVersion);
		}


		public AdminDiscussionsCollection GetDiscussions()
		{
			// A new collection is built on each call, so two calls return distinct instances.
			return new AdminDiscussionsCollection(this._BusinessCore, "admindiscussions", this);
		}
		#endregion
	}
	#endregion // Forum
}
