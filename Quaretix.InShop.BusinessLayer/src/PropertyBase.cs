/*
 * Business object for a property definition, whose ranges, steps, charges and defaults sit in one
 * PropertyBaseAttributes instance that the base class reaches through Attributes. Each getter
 * passes its own property name to CheckAttributes before reading a field. Each setter hands the
 * old and new value to SetAttrribute and stores what it returns. The default text value and the
 * text value collection are resolved lazily and cached in fields. SaveAttrs writes the attributes
 * first and then the collection, if it was ever created.
 */
using System;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Catalogue.Properties;

namespace Quaretix.InShop.BusinessLayer
{
    public class PropertyBase : BaseBusinessObject
    {
        /// <summary>
        /// Backing store for all persisted attributes; it is assigned only here and reached by the
        /// base class through the Attributes override.
        /// </summary>
        private PropertyBaseAttributes _Attributes = new PropertyBaseAttributes();
        /// <summary>
        /// The key is read straight from the attributes, without the CheckAttributes call the other
        /// getters make.
        /// </summary>
        public int IDPropertyBase
        {
            get { return this._Attributes.IDPropertyBase; }
        }

        public Int16 Type
        {
            get
            {
                CheckAttributes("Type");
                return this._Attributes.Type;
            }
            set
            {
                // The current value is passed in with the new one and the field takes whatever
                // SetAttrribute returns; every setter below follows this pattern.
                _Attributes.Type = SetAttrribute<short>(this._Attributes.Type, value);
            }
        }


        public double IntervalStep
        {
            get
            {
                CheckAttributes("IntervalStep");
                return this._Attributes.IntervalStep;
            }
            set { _Attributes.IntervalStep = SetAttrribute<double>(this._Attributes.IntervalStep, value); }
        }


        public double IntervalStepExtraCharge
        {
            get
            {
                CheckAttributes("IntervalStepExtraCharge");
                return this._Attributes.IntervalStepExtraCharge;
            }
            set
            {
                _Attributes.IntervalStepExtraCharge = SetAttrribute<double>(this._Attributes.IntervalStepExtraCharge,
                                                                            value);
            }
        }


        public double InitialCharge
        {
            get
            {
                this.CheckAttributes("InitialCharge");
                return this._Attributes.InitialCharge;
            }
            set { this._Attributes.InitialCharge = SetAttrribute<double>(this._Attributes.InitialCharge, value); }
        }


        public DateTime DateFrom
        {
            get
            {
                this.CheckAttributes("DateFrom");
                return this._Attributes.DateFrom;
            }
            set { this._Attributes.DateFrom = SetAttrribute<DateTime>(this._Attributes.DateFrom, value); }
        }


        public DateTime DateTo
        {
            get
            {
                this.CheckAttributes("DateTo");
                return this._Attributes.DateTo;
            }
            set { this._Attributes.DateTo = SetAttrribute<DateTime>(this._Attributes.DateTo, value); }
        }


        public double DateStep
        {
            get
            {
                this.CheckAttributes("DateStep");
                return this._Attributes.DateStep;
            }
            set { this._Attributes.DateStep = SetAttrribute<double>(this._Attributes.DateStep, value); }
        }


        public double NumberFrom
        {
            get
            {
                this.CheckAttributes("NumberFrom");
                return this._Attributes.NumberFrom;
            }
            set { this._Attributes.NumberFrom = SetAttrribute<double>(this._Attributes.NumberFrom, value); }
        }


        public double NumberTo
        {
            get
            {
                this.CheckAttributes("NumberTo");
                return this._Attributes.NumberTo;
            }
            set { this._Attributes.NumberTo = SetAttrribute<double>(this._Attributes.NumberTo, value); }
        }


        public double NumberStep
        {
            get
            {
                this.CheckAttributes("NumberStep");
                return this._Attributes.NumberStep;
            }
            set { this._Attributes.NumberStep = SetAttrribute<double>(this._Attributes.NumberStep, value); }
        }


        public DateTime DefaultDate
        {
            get
            {
                this.CheckAttributes("DefaultDate");
                return this._Attributes.DefaultDate;
            }
            set { this._Attributes.DefaultDate = SetAttrribute<DateTime>(this._Attributes.DefaultDate, value); }
        }


        public double DefaultNumber
        {
            get
            {
                this.CheckAttributes("DefaultNumber");
                return this._Attributes.DefaultNumber;
            }
            set { this._Attributes.DefaultNumber = SetAttrribute<double>(this._Attributes.DefaultNumber, value); }
        }


        public bool DefaultBool
        {
            get
            {
                this.CheckAttributes("DefaultBool");
                return this._Attributes.DefaultBool;
            }
            set { this._Attributes.DefaultBool = SetAttrribute<bool>(this._Attributes.DefaultBool, value); }
        }

        /// <summary>
        /// No setter here; the ID is changed only through the DefaultPropertyTextValue setter,
        /// which passes this field by reference.
        /// </summary>
        public int IDDefaultPropertyTextValue
        {
            get
            {
                this.CheckAttributes("IDDefaultPropertyTextValue");
                return this._Attributes.IDDefaultPropertyTextValue;
            }
        }


        /// <summary>
        /// Cached object for IDDefaultPropertyTextValue, null until first resolved.
        /// </summary>
        private PropertyTextValue _DefaultPropertyTextValue = null;

        public PropertyTextValue DefaultPropertyTextValue
        {
            get
            {
                // GetPropertyValue receives the cached object and the current ID, and its result
                // is written back to the cache on every read, so the field holds what the last
                // read returned.
                return
                    this._DefaultPropertyTextValue =
                    (PropertyTextValue)
                    this.GetPropertyValue("DefaultPropertyTextValue", this._DefaultPropertyTextValue,
                                          this.IDDefaultPropertyTextValue);
            }
            set
            {
                // SetProperty gets the ID field by ref together with the new ID, int.MinValue when
                // value is null, and the object it returns replaces the cache.
                this._DefaultPropertyTextValue =
                    (PropertyTextValue)
                    this.SetProperty(_DefaultPropertyTextValue, value, ref this._Attributes.IDDefaultPropertyTextValue,
                                     value != null ? value.IDPropertyTextValue : int.MinValue);
            }
        }


        /// <summary>
        /// Created on first access only; SaveAttrs treats null here as nothing to save.
        /// </summary>
        private PropertyTextValueCollection _PropertyTextValueCollection = null;

        public PropertyTextValueCollection PropertyTextValueCollection
        {
            get
            {
                // The field is filled with a PropertyTextValueForPropertyCollection that gets this
                // object as owner and the name PropertyTextValueCollection.
                if (this._PropertyTextValueCollection == null)
                    this._PropertyTextValueCollection = new
                        PropertyTextValueForPropertyCollection(this._BusinessCore,
                                                               "PropertyTextValueCollection", this);
                return this._PropertyTextValueCollection;
            }
        }


        public PropertyBase(BusinessCore inBusinessCore, Int32 PrimaryKey) : base(inBusinessCore, PrimaryKey)
        {
        }

        public PropertyBase(BusinessCore inBusinessCore, ObjectData Data, String Property)
            : base(inBusinessCore, Data, Property)
        {
        }

        internal PropertyBase(BusinessCore inBusinessCore) : base(inBusinessCore)
        {
        }

        protected override BaseAttributes Attributes
        {
            get { return this._Attributes; }
        }

        /// <summary>
        /// Supplies the base class with the MicroCore catalogue module for property bases.
        /// </summary>
        protected override MicroCore.BaseModule Get_Module()
        {
            return this._BusinessCore.MicroCore.Catalogue.Properties.PropertyBase;
        }

        protected override void SaveAttrs(bool CheckVersion)
        {
            // Base attributes are saved before the text values, and the same CheckVersion flag is
            // passed on to the collection.
            base.SaveAttrs(CheckVersion);

            // Save property text values
            if (this._PropertyTextValueCollection != null)
            {
                // Runs only when PropertyTextValueCollection was read at least once; otherwise no
                // collection exists and nothing is saved for it.
                this._PropertyTextValueCollection.SaveCollection(CheckVersion);
            }
        }
    }
}
