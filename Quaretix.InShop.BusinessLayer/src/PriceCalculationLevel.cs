/*
 * A price-calculation-level business object with checked accessors, plus its typed collection. The
 * semicolon-separated strExternalModules text is parsed once into plugin types that implement
 * IInshopPaymentPluginInterface, and the result is cached until the text is set again.
 * GetInterfaces turns those types into instances. It reuses an instance of the same exact type
 * from the price module's shared ExtModules list, or creates one and adds it to that list so later
 * calls share it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Modules.InshopPaymentPluginInterface;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Each getter calls CheckAttributes with the property name before reading, and each setter
    /// stores what SetAttrribute returns, as in the other business objects.
    /// </summary>
    public class PriceCalculationLevel : BaseBusinessObject
    {
        public   int IDPriceCalculationLevel { get { return _Attributes.IDPriceCalculationLevel; } }
        public   string EnumName
        {
            get
            {
                CheckAttributes("EnumName");
                return _Attributes.EnumName;
            }
            set { _Attributes.EnumName = SetAttrribute(_Attributes.EnumName, value); }
        }
        public   short DiscountApplyWayOnPrice
        {
            get
            {
                CheckAttributes("DiscountApplyWayOnPrice");
                return _Attributes.DiscountApplyWayOnPrice;
            }
            set { _Attributes.DiscountApplyWayOnPrice = SetAttrribute(_Attributes.DiscountApplyWayOnPrice, value); }
        }
        public   string Description
        {
            get
            {
                CheckAttributes("Description");
                return _Attributes.Description;
            }
            set { _Attributes.Description = SetAttrribute(_Attributes.Description, value); }
        }
        public   short RoundingType
        {
            get
            {
                CheckAttributes("RoundingType");
                return _Attributes.RoundingType;
            }
            set { _Attributes.RoundingType = SetAttrribute(_Attributes.RoundingType, value); }
        }
        public   short DiscountApplicationType
        {
            get
            {
                CheckAttributes("DiscountApplicationType");
                return _Attributes.DiscountApplicationType;
            }
            set { _Attributes.DiscountApplicationType = SetAttrribute(_Attributes.DiscountApplicationType, value); }
        }
        public   string strExternalModules
        {
            get
            {
                CheckAttributes("strExternalModules");
                return _Attributes.strExternalModules;
            }
            // Clears the parsed-type cache first, so the next read of ExternalModules parses the
            // new text.
            set { _ExternalModules = null; _Attributes.strExternalModules = SetAttrribute(_Attributes.strExternalModules, value); }
        }
        /// <summary>
        /// Returns false when the text is empty or no entry resolved to a valid plugin type.
        /// </summary>
        public   bool IsDefinedExternalModule() { return ExternalModules != null && ExternalModules.Length > 0; }
        /// <summary>
        /// Returns null when no module is defined; otherwise returns an array the same length as
        /// ExternalModules, in the same order.
        /// </summary>
        public   IInshopPaymentPluginInterface[] GetInterfaces()
        {
            IInshopPaymentPluginInterface[] result = null;
            IInshopPaymentPluginInterface InterfaceToSet;
            if (IsDefinedExternalModule()) {
                result = new IInshopPaymentPluginInterface[ExternalModules.Length];
                for (int i=0;i<ExternalModules.Length;i++) {
                    // Matching uses the exact runtime type, so an instance of a subclass in
                    // ExtModules is not reused.
                    for (int j = 0; j < _BusinessCore.PriceModule.ExtModules.Count; j++) {
                        if (_BusinessCore.PriceModule.ExtModules[j].GetType()==ExternalModules[i]) {
                            result[i] = _BusinessCore.PriceModule.ExtModules[j];
                            break;
                        }
                    }
                    // No shared instance was found, so one is created through the parameterless
                    // constructor and added to ExtModules for later calls and other levels to
                    // reuse.
                    if (result[i]==null) {
                        result[i] = Activator.CreateInstance(ExternalModules[i]) as IInshopPaymentPluginInterface;
                        _BusinessCore.PriceModule.ExtModules.Add(result[i]);
                    }
                }

            }
            return result;
        }

        private System.Collections.Generic.List<Type> _ExternalModules = null;
        /// <summary>
        /// Parses strExternalModules on first use and caches the list. Each read returns a fresh
        /// array copy, or null when the text is empty.
        /// </summary>
        private Type[] ExternalModules
        {
            get {
                if (_ExternalModules == null && strExternalModules != string.Empty) {
                    // Entries are separated by ';', and empty entries are skipped.
                    string[] es = strExternalModules.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    _ExternalModules = new List<Type>(es.Length);
                    char[] ch = new char[] { '[', ']' };
                    foreach (string fromIS in es) {
                        // Splitting on '[' and ']' must leave exactly two parts: the type name,
                        // then the assembly name. For example, "[Ns.Plugin][PluginAsm]" gives
                        // ["Ns.Plugin", "PluginAsm"]. Any other shape is skipped.
                        string[] pr = fromIS.Split(ch, StringSplitOptions.RemoveEmptyEntries);
                        if (pr.Length == 2) {
                            Assembly asm = Assembly.Load(pr[1]);
                            if (asm != null) {
                                Type tp = asm.GetType(pr[0]);
                                if (tp != null) {
                                    // The interface is matched by its full name with ignoreCase
                                    // true. A type that doesn't implement it is left out, which
                                    // keeps the cast in GetInterfaces from producing null.
                                    Type iface = tp.GetInterface(typeof(IInshopPaymentPluginInterface).ToString(), true);
                                    if (iface != null) {
                                        _ExternalModules.Add(tp);
                                    }
                                }
                            }
                        }
                    }
                }
                return _ExternalModules != null ? _ExternalModules.ToArray() : null;
            }
        }
        public   bool CheckBuyingPrice
        {
            get
            {
                CheckAttributes("CheckBuyingPrice");
                return _Attributes.CheckBuyingPrice;
            }
            set { _Attributes.CheckBuyingPrice = SetAttrribute(_Attributes.CheckBuyingPrice, value); }
        }

        protected override BaseAttributes Attributes { get { return _Attributes; } }
        private   PriceCalculationLevelAttributes _Attributes = new PriceCalculationLevelAttributes();
        public   PriceCalculationLevel(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }
        public   PriceCalculationLevel(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }
        internal PriceCalculationLevel(BusinessCore inBusinessCore) : base(inBusinessCore) { }
    }

    public class PriceCalculationLevelCollection : BasicCollection
    {
        public PriceCalculationLevelCollection(BusinessCore inpBussinessCore, string inpName) : base(inpBussinessCore, inpName) { }
        public PriceCalculationLevelCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner) : base(inpBussinessCore, inpName, Owner) { }
        public PriceCalculationLevelCollection(BasicCollection inParentCollection) : base(inParentCollection) { }

        internal override BaseModule Get_Module()
        {
            return _BusinessCore.MicroCore.Catalogue.Prices.Price;
        }

        public PriceCalculationLevel this[int index] {get { return (PriceCalculationLevel)this.GetObject(index);}}
        /// <summary>
        /// In XmlFeedMode caching is always allowed; otherwise the base rule decides.
        /// </summary>
        public override bool CanBeCached() {
            if (BusinessCore.XmlFeedMode) return true;
            return base.CanBeCached();
        }
}
}
