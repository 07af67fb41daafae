namespace Quaretix.InShop.Designer.DesignerGlobalConstants
{
    public static class Constants
    {
        /// <summary>
        /// Cast editoru polozky, ktera se ma po otevreni zobrazit (MasterEditForm.SwitchTab).
        /// </summary>
        public enum EnumEditItemProperty
        {
            EditCommon,
            EditCategories,
            EditKeywords,
            EditProperties,
            EditPrices,
            EditRelations,
            EditDescription,
            EditPictures
        }
    }
}
