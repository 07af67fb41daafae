/*
 * Holds the settings for batch parcel generation, read from the "DELIVERYSETTINGS" global settings
 * section. The constructor stores the business core and calls RefreshSetting, which overwrites
 * every field from the section's BASIC and MERGINGPARCELS subsections. When the section is absent,
 * the field initializer defaults stay. The weight settings and Floor can later be changed in
 * memory, while the merging flags are read-only.
 */
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Definuje nastavení pro dávkové generování balíků.
    /// </summary>
    public class DeliverySetting
    {
        private BusinessCore _BusinessCore;

        public DeliverySetting(BusinessCore inBusinessCore)
        {
            _BusinessCore = inBusinessCore;

            RefreshSetting();
        }

        /// <summary>
        /// Obnoví hodnoty z globálních nastavení.
        /// </summary>
        public void RefreshSetting()
        {
            GlobalSettSection Section = _BusinessCore.GetGlobalSettSection("DELIVERYSETTINGS");

            if (Section != null)
            {
                // Each value is unboxed with a direct cast, so every stored setting must already
                // be a boxed bool or double of exactly that type; a boxed int for MaxParcelWeight,
                // for example, would not unbox to double.
                _Floor = (bool)Section.FindValue("BASIC", "Floor");
                _MinimalPackingWeight = (double)Section.FindValue("BASIC", "MinimalPackingWeight");
                _MaxParcelWeight = (double)Section.FindValue("BASIC", "MaxParcelWeight");
                _MinimalParcelWeight = (double)Section.FindValue("BASIC", "MinimalParcelWeight");
                _MergingItemsDisabled = (bool)Section.FindValue("MERGINGPARCELS", "MergingItemsDisabled");
                _MergingItemsFromStorage = (bool)Section.FindValue("MERGINGPARCELS", "MergingItemsFromStorage");
                _MergingVariousItems = (bool)Section.FindValue("MERGINGPARCELS", "MergingVariousItems");
                _WaitForAllGoods = (bool)Section.FindValue("MERGINGPARCELS", "WaitForAllGoods");
            }
        }

        #region Properties

        /// <summary>
        /// These initial values apply when the section is missing, because field initializers run
        /// before the constructor calls RefreshSetting.
        /// </summary>
        private bool _Floor = true;
        private double _MinimalPackingWeight = 0.1;
        private double _MaxParcelWeight = 30;
        private double _MinimalParcelWeight = 0.1;
        private bool _MergingItemsDisabled = false;
        private bool _MergingItemsFromStorage = false;
        private bool _MergingVariousItems = false;
        private bool _WaitForAllGoods = false;

        public bool Floor { get { return _Floor; } set { _Floor = value; } }

        public double MinimalPackingWeight { get { return _MinimalPackingWeight; } set { _MinimalPackingWeight = value; } }
        public double MaxParcelWeight { get { return _MaxParcelWeight; } set { _MaxParcelWeight = value; } }
        public double MinimalParcelWeight { get { return _MinimalParcelWeight; } set { _MinimalParcelWeight = value; } }

        public bool MergingItemsDisabled { get { return _MergingItemsDisabled; } }

        public bool MergingItemsFromStorage { get { return _MergingItemsFromStorage; } }

        public bool MergingVariousItems { get { return _MergingVariousItems; } }

        public bool WaitForAllGoods { get { return _WaitForAllGoods; } }

        #endregion
    }
}
