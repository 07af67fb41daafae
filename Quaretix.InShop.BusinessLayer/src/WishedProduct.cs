/*
 * Holds one product in a customer's wish list: the product and account IDs, a fondness level that
 * can be changed, and private references to the related product and account.
 */
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.BusinessLayer.BusinessConfig;

namespace Quaretix.InShop.BusinessLayer
{
    public class WishedProduct
    {
        private short _FondnessLevel;
        /// <summary>
        /// The only public value that can be set from outside; the IDs have getters only.
        /// </summary>
        public short FondnessLevel
        {
            get { return _FondnessLevel; }
            set { _FondnessLevel = value; }
        }

        private int _IDProduct;
        /// <summary>
        /// No code in this class assigns the ID, so it keeps its default value.
        /// </summary>
        public int IDProduct
        {
            get { return _IDProduct; }
        }

        private int _IDAccount;
        public int IDAccount
        {
            get { return _IDAccount; }
        }

        private Product _related_Product;
        /// <summary>
        /// Private, with no code in this class reading or writing it.
        /// </summary>
        private Product related_Product
        {
            get { return _related_Product; }
            set { _related_Product = value; }
        }

        private Account _related_Account;
        private Account related_Account
        {
            get { return _related_Account; }
            set { _related_Account = value; }
        }

        public WishedProduct()
        {
 
        }
    }
}
