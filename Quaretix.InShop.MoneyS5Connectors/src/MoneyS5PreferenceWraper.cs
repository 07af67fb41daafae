/*
 * Exposes connector settings as typed properties over a shared list of named preferences. Each
 * getter reads its key through the base class's GetAsBoolean, GetAsInteger or GetAsDouble, with a
 * fallback default for when the key is absent. Each setter writes the value back under the same
 * key text with SavePreference, so the two strings inside one property must stay identical.
 */
using System.Collections.Generic;
using Quaretix.InShop.DataConnectors.Configurations;

namespace Quaretix.InShop.MoneyS5Connectors
{
    public class MoneyS5PreferenceWraper : PreferenceWraper
    {

        /// <summary>
        /// Both constructors only hand their argument to the base class, which holds the
        /// preferences; this type adds no state of its own.
        /// </summary>
        public MoneyS5PreferenceWraper(List<Preference> preferenceCollection)
            : base(preferenceCollection)
        { 
        
        }

        public MoneyS5PreferenceWraper(PreferenceWraper wrapper)
            : base(wrapper)
        { 
        
        }

        /// <summary>
        /// Every boolean key here falls back to false when it is absent, except
        /// PrioritizeImageFromDB.
        /// </summary>
        public bool IgnoreCheckPricelistMapping
        {
            get
            {
                return GetAsBoolean("IgnoreCheckPricelistMapping", false);
            }
            set { SavePreference("IgnoreCheckPricelistMapping", value); }

        }

        public bool ImportCategoryImg
        {
            get
            {
                return GetAsBoolean("ImportCategoryImg", false);
            }
            set { SavePreference("ImportCategoryImg", value); }

        }

        public bool ImportProductImg
        {
            get
            {
                return GetAsBoolean("ImportProductImg", false);
            }
            set { SavePreference("ImportProductImg", value); }

        }

        public bool ImportProductImgDB
        {
            get
            {
                return GetAsBoolean("ImportProductImgDB", false);
            }
            set { SavePreference("ImportProductImgDB", value); }

        }

        public bool ImportProductAttachmentDB
        {
            get
            {
                return GetAsBoolean("ImportProductAttachmentDB", false);
            }
            set { SavePreference("ImportProductAttachmentDB", value); }

        }

        /// <summary>
        /// Unlike the other switches, this one falls back to true, so an unset key reads as
        /// enabled.
        /// </summary>
        public bool PrioritizeImageFromDB
        {
            get
            {
                return GetAsBoolean("PrioritizeImageFromDB", true);
            }
            set { SavePreference("PrioritizeImageFromDB", value); }

        }

        /// <summary>
        /// Falls back to int.MaxValue, the largest int, when the key is absent; the two
        /// product-type settings below fall back to 1, and the delivery time falls back to 0.
        /// </summary>
        public int SizeByteDBArrayToTempFile
        {
            get
            {
                return GetAsInteger("SizeByteDBArrayToTempFile", int.MaxValue);
            }
            set { SavePreference("SizeByteDBArrayToTempFile", value); }

        }

        public int ProductTypeForMoneySet
        {
            get
            {
                return GetAsInteger("ProductTypeForMoneySet", 1);
            }
            set { SavePreference("ProductTypeForMoneySet", value); }

        }

        public int ProductTypeForMoneyProduct
        {
            get
            {
                return GetAsInteger("ProductTypeForMoneyProduct", 1);
            }
            set { SavePreference("ProductTypeForMoneyProduct", value); }

        }

        public double DefaultDeliveryTime
        {
            get
            {
                return GetAsDouble("DefaultDeliveryTime", 0d);
            }
            set { SavePreference("DefaultDeliveryTime", value); }

        }
    }
}
