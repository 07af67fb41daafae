/*
 * Business object for one packing interval; its values live in a PackingIntervalAttributes
 * instance that the base class also reaches through Attributes. Each getter except
 * IDPackingInterval passes its own name to CheckAttributes before returning the field. Each setter
 * stores whatever SetAttrribute returns for the old and new value. DeliveryMethod is a lazily
 * resolved reference kept in step with the IDDeliveryMethod key.
 */
using System.Web;

using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.BusinessLayer
{
    public class PackingInterval : BaseBusinessObject
    {
        /// <summary>
        /// One attribute store per instance. Both the typed properties and the base class through
        /// Attributes read and write this same object.
        /// </summary>
        private PackingIntervalAttributes _Attributes = new PackingIntervalAttributes();

        public PackingInterval(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        {
        }

        public PackingInterval(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        {
        }

        internal PackingInterval(BusinessCore inBusinessCore)
            : base(inBusinessCore)
        {
        }

        /// <summary>
        /// Property i receives KeyObjects[i] by reflection. A shorter KeyObjects array throws
        /// IndexOutOfRangeException. A value of the wrong type, or a property without a setter such
        /// as IDPackingInterval, makes SetValue throw ArgumentException.
        /// </summary>
        public PackingInterval(BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, object[] KeyObjects)
            : this(inBusinessCore)
        {
            for (int i = 0; i < propertyInfos.Length; i++)
                propertyInfos[i].SetValue(this, KeyObjects[i], null);
        }

        public int IDPackingInterval
        {
            // This getter reads the key field directly, without calling CheckAttributes.
            get { return _Attributes.IDPackingInterval; }
        }

        [ExchangeAttrs(true)]
        public double Minimum
        {
            get
            {
                // The string literal is this property's own name, so rename both together.
                CheckAttributes("Minimum");
                return _Attributes.Minimum;
            }
            set
            {
              // The old and new value both go to SetAttrribute, and the field takes its return
              // value rather than the raw value.
              _Attributes.Minimum = SetAttrribute(_Attributes.Minimum, value);
            }
        }

        [ExchangeAttrs(true)]
        public double Maximum
        {
            get
            {
                CheckAttributes("Maximum");
                return _Attributes.Maximum;
            }
            set
            {
              _Attributes.Maximum = SetAttrribute(_Attributes.Maximum, value);
            }
        }

        [ExchangeAttrs(true)]
        public bool AlwaysUseLumpPrice
        {
            get
            {
                CheckAttributes("AlwaysUseLumpPrice");
                return _Attributes.AlwaysUseLumpPrice;
            }
            set
            {
              _Attributes.AlwaysUseLumpPrice = SetAttrribute(_Attributes.AlwaysUseLumpPrice, value);
            }
        }

        [ExchangeAttrs(true)]
        public double LumpPrice
        {
            get
            {
                CheckAttributes("LumpPrice");
                return _Attributes.LumpPrice;
            }
            set
            {
              _Attributes.LumpPrice = SetAttrribute(_Attributes.LumpPrice, value);
            }
        }

        [ExchangeAttrs(true)]
        public double LumpPriceWithVAT
        {
            get
            {
                CheckAttributes("LumpPriceWithVAT");
                return _Attributes.LumpPriceWithVAT;
            }
            set
            {
              _Attributes.LumpPriceWithVAT = SetAttrribute(_Attributes.LumpPriceWithVAT, value);
            }
        }

        [ExchangeAttrs(true)]
        public double SinglePackagePrice
        {
            get
            {
                CheckAttributes("SinglePackagePrice");
                return _Attributes.SinglePackagePrice;
            }
            set
            {
              _Attributes.SinglePackagePrice = SetAttrribute(_Attributes.SinglePackagePrice, value);
            }
        }

        [ExchangeAttrs(true)]
        public double SinglePackagePriceWithVAT
        {
            get
            {
                CheckAttributes("SinglePackagePriceWithVAT");
                return _Attributes.SinglePackagePriceWithVAT;
            }
            set
            {
              _Attributes.SinglePackagePriceWithVAT = SetAttrribute(_Attributes.SinglePackagePriceWithVAT, value);
            }
        }

        [ExchangeAttrs(true)]
        public double SingleUnitPrice
        {
            get
            {
                CheckAttributes("SingleUnitPrice");
                return _Attributes.SingleUnitPrice;
            }
            set
            {
              _Attributes.SingleUnitPrice = SetAttrribute(_Attributes.SingleUnitPrice, value);
            }
        }

        [ExchangeAttrs(true)]
        public double SingleUnitPriceWithVAT
        {
            get
            {
                CheckAttributes("SingleUnitPriceWithVAT");
                return _Attributes.SingleUnitPriceWithVAT;
            }
            set
            {
              _Attributes.SingleUnitPriceWithVAT = SetAttrribute(_Attributes.SingleUnitPriceWithVAT, value);
            }
        }

        //----------------------IDDeliveryMethod-------------------------------

        public int IDDeliveryMethod
        {
            get
            {
                // Unlike the price properties, this key has no ExchangeAttrs attribute.
                CheckAttributes("IDDeliveryMethod");
                return _Attributes.IDDeliveryMethod;
            }
            set
            {
              _Attributes.IDDeliveryMethod = SetAttrribute(_Attributes.IDDeliveryMethod, value);
            }
        }

        private DeliveryMethod _DeliveryMethod = null;
        public DeliveryMethod DeliveryMethod
        {
            get
            {
                // GetPropertyValue receives the cached object and the current key. Its result is
                // written back to _DeliveryMethod, so each read refreshes the cache.
                return (_DeliveryMethod = (DeliveryMethod)GetPropertyValue(@"DeliveryMethod", _DeliveryMethod, this.IDDeliveryMethod));
            }
            set
            {
                // The key field is passed by ref so that SetProperty can write it. Assigning null
                // gives the key int.MinValue, the same value the attributes start with, while a
                // delivery method gives its own IDDeliveryMethod.
                _DeliveryMethod = (DeliveryMethod)SetProperty(_DeliveryMethod, value, ref _Attributes.IDDeliveryMethod, value != null ? value.IDDeliveryMethod : int.MinValue);
            }
        }

        protected override BaseAttributes Attributes
        {
            get { return _Attributes; }
        }



        /// <summary>
        /// This returns the Bases.BaseModule of MicroCore, not an order module like the
        /// payment-method collections.
        /// </summary>
        protected override Quaretix.InShop.MicroCore.BaseModule Get_Module()
        {
            return _BusinessCore.MicroCore.Bases.BaseModule;
        }



        /// <summary>
        /// Nothing is added beyond the base save; CheckVersion is passed on unchanged.
        /// </summary>
        protected override void SaveAttrs(bool CheckVersion)
        {
            base.SaveAttrs(CheckVersion);
        }
    }
}
