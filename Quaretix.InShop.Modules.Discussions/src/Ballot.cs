/*
 * Represents one stored ballot tied to an ISObject: a vote count, a sum and ten per-mark tallies,
 * held in a private BallotAttributes instance that the base class reaches through the Attributes
 * override. Each typed getter passes its field name to CheckAttributes before reading, and each
 * setter routes the new value through SetAttrribute. The related BallotDef and ISObject are
 * resolved from their ID fields through GetPropertyValue and cached in private fields. Assigning
 * one of them writes its primary key, or int.MinValue for null, back into the attributes. One
 * constructor finds the ballot by the owning object's ID instead of its own key.
 */
using System;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.Modules.Discussions
{
	#region Ballot
	/// <summary>
	/// Summary description for Ballot.
	/// </summary>
	public class Ballot: BaseBusinessObject
	{
		/// <summary>
		/// 
		/// </summary>
		private BallotAttributes _Attributes = new BallotAttributes();
		/// <summary>
		/// 
		/// </summary>
		protected override BaseAttributes Attributes
		{
			// Hands the base class the same BallotAttributes instance that the typed properties
			// read and write, so base-class loading and saving and these properties work on one
			// set of fields.
			get { return _Attributes; }
		}

		#region Konstruktory
		/// <summary>
		/// 
		/// </summary>
		/// <param name="inBusinessCore"></param>
		/// <param name="inISObject"></param>
		public Ballot(BusinessCore inBusinessCore, ISObject inISObject): base(inBusinessCore)
		{
			// Column names and values are matched by position, so Keys and Values must keep the
			// same length and order. The value comes from inISObject, so a null argument fails
			// here with a NullReferenceException.
			String[] Keys = new String[]{"intIDISObject"};
			Object[] Values = new Object[]{inISObject.IDISObject};
			try
			{
				// When no ballot row exists for the object, EdbItmNotExists is swallowed and the
				// instance keeps the defaults of a fresh BallotAttributes: IDs at int.MinValue and
				// every counter at 0. Other exceptions still leave the constructor.
				LoadByForeignKeys(Keys, Values);
			}
			catch(EdbItmNotExists)
			{
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="inBusinessCore"></param>
		/// <param name="PrimaryKey"></param>
		public Ballot(BusinessCore inBusinessCore, int PrimaryKey): base(inBusinessCore, PrimaryKey)
		{
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="inBusinessCore"></param>
		/// <param name="Data"></param>
		/// <param name="Property"></param>
		public Ballot(BusinessCore inBusinessCore, ObjectData Data, string Property): base(inBusinessCore, Data, Property)
		{
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="inBusinessCore"></param>
		internal Ballot(BusinessCore inBusinessCore): base(inBusinessCore)
		{
		}

		#endregion
		#region Members Properties
		/// <summary>
		/// Property
		/// </summary>
		public int IDBallot { get { return _Attributes.IDBallot; } }
		/// <summary>
		/// Property
		/// </summary>
		public int IDBallotDefinition 
		{ 
			// IDBallotDefinition and IDISObject have no setter; in this class they change only
			// through the BallotDef and ISObject setters, which write the key by reference.
			get 
			{
				CheckAttributes("IDBallotDefinition");
				return _Attributes.IDBallotDefinition;
			} 
		}
		/// <summary>
		/// Property
		/// </summary>
		public int IDISObject 
		{ 
			get 
			{
				CheckAttributes("IDISObject");
				return _Attributes.IDISObject;
			} 
		}
		/// <summary>
		/// Property
		/// </summary>
		public int IDISObjectType 
		{ 
			get 
			{
				CheckAttributes("IDISObjectType");
				return _Attributes.IDISObjectType;
			}
			// Every writable property follows this shape: SetAttrribute receives the current and
			// the new value, and its result, not the raw argument, is what the field ends up
			// holding.
			set {_Attributes.IDISObjectType = SetAttrribute(_Attributes.IDISObjectType, value);}
		}
		/// <summary>
		/// Property
		/// </summary>
		public int Voices 
		{ 
			get 
			{
				CheckAttributes("Voices");
				return _Attributes.Voices;
			}
			set {_Attributes.Voices = SetAttrribute(_Attributes.Voices, value);}
		}
		/// <summary>
		/// Property
		/// </summary>
		public int Suma 
		{ 
			get 
			{
				CheckAttributes("Suma");
				return _Attributes.Suma;
			}
			set {_Attributes.Suma = SetAttrribute(_Attributes.Suma, value);}
		}
		/// <summary>
		/// Property
		/// </summary>
		public int Mark1 
		{ 
			get 
			{
				CheckAttributes("Mark1");
				return _Attributes.Mark1;
			}
			set {_Attributes.Mark1 = SetAttrribute(_Attributes.Mark1, value);}
		}
		/// <summary>
		/// Property
		/// </summary>
		public int Mark2 
		{ 
			get 
			{
				CheckAttributes("Mark2");
				return _Attributes.Mark2;
			}
			set {_Attributes.Mark2 = SetAttrribute(_Attributes.Mark2, value);}
		}
		/// <summary>
		/// Property
		/// </summary>
		public int Mark3 
		{ 
			get 
			{
				CheckAttributes("Mark3");
				return _Attributes.Mark3;
			}
			set {_Attributes.Mark3 = SetAttrribute(_Attributes.Mark3, value);}
		}
		/// <summary>
		/// Property
		/// </summary>
		public int Mark4 
		{ 
			get 
			{
				CheckAttributes("Mark4");
				return _Attributes.Mark4;
			}
			set {_Attributes.Mark4 = SetAttrribute(_Attributes.Mark4, value);}
		}
		/// <summary>
		/// Property
		/// </summary>
		public int Mark5 
		{ 
			get 
			{
				CheckAttributes("Mark5");
				return _Attributes.Mark5;
			}
			set {_Attributes.Mark5 = SetAttrribute(_Attributes.Mark5, value);}
		}
		/// <summary>
		/// Property
		/// </summary>
		public int Mark6 
		{ 
			get 
			{
				CheckAttributes("Mark6");
				return _Attributes.Mark6;
			}
			set {_Attributes.Mark6 = SetAttrribute(_Attributes.Mark6, value);}
		}
		/// <summary>
		/// Property
		/// </summary>
		public int Mark7 
		{ 
			get 
			{
				CheckAttributes("Mark7");
				return _Attributes.Mark7;
			}
			set {_Attributes.Mark7 = SetAttrribute(_Attributes.Mark7, value);}
		}
		/// <summary>
		/// Property
		/// </summary>
		public int Mark8 
		{ 
			get 
			{
				CheckAttributes("Mark8");
				return _Attributes.Mark8;
			}
			set {_Attributes.Mark8 = SetAttrribute(_Attributes.Mark8, value);}
		}
		/// <summary>
		/// Property
		/// </summary>
		public int Mark9 
		{ 
			get 
			{
				CheckAttributes("Mark9");
				return _Attributes.Mark9;
			}
			set {_Attributes.Mark9 = SetAttrribute(_Attributes.Mark9, value);}
		}
		/// <summary>
		/// Property
		/// </summary>
		public int Mark10 
		{ 
			get 
			{
				CheckAttributes("Mark10");
				return _Attributes.Mark10;
			}
			set {_Attributes.Mark10 = SetAttrribute(_Attributes.Mark10, value);}
		}
		#endregion
		#region Objects
		private BallotDef _BallotDef = null;
		/// <summary>
		/// 
		/// </summary>
		public BallotDef BallotDef
		{
			// Passes the cached object and the stored key to GetPropertyValue and keeps whatever
			// it returns in _BallotDef, so the next read hands that object back in.
			get {return _BallotDef = (BallotDef) GetPropertyValue("IDBallotDefinition", _BallotDef, IDBallotDefinition);}
			// Assigning null stores int.MinValue in IDBallotDefinition, the same value
			// BallotAttributes starts with; assigning a definition whose PrimaryKey is 12 leaves
			// IDBallotDefinition at 12.
			set {_BallotDef = (BallotDef) SetProperty(_BallotDef, value, ref _Attributes.IDBallotDefinition, value != null ? value.PrimaryKey:int.MinValue);}
		}
		private ISObject _ISObject = null;
		/// <summary>
		/// 
		/// </summary>
		public ISObject ISObject
		{
			get {return _ISObject = (ISObject) GetPropertyValue("ISObject", _ISObject, IDISObject);}
			// Same pattern as BallotDef, keeping IDISObject in step with the assigned object, or
			// at int.MinValue when it is cleared.
			set {_ISObject = (ISObject) SetProperty(_ISObject, value, ref _Attributes.IDISObject, value != null ? value.PrimaryKey : int.MinValue);}
		}
		private BallotCollection _BallotCollection = null;
		/// <summary>
		/// Kolekce
		/// </summary>
		public BallotCollection BallotCollection
		{
			get
			{
				return this._BallotCollection;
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
		}
		#endregion
	}
	#endregion //Ballot
}
