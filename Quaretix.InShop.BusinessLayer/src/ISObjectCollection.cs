/*
 * Collection of ISObject items that can be filled with child records loaded from other business
 * collections. The config-driven LoadCollection resolves each configured child collection's item
 * type by reflection and hands it to the typed LoadCollection. That method creates the collection,
 * prepares a child list on each existing ISObject, and attaches every loaded record to the
 * ISObject whose external ID the record carries. When the collection is not already filled, the
 * owners are created on the fly from the records themselves.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc.Exceptions;


namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>Collection of ISObjects</summary>
    public class ISObjectCollection : BasicCollection
    {
        #region Constructors
        //------------------------------------------------------------------------
        //  Name:       ISObjectCollection
        //  Desrc:		Constructor
        //  Parameters:
        //          BusinessCore
        //  Return:
        //          -
        public ISObjectCollection(BusinessCore Core)
            : base(Core, String.Empty)
        {
        }

        //------------------------------------------------------------------------
        //  Name:       ISObjectCollection
        //  Desrc:		Constructor
        //  Parameters:
        //          BusinessCore
        //  Return:
        //          -
        protected ISObjectCollection(BusinessCore Core, BaseBusinessObject Owner)
            : base(Core, String.Empty, Owner)
        {
        }
        #endregion

        #region Public
        #region xml exchange
        /// <summary>
        /// Child items whose upper-cased BindCollection is not a key in the business config are
        /// skipped. Each matching one loads the configured assembly and item type, and they are
        /// loaded into this collection one after another.
        /// </summary>
        public void LoadCollection(DataExchangeConfig.ExchConfig cfg, bool collisfilled)
        {
            Quaretix.InShop.BusinessLayer.BusinessConfig.BusinessCollectionConfig businessCollectionConfig;
            for (int i = 0; i < cfg.RootItem.ChildItems.Length; i++)
            {
                if (_BusinessCore.Config.Collections.ContainsKey(cfg.RootItem.ChildItems[i].BindCollection.ToUpper()))
                {
                    businessCollectionConfig = (_BusinessCore.Config.Collections[cfg.RootItem.ChildItems[i].BindCollection.ToUpper()] as Quaretix.InShop.BusinessLayer.BusinessConfig.BusinessCollectionConfig);
                    System.Reflection.Assembly _Assembly = System.Reflection.Assembly.Load(businessCollectionConfig.Assembly);
                    Type keyType = _Assembly.GetType(businessCollectionConfig.ItemType);

                    LoadCollection(keyType, cfg.RootItem.ChildItems[i].ObjectAsProperty,  cfg.RootItem.ChildItems[i].Property, collisfilled); 
                }
            }
        }
        #endregion

        /// <summary>
        /// Scans linearly and returns the first item whose ExternalID equals the argument by
        /// ordinal string equality, or null when none does.
        /// </summary>
        public ISObject GetISObjectByExternalID(string externalid)
        {
            for (int i = 0; i < this.Count; i++)
            {
                if (externalid == (this[i] as ISObject).ExternalID)
                    return this[i] as ISObject;
            }

            return null;
        }

        public void LoadCollection(Type CollectionType, string MainProperty, string Property, bool isCollFilled)
        {
            object[] Params = new object[]{
				_BusinessCore,
                CollectionType.GetType().Name
			};
            BasicCollection VoidColl = System.Activator.CreateInstance(CollectionType, Params) as BasicCollection;

            //indexy objektu
            int iidxSelectedObject = this.Count;
            string strExtID;
            Dictionary<string, ISObject> dictExtID2ISObjects;
            // For a filled collection, a lookup from ExternalID to item is built; when two items
            // share an ID, the later one wins.
            if (isCollFilled)
                dictExtID2ISObjects = new Dictionary<string, ISObject>(iidxSelectedObject);
            else
                dictExtID2ISObjects = null; ;

            for (int i = 0; i < iidxSelectedObject; i++)
            {
                ISObject tmpObject = (this[i] as ISObject);
                tmpObject.CreateCollectionObject(CollectionType, Property);

                if (dictExtID2ISObjects != null)
                    dictExtID2ISObjects[tmpObject.ExternalID] = tmpObject;
            }

            ISObject objSelectedObject = null;
            int iidxChildObject = VoidColl.Count;
            for (int l = 0; l < iidxChildObject; l++)
            {
                BaseBusinessObject tmpObject = (VoidColl[l] as BaseBusinessObject);

                strExtID = tmpObject.ReadIExternalIDFromRecordSet(MainProperty);

                // Records with no external ID are ignored.
                if (strExtID != null)
                {
                    bool isNew;
                    ISObject foundobject;
                    if (isCollFilled)
                    {
                        // In a filled collection, a record with no matching owner is dropped,
                        // because foundobject stays null.
                        if (!dictExtID2ISObjects.TryGetValue(strExtID, out foundobject))
                            foundobject = null;
                    }
                    else
                    {
                        // Only the owner of the previous record is reused, so records must arrive
                        // grouped by external ID. For example, IDs A, A, B, A create owners A, B
                        // and then a second A.
                        if (objSelectedObject != null && objSelectedObject.ExternalID == strExtID)
                        {
                            foundobject = objSelectedObject;
                        }
                        else
                        {
                            foundobject = tmpObject.CreateISObject(MainProperty, out isNew);
                            this.Add(foundobject);
                        }
                    }


                    objSelectedObject = foundobject;
                    if (foundobject != null)
                        foundobject.AddCollectionObject(tmpObject, CollectionType, Property);
                }
            }
        }

        #endregion
        
    }
}
