/*
 * Holds the loyalty module settings, stored in the global settings section "LoyaltySetting". The
 * constructor loads them: defaults are applied first, then the "Basic" subsection values and the
 * two child setting objects override whatever the section holds. SaveSetting creates the section
 * if it is missing, writes the Basic values, lets each child save its own subsection, and then
 * saves the section.
 */
namespace Quaretix.InShop.BusinessLayer.Loyalty
{
    /// <summary>
    /// Definuje nastaveni modulu vernostniho systemu
    /// </summary>
    public class LoyaltySetting
    {
        BusinessCore _businessCore;
        GainForOrderSetting gainForOrderSetting;
        BuyingForPointsSetting buyingForPointsSetting;

        /// <summary>
        /// Zapnuti/vypnuti modulu
        /// </summary>
        public bool ModuleEnabled { get; set; }

        /// <summary>
        /// Definuje, zda se bodovy ucet rovnou zalozi pri registraci uzivatele.
        /// </summary>
        public bool AutoCreateAccount;

        /// <summary>
        /// Jaky bude vychozi stav uctu podle nastaveni AutoCreateAccount
        /// </summary>
        public Account.EnumPointsAccountState DefaultLoyaltyAccountState
        {
            // With AutoCreateAccount set to true a new account is ACTIVE; with it set to false the
            // account starts as WAITINGFORORDERS.
            get { return AutoCreateAccount ? Account.EnumPointsAccountState.ACTIVE : Account.EnumPointsAccountState.WAITINGFORORDERS; }
            
        }

        /// <summary>
        /// Vraci nastaveni modulu GainForOrderSetting
        /// </summary>
        public GainForOrderSetting GainForOrderSetting 
        {
            get { return this.gainForOrderSetting; }
        }

        /// <summary>
        /// Vraci nastaveni modulu BuyingForPointsSetting
        /// </summary>
        public BuyingForPointsSetting BuyingForPointsSetting 
        {
            get { return this.buyingForPointsSetting; }
        }

        /// <summary>
        /// Konstruktor. Nacte nastaveni
        /// </summary>
        /// <param name="core"></param>
        public LoyaltySetting(BusinessCore core)
        {
            _businessCore = core;
            // The child objects must exist before LoadSetting runs, because setDefault and Load
            // call into them.
            gainForOrderSetting = new GainForOrderSetting();
            buyingForPointsSetting = new BuyingForPointsSetting();
            LoadSetting();
        }

        /// <summary>
        /// Metoda k nacteni nastaveni v global settings
        /// </summary>
        void LoadSetting()
        {
            GlobalSettSection section = _businessCore.GetGlobalSettSection("LoyaltySetting");
            // Defaults are applied before the null check, so a missing section leaves every
            // setting at its default.
            setDefault();

            if (section == null) return;

            object val = section.FindValue("Basic", "AutoCreateAccount");
            // The current default is passed as the fallback, so a missing or unreadable value
            // leaves AutoCreateAccount true and ModuleEnabled false.
            AutoCreateAccount = Functions.asBool(val, AutoCreateAccount);

            val = section.FindValue("Basic", "ModuleEnabled");
            ModuleEnabled = Functions.asBool(val, ModuleEnabled);

            gainForOrderSetting.Load(section, "GainForOrderSetting");
            buyingForPointsSetting.Load(section, "BuyingForPointsSetting");
        }

        /// <summary>
        /// Ulozi nastaveni modulu do DB
        /// </summary>
        public void SaveSetting()
        {
            const string SECTION = "LoyaltySetting";
            GlobalSettSection section = _businessCore.GetGlobalSettSection(SECTION);
            // A new section gets TextID equal to its code and is saved before any subsection is
            // added to it.
            if (section == null)
            {
                section = _businessCore.CreateGlobalSettSection();
                section.SectionCode = SECTION;
                section.TextID = section.SectionCode;
                section.Save();
            }

            // The section is prepared for update before its subsections change, and it is saved
            // once at the end, after the children have written theirs.
            section.PrepareForUpdate();

            saveBasic(section);
            gainForOrderSetting.Save(section,"GainForOrderSetting");
            buyingForPointsSetting.Save(section, "BuyingForPointsSetting");

            section.Save();

        }

        /// <summary>
        /// Save to "Basic" subsection hodnot:
        /// ModuleEnabled, AutoCreateAccount
        /// </summary>
        void saveBasic(GlobalSettSection section)
        {
            GlobalSettSubSection subsection = section.FindSubSection("Basic");
            if (subsection == null)
            {
                // A missing Basic subsection is created, saved, and then registered by saving the
                // section, following the same pattern SaveSetting uses for the section itself.
                section.PrepareForUpdate();
                subsection = section.AddNewSubSection();
                subsection.SubSectionCode = "Basic";
                subsection.Save();
                section.Save();
            }

            subsection.PrepareForUpdate();
            subsection.SettGlobalValue("ModuleEnabled", ModuleEnabled, true);
            subsection.SettGlobalValue("AutoCreateAccount", AutoCreateAccount, true);
        }

        void setDefault()
        {
            // The defaults are the module switched off and accounts created at registration, which
            // makes DefaultLoyaltyAccountState ACTIVE.
            ModuleEnabled = false;
            AutoCreateAccount = true;
            gainForOrderSetting.setDefault();
            buyingForPointsSetting.setDefault();
        }
    }
}
