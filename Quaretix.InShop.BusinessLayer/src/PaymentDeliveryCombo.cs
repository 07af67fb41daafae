/*
 * Represents one row pairing a payment method with a delivery method; its attributes hold the row
 * ID and the two foreign keys, and Int32.MinValue marks an unset value. A combo is loaded by
 * primary key, by the two foreign-key IDs, from parent data, or through property-info keys. The
 * internal constructor taking both method objects loads the matching row or, if allowed, prepares
 * a new one marked INSERTED. The PaymentMethod and DeliveryMethod properties resolve the related
 * objects lazily from the stored IDs and keep IDs and objects in step when set.
 */
using System;
using System.Reflection;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer {

    #region class PaymentDeliveryComboAttributes

    /*                              

      PaymentDeliveryComboAttributes

    */
    public class PaymentDeliveryComboAttributes : BaseAttributes {

        #region constructors
        /// <summary>
        /// The row ID serves as the primary key.
        /// </summary>
        public override int GetPrimaryKey() { return IDRow; } // GetPrimaryKey

        public override void SetPrimaryKey(int Value) { IDRow = Value; } // SetPrimaryKey
        #endregion

        /// <summary>
        /// Int32.MinValue means not yet assigned, here and for both references.
        /// </summary>
        public int IDRow = Int32.MinValue;

        public int IDPaymentMethod = Int32.MinValue;

        public int IDDeliveryMethod = Int32.MinValue;

        public PaymentDeliveryComboAttributes() {
        } // PaymentDeliveryComboAttributes
    } // class PaymentDeliveryComboAttributes

    #endregion



    #region Class PaymentDeliveryCombo

    /*                                     

      PaymentDeliveryCombo                 

    */
    public class PaymentDeliveryCombo : BaseBusinessObject {
        private PaymentDeliveryComboAttributes _Attributes = new PaymentDeliveryComboAttributes();

        private PaymentMethod _PaymentMethod = null;

        private DeliveryMethod _DeliveryMethod = null;


        #region Class properties

        #region exchanged properties
        public int IDRow {
            get {
                return _Attributes.IDRow;
            } // get
        } // IDRow

        /// <summary>
        /// Read-only; it changes only through the PaymentMethod setter or CreateNew.
        /// </summary>
        public int IDPaymentMethod {
            get {
                CheckAttributes("IDPaymentMethod");
                return _Attributes.IDPaymentMethod;
            } // get
        } // IDPaymentMethod

        public int IDDeliveryMethod {
            get {
                CheckAttributes("IDDeliveryMethod");
                return _Attributes.IDDeliveryMethod;
            } // get
        } // IDDeliveryMethod
        #endregion

        #region DefaultProperties
        public PaymentMethod PaymentMethod {
            get {
                // Stores the object returned by GetPropertyValue back into the field, passing the
                // current ID so the related method can be fetched from it.
                return _PaymentMethod = (PaymentMethod)GetPropertyValue("PaymentMethod", _PaymentMethod, IDPaymentMethod);
            } // get
            internal set {
                // Stores the new object and its ID together; a null value sets the ID to
                // Int32.MinValue.
                _PaymentMethod = (PaymentMethod)SetProperty(_PaymentMethod, value, ref _Attributes.IDPaymentMethod, value != null ? value.IDPaymentMethod : Int32.MinValue);
            } // set
        } // PaymentMethod

        /// <summary>
        /// Marked for exchange, unlike PaymentMethod.
        /// </summary>
        [ExchangeAttrs(true)]
        public DeliveryMethod DeliveryMethod {
            get {
                return _DeliveryMethod = (DeliveryMethod)GetPropertyValue("DeliveryMethod", _DeliveryMethod, IDDeliveryMethod);
            } // get
            internal set {
                _DeliveryMethod = (DeliveryMethod)SetProperty(_DeliveryMethod, value, ref _Attributes.IDDeliveryMethod, value != null ? value.IDDeliveryMethod : Int32.MinValue);
            } // set
        } // DeliveryMethod
        #endregion

        #endregion

        #region Constructors
        public PaymentDeliveryCombo(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) {
        } // PaymentDeliveryCombo

        public PaymentDeliveryCombo(BusinessCore inBusinessCore, int IDPaymentMethod, int IDDeliveryMethod) : base(inBusinessCore) {
            // Column names used to find the row, paired by position with the values below.
            string[] propNames = new string[] { "intIDPaymentMethod", "intIDDeliveryMethod" };
            object[] propValues = new object[] { IDPaymentMethod, IDDeliveryMethod };
            LoadByForeignKeys(propNames, propValues);
        } // PaymentDeliveryCombo

        public PaymentDeliveryCombo(BusinessCore inBusinessCore, Quaretix.InShop.MicroCore.ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { } // PaymentDeliveryCombo

        internal PaymentDeliveryCombo(BusinessCore inBusinessCore) : base(inBusinessCore) { } // PaymentDeliveryCombo

        // Predavame puvodni zpusob. Nemela bych vytvaret zadne nove objekty v BusinessLayer.
        // proto ji pouziju jen uvnitr BL
        internal PaymentDeliveryCombo(
              BusinessCore inBusinessCore
            , PaymentMethod inPaymentMethod, DeliveryMethod inDeliveryMethod
            , bool CreateNewIfNotExists
        )
            : base(inBusinessCore)
        {
            // Both methods are required even on the create path, since their objects and IDs are
            // copied into the new combo.
            if (inPaymentMethod == null || inDeliveryMethod == null) {
                throw new ENullObject();
            }

            // okay, tak nejdrive se pokusim najit pres IDLanguageDependanta atributy
            if ( inPaymentMethod.IDLanguageDependant != Int32.MinValue
                && inDeliveryMethod.IDDeliveryMethod != Int32.MinValue
            ) {
                // Loading is tried only when the payment method's IDLanguageDependant and the
                // delivery method's ID are both set.
                string[] propNames    = {"intIDPaymentMethod", "intIDDeliveryMethod"};
                object[] propValues   = { inPaymentMethod.IDPaymentMethod, inDeliveryMethod.IDDeliveryMethod };

                // A missing row is the only failure handled here: with CreateNewIfNotExists it
                // becomes a new combo, otherwise the EdbItmNotExists is thrown again; other
                // exceptions pass through.
                try {
                    LoadByForeignKeys(propNames, propValues);
                } catch(EdbItmNotExists e) {
                    if (CreateNewIfNotExists) {
                        CreateNew(inPaymentMethod, inDeliveryMethod);
                    } else {
                        throw e;
                    }
                }
            } else if (CreateNewIfNotExists) {
                CreateNew(inPaymentMethod, inDeliveryMethod);
            } else {
                // Without usable IDs and without permission to create, construction fails with
                // EObjectNotInserted.
                throw new EObjectNotInserted();
            }
        } // PaymentDeliveryCombo

        public PaymentDeliveryCombo(
                BusinessCore inBusinessCore
                , PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects
        ) : base(inBusinessCore, propertyInfos, KeyObjects) { }

        public PaymentDeliveryCombo(
            BusinessCore inBusinessCore
            , PropertyInfo[] propertyInfos, object[] KeyObjects
        ) : base(inBusinessCore, propertyInfos, KeyObjects) { }
        #endregion


        #region class methods
        protected override BaseAttributes Attributes {
            get {
                return _Attributes;
            } // get
        } // Attributes

        /// <summary>
        /// Sets objects and IDs directly rather than through the property setters, and marks the
        /// state INSERTED.
        /// </summary>
        private void CreateNew(PaymentMethod inPaymentMethod, DeliveryMethod inDeliveryMethod) {
            _DeliveryMethod = inDeliveryMethod;
            _PaymentMethod = inPaymentMethod;
            _Attributes.IDDeliveryMethod = inDeliveryMethod.IDDeliveryMethod;
            _Attributes.IDPaymentMethod = inPaymentMethod.IDPaymentMethod;
            _SaveState = EnumSaveState.INSERTED;

        } // CreateNew
        #endregion
    } // class PaymentDeliveryCombo
    #endregion

}
