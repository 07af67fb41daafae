/*
 * Holds one language's texts for a poll: a title, a question and up to ten answers, tied to a poll
 * ID and a language ID. A typed collection class wraps lists of these objects. The serializable
 * attributes class carries the raw values, and the business object exposes them through
 * CheckAttributes and SetAttrribute. The internal constructor either loads the row by both foreign
 * keys or prepares a new one. SaveAttrs fills in the poll ID just before the base save runs.
 */
using System;
using System.Reflection;

using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.Modules.Enquiry
{
	public class EnquiryLangAttrsCollection : BasicCollection
	{
		public EnquiryLangAttrsCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
			: base(inpBussinessCore, inpName, Owner) { }

		public EnquiryLangAttrsCollection(BusinessCore inpBussinessCore, string inpName)
			: base(inpBussinessCore, inpName) { }

		public EnquiryLangAttrsCollection(BasicCollection inParentCollection)
			: base(inParentCollection) { }

		/// <summary>
		/// Hides the base indexer with `new` and casts whatever GetObject returns, so an element of
		/// another type makes the cast throw InvalidCastException.
		/// </summary>
		public new EnquiryLangAttrs this[int index] { get { return (EnquiryLangAttrs)GetObject(index); } }
	}

	/// <summary>
	/// Plain serializable value holder; ints start at int.MinValue, which marks an ID not yet set,
	/// and strings start empty rather than null.
	/// </summary>
	[Serializable]
	public class EnquiryLangAttrsAttributes : BaseAttributes
	{
		/// <summary>
		/// Serves as the primary key through GetPrimaryKey and SetPrimaryKey below.
		/// </summary>
		public int IDEnquiryLangAttrs = int.MinValue;
		public int IDEnquiry = int.MinValue;
		public int IDLanguage = int.MinValue;
		public string Title = string.Empty;
		public string Question = string.Empty;
		public string Answer1 = string.Empty;
		public string Answer2 = string.Empty;
		public string Answer3 = string.Empty;
		public string Answer4 = string.Empty;
		public string Answer5 = string.Empty;
		public string Answer6 = string.Empty;
		public string Answer7 = string.Empty;
		public string Answer8 = string.Empty;
		public string Answer9 = string.Empty;
		public string Answer10 = string.Empty;

		public override int GetPrimaryKey() { return IDEnquiryLangAttrs; }
		public override void SetPrimaryKey(int Value) { IDEnquiryLangAttrs = Value; }
	}

	public class EnquiryLangAttrs : BaseBusinessObject
	{
		/// <summary>
		/// The object's only data store; the Attributes override hands this same instance to the
		/// base class.
		/// </summary>
		private EnquiryLangAttrsAttributes _Attributes = new EnquiryLangAttrsAttributes();
		#region Protected Members

		protected override BaseAttributes Attributes { get { return _Attributes; } }
		#endregion
		#region Attributes Presentation

		/// <summary>
		/// Each property passes its own name to CheckAttributes before reading, and on write stores
		/// whatever SetAttrribute returns instead of the raw value.
		/// </summary>
		public int IDEnquiryLangAttrs
		{
			get { CheckAttributes("IDEnquiryLangAttrs"); return _Attributes.IDEnquiryLangAttrs; }
			set { _Attributes.IDEnquiryLangAttrs = SetAttrribute(_Attributes.IDEnquiryLangAttrs, value); }
		}
		public int IDEnquiry
		{
			get { CheckAttributes("IDEnquiry"); return _Attributes.IDEnquiry; }
			set { _Attributes.IDEnquiry = SetAttrribute(_Attributes.IDEnquiry, value); }
		}
		public int IDLanguage
		{
			get { CheckAttributes("IDLanguage"); return _Attributes.IDLanguage; }
			set { _Attributes.IDLanguage = SetAttrribute(_Attributes.IDLanguage, value); }
		}
		public string Title
		{
			get { CheckAttributes("Title"); return _Attributes.Title; }
			set { _Attributes.Title = SetAttrribute(_Attributes.Title, value); }
		}
		public string Question
		{
			get { CheckAttributes("Question"); return _Attributes.Question; }
			set { _Attributes.Question = SetAttrribute(_Attributes.Question, value); }
		}
		public string Answer1
		{
			get { CheckAttributes("Answer1"); return _Attributes.Answer1; }
			set { _Attributes.Answer1 = SetAttrribute(_Attributes.Answer1, value); }
		}
		public string Answer2
		{
			get { CheckAttributes("Answer2"); return _Attributes.Answer2; }
			set { _Attributes.Answer2 = SetAttrribute(_Attributes.Answer2, value); }
		}
		public string Answer3
		{
			get { CheckAttributes("Answer3"); return _Attributes.Answer3; }
			set { _Attributes.Answer3 = SetAttrribute(_Attributes.Answer3, value); }
		}
		public string Answer4
		{
			get { CheckAttributes("Answer4"); return _Attributes.Answer4; }
			set { _Attributes.Answer4 = SetAttrribute(_Attributes.Answer4, value); }
		}
		public string Answer5
		{
			get { CheckAttributes("Answer5"); return _Attributes.Answer5; }
			set { _Attributes.Answer5 = SetAttrribute(_Attributes.Answer5, value); }
		}
		public string Answer6
		{
			get { CheckAttributes("Answer6"); return _Attributes.Answer6; }
			set { _Attributes.Answer6 = SetAttrribute(_Attributes.Answer6, value); }
		}
		public string Answer7
		{
			get { CheckAttributes("Answer7"); return _Attributes.Answer7; }
			set { _Attributes.Answer7 = SetAttrribute(_Attributes.Answer7, value); }
		}
		public string Answer8
		{
			get { CheckAttributes("Answer8"); return _Attributes.Answer8; }
			set { _Attributes.Answer8 = SetAttrribute(_Attributes.Answer8, value); }
		}
		public string Answer9
		{
			get { CheckAttributes("Answer9"); return _Attributes.Answer9; }
			set { _Attributes.Answer9 = SetAttrribute(_Attributes.Answer9, value); }
		}
		public string Answer10
		{
			get { CheckAttributes("Answer10"); return _Attributes.Answer10; }
			set { _Attributes.Answer10 = SetAttrribute(_Attributes.Answer10, value); }
		}
		#endregion
        #region Business Property
        /// <summary>
        /// Cached parent objects; each getter passes the cache and the matching ID to
        /// GetPropertyValue and stores the result back into the cache.
        /// </summary>
        private Enquiry _Enquiry = null;
        private Language _Language = null;
        #endregion
        #region Business Property Presentation
        public Enquiry Enquiry
		{
            get { return _Enquiry = (Enquiry)GetPropertyValue("Enquiry", _Enquiry, IDEnquiry); }
			// The assignment only takes effect while IDEnquiry is still int.MinValue; once an ID
			// is present the setter does nothing. A null value passes int.MinValue as the new ID.
			set { if (_Attributes.IDEnquiry==int.MinValue) _Enquiry = (Enquiry)SetProperty(_Enquiry, value, ref _Attributes.IDEnquiry, value!=null ? value.IDEnquiry : int.MinValue); }
		}
		public Language Language
		{
            get { return _Language = (Language)GetPropertyValue("Language", _Language, IDLanguage); }
			// Same guard as the Enquiry setter: a language can only be attached while IDLanguage
			// is still int.MinValue.
			set { if (_Attributes.IDLanguage==int.MinValue) _Language = (Language)SetProperty(_Language, value, ref _Attributes.IDLanguage, value!=null ? value.IDLanguage : int.MinValue); }
		}
		#endregion
		#region protected methods & functions

		/// <summary>
		/// The module comes from the business core's MicroCore bases rather than from anything
		/// specific to this type.
		/// </summary>
		protected override BaseModule Get_Module() { return _BusinessCore.MicroCore.Bases.BaseModule; }
		protected override void SaveAttrs(bool CheckVersion)
		{
			// A row made for a poll not saved yet copied no ID (CreateNew); the poll's own save,
			// which comes first, has given it one.
			if (_Attributes.IDEnquiry == int.MinValue && _Enquiry != null) _Attributes.IDEnquiry = _Enquiry.IDEnquiry;
			base.SaveAttrs (CheckVersion);
		}
		#endregion

		#region Constructors
		public EnquiryLangAttrs(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }
		public EnquiryLangAttrs(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }
		public EnquiryLangAttrs(BusinessCore inBusinessCore) : base(inBusinessCore) { }
		public EnquiryLangAttrs(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects)
			: base(inBusinessCore, propertyInfos, KeyObjects) { }
		public EnquiryLangAttrs(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, object[] KeyObjects)
			: base(inBusinessCore, propertyInfos, KeyObjects) { }
		/// <summary>
		/// Either parent being null throws ENullObject. When both IDs are set, the row is looked up
		/// by foreign keys; if EdbItmNotExists is raised, a new row is prepared when allowed, and
		/// otherwise the exception is thrown again. If either ID is int.MinValue no lookup is
		/// possible, so the object is created or EObjectNotInserted is thrown. For example,
		/// IDEnquiry 5 with IDLanguage int.MinValue and false throws EObjectNotInserted.
		/// </summary>
		internal EnquiryLangAttrs(BusinessCore inBusinessCore, Enquiry inEnquiry, Language inLanguage, Boolean CreateNewIfNotExists) : base(inBusinessCore)
		{
			if (inEnquiry==null || inLanguage==null) throw new ENullObject();
			if (inEnquiry.IDEnquiry!=int.MinValue && inLanguage.IDLanguage!=int.MinValue)
			{
				// Names and values pair by position, language first and then poll, so both arrays
				// must keep the same order.
				string[] keynames = new string[]{"intIDLanguage", "intIDEnquiry"};
				object[] keyvalues = new object[]{inLanguage.IDLanguage, inEnquiry.IDEnquiry};
				
				try { LoadByForeignKeys(keynames, keyvalues); }
				catch (EdbItmNotExists e) { if (CreateNewIfNotExists) CreateNew(inEnquiry, inLanguage); else throw e; }
			}
			else if (CreateNewIfNotExists) CreateNew(inEnquiry, inLanguage); else throw new EObjectNotInserted();
		}
		/// <summary>
		/// Links both parents and copies their IDs, which may still be int.MinValue (an unsaved poll's
		/// ID is taken when the row is saved). It then marks the object for insert; nothing is
		/// written until it is saved.
		/// </summary>
		private void CreateNew(Enquiry inEnquiry, Language inLanguage)
		{
			_Language = inLanguage;
			_Enquiry = inEnquiry;
			_Attributes.IDLanguage = inLanguage.IDLanguage;
			_Attributes.IDEnquiry = inEnquiry.IDEnquiry;
			_SaveState = EnumSaveState.INSERTED;
		}
		#endregion
	}
}
