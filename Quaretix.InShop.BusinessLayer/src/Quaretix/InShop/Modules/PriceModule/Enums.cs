namespace Quaretix.InShop.Modules.PriceModule {
    /// <summary>
    /// Selects how special discounts combine: the summed maximum, or only the nearest level's
    /// discounts.
    /// </summary>
    public enum EnumSpecialDiscountWay {
        /// <summary>
        ///Maximální sleva(suma slev
        /// </summary>
        MAX = 0,
        /// <summary>
        ///Pouze slevy z nejbližší úrovně
        /// </summary>
        NEAR = 1
    }

    /// <summary>
    /// Selects whether a discount is applied to the base price or the level price.
    /// </summary>
    public enum EnumDiscountApplyWayOnPrice{
        BASEPRICE,
        LEVELPRICE
    }
}
