/*
 * Stores a forced attribute as a name and value pair attached to a payment method. An internal
 * attributes class holds the row key, the name, the value and the payment method key, and exposes
 * IDRow as its primary key. The business class reads and writes these fields through
 * CheckAttributes and SetAttrribute, and links the payment method by IDPaymentMethod, loading it
 * on first read.
 */
using Quaretix.InShop.Misc;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Orders;


namespace Quaretix.InShop.BusinessLayer
{
    internal class PaymentMethodForcedAttrsAttributes : BaseAttributes
    {

        /// <summary>
        /// int.MinValue stands for no key yet, for both the row and the payment method; the name
        /// and value start as empty strings.
        /// </summary>
        public int IDRow = int.MinValue;
        public string Name = string.Empty;
        public string Value = string.Empty;
        public int IDPaymentMethod = int.MinValue;

        /// <summary>
        /// The base class gets and sets the primary key through IDRow.
        /// </summary>
        public override int GetPrimaryKey()
        {
            return IDRow;
        } 

        public override void SetPrimaryKey(int Value)
        {
            IDRow = Value;
        }
    }


    public class PaymentMethodForcedAttrs : BaseBusinessObject
    {
        private int _IDRow;
        private PaymentMethodForcedAttrsAttributes _Attributes = new PaymentMethodForcedAttrsAttributes();

        #region Attributes

        /// <summary>
        /// IDRow (název a hodnota jsou na něm závislé
        /// </summary>
        public int IDRow
        {
            get { return _Attributes.IDRow; }
        }

        /// <summary>
        /// property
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

        /// <summary>
        /// hodnota propery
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

        /// <summary>
        /// IDPaymentMethod
        /// </summary>
        public int IDPaymentMethod
        {
            get
            {
                CheckAttributes("IDPaymentMethod");
                return _Attributes.IDPaymentMethod;
            }
        }

        private PaymentMethod _PaymentMethod = null;

        /// <summary>
        /// Paymentmethod M:1
        /// </summary>
        public PaymentMethod PaymentMethod
        {
            get
            {
                // The payment method is looked up by IDPaymentMethod on first read and cached in
                // the field.
                return _PaymentMethod = (PaymentMethod)GetPropertyValue("PaymentMethod", _PaymentMethod, IDPaymentMethod);
            }
            set
            {
                // Setting null clears the foreign key to int.MinValue; otherwise the key follows the
                // assigned payment method.
                _PaymentMethod = (PaymentMethod)SetProperty(_PaymentMethod, value, ref _Attributes.IDPaymentMethod, value != null ? value.IDPaymentMethod : int.MinValue);
            }
        }
        #endregion

        protected override MicroCore.BaseAttributes Attributes
        {
            get
            {
                return _Attributes;
            }
        }

        public PaymentMethodForcedAttrs(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        { }
        public PaymentMethodForcedAttrs(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        { }
        
        internal PaymentMethodForcedAttrs(BusinessCore inBusinessCore) : base(inBusinessCore){}

        /// <summary>
        /// The property setter runs first, and the key is then assigned directly. A null
        /// paymentMethod passes the setter but fails when IDPaymentMethod is read on the next line.
        /// </summary>
        internal PaymentMethodForcedAttrs(BusinessCore inBusinessCore, PaymentMethod paymentMethod)
            : base(inBusinessCore)
        {
            PaymentMethod = paymentMethod;
            _Attributes.IDPaymentMethod = paymentMethod.IDPaymentMethod;
        }



        public PaymentMethodForcedAttrs(BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects) : base(inBusinessCore, propertyInfos, KeyObjects) { }


        public PaymentMethodForcedAttrs(BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, object[] KeyObjects) : base(inBusinessCore, propertyInfos, KeyObjects) { }

    }

}
