using System;
using System.Xml.Serialization;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{

    #region InlevelsCollectionForProduct
    /// <summary>
    /// Filtrovaná kolekce vnořených úrovní použitá pro produkt
    /// </summary>
    public class InlevelsCollectionForProduct : InlevelsCollection
    {

        #region Constructors
        /// <summary>
        /// Constructor creates nonfiltered collection of nodes
        /// </summary>
        /// <param name="ParentCollection">Collection, to which belong this collection</param>
        public InlevelsCollectionForProduct(BasicCollection ParentCollection)
            : base(ParentCollection)
        {
        }
        /// <summary>
        /// Constructor creates nonfiltered collection of nodes
        /// </summary>
        /// <param name="inpBussinessCore">Instance of default isnhop connection</param>
        /// <param name="inpName">Name of collection. Name is used to exchange collection. Every collection within page should have own name.</param>
        public InlevelsCollectionForProduct(BusinessCore inpBussinessCore, string inpName)
            :base(inpBussinessCore, inpName)
        {

        }
        /// <summary>
        /// Constructor creates nonfiltered collecttion
        /// </summary>
        /// <param name="inpBussinessCore">Instance of default isnhop connection</param>
        /// <param name="inpName">Name of collection. Name is used to exchange collection. Every collection within page should have own name.</param>
        /// <param name="Owner">Quaretix.InShop.BusinessLayer.Product, ktery je vlastníkem této kolekce, nebo null</param>
        public InlevelsCollectionForProduct(BusinessCore inpBussinessCore, string inpName, Product Owner)
            :base(inpBussinessCore, inpName, Owner)
        {
        }
        /// <summary>
        /// Inserts localy created node into collection. Node have been created by nodes parent.
        /// </summary>
        /// <param name="objAttrs">Structure wich contains attributes of inserted node</param>
        public InlevelsCollectionForProduct(BusinessCore inpBussinessCore, Quaretix.InShop.MicroCore.ObjectAttributesList objAttrs, Product Owner)
            :base( inpBussinessCore, objAttrs, Owner )
        {
        }
        #endregion Constructors

        internal void ReadFromAllItems()
        {
            // Filling happens only in ExchangeAllMode. Otherwise the collection is left untouched.
            if (_BusinessCore.ExchangeAllMode)
            {
                InlevelsCollection levels = _BusinessCore.GetCollectionInAllExchangeMode(typeof(InlevelsCollection)) as InlevelsCollection;
                // The collection is marked as manually filled before items are added. A failed
                // cast leaves levels null, and the loop then throws.
                ManuallyFilled = true;
                for (int i = 0; i < levels.Count; i++)
                {
                    // Levels are kept only when their IDProduct equals the owning object's primary
                    // key.
                    if (levels[i].IDProduct == this.ParentObject.PrimaryKey)
                    {
                        this.Add(levels[i]);
                    }
                }
            }
        }

    }
    #endregion InlevelsCollectionForProduct

    #region InlevelsCollectionForLevel
    /// <summary>
    /// Filtrovaná kolekce vnořených úrovní použitá pro úroveň
    /// </summary>
    public class InlevelsCollectionForLevel : InlevelsCollection
    {

        #region Constructors
        /// <summary>
        /// Constructor creates nonfiltered collection of nodes
        /// </summary>
        /// <param name="ParentCollection">Collection, to which belong this collection</param>
        public InlevelsCollectionForLevel(BasicCollection ParentCollection)
            : base(ParentCollection)
        {
        }
        /// <summary>
        /// Constructor creates nonfiltered collection of nodes
        /// </summary>
        /// <param name="inpBussinessCore">Instance of default isnhop connection</param>
        /// <param name="inpName">Name of collection. Name is used to exchange collection. Every collection within page should have own name.</param>
        public InlevelsCollectionForLevel(BusinessCore inpBussinessCore, string inpName)
            :base(inpBussinessCore, inpName)
        {

        }
        /// <summary>
        /// Constructor creates nonfiltered collecttion
        /// </summary>
        /// <param name="inpBussinessCore">Instance of default isnhop connection</param>
        /// <param name="inpName">Name of collection. Name is used to exchange collection. Every collection within page should have own name.</param>
        /// <param name="Owner">Quaretix.InShop.BusinessLayer.Level, ktery je vlastníkem této kolekce, nebo null</param>
        public InlevelsCollectionForLevel(BusinessCore inpBussinessCore, string inpName, Level Owner)
            :base(inpBussinessCore, inpName, Owner)
        {
        }
        #endregion Constructors
    }
    #endregion InlevelsCollectionForLevel

    #region InlevelsCollectionForLevelAll
    /// <summary>
    /// Filtrovaná kolekce vnořených úrovní použitá pro úroveň
    /// </summary>
    public class InlevelsCollectionForLevelAll : InlevelsCollection
    {

        #region Constructors
        /// <summary>
        /// Constructor creates nonfiltered collection of nodes
        /// </summary>
        /// <param name="ParentCollection">Collection, to which belong this collection</param>
        public InlevelsCollectionForLevelAll(BasicCollection ParentCollection)
            : base(ParentCollection)
        {
        }
        /// <summary>
        /// Constructor creates nonfiltered collection of nodes
        /// </summary>
        /// <param name="inpBussinessCore">Instance of default isnhop connection</param>
        /// <param name="inpName">Name of collection. Name is used to exchange collection. Every collection within page should have own name.</param>
        public InlevelsCollectionForLevelAll(BusinessCore inpBussinessCore, string inpName)
            :base(inpBussinessCore, inpName)
        {

        }
        /// <summary>
        /// Constructor creates nonfiltered collecttion
        /// </summary>
        /// <param name="inpBussinessCore">Instance of default isnhop connection</param>
        /// <param name="inpName">Name of collection. Name is used to exchange collection. Every collection within page should have own name.</param>
        /// <param name="Owner">Quaretix.InShop.BusinessLayer.Level, ktery je vlastníkem této kolekce, nebo null</param>
        public InlevelsCollectionForLevelAll(BusinessCore inpBussinessCore, string inpName, Level Owner)
            :base(inpBussinessCore, inpName, Owner)
        {
        }
        #endregion Constructors
    }
    #endregion InlevelsCollectionForLevelAll

    #region DiscountTypeAttributes
    /// <summary>
    /// Class for attributes of DiscountType
    /// </summary>
    [System.SerializableAttribute()]
    public class DiscountTypeAttributes : InShop.MicroCore.BaseAttributes
    {
        /// <summary>
        /// Return primaryKey of object, this attributes are representing
        /// </summary>
        /// <returns>primaryKey of object</returns>
        public override int GetPrimaryKey()
        {
            return IDDiscountType;
        }

        /// <summary>
        /// Set primaryKey of object, this attributes are representing
        /// </summary>
        /// <param name='Value'>primaryKey value</param>
        public override void SetPrimaryKey(int Value)
        {
            // The int is narrowed to short, so values outside the short range wrap. For example,
            // 40000 becomes -25536.
            IDDiscountType = (short)Value;
        }

        /// <summary>
        /// IDDiscountType attribute, PRIMARY KEY
        /// </summary>
        public short IDDiscountType = 0;

        /// <summary>
        /// Priority attribute
        /// </summary>
        public int Priority = int.MinValue;

        /// <summary>
        /// IDPriceCalculationLevel attribute
        /// </summary>
        public int IDPriceCalculationLevel = int.MinValue;

        /// <summary>
        /// Description attribute
        /// </summary>
        public string Description = string.Empty;

        /// <summary>
        /// EnumName attribute
        /// </summary>
        public string EnumName = string.Empty;
    }
    #endregion DiscountTypeAttributes

    #region DiscountType
    /// <summary>
    /// Typ slevy/přirážky
    /// </summary>
    public class DiscountType : BaseBusinessObject
    {
        #region Attributes
        /// <summary>
        /// Private Attributes for properties
        /// </summary>
        private DiscountTypeAttributes _Attributes = new DiscountTypeAttributes();
        private PriceCalculationLevel _PriceCalculationLevel = null;
        private DisableDiscountCollection _DisableDiscounts = null;
        private DisableDiscountForPriceListCollection _DisableDiscountsForPriceList = null;
        #endregion Attributes

        #region Constructors
        /// <summary>
        /// Constructor init attributes by PrimaryKey
        /// </summary>
        /// <param name="inBusinessCore">instance of BusinessCore, default connection</param>
        /// <param name="PrimaryKey">primary key of DiscountType to be set</param>
        public DiscountType(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        {
        }

        /// <summary>
        /// Contructor inits attributes by Data
        /// </summary>
        /// <param name="inBusinessCore">instance of BusinessCore, default connection</param>
        /// <param name="Data">instance of object data</param>
        /// <param name="Property">property for object</param>
        public DiscountType(BusinessCore inBusinessCore, Quaretix.InShop.MicroCore.ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        {
        }

        internal DiscountType(BusinessCore inBusinessCore)
            : base(inBusinessCore)
        {
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// ID typu slevy/přirážky
        /// </summary>
        public int IDDiscountType
        {
            get
            {
                // The short key is widened to int for callers.
                return _Attributes.IDDiscountType;
            }
        }

        /// <summary>
        /// Název výčtové hodnoty
        /// </summary>
        public string EnumName
        {
            get
            {
                CheckAttributes("EnumName");
                return _Attributes.EnumName;
            }
            set
            {
                _Attributes.EnumName = SetAttrribute(_Attributes.EnumName, value);
            }
        }

        /// <summary>
        /// Priorita
        /// </summary>
        public int Priority
        {
            get
            {
                CheckAttributes("Priority");
                return _Attributes.Priority;
            }
            set
            {
                _Attributes.Priority = SetAttrribute(_Attributes.Priority, value);
            }
        }

        /// <summary>
        /// Popis
        /// </summary>
        public string Description
        {
            get
            {
                CheckAttributes("Description");
                return _Attributes.Description;
            }
            set
            {
                _Attributes.Description = SetAttrribute(_Attributes.Description, value);
            }
        }

        /// <summary>
        /// ID úrovně výpočtu ceny
        /// </summary>
        public int IDPriceCalculationLevel
        {
            get
            {
                CheckAttributes("IDPriceCalculationLevel");
                return _Attributes.IDPriceCalculationLevel;
            }
        }

        /// <summary>
        /// Úroveň výpočtu ceny, lze nastavit jen dokud není přiřazena
        /// </summary>
        public PriceCalculationLevel PriceCalculationLevel
        {
            get
            {
                return _PriceCalculationLevel = (PriceCalculationLevel)GetPropertyValue("PriceCalculationLevel", _PriceCalculationLevel, IDPriceCalculationLevel);
            }
            set
            {
                // The level can be assigned only while its id is still int.MinValue. Later
                // assignments are silently ignored.
                if (_Attributes.IDPriceCalculationLevel == int.MinValue)
                    _PriceCalculationLevel = (PriceCalculationLevel)SetProperty(_PriceCalculationLevel, value, ref _Attributes.IDPriceCalculationLevel, (value != null ? value.IDPriceCalculationLevel : int.MinValue));
            }
        }

        /// <summary>
        /// Zakázané slevy
        /// </summary>
        public DisableDiscountCollection DisableDiscounts
        {
            get
            {
                if (_DisableDiscounts == null)
                {
                    _DisableDiscounts = new DisableDiscountCollection(_BusinessCore, "DisableDiscounts", this);
                    // The sub-query collection is linked only once, when the collection is
                    // created, and only when the owner sits in a DiscountTypeCollection.
                    if (ParentCollection != null && ParentCollection is DiscountTypeCollection)
                        _DisableDiscounts.ParentSubQueryCollection = ((DiscountTypeCollection)ParentCollection).DisableDiscounts;
                }
                return _DisableDiscounts;
            }
        }

        /// <summary>
        /// Zakázané slevy pro ceníky
        /// </summary>
        public DisableDiscountForPriceListCollection DisableDiscountsForPriceList
        {
            get
            {
                if (_DisableDiscountsForPriceList == null)
                    _DisableDiscountsForPriceList = new DisableDiscountForPriceListCollection(_BusinessCore, "DisableDiscountsForPriceList", this);
                // Unlike DisableDiscounts, the parent sub-query link is reassigned on every read.
                if (ParentCollection != null && ParentCollection is DiscountTypeCollection)
                    _DisableDiscountsForPriceList.ParentSubQueryCollection = ((DiscountTypeCollection)ParentCollection).DisableDiscountsForPricelist;
                return _DisableDiscountsForPriceList;
            }
        }
        #endregion Properties

        #region Module
        /// <summary>
        /// Return base attributes of object
        /// </summary>
        protected override InShop.MicroCore.BaseAttributes Attributes
        {
            get { return _Attributes; }
        }

        /// <summary>
        /// This override is intentionally empty and adds nothing to the base class's attribute
        /// creation.
        /// </summary>
        protected override void CreateAttributes()
        {
        }
        #endregion Module
    }
    #endregion DiscountType

}
