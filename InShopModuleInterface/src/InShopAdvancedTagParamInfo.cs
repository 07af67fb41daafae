/*
 * Describes one parameter of a tag as a name, a description and a list of value entries, each
 * entry pairing a default value with a profile ID. Both constructors start the list empty, so
 * ParamValues is non-null until a caller assigns null through the setter.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Modules
{
   /// <summary>Zakladni informace o parametru
   ///          InShop tagu amazon_shopItem.
   ///          
   ///          Tuto tridu predstavuje kazdy
   ///          navraceny objekt typu 
   ///          InShopAdvancedTagParamInfo.
   /// </summary>
   public class InShopAdvancedTagParamInfo
                                       : IInShopAdvancedTagParamInfo
    {
        #region Promenne pro tridu InShopAdvancedTagParamInfo

        private String      paramName;
        private String      paramDescription;

        /// <summary>
        /// Holds zero or more entries; the property hands out this same list object, so callers
        /// adding to ParamValues change this parameter directly.
        /// </summary>
        private List<InShopAdvancedTagParamValueInfo> paramValues;    //0..*

        #endregion

        #region KONSTRUKTOR a DESTRUKTOR

        /// <summary>
        /// (Konstruktor InShopAdvancedTagParamInfo())
        /// </summary>
        public InShopAdvancedTagParamInfo()
        {
            this.paramValues = new List<InShopAdvancedTagParamValueInfo>();
        }

        /// <summary>
        /// (Konstruktor InShopAdvancedTagParamInfo())
        /// </summary>
        public InShopAdvancedTagParamInfo(String      paramName,
                                          String      paramDescription)
        {
            // Name and description are stored as given, with no checks, so null is accepted for
            // either.
            this.paramName          = paramName;
            this.paramDescription   = paramDescription;

            this.paramValues = new List<InShopAdvancedTagParamValueInfo>();
        }

        #endregion

        #region Metody pro tridu InShopAdvancedTagParamInfo

        /// <summary>Predpis metody ParamName.</summary>
        public String ParamName
        {
            get { return this.paramName; }
            set { this.paramName = value; }
        }

        /// <summary>Predpis metody ParamDescription.</summary>
        public String ParamDescription
        {
            get { return this.paramDescription; }
            set { this.paramDescription = value; }
        }

        /// <summary>Predpis metody ParamValues.</summary>
        public List<InShopAdvancedTagParamValueInfo> ParamValues
        {
            get { return this.paramValues; }
            // Stores the caller's list reference as is, so later changes the caller makes to that
            // list show up here.
            set { this.paramValues = value; }
        }

        #endregion

    } //InShopAdvancedTagParamInfo
}
