using System;

namespace Quaretix.InShop.Modules.Aukro
{
    /// <summary>
    /// One delivery way with its prices, either of an auction (AukroDeliveryWay) or of the
    /// provider's preferred settings (AukroPrefferedDeliveryWay).
    /// </summary>
    public interface IAukroDeliveryWay
    {
        bool Enabled { get; }
        bool IsFree { get; }
        double FirstPrice { get; set; }
        double NextPrice { get; set; }
        int PackingCount { get; set; }
    }
}
