/*
 * Holds two groups of loyalty-point settings as plain in-memory properties: points earned for an
 * order, and buying items for points. Both groups follow the same cycle. Load resets to defaults
 * with setDefault and then overrides each value found in a named subsection of a global settings
 * section. Save writes every value back and creates the subsection if it is missing, and CopyTo
 * copies every setting onto another instance. getGainForPrice turns an order price into earned
 * points, and getPriceInPointsForPrice turns an item price into a price in points; both scale by a
 * rate and can round through CalcPrice. getCanBuyProduct decides from the product's own flags and
 * the configured item range whether a product may be bought for points.
 */
using System;
using System.Web;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Modules.PriceModule;

namespace Quaretix.InShop.BusinessLayer.Loyalty
{
    public class GainForOrderSetting
    {
        private Boolean FEnabled;
        private OrderPointsSubmittingEnum FOrderPointsSubmitting;
        private Boolean FCancelPointsWhenCancellingOrder;
        private Boolean FCancelPointsWhenUnexecutableOrder;
        private CustomerCoefficientUsageEnum FCustomerCoefficientUsage;
        private Double FMainRate;
        private Double FMainRateMultiple;
        private Boolean FPointsRoundingEnabled;
        private Boolean FAlwaysRoundPointsToInt;
        private CalcPrice.EnumRoundType FRoundType;
        private Boolean FOrderPriceWithVat;
        private Boolean FOrderPriceIncludesExtraPays;

        public Boolean Enabled
        {
            get { return FEnabled; }
            set { FEnabled = value; }
        }

        public OrderPointsSubmittingEnum OrderPointsSubmitting
        {
            get { return FOrderPointsSubmitting; }
            set { FOrderPointsSubmitting = value; }
        }

        public Boolean CancelPointsWhenCancellingOrder
        {
            get { return FCancelPointsWhenCancellingOrder; }
            set { FCancelPointsWhenCancellingOrder = value; }
        }

        public Boolean CancelPointsWhenUnexecutableOrder
        {
            get { return FCancelPointsWhenUnexecutableOrder; }
            set { FCancelPointsWhenUnexecutableOrder = value; }
        }

        public CustomerCoefficientUsageEnum CustomerCoefficientUsage
        {
            get { return FCustomerCoefficientUsage; }
            set { FCustomerCoefficientUsage = value; }
        }

        public Double MainRate
        {
            get { return FMainRate; }
            set { FMainRate = value; }
        }

        public Double MainRateMultiple
        {
            get { return FMainRateMultiple; }
            set { FMainRateMultiple = value; }
        }

        public Boolean PointsRoundingEnabled
        {
            get { return FPointsRoundingEnabled; }
            set { FPointsRoundingEnabled = value; }
        }

        public Boolean AlwaysRoundPointsToInt
        {
            get { return FAlwaysRoundPointsToInt; }
            set { FAlwaysRoundPointsToInt = value; }
        }

        public CalcPrice.EnumRoundType RoundType
        {
            get { return FRoundType; }
            set { FRoundType = value; }
        }

        public Boolean OrderPriceWithVat
        {
            get { return FOrderPriceWithVat; }
            set { FOrderPriceWithVat = value; }
        }

        public Boolean OrderPriceIncludesExtraPays
        {
            get { return FOrderPriceIncludesExtraPays; }
            set { FOrderPriceIncludesExtraPays = value; }
        }

        /// <summary>
        /// With these defaults an order earns MainRateMultiple 1 divided by MainRate 100, that is
        /// 0.01 point per unit of price before rounding. Rounding is first FLOOR and then to a
        /// whole number.
        /// </summary>
        internal void setDefault()
        {
            Enabled = true;
            OrderPointsSubmitting = OrderPointsSubmittingEnum.WHENEXECUTED;
            CancelPointsWhenCancellingOrder = true;
            CancelPointsWhenUnexecutableOrder = true;
            AlwaysRoundPointsToInt = true;
            CustomerCoefficientUsage = CustomerCoefficientUsageEnum.ONREQUIREDPRICE;
            MainRate = 100.00;
            MainRateMultiple = 1.00;
            PointsRoundingEnabled = true;
            RoundType = CalcPrice.EnumRoundType.FLOOR;
            OrderPriceWithVat = true;
            OrderPriceIncludesExtraPays = true;
        }

        /// <summary>
        /// Copies all twelve settings; a new setting must also be added here, in setDefault, in
        /// Load and in Save, or it will be lost on one of those paths.
        /// </summary>
        internal void CopyTo(GainForOrderSetting target)
        {
            target.Enabled = Enabled;
            target.OrderPointsSubmitting = OrderPointsSubmitting;
            target.CancelPointsWhenCancellingOrder = CancelPointsWhenCancellingOrder;
            target.CancelPointsWhenUnexecutableOrder = CancelPointsWhenUnexecutableOrder;
            target.AlwaysRoundPointsToInt = AlwaysRoundPointsToInt;
            target.CustomerCoefficientUsage = CustomerCoefficientUsage;
            target.MainRate = MainRate;
            target.MainRateMultiple = MainRateMultiple;
            target.PointsRoundingEnabled = PointsRoundingEnabled;
            target.RoundType = RoundType;
            target.OrderPriceWithVat = OrderPriceWithVat;
            target.OrderPriceIncludesExtraPays = OrderPriceIncludesExtraPays;
        }

        /// <summary>
        /// Because setDefault runs first, a missing subsection, or a missing key within it, leaves
        /// the default value in place. Most keys are read with the current value as their fallback.
        /// </summary>
        internal void Load(GlobalSettSection section, String subSectionName)
        {
            setDefault();
            GlobalSettSubSection subSection = section.FindSubSection(subSectionName);
            if (subSection != null)
            {
                Enabled = Functions.asBool(subSection.GetSettValue("Enabled", Enabled), Enabled);
                // This key is read without a fallback argument, and WHENEXECUTED is passed to
                // asEnum as the value to use instead.
                object orderPointsSubmitting = subSection.GetSettValue("OrderPointsSubmitting");
                OrderPointsSubmitting = Functions.asEnum(orderPointsSubmitting, OrderPointsSubmittingEnum.WHENEXECUTED);
                CancelPointsWhenCancellingOrder = Functions.asBool(subSection.GetSettValue("CancelPointsWhenCancellingOrder", CancelPointsWhenCancellingOrder), CancelPointsWhenCancellingOrder);
                CancelPointsWhenUnexecutableOrder = Functions.asBool(subSection.GetSettValue("CancelPointsWhenUnexecutableOrder", CancelPointsWhenUnexecutableOrder), CancelPointsWhenUnexecutableOrder);
                AlwaysRoundPointsToInt = Functions.asBool(subSection.GetSettValue("AlwaysRoundPointsToInt", AlwaysRoundPointsToInt), AlwaysRoundPointsToInt);
                CustomerCoefficientUsage = Functions.asEnum(subSection.GetSettValue("CustomerCoefficientUsage", CustomerCoefficientUsage), CustomerCoefficientUsage);
                MainRate = Functions.asDouble(subSection.GetSettValue("MainRate", MainRate), MainRate);
                MainRateMultiple = Functions.asDouble(subSection.GetSettValue("MainRateMultiple", MainRateMultiple), MainRateMultiple);
                // The literal fallbacks used here (true, and FLOOR for RoundType) equal the values
                // setDefault has just set.
                PointsRoundingEnabled = Functions.asBool(subSection.GetSettValue("PointsRoundingEnabled", true), true);
                RoundType = Functions.asEnum(subSection.GetSettValue("RoundType", null), CalcPrice.EnumRoundType.FLOOR);
                OrderPriceWithVat = Functions.asBool(subSection.GetSettValue("OrderPriceWithVat", true), true);
                OrderPriceIncludesExtraPays = Functions.asBool(subSection.GetSettValue("OrderPriceIncludesExtraPays", true), true);
            }
        }

        /// <summary>
        /// When the subsection is missing, it is created, given the code and saved, and the section
        /// is saved too, all before any value is written into it.
        /// </summary>
        internal void Save(GlobalSettSection section, String subSectionName)
        {
            GlobalSettSubSection subSection = section.FindSubSection(subSectionName);
            if (subSection == null)
            {
                section.PrepareForUpdate();
                subSection = section.AddNewSubSection();
                subSection.SubSectionCode = subSectionName;
                subSection.Save();
                section.Save();
            }
            subSection.PrepareForUpdate();
            subSection.SettGlobalValue("Enabled", Enabled, true);
            // Enum settings are stored by name through ToString, and Load reads them back through
            // Functions.asEnum.
            subSection.SettGlobalValue("OrderPointsSubmitting", OrderPointsSubmitting.ToString(), true);
            subSection.SettGlobalValue("CancelPointsWhenCancellingOrder", CancelPointsWhenCancellingOrder, true);
            subSection.SettGlobalValue("CancelPointsWhenUnexecutableOrder", CancelPointsWhenUnexecutableOrder, true);
            subSection.SettGlobalValue("AlwaysRoundPointsToInt", AlwaysRoundPointsToInt, true);
            subSection.SettGlobalValue("CustomerCoefficientUsage", CustomerCoefficientUsage.ToString(), true);
            subSection.SettGlobalValue("MainRate", MainRate, true);
            subSection.SettGlobalValue("MainRateMultiple", MainRateMultiple, true);
            subSection.SettGlobalValue("PointsRoundingEnabled", PointsRoundingEnabled, true);
            subSection.SettGlobalValue("RoundType", RoundType.ToString(), true);
            subSection.SettGlobalValue("OrderPriceWithVat", OrderPriceWithVat, true);
            subSection.SettGlobalValue("OrderPriceIncludesExtraPays", OrderPriceIncludesExtraPays, true);
        }

        /// <summary>
        /// Computes MainRateMultiple * price / MainRate, applies the customer coefficient in the
        /// mode the settings choose, and optionally rounds. Worked with the defaults, price 250 and
        /// coeff 2: 1 * 250 / 100 = 2.5; ONREQUIREDPRICE divides this to 1.25; FLOOR rounding is
        /// applied with 1 as its third argument; the result is then rounded to a whole number.
        /// </summary>
        public Double getGainForPrice(Double price, Double customerCoeff)
        {
            Double divider = MainRate;
            Double result = (MainRateMultiple * price) / divider;
            if (CustomerCoefficientUsage == CustomerCoefficientUsageEnum.ONREQUIREDPRICE)
                result = result / customerCoeff;

            Double roundedResult;
            if (PointsRoundingEnabled)
            {
                Double mult = MainRateMultiple;
                // A zero MainRateMultiple is replaced by 1, so RoundValue never receives 0 as its
                // third argument.
                if (mult == 0)
                    mult = 1;
                roundedResult = CalcPrice.RoundValue(result, RoundType, mult);
            }
            else
                roundedResult = result;

            // In ONGAINEDPOINTS mode the coefficient multiplies the value after the first
            // rounding, so the scaled result can again be fractional; a coefficient of 1 skips the
            // step.
            if ((CustomerCoefficientUsage == CustomerCoefficientUsageEnum.ONGAINEDPOINTS) && (customerCoeff != 1))
            {
                roundedResult = roundedResult * customerCoeff;
            }

            // This final rounding to a whole number applies even when PointsRoundingEnabled is
            // off.
            if (AlwaysRoundPointsToInt)
                roundedResult = CalcPrice.RoundValue(roundedResult, CalcPrice.EnumRoundType.ROUND, 1);

            return roundedResult;
        }
    }

    public class BuyingForPointsSetting
    {
        /// <summary>
        /// Plain public field, copied by CopyTo together with the properties.
        /// </summary>
        public String SelectedDepartment;

        /// <summary>
        /// In getCanBuyProduct(CanBuyForPointsEnum), AllItems and InSelectedDepartment accept the
        /// same product values. The department limit is applied only in the Product overload.
        /// </summary>
        public enum BuyingItemsRangeEnum
        {
            AllItems,
            OnlyMarkedItems,
            InSelectedDepartment
        }

        private Boolean FEnabled;
        private Boolean FOnlyItemsWithPriceInPoints;
        private BuyingItemsRangeEnum FItemsRange;
        private Double FRate;
        private Boolean FPriceRoundingEnabled;
        private Double FRateMultiple;
        private CalcPrice.EnumRoundType FRoundType;
        private Boolean FFromPriceWithVat;
        private Boolean FPriceInPointsCalculateFromCataloguePrice;
        private Double FMinPriceInPoints;
        private Boolean FSaleForbiddenEnabled;
        private Boolean FShowHiddenCatalogueItems;

        public Boolean Enabled
        {
            get { return FEnabled; }
            set { FEnabled = value; }
        }

        public Boolean OnlyItemsWithPriceInPoints
        {
            get { return FOnlyItemsWithPriceInPoints; }
            set { FOnlyItemsWithPriceInPoints = value; }
        }

        public BuyingItemsRangeEnum ItemsRange
        {
            get { return FItemsRange; }
            set { FItemsRange = value; }
        }

        public Double Rate
        {
            get { return FRate; }
            set { FRate = value; }
        }

        public Boolean PriceRoundingEnabled
        {
            get { return FPriceRoundingEnabled; }
            set { FPriceRoundingEnabled = value; }
        }

        public Double RateMultiple
        {
            get { return FRateMultiple; }
            set { FRateMultiple = value; }
        }

        public CalcPrice.EnumRoundType RoundType
        {
            get { return FRoundType; }
            set { FRoundType = value; }
        }

        public Boolean FromPriceWithVat
        {
            get { return FFromPriceWithVat; }
            set { FFromPriceWithVat = value; }
        }

        public Boolean PriceInPointsCalculateFromCataloguePrice
        {
            get { return FPriceInPointsCalculateFromCataloguePrice; }
            set { FPriceInPointsCalculateFromCataloguePrice = value; }
        }

        public Double MinPriceInPoints
        {
            get { return FMinPriceInPoints; }
            set { FMinPriceInPoints = value; }
        }

        public Boolean SaleForbiddenEnabled
        {
            get { return FSaleForbiddenEnabled; }
            set { FSaleForbiddenEnabled = value; }
        }

        public Boolean ShowHiddenCatalogueItems
        {
            get { return FShowHiddenCatalogueItems; }
            set { FShowHiddenCatalogueItems = value; }
        }

        /// <summary>
        /// With the defaults, a price in points is RateMultiple 1 over Rate 10, rounded up with
        /// CEILING. A MinPriceInPoints of 0 turns the minimum off.
        /// </summary>
        internal void setDefault()
        {
            Enabled = true;
            OnlyItemsWithPriceInPoints = false;
            ItemsRange = BuyingItemsRangeEnum.OnlyMarkedItems;
            SelectedDepartment = String.Empty;
            Rate = 10.0;
            PriceRoundingEnabled = true;
            RateMultiple = 1.0;
            FromPriceWithVat = true;
            PriceInPointsCalculateFromCataloguePrice = true;
            RoundType = CalcPrice.EnumRoundType.CEILING;
            MinPriceInPoints = 0;
            SaleForbiddenEnabled = false;
            ShowHiddenCatalogueItems = true;
        }

        internal void Load(GlobalSettSection section, String subSectionName)
        {
            setDefault();
            GlobalSettSubSection subSection = section.FindSubSection(subSectionName);
            if (subSection != null)
            {
                Enabled = Functions.asBool(subSection.GetSettValue("Enabled", Enabled), Enabled);
                OnlyItemsWithPriceInPoints = Functions.asBool(subSection.GetSettValue("OnlyItemsWithPriceInPoints", OnlyItemsWithPriceInPoints), OnlyItemsWithPriceInPoints);
                ItemsRange = Functions.asEnum(subSection.GetSettValue("ItemsRange", ItemsRange), ItemsRange);
                // SelectedDepartment is a field, read here as an object; it is replaced by the
                // value's string form only when the value is not null.
                object selectedDepartment = subSection.GetSettValue("SelectedDepartment", SelectedDepartment);
                if (selectedDepartment != null) SelectedDepartment = selectedDepartment.ToString();
                Rate = Functions.asDouble(subSection.GetSettValue("Rate", Rate), Rate);
                PriceRoundingEnabled = Functions.asBool(subSection.GetSettValue("PriceRoundingEnabled", PriceRoundingEnabled), PriceRoundingEnabled);
                RateMultiple = Functions.asDouble(subSection.GetSettValue("RateMultiple", RateMultiple), RateMultiple);
                FromPriceWithVat = Functions.asBool(subSection.GetSettValue("FromPriceWithVat", FromPriceWithVat), FromPriceWithVat);
                SaleForbiddenEnabled = Functions.asBool(subSection.GetSettValue("SaleForbiddenEnabled", SaleForbiddenEnabled), SaleForbiddenEnabled);
                ShowHiddenCatalogueItems = Functions.asBool(subSection.GetSettValue("ShowHiddenCatalogueItems", ShowHiddenCatalogueItems), ShowHiddenCatalogueItems);
                PriceInPointsCalculateFromCataloguePrice = Functions.asBool(subSection.GetSettValue("PriceInPointsCalculateFromCataloguePrice", PriceInPointsCalculateFromCataloguePrice), PriceInPointsCalculateFromCataloguePrice);
                RoundType = Functions.asEnum(subSection.GetSettValue("RoundType", RoundType), RoundType);
                MinPriceInPoints = Functions.asDouble(subSection.GetSettValue("MinPriceInPoints", MinPriceInPoints), MinPriceInPoints);
            }
        }

        /// <summary>
        /// Follows the same create-then-write order as GainForOrderSetting.Save: the subsection and
        /// section are saved before values are written.
        /// </summary>
        internal void Save(GlobalSettSection section, String subSectionName)
        {
            GlobalSettSubSection subSection = section.FindSubSection(subSectionName);
            if (subSection == null)
            {
                section.PrepareForUpdate();
                subSection = section.AddNewSubSection();
                subSection.SubSectionCode = subSectionName;
                subSection.Save();
                section.Save();
            }
            subSection.PrepareForUpdate();
            subSection.SettGlobalValue("Enabled", Enabled, true);
            subSection.SettGlobalValue("OnlyItemsWithPriceInPoints", OnlyItemsWithPriceInPoints, true);
            subSection.SettGlobalValue("ItemsRange", ItemsRange.ToString(), true);
            subSection.SettGlobalValue("SelectedDepartment", SelectedDepartment, true);
            subSection.SettGlobalValue("Rate", Rate, true);
            subSection.SettGlobalValue("PriceRoundingEnabled", PriceRoundingEnabled, true);
            subSection.SettGlobalValue("RateMultiple", RateMultiple, true);
            subSection.SettGlobalValue("FromPriceWithVat", FromPriceWithVat, true);
            subSection.SettGlobalValue("PriceInPointsCalculateFromCataloguePrice", PriceInPointsCalculateFromCataloguePrice, true);
            subSection.SettGlobalValue("RoundType", RoundType.ToString(), true);
            subSection.SettGlobalValue("MinPriceInPoints", MinPriceInPoints, true);
            subSection.SettGlobalValue("SaleForbiddenEnabled", SaleForbiddenEnabled, true);
            subSection.SettGlobalValue("ShowHiddenCatalogueItems", ShowHiddenCatalogueItems, true);
        }

        /// <summary>
        /// Copies the public SelectedDepartment field along with all twelve properties.
        /// </summary>
        internal void CopyTo(BuyingForPointsSetting target)
        {
            target.Enabled = Enabled;
            target.OnlyItemsWithPriceInPoints = OnlyItemsWithPriceInPoints;
            target.ItemsRange = ItemsRange;
            target.SelectedDepartment = SelectedDepartment;
            target.RateMultiple = RateMultiple;
            target.PriceRoundingEnabled = PriceRoundingEnabled;
            target.Rate = Rate;
            target.RoundType = RoundType;
            target.MinPriceInPoints = MinPriceInPoints;
            target.FromPriceWithVat = FromPriceWithVat;
            target.PriceInPointsCalculateFromCataloguePrice = PriceInPointsCalculateFromCataloguePrice;
            target.SaleForbiddenEnabled = SaleForbiddenEnabled;
            target.ShowHiddenCatalogueItems = ShowHiddenCatalogueItems;
        }

        /// <summary>
        /// AllItems and InSelectedDepartment accept UNSPECIFIED or ENABLED, while OnlyMarkedItems
        /// accepts only ENABLED. Any other range value returns false.
        /// </summary>
        public Boolean getCanBuyProduct(CanBuyForPointsEnum productSetting)
        {
            switch (ItemsRange)
            {
                case BuyingItemsRangeEnum.AllItems: return ((productSetting == CanBuyForPointsEnum.UNSPECIFIED) || (productSetting == CanBuyForPointsEnum.ENABLED));
                case BuyingItemsRangeEnum.OnlyMarkedItems: return (productSetting == CanBuyForPointsEnum.ENABLED);
                case BuyingItemsRangeEnum.InSelectedDepartment: return ((productSetting == CanBuyForPointsEnum.UNSPECIFIED) || (productSetting == CanBuyForPointsEnum.ENABLED));
                default: return false;
            }
        }

        /// <summary>
        /// Checks run in order and the first failing one returns false: first a forbidden sale when
        /// SaleForbiddenEnabled is off, then a missing price in points when one is required, then
        /// department membership.
        /// </summary>
        public Boolean getCanBuyProduct(Product product)
        {
            if (product.SaleForbidden && (!SaleForbiddenEnabled))
                return false;

            // Int32.MinValue in PriceInPoints marks a product with no price in points.
            if ((product.PriceInPoints == Int32.MinValue) && OnlyItemsWithPriceInPoints)
                return false;

            if (ItemsRange == BuyingForPointsSetting.BuyingItemsRangeEnum.InSelectedDepartment)
            {
                try
                {
                    // An EdbItmNotExists raised during the department check is caught below and
                    // counts as not buyable.
                    if (product.IsInLevel(SelectedDepartment, true))
                    {
                        // The double cast maps the product's CanBuyForPoints value onto
                        // CanBuyForPointsEnum by its integer value.
                        return getCanBuyProduct((CanBuyForPointsEnum)(Int32)product.CanBuyForPoints);
                    }
                    else
                        return false;
                }
                catch (Quaretix.InShop.Misc.Exceptions.EdbItmNotExists)
                {
                    return false;
                }
            }
            else
                return getCanBuyProduct((CanBuyForPointsEnum)(Int32)product.CanBuyForPoints);
        }

        /// <summary>
        /// Computes RateMultiple * price / Rate, optionally rounds, and then applies the minimum.
        /// With the defaults and a price of 95: 1 * 95 / 10 = 9.5, which is then passed to
        /// RoundValue with CEILING and 1.
        /// </summary>
        public Double getPriceInPointsForPrice(Double price)
        {
            Double divider = Rate;
            Double result = (RateMultiple * price) / divider;

            Double roundedResult;
            if (PriceRoundingEnabled)
            {
                Double mult = RateMultiple;
                if (mult == 0)
                    mult = 1;
                roundedResult = CalcPrice.RoundValue(result, RoundType, mult);
            }
            else
                roundedResult = result;

            // The minimum applies only when it is positive, so the default of 0 leaves the rounded
            // result unchanged; it is applied after rounding, so the minimum itself is never
            // rounded.
            if (MinPriceInPoints > 0)
            {
                if (roundedResult < MinPriceInPoints)
                    roundedResult = MinPriceInPoints;
            }

            return roundedResult;
        }
    }
}
