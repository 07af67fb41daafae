/*
 * Holds payment methods read through the micro core's order payment-method module and offers two
 * filter properties. Setting AccountType writes an equality constraint into both the view filter
 * and the dynamic SQL filter, reusing a constraint already applied. Setting Price does the same
 * for a less-or-equal "MinPrice" constraint on the view filter only, and Int32.MinValue removes
 * that constraint.
 */
using System;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.MicroCore;
namespace Quaretix.InShop.BusinessLayer {
    #region Class PaymentMethodCollection

    /*                                   

      PaymentMethodCollection            

    */
    public class PaymentMethodCollection : BasicCollection {
        #region CollectionViewFilter Properties
        /// <summary>
        /// Last value set through AccountType; the filters carry it as a short.
        /// </summary>
        private EnumAccountType _AccountType;
        /// <summary>
        /// Int32.MinValue means no price filter has been set.
        /// </summary>
        private double _Price = Int32.MinValue;
        #endregion


        #region Constructors
        public PaymentMethodCollection(BusinessCore inpBussinessCore, string inpName) : base(inpBussinessCore, inpName) { } // PaymentMethodCollection

        public PaymentMethodCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner) : base(inpBussinessCore, inpName, Owner) { } // PaymentMethodCollection

        public PaymentMethodCollection(BasicCollection inParentCollection) : base(inParentCollection) { } // PaymentMethodCollection

        #endregion

        internal override BaseModule Get_Module() {
            return _BusinessCore.MicroCore.Orders.PaymentMethod;
        } // Get_Module


        #region Class properties
        public PaymentMethod this[int index] {
            get {
                // Each item from GetObject is cast, so a non-PaymentMethod item makes the cast
                // throw.
                return (PaymentMethod)GetObject(index);
            } // get
        } // PaymentMethod

        #endregion

        #region CollectionViewFilter exchange properties
        public EnumAccountType AccountType {
            get {
                return _AccountType;
            } // get
            set {
                WhereFilterValue TmpFilterValue;
                // If an ISEQUAL AccountType constraint already exists, only its value changes, so
                // repeated sets add no second constraint.
                if((TmpFilterValue = base.ViewFilter.FilterRoot.IsAppliedConstr("AccountType", EnumCompareOperator.ISEQUAL)) != null) {
                    TmpFilterValue.Value = ((short)(value));
                } else {
                    TmpFilterValue = base.ViewFilter.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("AccountType"));
                    TmpFilterValue.CompareOperator = EnumCompareOperator.ISEQUAL;
                    TmpFilterValue.Value = ((short)(value));
                } // if
                // The dynamic SQL filter gets the same treatment, so both filters hold the same
                // account type after each set.
                if((TmpFilterValue = DynamicSql.FilterRoot.IsAppliedConstr("AccountType", EnumCompareOperator.ISEQUAL)) != null) {
                    TmpFilterValue.Value = ((short)(value));
                } else {
                    TmpFilterValue = DynamicSql.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("AccountType"));
                    TmpFilterValue.CompareOperator = EnumCompareOperator.ISEQUAL;
                    TmpFilterValue.Value = ((short)(value));
                } // if
                _AccountType = value;
            } // set
        } // AccountType

        public double Price {
            get {
                return _Price;
            } // get
            set {
                WhereFilterValue TmpFilterValue;
                // Int32.MinValue clears the filter: the LESSEQUAL MinPrice constraint is removed
                // if present, and _Price is left unchanged.
                if(value == Int32.MinValue) {
                    if((TmpFilterValue = base.ViewFilter.FilterRoot.IsAppliedConstr("MinPrice", EnumCompareOperator.LESSEQUAL)) != null) {
                        base.ViewFilter.FilterRoot.RemoveFilterValue(TmpFilterValue);
                    } // if
                } else {
                    // Example: setting 500 adds one MinPrice constraint with LESSEQUAL and 500;
                    // setting 300 later only changes that constraint's value to 300.
                    if((TmpFilterValue = base.ViewFilter.FilterRoot.IsAppliedConstr("MinPrice", EnumCompareOperator.LESSEQUAL)) != null) {
                        TmpFilterValue.Value = value;
                    } else {
                        TmpFilterValue = base.ViewFilter.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("MinPrice"));
                        TmpFilterValue.CompareOperator = EnumCompareOperator.LESSEQUAL;
                        TmpFilterValue.Value = value;
                    } // if
                    _Price = value;
                } // if
            } // set
        } // Price

        #endregion
    } // PaymentMethodCollection
    #endregion
}
