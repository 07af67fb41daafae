/*
 * Event argument that carries one processing entity of the generic type in the public Entity
 * field.
 */
using System;
using System.Xml.XPath;

namespace Quaretix.InShop.DataExchange
{
    public class EntityEvent_EventArgs<ItemType> : EventArgs where ItemType : ProcessingEntity
    {
        public ItemType Entity;

        public EntityEvent_EventArgs(ItemType Entity)
        {
            this.Entity = Entity;
        }
    }
}
