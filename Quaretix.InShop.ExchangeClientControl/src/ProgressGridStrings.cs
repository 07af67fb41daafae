/*
 * Gives the progress grid its localized result labels and lets enum values show localized
 * descriptions. ProgressGridStrings builds one ResourceManager on first use, and each label
 * property looks its key up through it, so the text follows the current UI culture.
 * LocalizableDescriptionAttribute takes a key and any class that exposes a static ResourceManager
 * property, such as this one. It finds that property by reflection each time Description is read.
 * When the property, the manager or the text is missing, it falls back to the key itself.
 */
namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Texty výsledků výměny v mřížce průběhu (ProgressGridStrings.resx).
    /// </summary>
    public class ProgressGridStrings
    {
        private static System.Resources.ResourceManager resourceMan;

        public static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new System.Resources.ResourceManager("Quaretix.InShop.DataExchange.ProgressGridStrings", typeof(ProgressGridStrings).Assembly);
                return resourceMan;
            }
        }

        public static string IDS_LABELRESULT_ERROR
        {
            get { return ResourceManager.GetString("IDS_LABELRESULT_ERROR"); }
        }

        public static string IDS_LABELRESULT_COMPLETEDWITHERRORS
        {
            get { return ResourceManager.GetString("IDS_LABELRESULT_COMPLETEDWITHERRORS"); }
        }

        public static string IDS_LABELRESULT_CANCELED
        {
            get { return ResourceManager.GetString("IDS_LABELRESULT_CANCELED"); }
        }

        public static string IDS_LABELRESULT_COMPLETED
        {
            get { return ResourceManager.GetString("IDS_LABELRESULT_COMPLETED"); }
        }
    }

    /// <summary>
    /// Popis hodnoty výčtu přečtený z prostředků třídy resourceType (její statický ResourceManager) pod klíčem key.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.All)]
    public class LocalizableDescriptionAttribute : System.ComponentModel.DescriptionAttribute
    {
        private readonly System.Type _ResourceType;
        private readonly string _Key;

        public LocalizableDescriptionAttribute(string key, System.Type resourceType)
            : base(key)
        {
            _Key = key;
            _ResourceType = resourceType;
        }

        public override string Description
        {
            get
            {
                // NonPublic is included so that a resource class with a non-public ResourceManager
                // property also works.
                System.Reflection.PropertyInfo pi = _ResourceType.GetProperty("ResourceManager", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
                System.Resources.ResourceManager rm = pi == null ? null : pi.GetValue(null, null) as System.Resources.ResourceManager;
                string text = rm == null ? null : rm.GetString(_Key);
                // Empty text counts as missing, so a key with a blank translation still shows the
                // key rather than nothing.
                return string.IsNullOrEmpty(text) ? _Key : text;
            }
        }
    }
}
