/*
 * Represents one shop order as a persisted business object whose scalar values live in an
 * OrderAttributes instance shared with the base class, while related accounts, addresses,
 * currencies and the merging order are cached objects kept in step with ID attributes. Child
 * collections are created on first read. SaveAttrs saves addresses, then the order row, then a
 * document number for a fresh insert, then the child collections that point to the order's key.
 * The first active delivery and payment records act as the current ones; many properties read and
 * write through them, and text-code setters cancel the current record and append a new one.
 */
using System;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Modules;
using Quaretix.InShop.MicroCore.Orders;
using Quaretix.InShop.Modules.PriceModule;
using System.Linq;

namespace Quaretix.InShop.BusinessLayer
{
  /// <summary>
  /// Attribute properties read through CheckAttributes and write through SetAttrribute on the
  /// shared _Attributes. Reference properties keep a cached object next to its ID attribute, and
  /// each setter writes the ID by ref so both stay in step.
  /// </summary>
  public class Order : Quaretix.InShop.BusinessLayer.ISObjectBase
  {
    public const string ACCOUNT_GUEST = "ACCOUNT_GUEST";

    #region Interni prommene

    /// <summary>
    /// Holds every persisted value of the order. The Attributes override returns this same
    /// instance, so the base class and the properties below work on one shared state.
    /// </summary>
    OrderAttributes _Attributes = new OrderAttributes();

    /// <summary>
    /// Caches for the referenced objects. Each getter below stores whatever GetPropertyValue
    /// returns, so after the first read the field holds the loaded object.
    /// </summary>
    Order _MergingOrder;
    Quaretix.InShop.BusinessLayer.Currency _Currency;
    Quaretix.InShop.BusinessLayer.Currency _RootCurrency;
    Quaretix.InShop.BusinessLayer.Account _OrderingAccount;
    Quaretix.InShop.BusinessLayer.Account _AccountPartner;
    /// <summary>
    /// Null until an address is set or read. SaveAttrs and PrepareForUpdate act on an address only
    /// when its field is not null.
    /// </summary>
    Address _DeliveryAddress = null;
    Address _InvoiceAddress = null;
    /// <summary>
    /// The collections stay null until their getters create them. SaveAttrs skips any collection
    /// that is still null, so a collection that was never read is not saved.
    /// </summary>
    OrderOptionalFieldCollection _OrderOptionalFields;
    OrderPaymentMethodCollection _OrderPaymentMethods;
    OrderedProductCollection _OrderedProducts;
    OrderCollection _MergedOrders;
    OrderDeliveryMethodCollection _OrderDeliveryMethods;
    /// <summary>
    /// Parsed form of the ExtraPay XML; null means the next read of ExtraPayXml parses the text
    /// again.
    /// </summary>
    Quaretix.InShop.Modules.PriceModule.ExtraPay.OrderExtraPaylist _OrderExtraPaylist = null;
    /// <summary>
    /// Filled lazily by the AuctionProvider getter, or directly by its setter.
    /// </summary>
    ISObjectBase _AuctionProvider = null;
    #endregion

    #region Construktors
    /// <summary>
    /// Loads an existing order by its primary key through the base constructor.
    /// </summary>
    public Order(BusinessCore inBusinessCore, int PrimaryKey)
      : base(inBusinessCore, PrimaryKey) { }

    /// <summary>
    /// Passes the ORDER type id together with the external ID, nest ID and missing-record flag to
    /// the base constructor.
    /// </summary>
    public Order(BusinessCore inBusinessCore, string inExternalID, int NestID, bool InvokeErrorOnMissing)
      : base((int)ISObjectTypeEnum.ORDER, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing) { }

    /// <summary>
    /// Builds the order from ObjectData and a property name, both handed unchanged to the base
    /// constructor.
    /// </summary>
    public Order(BusinessCore inBusinessCore, Quaretix.InShop.MicroCore.ObjectData Data, string Property)
      : base(inBusinessCore, Data, Property) { }

    /// <summary>
    /// Vytvoří nový prázdný order
    /// </summary>
    public Order(BusinessCore inBusinessCore)
      : base((int)ISObjectTypeEnum.ORDER, inBusinessCore) { }

    /// <summary>
    /// Vytvoří order pro zadaný účet.
    /// !!! Uchovává pouze PK v atributech, netknout se !!!
    /// </summary>
    internal Order(BusinessCore inBusinessCore, Account account)
      : base((int)ISObjectTypeEnum.ORDER, inBusinessCore)
    {
      // The OrderingAccount setter writes the account's IDAccount into the attributes, caches the
      // account object and flags it FromOrder.
      this.OrderingAccount = account;
    }

    /// <summary>
    /// Vytvoří order pro zadaný účet, s daným partnerem
    /// </summary>
    internal Order(BusinessCore inBusinessCore, Account account, Account partner)
      : base((int)ISObjectTypeEnum.ORDER, inBusinessCore)
    {
      // Same path as the single-account constructor, so the ordering account is cached and flagged
      // FromOrder.
      this.OrderingAccount = account;
      // The partner goes through the AccountPartner setter, which stores its IDAccount but does
      // not set FromOrder on it.
      this.AccountPartner = partner;
    }

    #endregion

    #region Metody Order
    /// <summary>
    /// Gives the base class the same _Attributes instance that every property of this class reads
    /// and writes.
    /// </summary>
    protected override BaseAttributes Attributes
    {
      get { return _Attributes; }

    }

    /// <summary>
    /// Acts only on an order in the INSERTED save state; for a loaded order nothing is prefilled.
    /// </summary>
    public override void PrefillValues()
    {
      if (_SaveState == EnumSaveState.INSERTED)
      {
        // CreatedOn is assigned directly on _Attributes rather than through the CreatedOn setter.
        // PaymentTextCode later copies it into each new payment record.
        this._Attributes.CreatedOn = DateTime.Now;
        // The business core reads its order number class here. GetDocumentNumber later takes the
        // reset date, number type and formatting from _BusinessCore.OrderNumber.
        _BusinessCore.ReadOrdernumberClass();
      }
    }

    /// <summary>
    /// CheckVersion is passed unchanged to both addresses, to the base save and to every child
    /// collection that gets saved.
    /// </summary>
    protected override void SaveAttrs(bool CheckVersion)
    {
      // Addresses are saved before the order so their keys are in place when the order row is
      // written.
      if (_DeliveryAddress != null) _DeliveryAddress.Save(CheckVersion);
      if (_InvoiceAddress != null) _InvoiceAddress.Save(CheckVersion);
      // A number is generated only for a fresh insert that has no DocumentNumber yet; this flag
      // must be read before base.SaveAttrs, which changes SaveState.
      bool newInsert = (this.SaveState == EnumSaveState.INSERTED && (this._Attributes.DocumentNumber == null || this._Attributes.DocumentNumber == string.Empty));
      // The order row is written first so that the primary key passed to the number procedures
      // below exists.
      base.SaveAttrs(CheckVersion);
      if (newInsert)
      {
        // GetDocumentNumber fills this out parameter with the raw counter, which is stored with
        // the formatted number.
        int counter;
        string documentNumber = this.GetDocumentNumber(out counter);
        System.Data.SqlClient.SqlParameter[] parms = new System.Data.SqlClient.SqlParameter[3] {
          new System.Data.SqlClient.SqlParameter("@DocNum",  documentNumber),
          new System.Data.SqlClient.SqlParameter("@Counter",  counter),
          new System.Data.SqlClient.SqlParameter("@idorder",  Attributes.GetPrimaryKey())
        };
        // One procedure call stores the formatted number, its counter and the order's primary key.
        _BusinessCore.DBEngineMod.ExecuteNonQuery("spUpdateDocumentNumber", parms);
        // Set directly on _Attributes rather than through the DocumentNumber setter, so the object
        // holds the number the procedure just stored.
        this._Attributes.DocumentNumber = documentNumber;
      }
      // Child collections are saved after the order row, because they point to its primary key.
      if (this._OrderedProducts != null) this._OrderedProducts.SaveCollection(CheckVersion);
      if (this._OrderDeliveryMethods != null) this._OrderDeliveryMethods.SaveCollection(CheckVersion);
      if (this._OrderOptionalFields != null) this._OrderOptionalFields.SaveCollection(CheckVersion);
      if (this._OrderPaymentMethods != null) this._OrderPaymentMethods.SaveCollection(CheckVersion);
    }

    /// <summary>
    /// Changes in the optional fields also count as a change to the order, so an order whose
    /// attributes are unchanged is still saved when only its fields differ.
    /// </summary>
    protected override EnumSaveState GetPropertiesState()
    {
      EnumSaveState retval = base.GetPropertiesState();
      // The collection is always written to the save infos, even when the base already reported a
      // change, because the call sits in the condition itself.
      if (this.WriteCollectionToSaveInfos(this._OrderOptionalFields, "OrderOptionalFields") != EnumSaveState.UNCHANGED)
        retval = EnumSaveState.UPDATED;
      return retval;
    }

    /// <summary>
    /// Returns the formatted document number and hands back the raw counter, so both can be stored
    /// with the order.
    /// </summary>
    string GetDocumentNumber(out int Counter)
    {
      // The order number constructor supplies the reset date and number type passed to the
      // procedure, and it formats the final number.
      Quaretix.InShop.Modules.OrderNumberConstructor ordClass = _BusinessCore.OrderNumber;
      DateTime resetDate = ordClass.GetNumericArrayResetDate();
      Quaretix.InShop.Modules.OrderNumberType orderType = ordClass.GetOrderNumberType();

      int counter = 0;
      // The session's IDAccount is used here, not IDOrderingAccount, and the order's own primary
      // key goes in as @newOrder.
      System.Data.SqlClient.SqlParameter[] parms = new System.Data.SqlClient.SqlParameter[4] {
        new System.Data.SqlClient.SqlParameter("@OrderType", (int)orderType),
        new System.Data.SqlClient.SqlParameter("@LastDate", resetDate),
        new System.Data.SqlClient.SqlParameter("@AccountID", _BusinessCore.UserSession.IDAccount),
        new System.Data.SqlClient.SqlParameter("@newOrder", Attributes.GetPrimaryKey())
        };
      // The last counter comes from the database for this number type, reset date and account. A
      // null result means no earlier order, so counting starts at 1.
      object pomObj = _BusinessCore.DBEngineMod.ExecuteScalar(System.Data.CommandType.StoredProcedure, "spGetLastOrderCounter", parms);
      if (pomObj != null) counter = Convert.ToInt32(pomObj);
      // The next number is the last counter plus one; for example, a stored 41 gives 42, which is
      // then formatted by the order number constructor.
      counter++;
      // The raw counter is handed back before formatting, so the caller can store it next to the
      // formatted number.
      Counter = counter;
      // The same session account id is used to format the number as was used to look up the
      // counter.
      return ordClass.GetOrderNumber(counter, _BusinessCore.UserSession.IDAccount);
    }

    /// <summary>
    /// After the base preparation only the delivery address is prepared, and only when it has been
    /// set or loaded.
    /// </summary>
    public override void PrepareForUpdate()
    {
      base.PrepareForUpdate();
      if (_DeliveryAddress != null)
        _DeliveryAddress.PrepareForUpdate();
    }

    /// <summary>
    /// needs filled account
    /// </summary>
    public void GenerateDocumentNumber(string Masc, int idaccount)
    {
      // PadLeft only pads, so an id longer than five digits stays whole: 123456 gives "123456".
      string unique_id = idaccount.ToString();
      // For example, the mask "{2}-{1}-{0}" with account 42 gives the date text, then "-00042-",
      // then the literal "{0}". A mask that refers to an index above 2 makes String.Format throw a
      // FormatException.
      unique_id = unique_id.PadLeft(5, '0');

      // The mask gets the literal text "{0}" as argument 0, the account id padded to five digits
      // as argument 1 (for example 42 gives "00042"), and today's date as yyyyMMdd as argument 2.
      this.DocumentNumber = String.Format(Masc, "{0}", unique_id, DateTime.Now.ToString("yyyyMMdd"));
    }

    /// <summary>
    /// The deadline comparison is strict, so the order stops being revocable at the exact moment
    /// CancelPossibleTill is reached.
    /// </summary>
    public Boolean IsRevocable
    {
      get
      {
        // An order can be revoked only before CancelPossibleTill and only while its inner state is
        // not one of 3, 4, 6, 7 or 8.
        bool retVal = DateTime.Now<this.CancelPossibleTill;

        // The state checks run only while the deadline is still ahead; past it the result stays
        // false whatever the state is.
        if (retVal == true)
        {
          retVal = this.InnerOrderState != (int)EnumOrderState.PARTIALLY_EXECUTED &&
            this.InnerOrderState != (int)EnumOrderState.CANCELLED &&
            this.InnerOrderState != (int)EnumOrderState.SHIPPED &&
            this.InnerOrderState != (int)EnumOrderState.UNEXECUTABLE &&
            this.InnerOrderState != (int)EnumOrderState.FINISHED;
        }

        return retVal;
      }
    }


    /// <summary>
    /// Vrací nevyřazenou OrderPaymentMethod instanci
    /// </summary>
    public OrderPaymentMethod SelectedPaymentMethod
    {
      // Reading this creates the payment collection if it is still null.
      get
      {
        // Walks the records in collection order and returns the first one not refused. Every
        // payment proxy property below goes through this, so it rescans the collection on each
        // access.
        for (int i = 0; i < this.OrderPaymentMethods.Count; i++)
        {
          if (this.OrderPaymentMethods[i].Refused == false)
            return this.OrderPaymentMethods[i];
        }
        return null;
      }
    }

    /// <summary>
    /// Vrací nevyřazenou OrderDeliveryMethod instanci
    /// </summary>
    public OrderDeliveryMethod SelectedDeliveryMethod
    {
      // Reading this creates the delivery collection if it is still null.
      get
      {
        // Returns the first record whose DeliveryCancelled is false; when several are active, the
        // earliest one wins.
        for (int i = 0; i < this.OrderDeliveryMethods.Count; i++)
        {
          if (this.OrderDeliveryMethods[i].DeliveryCancelled == false)
            return this.OrderDeliveryMethods[i];
        }
        return null;
      }
    }

    /// <summary>
    /// Vrací povolené stavy aktuálního innerOrderState
    /// </summary>
    public EnumOrderState[] AvalaibleOrderStates()
    {
      // Builds the states the order may move to next from its current InnerOrderState and returns
      // them in the order they are added.
      System.Collections.ArrayList retVal = new System.Collections.ArrayList();
      EnumOrderState state = new EnumOrderState();

      // A state that matches no case falls out of the switch with nothing added, so the result is
      // an empty array.
      switch (InnerOrderState)
      {
        // From ISSUED every other state named in this switch is offered, eight in all.
        case (int)EnumOrderState.ISSUED:
          state = new EnumOrderState();
          state = EnumOrderState.ACCEPTED;
          retVal.Add(state);
          state = new EnumOrderState();
          state = EnumOrderState.PROCESSING;
          retVal.Add(state);
          state = new EnumOrderState();
          state = EnumOrderState.SHIPPED;
          retVal.Add(state);
          state = new EnumOrderState();
          state = EnumOrderState.CANCELLED;
          retVal.Add(state);
          state = new EnumOrderState();
          state = EnumOrderState.UNEXECUTABLE;
          retVal.Add(state);
          state = new EnumOrderState();
          state = EnumOrderState.PARTIALLY_EXECUTED;
          retVal.Add(state);
          state = new EnumOrderState();
          state = EnumOrderState.FINISHED;
          retVal.Add(state);
          state = new EnumOrderState();
          state = EnumOrderState.REACTION;
          retVal.Add(state);
          break;
        // REACTION offers the same targets as ISSUED, except REACTION itself.
        case (int)EnumOrderState.REACTION:
          state = new EnumOrderState();
          state = EnumOrderState.ACCEPTED;
          retVal.Add(state);
          state = new EnumOrderState();
          state = EnumOrderState.PROCESSING;
          retVal.Add(state);
          state = new EnumOrderState();
          state = EnumOrderState.SHIPPED;
          retVal.Add(state);
          state = new EnumOrderState();
          state = EnumOrderState.CANCELLED;
          retVal.Add(state);
          state = new EnumOrderState();
          state = EnumOrderState.UNEXECUTABLE;
          retVal.Add(state);
          state = new EnumOrderState();
          state = EnumOrderState.PARTIALLY_EXECUTED;
          retVal.Add(state);
          state = new EnumOrderState();
          state = EnumOrderState.FINISHED;
          retVal.Add(state);
          break;
        // ACCEPTED can no longer return to ISSUED, but REACTION is still offered.
        case (int)EnumOrderState.ACCEPTED:
          state = new EnumOrderState();
          state = EnumOrderState.PROCESSING;
          retVal.Add(state);
          state = new EnumOrderState();
          state = EnumOrderState.SHIPPED;
          retVal.Add(state);
          state = new EnumOrderState();
          state = EnumOrderState.CANCELLED;
          retVal.Add(state);
          state = new EnumOrderState();
          state = EnumOrderState.UNEXECUTABLE;
          retVal.Add(state);
          state = new EnumOrderState();
          state = EnumOrderState.PARTIALLY_EXECUTED;
          retVal.Add(state);
          state = new EnumOrderState();
          state = EnumOrderState.FINISHED;
          retVal.Add(state);
          state = new EnumOrderState();
          state = EnumOrderState.REACTION;
          retVal.Add(state);
          break;
        // PROCESSING drops ACCEPTED from the list and keeps REACTION.
        case (int)EnumOrderState.PROCESSING:
          state = new EnumOrderState();
          state = EnumOrderState.SHIPPED;
          retVal.Add(state);
          state = new EnumOrderState();
          state = EnumOrderState.CANCELLED;
          retVal.Add(state);
          state = new EnumOrderState();
          state = EnumOrderState.UNEXECUTABLE;
          retVal.Add(state);
          state = new EnumOrderState();
          state = EnumOrderState.PARTIALLY_EXECUTED;
          retVal.Add(state);
          state = new EnumOrderState();
          state = EnumOrderState.FINISHED;
          retVal.Add(state);
          state = new EnumOrderState();
          state = EnumOrderState.REACTION;
          retVal.Add(state);
          break;
        // After SHIPPED only PARTIALLY_EXECUTED or FINISHED remain, so REACTION and CANCELLED are
        // not offered.
        case (int)EnumOrderState.SHIPPED:
          state = new EnumOrderState();
          state = EnumOrderState.PARTIALLY_EXECUTED;
          retVal.Add(state);
          state = new EnumOrderState();
          state = EnumOrderState.FINISHED;
          retVal.Add(state);
          break;
        // 3, 4 and 8 all fall through to an empty result.
        case (int)EnumOrderState.CANCELLED: // tyhle dva stavy jsou ukončovací, žádný další stav není povolený
           break;
        case (int)EnumOrderState.FINISHED:
           break;
        case (int)EnumOrderState.UNEXECUTABLE:
           break;
        // PARTIALLY_EXECUTED may move to REACTION, whose list offers most states again, so this
        // state is not final.
        case (int)EnumOrderState.PARTIALLY_EXECUTED:
          state = new EnumOrderState();
          state = EnumOrderState.FINISHED;
          retVal.Add(state);
          state = new EnumOrderState();
          state = EnumOrderState.REACTION;
          retVal.Add(state);
          break;
      }
      // ToArray with the element type gives a typed array; when nothing was added it is empty,
      // never null.
      return (EnumOrderState[])retVal.ToArray(typeof(EnumOrderState));
    }

    /// <summary>
    /// True when the selected payment's state is CANCELLED, REFUSED, NOTISSUEDYET or ISSUED; any
    /// other payment state gives false.
    /// </summary>
    public Boolean PaymentRepeatEnabled
    {
      get
      {
        // When no payment method is active, the answer is false.
        return this.SelectedPaymentMethod != null && ((this.SelectedPaymentMethod.PaymentState == (int)EnumPaymentState.CANCELLED) ||
            (this.SelectedPaymentMethod.PaymentState == (int)EnumPaymentState.REFUSED) ||
            (this.SelectedPaymentMethod.PaymentState == (int)EnumPaymentState.NOTISSUEDYET) ||
            (this.SelectedPaymentMethod.PaymentState == (int)EnumPaymentState.ISSUED));
      }
    }

    #endregion

    #region Helper property

    /// <summary>
    /// As in every attribute property, the getter first calls CheckAttributes with the attribute
    /// name, and the setter stores whatever SetAttrribute returns for the old and new value.
    /// </summary>
    [ExchangeAttrs(true)]
    public bool PreOrder
    {
      get
      {
        this.CheckAttributes("PreOrder");
        return _Attributes.PreOrder;
      }
      set
      {
        _Attributes.PreOrder = this.SetAttrribute(_Attributes.PreOrder, value);
      }
    }



    /// <summary>
    /// Textové ID způsobu doručení
    /// </summary>
    public string DeliveryTextCode
    {
      // Returns NameForMerch and UniqueID joined by "##$#", which makes two parts, while the
      // setter takes its fields from three parts.
      get
      {
        if (this.SelectedDeliveryMethod != null)
          return this.SelectedDeliveryMethod.NameForMerch + "##$#" + this.SelectedDeliveryMethod.UniqueID;
        else
          return string.Empty;
      }
      set
      {
        // Setting the same code again does nothing. Otherwise the current method is cancelled and
        // a new record is added, so the history of delivery methods is kept.
        if (this.DeliveryTextCode != value)
        {
          if (this.SelectedDeliveryMethod != null)
            this.SelectedDeliveryMethod.DeliveryCancelled = true;
          string[] stringSeparators = new string[] { "##$#" };
          // For example, "Parcel##$#P1##$#Std" splits into "Parcel" for NameForMerch, TextID and
          // NameForCust, "P1" to match a configured method, and "Std", which is joined with "P1"
          // into the ExternalID "P1##$#Std".
          string[] parts = value.Split(stringSeparators, StringSplitOptions.None);
          // With fewer than three parts the old method is still cancelled, but no new one is
          // added, and the order is left with no active delivery method.
          if (parts.Length >= 3)
          {
            string name = parts[2];
            DeliveryMethod di = null;
            DeliveryMethodCollection dic = _BusinessCore.GetDeliveryMethods(false);
            // Takes the first configured delivery method whose UniqueID equals parts[1] ignoring
            // case.
            for (int i = 0; i < dic.Count; i++)
            {
              if (dic[i].UniqueID.ToLower() == parts[1].ToLower())
              {
                di = dic[i];
                break;
              }
            }

            // di stays null when no configured delivery method matches parts[1],
            // case-insensitively; the record is then built from the text parts alone.
            OrderDeliveryMethod odm = new OrderDeliveryMethod(_BusinessCore, this, di);
            // The record is prefilled and prepared before its ExternalID and names are set.
            odm.PrefillValues();
            odm.PrepareForUpdate();
            odm.ISObject.ExternalID = parts[1] + "##$#" + parts[2];
            odm.NameForMerch = parts[0];
            odm.TextID = parts[0];
            odm.NameForCust = parts[0];
            // The previous record was cancelled above, so the appended record becomes the selected
            // one unless an earlier record is still active. It is saved with the order through the
            // delivery collection.
            this.OrderDeliveryMethods.Add(odm);
          }
        }
      }
    }

    /// <summary>
    /// Textové ID způsobu platby
    /// </summary>
    public string PaymentTextCode
    {
      // Only the selected payment's UniqueID is returned, without the "##$#" join the setter
      // expects.
      get
      {
        if (this.SelectedPaymentMethod != null)
          return this.SelectedPaymentMethod.UniqueID;
        else
          return string.Empty;
      }
      set
      {
        string[] stringSeparators = new string[] { "##$#" };
        // A value with fewer than two parts changes nothing; for example "Card##$#Visa" gives
        // parts[0] "Card" and parts[1] "Visa".
        string[] parts = value.Split(stringSeparators, StringSplitOptions.None);
        if (parts.Length >= 2)
        {
          string paymentWithoutDiacritics = Misc.General.StaticFunctions.RemoveDiacritics(parts[1]);
          // The change test compares the selected payment's UniqueID with the joined code,
          // ignoring case; an equal value leaves the payments unchanged.
          if (this.PaymentTextCode.ToLower() != (parts[0] + "##$#" + paymentWithoutDiacritics).ToLower())
          {
            if (this.SelectedPaymentMethod != null)
              this.SelectedPaymentMethod.Refused = true;

            // A configured payment method is matched on parts[1] as given, not on the version
            // without diacritics.
            PaymentMethodCollection pmc = _BusinessCore.GetPayments(false);
            PaymentMethod pm = null;
            for (int i = 0; i < pmc.Count; i++)
            {
              if (pmc[i].UniqueID.ToLower() == parts[1].ToLower())
              {
                pm = pmc[i];
                break;
              }
            }

            // pm is null when no configured method matched.
            OrderPaymentMethod opm = new OrderPaymentMethod(_BusinessCore, this, pm);

            opm.PrepareForUpdate();
            // The ExternalID uses parts[1] without diacritics, while TextID keeps it as given.
            opm.ISObject.ExternalID = parts[0] + "##$#" + paymentWithoutDiacritics;
            // When no configured method matches, the text from the code is used as the name.
            opm.NameForCust = pm == null ? parts[1] : pm.Name;
            opm.NameForMerch = opm.NameForCust;
            opm.ISObject.TextID = parts[1];
            // The payment is dated from the order's CreatedOn, not from the current time.
            opm.PaymentIssuedOn = CreatedOn;
            // The old record was refused above, so the appended record becomes the selected one
            // unless an earlier record is still unrefused.
            this.OrderPaymentMethods.Add(opm);
          }
        }
      }
    }

    /// <summary>
    /// Each delivery proxy below reads from SelectedDeliveryMethod and yields 0 or an empty string
    /// when no method is active. Setting a value with no active method has no effect.
    /// </summary>
    public double PostagePrice
    {
      get { return (this.SelectedDeliveryMethod != null) ? this.SelectedDeliveryMethod.PostagePrice : 0; }
      set
      {
        if (this.SelectedDeliveryMethod != null)
          this.SelectedDeliveryMethod.PostagePrice = value;
      }
    }

    /// <summary>
    /// Stored separately from PostagePrice; nothing here derives one from the other.
    /// </summary>
    public double PostagePriceWithVat
    {
      get { return (this.SelectedDeliveryMethod != null) ? this.SelectedDeliveryMethod.PostagePriceWithVAT : 0; }
      set
      {
        if (this.SelectedDeliveryMethod != null)
          this.SelectedDeliveryMethod.PostagePriceWithVAT = value;
      }
    }

    /// <summary>
    /// Reads and writes the selected record's PostageVATRate.
    /// </summary>
    public double PostageVat
    {
      get { return (this.SelectedDeliveryMethod != null) ? this.SelectedDeliveryMethod.PostageVATRate : 0; }
      set
      {
        if (this.SelectedDeliveryMethod != null)
          this.SelectedDeliveryMethod.PostageVATRate = value;
      }
    }

    /// <summary>
    /// The packing proxies follow the same pattern and fall back to 0 when there is no active
    /// delivery method.
    /// </summary>
    public double PackingPrice
    {
      get { return (this.SelectedDeliveryMethod != null) ? this.SelectedDeliveryMethod.PackingPrice : 0; }
      set
      {
        if (this.SelectedDeliveryMethod != null)
          this.SelectedDeliveryMethod.PackingPrice = value;
      }
    }

    public double PackingPriceWithVat
    {
      get { return (this.SelectedDeliveryMethod != null) ? this.SelectedDeliveryMethod.PackingPriceWithVAT : 0; }
      set
      {
        if (this.SelectedDeliveryMethod != null)
          this.SelectedDeliveryMethod.PackingPriceWithVAT = value;
      }
    }

    public double PackingVat
    {
      get { return (this.SelectedDeliveryMethod != null) ? this.SelectedDeliveryMethod.PackingVATRate : 0; }
      set
      {
        if (this.SelectedDeliveryMethod != null)
          this.SelectedDeliveryMethod.PackingVATRate = value;
      }
    }

    /// <summary>
    /// Each payment proxy below reads from SelectedPaymentMethod and yields 0, an empty string or
    /// the null date when no payment is active; setting a value without one has no effect.
    /// </summary>
    public Int16 PaymentInnerState
    {
      get { return (this.SelectedPaymentMethod != null) ? this.SelectedPaymentMethod.InnerPaymentState : (Int16)0; }
      set
      {
        if (this.SelectedPaymentMethod != null)
          this.SelectedPaymentMethod.InnerPaymentState = value;
      }
    }

    /// <summary>
    /// This is the payment record's own state, separate from the order's OrderState.
    /// </summary>
    public Int16 PaymentState
    {
      get { return (this.SelectedPaymentMethod != null) ? this.SelectedPaymentMethod.PaymentState : (Int16)0; }
      set
      {
        if (this.SelectedPaymentMethod != null)
          this.SelectedPaymentMethod.PaymentState = value;
      }
    }

    /// <summary>
    /// Fee, fee with VAT and VAT rate are three separate values on the payment record.
    /// </summary>
    public double PaymentFee
    {
      get { return (this.SelectedPaymentMethod != null) ? this.SelectedPaymentMethod.Fee : 0; }
      set
      {
        if (this.SelectedPaymentMethod != null)
          this.SelectedPaymentMethod.Fee = value;
      }
    }

    public double PaymentFeeWithVat
    {
      get { return (this.SelectedPaymentMethod != null) ? this.SelectedPaymentMethod.FeeWithVAT : 0; }
      set
      {
        if (this.SelectedPaymentMethod != null)
          this.SelectedPaymentMethod.FeeWithVAT = value;
      }
    }

    public double PaymentFeeVat
    {
      get { return (this.SelectedPaymentMethod != null) ? this.SelectedPaymentMethod.VATRate : 0; }
      set
      {
        if (this.SelectedPaymentMethod != null)
          this.SelectedPaymentMethod.VATRate = value;
      }
    }

    public DateTime PaymentAcceptedOn
    {
      // With no active payment this returns DBEngine.DATETIME_NULL_VALUE rather than a DateTime
      // default.
      get { return (this.SelectedPaymentMethod != null) ? this.SelectedPaymentMethod.PaymentAcceptedOn : DBEngine.DATETIME_NULL_VALUE; }
      set
      {
        if (this.SelectedPaymentMethod != null)
          this.SelectedPaymentMethod.PaymentAcceptedOn = value;
      }
    }

    public string PaymentVarSymbol
    {
      get { return (this.SelectedPaymentMethod != null) ? this.SelectedPaymentMethod.VarSymbol : string.Empty; }
      set
      {
        if (this.SelectedPaymentMethod != null)
          this.SelectedPaymentMethod.VarSymbol = value;
      }
    }

    public string ShippingCode
    {
      get { return (this.SelectedDeliveryMethod != null) ? this.SelectedDeliveryMethod.ShippingCode : string.Empty; }
      set
      {
        if (this.SelectedDeliveryMethod != null)
          this.SelectedDeliveryMethod.ShippingCode = value;
      }
    }

    /// <summary>
    /// Reads and writes the selected delivery record's DeliveryState, separate from the order's
    /// OrderState.
    /// </summary>
    public Int16 DeliveryState
    {
      get { return (this.SelectedDeliveryMethod != null) ? this.SelectedDeliveryMethod.DeliveryState : (Int16)0; }
      set
      {
        if (this.SelectedDeliveryMethod != null)
          this.SelectedDeliveryMethod.DeliveryState = value;
      }
    }

    /// <summary>
    /// The extra-pay sums come from the parsed ExtraPay XML, one per charge group 101 to 105, plus
    /// the totals.
    /// </summary>
    virtual public double SettlingExtraPay
    {
      // Reading any extra-pay sum parses ExtraPay on first use through ExtraPayXml and reuses the
      // cached list afterwards.
      get { return ExtraPayXml.Sum_101; }
    }

    virtual public double SettlingExtraPayWithVat
    {
      get { return ExtraPayXml.SumWithVat_101; }
    }

    virtual public double AuthorExtraPay
    {
      get { return ExtraPayXml.Sum_102; }
    }

    virtual public double AuthorExtraPayWithVat
    {
      get { return ExtraPayXml.SumWithVat_102; }
    }

    virtual public double UserExtraPay1
    {
      get { return ExtraPayXml.Sum_103; }
    }

    virtual public double UserExtraPayWithVat1
    {
      get { return ExtraPayXml.SumWithVat_103; }
    }

    virtual public double UserExtraPay2
    {
      get { return ExtraPayXml.Sum_104; }
    }

    virtual public double UserExtraPayWithVat2
    {
      get { return ExtraPayXml.SumWithVat_104; }
    }

    virtual public double UserExtraPay3
    {
      get { return ExtraPayXml.Sum_105; }
    }

    virtual public double UserExtraPayWithVat3
    {
      get { return ExtraPayXml.SumWithVat_105; }
    }

    /// <summary>
    /// Taken from the list's own Sum, not from adding the five group getters here.
    /// </summary>
    virtual public double TotalExtraPay
    {
      get { return ExtraPayXml.Sum; }
    }

    virtual public double TotalExtraPayWithVat
    {
      get { return ExtraPayXml.SumWithVat; }
    }

    /// <summary>
    /// Vrací trackovací Url pro danou objednávku
    /// </summary>
    public String GetTrackingUrl()
    {
      // Returns an empty string unless there is a selected delivery method, it has a configured
      // DeliveryMethod, and a shipping code is set.
      String url = String.Empty;
      if (this.SelectedDeliveryMethod != null)
      {
        if (this.SelectedDeliveryMethod.DeliveryMethod != null)
        {
          if (!String.IsNullOrEmpty(this.ShippingCode))
          {
            url = this.SelectedDeliveryMethod.DeliveryMethod.GetTrackingUrl();
            if (!String.IsNullOrEmpty(url))
            {
              // The template's "{0}" is replaced with the shipping code; for example
              // "track?id={0}" with "AB123" gives "track?id=AB123".
              url = String.Format(url, this.ShippingCode);
            }
          }
        }
      }

      return url;
    }

    public double CustomerVatRateValue
    {
      get
      {

        // Gives the VAT amount as a difference, for example 121 minus 100 gives 21.
        return this.CustomerPriceAndPaymentWithVAT - this.CustomerPriceAndPayment;
      }
    }

    public double Weight
    {
      get
      {
        // An order with no products weighs 0; otherwise each product's Weight is added as stored.
        double retVal = 0;

        for (int i = 0; i < this.OrderedProducts.Count; i++)
        {
          retVal += this.OrderedProducts[i].Weight;
        }
        return retVal;
      }
    }

    #endregion

    #region Atributy

    [ExchangeAttrs(true)]
    public bool CreatedByAdmin
    {
      get
      {
        this.CheckAttributes("CreatedByAdmin");
        return _Attributes.CreatedByAdmin;
      }
      set
      {
        _Attributes.CreatedByAdmin = this.SetAttrribute(_Attributes.CreatedByAdmin, value);
      }
    }

    [ExchangeAttrs(true)]
    public string DocumentNumber
    {
      get
      {
        this.CheckAttributes("DocumentNumber");
        return _Attributes.DocumentNumber;
      }
      set
      {
        _Attributes.DocumentNumber = this.SetAttrribute(_Attributes.DocumentNumber, value);
      }
    }

    [ExchangeAttrs(true)]
    public String ExtraPay
    {
      get
      {
        this.CheckAttributes("ExtraPay");
        return _Attributes.ExtraPay;
      }
      set
      {
        _Attributes.ExtraPay = this.SetAttrribute(_Attributes.ExtraPay, value);
        // Clearing the cache makes ExtraPayXml parse the new XML again on its next read.
        _OrderExtraPaylist = null;
      }
    }

    public Quaretix.InShop.Modules.PriceModule.ExtraPay.OrderExtraPaylist ExtraPayXml
    {
      get
      {

        // Parsed once and cached until ExtraPay is set again.
        if (_OrderExtraPaylist == null)
          _OrderExtraPaylist = Quaretix.InShop.Modules.PriceModule.ExtraPay.ParseExtraPay(ExtraPay);
        return _OrderExtraPaylist;
      }
      set
      {
        // Writing the list sets the XML text first, which clears the cache; the given list is then
        // stored as the cache.
        ExtraPay = Quaretix.InShop.Modules.PriceModule.ExtraPay.CreateExtraPayXml(value).OuterXml;
        _OrderExtraPaylist = value;
      }
    }

    [ExchangeAttrs(true)]
    public string SubjectInfo
    {
      get
      {
        this.CheckAttributes("SubjectInfo");
        return _Attributes.SubjectInfo;
      }
      set
      {
        _Attributes.SubjectInfo = this.SetAttrribute(_Attributes.SubjectInfo, value);
      }
    }

    [ExchangeAttrs(true)]
    public DateTime CreatedOn
    {
      get
      {
        this.CheckAttributes("CreatedOn");
        return _Attributes.CreatedOn;
      }
      set
      {
        _Attributes.CreatedOn = this.SetAttrribute(_Attributes.CreatedOn, value);
      }
    }

    [ExchangeAttrs(true)]
    public DateTime AcceptedOn
    {
      get
      {
        this.CheckAttributes("AcceptedOn");
        return _Attributes.AcceptedOn;
      }
      set
      {
        _Attributes.AcceptedOn = this.SetAttrribute(_Attributes.AcceptedOn, value);
      }
    }

    [ExchangeAttrs(true)]
    public DateTime ExecutedOn
    {
      get
      {
        this.CheckAttributes("ExecutedOn");
        return _Attributes.ExecutedOn;
      }
      set
      {
        _Attributes.ExecutedOn = this.SetAttrribute(_Attributes.ExecutedOn, value);
      }
    }

    [ExchangeAttrs(true)]
    public DateTime CancelPossibleTill
    {
      get
      {
        this.CheckAttributes("CancelPossibleTill");
        return _Attributes.CancelPossibleTill;
      }
      set
      {
        _Attributes.CancelPossibleTill = this.SetAttrribute(_Attributes.CancelPossibleTill, value);
      }
    }

    [ExchangeAttrs(true)]
    public DateTime ExpiresOn
    {
      get
      {
        this.CheckAttributes("ExpiresOn");
        return _Attributes.ExpiresOn;
      }
      set
      {
        _Attributes.ExpiresOn = this.SetAttrribute(_Attributes.ExpiresOn, value);
      }
    }

    [ExchangeAttrs(true)]
    public Int16 OrderState
    {
      get
      {
        this.CheckAttributes("OrderState");
        return _Attributes.OrderState;
      }
      set
      {
        // Setting OrderState also sets InnerOrderState, which has no setter of its own.
        _Attributes.OrderState = this.SetAttrribute(_Attributes.OrderState, value);
        // The Int16 value is widened to int for storage, and the InnerOrderState getter narrows it
        // back.
        _Attributes.InnerOrderState = this.SetAttrribute(_Attributes.InnerOrderState, (int)value);
      }
    }

    /// <summary>
    /// Konvertor stavu objednávky
    /// </summary>
    [ExchangeAttrs(true)]
    public Int16 InnerOrderState
    {
      get
      {
        this.CheckAttributes("InnerOrderState");
        // IsRevocable and AvalaibleOrderStates both test this value, not OrderState.
        return (Int16)_Attributes.InnerOrderState;
      }
    }

    [ExchangeAttrs(true)]
    public Boolean CancelRequested
    {
      get
      {
        this.CheckAttributes("CancelRequested");
        return _Attributes.CancelRequested;
      }
      set
      {
        _Attributes.CancelRequested = this.SetAttrribute(_Attributes.CancelRequested, value);
      }
    }

    [ExchangeAttrs(true)]
    public Boolean CancelDueToMergeRequested
    {
      get
      {
        this.CheckAttributes("CancelDueToMergeRequested");
        return _Attributes.CancelDueToMergeRequested;
      }
      set
      {
        _Attributes.CancelDueToMergeRequested = this.SetAttrribute(_Attributes.CancelDueToMergeRequested, value);
      }
    }

    [ExchangeAttrs(true)]
    public Boolean SequentialExecutionRequested
    {
      get
      {
        this.CheckAttributes("SequentialExecutionRequested");
        return _Attributes.SequentialExecutionRequested;
      }
      set
      {
        _Attributes.SequentialExecutionRequested = this.SetAttrribute(_Attributes.SequentialExecutionRequested, value);
      }
    }

    [ExchangeAttrs(true)]
    public Boolean ExecuteSequentially
    {
      get
      {
        this.CheckAttributes("ExecuteSequentially");
        return _Attributes.ExecuteSequentially;
      }
      set
      {
        _Attributes.ExecuteSequentially = this.SetAttrribute(_Attributes.ExecuteSequentially, value);
      }
    }

    [ExchangeAttrs(true)]
    public Boolean Accounted
    {
      get
      {
        this.CheckAttributes("Accounted");
        return _Attributes.Accounted;
      }
      set
      {
        _Attributes.Accounted = this.SetAttrribute(_Attributes.Accounted, value);
      }
    }

    [ExchangeAttrs(true)]
    public Double ExchangeRateUsedForConversion
    {
      get
      {
        this.CheckAttributes("ExchangeRateUsedForConversion");
        return _Attributes.ExchangeRateUsedForConversion;
      }
      set
      {
        _Attributes.ExchangeRateUsedForConversion = this.SetAttrribute(_Attributes.ExchangeRateUsedForConversion, value);
      }
    }

    [ExchangeAttrs(true)]
    public string Comment
    {
      get
      {
        this.CheckAttributes("Comment");
        return _Attributes.Comment;
      }
      set
      {
        _Attributes.Comment = this.SetAttrribute(_Attributes.Comment, value);
      }
    }

    [ExchangeAttrs(true)]
    public string Report
    {
      get
      {
        this.CheckAttributes("Report");
        return _Attributes.Report;
      }
      set
      {
        _Attributes.Report = this.SetAttrribute(_Attributes.Report, value);
      }
    }

    [ExchangeAttrs(true)]
    public string LanguageCode
    {
      get
      {
        this.CheckAttributes("LanguageCode");
        return _Attributes.LanguageCode;
      }
      set
      {
        _Attributes.LanguageCode = this.SetAttrribute(_Attributes.LanguageCode, value);
      }
    }

    [ExchangeAttrs(true)]
    public string IPAddress
    {
      get
      {
        this.CheckAttributes("IPAddress");
        return _Attributes.IPAddress;
      }
      set
      {
        _Attributes.IPAddress = this.SetAttrribute(_Attributes.IPAddress, value);
      }
    }

    [ExchangeAttrs(true)]
    public int IDVisit
    {
      get
      {
        this.CheckAttributes("IDVisit");
        return _Attributes.IDVisit;
      }
      set
      {
        _Attributes.IDVisit = this.SetAttrribute(_Attributes.IDVisit, value);
      }
    }

    [ExchangeAttrs(true)]
    public string Domain
    {
      get
      {
        this.CheckAttributes("Domain");
        return _Attributes.Domain;
      }
      set
      {
        _Attributes.Domain = this.SetAttrribute(_Attributes.Domain, value);
      }
    }

    [ExchangeAttrs(true)]
    public int IDAuctionProvider
    {
      get
      {
        this.CheckAttributes("IDAuctionProvider");
        return _Attributes.IDAuctionProvider;
      }
      set
      {
        _Attributes.IDAuctionProvider = this.SetAttrribute(_Attributes.IDAuctionProvider, value);
      }
    }

    [ExchangeAttrs(true)]
    public int IDAuctionTransaction
    {
      get
      {
        this.CheckAttributes("IDAuctionTransaction");
        return _Attributes.IDAuctionTransaction;
      }
      set
      {
        _Attributes.IDAuctionTransaction = this.SetAttrribute(_Attributes.IDAuctionTransaction, value);
      }
    }

    [ExchangeAttrs(true)]
    public double CustomerPrice
    {
      get
      {
        this.CheckAttributes("CustomerPrice");
        return _Attributes.CustomerPrice;
      }
      set
      {
        _Attributes.CustomerPrice = this.SetAttrribute(_Attributes.CustomerPrice, value);
      }
    }

    [ExchangeAttrs(true)]
    public Double CustomerPriceWithVAT
    {
      get
      {
        this.CheckAttributes("CustomerPriceWithVAT");
        return _Attributes.CustomerPriceWithVAT;
      }
      set
      {
        _Attributes.CustomerPriceWithVAT = this.SetAttrribute(_Attributes.CustomerPriceWithVAT, value);
      }
    }

    [ExchangeAttrs(true)]
    public Double UsedPoints
    {
      get
      {
        this.CheckAttributes("UsedPoints");
        return _Attributes.UsedPoints;
      }
      set
      {
        _Attributes.UsedPoints = this.SetAttrribute(_Attributes.UsedPoints, value);
      }
    }

    [ExchangeAttrs(true)]
    public Double GainedPoints
    {
      get
      {
        this.CheckAttributes("GainedPoints");
        return _Attributes.GainedPoints;
      }
      set
      {
        _Attributes.GainedPoints = this.SetAttrribute(_Attributes.GainedPoints, value);
      }
    }

    [ExchangeAttrs(true)]
    public double VolumeDiscountValue
    {
      get
      {
        this.CheckAttributes("VolumeDiscountValue");
        return _Attributes.VolumeDiscountValue;
      }
      set
      {
        _Attributes.VolumeDiscountValue = this.SetAttrribute(_Attributes.VolumeDiscountValue, value);
      }
    }

    [ExchangeAttrs(true)]
    public Double VolumeDiscountValueWithVat
    {
      get
      {
        this.CheckAttributes("VolumeDiscountValueWithVat");
        return _Attributes.VolumeDiscountValueWithVat;
      }
      set
      {
        _Attributes.VolumeDiscountValueWithVat = this.SetAttrribute(_Attributes.VolumeDiscountValueWithVat, value);
      }
    }

    [ExchangeAttrs(true)]
    public double OtherDiscountsValue
    {
      get
      {
        this.CheckAttributes("OtherDiscountsValue");
        return _Attributes.OtherDiscountsValue;
      }
      set
      {
        _Attributes.OtherDiscountsValue = this.SetAttrribute(_Attributes.OtherDiscountsValue, value);
      }
    }

    [ExchangeAttrs(true)]
    public double OtherDiscountsValueWithVat
    {
      get
      {
        this.CheckAttributes("OtherDiscountsValueWithVat");
        return _Attributes.OtherDiscountsValueWithVat;
      }
      set
      {
        _Attributes.OtherDiscountsValueWithVat = this.SetAttrribute(_Attributes.OtherDiscountsValueWithVat, value);
      }
    }

    [ExchangeAttrs(true)]
    public double CustomerPriceAndPostagePacking
    {
      get
      {
        this.CheckAttributes("CustomerPriceAndPostagePacking");
        return _Attributes.CustomerPriceAndPostagePacking;
      }
      set
      {
        _Attributes.CustomerPriceAndPostagePacking = this.SetAttrribute(_Attributes.CustomerPriceAndPostagePacking, value);
      }
    }

    [ExchangeAttrs(true)]
    public double CustomerPriceAndPostagePackingWithVAT
    {
      get
      {
        this.CheckAttributes("CustomerPriceAndPostagePackingWithVAT");
        return _Attributes.CustomerPriceAndPostagePackingWithVAT;
      }
      set
      {
        _Attributes.CustomerPriceAndPostagePackingWithVAT = this.SetAttrribute(_Attributes.CustomerPriceAndPostagePackingWithVAT, value);
      }
    }

    [ExchangeAttrs(true)]
    public double CustomerPriceAndPayment
    {
      get
      {
        this.CheckAttributes("CustomerPriceAndPayment");
        return _Attributes.CustomerPriceAndPayment;
      }
      set
      {
        _Attributes.CustomerPriceAndPayment = this.SetAttrribute(_Attributes.CustomerPriceAndPayment, value);
      }
    }

    public String GoogleCustomerPriceAndPayment
    {
      get
      {
        // int.MinValue is treated as an unset price. Commas are replaced with dots so output in a
        // culture with a decimal comma becomes "12.50".
        return CustomerPriceAndPayment == int.MinValue ? "0.00" : CustomerPriceAndPayment.ToString().Replace(",", ".");
      }
    }

    [ExchangeAttrs(true)]
    public double CustomerPriceAndPaymentWithVAT
    {
      get
      {
        this.CheckAttributes("CustomerPriceAndPaymentWithVAT");
        return _Attributes.CustomerPriceAndPaymentWithVAT;
      }
      set
      {
        _Attributes.CustomerPriceAndPaymentWithVAT = this.SetAttrribute(_Attributes.CustomerPriceAndPaymentWithVAT, value);
      }
    }

    [ExchangeAttrs(true)]
    public Double MerchantPrice
    {
      get
      {
        this.CheckAttributes("MerchantPrice");
        return _Attributes.MerchantPrice;
      }
      set
      {
        _Attributes.MerchantPrice = this.SetAttrribute(_Attributes.MerchantPrice, value);
      }
    }

    public double ItemSumPrice
    {
      get
      {
        double ret = 0;
        // Reading OrderedProducts here creates the collection if needed; an empty order sums to 0
        // before rounding.
        for (int i = 0; i < OrderedProducts.Count; i++)
          ret += OrderedProducts[i].AllPiecesPrice;
        // The items are summed before rounding, using the price module's rounding mode for the
        // order's currency.
        ret = CalcPrice.RoundPrice(false, _BusinessCore.PriceModule.RoundType, this.Currency, ret);
        return ret;
      }
    }

    public double ItemSumPriceWithVat
    {
      get
      {
        double ret = 0;
        for (int i = 0; i < OrderedProducts.Count; i++)
          ret += OrderedProducts[i].AllPiecesPriceWithVAT;
        // Same rounding as ItemSumPrice, applied to the sum of AllPiecesPriceWithVAT.
        ret = CalcPrice.RoundPrice(false, _BusinessCore.PriceModule.RoundType, this.Currency, ret);
        return ret;
      }
    }

    /// <summary>
    /// The discount is the item sum minus the stored merchant price.
    /// </summary>
    public double OrderDiscount
    {
      get
      {
        // For example, items summing to 500 with a merchant price of 450 give 50; a merchant price
        // above the item sum gives a negative value.
        return ItemSumPrice - MerchantPrice;
      }
    }

    public double OrderDiscountWithVat
    {
      get
      {
        // Uses the VAT-inclusive item sum and MerchantPriceWithVAT.
        return ItemSumPriceWithVat - MerchantPriceWithVAT;
      }
    }

    public double OrderDiscountProcentual
    {
      get
      {
        // This returns a fraction, not a percent; for example (200 - 150) / 200 = 0.25. With an
        // empty order the item sum is 0, so the result is NaN or infinity.
        return (ItemSumPriceWithVat - MerchantPriceWithVAT) / ItemSumPriceWithVat;
      }
    }

    [ExchangeAttrs(true)]
    public Double MerchantPriceWithVAT
    {
      get
      {
        this.CheckAttributes("MerchantPriceWithVAT");
        return _Attributes.MerchantPriceWithVAT;
      }
      set
      {
        _Attributes.MerchantPriceWithVAT = this.SetAttrribute(_Attributes.MerchantPriceWithVAT, value);
      }
    }

    [ExchangeAttrs(true)]
    public double MerchantPriceAndPostagePacking
    {
      get
      {
        this.CheckAttributes("MerchantPriceAndPostagePacking");
        return _Attributes.MerchantPriceAndPostagePacking;
      }
      set
      {
        _Attributes.MerchantPriceAndPostagePacking = this.SetAttrribute(_Attributes.MerchantPriceAndPostagePacking, value);
      }
    }

    [ExchangeAttrs(true)]
    public double MerchantPriceAndPostagePackingWithVAT
    {
      get
      {
        this.CheckAttributes("MerchantPriceAndPostagePackingWithVAT");
        return _Attributes.MerchantPriceAndPostagePackingWithVAT;
      }
      set
      {
        _Attributes.MerchantPriceAndPostagePackingWithVAT = this.SetAttrribute(_Attributes.MerchantPriceAndPostagePackingWithVAT, value);
      }
    }

    [ExchangeAttrs(true)]
    public double MerchantPriceAndPayment
    {
      get
      {
        this.CheckAttributes("MerchantPriceAndPayment");
        return _Attributes.MerchantPriceAndPayment;
      }
      set
      {
        _Attributes.MerchantPriceAndPayment = this.SetAttrribute(_Attributes.MerchantPriceAndPayment, value);
      }
    }

    [ExchangeAttrs(true)]
    public double MerchantPriceAndPaymentWithVAT
    {
      get
      {
        this.CheckAttributes("MerchantPriceAndPaymentWithVAT");
        return _Attributes.MerchantPriceAndPaymentWithVAT;
      }
      set
      {
        _Attributes.MerchantPriceAndPaymentWithVAT = this.SetAttrribute(_Attributes.MerchantPriceAndPaymentWithVAT, value);
      }
    }

    public int IDDeliveryAddress
    {
      get
      {
        this.CheckAttributes("IDDeliveryAddress");
        // Read-only here; it changes only through the DeliveryAddress setter, which writes it by
        // ref.
        return _Attributes.IDDeliveryAddress;
      }
    }

    public int IDInvoiceAddress
    {
      get
      {
        this.CheckAttributes("IDInvoiceAddress");
        // Changed only through the InvoiceAddress setter.
        return _Attributes.IDInvoiceAddress;
      }
    }

    public int IDCurrency
    {
      get
      {
        this.CheckAttributes("IDCurrency");
        // Changed only through the Currency setter.
        return _Attributes.IDCurrency;
      }
    }

    public int IDRootCurrency
    {
      get
      {
        this.CheckAttributes("IDRootCurrency");
        // Changed only through the RootCurrency setter.
        return _Attributes.IDRootCurrency;
      }
    }

    public int IDOrderingAccount
    {
      get
      {
        // This checks the "IDAccount" attribute name while it returns IDOrderingAccount.
        this.CheckAttributes("IDAccount");
        return _Attributes.IDOrderingAccount;
      }
    }

    public int IDAccountPartner
    {
      get
      {
        this.CheckAttributes("IDAccountPartner");
        // Changed only through the AccountPartner setter.
        return _Attributes.IDAccountPartner;
      }
    }

    public int IDMergingOrder
    {
      get
      {
        this.CheckAttributes("IDMergingOrder");
        // Changed only through the MergingOrder setter, which stores the other order's IDOrder.
        return _Attributes.IDMergingOrder;
      }
    }

    [ExchangeAttrs(true)]
    public Quaretix.InShop.BusinessLayer.Order MergingOrder
    {
      // GetPropertyValue gets the property name, the cached object and the ID; its result replaces
      // the cache, so the object is loaded from the ID only when needed.
      get { return this._MergingOrder = (Quaretix.InShop.BusinessLayer.Order)this.GetPropertyValue("MergingOrder", this._MergingOrder, this.IDMergingOrder); }
      // int.MinValue stands for no reference in the ID attributes, here and in the other reference
      // setters.
      set { this._MergingOrder = (Quaretix.InShop.BusinessLayer.Order)this.SetProperty(this._MergingOrder, value, ref _Attributes.IDMergingOrder, (value != null ? value.IDOrder : int.MinValue)); }
    }

    [ExchangeAttrs(true)]
    public Address InvoiceAddress
    {
      // Once read, the address stays in _InvoiceAddress, so SaveAttrs saves it with the order.
      get { return this._InvoiceAddress = (Address)this.GetPropertyValue("InvoiceAddress", this._InvoiceAddress, this.IDInvoiceAddress); }
      set { this._InvoiceAddress = (Address)this.SetProperty(this._InvoiceAddress, value, ref _Attributes.IDInvoiceAddress, value != null ? value.IDAddress : int.MinValue); }
    }

    [ExchangeAttrs(true)]
    public Address DeliveryAddress
    {
      get { return this._DeliveryAddress = (Address)this.GetPropertyValue("DeliveryAddress", this._DeliveryAddress, this.IDDeliveryAddress); }
      set { this._DeliveryAddress = (Address)this.SetProperty(this._DeliveryAddress, value, ref _Attributes.IDDeliveryAddress, value != null ? value.IDAddress : int.MinValue); }
    }

    [ExchangeAttrs(true)]
    public Currency Currency
    {
      // ItemSumPrice and ItemSumPriceWithVat pass this currency to the price rounding.
      get { return this._Currency = (Currency)this.GetPropertyValue("Currency", this._Currency, this.IDCurrency); }
      set { this._Currency = (Currency)this.SetProperty(this._Currency, value, ref _Attributes.IDCurrency, value != null ? value.IDCurrency : int.MinValue); }
    }

    public string RootCurrencyTextCode
    {
      // Null when no root currency is set.
      get { return (this.RootCurrency != null) ? this.RootCurrency.UniqueID : null; }
      set
      {
        // A matching code, compared case-insensitively, leaves the currency untouched. A code that
        // is not found creates and saves a new currency named after the code.
        bool save = true;
        if (RootCurrency != null)
          save = (RootCurrency.UniqueID.ToLower() != value.ToLower());
        if (save)
        {
          bool found = false;
          CurrencyCollection foundColl = this._BusinessCore.GetCurrencies();
          for (int i = 0; i < foundColl.Count; i++)
          {
            if (foundColl[i].UniqueID.ToLower() == value.ToLower())
            {
              found = true;
              // Assigning through RootCurrency stores the found currency's IDCurrency in the
              // attributes.
              RootCurrency = foundColl[i];
              break;
            }
          }
          if (!found)
          {
            // The new currency uses the text for its Code, Symbol, ExternalID and TextID, and for
            // its name in the default language.
            Currency c = _BusinessCore.CreateCurrency();
            c.Code = value;
            c.Symbol = value;
            c.PrefillValues();
            c.PrepareForUpdate();
            c.ISObject.ExternalID = value;
            c.TextID = c.Code;
            Quaretix.InShop.BusinessLayer.LanguageAttrs t = c.AddLanguageAttrs(_BusinessCore.GetDefaultLanguage());
            t.Name = c.TextID;
            // The currency is saved at once, before it is assigned, and apart from any later save
            // of the order.
            c.Save();
            RootCurrency = c;
          }
        }
      }
    }

    public string CurrencyTextCode
    {
      // Null when no currency is set.
      get { return (Currency != null) ? Currency.UniqueID : null; }
      set
      {
        // An empty or null code sets the default currency only on new orders; on existing orders
        // it is ignored.
        if (value == string.Empty || value == null)
        {
          if (this.SaveState == EnumSaveState.INSERTED)
            this.Currency = this._BusinessCore.PriceModule.DefaultCurrency;
        }
        else
        {
          bool save = true;
          if (this.Currency != null)
            save = (this.Currency.UniqueID.ToLower() != value.ToLower());
          if (save)
          {
            bool found = false;
            // Same lookup as RootCurrencyTextCode: the first currency whose UniqueID matches
            // ignoring case is used.
            CurrencyCollection foundColl = this._BusinessCore.GetCurrencies();
            for (int i = 0; i < foundColl.Count; i++)
            {
              if (foundColl[i].UniqueID.ToLower() == value.ToLower())
              {
                found = true;
                this.Currency = foundColl[i];
                break;
              }
            }
            if (!found)
            {
              // A code with no match creates and saves a currency, as in RootCurrencyTextCode.
              Currency c = _BusinessCore.CreateCurrency();
              c.Code = value;
              c.PrefillValues();
              c.PrepareForUpdate();
              c.ISObject.ExternalID = value;
              c.TextID = c.Code;
              c.Symbol = value;
              Quaretix.InShop.BusinessLayer.LanguageAttrs t = c.AddLanguageAttrs(_BusinessCore.GetDefaultLanguage());
              t.Name = c.TextID;
              c.Save();
              this.Currency = c;
            }
          }
        }
      }
    }

    [ExchangeAttrs(true)]
    public Currency RootCurrency
    {
      get { return this._RootCurrency = (Currency)this.GetPropertyValue("RootCurrency", this._RootCurrency, this.IDRootCurrency); }
      set { this._RootCurrency = (Currency)this.SetProperty(this._RootCurrency, value, ref _Attributes.IDRootCurrency, value != null ? value.IDCurrency : int.MinValue); }
    }

    [ExchangeAttrs(true)]
    public Account OrderingAccount
    {
      get
      {
        this._OrderingAccount = (Quaretix.InShop.BusinessLayer.Account)this.GetPropertyValue("OrderingAccount", this._OrderingAccount, this.IDOrderingAccount);
        // Every account read or set through the order is flagged FromOrder.
        if (this._OrderingAccount != null)
          this._OrderingAccount.FromOrder = true;
        return this._OrderingAccount;
      }
      set
      {
        // The stored ID comes from value.IDAccount; null stores int.MinValue.
        this._OrderingAccount = (Quaretix.InShop.BusinessLayer.Account)this.SetProperty(this._OrderingAccount, value, ref _Attributes.IDOrderingAccount, (value != null ? value.IDAccount : int.MinValue));
        if (this._OrderingAccount != null)
          this._OrderingAccount.FromOrder = true;
      }
    }

    [ExchangeAttrs(true)]
    public ISObjectBase AuctionProvider
    {
      get
      {
        // The provider is loaded lazily and only when the ID is positive; once loaded, it is not
        // reloaded when IDAuctionProvider changes.
        if (this._AuctionProvider != null)
          return this._AuctionProvider;
        else
        {
          if (this.IDAuctionProvider > 0)
          {
            // Because of the "as" cast, an object of another type leaves the cache null.
            this._AuctionProvider = this._BusinessCore.GetISObjectByType((int)ISObjectTypeEnum.AUCTIONPROVIDER, this.IDAuctionProvider) as Quaretix.InShop.BusinessLayer.ISObjectBase;
          }
          return this._AuctionProvider;
        }
      }
      set
      {
        // The stored ID is the provider's PrimaryKey.
        this._AuctionProvider = (Quaretix.InShop.BusinessLayer.ISObjectBase)this.SetProperty(this._AuctionProvider, value, ref _Attributes.IDAuctionProvider, (value != null ? value.PrimaryKey : int.MinValue));
      }
    }

    public string AuctionProviderUID
    {
      get { return this.AuctionProvider != null ? this.AuctionProvider.UniqueID : null; }
      set
      {
        // An empty UID clears the provider. Otherwise it is looked up by external ID and may be
        // set to null when none is found.
        if (string.IsNullOrEmpty(value))
          AuctionProvider = null;
        else
        {
          ISObjectType type = _BusinessCore.GetISObjectType((int)ISObjectTypeEnum.AUCTIONPROVIDER);
          AuctionProvider = _BusinessCore.GetISObjectByExternalID(type, value);
        }
      }
    }

    [ExchangeAttrs(true)]
    public Account AccountPartner
    {
      // Unlike OrderingAccount, the partner account is not flagged FromOrder.
      get { return this._AccountPartner = (Quaretix.InShop.BusinessLayer.Account)this.GetPropertyValue("AccountPartner", this._AccountPartner, this.IDAccountPartner); }
      set { this._AccountPartner = (Quaretix.InShop.BusinessLayer.Account)this.SetProperty(this._AccountPartner, value, ref _Attributes.IDAccountPartner, (value != null ? value.IDAccount : int.MinValue)); }
    }

    [ExchangeAttrs(false, "Order")]
    public OrderOptionalFieldCollection OrderOptionalFields
    {
      get
      {
        // The collection is named "OrderOptionalFields" and owned by this order;
        // GetPropertiesState reads it through the field.
        if (_OrderOptionalFields == null)
          _OrderOptionalFields = new OrderOptionalFieldCollection(_BusinessCore, "OrderOptionalFields", this);
        return _OrderOptionalFields;
      }
    }

    public OrderOptionalField AddNewOrderOptionalField()
    {
      // Always appends a new field with no name or value set and performs no duplicate check.
      OrderOptionalField newOof = new OrderOptionalField(_BusinessCore, this);
      OrderOptionalFields.Add((BaseBusinessObject)newOof);
      return newOof;
    }

    /// <summary>
    /// This updates the field with the given name, or adds it when it is not there, so names stay
    /// unique through this method.
    /// </summary>
    public OrderOptionalField AddNewOrderOptionalField(string name, string value)
    {
      // FindField decides the match for the name; a field that is found keeps its name and only
      // gets the new value.
      OrderOptionalField oof = OrderOptionalFields.FindField(name);
      if (oof == null)
      {
        oof = new OrderOptionalField(_BusinessCore, this);
        oof.Name = name;
        oof.Value = value;
        OrderOptionalFields.Add((BaseBusinessObject)oof);
      }
      else
      {
        oof.Value = value;
      }
      return oof;
    }
    /// <summary>
    /// Returns the field whose name matches, case-insensitively. Otherwise it adds a new field with
    /// no name set.
    /// </summary>
    public OrderOptionalField AddNewOrderOptionalField(string name)
    {
      for (int i = 0; i < OrderOptionalFields.Count; i++)
      {
        // The name is compared ignoring case, so "Note" and "NOTE" find the same field.
        if (OrderOptionalFields[i].Name.ToLower().CompareTo(name.ToLower()) == 0)
        {
          return OrderOptionalFields[i];
        }
      }
      // The returned field has no name, so a later call with the same name finds it only once the
      // caller sets its Name.
      OrderOptionalField newOof = new OrderOptionalField(_BusinessCore, this);
      OrderOptionalFields.Add((BaseBusinessObject)newOof);
      return newOof;
    }

    [ExchangeAttrs(true, "Order", ExportableISObject = true)]
    public OrderPaymentMethodCollection OrderPaymentMethods
    {
      get
      {
        // Created on first read and owned by this order; SaveAttrs saves it only after this.
        if (_OrderPaymentMethods == null)
          _OrderPaymentMethods = new OrderPaymentMethodCollection(_BusinessCore, "OrderPaymentMethods", this);
        return _OrderPaymentMethods;
      }
    }

    public OrderPaymentMethod AddNewOrderPaymentMethod(PaymentMethod paymentMethod)
    {
      // Appended without refusing the current record, so an earlier active payment stays the
      // selected one.
      OrderPaymentMethod newOrderPaymentMethod = new OrderPaymentMethod(_BusinessCore, this, paymentMethod);
      OrderPaymentMethods.Add(newOrderPaymentMethod);
      return newOrderPaymentMethod;
    }

    [ExchangeAttrs(true, "Order", ExportableISObject = true)]
    public OrderedProductCollection OrderedProducts
    {
      get
      {
        // Created on first read; Weight and the item sums read it through this getter.
        if (_OrderedProducts == null)
          _OrderedProducts = new OrderedProductCollection(_BusinessCore, "OrderedProducts", this);
        return _OrderedProducts;
      }
    }

    public OrderCollection MergedOrders
    {
      get
      {
        // Created as a MergedOrderCollection; SaveAttrs does not save this collection.
        if (_MergedOrders == null)
          _MergedOrders = new MergedOrderCollection(_BusinessCore, "MergedOrders", this);
        return this._MergedOrders;
      }
    }

    public OrderedProduct AddNewOrderedProduct()
    {
      // Creates an empty ordered product owned by this order and appends it.
      OrderedProduct newOrderedProduct = new OrderedProduct(_BusinessCore, this);
      OrderedProducts.Add(newOrderedProduct);
      return newOrderedProduct;
    }

    [ExchangeAttrs(true, "Order", ExportableISObject = true)]
    public OrderDeliveryMethodCollection OrderDeliveryMethods
    {
      get
      {
        if (_OrderDeliveryMethods == null)
          _OrderDeliveryMethods = new OrderDeliveryMethodCollection(_BusinessCore, "OrderDeliveryMethods", this);
        return _OrderDeliveryMethods;
      }
    }

    public OrderDeliveryMethod AddNewOrderDeliveryMethod(DeliveryMethod deliveryMethod)
    {
      // Appended without cancelling the current record, so an earlier active delivery method stays
      // selected.
      OrderDeliveryMethod newOrderDeliveryMethod = new OrderDeliveryMethod(_BusinessCore, this, deliveryMethod);
      OrderDeliveryMethods.Add(newOrderDeliveryMethod);
      return newOrderDeliveryMethod;
    }

    #endregion

    #region Property

    public int IDOrder
    {
      // Reads _Attributes directly without CheckAttributes; the MergingOrder setter uses it as the
      // stored reference.
      get { return _Attributes.IDOrder; }
    }

    #endregion
  }
}
