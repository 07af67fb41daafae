using System.Collections.Generic;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	#region PostageIntervalAttributes

	/// <summary>
	/// Class for attributes of PostageInterval
	/// </summary>
	public class PostageIntervalAttributes : InShop.MicroCore.BaseAttributes
	{
		/// <summary>
		/// Return primaryKey of object, this attributes are representing
		/// </summary>
		/// <returns>primaryKey of object</returns>
		public override int GetPrimaryKey()
		{
            // IDPostageInterval is the primary key, so SetPrimaryKey and GetPrimaryKey both go
            // through this field.
            return IDPostageInterval;
		}

		/// <summary>
		/// Set primaryKey of object, this attributes are representing
		/// </summary>
		/// <param name='Value'>primaryKey value</param>
		public override void SetPrimaryKey(int Value)
		{
			IDPostageInterval = Value;
		}
	   
		#region attributes of object to be editted

		/// <summary>
        /// IDPostageInterval attribute 
		/// </summary>
        public int IDPostageInterval = int.MinValue;
		/// <summary>
		/// Minimum attribute 
		/// </summary>
		public double Minimum = int.MinValue;
		
		/// <summary>
		/// Maximum attribute 
		/// </summary>
		public double Maximum = int.MinValue;		

		/// <summary>
		/// AlwaysUseLumpPrice attribute 
        /// </summary>
		public bool AlwaysUseLumpPrice = true ;

		/// <summary>
		/// DeliveryMethodId attribute 
		/// </summary>
		public int IDDeliveryMethod = 0;

        /// <summary>
        /// DefaultPrice attribute 
        /// </summary>
        public double DefaultPrice = int.MinValue;

        /// <summary>
        /// DefaultPriceWithVAT attribute 
        /// </summary>
        public double DefaultPriceWithVAT = int.MinValue;
		#endregion //attributes of object to be editted
	}

	#endregion

	#region PostageInterval class
	/// <summary>
	/// PostageInterval object
	/// </summary>
	public class PostageInterval : BaseBusinessObject
	{
        
        #region Attributes
        /// <summary>
        /// Private Attributes for properties
        /// </summary>
        private PostageIntervalAttributes _Attributes = new PostageIntervalAttributes();
		/// <summary>
		/// The cached DeliveryMethod is refreshed from IDDeliveryMethod by the DeliveryMethod
		/// getter.
		/// </summary>
		private DeliveryMethod _DeliveryMethod = null;

		private PostageIntervalLumpPriceToCountryCollection _PostageIntervalLumpPriceToCountries = null;

        private WeightIntervalCollection _WeightIntervals = null;
        #endregion

        #region Constructors
        /// <summary>
		/// Constructor init attributes by PrimaryKey 
		/// </summary>
		/// <param name="inBusinessCore">instance of BusinessCore, default connection</param>
        /// <param name="PrimaryKey">primary key of PostageInterval to be set</param>
		public PostageInterval(BusinessCore inBusinessCore, int PrimaryKey)
			: base(inBusinessCore, PrimaryKey)
		{
		}
		/// <summary>
		/// Contructor inits attributes by Data
		/// </summary>
		/// <param name="inBusinessCore">instance of BusinessCore, default connection</param>
		/// <param name="Data">instance of object data</param>
		/// <param name="Property">property for object</param>
		public PostageInterval(BusinessCore inBusinessCore, ObjectData Data, string Property)
			: base(inBusinessCore, Data, Property)
		{
		}
		internal PostageInterval(BusinessCore inBusinessCore)
			: base(inBusinessCore)
		{
		}
        /// <summary>
        /// Each property is set from the KeyObjects entry with the same index, so KeyObjects must
        /// be at least as long as propertyInfos. SetValue throws if a property has no setter or the
        /// value type does not match.
        /// </summary>
        public PostageInterval(BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, object[] KeyObjects)
            : this(inBusinessCore)
        {
            for (int i = 0; i < propertyInfos.Length; i++)
                propertyInfos[i].SetValue(this, KeyObjects[i], null);

        }
        #endregion

        #region Attributes
        /// <summary>
		/// ID pásma - pole pro primární klíč v db
		/// </summary>
        public int IDPostageInterval
		{
			get
			{
                return _Attributes.IDPostageInterval;
			}
        }

        /// <summary>
        /// Minimum attribute 
        /// </summary>
        [ExchangeAttrs(true)]
        public double Minimum
        {
            get
            {
                CheckAttributes("Minimum");
                return _Attributes.Minimum;
            }
            set
            {
                _Attributes.Minimum = SetAttrribute(_Attributes.Minimum, value);
            }
        }

        /// <summary>
        /// Maximum attribute 
        /// </summary>
        [ExchangeAttrs(true)]
        public double Maximum
        {
            get
            {
                CheckAttributes("Maximum");
                return _Attributes.Maximum;
            }
            set
            {
                _Attributes.Maximum = SetAttrribute(_Attributes.Maximum, value);
            }
        }

        /// <summary>
        /// DefaultPriceWithVat attribute 
        /// </summary>
        [ExchangeAttrs(true)]
        public double DefaultPriceWithVAT
        {
            get
            {
                CheckAttributes("DefaultPriceWithVat");
                return _Attributes.DefaultPriceWithVAT;
            }
            set
            {
                _Attributes.DefaultPriceWithVAT = SetAttrribute(_Attributes.DefaultPriceWithVAT, value);
            }
        }

        /// <summary>
        /// DefaultPrice attribute 
        /// </summary>
        [ExchangeAttrs(true)]
        public double DefaultPrice
        {
            get
            {
                CheckAttributes("DefaultPrice");
                return _Attributes.DefaultPrice;
            }
            set
            {
                _Attributes.DefaultPrice = SetAttrribute(_Attributes.DefaultPrice, value);
            }
        }

        /// <summary>
        /// AlwaysUseLumpPrice attribute 
        /// </summary>
        [ExchangeAttrs(true)]
        public bool AlwaysUseLumpPrice
        {
            get
            {
                CheckAttributes("AlwaysUseLumpPrice");
                return _Attributes.AlwaysUseLumpPrice;
            }
            set
            {
                _Attributes.AlwaysUseLumpPrice = SetAttrribute(_Attributes.AlwaysUseLumpPrice, value);
            }
        }

        /// <summary>
        /// IDDeliveryMethod attribute 
        /// </summary>
        public int IDDeliveryMethod
        {
            get
            {
                CheckAttributes("IDDeliveryMethod");
                return _Attributes.IDDeliveryMethod;
            }
        }
		#endregion //Attributes

		#region Properties
		public DeliveryMethod DeliveryMethod
        {
            get
			{
				return _DeliveryMethod = (DeliveryMethod)GetPropertyValue("DeliveryMethod", _DeliveryMethod, IDDeliveryMethod);

			}
			set
			{
				_DeliveryMethod = (DeliveryMethod)SetProperty(_DeliveryMethod, value, ref _Attributes.IDDeliveryMethod, (value != null ? value.IDDeliveryMethod : int.MinValue ));
			}
        }
		/// <summary>
		/// Ceny pro jednotlivé země
		/// </summary>
		[ExchangeAttrs(true, "PostageInterval")]
		public PostageIntervalLumpPriceToCountryCollection PostageIntervalLumpPriceToCountries
		{
			get
			{
				// The collection is created on first access and bound to this interval as owner.
				if (_PostageIntervalLumpPriceToCountries == null)
					_PostageIntervalLumpPriceToCountries = new PostageIntervalLumpPriceToCountryCollection(_BusinessCore, "PostageIntervalLumpPriceToCountries", this);
				return _PostageIntervalLumpPriceToCountries;
			}
		}

		/// <summary>
		/// PostageIntervalLumpPriceToCountry: kolekce zemi s jejich cenama pro pristluply postovni interval
		/// </summary>
		public PostageIntervalLumpPriceToCountry AddPriceToCountry(Country inCountry)
		{
            // If an entry for the country already exists, it is returned instead of adding a
            // second one, so there is at most one price per country. A null inCountry throws
            // NullReferenceException.
            for (int i = 0; i < PostageIntervalLumpPriceToCountries.Count; i++)
            {
                if (inCountry.Compare(PostageIntervalLumpPriceToCountries[i].Country))
                    return PostageIntervalLumpPriceToCountries[i];
            }

            PostageIntervalLumpPriceToCountry Res = new PostageIntervalLumpPriceToCountry(_BusinessCore, this, inCountry, true);
            PostageIntervalLumpPriceToCountries.Add(Res);

			return Res;
		}

        /// <summary>
		/// PostageIntervalLumpPriceToCountry: odstranění zemi z kolekce zemi s jejich cenama pro aktualni postovni interval
        /// </summary>
        public void RemovePriceToCountry(Country inCountry)
        {
            for (int i = 0; i < PostageIntervalLumpPriceToCountries.Count; i++)
            {
                if (inCountry.Compare(PostageIntervalLumpPriceToCountries[i].Country))
                {
                    PostageIntervalLumpPriceToCountries.Remove(i);
                    return;
                }
            }
            // Removing a country that has no entry throws instead of doing nothing.
            throw new Misc.Exceptions.EdbItmNotExists();
        }
        
		/// <summary>
		/// kolekce vah postovniho intervalu
		/// </summary>
		[ ExchangeAttrs( true, "PostageInterval" ) ]
		public WeightIntervalCollection WeightIntervals
		{
			get
			{	if (_WeightIntervals == null)
					_WeightIntervals = new WeightIntervalCollection(_BusinessCore, "WeightIntervals", this);				
				return _WeightIntervals;
			}
        }
        /// <summary>
        /// vytvori a vrati instanci WeightInterval
        /// </summary>
        /// <returns></returns>
        public WeightInterval CreateWeightInterval()
        {
            WeightInterval Res = new InShop.BusinessLayer.WeightInterval(_BusinessCore);
            // The new interval is linked to this postage interval but not added to
            // WeightIntervals.
            Res.PostageInterval = this;
            return Res;
        }

        /// <summary>
        /// vytvori a prida do kolekce WeightInterval daneho postovniho intervalu novy objekt
        /// </summary>
        /// <returns>vrati objekt novy vahovy interval</returns>
        public WeightInterval AddNewWeightInterval(double minValue, double maxValue)
        {
            // Equal bounds are allowed, so a single-point interval such as 5 to 5 is valid.
            if (minValue > maxValue)
                throw new Quaretix.InShop.Misc.Exceptions.EInValidIntervalValues();
            WeightInterval pr;
            for (int i = 0; i < WeightIntervals.Count; i++)
            {
                pr = WeightIntervals[i];
                // A new range is accepted only if every existing interval lies wholly below
                // minValue or wholly above maxValue. Touching bounds count as an overlap: with 0
                // to 5 existing, 5 to 10 is rejected and 5.01 to 10 is accepted.
                if (!(pr.Minimum < minValue && pr.Maximum < minValue) &&
                    !(pr.Minimum > maxValue && pr.Maximum > maxValue))
                    throw new Quaretix.InShop.Misc.Exceptions.EInValidIntervalValues();
            }
            pr = new InShop.BusinessLayer.WeightInterval(_BusinessCore);
            pr.Minimum = minValue;
            pr.Maximum = maxValue;
            pr.PostageInterval = this;

            WeightIntervals.Add(pr);
            return pr;
        }

		/// <summary>
		/// pridani vahoveho intervalu. pri pridani se kontroluje, jestli nove pridavany vahovy interval nepreklada na nejaky stejny nebo nepreklada zadyprovedena pridani vahoveho intervalu
		/// </summary>
        public void AddNewWeightInterval(WeightInterval weightInterval)
        {
			// Same range and overlap rules as the overload that takes the bounds.
			if (weightInterval.Minimum > weightInterval.Maximum)
                throw new Quaretix.InShop.Misc.Exceptions.EInValidIntervalValues();
            WeightInterval pr;
			for (int i = 0; i < WeightIntervals.Count; i++)
            {
                pr = WeightIntervals[i];
                if (!(pr.Minimum < weightInterval.Minimum && pr.Maximum < weightInterval.Minimum) &&
                    !(pr.Minimum > weightInterval.Maximum && pr.Maximum > weightInterval.Maximum))
                    throw new Quaretix.InShop.Misc.Exceptions.EInValidIntervalValues();
            }            
            // The object is added as given; its PostageInterval is not set here.
            WeightIntervals.Add(weightInterval);            
        }

        /// <summary>
        /// Vytvoří a přidá nový vahový interval do kolekce postovniho intervalu
        /// </summary>
        /// <returns>Vrátí objekt nový vahový interval</returns>
        public WeightInterval AddNewWeightInterval()
        {
            // No range or overlap check is made, and the bounds stay at their defaults.
            WeightInterval Res = new InShop.BusinessLayer.WeightInterval(_BusinessCore);
            Res.PostageInterval = this;
			WeightIntervals.Add(Res);
            return Res;
        }

		/// <summary>
		/// This is a single-entry cache of the last country asked for and its two prices.
		/// </summary>
		private int _IDSelectedCountry = int.MinValue;
		private double _LumpPriceForCountry = int.MinValue;
		private double _LumpPriceForCountryWithVAT = int.MinValue;
		private void AssignPricesForCountry(int IDCountry)
		{
			bool Founded = false;
			for (int i = 0; i < PostageIntervalLumpPriceToCountries.Count; i++)
			{
				// Countries are matched by IDCountry. When no country entry exists, DefaultPrice
				// and DefaultPriceWithVAT are used.
				if (PostageIntervalLumpPriceToCountries[i].IDCountry == IDCountry)
				{
					_IDSelectedCountry = IDCountry;
					// The backing field is already created here, because the property getter in
					// the loop condition created it.
					_LumpPriceForCountry = _PostageIntervalLumpPriceToCountries[i].Price;
					_LumpPriceForCountryWithVAT = _PostageIntervalLumpPriceToCountries[i].PriceWithVAT;
					Founded = true;
					break;
				}
			}
			if (!Founded)
			{
				_IDSelectedCountry = IDCountry;
				_LumpPriceForCountry = DefaultPrice;
				_LumpPriceForCountryWithVAT = DefaultPriceWithVAT;
			}

		}
        /// <summary>
        /// Metoda vrati cenu pro postovni interval nastaveny pro danou zemi
        /// </summary>
        /// <param name="IDCountry">ID zeme</param>
        /// <returns></returns>
		public double GetPriceForCountry(int IDCountry)
		{
			// The cache is hit only by country id, so price changes made after the first lookup
			// are not seen until a different country is requested. Because the initial cached id
			// is int.MinValue, asking for that id returns int.MinValue without any lookup.
			if (_IDSelectedCountry == IDCountry)
			{
				return _LumpPriceForCountry;
			}
			else
			{
				AssignPricesForCountry(IDCountry);
				return _LumpPriceForCountry;
			}
		}
        /// <summary>
        /// Metoda vrati cenu s DPH pro postovni interval nastaveny pro danou zemi
        /// </summary>
        /// <param name="IDCountry">ID zeme</param>
        /// <returns></returns>
		public double GetPriceWithVatForCountry(int IDCountry)
		{
			if (_IDSelectedCountry == IDCountry)
			{
				return _LumpPriceForCountryWithVAT;
			}
			else
			{
				AssignPricesForCountry(IDCountry);
				return _LumpPriceForCountryWithVAT;
			}
		}
        /// <summary>
        /// Spočítá cenu za doručení daného zboží do určené země
        /// </summary>
        /// <param name="Weight">Hmotnost zásilky</param>
        /// <param name="CountryVAT">Sazba DPH země</param>
        /// <param name="DeliveryCountry">Země doručení</param>
        /// <param name="Floor">Způsob hledání vahového intervalu</param>
        /// <returns>Vrací cenu za doručení</returns>
        public InShop.Modules.PriceModule.CalcPrice CalcPriceForParcel(double Weight, CountryVATRate CountryVAT, Country DeliveryCountry, bool Floor)
        {
            InShop.Modules.PriceModule.CalcPrice Res = new Modules.PriceModule.CalcPrice(_BusinessCore, _BusinessCore.PriceModule.DefaultCurrency, CountryVAT);

            WeightInterval weightInterval;

			// The Floor flag is passed straight to FindWeightInterval, which decides how a weight
			// between intervals is matched.
			weightInterval = WeightIntervals.FindWeightInterval(Weight, Floor);
			// When no weight interval matches, the interval's default prices are returned.
			if (weightInterval == null)
			{
				Res.Value = DefaultPrice;
				Res.ValueWithVat = DefaultPriceWithVAT;
				return Res;
			}
			else
			{
                Res = new InShop.Modules.PriceModule.CalcPrice(_BusinessCore, _BusinessCore.PriceModule.DefaultCurrency, CountryVAT);
				Res.Value = weightInterval.GetPriceForCountry(DeliveryCountry.IDCountry);
				Res.ValueWithVat = weightInterval.GetPriceWithVatForCountry(DeliveryCountry.IDCountry);
				// int.MinValue in both values means there is no country price, so the defaults are
				// used. If only one of the two is unset, both values are kept as they are.
				if (Res.Value == int.MinValue && Res.ValueWithVat == int.MinValue)
				{
					Res.Value = DefaultPrice;
					Res.ValueWithVat = DefaultPriceWithVAT;
				}
			}
			return Res;
		}

        public InShop.Modules.PriceModule.CalcPrice GetLumpPrice(CountryVATRate CountryVAT, Country DeliveryCountry)
        {
            InShop.Modules.PriceModule.CalcPrice Res = new Modules.PriceModule.CalcPrice(_BusinessCore, _BusinessCore.PriceModule.DefaultCurrency, CountryVAT);
            Res.Value = this.GetPriceForCountry(DeliveryCountry.IDCountry);
            Res.ValueWithVat = this.GetPriceWithVatForCountry(DeliveryCountry.IDCountry);
            // Only ValueWithVat is reset to 0; Value stays int.MinValue.
            if (Res.Value == int.MinValue && Res.ValueWithVat == int.MinValue)
                Res.ValueWithVat = 0;
            return Res;

        }
		#endregion //Properties

        #region CalcPrice

		public InShop.Modules.PriceModule.CalcPrice CalcPriceForFirstWeightInterval(CountryVATRate CountryVAT, Country DeliveryCountry)
		{
			WeightInterval weightInterval = null;
			InShop.Modules.PriceModule.CalcPrice Res = new Modules.PriceModule.CalcPrice(_BusinessCore, _BusinessCore.PriceModule.DefaultCurrency, CountryVAT);

			// "First" means the first item in collection order. An empty collection falls back to
			// the default prices.
			if (WeightIntervals.Count > 0)
				weightInterval = WeightIntervals[0];
			if (weightInterval == null)
			{
				Res.Value = DefaultPrice;
				Res.ValueWithVat = DefaultPriceWithVAT;
				return Res;
			}
			else
			{
				Res = new InShop.Modules.PriceModule.CalcPrice(_BusinessCore, _BusinessCore.PriceModule.DefaultCurrency, CountryVAT);
				Res.Value = weightInterval.GetPriceForCountry(DeliveryCountry.IDCountry);
				Res.ValueWithVat = weightInterval.GetPriceWithVatForCountry(DeliveryCountry.IDCountry);
			}
			return Res;
        }

        #endregion

        #region Module
		/// <summary>
		/// Return base attributes of object
		/// </summary>
		protected override InShop.MicroCore.BaseAttributes Attributes
		{
			get { return _Attributes; }
		}//BaseAttributes
        /// <summary>
        /// Method return module, to be used for exchanging attributes
        /// </summary>
        /// <returns>Modul, to kterym ma byt pristupovano</returns>
        protected override InShop.MicroCore.BaseModule Get_Module()
        {
            // Attribute exchange for this object goes through this module.
            return _BusinessCore.MicroCore.Catalogue.Products.ProductPropertyRefinement;
		}

		#endregion
		#region Save methods

		protected override void SaveAttrs(bool CheckVersion)
		{
			// The base attributes are saved first, then only the collections that have been
			// loaded; collections never accessed stay null and are skipped.
			base.SaveAttrs( CheckVersion );
			if ( this._PostageIntervalLumpPriceToCountries != null )
				this._PostageIntervalLumpPriceToCountries.SaveCollection( CheckVersion );
            if (this._WeightIntervals != null)
				this._WeightIntervals.SaveCollection( CheckVersion );
			
		}
		/// <summary>
		/// Return state for one property
		/// </summary>
		/// <returns>Value to indicate whether this property had been changed</returns>
		protected override EnumSaveState GetPropertiesState()
		{
            EnumSaveState Res = base.GetPropertiesState();

			// Any changed child collection forces the whole object to UPDATE, even if its own
			// attributes are unchanged.
			Res = WriteCollectionToSaveInfos( _PostageIntervalLumpPriceToCountries, "postageIntervalLumpPriceToCountries" ) == EnumSaveState.UNCHANGED ? Res : EnumSaveState.UPDATED;
			Res = WriteCollectionToSaveInfos( _WeightIntervals, "WeightIntervals" ) == EnumSaveState.UNCHANGED ? Res : EnumSaveState.UPDATED;
			return Res;
		}
		#endregion
    }

	#endregion
	
}
