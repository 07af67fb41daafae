/*
 * Account collections whose contents are narrowed by filters on the base collection's DynamicSql
 * and ViewFilter roots. AccountCollection offers optional role and built-in filters. Setting a
 * value adds or updates an ISEQUAL constraint in both roots, and setting null removes it from
 * both, so the two roots stay in step. SubAccountCollection fixes a parent account filter at
 * construction and orders by user name. URLReferenceLangAttrsCollection holds the per-language
 * attributes of a link and finds them by language.
 */
using Quaretix.InShop.Misc;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Kolekce uctu
    /// </summary>
    public class AccountCollection : BasicCollection
    {
        #region Types

        /// <summary>
        /// Typy setrideni uctu
        /// </summary>
        public enum EnumAccountSortTypes
        {
            /// <summary>
            /// Dle uživatelského jména účtu.
            /// </summary>
            USERNAME,
            /// <summary>
            ///  Dle ID účtu.
            /// </summary>
            ACCOUNTID
        }
        #endregion

        #region Properties

        /// <summary>
        /// Null means no role filter; otherwise the field holds the role whose RoleID constraint
        /// this property has placed.
        /// </summary>
        private EnumRole? _IDRole = null;
        /// <summary>
        /// Omezit zobrazeni na urcitou Roli.
        /// </summary>
        public EnumRole? IDRole
        {
            get { return _IDRole; }
            set
            {
                // Work is done only on an actual change, so assigning the same value twice neither
                // adds a second constraint nor rewrites the existing one.
                if (_IDRole != value)
                {
                    DynSql.WhereFilterValue filterValue;

                    if (value != null)
                    {
                        // An existing ISEQUAL RoleID constraint is reused before a new one is
                        // added from the configured constraint definition, so repeated changes
                        // keep a single filter value in each root.
                        if ((filterValue = DynamicSql.FilterRoot.IsAppliedConstr("RoleID", DynSql.EnumCompareOperator.ISEQUAL)) == null)
                            filterValue = DynamicSql.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("RoleID"));
                        filterValue.CompareOperator = DynSql.EnumCompareOperator.ISEQUAL;
                        filterValue.Value = (int)value.Value;

                        if ((filterValue = ViewFilter.FilterRoot.IsAppliedConstr("RoleID", DynSql.EnumCompareOperator.ISEQUAL)) == null)
                            filterValue = ViewFilter.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("RoleID"));
                        filterValue.CompareOperator = DynSql.EnumCompareOperator.ISEQUAL;
                        filterValue.Value = (int)value.Value;
                    }
                    else
                    {
                        // Clearing removes the constraint from each root only where it is present,
                        // and does nothing in a root where it is absent.
                        if ((filterValue = DynamicSql.FilterRoot.IsAppliedConstr("RoleID", DynSql.EnumCompareOperator.ISEQUAL)) != null)
                            DynamicSql.FilterRoot.RemoveFilterValue(filterValue);
                        if ((filterValue = ViewFilter.FilterRoot.IsAppliedConstr("RoleID", DynSql.EnumCompareOperator.ISEQUAL)) != null)
                            ViewFilter.FilterRoot.RemoveFilterValue(filterValue);
                    }

                    // The field is assigned after the filters change, so if a filter call throws,
                    // the property keeps its previous value.
                    _IDRole = value;
                }
            }
        }

        /// <summary>
        /// Null shows all accounts; true and false filter AccountBuiltIn for 1 and 0 respectively.
        /// </summary>
        private bool? _AccountBuiltIn = null;
        /// <summary>
        /// Zobrazit pouze prednastavene nebo nevychozi.
        /// </summary>
        public bool? AccountBuiltIn
        {
            get { return _AccountBuiltIn; }
            set
            {
                if (_AccountBuiltIn != value)
                {
                    DynSql.WhereFilterValue filterValue;

                    if (value != null)
                    {
                        if ((filterValue = DynamicSql.FilterRoot.IsAppliedConstr("AccountBuiltIn", DynSql.EnumCompareOperator.ISEQUAL)) == null)
                            filterValue = DynamicSql.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("AccountBuiltIn"));
                        filterValue.CompareOperator = DynSql.EnumCompareOperator.ISEQUAL;
                        // The flag is compared as an integer: true becomes 1 and false becomes 0.
                        filterValue.Value = (value.Value ? 1 : 0);

                        if ((filterValue = ViewFilter.FilterRoot.IsAppliedConstr("AccountBuiltIn", DynSql.EnumCompareOperator.ISEQUAL)) == null)
                            filterValue = ViewFilter.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("AccountBuiltIn"));
                        filterValue.CompareOperator = DynSql.EnumCompareOperator.ISEQUAL;
                        filterValue.Value = (value.Value ? 1 : 0);
                    }
                    else
                    {
                        if ((filterValue = DynamicSql.FilterRoot.IsAppliedConstr("AccountBuiltIn", DynSql.EnumCompareOperator.ISEQUAL)) != null)
                            DynamicSql.FilterRoot.RemoveFilterValue(filterValue);
                        if ((filterValue = ViewFilter.FilterRoot.IsAppliedConstr("AccountBuiltIn", DynSql.EnumCompareOperator.ISEQUAL)) != null)
                            ViewFilter.FilterRoot.RemoveFilterValue(filterValue);
                    }

                    _AccountBuiltIn = value;
                }
            }
        }

        #endregion

        public AccountCollection(BusinessCore inpBussinessCore, string inpName)
            : base(inpBussinessCore, inpName)
        {
        }

        public AccountCollection(BasicCollection inParentCollection)
            : base(inParentCollection)
        {
        }

        /// <summary>
        /// Resolves the Users module's Account module, which SubAccountCollection inherits.
        /// </summary>
        internal override MicroCore.BaseModule Get_Module()
        {
            return _BusinessCore.MicroCore.Users.Accounts.Account;
        }

        public Account this[int index]
        {
            get
            {
                return (Account)GetObject(index);
            }
        }

    }
    /// <summary>
    /// Kolekce prislusejicich uctu
    /// </summary>
    public class SubAccountCollection : AccountCollection
    {
        /// <summary>
        /// Narrows the inherited collection to accounts whose parent account ID equals
        /// IDParentAccount and sorts them by user name. Both constraint definitions are looked up
        /// in the configured Constraints table under the keys "PARENTACCOUNTID" and
        /// "ACCOUNTUSERNAME". Unlike the property setters, this filter is placed only in DynamicSql
        /// and not in ViewFilter.
        /// </summary>
        internal SubAccountCollection(BusinessCore inpBussinessCore, string inpName, int IDParentAccount)
            : base(inpBussinessCore, inpName)
        {
            // filtr pro ParentAccount
            DynSql.WhereFilterValue filterValue = DynamicSql.FilterRoot.AddFilterValue((BusinessConfig.ConstraintDef)this._BusinessCore.Config.Constraints["PARENTACCOUNTID"]);
            filterValue.Value = IDParentAccount;
            filterValue.CompareOperator = DynSql.EnumCompareOperator.ISEQUAL;

            DynSql.Ordering Ord = new DynSql.Ordering((BusinessConfig.ConstraintDef)_BusinessCore.Config.Constraints["ACCOUNTUSERNAME"]);
            DynamicSql.Ordering.Add(Ord);

        }

    }

    /// <summary>
    /// Kolekce jazykovych hodnot odkazu
    /// </summary>
    public class URLReferenceLangAttrsCollection : BasicCollection
    {
        public URLReferenceLangAttrsCollection(BusinessCore inpBussinessCore, string inpName)
            : base(inpBussinessCore, inpName)
        { 
        }
        public URLReferenceLangAttrsCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        { 
        }
        
        #region Properties

        public URLReferenceLangAttrs this[int index]
        {
            get { return (URLReferenceLangAttrs)GetObject(index); }
        }

        /// <summary>
        /// Vyhledani atributu odkazu dle jazyka.
        /// </summary>
        public URLReferenceLangAttrs FindAttrsByLang(Language Lang)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].IDLanguage == Lang.IDLanguage) return this[i];
            }
            return null;
        }

        #endregion
    }
}
