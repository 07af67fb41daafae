/*
 * Address business object that keeps all of its stored values in one AddressAttributes instance.
 * Each getter calls CheckAttributes before reading, and each setter goes through SetAttrribute
 * with the old and new value. ZipCode and Fax are stored through the encrypted get/set helpers,
 * and any plaintext written through them is also remembered separately. Country is resolved from
 * IDCountry and falls back to the price module's default country. GetFormatAddress fills a
 * per-country template from the global settings and caches the result in the business core's
 * container, keyed by primary key and version.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Quaretix.InShop.MicroCore.Users.Subjects;
using Quaretix.InShop.Misc.Xml;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
  public class Address : ISObjectBase
  {    
    #region private fields
        /// <summary>
        /// Backing store for every persisted value. The Attributes override hands it to the base
        /// class, and CreateAttributes re-creates it only when it is null.
        /// </summary>
        Quaretix.InShop.MicroCore.Users.Subjects.AddressAttributes _Attributes = 
          new Quaretix.InShop.MicroCore.Users.Subjects.AddressAttributes();
        /// <summary>
        /// Cached Country object; the stored key is _Attributes.IDCountry, which the Country getter
        /// and setter keep in step with it.
        /// </summary>
        Country _Country;
        /// <summary>
        /// Plaintext from the last ZipCode assignment that the crypto provider reported as not
        /// encrypted; it stays null when no provider is configured.
        /// </summary>
        string _insertedZipCode = null;
        string _insertedFax = null;
    #endregion            
    #region constructors
    public Address(BusinessCore inBusinessCore, int PrimaryKey)
      : base(inBusinessCore, PrimaryKey)
    {
      
    }
    public Address(BusinessCore inBusinessCore)
      : base((int)ISObjectTypeEnum.ADDRESS, inBusinessCore)
    {

    }
        public Address(BusinessCore inBusinessCore, ObjectData Data, String Property)
        : base(inBusinessCore, Data, Property)
    {
    }
    /// <summary>
    /// Looks up the address by external ID within NestID; InvokeErrorOnMissing is passed unchanged
    /// to the base lookup.
    /// </summary>
    public Address(BusinessCore inBusinessCore, string inExternalID, int NestID, bool InvokeErrorOnMissing) :
      base((int)ISObjectTypeEnum.ADDRESS, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing)
    {
      
    }
    #endregion

    /// <summary>
    /// Global-settings section that GetFormatAddress reads, together with the country's
    /// AddressFormat and the FormatAddressType name, to pick a template.
    /// </summary>
    public const string FORMAT_ADDRESS_SECTION = "ADDRESSFORMATS";
    
    public int IDAddress
    {
      get { return _Attributes.IDAddress; }
    }

    [ExchangeAttrs(true)]
    public string FirstName
    {
      get { CheckAttributes("FirstName"); return _Attributes.FirstName; }
      set { _Attributes.FirstName = SetAttrribute(_Attributes.FirstName, value); }
    }
    
    [ExchangeAttrs(true)]
    public string FirmName
    {
      get { CheckAttributes("FirmName"); return _Attributes.FirmName; }
      set { _Attributes.FirmName = SetAttrribute(_Attributes.FirmName, value); }
    }
    
    [ExchangeAttrs(true)]
    public string TaxID
    {
      get { CheckAttributes("TaxID"); return _Attributes.TaxID; }
      set { _Attributes.TaxID = SetAttrribute(_Attributes.TaxID, value); }
    }
    
    [ExchangeAttrs(true)]
    public string CompanyID
    {
      get { CheckAttributes("CompanyID"); return _Attributes.CompanyID; }
      set { _Attributes.CompanyID = SetAttrribute(_Attributes.CompanyID, value); }
    }
    
    [ExchangeAttrs(true)]
    public string Surname
    {
      get { CheckAttributes("Surname"); return _Attributes.Surname; }
      set { _Attributes.Surname = SetAttrribute(_Attributes.Surname, value); }
    }    
    
    [ExchangeAttrs(true)]
    public string PostAcademic
    {
      get { CheckAttributes(); return _Attributes.PostAcademic; }
      set { _Attributes.PostAcademic = SetAttrribute(_Attributes.PostAcademic, value); }
    }

    [ExchangeAttrs(true)]
    public string PreAcademic
    {
      get { CheckAttributes(); return _Attributes.PreAcademic; }
      set { _Attributes.PreAcademic = SetAttrribute(_Attributes.PreAcademic, value); }
    }
    
    [ExchangeAttrs(true)]
    public string Street
    {
      get { CheckAttributes("Street"); return _Attributes.Street; }
      set { _Attributes.Street = SetAttrribute(_Attributes.Street, value); }
    }

    [ExchangeAttrs(true)]
    public string StreetNo
    {
        get { CheckAttributes("StreetNo"); return _Attributes.StreetNo; }
        set { _Attributes.StreetNo = SetAttrribute(_Attributes.StreetNo, value); }
    }

    [ExchangeAttrs(true)]
    public string StreetNo2
    {
        get { CheckAttributes("StreetNo2"); return _Attributes.StreetNo2; }
        set { _Attributes.StreetNo2 = SetAttrribute(_Attributes.StreetNo2, value); }
    }
    
    [ExchangeAttrs(true)]
    public string City
    {
      get { CheckAttributes("City"); return _Attributes.City; }
      set { _Attributes.City = SetAttrribute(_Attributes.City, value); }
    }

    private string getEncryptionPassword()
    {
      return _BusinessCore.UserSession.UserAccount.Password;
    }
    
    [ExchangeAttrs(true)]
    public string ZipCode
    {
      // The stored value may be ciphertext, and GetAttributeDecrypted returns the readable form;
      // EncryptedZipCode returns the raw stored value instead.
      get { CheckAttributes("ZipCode"); return this.GetAttributeDecrypted(_Attributes.ZipCode, "ZipCode"); }
      set
      {
        // The plaintext is kept only when a provider exists and the value is not already
        // encrypted, so assigning an encrypted value leaves InsertedZipCode as it was.
        if (_BusinessCore.CryptoProvider != null && 
            !_BusinessCore.CryptoProvider.getIsEncrypted(value))
            _insertedZipCode = value;

        _Attributes.ZipCode = this.SetAttributeEncrypted(_Attributes.ZipCode, value, "ZipCode");
        }
    }

      public string InsertedZipCode
      {
          get { return _insertedZipCode; }
      }

      public string EncryptedZipCode
      {
          get { CheckAttributes("ZipCode"); return _Attributes.ZipCode; }
      }

    [ExchangeAttrs(true)]
    public string State
    {
        get { CheckAttributes("State"); return _Attributes.State; }
        set { _Attributes.State = SetAttrribute(_Attributes.State, value); }
    }

    [ExchangeAttrs(true)]
    public string Email
    {
      get { CheckAttributes("Email"); return _Attributes.Email; }
      set { _Attributes.Email = SetAttrribute(_Attributes.Email, value); }
    }
    
    [ExchangeAttrs(true)]
    public string Fax
    {
        get { CheckAttributes("Fax"); return this.GetAttributeDecrypted(_Attributes.Fax, "Fax"); }
        set
        {
            // Same rule as ZipCode: only a non-encrypted value, with a provider present, replaces
            // _insertedFax.
            if (_BusinessCore.CryptoProvider != null &&
                !_BusinessCore.CryptoProvider.getIsEncrypted(value))
                _insertedFax = value;

            _Attributes.Fax = this.SetAttributeEncrypted(_Attributes.Fax, value, "Fax");
        }
    }

      public string InsertedFax
      {
          get { return _insertedFax; }
      }

    [ExchangeAttrs(true)]
    public string Phone
    {
        get { CheckAttributes("Phone"); return _Attributes.Phone; }
        set { _Attributes.Phone = SetAttrribute(_Attributes.Phone, value); }
    }

    [ExchangeAttrs(true)]
    public string CellPhone
    {
        get { CheckAttributes("CellPhone"); return _Attributes.CellPhone; }
        set { _Attributes.CellPhone = SetAttrribute(_Attributes.CellPhone, value); }
    }

    public int IDCountry
    {      
        get 
        {              
            CheckAttributes("IDCountry");
            // Int32.MinValue marks an unset country. The getter writes the default country's ID
            // straight into the attributes, so later reads return that ID without this branch.
            if (_Attributes.IDCountry == Int32.MinValue)
            {
                _Attributes.IDCountry = _BusinessCore.PriceModule.DefaultCountry.IDCountry; 
            }
            return _Attributes.IDCountry;            
        }        
    }

        /// <summary>
        /// Country of this Address
        /// </summary>
        [ExchangeAttrs(true)]
        public Country Country
        {
            get
            {
                // GetPropertyValue gets the cached object and the IDCountry key, which is already
                // defaulted if it was unset. A null result falls back to the default country.
                _Country = 
                    (Country)GetPropertyValue("Country", _Country, 
                    IDCountry);
                if (_Country == null) 
                    _Country = _BusinessCore.PriceModule.DefaultCountry;
                return _Country;
            }
            set
            {
                // SetProperty updates IDCountry through the ref argument. A null country stores
                // Int32.MinValue, which the IDCountry getter later replaces with the default
                // country's ID.
                _Country =
                        (Country)SetProperty(_Country, value,
                        ref _Attributes.IDCountry,
                        value != null ? value.IDCountry : Int32.MinValue);
            }
        }

        public override void PrefillValues()
        {
            if (_BusinessCore.PriceModule.DefaultCountry != null)
                this.Country = _BusinessCore.PriceModule.DefaultCountry;
        }
        
        /// <summary>
        /// True only when all eight listed fields are null or empty. Titles, street numbers, state,
        /// fax, cell phone, company ID and tax ID are not checked. ZipCode is read decrypted.
        /// </summary>
        public bool AddressIsEmpty()
        {
            return
            string.IsNullOrEmpty(FirstName) &&
            string.IsNullOrEmpty(FirmName) &&
            string.IsNullOrEmpty(Surname) &&
            string.IsNullOrEmpty(Street) &&
            string.IsNullOrEmpty(ZipCode) &&
            string.IsNullOrEmpty(Email) &&
            string.IsNullOrEmpty(City) &&
            string.IsNullOrEmpty(Phone);
        }
    /// <summary>
    /// Each name, via ToString, becomes both the settings key and part of the cache group, for
    /// example "ADDRESS_NAME".
    /// </summary>
    public enum FormatAddressType
    {
      NAME,
      STREETADDRESS,
      CITYADDRESS,
      ADDRESS,
      POSTCODE,
      FULLADDRESS
    }

    /// <summary>
    /// For the user named guest (compared case-insensitively), the type comes from this address: an
    /// empty FirmName gives ENDCUSTOMER and anything else gives COMPANY. Every other user's type
    /// comes from the account.
    /// </summary>
    public EnumAccountType GetAccountType()
    {
        if (_BusinessCore.UserSession.UserAccount.Username.ToLower() == "guest")
        {
            if (string.IsNullOrEmpty(this.FirmName)) return EnumAccountType.ENDCUSTOMER;
            else return EnumAccountType.COMPANY;
        }
        else
        {            
            return _BusinessCore.UserSession.UserAccount.GetAccountType();
        }
    }   

    public string GetFormatAddress(FormatAddressType FormatType)
    {

      try
      {
        // The cache key combines primary key and version, for example 42 and 3 give "42_3" in
        // group "ADDRESS_CITYADDRESS", so entries are held per object version.
        object Obj = 
          _BusinessCore.GetObjectFromContainer(this.PrimaryKey.ToString() + "_" + this.ISObject.VersionID.ToString(), "ADDRESS_" + FormatType.ToString(), GetType());
        // Only a cached string is returned; any other hit falls through and the text is rebuilt.
        if ((Obj != null) && (Obj is string))
        {
          return (string)Obj;
        }

        GlobalSettValue FormatParam =
          _BusinessCore.GetGlobalSettingValue(FORMAT_ADDRESS_SECTION,
          this.Country.AddressFormat,
          FormatType.ToString());
        // The order here fixes which value sits at each index of the array passed to
        // AddressFormatter.Format: FirstName at 0, Surname at 1, and so on through TaxID at 13.
        object[] ParamS = new object[]{FirstName,
        Surname,
        PreAcademic,
        PostAcademic,
        Street,
        StreetNo,
        StreetNo2,
        ZipCode,
        City,
        State,
        Country.ISObject.TextID,
        FirmName,
        CompanyID,
        TaxID};

        // An empty configured value means the setting's DefaultValue is used as the template.
        string Result = 
          AddressFormatter.Format(FormatParam.GetSettValue().ToString() == string.Empty ?
          FormatParam.DefaultValue.ToString() : FormatParam.GetSettValue().ToString(), ParamS);
        _BusinessCore.AddObjectToContainer(this.PrimaryKey.ToString() + "_" + this.ISObject.VersionID.ToString(), "ADDRESS_" + FormatType.ToString(), GetType(), Result);
        return Result;
      }
      catch (Exception)
      {        
        // Any failure, such as a missing setting or a missing country, yields an empty string.
        // Nothing is cached in that case, so the next call tries again.
        return string.Empty;
      }
    }       
    
    public string CountryTextCode
    {
      get 
      {
        // Because the Country getter falls back to the default, this returns null only when no
        // default country is available.
        if (Country != null) return Country.UniqueID;
        else return null;
      }
      set
      {
        // A null or empty code resets the address to the default country.
        if (string.IsNullOrEmpty(value))
        {
          Country = _BusinessCore.PriceModule.DefaultCountry;
        }
        else
        {
          bool DoSearch = true;
          // The codes are compared case-insensitively. If the current country already matches, no
          // search or creation happens.
          if (this.Country != null) DoSearch = this.Country.UniqueID.ToLower() != value.ToLower();
          if (DoSearch)
          {
            bool Find = false;
            // Linear, case-insensitive search by UniqueID over all countries from the business
            // core; the first match wins.
            CountryCollection Countries = _BusinessCore.GetCountries();
            for (int i = 0; i < Countries.Count; i++)
            {
              if (Countries[i].UniqueID.ToLower() == value.ToLower())
              {
                Find = true;
                this.Country = Countries[i];
                break;
              }
            }
            if (!Find)
            {
              // When no country matches, a new one is created from the code. Its TextID is the
              // name from Conversions.GetCountryName, with a default-language entry of the same
              // name, and it is saved before being assigned.
              Country Cr = _BusinessCore.CreateCountry();
              Cr.TextCode = value;
              Cr.PrefillValues();
              Cr.PrepareForUpdate();
              Cr.ISObject.ExternalID = value;
              Cr.TextID = Conversions.GetCountryName(value);
              LanguageAttrs LA = Cr.AddLanguageAttrs(_BusinessCore.GetDefaultLanguage());
              LA.Name = Cr.TextID;
              Cr.Save();
              Country = Cr;
            }
          }
        }
      }
    }

    /// <summary>
    /// Exposes _Attributes to the base class for loading, saving and change tracking.
    /// </summary>
    protected override Quaretix.InShop.MicroCore.BaseAttributes Attributes
    {
      get { return _Attributes; }
    }

    protected override void CreateAttributes()
    {
      if (_Attributes == null) _Attributes = new AddressAttributes();
    }   

    /// <summary>
    /// Selects the MicroCore address module that this business object works through.
    /// </summary>
    protected override Quaretix.InShop.MicroCore.BaseModule Get_Module()
    {
      return _BusinessCore.MicroCore.Users.Subjects.Address;
    }

    /// <summary>
    /// XML loading does not save the address on its own when its parent is a Subject, Firm or
    /// Order; for any other parent, or none, it does.
    /// </summary>
    internal override bool CanSaveInLoadFromXml(BaseBusinessObject parent)
    {      
        if (parent != null && (parent is Subject || parent is Firm || parent is Order))
            return false;
        else return true;         
    }
  }
}
