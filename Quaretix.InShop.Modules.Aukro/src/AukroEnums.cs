using System;

namespace Quaretix.InShop.Modules.Aukro
{
    /// <summary>
    /// Stav aukce (intStatus v Aukro_Auction): rozpracovana, pripravena (ceka na zahajeni),
    /// publikovana (probiha), ukoncena/zrusena.
    /// </summary>
    public enum EnumAuctionStatus
    {
        New = 0,
        Draft = 1,
        Started = 2,
        Finished = 3
    }

    /// <summary>
    /// Stav aukce produktu pro zobrazeni u produktu; stejne hodnoty jako EnumAuctionStatus.
    /// </summary>
    public enum EnumAuctionState
    {
        NotRunning = 0,
        WillRun = 1,
        Running = 2,
        Ended = 3
    }

    /// <summary>
    /// Typ udalosti obchodu na aukci (AuctionDeal.EventType); kazda ma svoje datum v obchodu.
    /// </summary>
    public enum EnumDealType
    {
        WIN = 1,
        DELIVERYFILL = 2,
        CANCELED = 3,
        PAYD = 4
    }

    /// <summary>
    /// Typy ISObjectu aukcniho modulu (intIDISObjectType).
    /// </summary>
    public enum InShopElementType
    {
        AUKRO_DEAL = 7003
    }
}
