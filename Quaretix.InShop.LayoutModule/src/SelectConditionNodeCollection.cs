using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Kolekce pro SelectConditionNode objekty
    /// </summary>
    public class SelectConditionNodeCollection : BasicCollection
    {
        /// <summary>
        /// Konstruktor pro kolekci SelectConditionNode objektů
        /// </summary>
        /// <param name="inpBussinessCore">Instance BussinessLayeru</param>
        /// <param name="inpName">Jméno kolekce</param>
        public SelectConditionNodeCollection(BusinessCore inpBussinessCore, string inpName)
            : base(inpBussinessCore, inpName)
        {

        }

        /// <summary>
        /// Konstruktor pro kolekci SelectConditionNode objektů
        /// </summary>
        /// <param name="inpBussinessCore">Instance BussinessLayeru</param>
        /// <param name="inpName">Jméno kolekce</param>
        protected SelectConditionNodeCollection(BusinessCore inpBussinessCore, string inpName, SelectConditionNode Owner)
            : base(inpBussinessCore, inpName, Owner)
        {

        }
    }

    /// <summary>
    /// Specializovaná kolekce pro SelectConditionNode party
    /// </summary>
    public class SelectConditionNodeForParentCollection : SelectConditionNodeCollection
    {
        /// <summary>
        /// Konstruktor pro kolekci SelectConditionNode objektů na základě vlastníka
        /// </summary>
        /// <param name="inpBussinessCore">Instance BussinessLayeru</param>
        /// <param name="inpName">Jméno kolekce</param>
        /// <param name="Owner">Objekt který je vlastníkem kolekce</param>
        public SelectConditionNodeForParentCollection(BusinessCore inpBussinessCore, string inpName, SelectConditionNode Owner)
            : base(inpBussinessCore, inpName, Owner)
        {

        }
    }
}
