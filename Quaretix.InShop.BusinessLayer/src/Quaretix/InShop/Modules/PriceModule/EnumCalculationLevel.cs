namespace Quaretix.InShop.Modules.PriceModule
{
    /// <summary>
    /// Enumeration of calculate levels.
    /// </summary>
    public enum EnumCalculationLevel
    {
        PARTBASEPRICE=1,  //Sim byla nektera cast prekopirovana, aby z ecommerce
        //se dalo posilat nase cislo EnumCalculationLevel(A)
        //a prevratit se na ExtensionCalculationLevel(B)

        //na consoli po startu byly reportovany ruzne hodnoty enumu z toho duvodu,
        //ze enumerace se generuje ze slovniku. 
        //dobreho reseni se nenaslo, tak tyto hodnoty hodime jak do A tak i do B.        
        UNIPARTBASEPRICE = 2,
        /// <summary>
        /// Values are shared with another enumeration, so they must not be renumbered.
        /// </summary>
        AMOUNTPARTBASEPRICE = 3,
        UNITPRICE = 4,
        UNIPRICEWITHPROPS = 5,
        PRICEFORAMOUNT = 6,
        CARTBASEPRICE = 7,
        CARTPRICE = 8,
        POSTAGE = 9,
        PACKING = 10,
        BASICORDER = 11,
        ORDER = 12,
        PAYMENT = 13,
        CARTITEM = 14
    }
}
