/*
 * Holds the rules that set a product's delivery time, keeps them in the global settings section
 * DELIVERYTIMESETTINGS under subsection BASIC, and turns them into a SQL CASE expression. The
 * constructor resets every value to its default and then, if asked, overlays what the store holds,
 * so a missing section leaves the defaults in place. SaveSetting writes back under the same key
 * names that LoadSetting reads, and creates the section and subsection when they are missing.
 * getFieldSQL emits the forbidden, hidden and sale-forbidden branches first. It then adds an
 * in-store branch built by getSqlIsInStoreCondition, chosen by Mode and NotInStoreDetection.
 */
using System;



namespace Quaretix.InShop.BusinessLayer
{
	public class DeliveryTimeSetting
	{
		public DeliveryTimeSetting(BusinessCore inBusinessCore, bool load)
		{
			_BusinessCore = inBusinessCore;
			// The reset must run before loading because several loaded values fall back to the
			// current property values, and Mode and NotInStoreDetection stay unchanged when the
			// stored value is neither an int nor a string.
			ResetToDefault();
			if (load)
				LoadSetting();
		}

		/// <summary>
		/// ALWAYS uses the product's own delivery time for every product not caught by a flag
		/// branch; INSTORE uses it only while the in-store condition holds and ValueForNotInStore
		/// otherwise.
		/// </summary>
		public enum DeliveryTimeUsage
		{
			ALWAYS, INSTORE, NOTINSTORE
		}

		/// <summary>
		/// Picks the in-store test: FLAG reads Product.bitNotInStore, AMOUNT compares
		/// Product.numAmountInStore with MinAmountInStore, and COMBINE requires both to pass.
		/// </summary>
		public enum NotInStoreDetectionEnum
		{
			FLAG, AMOUNT, COMBINE
		};

		private BusinessCore _BusinessCore;
		private DeliveryTimeUsage _Mode;
		public DeliveryTimeUsage Mode
		{
			get { return _Mode; }
			set { _Mode = value; }
		}

		/// <summary>
		/// Delivery time emitted for products with bitForbidden=1, but only while
		/// UseValueForForbidden is set; the SaleForbidden and Hidden value/flag pairs below work
		/// the same way.
		/// </summary>
		private double _ValueForForbidden;
		public double ValueForForbidden
		{
			get { return _ValueForForbidden; }
			set { _ValueForForbidden = value; }
		}

		private bool _UseValueForForbidden;
		public bool UseValueForForbidden
		{
			get { return _UseValueForForbidden; }
			set { _UseValueForForbidden = value; }
		}

		private double _ValueForSaleForbidden;
		public double ValueForSaleForbidden
		{
			get { return _ValueForSaleForbidden; }
			set { _ValueForSaleForbidden = value; }
		}

		private bool _UseValueForSaleForbidden;
		public bool UseValueForSaleForbidden
		{
			get { return _UseValueForSaleForbidden; }
			set { _UseValueForSaleForbidden = value; }
		}

		private bool _UseValueForHidden;
		public bool UseValueForHidden
		{
			get { return _UseValueForHidden; }
			set { _UseValueForHidden = value; }
		}


		private double _ValueForHidden;
		public double ValueForHidden
		{
			get { return _ValueForHidden; }
			set { _ValueForHidden = value; }
		}

		/// <summary>
		/// ELSE value in INSTORE mode, used for products that fail the in-store condition; it
		/// defaults to 7.
		/// </summary>
		private double _ValueForNotInStore;
		public double ValueForNotInStore
		{
			get { return _ValueForNotInStore; }
			set { _ValueForNotInStore = value; }
		}

		/// <summary>
		/// THEN value in NOTINSTORE mode; it defaults to 0.
		/// </summary>
		private double _ValueForInStore;
		public double ValueForInStore
		{
			get { return _ValueForInStore; }
			set { _ValueForInStore = value; ; }
		}

		private NotInStoreDetectionEnum _NotInStoreDetection;
		public NotInStoreDetectionEnum NotInStoreDetection
		{
			get { return _NotInStoreDetection; }
			set { _NotInStoreDetection = value; }
		}
		/// <summary>
		/// A value of 0 means any positive stock counts as in store. Otherwise stock must reach
		/// this many times Product.numPieceAmount; for example, 2 gives numAmountInStore &gt;= 2 *
		/// Product.numPieceAmount.
		/// </summary>
		private double _MinAmountInStore;
		public double MinAmountInStore
		{
			get { return _MinAmountInStore; }
			set { _MinAmountInStore = value; }
		}

		private bool _UseNextSupplyDate;
		public bool UseNextSupplyDate
		{
			get { return _UseNextSupplyDate; }
			set { _UseNextSupplyDate = value; }
		}

		private bool _AutoSetNotInStore;
		public bool AutoSetNotInStore
		{
			get { return _AutoSetNotInStore; }
			set { _AutoSetNotInStore = value; }
		}

		private bool _AutoSetUnAvailableForSale;
		public bool AutoSetUnAvailableForSale
		{
			get { return _AutoSetUnAvailableForSale; }
			set { _AutoSetUnAvailableForSale = value; }
		}

		private double _NextSupplyPlusDays;
		public double NextSupplyPlusDays
		{
			get { return _NextSupplyPlusDays; }
			set { _NextSupplyPlusDays = value; }
		}

		private bool _UsePresetDelivery;
		public bool UsePresetDelivery
		{
			get { return _UsePresetDelivery; }
			set { _UsePresetDelivery = value; }
		}

		private double _PresetDeliveryTime;
		public double PresetDeliveryTime
		{
			get { return _PresetDeliveryTime; }
			set { _PresetDeliveryTime = value; }
		}

		/// <summary>
		/// The defaults enable only the forbidden branch, so a freshly reset object has IsSetting
		/// true and getFieldSQL emits a bitForbidden WHEN with the value -2147483648.
		/// </summary>
		public void ResetToDefault()
		{
			UseValueForSaleForbidden = false;
			UseValueForHidden = false;
			MinAmountInStore = 0;
			UseValueForForbidden = true;
			ValueForForbidden = int.MinValue;
			ValueForHidden = int.MinValue;
			ValueForSaleForbidden = int.MinValue;
			NextSupplyPlusDays = 0;
			UseNextSupplyDate = true;
			AutoSetNotInStore = false;
			AutoSetUnAvailableForSale = false;
			ValueForInStore = 0;
			ValueForNotInStore = 7;
			UsePresetDelivery = false;
			PresetDeliveryTime = int.MinValue;
			NotInStoreDetection = NotInStoreDetectionEnum.FLAG;
			Mode = DeliveryTimeUsage.ALWAYS;
		}

		/// <summary>
		/// Copies each public property but not the business core reference; Clone relies on this to
		/// fill a fresh instance.
		/// </summary>
		public void CopyTo(DeliveryTimeSetting target)
		{
			target.UseValueForSaleForbidden = UseValueForSaleForbidden;
			target.UseValueForHidden = UseValueForHidden;
			target.MinAmountInStore = MinAmountInStore;
			target.UseValueForForbidden = UseValueForForbidden;
			target.ValueForForbidden = ValueForForbidden;
			target.ValueForHidden = ValueForHidden;
			target.ValueForSaleForbidden = ValueForSaleForbidden;
			target.NextSupplyPlusDays = NextSupplyPlusDays;
			target.UseNextSupplyDate = UseNextSupplyDate;
			target.AutoSetNotInStore = AutoSetNotInStore;
			target.AutoSetUnAvailableForSale = AutoSetUnAvailableForSale;
			target.ValueForInStore = ValueForInStore;
			target.ValueForNotInStore = ValueForNotInStore;
			target.NotInStoreDetection = NotInStoreDetection;
			target.Mode = Mode;
			target.UsePresetDelivery = UsePresetDelivery;
			target.PresetDeliveryTime = PresetDeliveryTime;
		}

		/// <summary>
		/// Takes a bool as it is. For a string, "1" or any casing of "true" gives true and other
		/// non-empty text gives false, e.g. "TRUE" gives true and "0" gives false. Null, an empty
		/// string or any other type returns defValue.
		/// </summary>
		private bool asBool(object value, bool defValue)
		{
			if (value != null && value is bool)
				return (bool)value;
			else if (value != null && value is string)
			{
				if (value.ToString() == string.Empty)
					return defValue;
				else
					return value.ToString() == "1" || value.ToString().ToLower() == "true";
			}
			else
				return defValue;
		}

		private double asDouble(object value, double defValue)
		{
			if (value == null)
				return defValue;
			else if (value != null && value is double)
			{
				return (double)value;
			}
			else
			{
				if (value is string)
				{
					String s = value.ToString();
					try
					{
						return System.Convert.ToDouble(s);
					}
					catch
					{
						return defValue;
					}
				}
				return defValue;
			}

		}

		private void LoadSetting()
		{
			const string DELSECTION = "DELIVERYTIMESETTINGS";
			// A missing section leaves every value as ResetToDefault set it.
			GlobalSettSection setSection = _BusinessCore.GetGlobalSettSection(DELSECTION);
			if (setSection != null)
			{
				const string BASIC = "BASIC";
				object value = setSection.FindValue(BASIC, "Mode");
				// Mode may be stored as an int or as the enum name; any other value, including
				// null, leaves Mode unchanged.
				if (value is int)
					Mode = (DeliveryTimeUsage)((int)value);
				else if (value is string)
					Mode = (DeliveryTimeUsage)Enum.Parse(typeof(DeliveryTimeUsage), (value as string));

				// These keys are cast directly, so each must be present and hold exactly a bool or
				// a double. The keys from MinAmountInStore onward go through asBool and asDouble,
				// which accept absence and strings.
				UseValueForForbidden = (bool)setSection.FindValue(BASIC, "UseValueForForbidden");
				ValueForForbidden = (double)setSection.FindValue(BASIC, "ValueForForbidden");

				UseValueForSaleForbidden = (bool)setSection.FindValue(BASIC, "UseValueForSaleForbidden");
				ValueForSaleForbidden = (double)setSection.FindValue(BASIC, "ValueForSaleForbidden");

				UseValueForHidden = (bool)setSection.FindValue(BASIC, "UseValueForHidden");
				ValueForHidden = (double)setSection.FindValue(BASIC, "ValueForHidden");

				ValueForNotInStore = (double)setSection.FindValue(BASIC, "ValueForNotInStore");
				ValueForInStore = (double)setSection.FindValue(BASIC, "ValueForInStore");

				value = setSection.FindValue(BASIC, "NotInStoreDetection");
				if (value is string)
					NotInStoreDetection = (NotInStoreDetectionEnum)Enum.Parse(typeof(NotInStoreDetectionEnum), (value as string));
				else if (value is int)
					NotInStoreDetection = (NotInStoreDetectionEnum)(value);

				// The fallbacks passed here are the current values from ResetToDefault; the three
				// flags that follow fall back to false.
				MinAmountInStore = asDouble(setSection.FindValue(BASIC, "MinAmountInStore"), MinAmountInStore);
				UseNextSupplyDate = asBool(setSection.FindValue(BASIC, "UseNextSupplyDate"), UseNextSupplyDate);
				NextSupplyPlusDays = asDouble(setSection.FindValue(BASIC, "NextSupplyPlusDays"), NextSupplyPlusDays);
				AutoSetNotInStore = asBool(setSection.FindValue(BASIC, "AutoSetNotInStore"), false);
				AutoSetUnAvailableForSale = asBool(setSection.FindValue(BASIC, "AutoSetUnAvailableForSale"), false);
				UsePresetDelivery = asBool(setSection.FindValue(BASIC, "UsePresetDelivery"), false);
				PresetDeliveryTime = asDouble(setSection.FindValue(BASIC, "PresetDeliveryTime"), PresetDeliveryTime);
			}
		}

		public void SaveSetting()
		{
			const string SectCode = "DELIVERYTIMESETTINGS";
			const string BASIC = "BASIC";
			GlobalSettSection setSection = _BusinessCore.GetGlobalSettSection(SectCode);
			// A new section is saved on creation, before PrepareForUpdate and the value writes.
			if (setSection == null)
			{
				setSection = _BusinessCore.CreateGlobalSettSection();
				setSection.SectionCode = SectCode;
				setSection.TextID = setSection.SectionCode;
				setSection.Save();
			}
			setSection.PrepareForUpdate();
			// Every value is written into subsection BASIC, so it is created, and both it and the
			// section are saved, before the first SetValue.
			GlobalSettSubSection subS = setSection.FindSubSection(BASIC);
			if (subS == null)
			{
				subS = setSection.AddNewSubSection();
				subS.SubSectionCode = BASIC;
				subS.Save();
				setSection.Save();
			}
			// The key names here must match the ones LoadSetting reads.
			setSection.SetValue(BASIC, "Mode", Mode);
			setSection.SetValue(BASIC, "UseValueForForbidden", UseValueForForbidden);
			setSection.SetValue(BASIC, "ValueForForbidden", ValueForForbidden);
			setSection.SetValue(BASIC, "UseValueForSaleForbidden", UseValueForSaleForbidden);
			setSection.SetValue(BASIC, "ValueForSaleForbidden", ValueForSaleForbidden);
			setSection.SetValue(BASIC, "UseValueForHidden", UseValueForHidden);
			setSection.SetValue(BASIC, "ValueForHidden", ValueForHidden);
			setSection.SetValue(BASIC, "ValueForNotInStore", ValueForNotInStore);
			setSection.SetValue(BASIC, "ValueForInStore", ValueForInStore);
			setSection.SetValue(BASIC, "NotInStoreDetection", NotInStoreDetection);
			setSection.SetValue(BASIC, "MinAmountInStore", MinAmountInStore);
			setSection.SetValue(BASIC, "UseNextSupplyDate", UseNextSupplyDate);
			setSection.SetValue(BASIC, "NextSupplyPlusDays", NextSupplyPlusDays);
			setSection.SetValue(BASIC, "AutoSetNotInStore", AutoSetNotInStore);
			setSection.SetValue(BASIC, "AutoSetUnAvailableForSale", AutoSetUnAvailableForSale);
			setSection.SetValue(BASIC, "UsePresetDelivery", UsePresetDelivery);
			setSection.SetValue(BASIC, "PresetDeliveryTime", PresetDeliveryTime);
			setSection.Save();
		}
		/// <summary>
		/// True when the settings make getFieldSQL produce more than the plain product delivery
		/// time: a mode other than ALWAYS, or any flag branch enabled.
		/// </summary>
		private bool getIsSetting()
		{
			return ((Mode != DeliveryTimeUsage.ALWAYS) ||
			(UseValueForForbidden) ||
			(UseValueForHidden) ||
			(UseValueForSaleForbidden));
		}
		public bool IsSetting
		{
			get
			{
				return getIsSetting();
			}
		}

		/// <summary>
		/// Replaces a comma decimal separator with a dot so the number reads as SQL; under a
		/// culture that formats with commas, 2,5 becomes 2.5.
		/// </summary>
		private string doubleToSQL(double value)
		{
			return value.ToString().Replace(",", ".");
		}

		/// <summary>
		/// Builds a SQL CASE over Product and ProductBase columns, so the caller's query must
		/// expose both under those names. The flag branches come first and SQL takes the first
		/// matching WHEN, so a forbidden product gets ValueForForbidden even when it is in store.
		/// With the defaults and Mode INSTORE the result is: CASE WHEN Product.bitForbidden=1 then
		/// -2147483648 WHEN IsNull(Product.bitNotInStore,0) = 0 then ProductBase.numDeliveryTime
		/// ELSE 7 END.
		/// </summary>
		public string getFieldSQL()
		{
			string sql = "CASE ";
			if (UseValueForForbidden)
			{
				sql += "WHEN Product.bitForbidden=1 then " + doubleToSQL(ValueForForbidden) + " \n";
			}
			if (UseValueForHidden)
				sql += "WHEN Product.bitHidden=1 then " + doubleToSQL(ValueForHidden) + " \n";
			if (UseValueForSaleForbidden)
				sql += "WHEN Product.bitSaleForbidden=1 then " + doubleToSQL(ValueForSaleForbidden) + " \n";
			string condition = String.Empty;
			// Only the in-store branches need the condition, so ALWAYS leaves it empty.
			if (Mode != DeliveryTimeUsage.ALWAYS)
				condition = getSqlIsInStoreCondition();

			switch (Mode)
			{
				case DeliveryTimeUsage.ALWAYS:
					sql += " ELSE ProductBase.numDeliveryTime ";
					break;
				case DeliveryTimeUsage.INSTORE:
					sql += " WHEN " + condition + " then ProductBase.numDeliveryTime \n";
					sql += " ELSE " + doubleToSQL(ValueForNotInStore);

					break;
				case DeliveryTimeUsage.NOTINSTORE:
					// NOTINSTORE returns ValueForInStore when the in-store condition holds and
					// the product's own delivery time otherwise.
					sql += " WHEN " + condition + " then " + doubleToSQL(ValueForInStore) + " \n";
					sql += " ELSE  ProductBase.numDeliveryTime \n";
					break;
				default:
					break;
			}

			sql += "END ";
			return sql;
		}

		/// <summary>
		/// Returns a SQL predicate that is true for products treated as in store. A null
		/// bitNotInStore counts as in store through IsNull, and COMBINE joins the flag test and the
		/// amount test with "and".
		/// </summary>
		private string getSqlIsInStoreCondition()
		{
			switch (NotInStoreDetection)
			{
				case NotInStoreDetectionEnum.FLAG:
					return "IsNull(Product.bitNotInStore,0) = 0";

				case NotInStoreDetectionEnum.AMOUNT:
					if (MinAmountInStore == 0)
						return "Product.numAmountInStore > 0";
					else
						return "Product.numAmountInStore >= " + doubleToSQL(MinAmountInStore) + " * Product.numPieceAmount ";

				case NotInStoreDetectionEnum.COMBINE:
					string result = "IsNull(Product.bitNotInStore,0) = 0 and ";
					if (MinAmountInStore == 0)
						result += "Product.numAmountInStore > 0";
					else
						result += "Product.numAmountInStore >= " + doubleToSQL(MinAmountInStore) + " * Product.numPieceAmount ";
					return result;

				default:
					return "IsNull(Product.bitNotInStore,0) = 0";
			}
		}


		/// <summary>
		/// Constructs with load false so nothing is read from the store, then overwrites every
		/// property from this instance; the clone shares the same business core.
		/// </summary>
		public DeliveryTimeSetting Clone()
		{
			DeliveryTimeSetting result = new DeliveryTimeSetting(_BusinessCore, false);
			CopyTo(result);
			return result;
		}
	}
}
