using System;

namespace Quaretix.InShop.Modules.Aukro
{
    /// <summary>
    /// An item whose auction parameters are edited by provider attribute id: an auction (its
    /// parameter values) or an auction category (the default values of its attributes).
    /// </summary>
    public interface IAuctionEditedItem
    {
        string GetPropertyValue(int IDProviderAttribute);
        void SetPropertyValue(int IDProviderAttribute, string value);
    }
}
