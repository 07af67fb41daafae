/*
 * Keeps two registries, one for single business objects and one for whole collections, and fans a
 * deletion notice out to all of them. OnDeleteItem passes the deleted row's primary key and table
 * to each registered object and then to each registered collection, in registration order.
 * Registration skips items already in the list, with IndexOf and therefore Equals deciding, and
 * throws once a registry is over its limit. UnRegisterAll empties both registries.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.BusinessLayer.EventListener
{
    public class EventListener
    {
        const int MAX_ITEMSCOUNT = 5000;
        const int MAX_OBJECTCOUNT = 100;
        const int MAX_COLLECTIONCOUNT = 100;

        private BusinessCore _Core;

        private List<BaseBusinessObject> _SingleObjects = new List<BaseBusinessObject>();
        private List<BasicCollection> _Collections = new List<BasicCollection>();

        internal EventListener(BusinessCore core) { _Core = core; }
        public void RegisterObject(BaseBusinessObject bObject)
        {
            // The check runs before the duplicate test and uses >, so up to 101 objects fit. Once
            // 101 are held, a call for an already registered object still throws.
            if (_SingleObjects.Count > MAX_OBJECTCOUNT)
                throw new EMaxRegCountOverStep();
            if (_SingleObjects.IndexOf(bObject) == -1)
                _SingleObjects.Add(bObject);
        }

        public void RegisterObject( BasicCollection bCollection)
        {
            if (_Collections.Count > MAX_COLLECTIONCOUNT)
                throw new EMaxRegCountOverStep(); 
            // A collection holding more than 5000 items is refused outright, even if it is already
            // registered.
            if (bCollection.Count > MAX_ITEMSCOUNT)
                throw new EMaxItemsCountInCollectionOverStep();
            
            if (_Collections.IndexOf(bCollection) == -1)
                _Collections.Add(bCollection);
        }

        public void UnRegisterObject(BaseBusinessObject bObject) {
            _SingleObjects.Remove(bObject);
        }
        public void UnRegisterObject(BasicCollection bCollection) { 
            _Collections.Remove(bCollection);
        }

        internal void OnDeleteItem(int PrimaryKey, string AssocTable)
        {
            foreach (BaseBusinessObject obj in _SingleObjects)
            {
                // The argument order flips here: objects take (table, key), while collections take
                // (key, table).
                obj.OnDeleteObject(AssocTable,  PrimaryKey);
            }
            foreach (BasicCollection coll in _Collections)
            {
                coll.OnDeleteItem(PrimaryKey, AssocTable);
            }
        }

        public void UnRegisterAll()
        {
            _Collections.Clear();
            _SingleObjects.Clear();
        }

    }

	public class EMaxRegCountOverStep : Exception  
	{
		public override String Message
		{
			get { return "Max count of listening object exceeeded!"; }
		}    
	}

	public class EMaxItemsCountInCollectionOverStep : Exception  
	{
		public override String Message
		{
			get { return "Max count of listening object exceeeded!"; }
		}    
	}

}
