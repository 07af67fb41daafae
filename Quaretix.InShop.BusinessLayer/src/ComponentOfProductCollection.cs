using System;
using System.Data.SqlClient;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Kolekce složek, z kterých se skládá produkt typu sada
    /// </summary>
    public class ComponentOfProductCollection : BasicCollection
    {
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="inpBussinessCore">Základní business objekt</param>
		/// <param name="inpName">Název kolekce</param>
		public ComponentOfProductCollection(BusinessCore inpBussinessCore, string inpName)
			: base(inpBussinessCore, inpName)
		{
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="inpBussinessCore">Základní business objekt</param>
		/// <param name="inpName">Název kolekce</param>
		/// <param name="Owner">Vlastnící objekt kolekce</param>
		public ComponentOfProductCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
			: base(inpBussinessCore, inpName, Owner)
		{
		}

		/// <summary>
		/// Speciální typ konstruktoru pro potøeby kolekce v collections
		/// </summary>
		/// <param name="inParentCollection"></param>
		public ComponentOfProductCollection(BasicCollection inParentCollection)
			: base(inParentCollection)
		{
		}
		 public ComponentOfProductCollection(BusinessCore inpBussinessCore, ObjectAttributesList objAttrsList) :
            base(inpBussinessCore, objAttrsList)
        {

        }
		/// <summary>
		/// Implementace abstraktní metody pro definování aktuálního modulu pro exchange
		/// </summary>
		/// <returns>BaseModule</returns>
		internal override BaseModule Get_Module()
		{
			return _BusinessCore.MicroCore.Catalogue.Prices.Currency;
		}

		/// <summary>
		/// Indexer kolekce
		/// </summary>
		public new ComponentOfProduct this[int index]
		{
			get { return (ComponentOfProduct)GetObject(index); }
		}

        /// <summary>
        /// Dohleda v seznamu složek komponentu podle IDProduct
        /// </summary>
        /// <param name="IDProduct"></param>
        /// <returns></returns>
        public ComponentOfProduct GetComponentByProductID(int IDProduct) {
            // Returns the first component with that product id, or null when none has it.
            for (int i = 0; i < this.Count; i++) {
                if (this[i].IDProduct == IDProduct)
                    return this[i];
            }

            return null;
        }



        /// <summary>
        /// In exchange-all mode fills this list from the shared exchange collection instead of
        /// querying the database.
        /// </summary>
        internal void ReadFromAllItems()
        {
            if (_BusinessCore.ExchangeAllMode)
            {
                // The shared collection is read as grouped by IDProductAssembly and ordered by
                // product id; the scan relies on that order.
                ComponentOfProductCollectionForExchange col = _BusinessCore.GetCollectionInAllExchangeMode(typeof(ComponentOfProductCollectionForExchange)) as ComponentOfProductCollectionForExchange;
                ManuallyFilled = true;
                bool found = false;
                System.Collections.Generic.List<int> res = new System.Collections.Generic.List<int>();
                for (int i = 0; i < col.Count; i++)
                {
                    // Takes every item whose assembly is this collection's parent product.
                    if (col[i].IDProductAssembly == ParentObject.PrimaryKey)
                    {
                        found = true;
                        res.Add(i);
                        Add(col[i]);
                    }
                    else
                    {
                        // The first item after the matching run ends the group; the taken items
                        // are removed from the shared list.
                        if (found)
                        {
                            // Removed from the highest index down, so earlier removals do not
                            // shift the indexes still to remove.
                            for (int j = res.Count - 1; j >= 0; j--)
                                col.ClearItemFromMemoryAndList(res[j]);
                            break;
                        }
                        else
                        {
                            // The scan stops early once it passes the parent's key before any
                            // match is found.
                            if (col[i].IDProductAssembly > ParentObject.PrimaryKey)
                            {
                                break;
                            }
                        }
                    }
                }
            }


        }

    }

    /// <summary>
    /// Flat list holding all components at once, used in exchange-all mode by ReadFromAllItems.
    /// </summary>
    public class ComponentOfProductCollectionForExchange : BasicCollection
    {
        public ComponentOfProductCollectionForExchange(BusinessCore inpBussinessCore, string inpName) :
            base(inpBussinessCore, inpName)
        {
        }

        /// <summary>
        /// Speciální typ konstruktoru pro potøeby kolekce v collections
        /// </summary>
        /// <param name="inParentCollection"></param>
        public ComponentOfProductCollectionForExchange(BasicCollection inParentCollection)
            : base(inParentCollection)
        {
        }

        /// <summary>
        /// Implementace abstraktní metody pro definování aktuálního modulu pro exchange
        /// </summary>
        /// <returns>BaseModule</returns>
        internal override BaseModule Get_Module()
        {
            return _BusinessCore.MicroCore.Catalogue.Prices.Currency;
        }

        /// <summary>
        /// Indexer kolekce
        /// </summary>
        public new ComponentOfProduct this[int index]
        {
            get { return (ComponentOfProduct)GetObject(index); }
        }

    }

    public class ComponentInProductGroup : ComponentOfProductCollection
    {
        public ComponentInProductGroup(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
            // Adds the IsDefaultComponent column to both the query and the view, so IsDefault can
            // read it per item.
            DynamicSql.SelectedFields.Add(_BusinessCore.Config.GetConstraint("IsDefaultComponent"));
            ViewFilter.SelectedFields.Add(_BusinessCore.Config.GetConstraint("IsDefaultComponent"));
        }
        public ComponentInProductGroup(BasicCollection inParentCollection) : base(inParentCollection) { }

        public bool IsDefault(int Index)
        {
            // Any nonzero stored value counts as the default component.
            int defaultValue = Convert.ToInt32(this[Index].GetConstraintValue(_BusinessCore.Config.GetConstraint("IsDefaultComponent")));
            return defaultValue!=0;
        }


    }
}
