/*
 * Holds one feed export setup: the export and transform templates, the output file, the language,
 * currency, domain, level text and record type, plus flags and limits for which records are shown
 * or skipped. InitializeFromBasicSetting copies four include switches from an XmlFeedSettings
 * object. IsSameExportSchema tells whether two items share a template and every setting compared
 * there. CheckItem tests that an item can run, and GetTempFile derives a scratch path beside the
 * output file.
 */
using System;

namespace Quaretix.InShop.DataExchange.SearchEngines
{
    public class SettingItem
    {
        public SettingItem()
        {
            // Both limits start at int.MinValue rather than 0, so a default can be told apart from
            // an explicit zero.
            MinAmountInStore = int.MinValue;
            MaxDeliveryTime = int.MinValue;
            FeedMode = true;
            WriteSettings = true;
        }
        public string XsltAssembly { get; set; }
        public string XsltType { get; set; }
        public string SqlViewName { get; set; }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// Type defaults to "PRODUCT" and is compared without regard to case in IsSameExportSchema.
        /// </summary>
        private string _Type = "PRODUCT";
        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        public Boolean WriteSettings { get; set; }
        public void InitializeFromBasicSetting(BusinessLayer.XmlFeedSettings settings)
        {
            this.ShowHidden=settings.IncludeHidden;
            // This flag is inverted: IncludeSaleForbidden = true gives ShowSaleForbiddenDisabled =
            // false. The skip flags, ShowOnlyInStore and the limits are left unchanged.
            this.ShowSaleForbiddenDisabled = !settings.IncludeSaleForbidden;
            this.ShowPreparing = settings.IncludePreparing;
            this.ShowWithNullPrice = settings.IncludeNullPrice;
        }

        public Boolean ShowPreparing { get; set; }
        public Boolean ShowWithNullPrice { get; set; }

        private string _LevelTextID;

        public string LevelTextID
        {
            get { return _LevelTextID; }
            set { _LevelTextID = value; }
        }

        /// <summary>
        /// Of the three skip switches, only SkipOnLevelMissing starts as true.
        /// </summary>
        private Boolean _SkipOnCurencyMissing = false;

        public bool SkipOnCurencyMissing
        {
            get { return _SkipOnCurencyMissing; }
            set { _SkipOnCurencyMissing = value; }
        }

        private Boolean _SkipOnLevelMissing = true;

        public bool SkipOnLevelMissing
        {
            get { return _SkipOnLevelMissing; }
            set { _SkipOnLevelMissing = value; }
        }

        private Boolean _SkipOnLanguageMissing = false;

        public bool SkipOnLanguageMissing
        {
            get { return _SkipOnLanguageMissing; }
            set { _SkipOnLanguageMissing = value; }
        }

        private Boolean _Disabled = false;
        public bool Disabled
        {
            get { return _Disabled; }
            set { _Disabled = value; }
        }

        private Boolean _ShowHidden = false;
        private Boolean _ShowOnlyInStore = false;
        private Boolean _ShowSaleForbiddenDisabled = false;
        public Boolean FeedMode { get; set; }

        /// <summary>
        /// The template is checked first and the rest only if it matches. Every string is compared
        /// ignoring case, and two nulls count as equal. Name, OutputFile, TransformTemplate,
        /// ShowWithNullPrice, ShowOnlyInStore and the two limits are not compared, so items that
        /// differ only in these still match.
        /// </summary>
        public Boolean IsSameExportSchema(SettingItem Item)
        {
            Boolean result = string.Compare(Item.ExportTemplate, this.ExportTemplate, true) == 0;
            if (result)
            {
                // _Domain is read directly here and holds the same value as the Domain property.
                result = (string.Compare(this.LangCode, Item.LangCode, true) == 0
                && string.Compare(this.CurrencyCode, Item.CurrencyCode, true) == 0
                && string.Compare(this._Domain, Item._Domain, true) == 0
                && string.Compare(this.LevelTextID, Item.LevelTextID, true) == 0
                && string.Compare(this.Type, Item.Type, true) == 0
                && this.ShowHidden.Equals(Item.ShowHidden)
                && this.ShowSaleForbiddenDisabled.Equals(Item.ShowSaleForbiddenDisabled)
                && this.ShowPreparing.Equals(Item.ShowPreparing));
            }
            return result;
        }

        public int MinAmountInStore { get; set; }

        public int MaxDeliveryTime { get; set; }

        public bool SkipOutputFileIfExists { get; set; }

        public string GetTempFile()
        {
            // If OutputFile is "C:\feeds\shop.xml" and Name is "shop", this gives
            // "C:\feeds\~shop.xml". OutputFile must contain a directory part, and a null Name
            // gives "~.xml".
            return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(_OutputFile), "~" + this.Name + ".xml");
        }

        #region properties

        private string _Name;
        private string _ExportTemplate;
        private string _TransformTemplate;
        private string _OutputFile;
        private Boolean _IsUser = false;
        private string _LangCode;
        private string _CurrencyCode;
        private string _Domain;



        public string ExportTemplate
        {
            get { return _ExportTemplate; }
            set { _ExportTemplate = value; }
        }

        public string TransformTemplate
        {
            get { return _TransformTemplate; }
            set { _TransformTemplate = value; }
        }

        public string OutputFile
        {
            get { return _OutputFile; }
            set { _OutputFile = value; }
        }

        public Boolean IsUser
        {
            get { return _IsUser; }
            set { _IsUser = value; }
        }

        public Boolean ShowHidden
        {
            get { return _ShowHidden; }
            set { _ShowHidden = value; }
        }

        public Boolean ShowSaleForbiddenDisabled
        {
            get { return _ShowSaleForbiddenDisabled; }
            set { _ShowSaleForbiddenDisabled = value; }
        }

        public Boolean ShowOnlyInStore
        {
            get { return _ShowOnlyInStore; }
            set { _ShowOnlyInStore = value; }
        }

        public string LangCode
        {
            get { return _LangCode; }
            set { _LangCode = value; }
        }

        public string CurrencyCode
        {
            get { return _CurrencyCode; }
            set { _CurrencyCode = value; }
        }

        public string Domain
        {
            get { return _Domain; }
            set { _Domain = value; }
        }

        public bool SkipRoot { get; set; }
        #endregion

        /// <summary>
        /// The result is true only if OutputFile is non-empty and both template files exist.
        /// File.Exists returns false for a null path, and the output file itself need not exist
        /// yet.
        /// </summary>
        public bool CheckItem()
        {
            return !string.IsNullOrEmpty(_OutputFile) &&
                System.IO.File.Exists(this._TransformTemplate) && System.IO.File.Exists(this._ExportTemplate);
        }
    }
}
