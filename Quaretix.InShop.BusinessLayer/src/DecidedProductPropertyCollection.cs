using System;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Kolekce pro nalezení úhrady, která je použita k výpočtu ing. produktu. Celá kolekce není v zobrazení
    /// </summary>
    public class DecidedProductPropertyCollection : BasicCollection
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="inpBussinessCore">Kolekce, ze které je voláno</param>
        /// <param name="inpName">Název kolekce</param>
        /// <param name="Owner">Rodičovský objekt pro kolekci</param>
        public DecidedProductPropertyCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner) : base(inpBussinessCore, inpName, Owner)
        {
        }
        /// <summary>
        /// Builds the collection from a parent collection instead of a core, name and owner.
        /// </summary>
        public DecidedProductPropertyCollection(BasicCollection inParentCollection) : base(inParentCollection)
        {
        }

        /// <summary>
        /// Items of this collection are served by the payment method module of the orders part.
        /// </summary>
        internal override BaseModule Get_Module()
        {
            return _BusinessCore.MicroCore.Orders.PaymentMethod;
        }

        /// <summary>
        /// Vrací konkrétní prvek v kolekci
        /// </summary>
        /// <param name="index">Index prvku</param>
        /// <returns>Objekt vybraný z kolekce</returns>
        public DecidedProductProperty this[int index]
        {
            get
            {
                // Throws InvalidCastException when the stored object is not a
                // DecidedProductProperty.
                return (DecidedProductProperty)GetObject(index);
            }
        }
    }

    /// <summary>
    /// Kolekce pro nalezení úhrady, která je použita k výpočtu ing. produktu. Celá kolekce není v zobrazení. Pro položku je používana při nalezení 
    /// ingredient produktu, který je použit k vypočtu některé úhrady, její sazby.
    /// </summary>
    public class DecidedProductPropertyCollectionForItem : DecidedProductPropertyCollection
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="inpBussinessCore">Kolekce, ze které je voláno</param>
        /// <param name="inpName">Název kolekce</param>
        /// <param name="Owner">Rodičovský objekt pro kolekci</param>
        public DecidedProductPropertyCollectionForItem(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner) : base(inpBussinessCore, inpName, Owner)
        {
        }
        /// <summary>
        /// Adds no behaviour; it only gives the item variant its own type.
        /// </summary>
        public DecidedProductPropertyCollectionForItem(BasicCollection inParentCollection) : base(inParentCollection)
        {
        }
    }
}
