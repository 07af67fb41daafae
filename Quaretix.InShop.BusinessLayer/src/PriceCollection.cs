using System;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using System.Xml;


namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// kolekce všech cen
    /// </summary>
    public class PriceCollection : BasicCollection
    {
        /// <summary>
        /// konstruktor
        /// </summary>
        /// <param name="inpBussinessCore">Zdrojová kolekce</param>
        /// <param name="inpName">Název kolekce</param>
        public PriceCollection(BusinessCore inpBussinessCore, string inpName)
            : base(inpBussinessCore, inpName)
        {
        }

        /// <summary>
        /// konstruktor
        /// </summary>
        /// <param name="inpBussinessCore">Zdrojová kolekce</param>
        /// <param name="inpName">Název kolekce</param>
        /// <param name="Owner">Nadřazený objekt</param>
        public PriceCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }

        /// <summary>
        /// konstruktor
        /// </summary>
        /// <param name="ParentCollection">Rodičovská kolekce</param>
        public PriceCollection(BasicCollection inParentCollection)
            : base(inParentCollection)
        {
        }
        public PriceCollection(BusinessCore inpBussinessCore, ObjectAttributesList objAttrsList)
            : base(inpBussinessCore, objAttrsList)
        {
        }

        internal override Quaretix.InShop.MicroCore.BaseModule Get_Module()
        {
            // Prices are served by the price module under catalogue prices.
            return _BusinessCore.MicroCore.Catalogue.Prices.Price;
        }

        /// <summary>
        /// Operátor přístupu do kolekce cen podle indexu
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public Price this[int index]
        {
            get
            {
                return (Price)GetObject(index);
            }
        }

        /// <summary>
        /// Nalezení první vyhovující ceny pro produkt.
        /// </summary>
        /// <param name="IDProduct">ID produktu pro který hledáme cenu</param>
        /// <returns>Nalezená cena nebo null</returns>
        public Price FindPriceForProduct(int IDProduct)
        {
            for (int i = 0; i < this.Count; i++)
            {
                // Returns the first price of the product in collection order, whatever its
                // currency, price list or minimum amount.
                if (this[i].IDProduct == IDProduct) return this[i];
            }
            return null;
        }

        /// <summary>
        /// Nastavuje default minamount při exportu
        /// </summary>
        /// <param name="name"></param>
        /// <param name="node"></param>
        /// <param name="Value"></param>
        /// <returns></returns>
        protected internal override bool IsSpecialUniqueIDForExchange(string name, XmlNode node, ref object Value)
        {
            bool isSpecial = false;
            // When the minamount element is missing on import, Value is set to 0 so the price
            // counts as a base price. When the element exists, false leaves normal handling in
            // place.
            if(name.ToLower() == "minamount")
            {
                XmlNode minAmountNode = Quaretix.InShop.Misc.General.StaticFunctions.GetNode(node, "minamount");
                if(minAmountNode == null)
                {
                    Value = 0;
                    isSpecial = true;
                }
                else return false;
            }
            return isSpecial;
        }

        protected internal override bool IsSpecialAssociateUniqueIDForExchange(string name, XmlNode node, ref string Value)
        {
            if (name.ToLower() == "pricelist")
            {
                // Prices nested under amountendprices carry no price list, so the default price
                // list is used for them.
                if (node.ParentNode.Name.ToLower() == "amountendprices")
                {
                    Value = _BusinessCore.PriceModule.DefaultPriceList.UniqueID;
                    return true;
                }
            }
            return false;
        }
    }
}
