/*
 * Collections of component groups, one of which serves as a shared pool when the business core
 * runs in exchange-all mode. In that mode a product's ComponentGroupForProductCollection takes its
 * items out of the pool with ReadFromAllItems instead of loading them itself. Each collection
 * resolves its module through Get_Module and exposes its items through a typed indexer that casts
 * the object held by the base collection.
 */
using System.Collections.Generic;
using Quaretix.InShop.Misc;
using Quaretix.InShop.BusinessLayer;
using Quaretix;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Spolecna kolekce pro realne skupiny i pro skupiny definovane pro exchange
    /// </summary>
    public class ComponentGroupForProductCollectionForExchange : BasicCollection
    {
        public ComponentGroupForProductCollectionForExchange(BusinessCore inpBussinessCore, string inpName)
            : base(inpBussinessCore, inpName)
        {
        }

        public ComponentGroupForProductCollectionForExchange(BasicCollection ParentCollection)
            : base(ParentCollection)
        {
        }

        internal override MicroCore.BaseModule Get_Module()
        {
            return _BusinessCore.MicroCore.Catalogue.Prices.Currency;
        }
        
        public ComponentGroupForProduct this[int index]
        {
            get
            {
                return (ComponentGroupForProduct)GetObject(index);
            }
        }


    }
    /// <summary>
    /// Kolekce skupin komponent pro produkt
    /// </summary>
    public class ComponentGroupForProductCollection : BasicCollection
    {
        /// <summary>
        /// Outside exchange-all mode nothing is done. The scan relies on the pool being ordered by
        /// IDProductAssembly: matching items form one contiguous run, the loop stops at the first
        /// larger key seen before any match, and the copied items are removed from the pool once a
        /// non-matching item follows the run. Example: with pool keys 3,5,5,7 and parent key 5,
        /// indexes 1 and 2 are copied, then at index 3 index 2 and then index 1 are removed, which
        /// leaves 3,7.
        /// </summary>
        internal void ReadFromAllItems()
        {
            if (_BusinessCore.ExchangeAllMode)
            {
                ComponentGroupForProductCollectionForExchange cmp = _BusinessCore.GetCollectionInAllExchangeMode(typeof(ComponentGroupForProductCollectionForExchange)) as ComponentGroupForProductCollectionForExchange;
                ManuallyFilled = true;
                bool found = false;
                List<int> deletedIndexes = new List<int>();
                for (int i = 0; i != cmp.Count; i++)
                {
                    if (cmp[i].IDProductAssembly == base.ParentObject.PrimaryKey)
                    {
                        found = true;
                        deletedIndexes.Add(i);
                        Add(cmp[i]);
                    }
                    else
                    {
                        // If the matching run reaches the end of the pool, the loop ends without
                        // entering this branch and the copied items remain in the pool.
                        if (found)
                        {
                            // Removal runs from the highest index down, so each removal leaves the
                            // indexes still to be removed pointing at the same items.
                            for (int j = deletedIndexes.Count - 1; j >= 0; j--)
                                cmp.ClearItemFromMemoryAndList(deletedIndexes[j]);
                            break;
                        }
                        else
                        {
                            if (cmp[i].IDProductAssembly > base.ParentObject.PrimaryKey)
                            {
                                break;
                            }
                        }
                    }
                }
            }
        }


        public ComponentGroupForProductCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }

        public ComponentGroupForProductCollection(BasicCollection ParentCollection)
            : base(ParentCollection)
        {
        }

        public ComponentGroupForProductCollection(BusinessCore inpBussinessCore, MicroCore.ObjectAttributesList objAttrsList)
            : base(inpBussinessCore, objAttrsList)
        {
        }

        internal override MicroCore.BaseModule Get_Module()
        {
            return _BusinessCore.MicroCore.Catalogue.Prices.Currency;
        }
        
        public ComponentGroupForProduct this[int index]
        {
            get
            {
                return (ComponentGroupForProduct)GetObject(index);
            }
        }

        /// <summary>
        /// Linear scan that returns the first group whose IDComponentGroup matches, or null when
        /// none does.
        /// </summary>
        public ComponentGroupForProduct FindByComponentGroup(int IDComponentGroup)
        {
            ComponentGroupForProduct Result = null;
            for (int i = 0; i < Count; i++)
                if (this[i].IDComponentGroup == IDComponentGroup) return this[i];
            return Result;
        
        }
        
    }
    /// <summary>
    /// Kolekce skupin komponent v sortimentu
    /// </summary>
    public class ComponentGroupCollection : BasicCollection
    {
        public ComponentGroupCollection(BusinessCore inpBussinessCore, string inpName)
            : base(inpBussinessCore, inpName)
        {
        }

        public ComponentGroupCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }

        internal override MicroCore.BaseModule Get_Module()
        {
            return _BusinessCore.MicroCore.Catalogue.Prices.Currency;
        }
        
        public ComponentGroup this[int index]
        {
            get
            {
                return (ComponentGroup)GetObject(index);
            }
        }
    }
}
