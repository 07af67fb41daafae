/*
 * Extends BaseData with an ISObjectData part for records tied to an ISObject.
 */
using Quaretix.InShop.MicroCore.Bases;

namespace Quaretix.InShop.MicroCore
{
    public class GenISObjectData : BaseData
    {
        public ISObjectData ISObjectData;        
    }
}
