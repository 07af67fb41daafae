namespace Quaretix.InShop.Designer.Modules.Orders
{
    /// <summary>
    /// Volitelne sloupce seznamu objednanych produktu; poradi je poradi sloupcu.
    /// </summary>
    public enum DynamicParametersEnum
    {
        EAN,
        ProductNo,
        UserField1,
        UserField2,
        UserField3
    }
}
