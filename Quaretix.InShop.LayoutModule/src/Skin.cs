/*
 * Represents a skin business object that links a template set and a schema, each with a default,
 * and exposes the skin usage conditions of the active profile. Numeric IDs live in a
 * SkinAttributes instance. The matching object properties load through GetPropertyValue with that
 * ID and cache the result. Setting an object passes the ID field by ref to SetProperty, which is
 * given the object and its ID together. The two condition collections are built lazily on first
 * read and reused for the life of the Skin.
 */
using System.Web.UI;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.LayoutModule
{
	public class Skin : ISObjectBase
	{
		/// <summary>
		/// Cached related objects, each paired with an ID field in _Attributes that the property
		/// setters update through the same SetProperty call.
		/// </summary>
		private TemplateSet _TemplateSet = null;
		private Schema      _Schema      = null;
		private TemplateSet _DefaultTemplateSet = null;
		private Schema      _DefaultSchema      = null;

		/// <summary>
		/// Both start null and are created on first access to their property, then kept.
		/// </summary>
		private SkinUsageConditionCollection _AllSkinUsageConditions      = null;
		private SkinUsageConditionCollection _SelectedSkinUsageConditions = null;

		/// <summary>
		/// Holds the raw attribute values, and the Attributes override hands this instance to the
		/// base class.
		/// </summary>
		private SkinAttributes _Attributes = new SkinAttributes();
		#region Constructors
		public Skin(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore,PrimaryKey) {}
		public Skin(BusinessCore inBusinessCore, string inExternalID, int NestID, bool InvokeErrorOnMissing) : base(5001, inBusinessCore,inExternalID,NestID,InvokeErrorOnMissing) {}
		public Skin(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore,Data,Property) {}
		public Skin(BusinessCore inBusinessCore) : base(5001,inBusinessCore) {}
		#endregion

		#region Properties
		protected override BaseAttributes Attributes
		{
			get {return this._Attributes;}
		}
		public int IDSkin
		{
			get
			{
				this.CheckAttributes("IDSkin");
				return this._Attributes.IDSkin;
			}
		}

		public string Name
		{
			get
			{
				// Name is not part of _Attributes; it reads and writes the TextID of the
				// underlying ISObject.
				return this.ISObject.TextID;
			}
			set
			{
				this.ISObject.TextID = value;
			}
		}
		public int IDTemplateSet
		{
			get
			{
				this.CheckAttributes("IDTemplateSet");
				return this._Attributes.IDTemplateSet;
			}
			set
			{
				// Writes go through SetAttrribute, and its return value becomes the stored ID.
				this._Attributes.IDTemplateSet = base.SetAttrribute(this._Attributes.IDTemplateSet,value);
			}
		}
		public int IDSchema
		{
			get
			{
				this.CheckAttributes("IDSchema");
				return this._Attributes.IDSchema;
			}
			set
			{
				this._Attributes.IDSchema = base.SetAttrribute(this._Attributes.IDSchema,value);
			}
		}
		public int IDDefaultTemplateSet
		{
			get
			{
				this.CheckAttributes("IDDefaultTemplateSet");
				return this._Attributes.IDDefaultTemplateSet;
			}
			set
			{
				this._Attributes.IDDefaultTemplateSet = base.SetAttrribute(this._Attributes.IDDefaultTemplateSet, value);
			}
		}
		public int IDDefaultSchema
		{
			get
			{
				this.CheckAttributes("IDDefaultSchema");
				return this._Attributes.IDDefaultSchema;
			}
			set
			{
				this._Attributes.IDDefaultSchema = base.SetAttrribute(this._Attributes.IDDefaultSchema,value);
			}
		}

		public TemplateSet TemplateSet
		{
			set
			{
				// When value is null the ID passed is int.MinValue, so clearing the object also
				// hands SetProperty a no-object ID rather than the previous one.
				this._TemplateSet = (TemplateSet)base.SetProperty(this._TemplateSet,value,ref this._Attributes.IDTemplateSet,value != null ? value.IDTemplateSet : int.MinValue);
			}
			get
			{
				// The getter passes the current IDTemplateSet, which first runs CheckAttributes,
				// and stores whatever GetPropertyValue returns back into the cache field.
				return this._TemplateSet = (TemplateSet)this.GetPropertyValue("TemplateSet",this._TemplateSet,this.IDTemplateSet);
			}
		}
		public Schema Schema
		{
			set
			{
				this._Schema = (Schema)base.SetProperty(this._Schema,value,ref this._Attributes.IDSchema, value != null ? value.IDSchema : int.MinValue);
			}
			get
			{
				return this._Schema = (Schema)this.GetPropertyValue("Schema",this._Schema,this.IDSchema);
			}
		}
		public TemplateSet DefaultTemplateSet
		{
			set
			{
				// The default template set is keyed by the same IDTemplateSet value as
				// TemplateSet, only into a different attribute field.
				this._DefaultTemplateSet = (TemplateSet)base.SetProperty(this._DefaultTemplateSet, value, ref this._Attributes.IDDefaultTemplateSet, value != null ? value.IDTemplateSet : int.MinValue);
			}
			get
			{
				return this._DefaultTemplateSet = (TemplateSet)this.GetPropertyValue("DefaultTemplateSet", this._DefaultTemplateSet,this.IDDefaultTemplateSet);
			}
		}
		public Schema DefaultSchema
		{
			set
			{
				this._DefaultSchema = (Schema)base.SetProperty(this._DefaultSchema,value,ref this._Attributes.IDDefaultSchema, value != null ? value.IDSchema : int.MinValue);
			}
			get
			{
				return this._DefaultSchema = (Schema)this.GetPropertyValue("DefaultSchema", this._DefaultSchema,this.IDDefaultSchema);
			}
		}
		public SkinUsageConditionCollection AllSkinUsageConditions
		{
			get
			{
				// No filter is added here, so this collection is not narrowed to this skin's ID,
				// unlike SelectedSkinUsageConditions below.
				if (this._AllSkinUsageConditions == null)
					this._AllSkinUsageConditions = new SkinUsageConditionCollection(this._BusinessCore,"SkinUsageConditionCollection", (Profile)this._BusinessCore.ActiveProfile);
				return this._AllSkinUsageConditions;
			}
		}

		public SkinUsageConditionCollection SelectedSkinUsageConditions
		{
			get
			{
				if (this._SelectedSkinUsageConditions == null)
				{
					this._SelectedSkinUsageConditions = new SkinUsageConditionCollection(this._BusinessCore,"SkinUsageConditionCollection", (Profile)this._BusinessCore.ActiveProfile);
					// The filter uses this skin's IDSkin, so each Skin instance returns its own
					// conditions.
					WhereFilterValue wFV  = ((FilterBindOperator)this._SelectedSkinUsageConditions.DynamicSql.FilterRoot).AddFilterValue(this._BusinessCore.Config.GetConstraint("SkinID"));
					// IDSkin is read only when the collection is first built, so the filter keeps
					// that value for as long as this Skin instance reuses the collection.
					wFV.Value           = this.IDSkin;
					wFV.CompareOperator = EnumCompareOperator.ISEQUAL;
				}
				return this._SelectedSkinUsageConditions;
			}
		}

		#endregion

		/// <summary>
		/// True when a usage condition of the given profile points at this skin.
		/// </summary>
		public bool IsInProfile(Profile profile)
		{
			// A null profile throws here. The scan stops at the first condition whose IDSkin
			// matches, and an empty condition list returns false.
			foreach (SkinUsageCondition condition in profile.AllSkinUsageConditions)
				if (condition.IDSkin == this.IDSkin)
					return true;
			return false;
		}
	}
}
