namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Interface pro třídy implementující kontrolu omezení způsobu doručení
    /// </summary>
    public interface IDeliveryMethodHelper
    {
        /// <summary>
        /// Kontrola, zda je daný způsob doručení omezen.
        /// </summary>
        /// <param name="method">Způsob doručení</param>
        /// <param name="adress">Adresa</param>
        /// <param name="Weight">Celková hmotnost objednávky.</param>
        bool DeliveryMethodEnabled(InShop.BusinessLayer.DeliveryMethod method, InShop.BusinessLayer.Address adress, double Weight);
    }

}
