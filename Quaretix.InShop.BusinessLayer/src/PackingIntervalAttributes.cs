/*
 * Field store for PackingInterval. GetPrimaryKey and SetPrimaryKey map the base class's key onto
 * IDPackingInterval. Every numeric field starts at int.MinValue and the flag at false, the unset
 * state before any load or assignment.
 */
using System.Runtime.CompilerServices;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.BusinessLayer
{
    public class PackingIntervalAttributes : BaseAttributes
    {
        public override int GetPrimaryKey()
        {
            return IDPackingInterval;
        }

        public override void SetPrimaryKey(int Value)
        {
            IDPackingInterval = Value;
        }

        public int IDPackingInterval = int.MinValue;
        /// <summary>
        /// The double fields take int.MinValue through implicit conversion, so an unset price reads
        /// as exactly -2147483648.0.
        /// </summary>
        public double Minimum = int.MinValue;
        public double Maximum = int.MinValue;
        public bool AlwaysUseLumpPrice = false;
        public double LumpPrice = int.MinValue;
        public double LumpPriceWithVAT = int.MinValue;
        public double SinglePackagePrice = int.MinValue;
        public double SinglePackagePriceWithVAT = int.MinValue;
        public double SingleUnitPrice = int.MinValue;
        public double SingleUnitPriceWithVAT = int.MinValue;
        /// <summary>
        /// Setting PackingInterval.DeliveryMethod to null also writes int.MinValue here.
        /// </summary>
        public int IDDeliveryMethod = int.MinValue;

    }
}
