/*
 * Holds one numeric value as a business object. PropertyNumericValueAttributes carries the stored
 * ID and value, and PropertyNumericValue exposes them through the base object's attribute
 * handling.
 */
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
    public class PropertyNumericValueAttributes : BaseAttributes
    {
        /// <summary>
        /// int.MinValue marks an ID not yet assigned. GetPrimaryKey and SetPrimaryKey read and
        /// write this field, so the base class treats it as the primary key.
        /// </summary>
        public int ID = int.MinValue;
        public double NumericValue = 0;

        public override int GetPrimaryKey()
        {
            return ID;
        }

        public override void SetPrimaryKey(int Value)
        {
            ID = Value;
        }
    }

    public class PropertyNumericValue : BaseBusinessObject
    {
        private PropertyNumericValueAttributes _Attributes = new PropertyNumericValueAttributes();
        protected override BaseAttributes Attributes
        {
            get { return _Attributes; }
        }

        /// <summary>
        /// Value identifier
        /// </summary>
        [ExchangeAttrs(true)]
        public int ID
        {
            get { return this._Attributes.ID; }
        }

        /// <summary>
        /// Numeric value
        /// </summary>
        public double NumericValue
        {
            // The getter calls CheckAttributes with the property name before it returns the field.
            // The setter stores whatever SetAttrribute returns for the old and new values.
            get
            {
                CheckAttributes("NumericValue");
                return this._Attributes.NumericValue;
            }
            set
            {
                this._Attributes.NumericValue = SetAttrribute(this._Attributes.NumericValue, value);
            }
        }

        public PropertyNumericValue(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        { }

        public PropertyNumericValue(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        { }

        /// <summary>
        /// Creates an object without a primary key. The value goes through the property setter, so
        /// it passes through SetAttrribute instead of being written straight to the field.
        /// </summary>
        public PropertyNumericValue(BusinessCore inBusinessCore, double value)
            : base(inBusinessCore)
        {
            this.NumericValue = value;
        }
    }
}
