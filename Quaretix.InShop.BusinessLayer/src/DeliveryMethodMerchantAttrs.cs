/*
 * Stores one Name/Value pair that belongs to a delivery method.
 * DeliveryMethodMerchantAttrsAttributes holds the raw fields, with int.MinValue for unset IDs and
 * empty strings for text, and uses IDRow as the primary key. DeliveryMethodMerchantAttrs wraps
 * that instance: its getters call CheckAttributes, its setters go through SetAttrribute, and the
 * DeliveryMethod property caches the related object while keeping IDDeliveryMethod in step.
 * Constructors build an object from a key, from loaded data, from a parent delivery method, or
 * from reflected property/value pairs.
 */
using Quaretix.InShop.MicroCore;
using System.Xml;
using Quaretix.InShop.BusinessLayer.DataExchangeConfig;

namespace Quaretix.InShop.BusinessLayer
{
    public class DeliveryMethodMerchantAttrsAttributes : BaseAttributes
    {
        /// <summary>
        /// int.MinValue marks a row that has no key yet; SetPrimaryKey and GetPrimaryKey read and
        /// write only this field.
        /// </summary>
        public int IDRow = int.MinValue;
        public string Name = string.Empty;
        public string Value = string.Empty;
        public int IDDeliveryMethod = int.MinValue;

        public override void SetPrimaryKey(int Value){ IDRow = Value;}
        public override int GetPrimaryKey(){return IDRow;}
    }
    public class DeliveryMethodMerchantAttrs : BaseBusinessObject
    {
        private DeliveryMethodMerchantAttrsAttributes _Attributes = new DeliveryMethodMerchantAttrsAttributes();

        private int _IDRow;

        public int IDRow
        {
            get { return _Attributes.IDRow; }
        }

        [ExchangeAttrs(true)]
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

        [ExchangeAttrs(true)]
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

        public int IDDeliveryMethod
        {
            get
            {
                CheckAttributes("IDDeliveryMethod");

                return _Attributes.IDDeliveryMethod;

            }
        }

        #region Properties - cached BaseBusinessObjects
        private DeliveryMethod _DeliveryMethod = null;
        public DeliveryMethod DeliveryMethod
        {
            get { return _DeliveryMethod = (DeliveryMethod)GetPropertyValue("DeliveryMethod", _DeliveryMethod, this.IDDeliveryMethod); }
            // Passes IDDeliveryMethod by ref so the key follows the new method, and becomes
            // int.MinValue when null is assigned.
            set { _DeliveryMethod = (DeliveryMethod)SetProperty(_DeliveryMethod, value, ref _Attributes.IDDeliveryMethod, (value != null ? value.IDDeliveryMethod : int.MinValue)); }
        }
        #endregion


        /// <summary>
        /// Serialisation is entirely the base class's; this override adds nothing of its own.
        /// </summary>
        public override void ToXml(XmlElement element, ExchConfigItem cfgItem)
        {
            base.ToXml(element, cfgItem);
        }

        public DeliveryMethodMerchantAttrs(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        { }

        public DeliveryMethodMerchantAttrs(BusinessCore inBusinessCore, Quaretix.InShop.MicroCore.ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        { }

        internal DeliveryMethodMerchantAttrs(BusinessCore inBusinessCore)
            : base(inBusinessCore)
        { }

        /// <summary>
        /// Dereferences the argument at once, so a null delivery method throws
        /// NullReferenceException. Cache and key are set directly, not through SetProperty.
        /// </summary>
        public DeliveryMethodMerchantAttrs(BusinessCore inBusinessCore, DeliveryMethod DeliveryMethod)
            : base(inBusinessCore)
        {
            _DeliveryMethod = DeliveryMethod;
            _Attributes.IDDeliveryMethod = DeliveryMethod.IDDeliveryMethod;
        }

        /// <summary>
        /// Sets propertyInfos[i] to KeyObjects[i] through reflection, which runs each property's
        /// setter. KeyObjects must be at least as long as propertyInfos, or the loop throws
        /// IndexOutOfRangeException.
        /// </summary>
        public DeliveryMethodMerchantAttrs(BusinessCore inBusinessCore,
            System.Reflection.PropertyInfo[] propertyInfos, object[] KeyObjects)
            : this(inBusinessCore)
        {
            for (int i = 0; i < propertyInfos.Length; i++)
                propertyInfos[i].SetValue(this, KeyObjects[i], null);
        }

        protected override BaseAttributes Attributes
        {
            get { return _Attributes; }
        }
    }
}
