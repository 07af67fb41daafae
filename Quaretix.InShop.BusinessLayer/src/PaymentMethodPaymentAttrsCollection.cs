using System;
using System.Linq;
using System.Reflection;
using System.Xml;

using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer.DataExchangeConfig;
using Quaretix.InShop.MicroCore.Catalogue.Levels;
using Quaretix.InShop.BusinessLayer.BusinessConfig;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Collection od the PaymentMethodPaymentAttrs objects
    /// </summary>
    public class PaymentMethodPaymentAttrsCollection : BasicCollection
    {
        /// <summary>
        /// Creates an instance
        /// </summary>
        /// <param name="inpBussinessCore">Parent core</param>
        /// <param name="inpName">Collection's name</param>
        /// <param name="Owner">Owner object</param>
        public PaymentMethodPaymentAttrsCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
	        {
	        }

        /// <summary>
        /// Creates an instance
        /// </summary>
        /// <param name="inParentCollection">Collection to be cloned from</param>
        public PaymentMethodPaymentAttrsCollection(BasicCollection inParentCollection) : base(inParentCollection)
            {
            }

        /// <summary>
        /// Search the collection for the PaymentMethodPaymentAttrs with the specified key
        /// </summary>
        /// <param name="Key">Objects key</param>
        /// <returns>Returns null if not found</returns>
        public String FindValueByKey(String Key)
            {
            for (int i = 0; i < this.Count; i++)
                {
                // Case-insensitive match, and the first match wins. A null Key throws.
                if (this[i].Name.ToLower() == Key.ToLower())
                    {
                    return this[i].Value;
                    }
                }
            return null;
            }


        /// <summary>
        /// Returns module to be used
        /// </summary>
        /// <returns>Module to be used for operations</returns>
        internal override BaseModule Get_Module()
            {
            // Every collection of this kind is served by the payment method module.
            return this._BusinessCore.MicroCore.Orders.PaymentMethod;
            }

        /// <summary>
        /// Gets PaymentMethodPaymentAttrs at the specified index
        /// </summary>
        public PaymentMethodPaymentAttrs this[int index]
            {
            get
                {
                return (PaymentMethodPaymentAttrs)base.GetObject(index);
                }
            }

        /// <summary>
        /// Gets PaymentMethodPaymentAttrs with the specified Name
        /// </summary>
        public PaymentMethodPaymentAttrs this[string key]
            {
            get
                {
                for (int i = 0; i < this.Count; i++)
                    {
                    // Case-insensitive name lookup; when names repeat, the first entry wins.
                    if (this[i].Name.ToLower() == key.ToLower())
                        return (PaymentMethodPaymentAttrs)base.GetObject(i);
                    }
                return null;
                }
            }
        }

    /// <summary>
    /// Represents data needed for a merchant to process a order's payment. These data be be added/changed at certain payment methods.
    /// </summary>
    public class PaymentMethodMerchantAttrs : BaseBusinessObject
	{

		#region Attributes
		private int _IDRow;
		Quaretix.InShop.MicroCore.Orders.PaymentMethodMerchantAttrsAttributes _Attributes = new Quaretix.InShop.MicroCore.Orders.PaymentMethodMerchantAttrsAttributes();
		private BusinessLayer.PaymentMethod _PaymentMethod = null;

		/// <summary>
		/// Returns attributes 
		/// </summary>
		protected override BaseAttributes Attributes
			{
			get
				{
				return _Attributes;
				}
			}

		/// <summary>
		/// Gets the row's id
		/// </summary>
		public int IDRow
			{
			get{ return _Attributes.IDRow;}
			}

		#region Name
		 /// <summary>
		///  Gets or Sets Name to an specified value
		/// </summary>
		[ExchangeAttrs(true)]
		public string Name{
			get{
				 CheckAttributes("Name");
				return _Attributes.Name;
				 }
			set{_Attributes.Name=SetAttrribute (_Attributes.Name,value);}
			}
		#endregion Name
		#region Value
		 /// <summary>
		///  Gets or Sets Value to an specified value
		/// </summary>
		[ExchangeAttrs(true)]
		public string Value{
			get{
				 CheckAttributes("Value");
				return _Attributes.Value;
				 }
			set{_Attributes.Value=SetAttrribute (_Attributes.Value,value);}
			}
		#endregion Value
		#region IDPaymentMethod
		/// <summary>
		/// Gets Payment method's id
		/// </summary>
		public int IDPaymentMethod{
			get{
				 CheckAttributes("IDPaymentMethod");
				 return _Attributes.IDPaymentMethod;
				 }
			}


        #endregion
		#region PaymentMethod
		/// <summary>
		/// Gets related payment method
		/// </summary>
		 public PaymentMethod PaymentMethod{
			 get{
				return _PaymentMethod=(PaymentMethod)GetPropertyValue("PaymentMethod",(BaseBusinessObject)_PaymentMethod,this.IDPaymentMethod);
				}
			// Keeps IDPaymentMethod in step with the object; null stores int.MinValue.
			set{_PaymentMethod=(PaymentMethod)SetProperty (_PaymentMethod,value,ref _Attributes.IDPaymentMethod, value != null ? value.IDPaymentMethod: int.MinValue);
				}
			}
		#endregion



		#endregion

        public override void ToXml(XmlElement element, ExchConfigItem cfgItem)
            {
            base.ToXml(element, cfgItem);
            }

       
        #region Constructors

		/// <summary>
		/// Loads data from database with the specified primary key.
		/// </summary>
		/// <param name="inBusinessCore">Related core</param>
		/// <param name="PrimaryKey">Primary key specifying the object</param>
		public PaymentMethodMerchantAttrs(BusinessCore inBusinessCore, int PrimaryKey)
			:base(inBusinessCore, PrimaryKey)
            {
            }


		/// <summary>
		/// Creates an instance based on the data.
		/// </summary>
		/// <param name="inBusinessCore">Related core</param>
		/// <param name="Data">Loaded data</param>
		/// <param name="Property">Property</param>
		public PaymentMethodMerchantAttrs(BusinessCore inBusinessCore, ObjectData Data, string Property)
			:base(inBusinessCore, Data, Property)
            {
            }
        
        
        /// <summary>
        /// Creates an incetance without loading anything.
        /// Use Property to be assigned with the actual data
        /// </summary>
        /// <param name="inBusinessCore">Related core</param>
        internal PaymentMethodMerchantAttrs(BusinessCore inBusinessCore)
        :base(inBusinessCore)
			 {}

		/// <summary>
        /// Creates an instance based on data and deptendant objects
		/// </summary>
		/// <param name="inBusinessCore">Related core</param>
		/// <param name="paymentMethod">Payment method object the collection should be referred to.</param>
		public PaymentMethodMerchantAttrs(BusinessCore inBusinessCore,PaymentMethod paymentMethod)
		:this(inBusinessCore)
			{this.PaymentMethod=paymentMethod;this._Attributes.IDPaymentMethod=paymentMethod.IDPaymentMethod;}

        /// <summary>
        /// Creates an instance with the specified key
        /// </summary>
        /// <param name="inBusinessCore">Related core</param>
        /// <param name="propertyInfos">Specifies the properties to be used as a primary key</param>
        /// <param name="KeyObjects">The key</param>
		public PaymentMethodMerchantAttrs(BusinessCore inBusinessCore,PropertyInfo[] propertyInfos,object[] KeyObjects)	
        :this(inBusinessCore)
            {
            // KeyObjects is matched to propertyInfos by position and must be at least as long.
            for(int i=0;i<propertyInfos.Length;i++)
					propertyInfos[i].SetValue (this,KeyObjects[i],null);
        	}
        
        #endregion
    }

    /// <summary>
    /// Collection of the OrderOptionalField objects
    /// </summary>
    public class OrderOptionalFieldCollection : BasicCollection
    {
        /// <summary>
        /// Creates an instance
        /// </summary>
        /// <param name="inpBussinessCore">Parent core</param>
        /// <param name="inpName">Collection's name</param>
        /// <param name="Owner">Owner object</param>
        public OrderOptionalFieldCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }

        /// <summary>
        /// Creates an instance
        /// </summary>
        /// <param name="inParentCollection">Collection to be cloned from</param>
        public OrderOptionalFieldCollection(BasicCollection inParentCollection) : base(inParentCollection) { }

        /// <summary>
        /// Searches an array for field with the given name
        /// </summary>
        /// <param name="name">Name of the field to be searched for</param>
        /// <returns>Found field or null if haven't been found</returns>
        public OrderOptionalField FindField(String name)
        {
            for (int i = 0; i < this.Count; i++)
            {
                // Case-insensitive comparison. A null name throws.
                if (name.ToLower().CompareTo(this[i].Name.ToLower()) == 0) return this[i];
            }
            return null;
        }

        /// <summary>
        /// Gets OrderOptionalField at the specified index
        /// </summary>
        new public OrderOptionalField this[int index]
        {
            get
            {
                return (OrderOptionalField)GetObject(index);
            }
        }

        #region Specific Methods

        /// <summary>
        /// Returns module to be used
        /// </summary>
        /// <returns>Module to be used for operations</returns>
        internal override BaseModule Get_Module()
        {
            // Optional fields are handled by the payment method module as well.
            return this._BusinessCore.MicroCore.Orders.PaymentMethod;
        }


        #endregion

        public String FindOptionalFieldValue(String key)
        {
            for (int i = 0; i < this.Count; i++)
            {
                // Only the stored name is lower-cased, so a key containing capitals never matches;
                // pass the key in lower case.
                if (this[i].Name.ToLower() == key)
                    return this[i].Value;
            }
            // Not found gives an empty string, not null, unlike FindField.
            return String.Empty;
        }

        public Int32 IndexOfOptionalFieldValue(String key)
        {
            for (int i = 0; i < this.Count; i++)
            {
                // Same lower-case key rule as FindOptionalFieldValue; returns -1 when no field
                // matches.
                if (this[i].Name.ToLower() == key)
                    return i;
            }
            return -1;
        }
    }
}
