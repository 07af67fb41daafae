/*
 * Input-condition collection owned by a Profile, making the protected Profile-owner constructor of
 * InputConditionCollection public.
 */
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    public class InputConditionForProfileCollection : InputConditionCollection
    {
        public InputConditionForProfileCollection(BusinessCore inpBussinessCore, string inpName, Profile Owner)
            : base(inpBussinessCore, inpName, Owner) { }
    }
}
