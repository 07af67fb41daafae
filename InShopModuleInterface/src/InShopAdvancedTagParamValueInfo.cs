/*
 * Holds one value for a tag parameter: a default value paired with the ID of the profile it
 * belongs to. The DefaultValue setter limits the value to a fixed set of plain types and throws
 * EInShopAdvancedTagWrongParamTypeException for anything else. The two-argument constructor writes
 * the field directly, so it does not run that check.
 */
using System;


namespace Quaretix.InShop.Modules
{
    /// <summary>Hodnota parametru
    ///          InShop tagu amazon_shopItem.
    ///          
    ///          Tuto tridu predstavuje kazdy
    ///          navraceny objekt typu 
    ///          InShopAdvancedTagParamValueInfo.
    /// </summary>
    public class InShopAdvancedTagParamValueInfo
                                 : IInShopAdvancedTagParamValueInfo
    {
        #region Promenne pro tridu InShopAdvancedTagParamValueInfo

        /// <summary>Predvolena hodnota parametru
        ///          InShop tagu.
        /// </summary>
        private object defaultValue;

        /// <summary>ID profilu, ke kteremu patri
        ///          dana hodnota.
        /// </summary>
        private int profileID;

        #endregion

        #region KONSTRUKTOR a DESTRUKTOR

        /// <summary>
        /// (Konstruktor InShopAdvancedTagParamValueInfo())
        /// </summary>
        public InShopAdvancedTagParamValueInfo()
        {
        }

        /// <summary>
        /// (Konstruktor InShopAdvancedTagParamValueInfo())
        /// </summary>
        public InShopAdvancedTagParamValueInfo(object defaultValue,
                                               int profileID)
        {
            // Assigned to the field, not through DefaultValue, so any object is accepted here
            // without the type check.
            this.defaultValue = defaultValue;
            this.profileID = profileID;
        }

        #endregion

        #region Metody pro tridu InShopAdvancedTagParamValueInfo

        /// <summary>Predpis metody DefaultValue.</summary>
        public object DefaultValue
        {
            get { return this.defaultValue; }
            set
            {
                // Compares exact runtime types, so only string, short, int, long, bool, float,
                // double and DateTime pass, and other numeric types fail. For example, 5 (an int)
                // is stored, while 5m (a decimal) or a byte throws.
                if ((value.GetType() == System.Type.GetType("System.String") || value.GetType() == System.Type.GetType("System.Int16") || value.GetType() == System.Type.GetType("System.Int32") || value.GetType() == System.Type.GetType("System.Int64") || value.GetType() == System.Type.GetType("System.Boolean") || value.GetType() == System.Type.GetType("System.Single") || value.GetType() == System.Type.GetType("System.Double") || value.GetType() == System.Type.GetType("System.DateTime")))
                {
                    this.defaultValue = value;
                }
                else
                {
                    throw new EInShopAdvancedTagWrongParamTypeException();
                }
            }
        }

        /// <summary>Predpis metody ProfileID.</summary>
        public int ProfileID
        {
            get { return this.profileID; }
            // Not validated; any int, including zero or a negative number, is stored.
            set { this.profileID = value; }
        }

        #endregion
    } //InShopAdvancedTagParamValueInfo
}
