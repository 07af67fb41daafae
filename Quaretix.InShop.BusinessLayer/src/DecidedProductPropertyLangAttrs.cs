/*
 * Holds the language-specific data of a decided product property: a name, a chosen text value,
 * four integer IDs, and references to the related Language and DecidedProductProperty. The regions
 * mark the four IDs as parts of the primary key, and they are exposed read-only. Name and
 * ChosenTextValue are plain fields with public get and set. The two related objects are reachable
 * only through private accessors.
 */
using System;

namespace Quaretix.InShop.BusinessLayer
{
    public class DecidedProductPropertyLangAttrs
    {

        #region private variables

        private string _Name;
        private string _ChosenTextValue;
        private Int32 _IDDecidedProductProperty;
        private Int32 _IDOrderedProductBase;
        private Int32 _IDProperty;
        private Int32 _IDLanguage;
        /// <summary>
        /// Both related references start null, and only the private accessors below read or write
        /// them, so code outside this class never sees them.
        /// </summary>
        private Language _related_Language = null;
        private DecidedProductProperty _related_DecidedProductProperty = null;

        #endregion

        #region class properties

        #region Property

        /// <summary>
        /// Unlike the business objects in this document, this setter writes the field directly,
        /// with no SetAttrribute call or change tracking.
        /// </summary>
        public String Name
        {
            get
            {

                return _Name;
            }
            set
            {
                _Name = value;
            }
        }

        #endregion
        #region Property

        public String ChosenTextValue
        {
            get
            {

                return _ChosenTextValue;
            }
            set
            {
                _ChosenTextValue = value;
            }
        }

        #endregion
        #region IDDecidedProductProperty - PK

        public Int32 IDDecidedProductProperty
        {
            get
            {
                return _IDDecidedProductProperty;
            }
        }

        #endregion
        #region IDOrderedProductBase - PK

        public Int32 IDOrderedProductBase
        {
            get
            {
                return _IDOrderedProductBase;
            }
        }

        #endregion
        #region IDProperty - PK

        public Int32 IDProperty
        {
            get
            {
                return _IDProperty;
            }
        }

        #endregion
        #region IDLanguage - PK

        public Int32 IDLanguage
        {
            get
            {
                return _IDLanguage;
            }
        }

        #endregion


        #endregion

        #region Private Properties

        private Language related_Language
        {
            get
            {
                return _related_Language;
            }
            set { _related_Language = value; }
        }	
	
        private DecidedProductProperty related_DecidedProductProperty
        {
            get
            {
                return _related_DecidedProductProperty;
            }
            set { _related_DecidedProductProperty = value; }
        }	
	
        #endregion

    }
}
