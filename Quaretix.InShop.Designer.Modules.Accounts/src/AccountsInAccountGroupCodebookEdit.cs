using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Designer.Modules
{
    /// <summary>
    /// Editace zákazníka ze seznamu členů skupiny: položkou seznamu je členství ve skupině, edituje
    /// se jeho účet.
    /// </summary>
    public class AccountsInAccountGroupCodebookEdit : AccountEdit
    {
        public override BaseBusinessObject OnActualItemChanging(BaseBusinessObject item)
        {
            AccountInAccountGroup membership = item as AccountInAccountGroup;
            return membership != null ? membership.Account : item;
        }
    }
}
