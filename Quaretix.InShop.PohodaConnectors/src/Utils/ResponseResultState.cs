namespace Quaretix.InShop.PohodaConnectors.Utils
{
    /// <summary>
    /// Stav odpovědi Pohody v atributu state (responsePack, responsePackItem a jejich odpovědi)
    /// a v elementu rdc:state u detailu importu. Hodnoty "ok", "warning" a "error" se čtou bez
    /// ohledu na velikost písmen.
    /// </summary>
    public enum ResponseResultState
    {
        Ok,
        Warning,
        Error
    }
}
