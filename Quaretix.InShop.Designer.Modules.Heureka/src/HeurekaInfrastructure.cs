using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.Heureka
{
    /// <summary>
    /// The Heureka settings as the Designer edits them: the tag group "Heureka" with its tag "Heureka",
    /// whose properties hold the conversion and cart settings (shop-wide values and per-language values).
    /// </summary>
    public class HeurekaInfrastructure
    {
        public const string HEUREKA_TAGGROUP = "Heureka";
        public const string HEUREKA_TAG = "Heureka";

        TagGroups _defaultheurekagroupsetting;
        Tag _defaultheurekasetting;

        public Tag DefaultHeurekaSetting
        {
            get { return _defaultheurekasetting; }
            set { _defaultheurekasetting = value; }
        }

        public TagGroups DefaultHeurekaGroupSetting
        {
            get { return _defaultheurekagroupsetting; }
            set { _defaultheurekagroupsetting = value; }
        }

        /// <summary>
        /// Null when the shop has no Heureka tag group (the group and its tag come with the database's start data).
        /// </summary>
        public static HeurekaInfrastructure LoadHeurekaInfrastructure(global::Quaretix.InShop.LayoutModule.LayoutModule layoutManager)
        {
            TagGroups group = layoutManager.GetTagGroups(HEUREKA_TAGGROUP);
            if (group == null)
                return null;
            HeurekaInfrastructure infrastructure = new HeurekaInfrastructure();
            infrastructure.DefaultHeurekaGroupSetting = group;
            infrastructure.DefaultHeurekaSetting = group.Tags.FindTag(HEUREKA_TAG);
            return infrastructure;
        }

        /// <summary>
        /// Saves the tag group with its tag and the tag's values.
        /// </summary>
        public void Save()
        {
            DefaultHeurekaGroupSetting.Save(true);
        }
    }

    /// <summary>
    /// Conversion measuring settings of one language: the public key Heureka gives the shop and whether
    /// measuring is on. DefaultHeurekaConversion holds the shop-wide values.
    /// </summary>
    public class HeurekaConversion
    {
        private string _key;
        private bool _enabled;

        public string Key
        {
            get { return _key; }
            set { _key = value; }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public virtual void Load(HeurekaInfrastructure infrastructure, int IDLanguage)
        {
            Key = (string)infrastructure.DefaultHeurekaSetting.GetTagLangValue("ConversionKey", IDLanguage);
            Enabled = (bool)infrastructure.DefaultHeurekaSetting.GetTagLangValue("ConversionEnabled", IDLanguage);
        }

        public virtual void UpdateInfrastructure(HeurekaInfrastructure infrastructure, Language lang)
        {
            infrastructure.DefaultHeurekaSetting.SetTagLangValue("ConversionKey", lang.IDLanguage, Key);
            infrastructure.DefaultHeurekaSetting.SetTagLangValue("ConversionEnabled", lang.IDLanguage, Enabled);
        }
    }
}
