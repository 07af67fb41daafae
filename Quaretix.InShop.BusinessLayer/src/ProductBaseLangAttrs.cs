/*
 * Wraps one per-language attribute record of a product base, kept in a private
 * ProductBaseLangAttrsAttributes instance, and exposes its fields as properties. Getters call
 * CheckAttributes with the property name before reading, and setters store whatever SetAttrribute
 * returns for the old and new value. ProductBase and Language resolve their objects lazily from
 * the stored IDs and can be assigned only while the matching ID is unset. The internal constructor
 * either loads the row by language and product base IDs or starts a new INSERTED row. SaveAttrs
 * runs friendly-name generation before the base save, and two message-only exception types close
 * the file.
 */
using System;

namespace Quaretix.InShop.BusinessLayer
 {
  public class ProductBaseLangAttrs : BaseBusinessObject
   {
         /// <summary>
         ///  ziskat hodnotu
         /// </summary>
         public int IDRow { get { return _Attributes.IDRow; } }

         /// <summary>
         /// Each text property follows the same pattern: CheckAttributes with the property's own
         /// name before the read, and a setter that keeps the result of SetAttrribute rather than
         /// the raw value.
         /// </summary>
         public string Name
         {
             get { CheckAttributes("Name");  return _Attributes.Name; }
             set { _Attributes.Name =  SetAttrribute(_Attributes.Name,value);} 
         }

         public string EnhancedName
         {
             get { CheckAttributes("EnhancedName");  return _Attributes.EnhancedName; }
             set { _Attributes.EnhancedName =  SetAttrribute(_Attributes.EnhancedName,value);} 
         }

         public string FriendlyName
         {
             get { CheckAttributes("FriendlyName");  return _Attributes.FriendlyName; }
             set { _Attributes.FriendlyName =  SetAttrribute(_Attributes.FriendlyName,value);} 
         }

         public string AutoFriendlyName
         {
             get { CheckAttributes("AutoFriendlyName");  return _Attributes.AutoFriendlyName; }
             set { _Attributes.AutoFriendlyName =  SetAttrribute(_Attributes.AutoFriendlyName,value);} 
         }

         public string Title
         {
             get { CheckAttributes("Title");  return _Attributes.Title; }
             set { _Attributes.Title =  SetAttrribute(_Attributes.Title,value);} 
         }

         public string PageDescription
         {
             get { CheckAttributes("PageDescription");  return _Attributes.PageDescription; }
             set { _Attributes.PageDescription =  SetAttrribute(_Attributes.PageDescription,value);} 
         }

         public string Keywords
         {
             get { CheckAttributes("Keywords");  return _Attributes.Keywords; }
             set
             {
                 // realValue is the incoming value unchanged, so Keywords is stored through
                 // SetAttrribute exactly like the other text properties.
                 string realValue = value;
                 _Attributes.Keywords =  SetAttrribute(_Attributes.Keywords, realValue);
             }
         }

         public string Description
         {
             get { CheckAttributes("Description");  return _Attributes.Description; }
             set { _Attributes.Description =  SetAttrribute(_Attributes.Description,value);} 
         }

         public string EnhancedDescription
         {
             get { CheckAttributes("EnhancedDescription");  return _Attributes.EnhancedDescription; }
             set { _Attributes.EnhancedDescription =  SetAttrribute(_Attributes.EnhancedDescription,value);} 
         }


            /// <summary>
            /// Disabled is the only property in this class marked with ExchangeAttrs(true).
            /// </summary>
            [ExchangeAttrs(true)]
         public bool Disabled 
        {
             get { CheckAttributes("Disabled");  return _Attributes.Disabled; }
             set { _Attributes.Disabled =  SetAttrribute(_Attributes.Disabled,value);} 
         }


         /// <summary>
         /// IDLanguage and IDProductBase have no setters here; they change only through the
         /// Language and ProductBase setters or through CreateNew.
         /// </summary>
         public int IDLanguage { get {CheckAttributes("IDLanguage");  return _Attributes.IDLanguage;}}

         public int IDProductBase { get {CheckAttributes("IDProductBase");  return _Attributes.IDProductBase;}}

         public string Text1
         {
             get { CheckAttributes("Text1");  return _Attributes.Text1; }
             set { _Attributes.Text1 =  SetAttrribute(_Attributes.Text1,value);} 
         }

         public string Text6
         {
             get { CheckAttributes("Text6");  return _Attributes.Text6; }
             set { _Attributes.Text6 =  SetAttrribute(_Attributes.Text6,value);} 
         }

         public string Text7
         {
             get { CheckAttributes("Text7");  return _Attributes.Text7; }
             set { _Attributes.Text7 =  SetAttrribute(_Attributes.Text7,value);} 
         }

         public string Text8
         {
             get { CheckAttributes("Text8");  return _Attributes.Text8; }
             set { _Attributes.Text8 =  SetAttrribute(_Attributes.Text8,value);} 
         }

         public string Text9
         {
             get { CheckAttributes("Text9");  return _Attributes.Text9; }
             set { _Attributes.Text9 =  SetAttrribute(_Attributes.Text9,value);} 
         }

         public string Text10
         {
             get { CheckAttributes("Text10");  return _Attributes.Text10; }
             set { _Attributes.Text10 =  SetAttrribute(_Attributes.Text10,value);} 
         }

         public string Text2
         {
             get { CheckAttributes("Text2");  return _Attributes.Text2; }
             set { _Attributes.Text2 =  SetAttrribute(_Attributes.Text2,value);} 
         }

         public string Text3
         {
             get { CheckAttributes("Text3");  return _Attributes.Text3; }
             set { _Attributes.Text3 =  SetAttrribute(_Attributes.Text3,value);} 
         }

         public string Text4
         {
             get { CheckAttributes("Text4");  return _Attributes.Text4; }
             set { _Attributes.Text4 =  SetAttrribute(_Attributes.Text4,value);} 
         }

         public string Text5
         {
             get { CheckAttributes("Text5");  return _Attributes.Text5; }
             set { _Attributes.Text5 =  SetAttrribute(_Attributes.Text5,value);} 
         }

 
	     /// <summary>
	     /// Cache for the related product base; the getter overwrites it on every read with what
	     /// GetPropertyValue returns, given the property name, the cached object and the
	     /// IDProductBase key.
	     /// </summary>
	     private ProductBase _ProductBase;
         public ProductBase ProductBase { 
             get 
             { 
                 return (_ProductBase = (ProductBase)GetPropertyValue( "ProductBase", _ProductBase, IDProductBase)); 
             }
             set
             { 
                 // Assignment is accepted only while IDProductBase is still int.MinValue; once a
                 // real ID is stored, later assignments are ignored without error. For example,
                 // after CreateNew with an unsaved product base whose ID is int.MinValue, the key
                 // stays int.MinValue and this setter still works. Assigning null passes
                 // int.MinValue as the key.
                 if (_Attributes.IDProductBase == int.MinValue)
                     _ProductBase = (ProductBase)SetProperty( _ProductBase, value, ref _Attributes.IDProductBase, value != null ? value.IDProductBase : int.MinValue);
             }
         }

	     /// <summary>
	     /// Cache for the related language, refreshed on each read from GetPropertyValue with the
	     /// IDLanguage key, the same way as the product base.
	     /// </summary>
	     private Language _Language;
         public Language Language { 
             get 
             { 
                 return (_Language = (Language)GetPropertyValue( "Language", _Language, IDLanguage)); 
             }
             set
             { 
                 // Same guard as ProductBase: only an unset IDLanguage (int.MinValue) can be
                 // replaced, and null maps to int.MinValue.
                 if (_Attributes.IDLanguage == int.MinValue)
                     _Language = (Language)SetProperty( _Language, value, ref _Attributes.IDLanguage, value != null ? value.IDLanguage : int.MinValue);
             }
         }

        /// <summary>
        /// Hands the base class the same _Attributes instance these properties read and write.
        /// </summary>
        protected override Quaretix.InShop.MicroCore.BaseAttributes Attributes { get { return _Attributes; } }
        protected override Quaretix.InShop.MicroCore.BaseModule Get_Module() { return _BusinessCore.MicroCore.Bases.BaseModule; }
   
        #region Constructors
        /// <summary>
        /// The public constructors only pass their arguments to BaseBusinessObject; loading by key,
        /// by object data, by attributes or by key objects is all done there.
        /// </summary>
        public ProductBaseLangAttrs(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        {
        }
        
        public ProductBaseLangAttrs(BusinessCore inBusinessCore, Quaretix.InShop.MicroCore.ObjectData Data, string Property) :
            base(inBusinessCore, Data, Property)
        {
        }

        public ProductBaseLangAttrs(BusinessCore inBusinessCore, Quaretix.InShop.MicroCore.ObjectAttributes objAttrs) :
            base(inBusinessCore, objAttrs)
        {
        }

        public ProductBaseLangAttrs(BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects) :
            base(inBusinessCore, propertyInfos, KeyObjects)
        {
        }

        public ProductBaseLangAttrs(BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, object[] KeyObjects) :
            base(inBusinessCore, propertyInfos, KeyObjects)
        {
        }

        /// <summary>
        /// Field initializers run before the base constructor in C#, so _Attributes is already
        /// non-null if the base constructor reads the Attributes override.
        /// </summary>
        private Quaretix.InShop.MicroCore.Catalogue.Products.ProductBaseLangAttrsAttributes _Attributes = new Quaretix.InShop.MicroCore.Catalogue.Products.ProductBaseLangAttrsAttributes();
 
      #endregion
        #region INTERNAL Constructors

        /// <summary>
        /// Finds or creates the record for one product base and language pair. Throws ENullObject
        /// if either is null. If both IDs are set, it loads by foreign keys; when that throws
        /// EdbItmNotExists, it creates a new record if CreateNewIfNotExists is true and rethrows
        /// otherwise. If either ID is int.MinValue, no lookup is tried: it creates a new record or
        /// throws EObjectNotInserted.
        /// </summary>
        internal ProductBaseLangAttrs(BusinessCore inBusinessCore, ProductBase inProductBase, Language inLanguage, bool CreateNewIfNotExists)
            : base(inBusinessCore)
        {
            //zkontroluju platnost parametru
            if ((inProductBase == null) || (inLanguage == null))
                throw new Quaretix.InShop.Misc.Exceptions.ENullObject();

            if ((inProductBase.IDProductBase != int.MinValue) &&
                (inLanguage.IDLanguage != int.MinValue))
            {
                //pokouzim se data naloadovat
                string[] PropertyNames = new string[] { "intIDLanguage", "intIDProductBase" };
                object[] ObjValues = new object[] { inLanguage.IDLanguage, inProductBase.IDProductBase };
                try
                {
                    LoadByForeignKeys(PropertyNames, ObjValues);
                }
                catch (Quaretix.InShop.Misc.Exceptions.EdbItmNotExists e)
                {
                    //nelze to naloadovat, pokud je to nastaveno, tak vytvorim novy objekt
                    if (CreateNewIfNotExists)
                        CreateNew(inProductBase, inLanguage);
                    else
                        throw e;
                }

            }
            else
                if (CreateNewIfNotExists)
                    CreateNew(inProductBase, inLanguage);
                else
                    throw new Quaretix.InShop.Misc.Exceptions.EObjectNotInserted();
        }

        /// <summary>
        /// Caches both related objects and copies their IDs into the attributes before setting the
        /// save state to INSERTED. An ID that is still int.MinValue is copied as is, which leaves
        /// the matching setter open.
        /// </summary>
        private void CreateNew(ProductBase inProductBase, Language inLanguage)
        {
            _Language = inLanguage;
            _ProductBase = inProductBase;
            _Attributes.IDLanguage = inLanguage.IDLanguage;
            _Attributes.IDProductBase = _ProductBase.IDProductBase;
            _SaveState = EnumSaveState.INSERTED;
        }
        #endregion

        /// <summary>
        /// For any save state other than UNCHANGED, and only when a FriendlyUrlManager exists and
        /// generation isn't disabled on the business core, GenerateAutoFriendlyNames gets this
        /// object. That call runs before base.SaveAttrs, so whatever it changes on this object is
        /// in place when the base save runs.
        /// </summary>
        protected override void SaveAttrs(bool CheckVersion)
        {
            if (this.SaveState != EnumSaveState.UNCHANGED)
                if(this._BusinessCore.FriendlyUrlManager!=null && !this._BusinessCore.GenerateAutoFriendlyNameDisabled)
                    this._BusinessCore.FriendlyUrlManager.GenerateAutoFriendlyNames(this);
            
            base.SaveAttrs(CheckVersion);
        }
    } // ProductBaseLangAttrs

    /// <summary>
    /// EAmountPriceMissing and EAmountPriceInvalid carry only a message; nothing in this class
    /// throws them.
    /// </summary>
    public class EAmountPriceMissing : Exception
    {
        public EAmountPriceMissing(string message) : base(message) { }
    }

    public class EAmountPriceInvalid : Exception
    {
        public EAmountPriceInvalid(string message) : base(message) { }
    }

} // namespace Quaretix.InShop.BusinessLayer
