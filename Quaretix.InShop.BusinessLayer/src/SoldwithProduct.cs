/*
 * Holds two product IDs behind read-only properties, plus two Product references that start null
 * and can be reached only through private accessors inside the class.
 */
namespace Quaretix.InShop.BusinessLayer
{
    public class SoldwithProduct
    {
        #region private atributes pro lazy load

        private int _IDProduct;
        private int _IDProduct1;

        /// <summary>
        /// Both references start null, and only the private properties below read or replace them.
        /// </summary>
        private Product _related_Product1 = null;
        private Product _related_Product2 = null;
        #endregion

        #region properties
        /// <summary>
        /// Get-only, so outside code can read this ID but cannot change it through the class.
        /// </summary>
        public int IDProduct
        {
            get
            {
                return this._IDProduct;
            }
        }

        public int IDProduct1
        {
            get
            {
                return this._IDProduct1;
            }
        }

        private Product related_Product1
        {
            get
            {
                return this._related_Product1;
            }
            set
            {
                this._related_Product1 = value;
            }
        }

        private Product related_Product2
        {
            get
            {
                return this._related_Product2;
            }
            set
            {
                this._related_Product2 = value;
            }
        }

        #endregion
    }
}
