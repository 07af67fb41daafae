using Quaretix.InShop.MicroCore;
using System.Data.SqlClient;
using System.Reflection;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>Obalovy objekt pro data vazby pro zakazani slevoveho systemu na danem typu ceniku</summary>
    public class DisableDiscountForPriceList : BaseBusinessObject
    {

        private DisableDiscountForPriceListAttributes _Attributes = new DisableDiscountForPriceListAttributes();
        private DiscountType _DiscountType=null;

        /// <summary>Vraci primary key dane vazby</summary>
        public int IDRow { get { return _Attributes.IDRow; } }
        public int IDDiscountType {  get { CheckAttributes("IDDiscountType"); return _Attributes.IDDiscountType; } set { _Attributes.IDDiscountType = SetAttrribute(_Attributes.IDDiscountType, value); } }
        public int IDPriceListType {  get { CheckAttributes("IDPriceListType"); return _Attributes.IDPriceListType; } set { _Attributes.IDPriceListType = SetAttrribute(_Attributes.IDPriceListType, value); } }
        /// <summary>
        /// The discount type can only be assigned while no id is set yet; later assignments are
        /// ignored.
        /// </summary>
        public DiscountType DiscountType { get { return _DiscountType= (DiscountType)GetPropertyValue("DiscountType", _DiscountType, IDDiscountType); } internal set {if (_Attributes.IDDiscountType == int.MinValue) _DiscountType = (DiscountType)SetProperty(_DiscountType, value, ref _Attributes.IDDiscountType, value!=null? value.IDDiscountType: int.MinValue); } }

        /// <summary>
		/// Normalni konstruktor
		/// </summary>
		/// <param name="inBusinessCore"> BusinessCore</param>
		/// <param name="PrimaryKey">Primary key daneho zaznamu</param>
        public DisableDiscountForPriceList(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
		{}

        /// <summary>
        /// Konstruktor z predanych dat, nezatezuje databazi
        /// </summary>
        /// <param name="inBusinessCore"></param>
        /// <param name="Data"></param>
        /// <param name="Property"></param>
        public DisableDiscountForPriceList(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
		{
		}

        /// <summary>Konstruktor, nastavi do objektu zavislosti na objektech predanych v parametrech</summary>
        /// <param name="inBusinessCore"></param>
        /// <param name="propertyInfos"></param>
        /// <param name="KeyObjects"></param>
        public DisableDiscountForPriceList(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        {
        }

        /// <summary>Konstruktor pro interni volani z businesslayeru pro vazbu typu slevy a typu ceniku</summary>
        /// <param name="inBusinessCore"></param>
        /// <param name="inDiscountType"></param>
        /// <param name="inPriceType"></param>
        /// <param name="CreateNewIfNotExists"></param>
        internal DisableDiscountForPriceList(BusinessCore inBusinessCore, DiscountType inDiscountType, Quaretix.InShop.Modules.PriceModule.EnumBasicPriceType inPriceType, bool CreateNewIfNotExists)
            : base(inBusinessCore)
        {
            if (inDiscountType == null)
                throw new ENullObject();

            // Only a saved discount type combined with a concrete price type is looked up in the
            // database; DEFAULT, or an unsaved discount type, goes straight to creating or
            // failing.
            if (inDiscountType.IDDiscountType != int.MinValue && inPriceType != Quaretix.InShop.Modules.PriceModule.EnumBasicPriceType.DEFAULT)
            {
                string[] keyProps = { "intIDDiscountType", "intIDPriceListType" };
                object[] keyValues = { inDiscountType.IDDiscountType, (int) inPriceType };
                try
                {
                    // The pair of discount type and price-list type forms the foreign key used for
                    // the lookup.
                    LoadByForeignKeys(keyProps, keyValues);
                }
                catch (EdbItmNotExists)
                {
                    // When the record is missing and CreateNewIfNotExists is false, the exception
                    // is swallowed and the object stays empty.
                    if (CreateNewIfNotExists)
                        CreateNew(inDiscountType, inPriceType);
                }
            }
            else if (CreateNewIfNotExists)
                CreateNew(inDiscountType, inPriceType);
            else 
                throw new EObjectNotInserted();
        }

        /// <summary>
        /// Fills the record in memory and marks it INSERTED without any database round trip; it is
        /// written on save.
        /// </summary>
        private void CreateNew(DiscountType inDiscountType, Quaretix.InShop.Modules.PriceModule.EnumBasicPriceType inPriceType)
        {
            //vytvoreni noveho objektu, ktery neexistuje - zmenseni zateze DB
            _DiscountType = inDiscountType;
            _Attributes.IDDiscountType = _DiscountType.IDDiscountType;
            _Attributes.IDPriceListType = (int)inPriceType;

            // The INSERTED state makes the next save insert the row instead of updating it.
            _SaveState = EnumSaveState.INSERTED;
        }

        /// <summary>Vrati atributy pro tento objekt</summary>
        protected override BaseAttributes Attributes
        {
            get { return _Attributes; }
        }
    }

    /// <summary>Kolekce vazeb na typy ceniku, pro ktere je slevovy system zakazan</summary>
    public class DisableDiscountForPriceListCollection : BasicCollection
        {

        /// <summary><para>Zjisti, zda je dany ceník v této kolekci.</para></summary>
        /// <param name="PriceType">Ceník</param>
        public bool IsPriceListEnabled(int PriceType)
        {
            // Returns true when the price type is in the list; despite the name, that means the
            // discount is disabled for it.
            for (int i=0; i<Count; i++)
            {
                if (this[i].IDPriceListType==PriceType)
                    return true;
            }
            return false;
        }

        public DisableDiscountForPriceListCollection(BusinessCore inpBussinessCore, string inpName)
            : base(inpBussinessCore, inpName){}
        public DisableDiscountForPriceListCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner){}

        public DisableDiscountForPriceListCollection(BasicCollection inParentCollection)
            : base(inParentCollection) { }

        /// <summary>
        /// Uses the price module of the catalogue.
        /// </summary>
        internal override BaseModule Get_Module()
        {
            return _BusinessCore.MicroCore.Catalogue.Prices.Price;
        }

        public DisableDiscountForPriceList this[int index]
        {
            get
            {
                return (DisableDiscountForPriceList)this.GetObject(index);
            }
        }
    }
}
