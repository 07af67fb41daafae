namespace Quaretix.InShop.DataConnectors.DataExchangeLayer
{
    /// <summary>
    /// Pravidla pro zapis hodnoty na transferd
    /// </summary>
    public enum UseableRules
    {
        /// <summary>
        /// Zapisuje hodnotu na angazovale strane vzdy. Tzn pri update, novem zaznamu v externi aplikaci a PS
        /// </summary>
        Always,
        /// <summary>
        /// Zapisuje hodnotu na angazovale strane jen, pokud je zaznam v externe aplikaci nebo PS novy.
        /// </summary>
        OnlyNew,
        /// <summary>
        /// Zapisuje hodnotu na angazovale strane jen, pokud se jedna o update zaznam v externe aplikaci nebo PS.- 
        /// </summary>
        OnlyUpdate,
        /// <summary>
        /// The value is never written, on either side.
        /// </summary>
        None
    }
}
