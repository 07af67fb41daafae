/*
 * Typed collection of scheduled tasks that only passes its three constructor forms through to
 * BasicCollection, which does all the loading and owner handling.
 */
using Quaretix.InShop.BusinessLayer;


namespace Quaretix.InShop.Modules.Scheduler
{
    public class ScheduledTaskCollection : BasicCollection
    {
        public ScheduledTaskCollection(BasicCollection ParentCollection) : base(ParentCollection)
        {
        }
       
        public ScheduledTaskCollection(BusinessCore inpBussinessCore, string inpName) : base(inpBussinessCore, inpName)
        {
        }

        public ScheduledTaskCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }
    }
}
