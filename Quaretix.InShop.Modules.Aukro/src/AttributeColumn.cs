/*
 * Business object for one auction attribute column of a provider, together with its list of
 * selectable values. AttributeColumnAttributes is the plain record of the stored fields and the
 * primary key. AttributeColumn wraps that record: each read first calls CheckAttributes, and each
 * write stores the result of SetAttrribute. An instance is loaded by key, from object data, or by
 * provider and Aukro attribute number through the READBYPROVIDER procedure. Saving writes the
 * column first and then its options, stamped with the column's key.
 */
using System;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;

using System.Data.SqlClient;

namespace Quaretix.InShop.Modules.Aukro
{
	public class AttributeColumnAttributes : BaseAttributes
	{
		/// <summary>
		/// Int32.MinValue marks an unset key; IDCategory unset means a general attribute of every
		/// auction, otherwise the auction category (IDAuctionCategory) the attribute belongs to.
		/// </summary>
		public int IDAttributeColumn = Int32.MinValue;
		/// <summary>
		/// Provider the attribute belongs to; together with AuctionFID it selects the row that
		/// LoadByProvider reads.
		/// </summary>
		public int IDProvider = Int32.MinValue;
		/// <summary>
		/// Cislo atributu (parametru aukce) v Aukru.
		/// </summary>
		public int AuctionFID = Int32.MinValue;
		/// <summary>
		/// Holds the provider's IDAuctionCategory, not the Aukro category number; AukroConnector
		/// leaves it at Int32.MinValue when the remote category has no local match.
		/// </summary>
		public int IDCategory = Int32.MinValue;
		/// <summary>
		/// Typ editoru hodnoty (1 text, 2 cele cislo, 3 desetinne cislo, 4/5 vyber, 6 zaskrtavaci
		/// seznam, 7 prepinace, 8 textarea, 9 datum a cas, 13 datum).
		/// </summary>
		public int IDType = Int32.MinValue;
		/// <summary>
		/// String fields start empty rather than null, so they can be read without a null check
		/// until loaded data replaces them.
		/// </summary>
		public string Title = String.Empty;
		public string Description = String.Empty;
		public string Unit = String.Empty;
		public string DefaultValue = String.Empty;
		/// <summary>
		/// Vlastnost produktu v InShopu, ze ktere se hodnota atributu plni (napr. "prop_UID").
		/// </summary>
		public string InShopMapping = String.Empty;

		/// <summary>
		/// Primary-key hooks through which the base class reads and assigns IDAttributeColumn.
		/// </summary>
		public override int GetPrimaryKey() { return IDAttributeColumn; }
		public override void SetPrimaryKey(int Value) { IDAttributeColumn = Value; }
	}

	/// <summary>
	/// One auction attribute (parameter) of a provider, general or of one category, with its
	/// selectable options.
	/// </summary>
	public class AttributeColumn : BaseBusinessObject
	{
		/// <summary>
		/// Returns the typed record, so the base class works on the same object that the properties
		/// below read and write.
		/// </summary>
		protected override BaseAttributes Attributes { get { return _Attributes; } }

		/// <summary>
		/// Creates the record only when it is missing, so an existing record and any unsaved values
		/// in it are kept.
		/// </summary>
		protected override void CreateAttributes()
		{
			if (_Attributes == null) _Attributes = new AttributeColumnAttributes();
		}

		#region "-- public - attributes zapisujici se do databaze ---------------------------------------------"
		/// <summary>
		/// Read-only here; the key changes only through SetPrimaryKey.
		/// </summary>
		public int IDAttributeColumn
		{
			get { CheckAttributes("IDAttributeColumn"); return _Attributes.IDAttributeColumn; }
		}

		public int IDProvider
		{
			get { CheckAttributes("IDProvider"); return _Attributes.IDProvider; }
			// SetAttrribute receives the old and the new value, and its result is what gets
			// stored.
			set { _Attributes.IDProvider = SetAttrribute(_Attributes.IDProvider, value); }
		}

		public int AuctionFID
		{
			get { CheckAttributes("AuctionFID"); return _Attributes.AuctionFID; }
			set { _Attributes.AuctionFID = SetAttrribute(_Attributes.AuctionFID, value); }
		}

		public int IDCategory
		{
			get { CheckAttributes("IDCategory"); return _Attributes.IDCategory; }
			set { _Attributes.IDCategory = SetAttrribute(_Attributes.IDCategory, value); }
		}

		public int IDType
		{
			get { CheckAttributes("IDType"); return _Attributes.IDType; }
			set { _Attributes.IDType = SetAttrribute(_Attributes.IDType, value); }
		}

		public string Title
		{
			get { CheckAttributes("Title"); return _Attributes.Title; }
			set { _Attributes.Title = SetAttrribute(_Attributes.Title, value); }
		}

		public string Description
		{
			get { CheckAttributes("Description"); return _Attributes.Description; }
			set { _Attributes.Description = SetAttrribute(_Attributes.Description, value); }
		}

		public string Unit
		{
			get { CheckAttributes("Unit"); return _Attributes.Unit; }
			set { _Attributes.Unit = SetAttrribute(_Attributes.Unit, value); }
		}

		public string DefaultValue
		{
			get { CheckAttributes("DefaultValue"); return _Attributes.DefaultValue; }
			set { _Attributes.DefaultValue = SetAttrribute(_Attributes.DefaultValue, value); }
		}

		public string InShopMapping
		{
			get { CheckAttributes("InShopMapping"); return _Attributes.InShopMapping; }
			set { _Attributes.InShopMapping = SetAttrribute(_Attributes.InShopMapping, value); }
		}
		#endregion

		/// <summary>
		/// Field initializers run before the base constructor, so the record exists for every
		/// constructor, including the one that loads by provider.
		/// </summary>
		private AttributeColumnAttributes _Attributes = new AttributeColumnAttributes();
		/// <summary>
		/// Stays null until Options is first read; SaveAttrs saves options only if they were read.
		/// </summary>
		private AttributeAuctionAttributeOptionCollection _Options = null;

		public AttributeColumn(BusinessCore inBusinessCore) : base(inBusinessCore) { }
		public AttributeColumn(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }
		public AttributeColumn(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		/// <summary>
		/// Nacte atribut poskytovatele podle cisla atributu v Aukru; chybejici atribut vyvola
		/// EdbItmNotExists.
		/// </summary>
		public AttributeColumn(BusinessCore inBusinessCore, int IDProvider, int IDAuctionAttribute)
		{
			// This constructor passes nothing to a base constructor, so it sets the core itself;
			// LoadByProvider needs _BusinessCore for the module, the procedure and the exception.
			_BusinessCore = inBusinessCore;
			LoadByProvider(IDProvider, IDAuctionAttribute);
		}

		protected void LoadByProvider(int IDProvider, int IDAuctionAttribute)
		{
			BaseData Data = base.AssignDataToMicroCore();
			BaseModule ModuleBase = _BusinessCore.MicroCore.Bases.BaseModule;
			// READBYPROVIDER supplies both the stored procedure name and the table mapping that is
			// applied after the read.
			Quaretix.InShop.BusinessLayer.BusinessConfig.SimpleProcedure objectprocedure = GetProcedure("READBYPROVIDER");
			SqlParameter[] SQLParams = new SqlParameter[2];
			SQLParams[0] = new SqlParameter("@intIDProvider", IDProvider);
			SQLParams[1] = new SqlParameter("@intAuctionFID", IDAuctionAttribute);

			// For example, IDProvider 3 and IDAuctionAttribute 120 are sent as @intIDProvider=3
			// and @intAuctionFID=120. Any result other than FINISHED becomes an exception built
			// from that result and the module's last exception.
			RESULT_STATE interresult = ModuleBase.ReadObjectByParams(ref Data, objectprocedure.SqlName, SQLParams);
			if (interresult == RESULT_STATE.FINISHED)
			{
				// The tables are mapped before the prefix and key are taken from the data, and the
				// data is cached only after both are set.
				Data.Data.Tables = objectprocedure.MappedTables;
				_Prefix = BaseBusinessObject.GetDataPrefix(Data);
				SetPrimaryKey(Data.Data);
				SaveDataToCache(Data.Data);
			}
			else
				throw _BusinessCore.GetExceptionByResult(interresult, ModuleBase.LastException);
		}

		/// <summary>
		/// Moznosti vyberu hodnoty atributu.
		/// </summary>
		public AttributeAuctionAttributeOptionCollection Options
		{
			get
			{
				// Created on first read, with this column as owner under the name Options.
				if (_Options == null)
					_Options = new AttributeAuctionAttributeOptionCollection(_BusinessCore, "Options", this);
				return _Options;
			}
		}

		protected override void SaveAttrs(bool CheckVersion)
		{
			// The column is saved first, so IDAttributeColumn holds its key before the options are
			// stamped with it.
			base.SaveAttrs(CheckVersion);
			if (_Options != null)
			{
				// Every option receives the column key, which covers options added before the
				// column had one.
				for (int i = 0; i < _Options.Count; i++)
					_Options[i].IDAttributeColumn = IDAttributeColumn;
				_Options.SaveCollection(CheckVersion);
			}
		}
	}
}
