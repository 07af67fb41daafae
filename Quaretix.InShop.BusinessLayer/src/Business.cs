/*
 * Models store discounts, the rights holders (roles and accounts) they are assigned to,
 * per-delivery-method name/value rows, a product stock-state patch and two coupled-product
 * collections filtered by significance. Discount and RightsHolder are linked through
 * DiscountForRightsHolder rows: Discount.AddDiscountToCustomer and AddDiscountToGuest add the link
 * on the holder's side via RightsHolder.AddDiscount and keep the same link in the discount's own
 * collection. Saving runs in both directions: Discount.SaveAttrs saves the cached customer role or
 * guest account, and RightsHolder.SaveAttrs saves changed discounts with SaveOnlyDiscount set so
 * that pass does not save the role or account again. Each business object keeps its column values
 * in a separate attributes object that the base class reads and writes.
 */
#pragma warning disable 1591

using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Principal;
using System.Security.Cryptography;
using System.Net.Mail;

using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Catalogue;
using Quaretix.InShop.MicroCore.Users;
using Quaretix.InShop.MicroCore.Users.Rights;
using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.MicroCore.Catalogue.Prices;

using Quaretix.InShop.DatabaseLayer;

using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.Exceptions;

using Quaretix.InShop.BusinessLayer.DynSql;


namespace Quaretix.InShop.BusinessLayer
{
	#region Section 0.1
	/// <summary>
	/// Discount keeps its column values in a DiscountAttributes instance and exposes them through
	/// checked properties, plus lazily built collections of the rights holders it is assigned to.
	/// It also knows how to attach itself to the customer role or the guest account.
	/// </summary>
	public class Discount : ISObjectBase
	{
		#region iDiscount
		/// <summary>
		/// 'read-only' vnitrni identifikator slevy
		/// </summary>
		public int IDDiscount
		{
			get
			{
				// Unlike the other getters, this one skips CheckAttributes and has no setter.
				return _Attributes.IDDiscount;
			}
		}
		#endregion
		#region DiscountType
		/// <summary>
		/// Typ slevy (sleva na produkty/hodnotu objednavky/doba postovneho)
		/// </summary>
		public short DiscountType
		{
			get
			{
				// Every getter here calls CheckAttributes with its own property name before
				// reading, and every setter stores whatever SetAttrribute returns for the old and
				// new value; new attributes should follow the same pattern.
				CheckAttributes("DiscountType");
				return _Attributes.DiscountType;
			}

			set
			{
				_Attributes.DiscountType = SetAttrribute(_Attributes.DiscountType, value);
			}
		}
		#endregion
		#region Value
		/// <summary>
		/// Vyse slevy bez DPH
		/// </summary>
		public double Value
		{
			get
			{
				CheckAttributes("Value");
				return _Attributes.Value;
			}

			set
			{
				_Attributes.Value = SetAttrribute(_Attributes.Value, value);
			}
		}
		#endregion
		#region ValueWithVat
		/// <summary>
		/// Vyse slevy s DPH
		/// </summary>
		public double ValueWithVat
		{
			get
			{
				CheckAttributes("ValueWithVat");
				return _Attributes.ValueWithVat;
			}

			set
			{
				_Attributes.ValueWithVat = SetAttrribute(_Attributes.ValueWithVat, value);
			}
		}
		#endregion
		#region IsAbsolute
		/// <summary>
		/// true... jedna se o slevu v Kcs, false... jedna se o slevu v %
		/// </summary>
		public bool IsAbsolute
		{
			get
			{
				CheckAttributes("IsAbsolute");
				return _Attributes.IsAbsolute;
			}

			set
			{
				_Attributes.IsAbsolute = SetAttrribute(_Attributes.IsAbsolute, value);
			}
		}
		#endregion
		#region ValidSince
		/// <summary>
		/// Datum, od ktereho muze byt sleva pouzita
		/// </summary>
		public DateTime ValidSince
		{
			get
			{
				CheckAttributes("ValidSince");
				return _Attributes.ValidSince;
			}

			set
			{
				_Attributes.ValidSince = SetAttrribute(_Attributes.ValidSince, value);
			}
		}
		#endregion
		#region ValidThru
		/// <summary>
		/// Datum, do ktereho muze byt slevy pouzita
		/// </summary>
		public DateTime ValidThru
		{
			get
			{
				CheckAttributes("ValidThru");
				return _Attributes.ValidThru;
			}

			set
			{
				_Attributes.ValidThru = SetAttrribute(_Attributes.ValidThru, value);
			}
		}
		#endregion

		/// <summary>
		/// Je soucasni datum v intervalu uvedeny v slevar ValidSince a ValidThru?
		/// </summary>
		/// <returns></returns>
		public bool IsValidDiscount()
		{
			// Each bound is open when it holds DATETIME_NULL_VALUE. ValidSince is compared by date against the current
			// moment, so a discount starting today already counts as valid.
			return (ValidSince == DBEngine.DATETIME_NULL_VALUE || ValidSince.Date < DateTime.Now)
				&& (ValidThru.Date == DBEngine.DATETIME_NULL_VALUE || ValidThru >= DateTime.Now.Date);
		}


		#region MinimumAmount
		/// <summary>
		/// Minimalni hodnota Množství ve tri nasobku objednavky
		/// </summary>
		public double MinimumAmount
		{
			get
			{
				CheckAttributes("MinimumAmount");
				return _Attributes.MinimumAmount;
			}

			set
			{
				_Attributes.MinimumAmount = SetAttrribute(_Attributes.MinimumAmount, value);
			}
		}
		#endregion
		#region MaximumAmount
		/// <summary>
		/// Maximalni hodnota Množství ve tri nasobku objednavky
		/// </summary>
		public double MaximumAmount
		{
			get
			{
				CheckAttributes("MaximumAmount");
				return _Attributes.MaximumAmount;
			}

			set
			{
				_Attributes.MaximumAmount = SetAttrribute(_Attributes.MaximumAmount, value);
			}
		}
		#endregion
		#region MinimumPrice
		/// <summary>
		/// Minimalni hodnota Ceny ve tri nasobku objednavky
		/// </summary>
		public double MinimumPrice
		{
			get
			{
				CheckAttributes("MinimumPrice");
				return _Attributes.MinimumPrice;
			}

			set
			{
				_Attributes.MinimumPrice = SetAttrribute(_Attributes.MinimumPrice, value);
			}
		}
		#endregion
		#region MaximumPrice
		/// <summary>
		/// Maximalni hodnota Ceny ve tri nasobku objednavky
		/// </summary>
		public double MaximumPrice
		{
			get
			{
				CheckAttributes("MaximumPrice");
				return _Attributes.MaximumPrice;
			}

			set
			{
				_Attributes.MaximumPrice = SetAttrribute(_Attributes.MaximumPrice, value);
			}
		}
		#endregion
		#region AmountDiscountApplicationRule
		/// <summary>
		/// Pravidlo pro pouziti slevy (0 - pouzij prvni nalezenou, 1 - pouzij nejvyssi)
		/// </summary>
		public short AmountDiscountApplicationRule
		{
			get
			{
				CheckAttributes("AmountDiscountApplicationRule");
				return _Attributes.AmountDiscountApplicationRule;
			}

			set
			{
				_Attributes.AmountDiscountApplicationRule = SetAttrribute(_Attributes.AmountDiscountApplicationRule, value);
			}
		}
		#endregion

		#region IDLevel
		/// <summary>
		/// Id Levelu
		/// </summary> 
		public int IDLevel
		{
			get
			{
				CheckAttributes("IDLevel");
				return _Attributes.IDLevel;
			}

			set
			{
				_Attributes.IDLevel = SetAttrribute(_Attributes.IDLevel, value);
			}
		}
		#endregion
		#region Level
		/// <summary>
		/// Levelu, pro ktery je obchodni podminka
		/// </summary> 
		public Level Level
		{
			get
			{
				// GetPropertyValue is given the cached object and the current IDLevel, and its
				// result is put back into the cache, so the object is resolved only through this
				// path.
				return _Level = (Level)GetPropertyValue("Level", _Level, IDLevel);
			}

			set
			{
				// SetProperty also writes IDLevel through the ref argument; a null level stores
				// Int32.MinValue there, so the ID and the cached object stay in step.
				_Level = (Level)SetProperty(_Level, value, ref _Attributes.IDLevel, value != null ? value.IDLevel : Int32.MinValue);
			}
		}
		#endregion

		#region DiscountForAccounts
		/// <summary>
		/// Kolekce pouzivatelu, ktery maju pridelenu danou slevu
		/// </summary>
		public DiscountForAccountCollection related_DiscountForAccounts
		{
			get
			{
				return _DiscountForAccounts;
			}
		}
		#endregion
		#region DiscountForAccountGroups
		/// <summary>
		/// Kolekce skupin pouzivatelu, ktere maju pridelenu danou slevu
		/// </summary>
		DiscountForAccountGroupCollection related_DiscountForAccountGroups
		{
			get
			{
				return _DiscountForAccountGroups;
			}
		}
		#endregion

		#region ProductInDiscounts
		/// <summary>
		/// Kolekce Produktu, ktere maji sleve nastaveny pouzitelny
		/// </summary>
		ProductInDiscountCollection related_ProductInDiscounts
		{
			get
			{
				return _ProductInDiscounts;
			}
		}
		#endregion

		#region DiscountForRightsHolder
		/// <summary>
		/// Skupiny 
		/// </summary>
		public DiscountForRightsHolderCollection DiscountsForRightsHolder
		{
			get
			{
				// Built on first access and reused afterwards; the collection is bound to this
				// discount as its owner.
				if (_DiscountsForRightsHolder == null)
				{
					_DiscountsForRightsHolder = new DiscountForRightsHolderCollectionForRH(this._BusinessCore,
						"DiscountsForRightsHolder", this);
				}
				return _DiscountsForRightsHolder;
			}
		}

		public bool IsForCustomerRole()
		{
			// True when any link in DiscountsForRightsHolder points at the customer role's rights
			// holder; an empty collection gives false.
			Role roleCustomer = _BusinessCore.GetRole(EnumRole.CUSTOMER);

			for (int i = 0; i < DiscountsForRightsHolder.Count; i++)
			{
				if (DiscountsForRightsHolder[i].IDRightsHolder == roleCustomer.IDRightsHolder)
					return true;
			}
			return false;
		}

		public bool IsForGuest()
		{
			// The guest account is looked up by name on every call, and its rights-holder ID is
			// matched against each link in turn.
			Account guest = _BusinessCore.GetAccount("GUEST");

			for (int i = 0; i < DiscountsForRightsHolder.Count; i++)
			{
				if (DiscountsForRightsHolder[i].IDRightsHolder == guest.IDRightsHolder)
					return true;
			}
			return false;
		}

		public bool GuestDiscount
		{
			get
			{
				return IsForGuest();
			}
			set
			{
				// Only true has an effect: it adds the guest link if it is missing. Assigning
				// false does not remove an existing link.
				if (value)
					AddDiscountToGuest();
			}
		}

		public bool CustomerDiscount
		{
			get
			{
				return IsForCustomerRole();
			}
			set
			{
				// Only true adds the customer link; false leaves any existing link in place.
				if (value)
					AddDiscountToCustomer();
			}
		}

		public void AddDiscountToCustomer()
		{
			// The role is fetched once and cached in the field. SaveAttrs and RemoveFromCustomer
			// later use that cached instance.
			if (customer == null)
				customer = _BusinessCore.GetRole(EnumRole.CUSTOMER);

			// If the role is already linked, nothing changes, so repeated calls do not add
			// duplicate links.
			for (int i = 0; i < DiscountsForRightsHolder.Count; i++)
			{
				if (DiscountsForRightsHolder[i].IDRightsHolder == customer.IDRightsHolder)
					return;
			}
			// The role is readied for update before its rights holder gains the discount, so the
			// change can be saved when SaveAttrs saves the role.
			customer.PrepareForUpdate();
			// RightsHolder.AddDiscount returns either an existing link whose discount compares
			// equal or a new one. The same link object is then added to this discount's
			// collection, so both sides hold it.
			DiscountsForRightsHolder.Add((BaseBusinessObject)customer.RightsHolder.AddDiscount(this));
		}

		//pridani slevy pro GUESTa
		public void AddDiscountToGuest()
		{
			// Unlike the customer role, the guest account is re-fetched on every call and
			// overwrites the cached field. Whichever instance was fetched last is the one
			// SaveAttrs saves.
			guest = _BusinessCore.GetAccount("GUEST");
					
			for (int i = 0; i < DiscountsForRightsHolder.Count; i++)
			{
				if (DiscountsForRightsHolder[i].IDRightsHolder == guest.IDRightsHolder)
					return;
			}
			guest.PrepareForUpdate();
			DiscountsForRightsHolder.Add((BaseBusinessObject)guest.RightsHolder.AddDiscount(this));
		}

		#endregion

		#region ComponentOfProductInDiscounts

		/// <summary>
		/// ComponentOfProductInDiscountCollection
		/// </summary>
		ComponentOfProductInDiscountCollection related_ComponentOfProductInDiscounts
		{
			get
			{
				return _ComponentOfProductInDiscounts;
			}
		}
		#endregion

		#region protected attributes
		protected override BaseAttributes Attributes
		{
			get { return _Attributes; }
		}
		#endregion
		#region Get_Module
		protected override BaseModule Get_Module()
		{
			return _BusinessCore.MicroCore.Catalogue.Prices.Currency;
		}
		#endregion
		#region SaveAttrs
		protected override void SaveAttrs(bool CheckVersion)
		{
			base.SaveAttrs(CheckVersion);

			// After the discount's own attributes are saved, the cached role and guest account are
			// saved too, which persists links added by AddDiscountToCustomer or
			// AddDiscountToGuest. RightsHolder.SaveAttrs sets SaveOnlyDiscount so that its own
			// save of this discount skips this step.
			if (!SaveOnlyDiscount)
			{
				if (customer != null)
					customer.Save(CheckVersion);
				if (guest != null)
					guest.Save(CheckVersion);
			}

			// The flag is reset after every save, so it affects one save only and must be set
			// again before the next one.
			SaveOnlyDiscount = false;
		}

		public void RemoveFromCustomer()
		{
			// This does nothing unless AddDiscountToCustomer has cached the role first. It removes
			// the first unsaved discount on the role's side that compares equal to this one.
			if (customer != null)
			{
				customer.RightsHolder.RemoveNonSavedDiscount(this);
			}
		}
		#endregion

		#region classconstruction
		private DiscountAttributes _Attributes = new DiscountAttributes();
		private Level _Level = null;
		private DiscountForAccountCollection _DiscountForAccounts = null;
		private DiscountForAccountGroupCollection _DiscountForAccountGroups = null;
		private ProductInDiscountCollection _ProductInDiscounts = null;
		private ComponentOfProductInDiscountCollection _ComponentOfProductInDiscounts = null;
		private DiscountForRightsHolderCollection _DiscountsForRightsHolder = null;

		/// <summary>
		/// These hold the role and account touched by the Add methods until the next save; both
		/// stay null if those methods were never called.
		/// </summary>
		Role customer = null;
		Account guest = null;
		/// <summary>
		/// When true, the next SaveAttrs saves only this discount and not the cached role or guest
		/// account; it is cleared after that save.
		/// </summary>
		public bool SaveOnlyDiscount = false;

		public Discount(BusinessCore inBusinessCore, int PrimaryKey)
			: base(inBusinessCore, PrimaryKey)
		{
		}

		public Discount(BusinessCore inBusinessCore, string inExternalID, int NestID, bool InvokeErrorOnMissing)
			: base(22, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing)
		{
		}

		public Discount(BusinessCore inBusinessCore, ObjectData Data, string Property)
			: base(inBusinessCore, Data, Property)
		{
		}

		public Discount(BusinessCore inBusinessCore, ObjectAttributes objAttrs)
			: base(inBusinessCore, objAttrs)
		{
		}

		public Discount(BusinessCore inBusinessCore)
			: base(22, inBusinessCore)
		{
		}
		#endregion
		#region FormatedValues
		/// <summary>
		/// vrati formatovany text
		/// </summary>
		/// <returns></returns>
		public string FormatedValue
		{
			get
			{
				// return 10% (Sleva automobilovych komponent)
				// return 1000 Kc/1200 Kc (Sleva drobnych cest)

				if (IsAbsolute)
				{
					string textDiscValue = TextID + " (";

					// -2147483648 is Int32.MinValue, the same marker the Level setter stores for
					// "none". Either amount left at that value is omitted, and the slash appears
					// only when both are present.
					if (Value != -2147483648)
						textDiscValue += _BusinessCore.PriceModule.DefaultCurrency.FormatPrice(-Value);
					if (Value != -2147483648 && ValueWithVat != -2147483648)
						textDiscValue += @"/";
					if (ValueWithVat != -2147483648)
						textDiscValue += _BusinessCore.PriceModule.DefaultCurrency.FormatPrice(-ValueWithVat);

					textDiscValue += ")";

					return textDiscValue;
				}
				else
					return string.Format("{0} ({1}%)", TextID, -this.Value);
			}

		}
		#endregion

		#region Compare - porovnani ruznych typu sleve
		public double CompareDiscount(Discount discount, double Price)
		{
			double firstPrice;
			double secondPrice;

			// When both discounts are absolute, or both are percentages, the result is simply the
			// difference of their Values. The Price argument is used only when the two kinds
			// differ.
			if ((this.IsAbsolute == true && discount.IsAbsolute == true) ||
				(this.IsAbsolute == false && discount.IsAbsolute == false))
			{
				return this.Value - discount.Value;
			}
			else
			{
				// For mixed kinds, an absolute discount adds its Value to Price and a percentage
				// multiplies Price by its Value. For example, with Price 1000, an absolute Value
				// of -100 gives 900, a percentage Value of 0.9 gives 900, and the difference is 0.
				firstPrice = (this.IsAbsolute) ? Price + this.Value : Price * this.Value;
				secondPrice = (discount.IsAbsolute) ? Price + discount.Value : Price * discount.Value;

				return firstPrice - secondPrice;
			}
		}
		#endregion

	}

	#endregion
	#region Section 0.3

	#region DeliveryMethodForcedAttrsAttributes
	/// <summary>
	/// Column holder for DeliveryMethodForcedAttrs; IDRow serves as the primary key for the base
	/// class.
	/// </summary>
	internal class DeliveryMethodForcedAttrsAttributes : BaseAttributes
	{
		#region GetPrimaryKey
		/// <summary>
		/// The base class reads and writes the key through these two overrides, so IDRow is the
		/// only key column.
		/// </summary>
		public override int GetPrimaryKey()
		{
			return IDRow;
		}
		#endregion
		#region SetPrimaryKey
		public override void SetPrimaryKey(int Value)
		{
			IDRow = Value;
		}
		#endregion
		#region Attribute members			 
		#region IDRow
		/// <summary>
		/// Int32.MinValue marks an unset ID, in line with the other ID fields here.
		/// </summary>
		public int IDRow = Int32.MinValue;
		#endregion
		#region Name
		public string Name = string.Empty;
		#endregion
		#region Value
		public string Value = string.Empty;
		#endregion
		#region IDDeliveryMethod
		public int IDDeliveryMethod = Int32.MinValue;
		#endregion
		#endregion
	}
	#endregion

	/// <summary>
	/// A single name/value string pair tied to a delivery method through IDDeliveryMethod. The pair
	/// can be changed freely, but the method link changes only through the DeliveryMethod property
	/// or the constructor that takes a method.
	/// </summary>
	public class DeliveryMethodForcedAttrs : BaseBusinessObject
	{
		private int _IDRow;

		#region int iDeliveryMethodForcedAttr
		/// <summary>
		/// 'read-only' vnitrni identifikator parametru vynucujiciho zpusob doruceni. 
		/// Pouzit v pripade vynucenych atributu prirazenych vazbou k objednavce, ceste naposteni apod.
		/// viz. metoda BusinessCore.GetForcedDeliveryMethod
		/// </summary>
		public int IDRow
		{
			get
			{
				return _Attributes.IDRow;
			}
		}
		#endregion

		#region Name
		/// <summary>
		/// Nazev promenne
		/// </summary>
		public string Name
		{
			get
			{
				CheckAttributes("Name");
				return _Attributes.Name;
			}

			set
			{
				_Attributes.Name = SetAttrribute(_Attributes.Name, value);
			}
		}
		#endregion

		#region Value
		/// <summary>
		/// hodnota promenne
		/// </summary>
		public string Value
		{
			get
			{
				CheckAttributes("Value");
				return _Attributes.Value;
			}

			set
			{
				_Attributes.Value = SetAttrribute(_Attributes.Value, value);
			}
		}
		#endregion

		#region IDDeliveryMethod
		/// <summary>
		/// vnitrni identifikator zpusobu doruceni, pokud parametry jsou prirazene k objednavce.
		/// </summary>
		public int IDDeliveryMethod
		{
			get
			{
				CheckAttributes("IDDeliveryMethod");
				return _Attributes.IDDeliveryMethod;
			}
		}
		#endregion

		#region DeliveryMethodRef
		/// <summary>
		/// vazba na objekt DeliveryMethod, viz IDDeliveryMethod
		/// </summary>
		public DeliveryMethod DeliveryMethod
		{
			get
			{
			   return _DeliveryMethod = (DeliveryMethod)GetPropertyValue("DeliveryMethod", _DeliveryMethod, IDDeliveryMethod);
			}

			set
			{
				// SetProperty writes the new method's ID into IDDeliveryMethod by ref; null stores
				// Int32.MinValue.
				_DeliveryMethod = (DeliveryMethod)SetProperty(_DeliveryMethod, value, ref _Attributes.IDDeliveryMethod, value != null ? value.IDDeliveryMethod : Int32.MinValue);
			}
		}
		#endregion

		protected override BaseAttributes Attributes
		{
			get { return _Attributes; }
		}

		#region protected construction
		private DeliveryMethodForcedAttrsAttributes _Attributes = new DeliveryMethodForcedAttrsAttributes();
		private DeliveryMethod _DeliveryMethod = null;

		/// <summary>
		/// konstruktor pro objekt, ktery je imunni vuci rozpadu (z duvodu predplaceneho postovneho)
		/// </summary>
		/// <param name="inBusinessCore"></param>
		/// <param name="PrimaryKey">IDMESForcedAttr parametru (nesouvisi s objednavkou)</param>
		public DeliveryMethodForcedAttrs(BusinessCore inBusinessCore, int PrimaryKey)
			: base(inBusinessCore, PrimaryKey)
		{
		}

		public DeliveryMethodForcedAttrs(BusinessCore inBusinessCore, ObjectData Data, string Property)
			: base(inBusinessCore, Data, Property)
		{
		}

		internal DeliveryMethodForcedAttrs(BusinessCore inBusinessCore)
			: base(inBusinessCore)
		{
		}

		internal DeliveryMethodForcedAttrs(BusinessCore inBusinessCore, DeliveryMethod DeliveryMethod)
			: base(inBusinessCore)
		{
			this.DeliveryMethod = DeliveryMethod;
			// A null DeliveryMethod gets through the setter above but throws
			// NullReferenceException here, so callers must pass an existing method.
			_Attributes.IDDeliveryMethod = DeliveryMethod.IDDeliveryMethod;
		}
		#endregion

		public DeliveryMethodForcedAttrs(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects)
			: base(inBusinessCore, propertyInfos, KeyObjects)
		{ }
		public DeliveryMethodForcedAttrs(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, object[] KeyObjects)
			: base(inBusinessCore, propertyInfos, KeyObjects)
		{ }
	}
	#endregion
	#region Section 0.4
	internal class StoreStateProductAttributes : BaseAttributes
	{
		#region Attributes
		public int IDProduct = Int32.MinValue;
		/// <summary>
		/// AmountInStore is a double that starts at Int32.MinValue, in keeping with the
		/// Int32.MinValue default on IDProduct.
		/// </summary>
		public double AmountInStore = Int32.MinValue;
		public bool Hidden = false;
		public bool SaleForbidden = false;
		public bool Forbidden = false;
		public bool XMLForbidden = false;
		public DateTime NextSupply = DBEngine.DATETIME_NULL_VALUE;
		#endregion
	}
	#endregion


	#region StoreStateProductPatch - reprezentuje StoreState produktu z nastenky
	/// <summary>
	/// Business object carrying a product's stock-state columns. Its constructor is protected, so
	/// instances come only from derived types.
	/// </summary>
	public class StoreStateProductPatch : BaseBusinessObject
	{
		private StoreStateProductAttributes _Attributes;

		protected StoreStateProductPatch(BusinessCore inBusinessCore,
										ObjectData Data,
										string PropertyName)
			: base(inBusinessCore, Data, PropertyName)
		{

		}
		/// <summary>
		/// _Attributes is created here rather than at its declaration, so it stays null until the
		/// base class calls this override.
		/// </summary>
		protected override void CreateAttributes()
		{
			_Attributes = new StoreStateProductAttributes();
		}

		protected override BaseAttributes Attributes
		{
			get { return _Attributes; }
		}
	}
	#endregion
	#region Section 0.5
	/// <summary>
	/// RightsHolder is the common target for rights and discounts. It holds a lazily built rights
	/// collection and a discount-link collection, and saves changed discounts together with its own
	/// attributes.
	/// </summary>
	public class RightsHolder : BaseBusinessObject
	{
		/// <summary>
		/// This is reported to MicroCore as IsChangeObject. Only
		/// AssignRightsHolderDataFromMicroCore sets it, and only to false.
		/// </summary>
		private bool _AttributesChanged;
		private DiscountForRightsHolderCollection _DiscountsForRightHolder;
		private RightsCollection _Rights;

		public int IDRightsHolder
		{
			get
			{
				return _Attributes.IDRightsHolder;
			}
		}

		/// <summary>
		/// This getter and setter read and write _Attributes.HolderType as an int.
		/// </summary>
		public int HolderType
		{
			get
			{
				return (int)_Attributes.HolderType;
			}
			set
			{
				_Attributes.HolderType = (EnumRightHolderType)value;
			}
		}

		private RightsCollection Rights
		{
			get
			{
				if (_Rights == null)
				{
					// The count of rights is read from MicroCore first and then given to the
					// collection, so the first access makes a database call and may throw.
					int iRow = this.ReadRightsCount();
					_Rights = new RightsCollection(this._BusinessCore, "RightHolderRights", iRow);
				}
				return _Rights;
			}
		}

		#region node class construction

		private RightsHolderAttributes _Attributes = new RightsHolderAttributes();

		/// <summary>
		/// A new holder starts in the INSERTED state with only its type set; IDRightsHolder keeps
		/// its default until the holder is saved.
		/// </summary>
		public RightsHolder(BusinessCore inBusinessCore, EnumRightHolderType inHolderType)
		{
			this._BusinessCore = inBusinessCore;
			_Attributes = new RightsHolderAttributes();
			_Attributes.HolderType = inHolderType;
			this._SaveState = EnumSaveState.INSERTED;
		}

		protected override BaseAttributes Attributes
		{
			get { return _Attributes; }
		}

		//-----------------------------------------------------------------------
		public RightsHolder(BusinessCore inBusinessCore, ObjectData Data, string Property)
			: base(inBusinessCore, Data, Property)
		{

		}
		/// <summary>
		/// Only the ID is known here; the UNREAD state leaves the other attributes to be loaded
		/// later.
		/// </summary>
		public RightsHolder(BusinessCore inBusinessCore, int inIDRightsHolder)
		{
			this._BusinessCore = inBusinessCore;
			_Attributes = new RightsHolderAttributes();
			_Attributes.IDRightsHolder = inIDRightsHolder;
			_SaveState = EnumSaveState.UNREAD;
		}

		#endregion

		#region Internal
		internal void AssignRightsHolderDataFromMicroCore(RightsHolderData inRightsHolderData)
		{
			// The attribute object from MicroCore replaces the current one. The holder is then
			// marked UNCHANGED with no pending changes.
			this._Attributes = inRightsHolderData.RightsHolder;
			this._AttributesChanged = false;
			this._SaveState = EnumSaveState.UNCHANGED;
		}

		/// <summary>
		/// Packs the current attributes and the change flag for MicroCore, the reverse of the
		/// method above.
		/// </summary>
		internal RightsHolderData AssignRightsHolderDataToMicroCore()
		{
			RightsHolderData lRightsHolderData = new RightsHolderData();
			lRightsHolderData.RightsHolder = this._Attributes;
			lRightsHolderData.IsChangeObject = this._AttributesChanged;
			return lRightsHolderData;
		}
		#endregion

		//==================================================================
		private int ReadRightsCount()
		{
			ArrayList arr = null;
			int pCount = -1;
			// The count is read in the context of the session's account; any result other than
			// FINISHED is turned into an exception by BusinessCore.
			RESULT_STATE rState = _BusinessCore.MicroCore.Users.Rights.RightsHolder.ReadRightHolderCountRights(_BusinessCore.UserSession.IDAccount,
																						_Attributes.IDRightsHolder, ref pCount);
			if(rState != RESULT_STATE.FINISHED)
				throw _BusinessCore.GetExceptionByResult(rState);
			return pCount;
		}

		//==========================================================================
		public Rights AssignNewRightToFunctionClass(FunctionClass Function, bool Right)
		{
			return new Rights(_BusinessCore, this, Function, Right);
		}

        
		public void ChangeRightTofunctionClass(FunctionClass Function, EnumRight rightValue)
		{
			Rights r = null;
			// Rights can only be changed for a holder with a positive ID. A holder that has not
			// been saved yet is silently ignored.
			if (_Attributes.IDRightsHolder > 0)
			{
				switch (rightValue)
				{
					case EnumRight.FUNCTIONDISABLED:
						{
							r = new Rights(_BusinessCore, this, Function, false);
							r.Save();
							break;
						}
					case EnumRight.FUNCTIONENABLED:
						{
							r = new Rights(_BusinessCore, this, Function, true);
							r.Save();
							break;
						}
					case EnumRight.FUNCTIONINHERITED:
						{
							// Switching back to inherited deletes the explicit right. Loading it
							// throws EdbItmNotExists when no such right exists, and that case is
							// treated as already inherited.
							try
							{
								r = new Rights(_BusinessCore, this, Function);
								r.SignedAsDeleted(true);
								r.Save();
							}
							catch (EdbItmNotExists)
							{	// no need to do anything, because the rights doesn't exist yet, so we don't need to SignedAsDeleted
							}
							break;
						}
					default:
						{
						break;	// do nothing because the rightValue is not supported
						}
				}
			}
		}

		public void ChangeRightToISObject(FunctionClass Function, EnumRight rightValue, ISObjectBase isObjectBase)
		{
			Rights r = null;

			// Same flow as ChangeRightTofunctionClass, but the right is scoped to the given
			// object. Holders without a positive ID and unsupported values are ignored.
			if (_Attributes.IDRightsHolder > 0)
			{
				switch (rightValue)
				{
					case EnumRight.FUNCTIONDISABLED:
					{
						r = new Rights(_BusinessCore, this, Function, false, isObjectBase);
						r.Save();
						break;
					}
					case EnumRight.FUNCTIONENABLED:
					{
						r = new Rights(_BusinessCore, this, Function, true, isObjectBase);
						r.Save();
						break;
					}
					case EnumRight.FUNCTIONINHERITED:
					{
						try
						{
							r = new Rights(_BusinessCore, this, Function, isObjectBase);
							r.SignedAsDeleted(true);
							r.Save();
						}
						catch (EdbItmNotExists)
						{	// no need to do anything, because the rights doesn't exist yet, so we don't need to SignedAsDeleted
						}
						break;
					}
					default:
					{
						break;	// do nothing because the rightValue is not supported
					}
				}
			}
		}

		#region DiscountsForRightHolder

		/// <summary>
		/// DiscountsForRightHolder collection
		/// </summary>
		public DiscountForRightsHolderCollection DiscountsForRightHolder
		{
			get
			{
				if (_DiscountsForRightHolder == null)
				{
					_DiscountsForRightHolder = new DiscountForRightsHolderCollection(this._BusinessCore, "DiscountsForRightHolder", this);
				}
				return _DiscountsForRightHolder;
			}
		}

		/// <summary>
		/// Pridani slevy na objekt
		/// Lze zabranit duplicite slev
		/// </summary>
		/// <param name="inDiscount"></param>
		/// <returns></returns>
		public DiscountForRightsHolder AddDiscount(Discount inDiscount)
		{
			// Before a link is added, each existing link's discount is checked with
			// Discount.Compare, and the first match is returned instead. This prevents duplicates
			// and is what AddDiscountToCustomer and AddDiscountToGuest rely on.
			for (int i = 0; i < DiscountsForRightHolder.Count; i++)
			{
				if (inDiscount.Compare(DiscountsForRightHolder[i].Discount))
					return DiscountsForRightHolder[i];
			}

			// The new link joins the collection at once, but it is written to the database only
			// when SaveAttrs runs SaveCollection.
			DiscountForRightsHolder dfrh = new DiscountForRightsHolder(this._BusinessCore, this, inDiscount, true);
			this.DiscountsForRightHolder.Add(dfrh);
			return dfrh;
		}

		public Discount PersonalDiscount
		{
			get
			{
				return DiscountsForRightHolder.FindPersonalDiscount();
			}
		}

		public Discount AddPersonalDiscount()
		{
			// Returns the existing personal discount if there is one; otherwise it creates one
			// with DiscountType 1 on the root level and links it. Calling it twice returns the
			// same discount.
			Discount disc = DiscountsForRightHolder.FindPersonalDiscount();

			if (disc == null)
			{
				disc = new Discount(_BusinessCore);
				disc.PrepareForUpdate();
				disc.DiscountType = 1;
				disc.Level = _BusinessCore.GetLevelRoot();
				AddDiscount(disc);
			}
			return disc;
		}

		public void RemovePersonalDiscount()
		{
			DiscountForRightsHolder dfrh = DiscountsForRightHolder.FindPersonalDiscountForRightsHolder();

			if (dfrh != null)
			{
				// The link is removed by its index in the collection; the Discount object itself
				// is left untouched.
				DiscountsForRightHolder.Remove(dfrh.CollectionIndex);
			}
		}

		protected override void SaveAttrs(bool CheckVersion)
		{
			base.SaveAttrs(CheckVersion);

			// If the discount collection was never accessed, nothing was loaded or changed, and
			// the links are not saved.
			if (_DiscountsForRightHolder != null)
			{
				for (int i = 0; i < _DiscountsForRightHolder.Count; i++)
				{
					if (_DiscountsForRightHolder[i].IsChangedDiscount())
					{
						// The flag makes Discount.SaveAttrs skip saving its cached role or guest
						// account, so this pass does not save holders back from the discount's
						// side.
						_DiscountsForRightHolder[i].Discount.SaveOnlyDiscount = true;
						_DiscountsForRightHolder[i].Discount.Save(CheckVersion);
					}
				}
				// The changed discounts are saved before SaveCollection writes the links.
				_DiscountsForRightHolder.SaveCollection(CheckVersion);
			}
		}

		/// <summary>
		/// Odstrani novou (dosud neulozenou) slevu, ktera odpovida zadane sleve.
		/// </summary>
		public void RemoveNonSavedDiscount(Discount discount)
		{
			// Only links to new discounts are checked, and only the first one that compares equal
			// is removed. Stopping right after the removal also avoids using indexes that have
			// shifted.
			if (_DiscountsForRightHolder != null)
			{
				for (int i = 0; i < _DiscountsForRightHolder.Count; i++)
				{
					if (_DiscountsForRightHolder[i].IsNewDiscount())
					{
						if (_DiscountsForRightHolder[i].Discount.Compare(discount))
						{
							_DiscountsForRightHolder.Remove(i);
							break;
						}
					}
				}
			}
		}

		protected override EnumSaveState GetPropertiesState()
		{
			EnumSaveState s = base.GetPropertiesState();

			// A change anywhere in the discount collection raises the state to UPDATED, even when
			// the holder's own attributes are unchanged.
			s = WriteCollectionToSaveInfos(_DiscountsForRightHolder, "Discounts") == EnumSaveState.UNCHANGED ? s : EnumSaveState.UPDATED;

			return s;
		}

		public Discount GetSpecialDiscountForLevel(Level level)
		{
			return DiscountsForRightHolder.FindSpecialDiscountForLevel(level);
		}

		public Discount GetDiscountForLevel(Level level, EnumDiscountType DiscType)
		{
			return DiscountsForRightHolder.FindDiscountForLevel(level, DiscType);
		}

		public Discount AddDiscountForLevel(Level level, EnumDiscountType DiscType)
		{
			Discount discount = DiscountsForRightHolder.FindDiscountForLevel(level, DiscType);

			// Returns the discount already linked for this level and type if one exists; otherwise
			// it creates and links a new one. Unlike AddPersonalDiscount, it does not call
			// PrepareForUpdate.
			if (discount == null)
			{
				discount = new Discount(_BusinessCore);
				discount.DiscountType = (short)DiscType;
				discount.Level = level;
				AddDiscount(discount);
			}
			return discount;
		}

		public void RemoveDiscountForLevel(Level level, EnumDiscountType discountType)
		{
			DiscountForRightsHolder dfrh = DiscountsForRightHolder.FindDiscountForRHForLevel(level, discountType);

			if (dfrh != null)
			{
				DiscountsForRightHolder.Remove(dfrh.CollectionIndex);
			}
		}

		public Discount AddSpecialDiscountForLevel(Level level)
		{
			Discount discount = DiscountsForRightHolder.FindSpecialDiscountForLevel(level);

			if (discount == null)
			{
				discount = new Discount(_BusinessCore);
				// Special discounts for a level are created with DiscountType 2.
				discount.DiscountType = 2;
				discount.Level = level;
				AddDiscount(discount);
			}
			return discount;
		}

		public void RemoveSpecialDiscountForLevel(Level level)
		{
			DiscountForRightsHolder dfrh = DiscountsForRightHolder.FindSpecialRHDiscountForLevel(level);

			if (dfrh != null)
			{
				DiscountsForRightHolder.Remove(dfrh.CollectionIndex);
			}
		}
		#endregion
	}
	#endregion
	#region Section 0.7 + RecommendedProductCollection

	public class RecommendedProductCollection : CoupledProductCollection
	{
		public RecommendedProductCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
			: base(inpBussinessCore, inpName, Owner)
		{

		}
		public RecommendedProductCollection(BasicCollection inParentCollection)
			: base(inParentCollection)
		{

		}
		public RecommendedProductCollection(BusinessCore inpBussinessCore, ObjectAttributesList objAttrsList)
			: base(inpBussinessCore, objAttrsList)
		{

		}

		internal override BaseModule Get_Module()
		{
			return _BusinessCore.MicroCore.Bases.BaseModule;
		}

		protected override void AddBasicConditions()
		{
			WhereFilterValue lFilterValue;

			// Both the SQL filter and the view filter get the condition CoupledProductSignificance
			// equals 3, stored as a short. Changing one without the other would make loaded items
			// and viewed items differ.
			lFilterValue = this._DynamicSql.FilterRoot.AddFilterValue(this._BusinessCore.Config.GetConstraint("CoupledProductSignificance"));
			lFilterValue.CompareOperator = EnumCompareOperator.ISEQUAL;
			lFilterValue.Value = (short)3;

			lFilterValue = this.ViewFilter.FilterRoot.AddFilterValue(this._BusinessCore.Config.GetConstraint("CoupledProductSignificance"));
			lFilterValue.CompareOperator = EnumCompareOperator.ISEQUAL;
			lFilterValue.Value = (short)3;
		}
	}

	#endregion
	#region Section 0.81 + SpeciallyRecommendedProductCollection

	public class SpeciallyRecommendedProductCollection : CoupledProductCollection
	{
		public SpeciallyRecommendedProductCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
			: base(inpBussinessCore, inpName, Owner)
		{

		}
		public SpeciallyRecommendedProductCollection(BasicCollection inParentCollection)
			: base(inParentCollection)
		{

		}
		public SpeciallyRecommendedProductCollection(BusinessCore inpBussinessCore, ObjectAttributesList objAttrsList)
			: base(inpBussinessCore, objAttrsList)
		{

		}

		internal override BaseModule Get_Module()
		{
			return _BusinessCore.MicroCore.Bases.BaseModule;
		}

		protected override void AddBasicConditions()
		{
			WhereFilterValue lFilterValue;

			// Same pattern as RecommendedProductCollection, but matching significance 4 in both
			// the SQL filter and the view filter.
			lFilterValue = this._DynamicSql.FilterRoot.AddFilterValue(this._BusinessCore.Config.GetConstraint("CoupledProductSignificance"));
			lFilterValue.CompareOperator = EnumCompareOperator.ISEQUAL;
			lFilterValue.Value = (short)4;

			lFilterValue = this.ViewFilter.FilterRoot.AddFilterValue(this._BusinessCore.Config.GetConstraint("CoupledProductSignificance"));
			lFilterValue.CompareOperator = EnumCompareOperator.ISEQUAL;
			lFilterValue.Value = (short)4;
		}
	}
	#endregion
}
#pragma warning restore 1591
