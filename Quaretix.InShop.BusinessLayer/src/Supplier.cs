/*
 * Supplier business object with a name and a price-list collection created on first read, together
 * with its attribute record keyed by IDSupplier. Name reads go through CheckAttributes and writes
 * go through SetAttrribute, and the base class works on the record returned by the Attributes
 * override.
 */
using System;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Catalogue.Products;
using Quaretix.InShop.MicroCore.Orders.OrderProducts;
using Quaretix.InShop.MicroCore.Catalogue.Prices;
namespace Quaretix.InShop.BusinessLayer
{
	[Serializable]
	public class SupplierAttributes : Quaretix.InShop.MicroCore.ISObjectBaseAttributes
	{
		/// <summary>
		/// Both IDs start at Int32.MinValue and Name starts as an empty string.
		/// </summary>
		public int IDSupplier = System.Int32.MinValue;
		public int IDISObject = System.Int32.MinValue;
		public String Name = String.Empty;
		
		public SupplierAttributes() : base()
		{
		}
		/// <summary>
		/// The supplier ID is the primary key that the base class reads and writes.
		/// </summary>
		public override int GetPrimaryKey()
		{
			return IDSupplier;
		}
		public override void SetPrimaryKey(int Value)
		{
			IDSupplier = Value;
		}
		
	}

	
    public class Supplier : ISObjectBase
    {
       private SupplierAttributes _Attributes = new SupplierAttributes();
       
       private PriceListCollection _PriceLists = null;
       
       private ProductCollection _Products = null;
       
       
       public int IDSupplier
       {
           get
           {
               return this._Attributes.IDSupplier;
           }
       }
       
       [ExchangeAttrs(true)]
       public string Name
       {
           get
           {
               // The getter calls CheckAttributes with the property name before returning the
               // field; the setter stores whatever SetAttrribute returns for the old and new
               // value.
               this.CheckAttributes("Name");
               return this._Attributes.Name;
           }
           set
           {
               this._Attributes.Name = this.SetAttrribute(this._Attributes.Name, value);
           }
       }
       
        public ProductCollection related_Products
       {
           get
           {
               return this._Products;
           }
       }
       
       public PriceListCollection PriceLists
       {
           get
           {
               // Created on first read as a price-list collection bound to this supplier, then
               // kept in the field.
               if ((this._PriceLists == null))
                   this._PriceLists = new PriceListForSupplierCollection(this._BusinessCore, "SupplierPriceLists", this);

               return this._PriceLists;
           }
       }
       
       
       public Supplier(BusinessCore inBusinessCore, int PrimaryKey) : 
               base(inBusinessCore, PrimaryKey)
       {
           
       }
       
       /// <summary>
       /// The external-ID constructor and the new-object constructor pass the fixed code 20 to the
       /// base; the key and object-data constructors do not.
       /// </summary>
       public Supplier(BusinessCore inBusinessCore, string inExternalID, int NestID, bool InvokeErrorOnMissing) : 
               base(20, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing)
       {
           
       }
       
       public Supplier(BusinessCore inBusinessCore, Quaretix.InShop.MicroCore.ObjectData Data, string Property) : 
               base(inBusinessCore, Data, Property)
       {
           
       }
       
       public Supplier(BusinessCore inBusinessCore) : 
               base(20, inBusinessCore)
       {
           
       }

       #region BaseBusinessObject Interface

       /// <summary>
       /// Gives the base class this supplier's attribute record.
       /// </summary>
       protected override Quaretix.InShop.MicroCore.BaseAttributes Attributes
       {
           get
           {
               return this._Attributes;
           }
       }
       #endregion

    }
}
