using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer.DynSql;


namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Kolekce tˆchto objektø.
    /// </summary>
    public class UserTextInTextGroupCollection : BasicCollection
    {

        public UserTextInTextGroupCollection(BusinessCore inpBussinessCore, string inpName)
            : base(inpBussinessCore, inpName)
        {
        }

        /// <summary>
        /// Vytvo¯Ì novou kolekci pro slouËenÌ objektu TextGroup a UserText v dan˝m objektu.
        /// </summary>
        /// <param name="inpBussinessCore">BusinessCore</param>
        /// <param name="inpName"></param>
        /// <param name="Owner">Uûivatelsk· skupina, kde se bude objekt TextInTextGroup uklov·vat.</param>
        public UserTextInTextGroupCollection(BusinessCore inpBussinessCore, string inpName, TextGroup Owner)
            : base(inpBussinessCore, inpName, Owner)
        {

        }

        public UserTextInTextGroupCollection(BasicCollection ParentCollection)
            : base(ParentCollection)
        {
        }

        /// <summary>
        /// Vytvo¯Ì novou kolekci pro slouËenÌ objektu TextGroup a UserText v dan˝m objektu.
        /// </summary>
        /// <param name="inpBussinessCore">BusinessCore</param>
        /// <param name="inpName"></param>
        /// <param name="Owner">Uûivatelskı ËlÂnek, kde se bude objekt TextInTextGroup uklov·vat.</param>
        protected UserTextInTextGroupCollection(BusinessCore inpBussinessCore, string inpName, UserText Owner)
            : base(inpBussinessCore, inpName, Owner)
        {

        }
    }
    /// <summary>
    /// Kolekce tˆchto objektø.
    /// Tahle kolekce mÏla vypader TextInTextGroup pro dany UserText.
    /// </summary>
    public class UserTextInTextGroupForUserTextCollection : UserTextInTextGroupCollection
    {
        /// <summary>
        /// Owner is the UserText whose text group links are listed; this goes through the protected
        /// base constructor.
        /// </summary>
        public UserTextInTextGroupForUserTextCollection(BusinessCore inpBussinessCore, string inpName, UserText Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }
    }
    /// <summary>
    /// Kolekce objektu UserTextInTextGroup,
    /// ktere jsou BuildIn. Objekty nelze do kolekce pridat, pokud nemaji BuildIn=false.
    /// </summary>
    public class BuiltUserTextInTextGroupCollection : UserTextInTextGroupCollection
    {
        public BuiltUserTextInTextGroupCollection(BusinessCore inpBussinessCore, string inpName, TextGroup Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }
        /// <summary>
        /// Limits the loaded rows to those whose BuiltIn constraint equals 1, added on top of the
        /// base conditions.
        /// </summary>
        protected override void AddBasicConditions()
        {
            // The base conditions run first so they stay in the filter root next to the BuiltIn
            // filter.
            base.AddBasicConditions();
            WhereFilterValue wfv;
            wfv = ((FilterBindOperator)DynamicSql.FilterRoot).AddFilterValue(_BusinessCore.Config.GetConstraint("BuiltIn"));
            wfv.Value = 1;
            wfv.CompareOperator = EnumCompareOperator.ISEQUAL;
        }

        /// <summary>
        /// Only UserTextInTextGroup objects are handled; null and other types are ignored. A link
        /// whose UserText is not built in first has its UserText marked built in and saved; then
        /// every link reaches the base Add.
        /// </summary>
        public override void Add(BaseBusinessObject businessObject)
        {
            if (businessObject != null && businessObject is UserTextInTextGroup)
            {
                UserTextInTextGroup utitg = businessObject as UserTextInTextGroup;
                if (utitg.UserText.ISObject.BuiltIn == false)
                {
                    utitg.UserText.ISObject.AssignAsBultInAndSave();
                }
                base.Add(businessObject);
            }
        }
    }
}
