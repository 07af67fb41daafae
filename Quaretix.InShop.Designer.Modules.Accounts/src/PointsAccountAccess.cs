namespace Quaretix.InShop.Designer.Modules
{
    /// <summary>
    /// Stav věrnostního účtu zákazníka, jak se ukládá do Account.PointsAccountAccess (hodnoty
    /// Account.EnumPointsAccountState; Clear = 0 znamená výchozí stav z nastavení věrnostního programu).
    /// </summary>
    public enum PointsAccountAccess : short
    {
        Clear = 0,
        Active = 1,
        Suspended = 2,
        Disabled = 3
    }
}
