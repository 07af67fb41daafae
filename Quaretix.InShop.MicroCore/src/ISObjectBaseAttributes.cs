/*
 * Attribute base adding IDISObject, which defaults to 0 without an initializer.
 */
using System;

namespace Quaretix.InShop.MicroCore
{
    [Serializable]
    public class ISObjectBaseAttributes: BaseAttributes
    {
        public int IDISObject;
    }
}
