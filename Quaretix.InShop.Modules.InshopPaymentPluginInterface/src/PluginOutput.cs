/*
 * Holds a plugin's recalculation result: the new net and gross prices, a modified flag and three
 * parameter tables. Nothing is initialized here, so the tables start null and the flag false until
 * a plugin sets them.
 */
using System.Collections;

namespace Quaretix.InShop.Modules.InshopPaymentPluginInterface
{
    public class PluginOutput
    {
        private double _Price;

        /// <summary>
        /// PayPluginExample fills this with the input Price first, so an untouched result echoes
        /// the caller's price.
        /// </summary>
        public double Price
        {
            get { return _Price; }
            set { _Price = value; }
        }

        private double _PriceWithVat;

        public double PriceWithVat
        {
            get { return _PriceWithVat; }
            set { _PriceWithVat = value; }
        }

        private bool _IsModified;

        public bool IsModified
        {
            get { return _IsModified; }
            set { _IsModified = value; }
        }

        private Hashtable _OtherParams;

        public Hashtable OtherParams
        {
            get { return _OtherParams; }
            set { _OtherParams = value; }
        }

        private Hashtable _ObsoleteParams;

        public Hashtable ObsoleteParams
        {
            get { return _ObsoleteParams; }
            set { _ObsoleteParams = value; }
        }

        private Hashtable _UsedParams;

        public Hashtable UsedParams
        {
            get { return _UsedParams; }
            set { _UsedParams = value; }
        }
    }
}
