/*
 * Wraps a sequence of IDeliveryPoint items in an InShopCollection and exposes the current item
 * typed as IDeliveryPoint.
 */
using System.Collections.Generic;
using System.Linq;

namespace Quaretix.InShop.Modules
{
    public class DeliveryPointCollection : InShopCollection
    {
        /// <summary>
        /// ToArray copies the sequence at construction, so later changes to the source are not
        /// seen, and a null points argument throws ArgumentNullException.
        /// </summary>
        public DeliveryPointCollection(IEnumerable<IDeliveryPoint> points)
            : base(points.ToArray()) { }

        public IDeliveryPoint CurrentPoint
        {
            get
            {
                // The cast throws InvalidCastException if the current item is not an
                // IDeliveryPoint.
                IDeliveryPoint point = (IDeliveryPoint)CurrentItem();
                if (point != null)
                    return point;
                else
                    return null;
            }
        }

        public override int Count
        {
            get { return this.List.Count; }
        }

        public override object this[int index]
        {
            get { return List[index]; }
        }
    }
}
