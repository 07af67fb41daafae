using System;
using System.Collections.Generic;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Kolekce pro seznam všech výrobců
    /// </summary>
    public class ManufacturerCollection : BasicCollection
    {
        /// <summary>
        /// Lower-cased name to manufacturer map, built lazily on first lookup or add and only while
        /// BusinessCore.CanUseManufacturerCache is set.
        /// </summary>
        private Dictionary<string, Manufacturer> cache;

        /// <summary>
        /// Konstruktor kolekce
        /// </summary>
        /// <param name="ParentCollection"></param>
        public ManufacturerCollection(BasicCollection ParentCollection) : base(ParentCollection)
        {

        }

        /// <summary>
        /// Konstruktor kolekce
        /// </summary>
        /// <param name="inpBussinessCore"></param>
        /// <param name="inpName"></param>
        public ManufacturerCollection(BusinessCore inpBussinessCore, string inpName) : base(inpBussinessCore, inpName)
        {

        }

        /// <summary>
        /// Konstruktor kolekce
        /// </summary>
        /// <param name="inpBussinessCore"></param>
        /// <param name="inpName"></param>
        /// <param name="Owner"></param>
        protected ManufacturerCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner) : base(inpBussinessCore, inpName, Owner)
        {

        }

        /// <summary>
        /// Nastaví řazení dle jména
        /// </summary>
        protected override void AddBasicConditions()
        {
            base.AddBasicConditions();
            // The same ordering goes to both the SQL query and the view filter so loaded and
            // displayed lists come out sorted by manufacturer name alike.
            DynamicSql.Ordering.Add(new Ordering(_BusinessCore.Config.GetConstraint("ManufacturerName")));
            ViewFilter.Ordering.Add(new Ordering(_BusinessCore.Config.GetConstraint("ManufacturerName")));
        }
        /// <summary>
        /// Naplní cachovaní objektů pro výrobce
        /// </summary>
        private void fillCache()
        {
            // Keys are lower-cased names; when two manufacturers differ only by case, the one with
            // the lower index wins and the later one cannot be found through the cache.
            cache = new Dictionary<string, Manufacturer>();
            for (int index = 0; index < this.Count; ++index)
            {
                Manufacturer current = this[index] as Manufacturer;
                // Assumes every item is a Manufacturer with a non-null Name; anything else throws
                // here.
                if(!cache.ContainsKey(current.Name.ToLower()))cache.Add(current.Name.ToLower(), current);
            }
        }

        /// <summary>
        /// Najde výrobce podle názvu (porovnávání je ignoruje velikost písma)
        /// </summary>
        /// <param name="Name">Název hledaného výrobce</param>
        /// <returns>Nalezený výrobce</returns>
        public Manufacturer FindManufacturer(string Name)
        {
            // Both branches compare case-insensitively with ToLower under the current culture; a
            // null Name throws in either branch.
            if (BusinessCore.CanUseManufacturerCache)
            {
                if(cache == null)
                {
                    fillCache();
                }
                // The cache is never rebuilt, so items removed or renamed after filling stay
                // findable under their old key.
                string hledat = Name.ToLower();
                if (cache.ContainsKey(hledat))
                    return cache[hledat];
            }
            else
            {
                // Without the cache this is a linear scan that returns the first match in
                // collection order.
                for (int i = 0; i < Count; i++)
                {
                    if ((this[i] as Manufacturer).Name.ToLower().CompareTo(Name.ToLower()) == 0)
                    {
                        return (this[i] as Manufacturer);
                    }
                }
            }
            return null;
        }

        public override void Add(BaseBusinessObject businessObject)
        {
            // The base add runs first so that a cache filled here from this.Count already contains
            // the new object and the following ContainsKey check skips it.
            base.Add(businessObject);
            if (BusinessCore.CanUseManufacturerCache)
            {
                if (cache == null) fillCache();
                Manufacturer man = businessObject as Manufacturer;
                // Non-manufacturer objects are added to the list but kept out of the cache; a
                // duplicate name keeps the earlier entry.
                if(man != null && !cache.ContainsKey(man.Name.ToLower())) cache.Add(man.Name.ToLower(), man);
            }
        }
    }

    /// <summary>
    /// Kolekce výrobců, kteří jsou přiřazeni k navigačnímu stromu
    /// </summary>
    public class ManufacturerInLevelCollection : ManufacturerCollection
    {

        /// <summary>
        /// Konstruktor kolekce
        /// </summary>
        /// <param name="inpBussinessCore"></param>
        /// <param name="inpName"></param>
        /// <param name="Owner"></param>
        public ManufacturerInLevelCollection(BusinessCore inpBussinessCore, string inpName, Level Owner)
            : base(inpBussinessCore, inpName, Owner)
        {

        }

        /// <summary>
        /// Konstruktor kolekce
        /// </summary>
        /// <param name="ParentCollection"></param>
        public ManufacturerInLevelCollection(BasicCollection ParentCollection) : base(ParentCollection)
        {

        }
    }
}
