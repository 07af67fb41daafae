using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Atributy intervalu váhy objektu v ceníku
    /// </summary>
    public class WeightIntervalAttributes : BaseAttributes
    {
        public override int GetPrimaryKey()
        {
            return IDWeightInterval;
        }

        public override void SetPrimaryKey(int Value)
        {
            IDWeightInterval = Value;
        }

        /// <summary>
        /// IDWeightInterval - id
        /// </summary>
        public int IDWeightInterval = int.MinValue;

        /// <summary>
        /// Minimum -  minimum
        /// </summary>
        public double Minimum = int.MinValue;

        /// <summary>
        /// Maximum - maximum
        /// </summary>
        public double Maximum = int.MinValue;

        /// <summary>
        /// IDPostageInterval - IDPostageInterval
        /// </summary>
        public int IDPostageInterval = int.MinValue;

        /// <summary>
        /// DefaultPrice - cena bez DPH
        /// </summary>
        public double DefaultPrice = int.MinValue;

        /// <summary>
        /// DefaultPriceWithVAT - Cena s DPH
        /// </summary>
        public double DefaultPriceWithVAT = int.MinValue;
    }
}
