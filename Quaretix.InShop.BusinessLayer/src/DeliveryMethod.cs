/*
 * Models one delivery method of the shop as a stored business object: its scalar settings, two VAT
 * rates, per-language texts, and dependent collections of postage and packing price intervals,
 * forbidden countries, allowed payment methods and merchant attributes. Child collections and text
 * objects are created lazily on first read, and SaveAttrs writes the language texts first, then
 * the method's own row, then only those collections that were ever loaded. GetPostagePrice picks
 * one postage interval by item count, price, price with VAT or weight, then converts, recomputes
 * VAT and rounds the result. The minimum order price for free postage is derived once from the
 * same intervals and cached. Several merchant settings are read straight from the database by name
 * and cached per instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.MicroCore.Orders;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Modules.PriceModule;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Zpusob doruceni
    /// </summary>
    public class DeliveryMethod : ISObjectBase
    {   
        /// <summary>
        /// Resolved lazily from IDPostageVATRate by the PostageVATRate getter; the setter writes
        /// the new rate's ID back into _Attributes so field and key stay in step.
        /// </summary>
        private VATRate _PostageVATRate;
        private VATRate _PackingVATRate;
        /// <summary>
        /// Per-language text container; filled eagerly only by the constructors for a new object,
        /// otherwise resolved on first read of the LanguageDependant property and saved first in
        /// SaveAttrs.
        /// </summary>
        private LanguageDependant _LanguageDependant;
        private DeliveryMethodPostLumpPriceToCountryCollection _DeliveryMethodPostLumpPriceToCountries;
        /// <summary>
        /// These collection fields stay null until their property is first read; SaveAttrs checks
        /// each for null, so a collection that was never touched is not saved.
        /// </summary>
        private PaymentDeliveryComboCollection _PaymentDeliveryCombos;
        private PostageIntervalCollection _PostageIntervals;
        private OrderDeliveryMethodCollection _OrderDeliveryMethods;
        private PackingIntervalCollection _PackingIntervals;
        private CountryForbiddenDeliveryMethodCollection _CountryForbiddenDeliveryMethods;
        private DeliveryMethodForcedAttrsCollection _DeliveryMethodForcedAttrs;
        private DeliveryMethodMerchantAttrsCollection _DeliveryMethodMerchantAttrs;
        #region Vnitrni promenne
        /// <summary>
        /// Backing store for every persisted scalar and foreign key; the base class reaches it
        /// through the Attributes override.
        /// </summary>
        private DeliveryMethodAttributes _Attributes = new DeliveryMethodAttributes();
        /// <summary>
        /// Key of the single cached entry in GetLanguageAttrs; int.MinValue means nothing is cached
        /// yet.
        /// </summary>
        private int _LangID = int.MinValue;
        private LanguageAttrs _LanguageAttrs = null;
        /// <summary>
        /// Filled on demand by SetDefLangAttrs; stays null when loading fails, so the
        /// DefaultLangAttrs getter tries again on the next read.
        /// </summary>
        private LanguageAttrs _DefaultLangAttrs = null;
        /// <summary>
        /// Result of CalculateMinFreePrice; null after calculation means no interval gives free
        /// postage, which the two MinOrder properties report as int.MinValue.
        /// </summary>
        private CalcPrice _MinPostageFreePrice = null;
        /// <summary>
        /// Separates "not yet computed" from "computed with a null result", so the calculation runs
        /// once per instance.
        /// </summary>
        private bool _MinPostageFreePriceCalculated = false;
        /// <summary>
        /// Caches for single merchant attribute rows: null means not yet read, while an empty
        /// string (or the default value for the cart description) means read and found missing.
        /// </summary>
        private string _DeliveryRestrictions = null;
        private string _TrackingUrl = null;
        private string _HeurekaCartDescription = null;
        private string _HeurekaCartName = null;

        /// <summary>
        /// Merged name/value map built once by AllDeliveryAttrs and kept for the life of the
        /// instance.
        /// </summary>
        private Dictionary<string, string> _AllDeliveryAttrs = null;
        #endregion
        #region Enumerace
        /// <summary>
        /// Stav zpusobu dopravy
        /// </summary>
        public enum EnumDeliveryMethodUsing
        {
            /// <summary>
            /// GetMethodState tests in the order Disabled, ForbiddenForAllCounttry,
            /// PaymentsNotSuported and reports only the first condition that holds.
            /// </summary>
            Enabled = 0,
            Disabled = 1,
            ForbiddenForAllCounttry = 2,
            PaymentsNotSuported = 3
        }
        #endregion
        #region Konstruktor
        /// <summary>
        /// Loads an existing delivery method by its primary key through the base constructor.
        /// </summary>
        public DeliveryMethod(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        {
        }
        /// <summary>
        /// Looks the method up by external ID; when the base leaves the state INSERTED, a fresh
        /// LanguageDependant is attached so texts can be added, and SaveAttrs saves it and links
        /// its ID.
        /// </summary>
        public DeliveryMethod(BusinessCore inBusinessCore, string inExternalID, int NestID, bool InvokeErrorOnMissing)
            : base(15, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing)
        {
            if (this._SaveState == EnumSaveState.INSERTED) _LanguageDependant = new LanguageDependant(inBusinessCore);
        }
        /// <summary>
        /// Builds the object from data that is already loaded, found under the given property path.
        /// </summary>
        public DeliveryMethod(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        { }
        /// <summary>
        /// Creates an unsaved method with its own LanguageDependant, whose ID SaveAttrs copies into
        /// IDLanguageDependant while the state is INSERTED.
        /// </summary>
        public DeliveryMethod(BusinessCore inBusinessCore)
            : base(15, inBusinessCore)
        {
            this._LanguageDependant = new LanguageDependant(inBusinessCore);
        }
        #endregion
        #region PUBLIC PROPERTIES
        #region Atributy

        //Atributy
        public int IDDeliveryMethod { get { return _Attributes.IDDeliveryMethod; } }
        /// <summary>
        /// Each attribute getter below first calls CheckAttributes with its own property name and
        /// then reads _Attributes; each setter passes old and new value through SetAttrribute and
        /// stores what it returns.
        /// </summary>
        [ExchangeAttrs(true)]
        public bool UsageEnabled
        {
            get { CheckAttributes("UsageEnabled"); return _Attributes.UsageEnabled; }
            set { _Attributes.UsageEnabled = SetAttrribute(_Attributes.UsageEnabled, value); }
        }
        [ExchangeAttrs(true)]
        public bool MustSetPostageAndPackingPrices
        {
            get { CheckAttributes("MustSetPostageAndPackingPrices"); return _Attributes.MustSetPostageAndPackingPrices; }
            set { _Attributes.MustSetPostageAndPackingPrices = SetAttrribute(_Attributes.MustSetPostageAndPackingPrices, value); }
        }
        /// <summary>
        /// When true, GetPostagePrice and CalculateMinFreePrice ignore PostageIntervalsBy and use
        /// only the first postage interval in the list.
        /// </summary>
        [ExchangeAttrs(true)]
        public bool AlwaysUsePostageLumpPrice
        {
            get { CheckAttributes("AlwaysUsePostageLumpPrice"); return _Attributes.AlwaysUsePostageLumpPrice; }
            set { _Attributes.AlwaysUsePostageLumpPrice = SetAttrribute(_Attributes.AlwaysUsePostageLumpPrice, value); }
        }
        /// <summary>
        /// Chooses what GetPostagePrice measures against postage intervals: 0 is item count,
        /// otherwise the EnumDeliveryInterval values PRICE, PRICEWITHVAT or WEIGHT; any other value
        /// falls back to price without VAT.
        /// </summary>
        [ExchangeAttrs(true)]
        public short PostageIntervalsBy
        {
            get { CheckAttributes("PostageIntervalsBy"); return _Attributes.PostageIntervalsBy; }
            set { _Attributes.PostageIntervalsBy = SetAttrribute(_Attributes.PostageIntervalsBy, value); }
        }
        [ExchangeAttrs(true)]
        public double MaxWeight
        {
            get { CheckAttributes("MaxWeight"); return _Attributes.MaxWeight; }
            set { _Attributes.MaxWeight = SetAttrribute(_Attributes.MaxWeight, value); }
        }
        [ExchangeAttrs(true)]
        public double PackingLumpPrice
        {
            get { CheckAttributes("PackingLumpPrice"); return _Attributes.PackingLumpPrice; }
            set { _Attributes.PackingLumpPrice = SetAttrribute(_Attributes.PackingLumpPrice, value); }
        }
        /// <summary>
        /// typ uctu 
        /// pro jake ucty je povolen daný zpusob dopravy
        /// </summary>
        [ExchangeAttrs(true)]
        public short AccountType
        {
            // Read as a bit mask by IsEnabledForAccountType, where 0 admits every account type.
            get { CheckAttributes("AccountType"); return _Attributes.AccountType; }
            set { _Attributes.AccountType = SetAttrribute(_Attributes.AccountType, value); }
        }
        [ExchangeAttrs(true)]
        public double PackingLumpPriceWithVAT
        {
            get { CheckAttributes("PackingLumpPriceWithVAT"); return _Attributes.PackingLumpPriceWithVAT; }
            set { _Attributes.PackingLumpPriceWithVAT = SetAttrribute(_Attributes.PackingLumpPriceWithVAT, value); }
        }
        [ExchangeAttrs(true)]
        public bool AlwaysUsePackingLumpPrice
        {
            get { CheckAttributes("AlwaysUsePackingLumpPrice"); return _Attributes.AlwaysUsePackingLumpPrice; }
            set { _Attributes.AlwaysUsePackingLumpPrice = SetAttrribute(_Attributes.AlwaysUsePackingLumpPrice, value); }
        }
        [ExchangeAttrs(true)]
        public short PackingIntervalsBy
        {
            get { CheckAttributes("PackingIntervalsBy"); return _Attributes.PackingIntervalsBy; }
            set { _Attributes.PackingIntervalsBy = SetAttrribute(_Attributes.PackingIntervalsBy, value); }
        }
        //konec atributu
        //zacatek fk

        public int IDPackingVATRate
        {
            // The foreign keys have getters only; they change through the PostageVATRate and
            // PackingVATRate setters.
            get { CheckAttributes("IDPackingVATRate"); return _Attributes.IDPackingVATRate; }
        }
        public int IDPostageVATRate
        {
            get { CheckAttributes("IDPostageVATRate"); return _Attributes.IDPostageVATRate; }
        }
        public int IDLanguageDependant
        {
            get { CheckAttributes("IDLanguageDependant"); return _Attributes.IDLanguageDependant; }
        }

        /// <summary>
        /// The getter resolves the rate object from IDPostageVATRate via GetPropertyValue and
        /// caches it; the setter stores the new rate's IDVATRate into the attribute by ref, or
        /// int.MinValue when the value is null, which clears the link.
        /// </summary>
        [ExchangeAttrs(true)]
        public VATRate PostageVATRate
        {
            get { return _PostageVATRate = (VATRate)GetPropertyValue("PostageVATRate", _PostageVATRate, IDPostageVATRate); }
            set { _PostageVATRate = (VATRate)SetProperty(_PostageVATRate, value, ref this._Attributes.IDPostageVATRate, value != null ? value.IDVATRate : int.MinValue); }
        }
        /// <summary>
        /// Same resolution and key handling as PostageVATRate, for the packing VAT rate and
        /// IDPackingVATRate.
        /// </summary>
        [ExchangeAttrs(true)]
        public VATRate PackingVATRate
        {
            get { return _PackingVATRate = (VATRate)GetPropertyValue("PackingVATRate", _PackingVATRate, IDPackingVATRate); }
            set { _PackingVATRate = (VATRate)SetProperty(_PackingVATRate, value, ref this._Attributes.IDPackingVATRate, value != null ? value.IDVATRate : int.MinValue); }
        }
        /// <summary>
        /// No setter: the text container is attached only by the constructors or resolved from
        /// IDLanguageDependant.
        /// </summary>
        public LanguageDependant LanguageDependant
        {
            get { return _LanguageDependant = (LanguageDependant)GetPropertyValue("LanguageDependant", _LanguageDependant, IDLanguageDependant); }
        }        

        //konec vazeb
        private DeliveryMethodPostLumpPriceToCountryCollection related_DeliveryMethodPostLumpPriceToCountries
        {
            get { return _DeliveryMethodPostLumpPriceToCountries; }
            set {  _DeliveryMethodPostLumpPriceToCountries = value; }
        }
        //kolekce zavislych objektu
        [ExchangeAttrs(true, "DeliveryMethod")]
        public PaymentDeliveryComboCollection PaymentDeliveryCombos
        {
            // Created on first read and bound to this method; the delivery-side collection type is
            // used so combos are looked up from this method's side.
            get
            {
                if (_PaymentDeliveryCombos == null )
                    _PaymentDeliveryCombos = new PaymentDeliveryComboCollectionForDelivery(this._BusinessCore, "PaymentDeliveryComos", this);
                return _PaymentDeliveryCombos;
            }
        }
        [ExchangeAttrs(true, "DeliveryMethod")]
        public PostageIntervalCollection PostageIntervals
        {
            get
            {
                // Created on first read and bound to this method; GetPostagePrice and
                // CalculateMinFreePrice both read it in list order.
                if (_PostageIntervals == null  )
                    _PostageIntervals = new PostageIntervalCollection(this._BusinessCore, "PostageIntervals", this); 
                return _PostageIntervals;
            }
        }
       
        [ExchangeAttrs(true, "DeliveryMethod")]
        public PackingIntervalCollection PackingIntervals
        {
            get
            {
                // Created on first read and bound to this method, like PostageIntervals.
                if (_PackingIntervals == null  )
                    _PackingIntervals = new PackingIntervalCollection(this._BusinessCore, "PackingInterval", this);
                return _PackingIntervals;
            }
        }
         [ExchangeAttrs(true, "DeliveryMethod")]
        public CountryForbiddenDeliveryMethodCollection CountryForbiddenDeliveryMethods
        {
            get
            {
                // Created on first read; GetMethodState checks every enabled country against it
                // with FindByCountryID.
                if (_CountryForbiddenDeliveryMethods == null)
                    _CountryForbiddenDeliveryMethods = new CountryForbiddenDeliveryMethodCollectionForDelivery(this._BusinessCore, "CountryForbiddenDeliveryMethods", this);
                return _CountryForbiddenDeliveryMethods;
            }
        }
        #endregion
        #endregion
        #region PUBLIC METHODS
        /// <summary>
        /// Prida interval poplatku za dopravu
        /// </summary>
        /// <param name="minValue">minimum intervalu</param>
        /// <param name="maxValue">maximum intervalu</param>
        public PostageInterval AddNewPostageInterval(double minValue, double maxValue)
        {
            //kontrola hodnot
            if (minValue > maxValue) throw new EInValidIntervalValues();
            PostageInterval interv;
            
            // Any existing interval that is not entirely below minValue or entirely above maxValue
            // counts as overlapping, and shared endpoints count too: existing [0,100] and new
            // [100,200] gives 0<100 true but 100<100 false, and 0>200 false, so the exception is
            // thrown.
            for (int i = 0; i < this.PostageIntervals.Count; i++)
            {
                interv = this.PostageIntervals[i];
                if (!(interv.Minimum < minValue && interv.Maximum < minValue) && (!(interv.Minimum > maxValue && interv.Maximum > maxValue)))
                    throw new EInValidIntervalValues();
            }
            // The new interval is linked to this method before being added, so saving the
            // collection stores the relation.
            interv = new PostageInterval(this._BusinessCore);
            interv.Minimum = minValue;
            interv.Maximum = maxValue;
            interv.DeliveryMethod = this;
            this.PostageIntervals.Add(interv);
            return interv;
        }
        
        /// <summary>
        /// Prida interval poplatku za dopravu
        /// </summary>
        /// <param name="postageInterval"></param>
        public void AddNewPostageInterval(PostageInterval postageInterval)
        {
            //kontrola hodnot
            if (postageInterval.Minimum > postageInterval.Maximum)
                throw new EInValidIntervalValues();
            PostageInterval interv;
            // Applies the same range and overlap rules to a caller-built interval; this overload
            // does not set DeliveryMethod, so the interval should come linked, for example from
            // CreateNewPostageInterval.
            for (int i = 0; i < PostageIntervals.Count; i++)
            {
                interv = PostageIntervals[i];
                if (!(interv.Minimum < postageInterval.Minimum && interv.Maximum < postageInterval.Minimum) && (!(interv.Minimum > postageInterval.Maximum && interv.Maximum > postageInterval.Maximum)))
                    throw new Misc.Exceptions.EInValidIntervalValues();
            }
            PostageIntervals.Add(postageInterval);
        }

        /// <summary>
        /// Tovarni metoda pro interval za dopravu
        /// </summary>
        /// <returns></returns>
        public PostageInterval CreateNewPostageInterval()
        {
            // Returns a linked interval that is not yet in PostageIntervals; adding it through
            // AddNewPostageInterval(PostageInterval) runs the overlap checks.
            PostageInterval interv = new PostageInterval(_BusinessCore);
            interv.DeliveryMethod = this;
            return interv;
        }

        /// <summary>
        /// Tovarni metoda pro interval za baleni
        /// </summary>
        /// <returns></returns>
        public PackingInterval CreateNewPackingInterval()
        {
            PackingInterval interv = new PackingInterval(_BusinessCore);
            interv.DeliveryMethod = this;
            return interv;
        }

        /// <summary>
        /// Prida novy interval poplatku za dopravu
        /// Implicitni metoda pouzita napri, kdyz se prida novy interval postage price v admin
        /// </summary>
        /// <returns></returns>
        public PostageInterval AddNewPostageInterval()
        {
            // Adds a linked interval without any range or overlap check; its limits are expected
            // to be set afterwards by the caller.
            PostageInterval interv = new PostageInterval(_BusinessCore);
            interv.DeliveryMethod = this;
            PostageIntervals.Add(interv);
            return interv;
        }

        /// <summary>
        /// Prida novy interval poplatku za baleni
        /// </summary>
        /// <param name="minValue">minimum intervalu</param>
        /// <param name="maxValue">maximum intervalu</param>
        public PackingInterval AddNewPackingInterval(double minValue, double maxValue)
        {
            //kontrola hodnot
            if (minValue > maxValue) throw new EInValidIntervalValues();
            PackingInterval interv;

            // Same overlap rule as for postage intervals, with shared endpoints rejected: existing
            // [5,10] and new [10,20] throws.
            for (int i = 0; i < this.PackingIntervals.Count; i++)
            {
                interv = this.PackingIntervals[i];
                if (!(interv.Minimum < minValue && interv.Maximum < minValue) && (!(interv.Minimum > maxValue && interv.Maximum > maxValue)))
                    throw new EInValidIntervalValues();
            }

            interv = new PackingInterval(this._BusinessCore);
            interv.Minimum = minValue;
            interv.Maximum = maxValue;
            interv.DeliveryMethod = this;
            PackingIntervals.Add(interv);
            return interv;
        }

        /// <summary>
        /// Prida novy interval poplatku za baleni
        /// </summary>
        /// <param name="packingInterval"></param>
        public void AddNewPackingInterval(PackingInterval packingInterval)
        {
            //kontrola hodnot
            if (packingInterval.Minimum > packingInterval.Maximum) throw new EInValidIntervalValues();
            PackingInterval interv;
            // Checks a caller-built packing interval with the same rules; DeliveryMethod is not
            // set here.
            for (int i = 0; i < PackingIntervals.Count; i++)
            {
                interv = PackingIntervals[i];
                if (!(interv.Minimum < packingInterval.Minimum && interv.Maximum < packingInterval.Minimum) && (!(interv.Minimum > packingInterval.Maximum && interv.Maximum > packingInterval.Maximum)))
                    throw new EInValidIntervalValues();
            }
            PackingIntervals.Add(packingInterval);
        }
        /// <summary>
        /// Prida novy interval poplatku za baleni
        /// Implicitni metoda pouzita napri, kdyz se prida novy interval packing price v admin
        /// </summary>
        /// <returns></returns>
        public PackingInterval AddNewPackingInterval()
        {
            // Adds a linked packing interval without any checks; the caller sets its limits
            // afterwards.
            PackingInterval interv = new PackingInterval(_BusinessCore);
            interv.DeliveryMethod = this;
            PackingIntervals.Add(interv);
            return interv;
        }

        #endregion
        #region Base overrinding
        /// <summary>
        /// vrati objekt interni konfigurace
        /// </summary>
        /// <returns></returns>
        protected override BaseAttributes Attributes
        {
            // Hands the base class the attribute store it loads and saves.
            get { return _Attributes; }
        }
        /// <summary>
        /// Static, so one helper value is shared by every DeliveryMethod instance; this class only
        /// stores and returns it.
        /// </summary>
        private static IDeliveryMethodHelper _DeliveryMethodHelper;

        public static IDeliveryMethodHelper DeliveryMethodHelper
        {
            get { return _DeliveryMethodHelper; }
            set { _DeliveryMethodHelper = value; }
        }
        /// <summary>
        /// vrati instanci jadra bussinessu
        /// </summary>
        /// <returns></returns>
        protected override BaseModule Get_Module()
        {
            return this._BusinessCore.MicroCore.Users.Subjects.Address;
        }
        protected override void SaveAttrs(bool CheckVersion)
        {
            // The text container is saved before the method's own row so that, on insert, its new
            // ID can be written into IDLanguageDependant before base.SaveAttrs stores the row.
            if (this._LanguageDependant != null)
            {
                this._LanguageDependant.Save(CheckVersion);
                // Only a newly inserted method takes over the container's ID; an existing row
                // keeps the key it already has.
                if (_SaveState == EnumSaveState.INSERTED) _Attributes.IDLanguageDependant = _LanguageDependant.IDLanguageDependant;
            }
            base.SaveAttrs(CheckVersion);
            // Dependent collections are saved after the method's own row, each only when its field
            // has been loaded.
            if (_CountryForbiddenDeliveryMethods != null) this._CountryForbiddenDeliveryMethods.SaveCollection(CheckVersion);
            if (_PackingIntervals != null) this._PackingIntervals.SaveCollection(CheckVersion);
            if (_PostageIntervals != null) this._PostageIntervals.SaveCollection(CheckVersion);
            if (_PaymentDeliveryCombos != null) this._PaymentDeliveryCombos.SaveCollection(CheckVersion);
            if (_DeliveryMethodMerchantAttrs != null) this._DeliveryMethodMerchantAttrs.SaveCollection(CheckVersion);
        }
        protected override EnumSaveState GetPropertiesState()
        {
            /*Zjisti stav podobjektu. Je-li nektery podobjekt zmenen, vraci se UPDATED.*/
            EnumSaveState ret = base.GetPropertiesState();
            // Each sub-object is folded in: any state other than UNCHANGED forces UPDATED,
            // otherwise the previous result is kept, so a base state of UNCHANGED plus one edited
            // interval collection yields UPDATED.
            ret = WriteSinglePropertyToSaveInfos(_LanguageDependant, "LanguageDependant") == EnumSaveState.UNCHANGED ? ret : EnumSaveState.UPDATED;
            ret = WriteCollectionToSaveInfos(_CountryForbiddenDeliveryMethods, "CountryForbiddenDeliveryMethods") == EnumSaveState.UNCHANGED ? ret : EnumSaveState.UPDATED;
            ret = WriteCollectionToSaveInfos(_PackingIntervals, "PackingIntervals") == EnumSaveState.UNCHANGED ? ret : EnumSaveState.UPDATED;
            ret = WriteCollectionToSaveInfos(_PostageIntervals, "PostageIntervals") == EnumSaveState.UNCHANGED ? ret : EnumSaveState.UPDATED;
            ret = WriteCollectionToSaveInfos(_PaymentDeliveryCombos, "PaymentDeliveryCombos") == EnumSaveState.UNCHANGED ? ret : EnumSaveState.UPDATED;
            ret = WriteCollectionToSaveInfos(_DeliveryMethodMerchantAttrs, "DeliveryMethodMerchantAttrs") == EnumSaveState.UNCHANGED ? ret : EnumSaveState.UPDATED;
            return ret;
        }
        #endregion
        #region Text casti objektu
        [ExchangeAttrs(true, "PaymentMethod", "LanguageDependant")]
        public LanguageAttrsCollection LanguageAttrs
        {
            get
            {
                // Reading this property resolves LanguageDependant if needed and returns its texts
                // for all languages.
                return (LanguageAttrsCollection)this.LanguageDependant.LanguageAttrs;
            }
        }
        /// <summary>
        /// vrati objekt textu., které jsou zobrazovány jen v aktivním jazyce
        /// </summary>
        /// <returns></returns>
        public LanguageAttrs SelectedLangAttrs
        {
            // Depends on LanguageDependant to decide which language is the selected one.
            get { return this.LanguageDependant.SelectedLangAttrs; }
        }
        public string Name
        {
            get
            {
                // Falls back from the selected language to the default language, and returns null
                // when neither has a text object.
                if (SelectedLangAttrs != null) return SelectedLangAttrs.Name;
                else if (DefaultLangAttrs != null) return DefaultLangAttrs.Name;
                else return null;
            }
            set
            {
                // If no text object is selected, one for the active language is added first, then
                // the value is written through SelectedLangAttrs.
                if (SelectedLangAttrs == null) AddLanguageAttrs(_BusinessCore.ActiveLanguage);
                SelectedLangAttrs.Name = value;
            }
        }
        public string Description
        {
            get
            {
                if (SelectedLangAttrs != null) return SelectedLangAttrs.Description;
                else if (DefaultLangAttrs != null) return DefaultLangAttrs.Description; 
                else return null;
            }
            set
            {
                // Same add-then-write path as the Name setter.
                if (SelectedLangAttrs == null) AddLanguageAttrs(_BusinessCore.ActiveLanguage);
                SelectedLangAttrs.Description = value;
            }
        }
        #region Metody pro manipulaci s kolekci
        /// <summary>
        /// prida jazykovou verzi metody.. 
        /// </summary>
        /// <param name="Language">jazyk</param>
        /// <returns></returns>
        public LanguageAttrs AddLanguageAttrs(Language Language)
        {
            // Returns the existing text object for that language, so each language appears at most
            // once in the collection.
            for (int i = 0; i < this.LanguageAttrs.Count; i++)
            {
                if (LanguageAttrs[i].IDLanguage == Language.IDLanguage) return LanguageAttrs[i];
            }
            // The new text object belongs to this method's LanguageDependant and is stored when
            // SaveAttrs saves that container.
            LanguageAttrs attrs = new LanguageAttrs(this._BusinessCore, this.LanguageDependant, Language, true);
            this.LanguageAttrs.Add(attrs);
            return attrs;
        }
        /// <summary>
        /// Prida zemi, do ktere nabizime zakaz doruceni
        /// </summary>
        /// <param name="Country">Zeme</param>
        /// <returns>Zemi, do ktere nenabizime zakaz doruceni</returns>
        /// 
        public CountryForbiddenDeliveryMethod AddForbiddenCountry(Country Country)
        {
            // Returns the existing entry when Country.Compare matches, so repeated calls never
            // duplicate a forbidden country.
            for (int i = 0; i < this.CountryForbiddenDeliveryMethods.Count; i++)
            {
                if (Country.Compare(CountryForbiddenDeliveryMethods[i].Country)) return CountryForbiddenDeliveryMethods[i];
            }
            CountryForbiddenDeliveryMethod attrs = new CountryForbiddenDeliveryMethod(this._BusinessCore, Country, this,true);
            CountryForbiddenDeliveryMethods.Add(attrs);
            return attrs;
        }
        /// <summary>
        /// Odebere zemi.
        /// </summary>
        /// <param name="Country"></param>
        public void RemoveForbiddenCountry(Country Country)
        {
            // Removes the first entry whose country matches and returns at once.
            for (int i = 0; i < this.CountryForbiddenDeliveryMethods.Count; i++)
            {
                if (Country.Compare(CountryForbiddenDeliveryMethods[i].Country))
                {
                    this.CountryForbiddenDeliveryMethods.Remove(i); return;
                }
            }
            AddForbiddenCountry(Country);
            this.CountryForbiddenDeliveryMethods.SaveCollection();
            for (int i = 0; i < this.CountryForbiddenDeliveryMethods.Count; i++)
            {
                if (Country.Compare(CountryForbiddenDeliveryMethods[i].Country))
                {
                    this.CountryForbiddenDeliveryMethods.Remove(i);
                    return;
                }
            }
            throw new EdbItmNotExists();
        }
        /// <summary>
        /// Prida objednavku ke spolecnemu zpusobu platby a dopravy
        /// </summary>
        /// <param name="Payment">Objednavka platby</param>
        /// <returns></returns>
        public PaymentDeliveryCombo AddPaymentMethod(PaymentMethod Payment)
        {
            // Returns the existing combo when Payment.Compare matches, so each payment method is
            // linked at most once.
            for (int i = 0; i < this.PaymentDeliveryCombos.Count; i++)
            {
                if (Payment.Compare(PaymentDeliveryCombos[i].PaymentMethod)) return PaymentDeliveryCombos[i];
            }
            PaymentDeliveryCombo attrs = new PaymentDeliveryCombo(this._BusinessCore, Payment, this, true);
            PaymentDeliveryCombos.Add(attrs);
            return attrs;
        }
        /// <summary>
        /// Odebere zpusob Platby
        /// </summary>
        /// <param name="Payment"></param>
        public void RemovePaymentMethod(PaymentMethod Payment)
        {
            // Removes the first matching combo and returns; when none matches, EdbItmNotExists is
            // thrown.
            for (int i = 0; i < this.PaymentDeliveryCombos.Count; i++)
            {
                if (Payment.Compare(PaymentDeliveryCombos[i].PaymentMethod))
                {
                    this.PaymentDeliveryCombos.Remove(i); return;
                }
            }
            throw new EdbItmNotExists();
        }
        public LanguageAttrs GetLanguageAttrs(int IDLanguage)
        {
            // Single-slot cache keyed by language ID: asking for the same ID twice reuses the
            // stored object, including a null result, and asking for another ID replaces the slot.
            if (this._LangID == IDLanguage) return this._LanguageAttrs;
            else
            {
                this._LanguageAttrs = this.LanguageDependant.GetLanguageAttrs(IDLanguage);
                this._LangID = IDLanguage;
                return this._LanguageAttrs;
            }
        }
        public override void PrefillValues()
        {
            // Prepares a text object for the active language on a new method; without an active
            // language nothing is added.
            if (_BusinessCore.ActiveLanguage != null)
                this.AddLanguageAttrs(this._BusinessCore.ActiveLanguage);
        }
        public bool IsPaymentEnabled(PaymentMethod payment)
        {
            bool ret = false;
            // Only the first combo whose payment method key equals the given ID decides the
            // answer; a match with usage disabled stops the loop and returns false, and no match
            // returns false.
            for (int i = 0; i < this.PaymentDeliveryCombos.Count; i++)
            {
                if (PaymentDeliveryCombos[i].PaymentMethod.PrimaryKey == payment.IDPaymentMethod)
                {
                    if (PaymentDeliveryCombos[i].PaymentMethod.UsageEnabled) ret = true;
                    break;
                }
            }
            return ret;
        }

        public bool IsEnabledForAccountType(EnumAccountType type)
        {
            // Every bit of the requested type must be set in AccountType: with AccountType 3 and a
            // type of 2, 3 & 2 = 2 gives true; with AccountType 4 it gives 0 and false unless
            // AccountType is 0.
            return ((short)type & this.AccountType) == (short)type || this.AccountType == 0;
        }

        #endregion
        #endregion
        #region Defaultni pole
         public string DefaultNameDE
        {
            // The DefaultName properties forward to LanguageDependant and resolve it on first use.
            get { return LanguageDependant.DefaultNameDE; }
            set { LanguageDependant.DefaultNameDE = value; }
        }
         public string DefaultNameEN
        {
            get { return LanguageDependant.DefaultNameEN; }
            set { LanguageDependant.DefaultNameEN = value; }
        }
         public string DefaultNameCS
        {
            get { return LanguageDependant.DefaultNameCS; }
            set { LanguageDependant.DefaultNameCS = value; }
        }
         public string DefaultNameSK
        {
            get { return LanguageDependant.DefaultNameSK; }
            set { LanguageDependant.DefaultNameSK = value; }
        }
         public LanguageAttrs DefaultLangAttrs
        {
            get
            {
                // Loads on first read for the default language; a failed load leaves null and the
                // next read tries again.
                if (this._DefaultLangAttrs == null) SetDefLangAttrs(_BusinessCore.GetDefaultLanguage());
                return this._DefaultLangAttrs;
            }
        }
        private void SetDefLangAttrs(Language language)
        {
            // Without a default language the method throws EActiveLanguageNotSet instead of
            // loading anything.
            if (_BusinessCore.GetDefaultLanguage() != null)
            {
                // Reloads only when nothing is cached or the cached texts belong to another
                // language.
                if (this._DefaultLangAttrs == null || _DefaultLangAttrs.IDLanguage != language.IDLanguage)
                {
                    string PropName = this.GetThisPropertyName();
                    // Builds the data path for the default texts: an empty own path gives
                    // "DefaultLanguageAttrs", a path "X" gives "X.DefaultLanguageAttrs".
                    PropName = PropName == string.Empty ? "DefaultLanguageAttrs" : PropName + ".DefaultLanguageAttrs";
                    // Texts already present in the loaded object data are read from there;
                    // otherwise they are loaded through LanguageDependant.
                    if (this.IsExistsPropertyObjectData(PropName))
                    {
                        try
                        {
                            this._DefaultLangAttrs = new LanguageAttrs(this._BusinessCore, this._ObjectData, PropName);
                        }
                        catch (EPrimaryKeyIsNull)
                        {
                            // A missing primary key in the preloaded data leaves the default texts
                            // null.
                            this._DefaultLangAttrs = null;
                        }
                    }
                    else
                    {
                        try
                        {
                            this._DefaultLangAttrs = new LanguageAttrs(this._BusinessCore, this.LanguageDependant, language, false);
                        }
                        catch (EObjectNotInserted)
                        {
                            // An uninserted or missing text row also leaves null, so Name and
                            // Description fall through to null.
                            this._DefaultLangAttrs = null;
                        }
                        catch (EdbItmNotExists)
                        {
                            _DefaultLangAttrs = null;
                        }
                    }
                }
            }
            else throw new EActiveLanguageNotSet();
        }
        public override void CopyLangTexts(Language lang)
        {
            // Copying and checking language texts are delegated to the text container.
            LanguageDependant.CopyLangTexts(lang);
        }
        public override bool ExistLangTexts(Language lang)
        {
            return LanguageDependant.ExistLangTexts(lang);
        }
        #endregion
        #region newVlastnosti
        #region fce pro zjiseni stavu
        /// <summary>
        /// Vrati stav pouzivani zpusobu platby
        /// </summary>
        /// <returns></returns>
        public EnumDeliveryMethodUsing GetMethodState()
        {
            // Disabled usage wins over every other check.
            if (!UsageEnabled) return EnumDeliveryMethodUsing.Disabled;
            else
            {
                CountryCollection countries = this._BusinessCore.GetEnabledCountries();
                bool sup = false;
                // One enabled country that is not in the forbidden list is enough; an empty list
                // of enabled countries leaves sup false and reports ForbiddenForAllCounttry.
                for (int i = 0; i < countries.Count; i++)
                {
                    if (this.CountryForbiddenDeliveryMethods.FindByCountryID(countries[i].IDCountry) == -1)
                    {
                        sup = true;
                        break;
                    }
                }
                if (!sup) return EnumDeliveryMethodUsing.ForbiddenForAllCounttry;
                else
                {
                    sup = false;
                    // One combo whose payment method has usage enabled is enough; with no combos
                    // at all the result is PaymentsNotSuported.
                    for (int i = 0; i < this.PaymentDeliveryCombos.Count; i++)
                    {
                        sup = false;
                        if (PaymentDeliveryCombos[i].PaymentMethod.UsageEnabled)
                        {
                            sup = true;
                            break;
                        }
                    }
                    if (!sup) return EnumDeliveryMethodUsing.PaymentsNotSuported;
                    else return EnumDeliveryMethodUsing.Enabled;
                }
            }
        }
        /// <summary>
        /// Vzpocte cenu dopravy s ohledem na rozsahy dopravy 
        /// </summary>
        /// <param name="Weight">Vaha</param>
        /// <param name="Price">Cena</param>
        /// <param name="PriceWithVat">Cena s DPH</param>
        /// <returns></returns>
        public CalcPrice GetPostagePrice(double Weight, double Price, double PriceWithVat, double PackingCount)
        {
            // The shop's Floor setting is passed to each interval lookup and parcel calculation
            // below.
            bool floor = this._BusinessCore.DeliverySettings.Floor;
            // Rounding level for postage, used at the end to round the result.
            PriceCalculationLevel plevel = (PriceCalculationLevel)(this._BusinessCore.PriceModule.PriceCalculationLevels.FindByPrimaryKey((int)EnumCalculationLevel.POSTAGE));

            // When the active VAT country has no rate for IDPostageVATRate, a new CountryVATRate
            // for that country stands in so the prices below still have a VAT context.
            CountryVATRate crate = this._BusinessCore.PriceModule.ActiveVatCountry.CountryVATRates.FindValueByVATRate(this.IDPostageVATRate);
            if (crate == null) crate = new CountryVATRate(_BusinessCore, _BusinessCore.PriceModule.ActiveVatCountry);

            CalcPrice lumpPrice = new CalcPrice(this._BusinessCore, this._BusinessCore.PriceModule.ActiveCurrency, crate);
            // With zero items the price is zero and no interval is consulted, even under
            // AlwaysUsePostageLumpPrice.
            if (PackingCount == 0)
            {
                lumpPrice.Value = 0;
                lumpPrice.ValueWithVat = 0;
                return lumpPrice;
            }
            CalcPrice tmpPrice = new CalcPrice(this._BusinessCore, this._BusinessCore.PriceModule.ActiveCurrency, crate);
            tmpPrice.Value = Price;
            tmpPrice.ValueWithVat = PriceWithVat;
            tmpPrice.ExchangeCurrency(this._BusinessCore.PriceModule.DefaultCurrency);
            PostageInterval interval = null;
            // Lump mode takes the first interval; an empty list chooses none, and lumpPrice then
            // goes through conversion and rounding without any amount added.
            if (this.AlwaysUsePostageLumpPrice)
            {
                if (this.PostageIntervals.Count > 0) interval = this.PostageIntervals[0];
            }
            else
            {
                // Picks the interval that contains the chosen measure; for example, with
                // PostageIntervalsBy set to WEIGHT and intervals [0,5] and [5,20], a 7 kg order
                // uses the second one.
                switch (this.PostageIntervalsBy)
                {
                    case 0: //hodnotou poctu polozek
                        interval = this.PostageIntervals.FindPostageInterval(PackingCount, floor); break;
                    case (int)EnumDeliveryInterval.PRICE: //hodnotou ceny bez DPH
                        interval = this.PostageIntervals.FindPostageInterval(Price, floor); break;
                    case (int)EnumDeliveryInterval.PRICEWITHVAT: //Hodnotou Celkove ceny s DPH
                        interval = this.PostageIntervals.FindPostageInterval(PriceWithVat, floor); break;
                    case (int)EnumDeliveryInterval.WEIGHT: //Hodnotou vahy
                        interval = this.PostageIntervals.FindPostageInterval(Weight, floor); break;
                    default: //hodnotou ceny bez DPH
                        interval = this.PostageIntervals.FindPostageInterval(Price, floor); break;
                }
            }
            if (interval != null)
            {
                // An interval without weight sub-intervals contributes its lump price for the VAT
                // rate's country.
                if (interval.WeightIntervals.Count == 0)
                {
                    tmpPrice = interval.GetLumpPrice(crate, crate.Country);
                    lumpPrice.Add(tmpPrice);
                }
                else
                {
                    // With weight sub-intervals, the parcel price is calculated for the given
                    // weight; a null result, or both values equal to int.MinValue, counts as no
                    // price found.
                    tmpPrice = interval.CalcPriceForParcel(Weight, crate, crate.Country, floor);
                    if (tmpPrice == null ||(tmpPrice.Value == int.MinValue && tmpPrice.ValueWithVat == int.MinValue))
                    {
                        // Fallback: the interval's own per-country prices in the default currency;
                        // if both are still int.MinValue, ValueWithVat is set to 0.
                        tmpPrice = new CalcPrice(this._BusinessCore, this._BusinessCore.PriceModule.DefaultCurrency, crate);
                        tmpPrice.Value = interval.GetPriceForCountry(crate.IDCountry);
                        tmpPrice.ValueWithVat = interval.GetPriceWithVatForCountry(crate.IDCountry);
                        if (tmpPrice.Value == int.MinValue && tmpPrice.ValueWithVat == int.MinValue) tmpPrice.ValueWithVat = 0;
                        lumpPrice.Add(tmpPrice);
                    }
                    else lumpPrice.Add(tmpPrice);
                }
            }
            // The total is converted to the active currency, its values are recomputed for the VAT
            // rate, and it is rounded at the postage level.
            lumpPrice.ExchangeCurrency(this._BusinessCore.PriceModule.ActiveCurrency);
            lumpPrice.CalculatePricesForVat(crate);
            lumpPrice.RoundPrice(this._BusinessCore.PriceModule.RoundType, plevel);
            return lumpPrice;
        }
        /// <summary>
        /// Vrati minimalni cenu u nizsi je doprava zdarma
        /// </summary>
        public double MinOrderPriceForFreePostage
        {
            get
            {
                // Computes once per instance; int.MinValue means no interval gives free postage.
                if (!this._MinPostageFreePriceCalculated) CalculateMinFreePrice();
                if (this._MinPostageFreePrice == null) return int.MinValue; else return this._MinPostageFreePrice.Value;
            }
        }
        /// <summary>
        /// Vrati minimalni cenu u nizsi je doprava zdarma
        /// </summary>
        public double MinOrderPriceWithVatForFreePostage
        {
            get
            {
                // Same cached calculation as MinOrderPriceForFreePostage, returning the value with
                // VAT.
                if (!this._MinPostageFreePriceCalculated) CalculateMinFreePrice();
                if (this._MinPostageFreePrice == null) return int.MinValue; else return this._MinPostageFreePrice.ValueWithVat;
            }
        }
        /// <summary>
        /// Vypocte minimalni cenu objednavky, od ktere je doprava zdarma
        /// </summary>
        private void CalculateMinFreePrice()
        {
            PostageInterval interval = null;
            PriceCalculationLevel plevel = (PriceCalculationLevel)(this._BusinessCore.PriceModule.PriceCalculationLevels.FindByPrimaryKey((int)EnumCalculationLevel.POSTAGE));
                        
            CalcPrice LumpPrice;
            CountryVATRate crate = this._BusinessCore.PriceModule.ActiveVatCountry.CountryVATRates.FindValueByVATRate(this.IDPostageVATRate);
            if (crate == null) crate = new CountryVATRate(_BusinessCore, _BusinessCore.PriceModule.ActiveVatCountry);
            // Reset before calculating, so a mode that finds no free interval leaves null.
            this._MinPostageFreePrice = null;
            // In lump mode postage is free only when the first interval's lump price is zero in
            // both values, and then the threshold is 0.
            if (AlwaysUsePostageLumpPrice)
            {
                if (PostageIntervals.Count > 0)
                {
                    interval = PostageIntervals[0];
                    LumpPrice = interval.GetLumpPrice(crate, _BusinessCore.PriceModule.ActiveVatCountry);
                    LumpPrice.ExchangeCurrency(this._BusinessCore.PriceModule.ActiveCurrency);
                    LumpPrice.CalculatePricesForVat(crate);
                    if (LumpPrice.Value == 0 && LumpPrice.ValueWithVat == 0)
                    {
                        _MinPostageFreePrice = new CalcPrice(_BusinessCore, _BusinessCore.PriceModule.DefaultCurrency, crate);
                        _MinPostageFreePrice.Value = 0;
                        _MinPostageFreePrice.ValueWithVat = 0;
                    }
                }
            }
            else
            {
                // Only price-based modes produce a threshold; item-count, weight and any other
                // mode leave the result null.
                switch (PostageIntervalsBy)
                {
                    case (int)EnumDeliveryInterval.PRICE:
                    case (int)EnumDeliveryInterval.PRICEWITHVAT:
                        // Intervals are scanned in list order and the first one whose price is
                        // zero in both values sets the threshold; the break inside leaves the
                        // loop.
                        for (int i = 0; i < PostageIntervals.Count; i++)
                        {
                            interval = PostageIntervals[i];
                            if (PostageIntervals[i].WeightIntervals.Count == 0)
                            {
                                //Interval bez vah postage cost/price
                                LumpPrice = interval.GetLumpPrice(crate, _BusinessCore.PriceModule.ActiveVatCountry);
                                LumpPrice.ExchangeCurrency(this._BusinessCore.PriceModule.ActiveCurrency);
                                LumpPrice.CalculatePricesForVat(crate);
                                if (LumpPrice.Value == 0 && LumpPrice.ValueWithVat == 0)
                                {
                                    _MinPostageFreePrice = new CalcPrice(_BusinessCore, _BusinessCore.PriceModule.DefaultCurrency, crate);
                                    // The interval's Minimum goes into Value when
                                    // PostageIntervalsBy equals 2 and into ValueWithVat otherwise;
                                    // for example, a zero-price interval starting at 1000 yields a
                                    // threshold of 1000.
                                    if (PostageIntervalsBy == 2)
                                        _MinPostageFreePrice.Value = interval.Minimum;
                                    else
                                        _MinPostageFreePrice.ValueWithVat = interval.Minimum;
                                    break;
                                }
                            }
                            else
                            {
                                // With weight sub-intervals, only the first weight interval's
                                // price decides whether this price interval is free.
                                LumpPrice = interval.CalcPriceForFirstWeightInterval(crate, _BusinessCore.PriceModule.ActiveVatCountry);
                                if (LumpPrice.Value == 0 && LumpPrice.ValueWithVat == 0)
                                {
                                    _MinPostageFreePrice = new CalcPrice(_BusinessCore, _BusinessCore.PriceModule.DefaultCurrency, crate);
                                    if (PostageIntervalsBy == 2)
                                        _MinPostageFreePrice.Value = interval.Minimum;
                                    else
                                        _MinPostageFreePrice.ValueWithVat = interval.Minimum;
                                    break;
                                }
                            }
                        }
                        break;
                }
            }
            if (_MinPostageFreePrice != null)
            {
                // The threshold is converted to the active currency, given VAT values for the
                // rate, and rounded at the postage level.
                _MinPostageFreePrice.ExchangeCurrency(this._BusinessCore.PriceModule.ActiveCurrency);
                _MinPostageFreePrice.CalculatePricesForVat(crate);
                _MinPostageFreePrice.RoundPrice(this._BusinessCore.PriceModule.RoundType, plevel);
            }
            // Set after every run, including one that found nothing; nothing in this class clears
            // it.
            _MinPostageFreePriceCalculated = true;
        }
        #endregion

        public string GetDeliveryRestrictions()
        {
            // Read from the database once per instance; the method ID keys the query.
            if (_DeliveryRestrictions == null)
            {
                // A method without a positive ID runs no query and returns null, which is not
                // cached, so a later call after saving will query.
                if (IDDeliveryMethod > 0)
                {
                    string sql = "select strValue from DeliveryMethodMerchantAttrs  WHERE strName='Restrictions' and intIDDeliveryMethod=@IDDeliveryMethod";
                    object val = this._BusinessCore.DBEngineMod.ExecuteScalar(CommandType.Text, sql, new SqlParameter[] { new SqlParameter("@IDDeliveryMethod", IDDeliveryMethod) });
                    if (val != null && val != DBNull.Value)
                        _DeliveryRestrictions = val.ToString();
                    // A missing or NULL row is cached as an empty string, so it is not queried
                    // again.
                    if(_DeliveryRestrictions == null) _DeliveryRestrictions = string.Empty;
                }   
            }
            return _DeliveryRestrictions;
        }

        public string GetTrackingUrl()
        {
            if (_TrackingUrl == null)
            {
                // Same pattern as GetDeliveryRestrictions, for the TrackingUrl row.
                if (IDDeliveryMethod > 0)
                {
                    string sql = "select strValue from DeliveryMethodMerchantAttrs  WHERE strName='TrackingUrl' and intIDDeliveryMethod=@IDDeliveryMethod";
                    object val = this._BusinessCore.DBEngineMod.ExecuteScalar(CommandType.Text, sql, new SqlParameter[] { new SqlParameter("@IDDeliveryMethod", IDDeliveryMethod) });
                    if (val != null && val != DBNull.Value)
                        _TrackingUrl = val.ToString();
                    if(_TrackingUrl == null) _TrackingUrl = string.Empty;
                }   
            }
            return _TrackingUrl;
        }

        /// <summary>
        /// Nazev z Merchant nastaveni pro Heurek. Pokud neni, vraci default nebo prazdny retezec.
        /// </summary>
        /// <returns></returns>
        public string GetHeurekaCartDescription(string defValue)
        {
            // The first call with a positive ID fixes the result: when the row is missing,
            // defValue is cached, and later calls return it whatever default they pass.
            if (_HeurekaCartDescription == null)
            {
                if (IDDeliveryMethod > 0)
                {
                    string sql = "select strValue from DeliveryMethodMerchantAttrs  WHERE strName='HeurekaCartDescription' and intIDDeliveryMethod=@IDDeliveryMethod";
                    object val = this._BusinessCore.DBEngineMod.ExecuteScalar(CommandType.Text, sql, new SqlParameter[] { new SqlParameter("@IDDeliveryMethod", IDDeliveryMethod) });
                    if (val != null && val != DBNull.Value)
                        _HeurekaCartDescription = val.ToString();
                    if (_HeurekaCartDescription == null) 
                        _HeurekaCartDescription = defValue;
                }                
            }
            return _HeurekaCartDescription;
        }

        /// <summary>
        /// Nazev z Merchant nastaveni pro Heurek. Pokud neni, vraci prazdny retezec.
        /// </summary>
        /// <returns></returns>
        public string GetHeurekaCartName()
        {
            if (_HeurekaCartName == null)
            {
                // Same lookup-and-cache pattern for the HeurekaCartName row, with an empty string
                // when missing.
                if (IDDeliveryMethod > 0)
                {
                    string sql = "select strValue from DeliveryMethodMerchantAttrs  WHERE strName='HeurekaCartName' and intIDDeliveryMethod=@IDDeliveryMethod";
                    object val = this._BusinessCore.DBEngineMod.ExecuteScalar(CommandType.Text, sql, new SqlParameter[] { new SqlParameter("@IDDeliveryMethod", IDDeliveryMethod) });
                    if (val != null && val != DBNull.Value)
                        _HeurekaCartName = val.ToString();
                    if (_HeurekaCartName == null) 
                        _HeurekaCartName = string.Empty;
                }
            }
            return _HeurekaCartName;
        }
        #endregion

        /// <summary>
        /// Atributy specificke pro jednotlive poskytovatele dopravy (mozne pouze pro aplikaci)
        /// </summary>        
        public DeliveryMethodForcedAttrsCollection DeliveryMethodForcedAttrs
        {
            get
            {
                // Created on first read and bound to this method; SaveAttrs does not save this
                // collection.
                if (_DeliveryMethodForcedAttrs == null)
                    _DeliveryMethodForcedAttrs = new DeliveryMethodForcedAttrsCollection(_BusinessCore, "DeliveryMethodForcedAttrs", this);
                return _DeliveryMethodForcedAttrs;
            }
        }

        /// <summary>
        /// Atributy nastavene merchantem ve svem administracnim rozhrani
        /// </summary>
        [ExchangeAttrs(true, "DeliveryMethod")]
        public DeliveryMethodMerchantAttrsCollection DeliveryMethodMerchantAttrs
        {
            get
            {
                // Created on first read; saved by SaveAttrs and also read by AllDeliveryAttrs.
                if (_DeliveryMethodMerchantAttrs == null)
                    _DeliveryMethodMerchantAttrs = new DeliveryMethodMerchantAttrsCollection(_BusinessCore, "DeliveryMethodMerchantAttrs", this);
                return _DeliveryMethodMerchantAttrs;
            }
        }

        /// <summary>
        /// Metoda pro zjisteni atributu zasilkove spolecnosti cilenych primo na jednotlive objednavky
        /// </summary>
        /// <param name="DeliveryAttrs"></param>
        internal void ReadDeliveryAttrs(ref Dictionary<string, string> DeliveryAttrs)
        {             
        }

        /// <summary>
        /// Atributy dopravce. Jsou to takove fce, kde se co chvili meni vstupni hodnoty
        /// takze je dobrer ukladat je co nejaktualnejsi.
        /// </summary>
        public Dictionary<string, string> AllDeliveryAttrs
        {
            get
            {
                if (_AllDeliveryAttrs == null)
                {
                    // Keys are compared ignoring case, so "TrackingUrl" and "trackingurl" are one
                    // entry.
                    _AllDeliveryAttrs = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
                    ReadDeliveryAttrs(ref _AllDeliveryAttrs);

                    // Merchant attributes are written first and forced attributes second, so a
                    // forced attribute overrides a merchant one with the same name: merchant
                    // "X"="1" and forced "x"="2" leave "2".
                    for (int i = 0; i < this.DeliveryMethodMerchantAttrs.Count; i++)
                    {
                        _AllDeliveryAttrs[DeliveryMethodMerchantAttrs[i].Name] = DeliveryMethodMerchantAttrs[i].Value;
                    }
                    for (int i = 0; i < this.DeliveryMethodForcedAttrs.Count; i++)
                    {
                        _AllDeliveryAttrs[DeliveryMethodForcedAttrs[i].Name] = DeliveryMethodForcedAttrs[i].Value;
                    }
                }
                // Built once per instance; later edits to either collection are not reflected in
                // the returned dictionary.
                return _AllDeliveryAttrs;
            }
        }
    }
}
