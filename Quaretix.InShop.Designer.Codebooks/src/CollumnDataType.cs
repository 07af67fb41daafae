using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Designer.Codebooks
{
    /// <summary>
    /// Typy hodnot parametru, jak je zobrazuje sloupec "type" codebooku parametru; cisla jsou
    /// ulozene typy parametru (EnumPropertyType). Soubor a Ano/Ne nemaji ulozeny typ parametru.
    /// </summary>
    public enum CollumnDataType
    {
        Integer = (int)EnumPropertyType.LOGICAL,
        Float = (int)EnumPropertyType.NUMERIC,
        DateTime = (int)EnumPropertyType.DATETIME,
        Text = (int)EnumPropertyType.STRING,
        StaticTextLang = (int)EnumPropertyType.VALUELIST,
        File = 8,
        Bool = 9
    }
}
