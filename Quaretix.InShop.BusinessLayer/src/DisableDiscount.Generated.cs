using System.Reflection;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Zakazujici slevy
    /// </summary>
    public class DisableDiscount : BaseBusinessObject
    {
        #region Definice vnitřních proměnných
        DisableDiscountAttributes _Attributes = new DisableDiscountAttributes();

        // Odkazy na ostatní objekty - přiřadí se při načítání při požadavku na získání původních dat
        DiscountType _DiscountType = null;
        DiscountType _DisableDiscountType = null;
        #endregion

        #region Standardní properties
        /// <summary>IDRow - Identifikační číslo</summary>
        public int IDRow
        {
            get { return _Attributes.IDRow; }
        }

        /// <summary>IDDiscountType - ID Zakazane slevy</summary>
        public int IDDiscountType
        {
            get
            {
                CheckAttributes("IDDiscountType");
                return _Attributes.IDDiscountType;
            }
        }

        /// <summary>IDDisableDiscountType - ID zakazujici slevy</summary>
        public int IDDisableDiscountType
        {
            get
            {
                CheckAttributes("IDDisableDiscountType");
                return _Attributes.IDDisableDiscountType;
            }
        }

        #endregion

        #region Odpovídající remote objekty
    
        /// <summary>
        /// DiscountType - Zakazana sleva
        /// </summary>
        public DiscountType DiscountType
        {
            // Reading this property loads the referenced discount type on demand through
            // IDDiscountType, so it runs the same attribute check as that getter.
            get { return _DiscountType = (DiscountType)GetPropertyValue("DiscountType", _DiscountType, IDDiscountType); }
            internal set { 
                // The link can be set only once: after IDDiscountType holds a real key, later
                // assignments are silently ignored.
                if (_Attributes.IDDiscountType == int.MinValue)
                    _DiscountType = (DiscountType)SetProperty(_DiscountType, value, ref _Attributes.IDDiscountType, value != null ? value.IDDiscountType : int.MinValue); 
            }
        }
    
    
        /// <summary>
        /// DisableDiscountType - Sleva to disabluje
        /// </summary>
        public DiscountType DisableDiscountType
        {
            // Loads the disabling discount type on demand from IDDisableDiscountType and caches it
            // in the field.
            get { return _DisableDiscountType = (DiscountType)GetPropertyValue("DisableDiscountType", _DisableDiscountType, IDDisableDiscountType); }
            internal set { 
                // Set-once like DiscountType; int.MinValue is the "not yet assigned" marker for
                // the key.
                if (_Attributes.IDDisableDiscountType == int.MinValue)
                    _DisableDiscountType = (DiscountType)SetProperty(_DisableDiscountType, value, ref _Attributes.IDDisableDiscountType, value != null ? value.IDDiscountType : int.MinValue); 
            }
        }
    
    
        #endregion
    
        #region Implementace atributů BaseBusinessObject

        /// <summary>
        /// Atributy objektu
        /// </summary>
        protected override BaseAttributes Attributes { get { return _Attributes; } }

        #endregion

        #region Konstruktory
    
        /// <summary>
        /// BusinessDisableDiscount standard constructor
        /// </summary>
        /// <param name="inBusinessCore"></param>
        /// <param name="PrimaryKey">ID Rows</param>
        public DisableDiscount(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }
    
        /// <summary>
        /// BusinessDisableDiscount standard constructor
        /// </summary>
        /// <param name="inBusinessCore"></param>
        /// <param name="Data">Remote data for object</param>
        /// <param name="Property">Property where data object change will send MsgEvent</param>
        public DisableDiscount(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }
    
        /// <summary>
        /// BusinessDisableDiscount nonstandard constructor
        /// </summary>
        /// <param name="inBusinessCore"></param>
        /// <param name="propertyInfos">array of names of properties that cannot be changed by constructor</param>
        /// <param name="KeyObjects">objects that constructed current objects - must be present in same index in propertyInfo</param>
        public DisableDiscount(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects) : base(inBusinessCore, propertyInfos, KeyObjects) { }

        /// <summary>
        /// BusinessDisableDiscount constructor - nacte zaznam dle obou slev, pripadne zalozi novy
        /// </summary>
        /// <param name="inBusinessCore"></param>
        /// <param name="inDiscountType">Zakazana sleva</param>
        /// <param name="inDisableDiscountType">Zakazujici sleva</param>
        /// <param name="CreateNewIfNotExists">Zalozit novy zaznam, pokud neexistuje</param>
        internal DisableDiscount(BusinessCore inBusinessCore, DiscountType inDiscountType, DiscountType inDisableDiscountType, bool CreateNewIfNotExists) : base(inBusinessCore)
        {
            // Both sides of the pair are required; a null on either side throws before any lookup.
            if (inDiscountType == null || inDisableDiscountType == null)
                throw new ENullObject();

            // A lookup is possible only when both discount types already have database keys; an
            // unsaved discount type still carries int.MinValue.
            if (inDiscountType.IDDiscountType != int.MinValue && inDisableDiscountType.IDDiscountType != int.MinValue)
            {
                // The column order must match the value order below: the disabling discount comes
                // first, then the disabled one.
                string[] columns = new string[] { "intIDDisableDiscountType", "intIDDiscountType" };
                object[] values = new object[] { inDisableDiscountType.IDDiscountType, inDiscountType.IDDiscountType };
                try
                {
                    // Finds the existing row for this exact pair; EdbItmNotExists signals that no
                    // such row exists yet.
                    LoadByForeignKeys(columns, values);
                }
                catch (EdbItmNotExists)
                {
                    // When no row exists and creation is not requested, the object stays empty and
                    // no exception is thrown. This differs from the unsaved-key branch below,
                    // which throws.
                    if (CreateNewIfNotExists)
                        CreateNew(inDiscountType, inDisableDiscountType);
                }
            }
            else if (CreateNewIfNotExists)
                CreateNew(inDiscountType, inDisableDiscountType);
            else
                throw new EObjectNotInserted();
        }

        #endregion

        /// <summary>
        /// Builds an unsaved pair in memory. The keys are copied from the discount types as they
        /// are now, so an unsaved discount type gives int.MinValue here.
        /// </summary>
        private void CreateNew(DiscountType inDiscountType, DiscountType inDisableDiscountType)
        {
            _DiscountType = inDiscountType;
            _DisableDiscountType = inDisableDiscountType;
            _Attributes.IDDiscountType = _DiscountType.IDDiscountType;
            _Attributes.IDDisableDiscountType = _DisableDiscountType.IDDiscountType;
            // Marks the object as new, so a later save inserts it instead of updating it.
            _SaveState = EnumSaveState.INSERTED;
        }
    }
}
