/*
 * Represents a shop customer account as a persistent business object. Scalar columns live in an
 * AccountAttributes record that properties read through CheckAttributes and write through
 * SetAttrribute. Related objects are cached in fields next to their ID attributes and resolved
 * lazily by GetPropertyValue or replaced through SetProperty. An account is loaded by primary key,
 * external ID, user name or provider pair. SaveAttrs writes the owned subject and rights holder
 * first, so their keys can be copied in, then the base record, then group memberships, bookmarks
 * and the points account. Nested summary classes total the account's orders per currency with
 * direct SQL.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.MicroCore.Users.Accounts;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.Modules.PriceModule;


namespace Quaretix.InShop.BusinessLayer
{
	public class Account:ISObjectBase
	{
		/// <summary>
		/// Named codes for the provider attribute; the class itself stores ProviderID as a plain
		/// int and never converts it to or from this enum.
		/// </summary>
		public enum EnumProviderID
		{
			NONE=0,
			MOJEID=1,
		}

        /// <summary>
        /// Backing record for every scalar column of the account; all simple properties read and
        /// write through it, and the Attributes override hands the same instance to the base class.
        /// </summary>
        AccountAttributes _Attributes = new AccountAttributes();

        /// <summary>
        /// Cached related objects, each paired with an ID held in _Attributes; null means not
        /// resolved yet, and the matching property resolves it from that ID on first read.
        /// </summary>
        Role _AccountRole;

        Subject _Subject;

        RightsHolder _RightsHolder;

        PriceList _PreSelectPriceList;

        PaymentMethod _PaymentMethod;

        Language _Language;

        Currency _Currency;

        DeliveryMethod _DeliveryMethod;

		Account _ParentAccount;

        /// <summary>
        /// Plain text of the password last given to Password or accepted by ValidatePassword; it
        /// lives outside _Attributes, which holds only the hash.
        /// </summary>
        string _insertedPassword = null;

		WantedProductForWeddingCollection _WantedProductForWeddings;

		WishedProductCollection _WishedProducts;

		/// <summary>
		/// Flat product view of the bookmarks, built on first read of BookmarkedProducts and then
		/// kept in step by the add and remove bookmark methods only while it exists.
		/// </summary>
		SelectedProductCollection _BookmarkedProducts = null;

        OrderCollection _Orders;

        DiscountForAccountCollection _DiscountForAccounts;
        
        AccountCollection _SubAccounts;

        /// <summary>
        /// Lazily created child collections; SaveAttrs saves a collection and GetPropertiesState
        /// inspects it only when it has been created, so untouched collections are never loaded
        /// just to be saved.
        /// </summary>
        AccountInAccountGroupCollectionForAccount _AccountInAccountGroups;
        AccountGroupCollectionForAccount _AccountGroupCollectionForAccount;
        BookmarkedProductCollectionForAccount _BookmarkedProductsColl;

		private Quaretix.InShop.BusinessLayer.Loyalty.LoyaltySetting _loyaltySetting;
        
        /// <summary>
        /// Cached membership in the account's price group, found on first read of
        /// DefaultInPriceGroup; a null value makes the lookup run again on the next read.
        /// </summary>
        AccountInAccountGroup _DefaultInPriceGroup = null;

        /// <summary>
        /// Order summaries are loaded at most once per instance; later reads reuse the same totals
        /// even if orders change in the meantime.
        /// </summary>
        Account.AccountOrdersSummary _OrdersSummary = null;
        Account.MerchantAccountOrdersSummary _MerchantOrdersSummary = null;

		/// <summary>
		/// The subject is saved as its own object, so it is prepared together with the account; a
		/// subject that was never loaded or set is skipped rather than loaded here.
		/// </summary>
		public override void PrepareForUpdate()
		{
			base.PrepareForUpdate();
			if(_Subject!=null)_Subject.PrepareForUpdate();
		}


        public int IDAccount
        {
            get
            {
                // Reads the key straight from the record, without the CheckAttributes step the
                // other getters take.
                return Attributes.GetPrimaryKey();
            }
        }




        [ExchangeAttrs(true)]
        public string Username
        {
            get
            {
                CheckAttributes("Username");
                return _Attributes.Username;

            }
            set
            {
                _Attributes.Username=SetAttrribute(_Attributes.Username, value);

            }

        }

        [ExchangeAttrs(true)]
        public string ProviderName
        {
            get
            {
                CheckAttributes("ProviderName");
                return _Attributes.ProviderName;
            }
            set
            {
                _Attributes.ProviderName = SetAttrribute(_Attributes.ProviderName, value);
            }
        }

        [ExchangeAttrs(true)]
        public int ProviderID
        {
            get
            {
                CheckAttributes("ProviderID");
                return _Attributes.ProviderID;
            }
            set
            {
                _Attributes.ProviderID = SetAttrribute(_Attributes.ProviderID, value);
            }
        }

        /// <summary>
        /// Compares the upper-cased user name, so "guest", "Guest" and "GUEST" all count as
        /// anonymous; a null Username throws here.
        /// </summary>
        public bool IsAnonymous
        {
            get
            {
                return Username.ToUpper()=="GUEST";
            }
        }

        /// <summary>
        /// Raw access to the remembered plain text; unlike the Password setter it hashes nothing
        /// and changes no attribute.
        /// </summary>
        public string InsertedPassword
        {
            get
            {
                return _insertedPassword;
            }
            set
            {
                _insertedPassword = value;
            }
        }

        /// <summary>
        /// The getter returns the remembered plain text, not the stored value; HashPassword gives
        /// the stored hash.
        /// </summary>
        public string Password
        {
            get
            {
                return _insertedPassword;
            }
            set
            {
                // Null and empty values are ignored, so this setter can never clear the stored
                // hash.
                if (value != string.Empty && value != null)
                {
                    string hashpassword = string.Empty;

                    CheckAttributes();

					// The old hash is kept for comparison; CreateHash gives the same output for
					// the same input (ValidatePassword relies on that), so setting the current
					// password again leaves PasswordChanged untouched.
					string oldpassword=_Attributes.Password;
					
					MicroCoreModule.CreateHash(value, ref hashpassword);

                    _Attributes.Password = SetAttrribute(_Attributes.Password, hashpassword);

                    _insertedPassword = value;


					if(oldpassword!=_Attributes.Password)
					{
						PasswordChanged=DateTime.Now;
					}

                    
                    // The crypto provider is told only after both the new hash and the plain text
                    // are in place, so it sees the account in its new state.
                    if (_BusinessCore.CryptoProvider != null)
                        _BusinessCore.CryptoProvider.PasswordChanged(this);
                    
                }
            }
        }

        public DateTime PasswordValidTo
        {
            get
            {
                CheckAttributes("PasswordValidTo");

                // Both DateTime.MinValue and the database null date mean "no expiry" and are
                // reported as DateTime.MaxValue.
                if (_Attributes.PasswordValidTo == DateTime.MinValue || _Attributes.PasswordValidTo == DBEngine.DATETIME_NULL_VALUE)
                    return DateTime.MaxValue;
                else
                    return _Attributes.PasswordValidTo;

            }
            set
            {
                // The mapping runs back the other way: setting MaxValue stores MinValue, which the
                // getter turns into MaxValue again, so the round trip keeps "no expiry".
                if (value == DateTime.MaxValue)
                    _Attributes.PasswordValidTo = SetAttrribute(_Attributes.PasswordValidTo, DateTime.MinValue);
                else
                    _Attributes.PasswordValidTo = SetAttrribute(_Attributes.PasswordValidTo, value);
            }
        }

		public DateTime PasswordChanged
		{
			get
			{
				CheckAttributes("PasswordChanged");
				return _Attributes.PasswordChanged;
			}
			set
			{
				_Attributes.PasswordChanged=SetAttrribute(_Attributes.PasswordChanged, value);
			}
		}


        public bool PasswordExpired
        {
            get
            {
                // True only for a real date in the past; because an unset date reads as MaxValue,
                // an account with no expiry date never counts as expired.
                if (PasswordValidTo > DateTime.MinValue && PasswordValidTo < DateTime.MaxValue && PasswordValidTo < DateTime.Now)
                    return true;
                else
                    return false;
            }
            set
            {
                    // Setting true moves the expiry date to now, so the password counts as expired
                    // from then on; setting false does nothing, so expiry cannot be lifted through
                    // this property.
                    if(value)
                        PasswordValidTo=DateTime.Now;
            }
        }

        /// <summary>
        /// Raw stored hash; the setter stores the value as given, without hashing it, updating
        /// PasswordChanged or notifying the crypto provider.
        /// </summary>
        [ExchangeAttrs(true)]
        public string HashPassword
        {
            get
            {
                CheckAttributes("Password");
                return _Attributes.Password;
            }
            set
            {
                _Attributes.Password = SetAttrribute(_Attributes.Password, value);
            }
        }

        /// <summary>
        /// Read-only here; this class never changes the attempt count or LastAccess below.
        /// </summary>
        public int LoginAttempts
        {
            get
            {
                CheckAttributes("LoginAttempts");
				return _Attributes.LoginAttempts;
            }
        }

        [ExchangeAttrs(true)]
        public bool Disabled
        {
            get
            {
                CheckAttributes("Disabled");
                return _Attributes.Disabled;
            }
            set
            {
                _Attributes.Disabled = SetAttrribute(_Attributes.Disabled, value);
            }
        }

        public DateTime LastAccess
        {
            get
            {
                CheckAttributes("LastAccess");
				return _Attributes.LastAccess;
            }
        }

        [ExchangeAttrs(true)]
        public string Note
        {
            get
            {
                CheckAttributes("Note");
                return _Attributes.Note;
            }
            set
            {
                _Attributes.Note = SetAttrribute(_Attributes.Note, value);
            }
        }

        [ExchangeAttrs(true)]
        public string InternalNote
        {
            get
            {
                CheckAttributes("InternalNote");
                return _Attributes.InternalNote;
            }
            set
            {
                _Attributes.InternalNote = SetAttrribute(_Attributes.InternalNote, value);
            }
        }

        [ExchangeAttrs(true)]
        public DateTime RegistrationDate
        {
            get
            {
                CheckAttributes("RegistrationDate");
                return _Attributes.RegistrationDate;
            }
            set
            {
                _Attributes.RegistrationDate = SetAttrribute(_Attributes.RegistrationDate, value);
            }
        }

        [ExchangeAttrs(true)]
        public double RateForPointsGain
        {
            get
            {
                CheckAttributes("RateForPointsGain");

                // Int32.MinValue is the unset marker for this column, so an account without a rate
                // reads as 1.0, and a stored 2.5 reads as 2.5.
                return _Attributes.RateForPointsGain == Int32.MinValue ? 1.0 : _Attributes.RateForPointsGain;
            }
            set
            {
                _Attributes.RateForPointsGain = SetAttrribute(_Attributes.RateForPointsGain, value);
            }
        }
        
        /// <summary>
        /// Backed by the PointsAccountDisabled column and holds an EnumPointsAccountState value as
        /// a short; 0 means "use the loyalty default", as PointsAccountState shows.
        /// </summary>
        [ExchangeAttrs(true)]
        public Int16 PointsAccountAccess
        {
            get
            {
				CheckAttributes("PointsAccountDisabled");
                return _Attributes.PointsAccountDisabled;
            }
            set
            {
				_Attributes.PointsAccountDisabled = SetAttrribute(_Attributes.PointsAccountDisabled, value);
            }
        }
        
        [ExchangeAttrs(true)]
        public string RegistrationDomain
        {
            get
            {
                CheckAttributes("RegistrationDomain");
				return _Attributes.RegistrationDomain;
            }
            set
            {
                _Attributes.RegistrationDomain = SetAttrribute(_Attributes.RegistrationDomain, value);
            }
        }

        [ExchangeAttrs(true)]
        public string RegistrationIPAddress
        {
            get
            {
                CheckAttributes("RegistrationIPAddress");
                return _Attributes.RegistrationIPAddress;
            }
            set
            {
                _Attributes.RegistrationIPAddress = SetAttrribute(_Attributes.RegistrationIPAddress, value);
            }
        }

        /// <summary>
        /// Generic custom fields (Text1 to Text5, Number1 to Number3, Date1 to Date3, Sign1 to
        /// Sign3) with no meaning in this class; each follows the same CheckAttributes and
        /// SetAttrribute pattern.
        /// </summary>
        [ExchangeAttrs(true)]
        public string Text1
        {
            get
            {
                CheckAttributes("Text1");
                return _Attributes.Text1;
            }
            set
            {
                _Attributes.Text1 = SetAttrribute(_Attributes.Text1, value);
            }
        }

        [ExchangeAttrs(true)]
        public string Text2
        {
            get
            {
                CheckAttributes("Text2");
                return _Attributes.Text2;
            }
            set
            {
                _Attributes.Text2 = SetAttrribute(_Attributes.Text2, value);
            }
        }

        [ExchangeAttrs(true)]
        public string Text3
        {
            get
            {
                CheckAttributes("Text3");
                return _Attributes.Text3;
            }
            set
            {
                _Attributes.Text3 = SetAttrribute(_Attributes.Text3, value);
            }
        }

        [ExchangeAttrs(true)]
        public string Text4
        {
            get
            {
                CheckAttributes("Text4");
                return _Attributes.Text4;
            }
            set
            {
                _Attributes.Text4 = SetAttrribute(_Attributes.Text4, value);
            }
        }

        [ExchangeAttrs(true)]
        public string Text5
        {
            get
            {
                CheckAttributes("Text5");
                return _Attributes.Text5;
            }
            set
            {
                _Attributes.Text5 = SetAttrribute(_Attributes.Text5, value);
            }
        }

        [ExchangeAttrs(true)]
        public double Number1
        {
            get
            {
                CheckAttributes("Number1");
                return _Attributes.Number1;
            }
            set
            {
                _Attributes.Number1 = SetAttrribute(_Attributes.Number1, value);

            }
        }

        [ExchangeAttrs(true)]
        public double Number2
        {
            get
            {
                CheckAttributes("Number2");
                return _Attributes.Number2;
            }
            set
            {
                _Attributes.Number2 = SetAttrribute(_Attributes.Number2, value);
            }
        }

        [ExchangeAttrs(true)]
        public double Number3
        {
            get
            {
                CheckAttributes("Number3");
                return _Attributes.Number3;
            }
            set
            {
                _Attributes.Number3 = SetAttrribute(_Attributes.Number3, value);
            }
        }

        [ExchangeAttrs(true)]
        public DateTime Date1
        {
            get
            {
                CheckAttributes("Date1");
                return _Attributes.Date1;
            }
            set
            {
                _Attributes.Date1 = SetAttrribute(_Attributes.Date1, value);
            }
        }

        [ExchangeAttrs(true)]
        public DateTime Date2
        {
            get
            {
                CheckAttributes("Date2");
                return _Attributes.Date2;
            }
            set
            {
                _Attributes.Date2 = SetAttrribute(_Attributes.Date2, value);
            }
        }

        [ExchangeAttrs(true)]
        public DateTime Date3
        {
            get
            {
                CheckAttributes("Date3");
                return _Attributes.Date3;
            }
            set
            {
                _Attributes.Date3 = SetAttrribute(_Attributes.Date3, value);
            }
        }

        [ExchangeAttrs(true)]
        public bool Sign1
        {
            get
            {
                CheckAttributes("Sign1");
                return _Attributes.Sign1;
            }
            set
            {
                _Attributes.Sign1 = SetAttrribute(_Attributes.Sign1, value);
            }
        }

        [ExchangeAttrs(true)]
        public bool Sign2
        {
            get
            {
                CheckAttributes("Sign2");
                return _Attributes.Sign2;
            }
            set
            {
                _Attributes.Sign2 = SetAttrribute(_Attributes.Sign2, value);
            }
        }

        [ExchangeAttrs(true)]
        public bool Sign3
        {
            get
            {
                CheckAttributes("Sign3");
                return _Attributes.Sign3;
            }
            set
            {
                _Attributes.Sign3 = SetAttrribute(_Attributes.Sign3, value);
            }
        }

		[ExchangeAttrs(true)]
		public bool PublicDeliveryAddress
		{
			get
			{
				CheckAttributes("PublicDeliveryAddress");
				return _Attributes.PublicDeliveryAddress;
			}
			set
			{
				_Attributes.PublicDeliveryAddress=SetAttrribute(_Attributes.PublicDeliveryAddress, value);
			}
		}

		[ExchangeAttrs(true)]
		public bool SendNews
		{
			get
			{
				CheckAttributes("SendNews");
				return _Attributes.SendNews;
			}
			set
			{
				_Attributes.SendNews=SetAttrribute(_Attributes.SendNews, value);
			}
		}

		[ExchangeAttrs(true)]
		public bool TaxPaperNeeded
		{
			get
			{
				CheckAttributes("TaxPaperNeeded");
				return _Attributes.TaxPaperNeeded;
			}
			set
			{
				_Attributes.TaxPaperNeeded=SetAttrribute(_Attributes.TaxPaperNeeded, value);
			}
		}

		[ExchangeAttrs(true)]
		public bool IsDealer
		{
			get
			{
				CheckAttributes("IsDealer");
				return _Attributes.IsDealer;
			}
			set
			{
				_Attributes.IsDealer=SetAttrribute(_Attributes.IsDealer, value);
			}
		}

        /// <summary>
        /// The ID properties are read-only; a relation is changed through its object property,
        /// whose setter writes the ID attribute through SetProperty.
        /// </summary>
        public int IDRightsHolder
        {
            get
            {
                CheckAttributes("IDRightsHolder");
                return _Attributes.IDRightsHolder;
            }
        }

        public int IDISObject
        {
            get
            {
                CheckAttributes("IDISObject");
                return _Attributes.IDISObject;
            }
        }

        public int IDPriceList
        {
            get
            {
                CheckAttributes("IDPriceList");
                return _Attributes.IDPriceList;
            }
        }

        public int IDSubject
        {
            get
            {
                CheckAttributes("IDSubject");
                return _Attributes.IDSubject;
            }
        }

        public int IDRole
        {
            get
            {
                CheckAttributes("IDRole");
                return _Attributes.IDRole;
            }
            set
            {
                // Zero and negative values are ignored. A new Role is built for the key at once,
                // and since this path bypasses SetAttrribute the save state is raised by hand:
                // UNCHANGED becomes UPDATED, while INSERTED stays INSERTED.
                if (value > 0)
                {
					_AccountRole=new Role(_BusinessCore, value);
                    _Attributes.IDRole = value;					
                    if (_SaveState == EnumSaveState.UNCHANGED)
                        _SaveState = EnumSaveState.UPDATED;
                }
            }
        }

        public int IDParentAccount
        {
            get
            {
                CheckAttributes("IDParentAccount");
                return _Attributes.IDParentAccount;
            }
        }

        public int IDLanguage
        {
            get
            {
                CheckAttributes("IDLanguage");
                return _Attributes.IDLanguage;
            }
        }

        public int IDPaymentMethod
        {
            get
            {
                CheckAttributes("IDPaymentMethod");
                return _Attributes.IDPaymentMethod;
            }
        }

        public int IDDeliveryMethod
        {
            get
            {
                CheckAttributes("IDDeliveryMethod");
                return _Attributes.IDDeliveryMethod;
            }
        }

        public int IDCurrency
        {
            get
            {
                CheckAttributes("IDCurrency");
                return _Attributes.IDCurrency;
            }
        }
        [ExchangeAttrs(true)]
        public Role AccountRole
        {
            get
            {
                // GetPropertyValue gets the cached role and the current IDRole, and its result is
                // stored back into the cache; the other object properties below follow the same
                // pattern.
                return _AccountRole = (Role)GetPropertyValue("AccountRole", _AccountRole, IDRole);
            }
            set
            {
                // SetProperty gets the ID attribute by reference together with the new object's
                // key, or Int32.MinValue when null is assigned, so clearing the role stores the
                // unset marker.
                _AccountRole = (Role)SetProperty(_AccountRole, value, ref _Attributes.IDRole, value != null ? value.IDRole : Int32.MinValue);
            }
        }
        [ExchangeAttrs(true)]
        public Subject Subject
        {
            get
            {
                return _Subject = (Subject)GetPropertyValue("Subject", _Subject, IDSubject);
            }
            set
            {
                _Subject = (Subject)SetProperty(_Subject, value, ref _Attributes.IDSubject, value != null ? value.IDSubject : Int32.MinValue);
            }
        }

        /// <summary>
        /// Never returns null: a blank Subject is created on demand and assigned through the
        /// Subject setter, and SaveAttrs copies its key into IDSubject once it has been saved.
        /// </summary>
        public Subject SubjectObject {
            get
            {
                if (Subject == null)
                {
                    Subject = new Subject(_BusinessCore);
                }

                return Subject;
            }
        }

        /// <summary>
        /// Read-only; new accounts receive a fresh rights holder in the parameterless constructor
        /// and in the external-ID constructor, and SaveAttrs saves it before the account record.
        /// </summary>
        public RightsHolder RightsHolder
        {
            get
            {
                return _RightsHolder = (RightsHolder)GetPropertyValue("RightsHolder", _RightsHolder, IDRightsHolder);
            }
        }
        [ExchangeAttrs(true)]
        public PriceList PreSelectPriceList
        {
            get
            {
                return _PreSelectPriceList = (PriceList)GetPropertyValue("PreSelectPriceList", _PreSelectPriceList, IDPriceList);
            }
            set
            {
                _PreSelectPriceList = (PriceList)SetProperty(_PreSelectPriceList, value, ref _Attributes.IDPriceList, value != null ? value.IDPriceList : Int32.MinValue);
            }

        }


        [ExchangeAttrs(true)]
        public PaymentMethod PaymentMethod
        {
            get
            {
                return _PaymentMethod = (PaymentMethod)GetPropertyValue("PaymentMethod", _PaymentMethod, IDPaymentMethod);
            }
            set
            {
                _PaymentMethod = (PaymentMethod)SetProperty(_PaymentMethod, value, ref _Attributes.IDPaymentMethod, value != null ? value.IDPaymentMethod : Int32.MinValue);
            }
        }
        [ExchangeAttrs(true)]
        public Language Language
        {
            get
            {
                return _Language = (Language)GetPropertyValue("Language", _Language, IDLanguage);
            }
            set
            {
                _Language = (Language)SetProperty(_Language, value, ref _Attributes.IDLanguage, value != null ? value.IDLanguage : Int32.MinValue);
            }
        }
        [ExchangeAttrs(true)]
        public Currency Currency
        {
            get
            {
                return _Currency = (Currency)GetPropertyValue("Currency", _Currency, IDCurrency);
            }
            set
            {
                _Currency = (Currency)SetProperty(_Currency, value, ref _Attributes.IDCurrency, value != null ? value.IDCurrency : Int32.MinValue);
            }
        }
        [ExchangeAttrs(true)]
        public DeliveryMethod DeliveryMethod
        {
            get
            {
                return _DeliveryMethod = (DeliveryMethod)GetPropertyValue("DeliveryMethod", _DeliveryMethod, IDDeliveryMethod);
            }
            set
            {
                _DeliveryMethod = (DeliveryMethod)SetProperty(_DeliveryMethod, value, ref _Attributes.IDDeliveryMethod, value != null ? value.IDDeliveryMethod : Int32.MinValue);
            }
        }
        /// <summary>
        /// Read-only; a parent is set only by the constructor that takes a parent account.
        /// </summary>
        [ExchangeAttrs(true)]
        public Account ParentAccount
        {
            get
            {
                return _ParentAccount = (Account)GetPropertyValue("ParentAccount", _ParentAccount, IDParentAccount);
            }

        }

        /// <summary>
        /// Private accessors that hold whatever is assigned; unlike the public collections they
        /// create nothing and load nothing.
        /// </summary>
        WantedProductForWeddingCollection WantedProductForWeddings
        {
            get
            {
                return _WantedProductForWeddings;
            }
            set
            {
                _WantedProductForWeddings = value;
            }


        }

        WishedProductCollection WishedProducts
        {
            get
            {
                return _WishedProducts;
            }
            set
            {
                _WishedProducts = value;
            }

        }
        public BookmarkedProductCollectionForAccount BookmarkedProductsColl
        {
            get
            {
                // Created on first use and bound to this account, so later reads and SaveAttrs
                // share the same instance.
                if (_BookmarkedProductsColl == null)
                    _BookmarkedProductsColl = new BookmarkedProductCollectionForAccount(_BusinessCore, "BookmarkedProducts",this);

                return _BookmarkedProductsColl;
            }
        }

        /// <summary>
        /// Vrati kolekci produktu ktera reprezentuje uzivatelem zaznamenane produkty.
        /// </summary>
        public SelectedProductCollection BookmarkedProducts
        {

            get
            {
                // Built only once: the collection is marked ManuallyFilled and then filled by hand
                // with one SelectedProduct per bookmark, in the bookmark collection's order.
                if (_BookmarkedProducts == null)
                {
                    _BookmarkedProducts = new SelectedProductCollection(_BusinessCore, "BokmarkedProducts");

                    _BookmarkedProducts.ManuallyFilled = true;
                    for (int i = 0; i < BookmarkedProductsColl.Count; i++)
                    {
                        SelectedProduct pdt = new SelectedProduct(_BusinessCore, BookmarkedProductsColl[i].Product);
                        _BookmarkedProducts.Add(pdt);
                    }
                }    

                return _BookmarkedProducts;
            }


        }


        /// <summary>
        /// Builds a new collection on every call and caches nothing. The ordering argument is a
        /// constraint name looked up in the configuration, and descending sets the sort direction.
        /// </summary>
        public SelectedProductCollection GetSortedBookmarkedProducts(string ordering,bool descending)
        {
            SelectedProductCollection spc = new SelectedProductCollection(_BusinessCore, "SortedBookmarkedProducts");
            Ordering order = new Ordering(_BusinessCore.Config.GetConstraint(ordering));
            order.IsDesc = descending;
            
            spc.ManuallyFilled = true;
            
            // The view is a separate collection from BookmarkedProductsColl; if GetView does not
            // return that type, the method returns an empty collection.
            BookmarkedProductCollectionForAccount bpc = BookmarkedProductsColl.GetView() as BookmarkedProductCollectionForAccount;

            if (bpc != null)
            {
                // The ordering is added to the view's own query only, so the shared collection's
                // filter is left unchanged.
                bpc.DynamicSql.Ordering.Add(order);
                for (int i = 0; i < bpc.Count; i++)
                {
                    SelectedProduct pdt = new SelectedProduct(_BusinessCore, bpc[i].Product);
                    spc.Add(pdt);
                }
            }

            return spc;
        }


        public OrderCollection Orders
        {
            get
            {
                // Created on first use as an AccountOrderCollection bound to this account.
                if (_Orders == null)
                    _Orders = new AccountOrderCollection(_BusinessCore, "Orders",this);

                return _Orders;
            }

        }

        /// <summary>
        /// The new order is added to Orders only if that collection already exists, so calling this
        /// never creates or loads it; CreateNewOrderAnAddToColl always creates it.
        /// </summary>
        public Order AddNewOrder()
        {
            Order order = new Order(_BusinessCore, this);
            if (_Orders != null) Orders.Add(order);
            return order;
        }

        public Order AddNewOrder(Account Partner)
        {
            Order order = new Order(_BusinessCore, this, Partner);
            if (_Orders != null) Orders.Add(order);
            return order;
        }
        /// <summary>
        /// Private accessor with no lazy creation, like WantedProductForWeddings.
        /// </summary>
        DiscountForAccountCollection DiscountForAccounts
        {
            get
            {
                return _DiscountForAccounts;
            }
            set
            {
                _DiscountForAccounts = value;
            }

        }

        public AccountCollection SubAccounts
        {
            get
            {
                // The collection is keyed by IDAccount as it stands when first read.
                if (_SubAccounts == null)
                    _SubAccounts = new SubAccountCollection(_BusinessCore, "SubAccounts", IDAccount);

                return _SubAccounts;
            }
        }
        [ExchangeAttrs(true, "Account")]
        public AccountInAccountGroupCollectionForAccount AccountInAccountGroups
        {
            get
            {
                if (_AccountInAccountGroups == null)
                    _AccountInAccountGroups = new AccountInAccountGroupCollectionForAccount(_BusinessCore, "AccountInAccountGroups",this);

                return _AccountInAccountGroups;
            }
        }

        protected override BaseAttributes Attributes
        {
            get
            {
                return _Attributes;
            }
        }

        /// <summary>
        /// Empty because the record is created by the _Attributes field initializer.
        /// </summary>
        protected override void CreateAttributes()
        {
        }

        /// <summary>
        /// Every database call in this class goes to the account module of the micro core returned
        /// here; the password request methods cast it to AccountModule.
        /// </summary>
        protected override Quaretix.InShop.MicroCore.BaseModule Get_Module()
        {
            return _BusinessCore.MicroCore.Users.Accounts.Account;
        }


        /// <summary>
        /// Registration is skipped when the core has no crypto provider, and so is the
        /// PasswordChanged notification.
        /// </summary>
        void CryptRegisterCurrentAccount()
        {            
            if (_BusinessCore.CryptoProvider != null)
                _BusinessCore.CryptoProvider.RegisterAccount(this);
        }



        public Account(BusinessCore inBusinessCore, Int32 PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        {
			CryptRegisterCurrentAccount();
        }



        /// <summary>
        /// No base constructor runs with the core here, so _BusinessCore is set by hand before
        /// anything uses it. Registration happens before the load, while the attributes are still
        /// empty.
        /// </summary>
        internal Account(BusinessCore inBusinessCore, String UserName) 
        {
            _BusinessCore = inBusinessCore;
			CryptRegisterCurrentAccount();
            LoadByUserName(UserName);
        }

        /// <summary>
        /// Loads by provider name and numeric ID; unlike the user name constructor, this one does
        /// not call CryptRegisterCurrentAccount.
        /// </summary>
        internal Account(BusinessCore inBusinessCore, string ProviderName,short ProviderID)
        {
            _BusinessCore = inBusinessCore;
            LoadByProvider(ProviderName, ProviderID);
        }

        /// <summary>
        /// Looks up an existing account by external ID within NestID and passes
        /// InvokeErrorOnMissing on to the base constructor.
        /// </summary>
        public Account(
                Int32 ISObjectType
            , BusinessCore inBusinessCore
            , string inExternalID
            , int NestID
            , bool InvokeErrorOnMissing
        ) : base(1, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing)
        {
			CryptRegisterCurrentAccount();
        }

        public Account(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        {
            CryptRegisterCurrentAccount();
        }

        /// <summary>
        /// Konstruktor, pouzije se, pokud je vytvareny objekt soucasti nejakeho jineho, a muze zustat v kukone /bez save/. 
        /// </summary>
        public Account(BusinessCore inBusinessCore):base(1,inBusinessCore)
        {
			// A new account owns a new rights holder of the ACCOUNT type; it is saved in
			// SaveAttrs, which then copies its key into IDRightsHolder.
			_RightsHolder=new RightsHolder(_BusinessCore, EnumRightHolderType.ACCOUNT);
			CryptRegisterCurrentAccount();
        }

        /// <summary>
        /// Only delegates to the base implementation.
        /// </summary>
        protected override void SaveDataToCache(ObjectData Data)
        {
            base.SaveDataToCache(Data);
        }

        internal Account(BusinessCore inBusinessCore,Account ParentAccount)
            : this(inBusinessCore)
        {
            // The parent's key is copied into IDParentAccount, so a parent still in the INSERTED
            // state, which has no stored key yet, is rejected with EObjectNotInserted.
            if (ParentAccount.SaveState == EnumSaveState.INSERTED)
                throw new Quaretix.InShop.Misc.Exceptions.EObjectNotInserted("Parent account not saved!");


            _ParentAccount = ParentAccount;
            _Attributes.IDParentAccount = ParentAccount.IDAccount;
			CryptRegisterCurrentAccount();
        }

        public Account(
                BusinessCore inBusinessCore
            , string inExternalID
            , int NestID
            , bool InvokeErrorOnMissing
        ) : base(1, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing)
        {
			// A rights holder is created only when the base constructor left the object as
			// INSERTED, that is as a new account and not one found by external ID.
			if(_SaveState==EnumSaveState.INSERTED)
				_RightsHolder=new RightsHolder(_BusinessCore, EnumRightHolderType.ACCOUNT);
			
			CryptRegisterCurrentAccount();
        }

        protected void LoadByUserName(string UserName)
        {
            RESULT_STATE ret;
            // usernameKey is int.MinValue here, so the read always goes to the database;
            // LoadByPrimaryKey is reached only for a known key.
            int usernameKey = int.MinValue;

            if (usernameKey == int.MinValue)
            {
                BaseData Data = AssignDataToMicroCore();
                AccountModule module = _BusinessCore.MicroCore.Users.Accounts.Account;

                // The stored procedure registered as "UserName" supplies the SQL name for the read
                // and, after a successful read, the table mapping.
                SimpleProcedure loadaccountbyusername = GetProcedure("UserName");
                ret = module.ReadAccountByUsername(UserName, ref Data, loadaccountbyusername.SqlName);
                
                if (ret == RESULT_STATE.FINISHED)
                {
                    _BusinessCore.DebugToDB("ReadAccountByUserName status=finished");
                    // The mapped tables are attached before the prefix and key are taken from the
                    // data, so those steps see the procedure's table layout; the data is cached
                    // last.
                    Data.Data.Tables = loadaccountbyusername.MappedTables;
                    _Prefix = GetDataPrefix(Data);
                    _BusinessCore.DebugToDB("GetDataPrefix completed");
                    SetPrimaryKey(Data.Data);
                    _BusinessCore.DebugToDB("SetPrimaryKey completed");
                    _BusinessCore.DebugToDB("SavePrimaryKeyForUserNameToCache completed");
                    SaveDataToCache(Data.Data);
                    _BusinessCore.DebugToDB("SaveDataToCache completed");
                }
                else
                {
                    // Any result other than FINISHED, including a missing user, is turned into an
                    // exception, so the constructor never returns a half-loaded account.
                    throw _BusinessCore.GetExceptionByResult(ret, module.LastException);
                }
            }
            else
            {
                LoadByPrimaryKey(usernameKey);

            }
        }

        /// <summary>
        /// Same steps as LoadByUserName, but it reads through the "Provider" procedure with the
        /// provider name and ID as the lookup pair.
        /// </summary>
        protected void LoadByProvider(string ProviderName, short ProviderID)
        {

            RESULT_STATE ret;
            int usernameKey = int.MinValue;

            

            if (usernameKey == int.MinValue)
            {
                BaseData Data = AssignDataToMicroCore();
                AccountModule module = _BusinessCore.MicroCore.Users.Accounts.Account;

                SimpleProcedure loadaccountbyproviderid = GetProcedure("Provider");
                ret = module.ReadAccountByProvider(ProviderName, ProviderID, ref Data, loadaccountbyproviderid.SqlName);

                if (ret == RESULT_STATE.FINISHED)
                {
                    _BusinessCore.DebugToDB("ReadAccountByProvider status=finished");
                    Data.Data.Tables = loadaccountbyproviderid.MappedTables;
                    _Prefix = GetDataPrefix(Data);
                    _BusinessCore.DebugToDB("GetDataPrefix completed");
                    SetPrimaryKey(Data.Data);
                    _BusinessCore.DebugToDB("SetPrimaryKey completed");
                    _BusinessCore.DebugToDB("SavePrimaryKeyForUserNameToCache completed");
                    SaveDataToCache(Data.Data);
                    _BusinessCore.DebugToDB("SaveDataToCache completed");
                }
                else
                {
                    throw _BusinessCore.GetExceptionByResult(ret, module.LastException);
                }
            }
            else
            {
                LoadByPrimaryKey(usernameKey);

            }
        }

        
        /// <summary>
        /// The password is hashed as given and compared with the stored hash; on a mismatch the
        /// upper-cased password is hashed and compared too. For example, if the stored hash came
        /// from "SECRET", the input "secret" fails the first compare and passes the second.
        /// </summary>
        public bool ValidatePassword(string Password)
        {
            string hashpassword = string.Empty;
            MicroCoreModule.CreateHash(Password, ref hashpassword);

            bool valid = hashpassword.CompareTo(HashPassword) == 0;

            if (!valid)
            {
                MicroCoreModule.CreateHash(Password.ToUpper(), ref hashpassword);
                valid = hashpassword.CompareTo(HashPassword) == 0;
            }
            else
            {
                // The plain text is remembered only when the input matched in its own form, not
                // when only the upper-cased retry matched.
                _insertedPassword = Password;
            }

            return valid;
        }

        protected override void SaveAttrs(bool CheckVersion)
        {
            // When FromOrder is set, only a new account is written; an existing account reached
            // through an order is skipped entirely, including its subject and collections.
            if (!FromOrder || (FromOrder && this.SaveState == EnumSaveState.INSERTED))
            {
                if (!this.ObjectNotSaved)
                    MarkAsChangedByDependantISObjectBases();

                // The subject and rights holder are saved before the base record because their new
                // keys must be copied into IDSubject and IDRightsHolder first.
                if (_Subject != null)
                {
                    _Subject.Save(CheckVersion);
                    _Attributes.IDSubject = SetAttrribute(_Attributes.IDSubject, _Subject.IDSubject);
                }

                if (_RightsHolder != null)
                {
                    RightsHolder.Save(CheckVersion);
                    _Attributes.IDRightsHolder = SetAttrribute(_Attributes.IDRightsHolder, RightsHolder.IDRightsHolder);
                }

                base.SaveAttrs(CheckVersion);

                // The collections and the points account are saved after the base record, and only
                // those that were created on this instance.
                if (_AccountInAccountGroups != null)
                    _AccountInAccountGroups.SaveCollection(CheckVersion);
                if (_BookmarkedProductsColl != null)
                    _BookmarkedProductsColl.SaveCollection(CheckVersion);
                if (_PointsAccount != null)
                    _PointsAccount.Save(CheckVersion);
                
            }

        }

		public override void MarkAsChangedByDependantISObjectBases()
		{
			bool accchanged = false;

			// Only the subject is checked: if it still has unsaved changes, the account is marked
			// as well through MarkAsSend, so it gets written together with it.
			if (this._Subject != null)
			{
				this._Subject.MarkAsChangedByDependantISObjectBases();
				if (_Subject.ObjectNotSaved) accchanged = true;
			}



			if (accchanged) MarkAsSend();
		}

		protected override EnumSaveState GetPropertiesState()
		{
			EnumSaveState state=base.GetPropertiesState();
			
			// Any non-UNCHANGED result from the rights holder or either collection raises the
			// state to UPDATED. For example, base UNCHANGED with one changed bookmark gives
			// UPDATED, while a base state of INSERTED survives when all three are UNCHANGED.
			state=(WriteSinglePropertyToSaveInfos(_RightsHolder, "RightsHolder")==EnumSaveState.UNCHANGED) ? state : EnumSaveState.UPDATED;
			state=(WriteCollectionToSaveInfos(_AccountInAccountGroups, "_AccountInAccountGroups")==EnumSaveState.UNCHANGED) ? state : EnumSaveState.UPDATED;
			state=(WriteCollectionToSaveInfos(_BookmarkedProductsColl, "BookmarkedProducts")==EnumSaveState.UNCHANGED) ? state : EnumSaveState.UPDATED;

			return state;
		}

        protected void SavePrimaryKeyForUserNameToCache()
        {
            // The cache key prefix is the upper-cased runtime type name wrapped in a fixed
            // pattern, and the user name is the entry key; the entry expires 20 minutes after it
            // is written.
            string keyprefix = this.GetType().ToString().ToUpper();
            keyprefix = string.Format("$$__{0}_ByUserName_&_",keyprefix);

            _BusinessCore.Cache.Add(keyprefix, Username, Attributes.GetPrimaryKey(), 0, 0, 0, 0, 0, 3, DateTime.Now.AddMinutes(20));
        }

        protected int LoadPrimaryKeyForUserNameFromCache(string UserName)
        {
            string keyprefix = this.GetType().ToString().ToUpper();
            keyprefix = string.Format("$$__{0}_ByUserName_&_", keyprefix);

            object obj = _BusinessCore.Cache.Get(keyprefix, UserName, 0, 0, 0, 0, 0);

            
            // A missing entry, or one that is not an int, reads as Int32.MinValue, the same unset
            // marker used for IDs.
            if (obj != null && obj is int)
                return (int)obj;
            else
                return Int32.MinValue;
        }

        public Subject CreateNewSubject()
        {
            // Replaces the subject field directly, without SetProperty, so IDSubject changes only
            // when SaveAttrs saves the new subject and copies its key.
            _Subject = new Subject(_BusinessCore);
            return _Subject;

        }

        public Account CreateSubAccount()
        {
            // Goes through the parent constructor, so it throws while this account is still
            // unsaved.
            return new Account(_BusinessCore, this);

        }

        public AccountGroupCollection AccountGroupCollection
        {
            get
            {
                // Created on first use and bound to this account; unlike AccountInAccountGroups,
                // it is not saved by SaveAttrs.
                if (_AccountGroupCollectionForAccount == null)
                    _AccountGroupCollectionForAccount = new AccountGroupCollectionForAccount(_BusinessCore, "AccountGroupsForAccount",this);

                return _AccountGroupCollectionForAccount;
            }

        }


        public AccountInAccountGroup AddAccountGroup(AccountGroup inAccountGroup)
        {
            // The membership is added to AccountInAccountGroups and written when the account is
            // saved, not at once.
            AccountInAccountGroup AIAG = new AccountInAccountGroup(_BusinessCore, this, inAccountGroup, true);

            AccountInAccountGroups.Add(AIAG);
            return AIAG;
        }


		public BookmarkedProduct AddBookmarkedProduct(Product Product)
		{
            // An existing bookmark for the product is returned unchanged, so adding the same
            // product twice gives one bookmark.
            BookmarkedProduct bpdt = BookmarkedProductsColl.FindBookmark(Product.PrimaryKey);

            if (bpdt == null)
            {
                bpdt = new BookmarkedProduct(_BusinessCore, Product, this, true);

                BookmarkedProductsColl.Add(bpdt);

                // The flat product view is updated only if it has already been built; otherwise it
                // picks up the new bookmark when it is first read.
                if (_BookmarkedProducts != null)
                    _BookmarkedProducts.Add(new SelectedProduct(_BusinessCore, bpdt.Product));
            }

            return bpdt;
		}
        public BookmarkedProduct AddBookmarkedProduct(int IDProduct)
        {
            // Builds the product from its key and reuses the overload above, including its
            // duplicate check.
            Product prod = new Product(_BusinessCore, IDProduct);
            return AddBookmarkedProduct(prod);
        }

        public void RemoveBookmarkedProduct(int IDProduct)
        {
            BookmarkedProductsColl.RemoveBookmark(IDProduct);
            // Only the first matching entry in the flat view is removed, which is enough because
            // bookmarks are never duplicated.
            if (_BookmarkedProducts != null)
                for (int i = 0; i < _BookmarkedProducts.Count; i++)
                {
                    if (_BookmarkedProducts[i].IDProduct == IDProduct)
                    {
                        _BookmarkedProducts.Remove(i);
                        break;
                    }
                }

        }
        public void RemoveBookmarkedProduct(Product Product)
        {
            RemoveBookmarkedProduct(Product.IDProduct);
       }
        private void RemoveAccountGroup(AccountGroup AccountGroup)
        {

            // Unlike AddAccountGroup, the removal is written at once: a membership object for this
            // account and group is signed as deleted and saved immediately.
            AccountInAccountGroup AIAG = new AccountInAccountGroup(_BusinessCore, this, AccountGroup, false);
            AIAG.SignedAsDeleted(true);
            AIAG.Save();
        }



        public Order CreateNewOrder()
        {
            // The new order is not added to any collection; CreateNewOrderAnAddToColl does that.
            Order order = null;
            order = new Order(_BusinessCore, this);

            return order;
        }

        public Order CreateNewOrderAnAddToColl()
        {
            Order neworder = CreateNewOrder();
            Orders.Add(neworder);
            return neworder;
        }

		private Quaretix.InShop.BusinessLayer.Loyalty.LoyaltySetting LoyaltySetting
		{
			get
			{
				// Built on first use; PointsAccountState reads the default state from it.
				if (_loyaltySetting == null)
					_loyaltySetting = new Quaretix.InShop.BusinessLayer.Loyalty.LoyaltySetting(_BusinessCore);

				return _loyaltySetting;
			}
		}

        
        //points props
        private Loyalty.LoyalityPointsAccount _PointsAccount= null;
        public Loyalty.LoyalityPointsAccount PointsAccount
        {
            get
            {
                // Created on first use for this account, and saved by SaveAttrs only if it was
                // created.
                if (_PointsAccount == null)
                    _PointsAccount = new Loyalty.LoyalityPointsAccount(_BusinessCore, this);

                return _PointsAccount;
            }
        }


		///<summary>Loyalty points account state</summary>
        public enum EnumPointsAccountState
		{
			/// <summary>
			/// The stored values are cast straight from the PointsAccountAccess short, so these
			/// numbers must not change.
			/// </summary>
			ACTIVE =1,
			SUSPENDED = 2,
			DISABLED = 3,
			/// <summary>
			/// Not active until the customer's orders activate it (state of accounts that are not
			/// created automatically).
			/// </summary>
			WAITINGFORORDERS = 4,
		}


		public EnumPointsAccountState PointsAccountState
		{
			get
			{
				// A stored 0 means "not set" and follows the loyalty default; for example, with a
				// default of ACTIVE, 0 reads as ACTIVE and 2 reads as SUSPENDED.
				return this.PointsAccountAccess == 0 ? LoyaltySetting.DefaultLoyaltyAccountState : (Account.EnumPointsAccountState)this.PointsAccountAccess;
			}
			set
			{
				// Storing any state, even the current default, writes a non-zero value, so the
				// account no longer follows later changes to the default.
				this.PointsAccountAccess = (short)value;
			}
		}


        /// <summary>
        /// Disables an account
        /// </summary>
        public void Disable(bool reset,string remark)
        {
			// Acts only on an ACTIVE account; suspended, disabled and waiting accounts are left as
			// they are and nothing is saved.
			if (this.PointsAccountState == EnumPointsAccountState.ACTIVE)
			{
				// One group ID is created per call, so the balance debit made in this call is
				// tagged with it.
				string groupID = Guid.NewGuid().ToString();

				PointsAccountState = EnumPointsAccountState.DISABLED;
				PointsAccount.Remark = remark;

				// With reset, waiting points are cancelled first and then the whole current
				// balance is debited; for example, a balance of 120 gets an admin transaction of
				// -120. A balance of zero or less creates no transaction.
				if (reset)
				{
					string reason = "Account disabled";
					if (!string.IsNullOrEmpty(remark)) reason = reason + ": " + remark;

					PointsAccount.CancelAllWaitingPoints(remark);

					if (PointsAccount.PointsValue > 0)
					{
						PointsAccount.makeAdminPointTransaction(-PointsAccount.PointsValue, reason, true, groupID);
					}
				}

				// Save writes the new state; the points account is saved by SaveAttrs because it
				// was created above.
				Save();
			}
        }
        public void Enable(bool reset, string remark)
        {
            // Acts on any state other than ACTIVE, so it also turns a suspended or waiting account
            // active, with the same optional reset of points.
            if (this.PointsAccountState != EnumPointsAccountState.ACTIVE)
			{
				string groupID = Guid.NewGuid().ToString();

				PointsAccountState = EnumPointsAccountState.ACTIVE;
				PointsAccount.Remark = remark;

				if (reset)
				{
					string reason = "Account reset and re-enabled";
					if (!string.IsNullOrEmpty(remark)) reason = reason + ": " + remark;

					PointsAccount.CancelAllWaitingPoints(remark);

					if (PointsAccount.PointsValue > 0)
					{
						PointsAccount.makeAdminPointTransaction(-PointsAccount.PointsValue, reason ,true, groupID);
					}
				}

				Save();
			}
        }

        /// <summary>
        /// Suspends an account
        /// </summary>
        public void Suspend(string remark)
        {
            // Only an ACTIVE account can be suspended, and only a SUSPENDED one resumed, so a
            // DISABLED account must go through Enable.
            if (this.PointsAccountState == EnumPointsAccountState.ACTIVE)
			{
                PointsAccount.Remark = remark;
                PointsAccountState = EnumPointsAccountState.SUSPENDED;
                Save();
            }
        }

        /// <summary>
        /// Resumes an account
        /// </summary>
        public void Resume(string remark)
        {
            if (this.PointsAccountState == EnumPointsAccountState.SUSPENDED)
			{
                PointsAccount.Remark = remark;
                PointsAccountState = EnumPointsAccountState.ACTIVE;
                Save();
            }
        }

        public void DisableNewPasswordReguest()
        {
            AccountModule module = (AccountModule)Get_Module();
            RESULT_STATE result;

            // Any result other than FINISHED becomes an exception; nothing is returned on success.
            if ((result = module.DisableRequestForNewPassword(this.IDAccount)) != RESULT_STATE.FINISHED)
                throw _BusinessCore.GetExceptionByResult(result, module.LastException);
        }

        public string WriteNewPasswordRequest()
        {
            // The "N" format gives 32 hex digits without hyphens, and this same code is returned
            // to the caller for the later check.
            string code = Guid.NewGuid().ToString("N");
            AccountModule module = (AccountModule)Get_Module();
            RESULT_STATE Result;

            Result = module.WriteRequestForNewPassword(code, this.IDAccount);

            if (Result == RESULT_STATE.FINISHED)
                return code;
            else
                throw _BusinessCore.GetExceptionByResult(Result, module.LastException);

        }

        public bool ValidNewPasswordRequest(string Code, int ValidityTime)
        {

            bool valid = false;
            AccountModule module = (AccountModule)Get_Module();
            RESULT_STATE Result;
            
            string tCode = String.Empty;
            DateTime Date = new DateTime();

            Result = module.ReadRequestForNewPassword(this.IDAccount
                                                    , out tCode
                                                    , out Date);

            if (Result == RESULT_STATE.FINISHED)
            {
                // ValidityTime is counted in days from the stored request date; for example, a
                // request made on the 1st at 10:00 with ValidityTime 2 is valid until the 3rd at
                // 10:00.
                Date = Date.AddDays(ValidityTime);

                // The codes are compared without regard to case, and an empty stored code is never
                // accepted, even if an empty code is passed in.
                if (DateTime.Now < Date && tCode.ToLower().CompareTo(Code.ToLower()) == 0 && tCode != String.Empty)
                    valid = true;

                return valid;
            }
            else
                throw _BusinessCore.GetExceptionByResult(Result, module.LastException);

        }

        /// <summary>
        /// Set by callers that reach the account through an order; SaveAttrs reads it to decide
        /// whether to write anything.
        /// </summary>
        private bool _FromOrder = false;

        public bool FromOrder
        {
            get
            {
                return _FromOrder;
            }
            set
            {
                _FromOrder = value;
            }
        }


        
        public EnumAccountType GetAccountType() {

            // The dealer flag wins over everything; otherwise an account with no subject, or a
            // subject whose IDFirm is the unset marker, is an end customer, and any other subject
            // makes it a company.
            if (IsDealer)
                return EnumAccountType.DEALER;
            else
               
                if (this.Subject == null || this.Subject.IDFirm == Int32.MinValue)
                    return EnumAccountType.ENDCUSTOMER;
                else
                    return EnumAccountType.COMPANY;
        }


        [ExchangeAttrs(true, "Account", "RightsHolder")]
        public DiscountForRightsHolderCollection Discounts
        {
            get
            {
                // Discounts belong to the rights holder, so this reads RightsHolder and resolves
                // it on first use.
                return RightsHolder.DiscountsForRightHolder;
            }
        }
        public AccountGroup DefaultPriceGroup
        {
            get
            {
                if (DefaultInPriceGroup != null)
                    return DefaultInPriceGroup.AccountGroup;
                else
                    return null;
            }
            set
            {
                // Cases: the same group as now does nothing; another group signs the old
                // membership as deleted, adds the new one and caches it; null signs the old one as
                // deleted; with no current group a new membership is added.
                AccountInAccountGroup AIAG = null;

                //if there is another priceGroup then delete it first
                if (DefaultInPriceGroup != null)
                {
                    if (value != null)
                    {
                        if (value.IDAccountGroup != DefaultInPriceGroup.IDAccountGroup)
                        {
                            
                            DefaultInPriceGroup.SignedAsDeleted(true);
                            AIAG = AddAccountGroup(value);
                            _DefaultInPriceGroup = AIAG;
                        }
                    }
                    else
                    {
                        if(DefaultInPriceGroup!=null)
                            DefaultInPriceGroup.SignedAsDeleted(true);
                        
                    }

                }
                else
                {
                    if (value != null)
                    {
                        AddAccountGroup(value);
                    }
                }
            }
        }

        public AccountInAccountGroup DefaultInPriceGroup
        {
            get
            {
                // The first membership of the PRICEACCOUNT type is taken; if there is none, the
                // lookup repeats on every read because null is not cached.
                if (_DefaultInPriceGroup == null)
                {
                    _DefaultInPriceGroup = AccountInAccountGroups.FindFirstAccountGroupByType(AccountGroup.EnumAccountGroupType.PRICEACCOUNT);
                }
                return _DefaultInPriceGroup;
            }
            set
            {
                // Assigning over an existing membership signs the old one as deleted first, so it
                // is removed when the collection is saved.
                if (DefaultInPriceGroup == null)
                {
                    _DefaultInPriceGroup = value;
                }
                else
                {
                    _DefaultInPriceGroup.SignedAsDeleted(true);
                    _DefaultInPriceGroup = value;

                }
            }
        }

        public double PersonalDiscount
        {
            get
            {
                // Int32.MinValue stands for "no personal discount", matching the unset marker used
                // elsewhere in the class.
                if (RightsHolder.PersonalDiscount == null)
                    return Int32.MinValue;
                else
                    return RightsHolder.PersonalDiscount.Value;
            }
            set
            {
                Discount dis = RightsHolder.PersonalDiscount;

                // A discount is created on the rights holder only when none exists, so repeated
                // sets update the same discount.
                if (dis == null)
                {
                    dis = RightsHolder.AddPersonalDiscount();
                    dis.Value = value;
                }
                else
                {
                    dis.Value = value;
                }
            }
        }

        public double GroupDiscount
        {
            get
            {
                // Returns the largest group discount among all memberships of any type; for
                // example, groups at 5 and 10 give 10, and no memberships give Int32.MinValue.
                double value = Int32.MinValue;

                for (int i = 0; i < AccountInAccountGroups.Count; i++)
                {
                    if(AccountInAccountGroups[i].AccountGroup.AccountGroupDiscount>value)
                        value = AccountInAccountGroups[i].AccountGroup.AccountGroupDiscount;
                }

                return value;
            }
        }

        /// <summary>
        /// The contact person properties read from the subject's contact address and return null
        /// when either is missing; their setters then do nothing and raise no error.
        /// </summary>
        public string ContactPersonSurname
        {

            get
            {
                if (Subject != null && Subject.ContactAddress != null)
                    return Subject.ContactAddress.Surname;
                else
                    return null;
            }
            set
            {
                if (this.Subject != null && Subject.ContactAddress != null)
                    Subject.ContactAddress.Surname = value;
            }
        }

        public string ContactPersonState
        {

            get
            {
                if (Subject != null && Subject.ContactAddress != null)
                    return Subject.ContactAddress.State;
                else
                    return null;
            }
            set
            {
                if (this.Subject != null && Subject.ContactAddress != null)
                    Subject.ContactAddress.State = value;
            }
        }

        public string ContactPersonEmail
        {

            get
            {
                if (Subject != null && Subject.ContactAddress != null)
                    return Subject.ContactAddress.Email;
                else
                    return null;
            }
            set
            {
                if (this.Subject != null && Subject.ContactAddress != null)
                    Subject.ContactAddress.Email = value;
            }
        }

        public string ContactPersonPhone
        {

            get
            {
                if (Subject != null && Subject.ContactAddress != null)
                    return Subject.ContactAddress.Phone;
                else
                    return null;
            }
            set
            {
                if (this.Subject != null && Subject.ContactAddress != null)
                    Subject.ContactAddress.Phone = value;
            }
        }

		public string ContactPersonFax
		{

			get
			{
				if (Subject != null && Subject.ContactAddress != null)
					return Subject.ContactAddress.Fax;
				else
					return null;
			}
			set
			{
				if (this.Subject != null && Subject.ContactAddress != null)
					Subject.ContactAddress.Fax = value;
			}
		}

        public double ProcentualGroupValue
        {
            get
            {
                // An account without a price group reads as 0.0, so 0 is also what clears the
                // group in the setter below.
                if (DefaultPriceGroup != null )
                {
                    return DefaultPriceGroup.AccountGroupDiscount;
                }
                else
                    return 0.0;
            }
            set
            {
                
                // Both 0 and the Int32.MinValue marker remove the price group, through the
                // DefaultPriceGroup setter.
                if (value == 0.0 || value==Int32.MinValue)
                {
                    DefaultPriceGroup = null;
                }
                else
                {
	                if (DefaultPriceGroup == null || DefaultPriceGroup.AccountGroupDiscount != value)
	                {
	                    AccountGroup ExistingAccountGroup = DefaultPriceGroup, FoundAccountGroup;
	                    
	                    // A matching group is looked for first among the account's own
	                    // memberships, then among all PRICEACCOUNT groups, and only then created
	                    // and saved; for example, 15 with no such group anywhere creates a group
	                    // named "Skupina 15%" with a discount of 15.
	                    FoundAccountGroup = AccountInAccountGroups.FindAccountGroupByDiscount(value);
	
	                    if (FoundAccountGroup != null)
	                        DefaultPriceGroup = FoundAccountGroup;
	                    else
	                    {
	                        FoundAccountGroup = _BusinessCore.GetAccountGroups(AccountGroup.EnumAccountGroupType.PRICEACCOUNT).FindAccountGroupByDiscount(value);
	                        if (FoundAccountGroup == null)
	                        {
	                            //neexistuje, ulozime
	                            FoundAccountGroup = _BusinessCore.CreateAccountGroup(AccountGroup.EnumAccountGroupType.PRICEACCOUNT);
	                            FoundAccountGroup.Name = string.Format("Skupina {0}%",value);
	                            FoundAccountGroup.AccountGroupDiscount = value;
	                            FoundAccountGroup.Save();
	                        }
	
	                        AddAccountGroup(FoundAccountGroup);
	                    }
	                    // The previous group is removed through RemoveAccountGroup, which saves
	                    // the deletion at once, while the new membership waits for the account
	                    // save.
	                    if (ExistingAccountGroup != null)
	                        RemoveAccountGroup(ExistingAccountGroup);
	                }
               }
            }
        }

        public string ContactPersonFirstName
        {
            get
            {
                if (Subject != null && Subject.ContactAddress != null)
                    return Subject.ContactAddress.FirstName;
                else
                    return null;
            }
            set
            {
                if (this.Subject != null && Subject.ContactAddress != null)
                    Subject.ContactAddress.FirstName = value;
            }
        }

        
        /// <summary>
        /// Totals one account's orders for a single currency: the SQL groups by currency and orders
        /// by total price, and only the first row is read, so the currency with the largest total
        /// wins.
        /// </summary>
        public class AccountOrdersSummary
        {
            double _Count = 0.0;
            double _TotalPrice = 0.0;
            double _TotalPriceWithVAT = 0.0;

            int _IDCurrency;

            double _OrderedItemsPrice = 0.0;
            double _OrderedItemsPriceWithVat = 0.0;

            internal virtual void LoadOrdersSummary(DBEngine dbengine, int IDAccount)
            {
                StringBuilder sqlsum = new StringBuilder();

                sqlsum.Append("SELECT Count(*),Sum(numMerchantPrice) as OrderItemsPrice, Sum(numMerchantPriceWithVAt) as OrderItemsPriceWithVat ,Sum(numMerchantPriceAndPayment) as TotalPrice, Sum(numMerchantPriceAndPaymentWithVAT) as TotalPriceWithVat,intIDCurrency ");
                sqlsum.Append(" FROM [Order] INNER JOIN ISOBJECT ON ISObject.intIDISObject = [Order].intIDISObject ");
                // Orders whose inner state is 3 or 4 are left out, and so are orders whose
                // ISObject row is marked deleted.
                sqlsum.Append(string.Format(" WHERE intIDOrderingAccount ={0}  and intInnerOrderState<>3 and  intInnerOrderState<>4 ", IDAccount));
                sqlsum.Append(" AND IsNull(ISObject.bitIsDeleted,0)=0 ");
                sqlsum.Append(" GROUP BY intIDCurrency ");
                sqlsum.Append(" ORDER BY TotalPrice desc");

                SqlDataReader Sum = dbengine.ExecuteReader(CommandType.Text, sqlsum.ToString());
                
                
                try
                {
                    // With no matching orders there is no row, so every total stays 0.0 and
                    // IDCurrency stays 0.
                    if (Sum.Read())
                    {
                        if (!Sum.IsDBNull(0)) Count = Sum.GetInt32(0);
                        if (!Sum.IsDBNull(1)) OrderedItemsPrice = Sum.GetDouble(1);
                        if (!Sum.IsDBNull(2)) OrderedItemsPriceWithVat = Sum.GetDouble(2);
                        if (!Sum.IsDBNull(3)) TotalPrice = Sum.GetDouble(3);
                        if (!Sum.IsDBNull(4)) TotalPriceWithVAT = Sum.GetDouble(4);
                        if (!Sum.IsDBNull(5)) IDCurrency = Sum.GetInt32(5);
                    }
                }
                finally
                {
                    Sum.Close();
                }
            }

            #region Properties
            public double Count
            {
                get
                {
                    return _Count;
                }
                set
                {
                    _Count = value;
                }
            }

            public double TotalPrice
            {
                get
                {
                    return _TotalPrice;
                }
                set
                {
                    _TotalPrice = value;
                }
            }

            public double TotalPriceWithVAT
            {
                get
                {
                    return _TotalPriceWithVAT;
                }
                set
                {
                    _TotalPriceWithVAT = value;
                }
            }

            public int IDCurrency
            {
                get
                {
                    return _IDCurrency;
                }
                set
                {
                    _IDCurrency = value;
                }
            }

            public double OrderedItemsPrice
            {
                get
                {
                    return _OrderedItemsPrice;
                }
                set
                {
                    _OrderedItemsPrice = value;
                }
            }

            public double OrderedItemsPriceWithVat
            {
                get
                {
                    return _OrderedItemsPriceWithVat;
                }
                set
                {
                    _OrderedItemsPriceWithVat = value;
                }
            }
            #endregion
        }

        /// <summary>
        /// Gathers one summary per root currency in list, with each order's amounts already
        /// multiplied by its stored conversion rate; CalculateSummary then folds them into the
        /// inherited totals.
        /// </summary>
        public class MerchantAccountOrdersSummary : AccountOrdersSummary
        {
            private List<AccountOrdersSummary> list = new List<AccountOrdersSummary>();

            internal void CalculateSummary(BusinessCore Core)
            {
                // Rows in the shop's default currency are added as they are, and other currencies
                // are converted with their RootCurrencyExchangeRate; Count is summed over every
                // row regardless of currency.
                int IDCurrency=Core.PriceModule.DefaultCurrency.IDCurrency;


                // Each call adds to the existing totals, so calling it twice on the same loaded
                // list counts every row twice.
                for (int i = 0; i < list.Count; i++)
                {
                    Count += list[i].Count;

                    if (list[i].IDCurrency == IDCurrency)
                    {
                        OrderedItemsPrice += list[i].OrderedItemsPrice;
                        OrderedItemsPriceWithVat += list[i].OrderedItemsPriceWithVat;
                        TotalPrice += list[i].TotalPrice;
                        TotalPriceWithVAT += list[i].TotalPriceWithVAT;
                    }
                    else
                    {
                        Currency cur = Core.GetCurrency(list[i].IDCurrency);

                        OrderedItemsPrice += CalcPrice.ExchangeCurrency(list[i].OrderedItemsPrice, cur.RootCurrencyExchangeRate);
                        OrderedItemsPriceWithVat += CalcPrice.ExchangeCurrency(list[i].OrderedItemsPriceWithVat, cur.RootCurrencyExchangeRate);
                        TotalPrice += CalcPrice.ExchangeCurrency(list[i].TotalPrice, cur.RootCurrencyExchangeRate);
                        TotalPriceWithVAT += CalcPrice.ExchangeCurrency(list[i].TotalPriceWithVAT, cur.RootCurrencyExchangeRate);
                    }

                }

            }

            internal override void LoadOrdersSummary(DBEngine dbengine, int IDAccount)
            {
                StringBuilder sqlsum = new StringBuilder();
                sqlsum.Append("SELECT ");
                sqlsum.Append("Count(*),");
                sqlsum.Append("Sum(numMerchantPrice * numExchangeRateUsedForConversion) as OrderItemsPrice,");
                sqlsum.Append(" Sum(numMerchantPriceWithVAt * numExchangeRateUsedForConversion) as OrderItemsPriceWithVat ,");
                sqlsum.Append("Sum(numMerchantPriceAndPayment * numExchangeRateUsedForConversion) as TotalPrice,");
                sqlsum.Append(" Sum(numMerchantPriceAndPaymentWithVAT * numExchangeRateUsedForConversion) as TotalPriceWithVat,");
                sqlsum.Append("intIDRootCurrency ");
                sqlsum.Append(" FROM [Order] INNER JOIN ISOBJECT ON ISObject.intIDISObject = [Order].intIDISObject ");
                sqlsum.Append(string.Format(" WHERE intIDOrderingAccount ={0}  and intInnerOrderState<>3 and  intInnerOrderState<>4 ", IDAccount));
                sqlsum.Append(" AND IsNull(ISObject.bitIsDeleted,0)=0 ");
                sqlsum.Append(" GROUP BY intIDRootCurrency ");

                SqlDataReader Sum = dbengine.ExecuteReader(CommandType.Text, sqlsum.ToString());

                AccountOrdersSummary aos;
                
                try
                {
                    // Unlike the base class, every row is read, one per root currency, with the
                    // same filter on order state and deleted rows.
                    while (Sum.Read())
                    {
                        aos = new AccountOrdersSummary();
                        if (!Sum.IsDBNull(0)) aos.Count = Sum.GetInt32(0);
                        if (!Sum.IsDBNull(1)) aos.OrderedItemsPrice = Sum.GetDouble(1);
                        if (!Sum.IsDBNull(2)) aos.OrderedItemsPriceWithVat = Sum.GetDouble(2);
                        if (!Sum.IsDBNull(3)) aos.TotalPrice = Sum.GetDouble(3);
                        if (!Sum.IsDBNull(4)) aos.TotalPriceWithVAT = Sum.GetDouble(4);
                        if (!Sum.IsDBNull(5)) aos.IDCurrency = Sum.GetInt32(5);

                        list.Add(aos);
                    }
                }
                finally
                {
                    Sum.Close();
                }
            }
        }

        public AccountOrdersSummary OrderSummary
        {
            get
            {
                // Loaded once per account instance with the account's primary key and then reused.
                if (_OrdersSummary == null)
                {
                    _OrdersSummary = new AccountOrdersSummary();
                    _OrdersSummary.LoadOrdersSummary(_BusinessCore.DBEngineMod, PrimaryKey);
                }

                return _OrdersSummary;
            }
        }

        public MerchantAccountOrdersSummary MerchantOrderSummary
        {
            get
            {
                // Loading must come before CalculateSummary, which only folds the rows that
                // LoadOrdersSummary put into the list.
                if (_MerchantOrdersSummary == null)
                {
                    _MerchantOrdersSummary = new MerchantAccountOrdersSummary();
                    _MerchantOrdersSummary.LoadOrdersSummary(_BusinessCore.DBEngineMod, PrimaryKey);
                    _MerchantOrdersSummary.CalculateSummary(_BusinessCore);
                }


                return _MerchantOrdersSummary;
            }
        }
    }
}
