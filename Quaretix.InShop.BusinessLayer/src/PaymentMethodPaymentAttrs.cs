/*
 * Stores name/value pairs attached to one payment method. The internal attributes class holds the
 * row key IDRow, Name, Value and the foreign key IDPaymentMethod, with MinValue and empty-string
 * defaults. The public business object exposes Name and Value as settable, and IDPaymentMethod as
 * read-only. The PaymentMethod property links this row to its method and keeps the foreign key in
 * step. One internal constructor creates a new pair already bound to a given payment method.
 */
using System;
using System.Reflection;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// The base class reaches IDRow as the primary key through GetPrimaryKey and SetPrimaryKey.
    /// </summary>
    internal class PaymentMethodPaymentAttrsAttributes : MicroCore.BaseAttributes
    {
        #region Implementation of IAttributes
        public override int GetPrimaryKey()
        {
            return IDRow;
        }
        public override void SetPrimaryKey(int Value)
        {
            this.IDRow = Value;
        }
        #endregion

        public int IDRow = int.MinValue;
        public string Name = string.Empty;
        public string Value = String.Empty;
        public int IDPaymentMethod = Int32.MinValue;
    }

    /// <summary>
    /// Provides a strong-typed wrapper for database table [PaymentMethodPaymentAttrs]
    /// </summary>
    public class PaymentMethodPaymentAttrs : BaseBusinessObject
    {
        #region private variables
        private PaymentMethodPaymentAttrsAttributes _Attributes =
            new PaymentMethodPaymentAttrsAttributes();
        private int _IDRow;
        private PaymentMethod _PaymentMethod = null;

        #endregion

        #region class properties

        public int IDRow
        {
            get { return _Attributes.IDRow; }
        }

        public String Name
        {
            get
            {
                CheckAttributes("Name");
                return _Attributes.Name;
            }
            set { _Attributes.Name = SetAttrribute(_Attributes.Name, value); }
        }

        public String Value
        {
            get
            {
                CheckAttributes("Value");
                return _Attributes.Value;
            }
            set { _Attributes.Value = SetAttrribute(_Attributes.Value, value); }
        }

        /// <summary>
        /// Read-only; it changes through the PaymentMethod setter, which writes the ID by ref and
        /// stores Int32.MinValue for null.
        /// </summary>
        public int IDPaymentMethod
        {
            get
            {
                CheckAttributes("IDPaymentMethod");
                return _Attributes.IDPaymentMethod;
            }
        }

        public PaymentMethod PaymentMethod
        {
            get
            {
                // Passes the cached object and IDPaymentMethod to GetPropertyValue and keeps the
                // result as the new cache.
                _PaymentMethod = (PaymentMethod) GetPropertyValue("PaymentMethod", _PaymentMethod, IDPaymentMethod);
                return _PaymentMethod;
            }
            set
            {
                _PaymentMethod = (PaymentMethod) SetProperty(
                    _PaymentMethod, value, ref _Attributes.IDPaymentMethod,
                    (value == null ? Int32.MinValue : value.IDPaymentMethod));
            }
        }

        #endregion

        protected override MicroCore.BaseAttributes Attributes
        {
            get { return _Attributes; }
        }

        #region Constructors

        public PaymentMethodPaymentAttrs(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        {
        }

        public PaymentMethodPaymentAttrs(BusinessCore inBusinessCore, Quaretix.InShop.MicroCore.ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        {
        }

        internal PaymentMethodPaymentAttrs(BusinessCore inBusinessCore)
            : base(inBusinessCore)
        {
        }

        /// <summary>
        /// paymentMethod must not be null, because the constructor reads its IDPaymentMethod and
        /// would throw NullReferenceException.
        /// </summary>
        internal PaymentMethodPaymentAttrs(BusinessCore inBusinessCore, PaymentMethod paymentMethod)
            : this(inBusinessCore)
        {
            PaymentMethod = paymentMethod;
            _Attributes.IDPaymentMethod = paymentMethod.IDPaymentMethod;
        }

        public PaymentMethodPaymentAttrs(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos,
                                         BaseBusinessObject[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        {
        }

        public PaymentMethodPaymentAttrs(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, object[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        {
        }

        #endregion
    }
}
