/*
 * Defines a business object holding one string value with a text identifier, together with its
 * serializable attribute class. The attributes use ID as primary key, with Int32.MinValue meaning
 * unassigned and empty strings as defaults. The object is loaded by primary key or from parent
 * data, or created from a string, in which case the value goes through the StringValue setter.
 */
using System;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer {
    #region class PropertyStringValueAttributes

    /*                      

      PropertyStringValueAttributes   

    */
    [Serializable()]
    public class PropertyStringValueAttributes : BaseAttributes {
        #region Konstruktory
        public override int GetPrimaryKey() { return ID; } // GetPrimaryKey

        public override void SetPrimaryKey(int Value) { ID = Value; } // SetPrimaryKey
        #endregion

        /// <summary>
        /// Stays Int32.MinValue until a primary key is set.
        /// </summary>
        public int ID = Int32.MinValue;
        public string StringValue = string.Empty;
        public string TextID = string.Empty;

        public PropertyStringValueAttributes() {
        } // PropertyStringValueAttributes
    } // class PropertyStringValueAttributes

    #endregion


    /*                                         

      PropertyStringValue                      

    */
    public class PropertyStringValue : BaseBusinessObject {
        private PropertyStringValueAttributes _Attributes = new PropertyStringValueAttributes();


        #region class methods
        protected override BaseAttributes Attributes {
            get {
                return _Attributes;
            } // get
        } // Attributes


        #endregion

        #region Constructor
        public PropertyStringValue(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) {
        } // PropertyStringValue

        public PropertyStringValue(BusinessCore inBusinessCore, Quaretix.InShop.MicroCore.ObjectData Data, string Property) : base(inBusinessCore, Data, Property) {
        } // PropertyStringValue

        public PropertyStringValue(BusinessCore inBusinessCore, string value)
            : base(inBusinessCore)
        {
            // Uses the property setter rather than the field, so this assignment passes through
            // SetAttrribute like any later edit.
            StringValue = value;
        } // PropertyStringValue


        #endregion

        #region Class properties
        /// <summary>
        /// Only ID carries the exchange attribute in this class.
        /// </summary>
        [ExchangeAttrs(true)]
        public int ID {
            get {
                return _Attributes.ID;
            } // get
        } // ID

        public string StringValue {
            get {
                // Each getter calls CheckAttributes with its property name before reading the
                // field.
                CheckAttributes("StringValue");
                return _Attributes.StringValue;
            } // get
            set {
                _Attributes.StringValue = SetAttrribute(_Attributes.StringValue, value);
            } // set
        } // StringValue

        public string TextID {
            get {
                CheckAttributes("TextID");
                return _Attributes.TextID;
            } // get
            set {
                _Attributes.TextID = SetAttrribute(_Attributes.TextID, value);
            } // set
        } // TextID

        #endregion
    } // class PropertyStringValue
}
