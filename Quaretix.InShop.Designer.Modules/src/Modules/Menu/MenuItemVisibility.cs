namespace Quaretix.InShop.Designer.Modules.Menu
{
    /// <summary>
    /// The values start at 1, so a default of zero matches no member.
    /// </summary>
    public enum ToolBarVisibility
    {
        Permanent=1,                 //Na teto toolbar strane osazena vzdy
        OnlyIfModuleIsVisible = 2,   //Na tuto stranu se zobrazi pokud zobrazeny modul
        Never = 3                    //Zadny vyskyt
    }

    /// <summary>
    /// Same values as ToolBarVisibility, but used for menu pages.
    /// </summary>
    public enum MenuItemVisibility
    {
        Permanent = 1,                 //Na teto strane MENU osazena vzdy
        OnlyIfModuleIsVisible = 2,     //Na tuto stranu se zobrazi pokud zobrazeny modul
        Never = 3                      //Zadny vyskyt
    }
}
