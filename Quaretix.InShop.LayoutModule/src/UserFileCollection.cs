/*
 * Declares a collection type on BasicCollection with only a parameterless constructor.
 */
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    public class UserFileCollection: BasicCollection
    {
        public UserFileCollection()
        {
        }
     
    }
}
