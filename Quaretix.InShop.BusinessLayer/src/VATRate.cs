/*
 * VAT rate business object holding a description and its per-country rates. AddVatRateForCountry
 * finds or creates the country rate and registers it with both the country and this rate.
 * SaveAttrs writes the rate's own attributes before the country-rate collection, and
 * GetPropertiesState marks the rate UPDATED when that collection has changed. IsUsed asks the
 * database whether any non-deleted product refers to this rate.
 */
using System;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.MicroCore.Catalogue.Prices;
using Quaretix.InShop.MicroCore.Orders.OrderProducts;
using Quaretix.InShop.MicroCore.Users.Accounts;
using System.Data;
namespace Quaretix.InShop.BusinessLayer
{
    public class VATRate : ISObjectBase
    {
       private VATRateAttributes _Attributes = new VATRateAttributes();
       
       private CountryVATRateCollection _CountryVATRates = null;
       
       
       public int IDVATRate
       {
           get
           {
               return this._Attributes.IDVATRate;
           }
       }
       
       [ExchangeAttrs(true)]
       public string Description
       {
           get
           {
               this.CheckAttributes("Description");
               return this._Attributes.Description;
           }
           set
           {
               this._Attributes.Description = this.SetAttrribute(this._Attributes.Description, value);
           }
       }
       
       [ExchangeAttrs(true, "VATRate")]
       public CountryVATRateCollection CountryVATRates
       {
           get
           {
               // Created on first read; while it is null, SaveAttrs and GetPropertiesState skip
               // it.
               if ((this._CountryVATRates == null))
                   this._CountryVATRates = new CountryVATRateCollection(this._BusinessCore, "CountryVatRates", this);

               return this._CountryVATRates;
           }
       }

       public CountryVATRate AddVatRateForCountry(Country inCountry)
       {
           // Each existing entry is matched first by object identity, then by IDCountry; the ID
           // test is skipped for a country whose ID is still Int32.MinValue, so an unsaved country
           // matches only the same instance.
           for (int i = 0; i < this.CountryVATRates.Count; i++)
           {
               if ((object)inCountry == (object)this.CountryVATRates[i].Country)
                   return this.CountryVATRates[i];

               if (inCountry.IDCountry != Int32.MinValue && this.CountryVATRates[i].Country.IDCountry == inCountry.IDCountry)
                   return this.CountryVATRates[i];
           }
           // A new rate is added to both the country's collection and this rate's collection, so
           // each side sees it before saving.
           CountryVATRate result = new CountryVATRate(this._BusinessCore, inCountry, this, true);
           inCountry.CountryVATRates.Add(result);
           this.CountryVATRates.Add(result);
           return result;
       }
       
       public VATRate(BusinessCore inBusinessCore, int PrimaryKey) : 
               base(inBusinessCore, PrimaryKey)
       {
           
       }
       
       /// <summary>
       /// The external-ID constructor and the new-object constructor pass the fixed code 21 to the
       /// base.
       /// </summary>
       public VATRate(BusinessCore inBusinessCore, string inExternalID, int NestID, bool InvokeErrorOnMissing) : 
               base(21, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing)
       {
           
       }
       
       public VATRate(BusinessCore inBusinessCore, Quaretix.InShop.MicroCore.ObjectData Data, string Property) : 
               base(inBusinessCore, Data, Property)
       {
           
       }
       
       public VATRate(BusinessCore inBusinessCore) : 
               base(21, inBusinessCore)
       {
           
       }


       protected override Quaretix.InShop.MicroCore.BaseAttributes Attributes
       {
           get
           {
               return this._Attributes;
           }
       }

       protected override Quaretix.InShop.MicroCore.BaseModule Get_Module()
       {
           return this._BusinessCore.MicroCore.Catalogue.Prices.PriceList;
       }
       protected override void SaveAttrs(bool CheckVersion)
       {
           // The rate's own attributes are saved before the country rates.
           base.SaveAttrs(CheckVersion);
           if ((_CountryVATRates != null))
               this._CountryVATRates.SaveCollection(CheckVersion);
       }

       protected override EnumSaveState GetPropertiesState()
       {
           EnumSaveState result = base.GetPropertiesState();
           // A changed country-rate collection turns the result into UPDATED; otherwise the base
           // state stands.
           result = ((this.WriteCollectionToSaveInfos(this._CountryVATRates, "CountryVatRate") == EnumSaveState.UNCHANGED) ? result : EnumSaveState.UPDATED);
           return result;
       }

       public bool IsUsed()
       {
           // Fetches at most one product row with this VAT rate whose ISObject is not flagged
           // deleted; a null flag counts as not deleted.
           string sSQL =
               "SELECT TOP 1 intIDProduct FROM [Product] inner join ISObject " +
               "on [ISobject].[intIDISObject] = [Product].[intIDISObject] " +
               "WHERE isNull(ISObject.bitIsDeleted,0) = 0 " +
               "and intIDVatRate = {0}";

           // For an IDVATRate of 7, the clause ends with "intIDVatRate = 7".
           sSQL = string.Format(sSQL, this.IDVATRate);

           object retVal = _BusinessCore.DBEngineMod.ExecuteScalar(CommandType.Text, sSQL);
           // A null scalar means no matching row, so the rate is unused; any returned product ID
           // means it is in use.
           if (retVal == null)
               return false;
           else
               return true;

       }

    }
}
