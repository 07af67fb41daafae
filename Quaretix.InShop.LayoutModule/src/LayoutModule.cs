/*
 * Implements a storefront module that the shop engine calls for template tags and actions: it
 * registers its tags and three actions, answers tag calls through two ProcessTag overloads and
 * GetCollection, and answers actions through ProcessAction. Everything runs through the shared
 * infrastructure object, whose BusinessCore supplies the active profile, skin, language and
 * currency, and whose BaseShopManager holds request state, the page cache and the longer-lived
 * cache. Configuration values, user texts and image paths are read from the database once, stored
 * in that cache under keys built from profile, language or schema IDs, and looked up there on
 * later calls. Layout resolution picks a skin for the request from skin usage conditions, collects
 * the template usages for the page identifier, and turns each template name into a virtual path by
 * probing precompiled and layout folders on disk. The infrastructure must be set, by a constructor
 * or by Initialize, before any other member is called.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Specialized;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Misc;

using System.Data;
using System.Data.SqlClient;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Three roles in one class: module descriptor, tag processor and action processor. Lookups
    /// that fail are mostly recorded with SetLastError and answered with null, an empty string or
    /// an empty ImageInfo rather than thrown, so templates keep rendering; ProcessAction with an
    /// unknown action name throws instead.
    /// </summary>
    public class LayoutModule : IInShopModule, IInShopModuleTagProcessor, IInShopModuleActionProcessor
    {
        /// <summary>
        /// Shared services used by every member; set by the two parameterized constructors or by
        /// Initialize, and left null by the parameterless constructor until Initialize runs.
        /// </summary>
        private InShopModuleInfrastructure infrastructure;

        #region Cache for ConfigParams
        /// <summary>
        /// Per-instance memo of the profile configuration table built by getCfgTable; once set it
        /// is returned as is, so later changes to the shared cache entry are not seen by this
        /// instance.
        /// </summary>
        private Hashtable _cfgTable = null;
        /// <summary>
        /// Per-instance memo of the language-specific configuration table from getCfgLangTable; it
        /// is filled for the language active at the first call and kept for the rest of the
        /// instance's life, even if the active language changes.
        /// </summary>
        private Hashtable _cfgLangTable = null;
        #endregion

        #region Constructors
        public LayoutModule()
            : base()
        {
        }

        /// <summary>
        /// Stores the given infrastructure so the module can be used without a separate Initialize
        /// call.
        /// </summary>
        public LayoutModule(InShopModuleInfrastructure infrastructure, HttpRequest request)
            : this()
        {
            this.infrastructure = infrastructure;
        }

        /// <summary>
        /// Builds its own infrastructure from the four given services and passes null for the
        /// remaining two constructor arguments.
        /// </summary>
        public LayoutModule(DBEngine dbEngine, LogObject logObject, CacheManager cacheManager, BusinessCore businessCore)
        {
            infrastructure = new InShopModuleInfrastructure(dbEngine, logObject, cacheManager, businessCore, null, null);
        }
        #endregion


        #region IInShopModule Members
        

        public string GetModuleName()
        {
            return "LayoutModule";
        }

        public string GetModuleDescription()
        {
            return "Operace se vzhledem prodejny";
        }

        public string GetAuthor()
        {
            return "Jan Novak & Petr Dvorak";
        }

        public string GetCompany()
        {
            return "Quaretix software a. s.";
        }

        public string GetCopyright()
        {
            return "Copyright ©2005 Quaretix software a. s.";
        }

        public int GetMajorVersion()
        {
            return 0;
        }

        public int GetMinorVersion()
        {
            return 1;
        }

        /// <summary>
        /// Method has been called always before calling of method Initialize
        /// </summary>
        public string GetActivationKey()
        {
            return "1234567890";
        }

        /// <summary>
        /// Method has been called after calling of GetActivationKey(), because the collections should not be loaded without security check, if TagProcessor is disabled
        /// </summary>
        public IInShopCollection GetCollection(string tagName, InShopModuleParametersTable parameters)
        {
            // Tag names are matched case-insensitively; only CurrencyList and LanguageList produce
            // a collection, whose current item GetCurrency and GetLanguage later read through the
            // parent identity. Any other name yields null.
            switch (tagName.ToLower())
            {
                case "currencylist": return GetCurrencyList(parameters);
                case "languagelist": return GetLanguageList(parameters);
            }
            return null;
        }

        public bool RegisterTagProcessor()
        {
            return true;
        }
        #endregion

        #region LocaleTagHandlers
        #region Collection
        /// <summary>
        /// Yields the languages attached to the active profile, the same list GetLanguageSelect
        /// renders as a switcher.
        /// </summary>
        IInShopCollection GetLanguageList(InShopModuleParametersTable parameters)
        {
            return ((Profile)infrastructure.BusinessCore.ActiveProfile).ProfileLanguages;
        }

        /// <summary>
        /// Yields the currencies enabled for the active language; each item is read by GetCurrency
        /// when a tag inside the list passes the list's identity.
        /// </summary>
        IInShopCollection GetCurrencyList(InShopModuleParametersTable parameters)
        {
            return infrastructure.BusinessCore.ActiveLanguage.EnabledCurrencies;
        }
        #endregion
        #endregion

        #region IInShopModuleInfo Members

        /// <summary>
        /// Replaces any infrastructure given to a constructor and always reports success.
        /// </summary>
        public bool Initialize(InShopModuleInfrastructure infrastructure)
        {
            this.infrastructure = infrastructure;

            return true;
        }

        /// <summary>
        /// Builds the catalogue of tags the host may call on this module, each with its parameters
        /// and default values; the names are matched case-insensitively in ProcessTag and
        /// GetCollection. The precompilable kind differs per tag: IncludeImage is NeedToRender,
        /// GetConfigValue, GetText and PageLayout are Processable, and all the others are
        /// NotPrecompilable.
        /// </summary>
        public List<InShopModuleTagInfo> GetSupportedTags()
        {
            List<InShopModuleTagInfo> tags = new List<InShopModuleTagInfo>();

            // ImageIdentifier and Alt default to an empty string and Height and Width to 0.
            InShopModuleTagInfo info = new InShopModuleTagInfo("IncludeImage", "Začlení do šablony obrázek na základě identifikátoru, skinu a jazyka.", InShopModuleTagType.Process, InShopModulePrecompilableType.NeedToRender);
            info.TagParameters.Add(new InShopModuleTagInfoParam("ImageIdentifier","Identifikátor obrázku.","",false));
            info.TagParameters.Add(new InShopModuleTagInfoParam("Alt", "Alternativni popis.","",false));
            info.TagParameters.Add(new InShopModuleTagInfoParam("Height","Výška obrázku.",0,false));
            info.TagParameters.Add(new InShopModuleTagInfoParam("Width", "Šířka obrázku.",0,false));
            tags.Add(info);

            info = new InShopModuleTagInfo("IncludeButton", "Začlení do šablony tlačítko (obrázek) na základě identifikátoru, skinu a jazyka.", InShopModuleTagType.Process, InShopModulePrecompilableType.NotPrecompilable);
            info.TagParameters.Add(new InShopModuleTagInfoParam("ImageIdentifier", "Identifikátor tlačítka (obrázku).", "", false));
            info.TagParameters.Add(new InShopModuleTagInfoParam("Alt", "Alternativni popis.", "", false));
            info.TagParameters.Add(new InShopModuleTagInfoParam("Action", "Identifikátor požadované akce.", "", false));
            info.TagParameters.Add(new InShopModuleTagInfoParam("Src", "Explicitne zadana cesta k obrazku.", "", false));
            tags.Add(info);

            info = new InShopModuleTagInfo("IncludeLinkedImage", "Začlení do šablony obrázek, ktery slouzi jako odkaz.", InShopModuleTagType.Process, InShopModulePrecompilableType.NotPrecompilable);
            info.TagParameters.Add(new InShopModuleTagInfoParam("ImageIdentifier", "Identifikátor obrázku.", "", false));
            info.TagParameters.Add(new InShopModuleTagInfoParam("AltImageIdentifier", "Identifikátor alternativního obrázku.", "", false));
            info.TagParameters.Add(new InShopModuleTagInfoParam("Alt", "Alternativni popis.", "", false));
            info.TagParameters.Add(new InShopModuleTagInfoParam("Height", "Výška obrázku.", 0, false));
            info.TagParameters.Add(new InShopModuleTagInfoParam("Width", "Šířka obrázku.", 0, false));
            tags.Add(info);

            info = new InShopModuleTagInfo("LanguageSelect", "Zobrazi prepinac jazyku.", InShopModuleTagType.Process, InShopModulePrecompilableType.NotPrecompilable);
            // ShowMode and ItemMode are the only tag parameters here given true as the last
            // argument. Their defaults behave differently in GetLanguageSelect: "code" is matched
            // by its own case, while "link" matches no case and reaches the links renderer through
            // the default branch.
            info.TagParameters.Add(new InShopModuleTagInfoParam("ShowMode", "Zpusob zobrazeni seznamu (Odkazy, rozbalovací seznam, radiová tlačítka).", "link", true));
            info.TagParameters.Add(new InShopModuleTagInfoParam("ItemMode", "Zpusob zobrazeni prvků (Kód jazyka;Název jazyka;Obrázek (vlajka);Obrázek a kód jazyka;Obrázek a název jazyka).", "code", true));
            tags.Add(info);

            info = new InShopModuleTagInfo("CurrencySelect", "Zobrazi prepinac meny.", InShopModuleTagType.Process, InShopModulePrecompilableType.NotPrecompilable);
            tags.Add(info);

            info = new InShopModuleTagInfo("GetCurrency", "Zobrazi aktualni menu.", InShopModuleTagType.Process, InShopModulePrecompilableType.NotPrecompilable);
            tags.Add(info);

            info = new InShopModuleTagInfo("GetLanguage", "Zobrazi aktualni jazyk.", InShopModuleTagType.Process, InShopModulePrecompilableType.NotPrecompilable);
            tags.Add(info);

            info = new InShopModuleTagInfo("GetItemsCount", "Zobrazi celkovy pocet prvku aktualni kolekce.", InShopModuleTagType.Process, InShopModulePrecompilableType.NotPrecompilable);
            tags.Add(info);

            info = new InShopModuleTagInfo("GetUsedQuery", "Zobrazi dotaz pouzity  pro vyber kolekce.", InShopModuleTagType.Process, InShopModulePrecompilableType.NotPrecompilable);
            tags.Add(info);

            info = new InShopModuleTagInfo("GetCollectionTime", "Zobrazi cas otevirani kolekce.", InShopModuleTagType.Process, InShopModulePrecompilableType.NotPrecompilable);
            tags.Add(info);

            info = new InShopModuleTagInfo("GetItemIndex", "Zobrazi index aktualne zobrazeneho prvku kolekce.", InShopModuleTagType.Process, InShopModulePrecompilableType.NotPrecompilable);
            tags.Add(info);

            info = new InShopModuleTagInfo("GetItemIndexOnPage", "Zobrazi index aktualne zobrazeneho prvku kolekce na strance.", InShopModuleTagType.Process, InShopModulePrecompilableType.NotPrecompilable);
            tags.Add(info);

            info = new InShopModuleTagInfo("GetPageSize", "Zobrazi strankovani kolekce.", InShopModuleTagType.Process, InShopModulePrecompilableType.NotPrecompilable);
            tags.Add(info);

            info = new InShopModuleTagInfo("GetPageCount", "Zobrazi pocet stranek pro zobrazenou kolekce.", InShopModuleTagType.Process, InShopModulePrecompilableType.NotPrecompilable);
            tags.Add(info);


            info = new InShopModuleTagInfo("GetSchema", "Vrátí schéma.", InShopModuleTagType.Process, InShopModulePrecompilableType.NotPrecompilable);
            tags.Add(info);

            info = new InShopModuleTagInfo("GetConfigValue", "Vrati hodnotu konfiguracniho parametru.", InShopModuleTagType.Process, InShopModulePrecompilableType.Processable);
            info.TagParameters.Add(new InShopModuleTagInfoParam("Config", "Jmeno konfiguracniho parametru.", "", false));
            info.TagParameters.Add(new InShopModuleTagInfoParam("Property", "Jmeno vlastnosti parametru.", "", false));
            tags.Add(info);

            info = new InShopModuleTagInfo("GetText", "Vrati jazykovou mutaci textu.", InShopModuleTagType.Process, InShopModulePrecompilableType.Processable);
            info.TagParameters.Add(new InShopModuleTagInfoParam("TextID", "Identifikator textu.", "", false));
            tags.Add(info);

            info = new InShopModuleTagInfo("GetTemplateParameter", "Vrati hodnotu parametru pouziteho v tagu CallTemplate.", InShopModuleTagType.Process, InShopModulePrecompilableType.NotPrecompilable);
            info.TagParameters.Add(new InShopModuleTagInfoParam("Parameter", "Nazev parametru.", "", false));
            tags.Add(info);

            info = new InShopModuleTagInfo("ErrorMessages", "Zobrazi jazykove zavisly textovy popis posledni chyby.", InShopModuleTagType.Process, InShopModulePrecompilableType.NotPrecompilable);
            info.TagParameters.Add(new InShopModuleTagInfoParam("Property", "Typ chyby.", "", false));
            info.TagParameters.Add(new InShopModuleTagInfoParam("Message", "Pridavny zobrazovany text.", "", false));
            info.TagParameters.Add(new InShopModuleTagInfoParam("Exception", "Explicitne zadana kontrolovana vyjimka.", "", false));
            tags.Add(info);

            info = new InShopModuleTagInfo("Head", "Upravi atributy (title, meta, link, style) v tagu <HEAD> v hlavnim layoutu.", InShopModuleTagType.Process, InShopModulePrecompilableType.NotPrecompilable);
            tags.Add(info);

            info = new InShopModuleTagInfo("DefineBlock", "Definuje  blok HTML kodu, ktery je pak v sablone zobrazen InsertBlock", InShopModuleTagType.Process, InShopModulePrecompilableType.NotPrecompilable);
            info.TagParameters.Add(new InShopModuleTagInfoParam("BlockName", "Jmeno bloku kodu", "", false));
            tags.Add(info);

            info = new InShopModuleTagInfo("InsertBlock", "Vlozi  blok HTML kodu, ktery je predtim v sablone definovan DefineBlock", InShopModuleTagType.Process, InShopModulePrecompilableType.NotPrecompilable);
            info.TagParameters.Add(new InShopModuleTagInfoParam("BlockName", "Jmeno bloku kodu", "", false));
            tags.Add(info);

            info = new InShopModuleTagInfo("PageLayout", "Zobrazi aktualne zvolene rozlozeni stranky.", InShopModuleTagType.Process, InShopModulePrecompilableType.Processable);
            tags.Add(info);

            info = new InShopModuleTagInfo("GetDomainConditions", "Vrací informace o restrikcích vázaných s názvem domény", InShopModuleTagType.Process, InShopModulePrecompilableType.NotPrecompilable);
            tags.Add(info);

            // CurrencyList and LanguageList are the two Collection tags; they are served by the
            // switch in GetCollection rather than by ProcessTag.
            info = new InShopModuleTagInfo("CurrencyList", "Seznam dostupných měn pro jazyk", InShopModuleTagType.Collection, InShopModulePrecompilableType.NotPrecompilable);
            tags.Add(info);
            
            info = new InShopModuleTagInfo("LanguageList", "Seznam dostupných jazyků", InShopModuleTagType.Collection, InShopModulePrecompilableType.NotPrecompilable);
            tags.Add(info);

            info = new InShopModuleTagInfo("ColumnEnabled", "Vrací zdali je sloupec povolen", InShopModuleTagType.Process, InShopModulePrecompilableType.NotPrecompilable);
            tags.Add(info);
            
            return tags;
        }

        /// <summary>
        /// Overload used for tags inside a collection: the parent identity is passed on so
        /// GetCurrency and GetLanguage read the collection's current item instead of the active
        /// one. Only three tag names are handled here; every other name returns null.
        /// </summary>
        public object ProcessTag(string parentIdentity, string tagName, InShopModuleParametersTable parameters)
        {
            object returnValue = null;

            switch (tagName.ToLower())
            {
                case "errormessages":   returnValue = GetErrorMessage(parameters);break;
                case "getcurrency":     returnValue = GetCurrency(parentIdentity, parameters);break;
                case "getlanguage":     returnValue = GetLanguage(parentIdentity, parameters);break;
            }
            return returnValue;
        }


        /// <summary>
        /// Overload for tags outside any collection; the name is lowercased before the switch, so
        /// template casing does not matter. GetCurrency and GetLanguage get an empty parent
        /// identity and so describe the active currency or language. Unknown names return null.
        /// </summary>
        public object ProcessTag(string tagName, InShopModuleParametersTable parameters)
        {
            switch (tagName.ToLower())
            {
                // The three image tags share one handler, which picks its source from whichever of
                // AltImageIdentifier, ImageIdentifier, Src or ImageUrl is present.
                case "includeimage":
                case "includebutton":
                case "includelinkedimage": return IncludeImage(parameters);
                case "languageselect": return GetLanguageSelect(parameters);
                case "currencyselect": return GetCurrencySelect();
                case "getitemscount": return GetItemsCount();
                case "getusedquery": return GetUsedQuery();
                case "getcollectiontime": return GetCollectionTime();
                case "getitemindex": return GetItemIndex();
                case "getitemindexonpage": return GetItemIndexOnPage();
                case "getpageindex": return GetPageIndex();
                case "getpagesize": return GetPageSize();
                case "getpagecount": return GetPageCount();
                case "getconfigvalue": return GetConfigValue(parameters);
                case "gettext": return GetText(parameters);
                case "errormessages": return GetErrorMessage(parameters);
                case "head": return GetHtmlHead(parameters);

                case "defineblock": return DefineBlock(parameters);
                case "insertblock": return InsertBlock(parameters);

                case "getcurrency": return GetCurrency(string.Empty, parameters);
                case "getlanguage": return GetLanguage(string.Empty, parameters);

                case "pagelayout": return GetPageLayout(parameters);
                case "getdomainconditions": return GetDomainConditions(parameters);
                case "getschema": return GetSchema(parameters);
                case "gettemplateparameter": return GetTemplateParameter(parameters);
                case "columnenabled": return ColumnEnabled(parameters);
            }
            return null;
        }

        /// <summary>
        /// Reads one property of the active skin's schema, "Name" when no Property parameter is
        /// given.
        /// </summary>
        public object GetSchema(InShopModuleParametersTable parameters)
        {
            string propertyName = (string)parameters.GetValue("Property", typeof(string), "Name");
            object ret;
            Schema schema = ((Skin)infrastructure.BaseShopManager.BusinessCore.ActiveSkin).Schema;

            ret = schema.GetValue(propertyName);
            if (ret is String)
            {
                // u stringu mohou vyskytnout trailing spaces
                ret = ret.ToString().Trim();
            }

            return ret;
        }

        /// <summary>
        /// Reads a value passed to CallTemplate, which the page cache holds as an
        /// AttributeCollection under "CallTemplateParameters". The name is lowercased before the
        /// lookup; without a Parameter argument the key "0" is looked up. Returns null when the
        /// page cache has no such collection.
        /// </summary>
        public object GetTemplateParameter(InShopModuleParametersTable parameters)
        {
            string parameterName = (string)parameters.GetValue("Parameter", typeof(string), "0");
            AttributeCollection parameterList = infrastructure.BaseShopManager.LoadDataFromPageCache("CallTemplateParameters") as AttributeCollection;

            if (parameterList != null && parameterName != null)
            {
                return parameterList[parameterName.ToLower()];
            }

            return null;
        }

        /// <summary>
        /// Returns one field of the start conditions kept in the page cache under
        /// "STARTCONDITIONS", or null when none are stored. "level" and "langid" are read as
        /// integers and a missing value, which reads back as int.MinValue, becomes null; any other
        /// property is returned as a string that is empty when absent.
        /// </summary>
        public object GetDomainConditions(InShopModuleParametersTable parameters)
        {
            object returnValue = null;
            InShopModuleParametersTable stratConditions = infrastructure.BaseShopManager.LoadDataFromPageCache("STARTCONDITIONS") as InShopModuleParametersTable;
            if (null != stratConditions)
            {
                string propertyName = (string)parameters.GetValue("Property", typeof(string), string.Empty);
                // Property defaults to an empty string, which falls to the string branch and reads
                // the entry stored under the empty key.
                switch (propertyName.ToLower())
                {
                    case "level":
                    case "langid":
                        int returnValueInt = (int)stratConditions.GetValue(propertyName, typeof(int), int.MinValue);
                        returnValue = (returnValueInt == int.MinValue) ? null : (object)returnValueInt;
                        break;
                    default:
                        returnValue = stratConditions.GetValue(propertyName, typeof(string), string.Empty);
                        break;
                }

            }
            return returnValue;
        }
        #endregion

        #region IInShopModuleCollection Members

        /// <summary>
        /// This three-argument overload answers every call with null; collections come only from
        /// the two-argument GetCollection.
        /// </summary>
        public IInShopCollection GetCollection(string tagName, string Identity, InShopModuleParametersTable parameters)
        {
            return null;
        }

        #region TagHandlers

        /// <summary>
        /// Fills an ImageInfo for the image tags. Sources are tried in a fixed order:
        /// AltImageIdentifier when UseAlt is true, then ImageIdentifier, then an explicit Src, then
        /// ImageUrl; if none is present the returned ImageInfo stays empty. A missing database item
        /// is ignored and any other failure is recorded with SetLastError; in both cases the
        /// ImageInfo is returned as far as it was filled.
        /// </summary>
        private ImageInfo IncludeImage(InShopModuleParametersTable parameters)
        {
            ImageInfo imageInfo = new ImageInfo();
            try
            {
                // The inheritance name is parsed by Enum.TryParse without ignoring case, so
                // "LANGUAGE" or the number "1" selects LANGUAGE, while "language" does not parse
                // and falls back to NONE, the same outcome as the default "none".
                string strInheritance = (string)parameters.GetValue("inheritance", typeof(string), "none");
                EnumImageInheritance inheritance;
                if (!System.Enum.TryParse<EnumImageInheritance>(strInheritance, out inheritance))
                    inheritance = EnumImageInheritance.NONE;
                

                // When both an alternative identifier and a true UseAlt are given, the alternative
                // image wins over ImageIdentifier.
                if (parameters.IsDefined("AltImageIdentifier", string.Empty) && (bool)parameters["UseAlt"])
                {
                    imageInfo = GetImageInfo(parameters["AltImageIdentifier"].ToString(), inheritance);
                }
                else if (parameters.IsDefined("ImageIdentifier", string.Empty))
                {
                    imageInfo = GetImageInfo(parameters["ImageIdentifier"].ToString(), inheritance);
                }
                else
                {
                    string src;
                    if (parameters.IsDefined("Src", string.Empty))
                    {
                        src = Convert.ToString(parameters["Src"]);
                        if (!src.StartsWith("http://"))
                            src = UrlPath.MakeVirtualPathAppAbsolute(src);
                        imageInfo.Path = src;
                    }
                    else if (parameters.IsDefined("ImageUrl", string.Empty))
                    {
                        src = Convert.ToString(parameters["ImageUrl"]);
                        if (!src.StartsWith("http://"))
                            src = UrlPath.MakeVirtualPathAppAbsolute(src);
                        imageInfo.Path = src;
                    }
                }
                    
            }
            catch (EdbItmNotExists)
            {
                // ignorujeme
            }
            catch (Exception e)
            {
                infrastructure.BaseShopManager.SetLastError(e);
            }


            return imageInfo;
        }

        private ImageInfo GetImageInfo(string strImageIdent)
        {
            return GetImageInfo(strImageIdent, EnumImageInheritance.NONE);
        }        

        /// <summary>
        /// Looks the identifier up in the image table that SaveImagesToCache stored for the active
        /// schema and language. When that entry is empty, the inheritance mode decides the
        /// fallbacks: LANGUAGE retries with the default language, SCHEMA with the default skin's
        /// schema, and LANGUAGESCHEMA tries several combinations in turn; NONE tries nothing more.
        /// Any exception yields an ImageInfo with an empty path and int.MinValue for both sizes.
        /// </summary>
        private ImageInfo GetImageInfo(string strImageIdent, EnumImageInheritance inheritance)
        {
            ImageInfo imageInfo;
            try
            {
                // With schema 4 and language 2 the key is "SchemaID_4_&_LanguageID_2";
                // LoadImageInfoFromCache addresses the shared cache by the hash code of this
                // string, exactly as SaveImagesToCache stores it.
                string strKeyForImageTable = string.Format("SchemaID_{0}_&_LanguageID_{1}",
                    ((Skin)infrastructure.BusinessCore.ActiveSkin).Schema.IDSchema.ToString(),
                    infrastructure.BusinessCore.ActiveLanguage.IDLanguage.ToString());
                imageInfo = LoadImageInfoFromCache(strKeyForImageTable, strImageIdent);
                Skin skin;
                if (imageInfo.IsEmpty)
                {
                    switch (inheritance)
                    {
                        case EnumImageInheritance.LANGUAGE:
                            strKeyForImageTable = string.Format("SchemaID_{0}_&_LanguageID_{1}",
                                ((Skin)infrastructure.BusinessCore.ActiveSkin).Schema.IDSchema.ToString(),
                                infrastructure.BusinessCore.GetDefaultLanguage().IDLanguage.ToString());
                            imageInfo = LoadImageInfoFromCache(strKeyForImageTable, strImageIdent);
                            break;
                        case EnumImageInheritance.SCHEMA:
                            skin = GetDefaultSkin(infrastructure.BusinessCore.ActiveProfile as Profile);
                            strKeyForImageTable = string.Format("SchemaID_{0}_&_LanguageID_{1}",
                                skin.IDSchema,
                                infrastructure.BusinessCore.ActiveLanguage.IDLanguage.ToString());
                            imageInfo = LoadImageInfoFromCache(strKeyForImageTable, strImageIdent);
                            break;
                        // Each step runs only while the previous one found nothing, so the first
                        // hit in the order active schema with default language, default schema
                        // with active language, default schema with default language is kept.
                        case EnumImageInheritance.LANGUAGESCHEMA:
                            strKeyForImageTable = string.Format("SchemaID_{0}_&_LanguageID_{1}",
                                ((Skin)infrastructure.BusinessCore.ActiveSkin).Schema.IDSchema.ToString(),
                                infrastructure.BusinessCore.GetDefaultLanguage().IDLanguage.ToString());
                            imageInfo = LoadImageInfoFromCache(strKeyForImageTable, strImageIdent);
                            if (imageInfo.IsEmpty)
                            {
                                skin = GetDefaultSkin(infrastructure.BusinessCore.ActiveProfile as Profile);
                                strKeyForImageTable = string.Format("SchemaID_{0}_&_LanguageID_{1}",
                                    skin.IDSchema,
                                    infrastructure.BusinessCore.ActiveLanguage.IDLanguage.ToString());
                                imageInfo = LoadImageInfoFromCache(strKeyForImageTable, strImageIdent);

                                if(imageInfo.IsEmpty)
                                {
                                    strKeyForImageTable = string.Format("SchemaID_{0}_&_LanguageID_{1}",
                                    skin.IDSchema,
                                    infrastructure.BusinessCore.GetDefaultLanguage().IDLanguage.ToString());
                                    imageInfo = LoadImageInfoFromCache(strKeyForImageTable, strImageIdent);
                                }
                            }
                            break;
                    }
                }
            }
            catch(Exception)
            {
                imageInfo = new ImageInfo(string.Empty, int.MinValue, int.MinValue);
            }
            return imageInfo;
        }

        /// <summary>
        /// Renders the language switcher. ItemMode picks the item builder and ShowMode picks the
        /// markup; every builder returns a ListItemCollection whose values are language IDs, which
        /// is why the casts to ListItemCollection below hold. Unknown ItemMode values fall back to
        /// language codes and unknown ShowMode values to links.
        /// </summary>
        private object GetLanguageSelect(InShopModuleParametersTable parameters)
        {
            string strReturnValue = string.Empty;

            string showMode = (string)parameters["ShowMode"];
            string itemMode = (string)parameters["ItemMode"];

            Profile profile = (Profile)infrastructure.BusinessCore.ActiveProfile;
            ProfileLanguageCollection profileLanguages = profile.ProfileLanguages;

            IEnumerable items = null;

            // itemMode is lowercased first, so "ImageWithCode" and "imagewithcode" both select
            // flags with codes.
            switch (itemMode.ToLower())
            {
                case "code": items = GetLanguageCodeItems(profileLanguages);break;
                case "name": items = GetLanguageNameItems(profileLanguages);break;
                case "image": items = GetLanguageFlagsItems(profileLanguages);break;
                case "imagewithcode": items = GetLanguageFlagsWithCodeItems(profileLanguages);break;
                case "imagewithname": items = GetLanguageFlagsWithNameItems(profileLanguages);break;
                default:items = GetLanguageCodeItems(profileLanguages);break;
            }

            // The registered default "link" matches no case and goes to GetLanguageLinks, which
            // renders one div per language because the name does not end in "horizontal";
            // "linkhorizontal" gives inline links instead.
            switch(showMode.ToLower())
            {
                case "linkhorizontal":
                case "linkvertical":
                    strReturnValue = GetLanguageLinks((ListItemCollection)items, parameters);
                    break;
                case "radiobuttonhorizontal":
                case "radiobuttonvertical":
                    strReturnValue = GetRadioButtonLanguageSelect((ListItemCollection)items, parameters);
                    break;
                case "select":
                    strReturnValue = GetComboLanguageSelect((ListItemCollection)items, parameters);
                    break;
                default:
                    strReturnValue = GetLanguageLinks((ListItemCollection)items, parameters);
                    break;
            }
            return strReturnValue;
        }

        /// <summary>
        /// Renders a self-posting currency form: a drop-down named CurrID and a hidden field
        /// action=DoChangeCurrency, submitted to scripts/shop.aspx when the selection changes,
        /// which ProcessAction dispatches to DoChangeCurrency. The currencies listed are those
        /// enabled for the language in ActualLanguageID.
        /// </summary>
        private object GetCurrencySelect()
        {
            StringWriter sw = new StringWriter();
            HtmlTextWriter html = new HtmlTextWriter(sw);

            html.Write(@"<form id=""changecurrform"" action=""scripts/shop.aspx"" method=""post""><div>");

            // dropdown
            DropDownList ddlCurrency = new DropDownList();

            Quaretix.InShop.BusinessLayer.Language lang = infrastructure.BusinessCore.GetLanguage(infrastructure.BaseShopManager.ActualLanguageID);
            CurrenciesForLanguageCollection curs = new CurrenciesForLanguageCollection(infrastructure.BusinessCore, "CurrenciesForLanguagesCollection", lang);

            CurrenciesForLanguage cur;
            int i;
            for(i = 0; i < curs.Count; i++)
            {
                cur = curs[i];
                ListItem item = new ListItem(cur.Currency.Code, cur.Currency.IDCurrency.ToString());
                ddlCurrency.Items.Add(item);
                // Selects the currency stored in ActualCurrencyID; int.MinValue means none is
                // stored yet, in which case the loop only builds the list.
                if (infrastructure.BaseShopManager.ActualCurrencyID != int.MinValue)
                    if (cur.Currency.IDCurrency == infrastructure.BaseShopManager.ActualCurrencyID)
                    {
                        ddlCurrency.SelectedIndex = ddlCurrency.Items.IndexOf(item);
                    }
            }


            // With no match, the language's own currency is selected; if that ID is not in the
            // list either, FindByValue returns null, IndexOf gives -1 and the selection stays
            // cleared.
            if (ddlCurrency.SelectedItem == null)
                ddlCurrency.SelectedIndex = ddlCurrency.Items.IndexOf(ddlCurrency.Items.FindByValue(lang.IDCurrency.ToString()));

            // AddAttribute queues attributes for the next tag the writer opens, so the name and
            // onchange attributes land on the select element the drop-down renders first.
            html.AddAttribute(HtmlTextWriterAttribute.Name, "CurrID");
            html.AddAttribute(HtmlTextWriterAttribute.Onchange, "form.submit()");
            ddlCurrency.RenderControl(html);

            // hidden
            HiddenField hfKey = new HiddenField();
            // The same queuing puts name=action and value=DoChangeCurrency on the hidden input,
            // which is what routes the post to DoChangeCurrency.
            html.AddAttribute(HtmlTextWriterAttribute.Name, "action");
            html.AddAttribute(HtmlTextWriterAttribute.Value, "DoChangeCurrency");
            hfKey.RenderControl(html);

            html.Write("</div></form>");

            // InnerWriter is the StringWriter wrapped above, so this returns all markup written so
            // far.
            return html.InnerWriter.ToString();
        }

        /// <summary>
        /// The collection accessors that follow report on the collection currently being rendered,
        /// taken from BaseShopManager; counts, indexes and page numbers are returned as strings,
        /// while the query, the time and the item index are passed through as they are.
        /// </summary>
        private object GetItemsCount()
        {
            return infrastructure.BaseShopManager.ActualCollectionItemsCount.ToString();
        }

        private object GetUsedQuery()
        {
            return infrastructure.BaseShopManager.ActualCollectionUsedQuery;
        }

        private object GetCollectionTime()
        {
            return infrastructure.BaseShopManager.ActualCollectionTime;
        }

        private object GetItemIndex()
        {
            return infrastructure.BaseShopManager.ActualCollectionItemIndex;
        }

        private object GetItemIndexOnPage()
        {
            return infrastructure.BaseShopManager.ActualCollectionItemIndexOnPage.ToString();
        }

        private object GetPageIndex()
        {
            return infrastructure.BaseShopManager.ActualCollectionPageIndex.ToString();
        }

        private object GetPageCount()
        {
            return infrastructure.BaseShopManager.ActualCollectionPageCount.ToString();
        }

        private object GetPageSize()
        {
            return infrastructure.BaseShopManager.ActualCollectionPageSize.ToString();
        }

        /// <summary>
        /// Loads a page identifier by name; ViewTemplate calls it once for each semicolon-separated
        /// identifier.
        /// </summary>
        private PageIdentifier GetPageIdentifier(string name)
        {
            return new PageIdentifier(infrastructure.BusinessCore, name);
        }
        #endregion

        #region Profile config handler
        /// <summary>
        /// Loads the profile's languages and returns the ID of the one marked default; if none is
        /// marked, the loop ends on the last entry and that entry's ID is returned.
        /// </summary>
        public int GetDefaultLanguageID(int profileID)
        {
            Profile profil = GetProfile(profileID);

            ProfileLanguageCollection profileLanguages = new ProfileLanguageCollection(infrastructure.BusinessCore, "ProfileLanguageCollection", profil);
            ProfileLanguage profLang = null;
            
            for(int i = 0; i < profileLanguages.Count; i++)
            {
                profLang = profileLanguages[i];
                if (profLang.IsDefault)
                {
                    break;
                }
            }

            return profLang.IDLanguage;             
            
        }

        /// <summary>
        /// Same scan as the ID-based overload, for an already loaded profile; again the last entry
        /// stands in when none is marked default.
        /// </summary>
        public int GetDefaultLanguageID(Profile profile)
        {
            ProfileLanguageCollection profileLanguages = new ProfileLanguageCollection(infrastructure.BusinessCore, "ProfileLanguageCollection", profile);
            ProfileLanguage profLang = null;
            for (int i = 0; i < profileLanguages.Count; i++)
            {
                profLang = profileLanguages[i];
                if (profLang.IsDefault)
                {
                    break;
                }
            }


            return profLang.IDLanguage;
        }

        public int GetDefaultCurrencyID(int languageID)
        {
            Quaretix.InShop.BusinessLayer.Language lang = new Quaretix.InShop.BusinessLayer.Language(infrastructure.BusinessCore, infrastructure.BaseShopManager.ActualLanguageID);
            return lang.IDCurrency;
        }

        /// <summary>
        /// Delegates to the ID overload, so the result is a freshly read table, not the cached one.
        /// </summary>
        public Hashtable GetConfigValues(Profile profile)
        {
            return GetConfigValues(profile.IDProfile);
        }

        /// <summary>
        /// Nacte z DB hodnoty konfiguracnich parametru zavisle na jazyku pro zvoleny profil
        /// </summary>
        /// <param name="IDProfile">Identifikator profilu</param>
        /// <param name="IDLanguage">Identifikator jazyka</param>
        /// <returns></returns>
        public Hashtable GetConfigLangValues(int IDProfile, int IDLanguage)
        {
            // Each row of sp_read_ConfigLangValues becomes one entry keyed by tag name plus
            // property name, lowercased, with the value converted to the type named in
            // TagProperty_Type; tag "MailBasic" with property "MailFormat" gives the key
            // "mailbasicmailformat". A row that fails to convert is recorded together with its key
            // and skipped; a failure of the whole call returns the rows read so far.
            Hashtable configValues = new Hashtable();
            SqlDataReader rsd = null;
            try
            {
                string strKeyConfig = null;
                object configValue = null;
                Type typeConfig = null;

                SqlParameter[] sqlParam = new SqlParameter[2];
                sqlParam[0] = new SqlParameter("@intIDProfile", DbType.Int32);
                sqlParam[0].Value = IDProfile;
                sqlParam[1] = new SqlParameter("@intIDLanguage", DbType.Int32);
                sqlParam[1].Value = IDLanguage;

                using (rsd = infrastructure.DBEngine.ExecuteReader(System.Data.CommandType.StoredProcedure, "sp_read_ConfigLangValues", sqlParam))
                {
                    while (rsd.Read())
                    {
                        try
                        {
                            strKeyConfig = (Convert.ToString(rsd["Tag_Name"]) + Convert.ToString(rsd["TagProperty_Name"])).ToLower();
                            typeConfig = Type.GetType(Convert.ToString(rsd["TagProperty_Type"]));
                            configValue = infrastructure.BaseShopManager.ConvertToSystemType(rsd["TagProperty_Value"], typeConfig);
                            // Indexer assignment, so a later row with the same key replaces an
                            // earlier one without error.
                            configValues[strKeyConfig] = configValue;
                        }
                        catch (Exception e)
                        {
                            infrastructure.SetLastError(e, string.Format("Read Config Param {0}",strKeyConfig));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                infrastructure.SetLastError(e);
            }
            finally
            {
                if (rsd != null) rsd.Close();
            }
            return configValues;
        }

        /// <summary>
        /// Reads the profile-wide configuration through sp_read_ConfigValues into a table keyed the
        /// same way as GetConfigLangValues. This is the table getCfgTable caches under the hashed
        /// "ConfigValues" key and that GetConfigValue(Tag, ...) consults before reading the Tag
        /// itself. Row errors are recorded and skipped as in the language version.
        /// </summary>
        public Hashtable GetConfigValues(int IDProfile)
        {

            Hashtable configValues = new Hashtable();
            SqlDataReader rsd = null;
            try
            {
                string strKeyConfig = null;
                object configValue = null;
                Type typeConfig = null;

                SqlParameter[] sqlParam = new SqlParameter[1];
                sqlParam[0] = new SqlParameter("@intIDProfile", DbType.Int32);
                sqlParam[0].Value = IDProfile;

                using (rsd = infrastructure.DBEngine.ExecuteReader(System.Data.CommandType.StoredProcedure, "sp_read_ConfigValues", sqlParam))
                {
                    while (rsd.Read())
                    {
                        try
                        {
                            strKeyConfig = (Convert.ToString(rsd["Tag_Name"]) + Convert.ToString(rsd["TagProperty_Name"])).ToLower();
                            typeConfig = Type.GetType(Convert.ToString(rsd["TagProperty_Type"]));
                            // Chooses between the stored value and the default: when the result
                            // set has six or more columns the column at ordinal 5 decides,
                            // otherwise the one at ordinal 2; a non-null value there means
                            // TagProperty_Value is used, and a database null means
                            // TagProperty_DefaultValue is used.
                            if ((rsd.FieldCount >= 6 && !rsd.IsDBNull(5)) || (rsd.FieldCount < 6 && !rsd.IsDBNull(2)))
                                configValue = infrastructure.BaseShopManager.ConvertToSystemType(rsd["TagProperty_Value"], typeConfig);
                            else
                                configValue = infrastructure.BaseShopManager.ConvertToSystemType(rsd["TagProperty_DefaultValue"], typeConfig);
                            // Remove followed by Add keeps the last row for a repeated key; Add
                            // alone would throw on the repeat.
                            if (configValues.Contains(strKeyConfig)) configValues.Remove(strKeyConfig);
                            configValues.Add(strKeyConfig, configValue);
                        }
                        catch (Exception e)
                        {
                            infrastructure.SetLastError(e, string.Format("Read Config Param {0}", strKeyConfig));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                infrastructure.SetLastError(e);
            }
            finally
            {
                if (rsd != null) rsd.Close();
            }
            return configValues;
        }


        /// <summary>
        /// Tag entry point: both Config and Property must be present, otherwise null is returned
        /// without any lookup.
        /// </summary>
        private object GetConfigValue(InShopModuleParametersTable parameters)
        {
            object configValue = null;
            if (parameters.IsDefined("Config", string.Empty) && parameters.IsDefined("Property", string.Empty))
                configValue = GetConfigValue(parameters["Config"].ToString(), parameters["Property"].ToString());

            return configValue;

        }

        /// <summary>
        /// Resolves a configuration value in up to three steps. With an active language, the
        /// language-specific table is tried first and a hit is returned at once; then the profile
        /// table answers, giving string.Empty for a key it lacks. Only if no profile table is
        /// available is the Tag loaded and read directly, and a Tag that cannot be loaded also
        /// gives string.Empty.
        /// </summary>
        public object GetConfigValue(string config, string property)
        {
            Tag tag = null;
            if (Core.ActiveLanguage != null)
            {
                //language specific configvalue
                Hashtable cacheValueLang = getCfgLangTable();
                if (cacheValueLang != null)
                {
                    // Keys are config name plus property name, lowercased, matching how
                    // GetConfigValues and GetConfigLangValues build them; "CustomizeLayout" with
                    // "TitlePageLayout" gives "customizelayouttitlepagelayout".
                    string keyLang = (config + property).ToLower();
                    if (cacheValueLang.Contains(keyLang))
                        return cacheValueLang[keyLang];
                }
            }
            Hashtable cacheValue = getCfgTable();

            if (cacheValue != null)
            {
                string key = (config + property).ToLower();
                return cacheValue.Contains(key) ? cacheValue[key] : string.Empty;
            }
            else
            {
                try
                {
                    tag = GetTag(config);
                }
                catch { }
                return tag != null ? GetConfigValue(tag, property) : string.Empty;
            }
        }

        /// <summary>
        /// Returns the profile configuration table, building it at most once per instance. The
        /// shared cache is checked first under the hash of "ConfigValues"; on a miss the table is
        /// read for the active profile, or for profile ID 1 when no profile is active, and saved
        /// back so other instances find it.
        /// </summary>
        private Hashtable getCfgTable()
        {
            if (_cfgTable != null)
                return _cfgTable;
            Hashtable cacheValue = (Hashtable)infrastructure.BaseShopManager.LoadDataFromCache(typeof(Hashtable), "ConfigValues".GetHashCode());
            if (cacheValue == null)
            {
                int IDProfile = infrastructure.BusinessCore.ActiveProfile == null
                    ? 1
                    : ((BaseBusinessObject)infrastructure.BusinessCore.ActiveProfile).PrimaryKey;
                cacheValue = GetConfigValues(IDProfile);
                infrastructure.BaseShopManager.SaveDataToCache("ConfigValues".GetHashCode(), cacheValue);
            }
            _cfgTable = cacheValue;
            return cacheValue;
        }

        /// <summary>
        /// Same pattern for language-dependent values, keyed by the hash of "ConfigValues", the
        /// language ID and " LANG"; for language 2 the hashed string is "ConfigValues2 LANG". It
        /// reads Core.ActiveLanguage, which GetConfigValue checks for null before calling.
        /// </summary>
        private Hashtable getCfgLangTable()
        {
            if (_cfgLangTable != null)
                return _cfgLangTable;
            int strCacheHashName = string.Concat("ConfigValues", Core.ActiveLanguage.IDLanguage," LANG").GetHashCode();
            Hashtable cacheValue = (Hashtable)infrastructure.BaseShopManager.LoadDataFromCache(typeof(Hashtable), strCacheHashName);
            if (cacheValue == null)
            {
                int IDProfile = infrastructure.BusinessCore.ActiveProfile == null
                    ? 1
                    : ((BaseBusinessObject)infrastructure.BusinessCore.ActiveProfile).PrimaryKey;
                cacheValue = GetConfigLangValues(IDProfile, Core.ActiveLanguage.IDLanguage);
                infrastructure.BaseShopManager.SaveDataToCache(strCacheHashName, cacheValue);
            }
            _cfgLangTable = cacheValue;
            return cacheValue;
        }

        /// <summary>
        /// Reads one property of a loaded Tag. The shared "ConfigValues" table is checked first
        /// with the same lowercased key; on a miss the Tag's property is converted to its declared
        /// type, using the stored value when there is one and the property's default otherwise. A
        /// property the Tag does not have, or any failure, leaves null, and failures are recorded.
        /// </summary>
        public object GetConfigValue(Tag tag, string property)
        {
            object configValue = null;
            try
            {
                Hashtable cacheValue = (Hashtable)infrastructure.BaseShopManager.LoadDataFromCache(typeof(Hashtable), "ConfigValues".GetHashCode());
                if (cacheValue != null)
                {
                    string key = (tag.Name + property).ToLower();
                    if (cacheValue.Contains(key))
                        configValue = cacheValue[key];
                }

                if (configValue == null)
                {  
                    TagProperties tagProperty = tag.GetTagProperty(property);
                    if (tagProperty != null)
                    {
                        TagPropertiesValues value = tagProperty.TagValue;
                        if (value != null)
                            configValue = infrastructure.BaseShopManager.ConvertToSystemType(value.Value, tagProperty.Type);
                        else
                            configValue = infrastructure.BaseShopManager.ConvertToSystemType(tagProperty.DefaultValue, tagProperty.Type);
                    }
                }
            }
            catch (System.Exception e)
            {
                infrastructure.BaseShopManager.SetLastError(e);
            }
            return configValue;
        }

        /// <summary>
        /// Walks the tags in order and stops at the first value that is neither null nor blank
        /// after trimming: if tag A gives "  " and tag B gives "html", the result is "html". When
        /// nothing qualifies, the value from the last tag tried is returned, which may be null or
        /// blank; an empty list gives null. Each item is cast straight to Tag.
        /// </summary>
        public object GetConfigValue(List<object> configs, string property)
        {
            object retVal = null;
            try
            {
                foreach (object tag in configs)
                {
                    retVal = GetConfigValue((Tag)tag, property);
                    if (retVal != null && retVal.ToString().Trim() != string.Empty)
                    {
                        break;
                    }
                }
            }
            catch (System.Exception e)
            {
                infrastructure.BaseShopManager.SetLastError(e);
            }

            return retVal;
        }

        /// <summary>
        /// Like the previous overload, but a value equal to ignoreValue, ignoring case, also counts
        /// as missing: with ignoreValue "default", a first tag giving "Default" and a second giving
        /// "text" returns "text". As before, the last value tried comes back when nothing
        /// qualifies.
        /// </summary>
        public object GetConfigValue(List<object> configs, string property, string ignoreValue)
        {
            object retVal = null;
            try
            {
                foreach (object tag in configs)
                {
                    retVal = GetConfigValue((Tag)tag, property);
                    if (retVal != null)
                        if (retVal.ToString().Trim() != string.Empty && retVal.ToString().ToLower() != ignoreValue.ToLower())
                        {
                            break;
                        }
                }
            }
            catch (System.Exception e)
            {
                infrastructure.BaseShopManager.SetLastError(e);
            }

            return retVal;
        }
        #endregion

        #region User texts handler
        /// <summary>
        /// Looks a text up in three places, cheapest first: the shared cache filled by
        /// SaveTextsToCache, then the page cache filled by SaveTextsTableToPageCache, then the
        /// database. A database hit also copies every text of the same text group into the page
        /// cache, so later texts of that group on the same page skip the database. An empty
        /// identifier returns null, and any exception returns string.Empty.
        /// </summary>
        public string GetTextValue(string txtIdentifier)
        {
            string strTextValue = null;

            try
            {
                if (txtIdentifier != string.Empty)
                {
                    // Key format shared with SaveTextsToCache; profile 3 and language 2 give
                    // "ProfileID_3_&_LanguageID_2". The shared cache is addressed by this string's
                    // hash code, the page cache by the lowercased string.
                    string strKeyForTextsTable = string.Format("ProfileID_{0}_&_LanguageID_{1}", 
                        ((BaseBusinessObject)infrastructure.BusinessCore.ActiveProfile).PrimaryKey.ToString(), 
                        infrastructure.BusinessCore.ActiveLanguage.IDLanguage.ToString());

                    strTextValue = LoadTextFromMemoryCache(strKeyForTextsTable, txtIdentifier);
                    if (strTextValue == null)
                    {    
                        strTextValue = LoadTextFromPageCache(strKeyForTextsTable, txtIdentifier);

                        if (strTextValue == null)
                        {
                            UserText userText = new UserText(infrastructure.BusinessCore, txtIdentifier);
                            strTextValue = userText.GetTextValue();
                            // Only a text that belongs to at least one text group triggers the
                            // copy of its group.
                            if (userText.UserTextInTextGroups.Count > 0)
                            {
                                SaveTextsTableToPageCache(strKeyForTextsTable, userText.TextGroup.SelectedUserTexts);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                strTextValue = string.Empty;
            }
            
            return strTextValue;
        }

        /// <summary>
        /// Returns null instead of throwing when no text has this identifier; other exceptions
        /// still propagate to the caller.
        /// </summary>
        public UserText GetUserText(string txtIdentifier)
        {
            try
            {
                return new UserText(infrastructure.BusinessCore, txtIdentifier);
            }
            catch (EdbItmNotExists)
            {
                return null;
            }

        }

        /// <summary>
        /// Adds a group's texts to the page-cache table for the profile and language key. The first
        /// call creates the table, skipping any text whose value cannot be read, and stores it
        /// under the lowercased key; later calls add to the existing table. Any other failure
        /// abandons the remaining texts without recording an error.
        /// </summary>
        private void SaveTextsTableToPageCache(string textsKey, object texts)
        {
            try
            {
                if (infrastructure.BaseShopManager != null)
                {
                    if (!infrastructure.BaseShopManager.IsDataInPageCache(textsKey))
                    {
                        InShopTextsTable textsTable = new InShopTextsTable();
                        for (int i = 0; i < ((UserTextForGroupCollection)texts).Count; i++)
                        {
                            try
                            {
                                UserText userText = (UserText)((UserTextForGroupCollection)texts)[i];
                                string strTextValue = userText.GetTextValue();
                                textsTable.Add(userText.UserTextIdentifier,strTextValue);
                            }
                            catch
                            {
                            }
                        }
                        infrastructure.BaseShopManager.SaveDataToPageCache(textsKey.ToLower(), textsTable);
                    }
                    else
                    {
                        for (int i = 0; i < ((UserTextForGroupCollection)texts).Count; i++)
                        {
                            UserText userText = (UserText)((UserTextForGroupCollection)texts)[i];
                            string strTextValue = userText.GetTextValue();
                            ((InShopTextsTable)infrastructure.BaseShopManager.PageCache[textsKey.ToLower()]).Add(userText.UserTextIdentifier, strTextValue);
                        }
                    }
                }
            }
            catch
            {}
        }

        /// <summary>
        /// Tag handler for user texts. Unless HtmlDisabled is true, a text that SafeHtml does not
        /// recognise as HTML is passed through SafeHtml.SimpleFilter; texts recognised as HTML are
        /// returned as stored. Without TextID the result is an empty string.
        /// </summary>
        private string GetText(InShopModuleParametersTable parameters)
        {
            bool bValidate = !(bool)parameters.GetValue("HtmlDisabled", typeof(bool), false);
                
            string returnValue = string.Empty;

            if (parameters.IsDefined("TextID", string.Empty))
            {
                returnValue = GetTextValue(parameters["TextID"].ToString());
                if (!SafeHtml.IsHtml(returnValue) && bValidate) returnValue = SafeHtml.SimpleFilter(returnValue);

            }
            return returnValue;
        }

        /// <summary>
        /// Builds error output from BaseShopManager.ErrorList for the ErrorMessages tag. Property
        /// selects what is shown and Message appends detail from the selected error; with no errors
        /// recorded the result is empty, or "false" when Property is "test".
        /// </summary>
        private string GetErrorMessage(InShopModuleParametersTable parameters)
        {
            string ret = string.Empty;
            string property = string.Empty;
            string strRow;

            if (parameters.IsDefined("Property", string.Empty))
            {
                property = parameters["Property"].ToString().ToLower();
                // The "test" probe starts as "false" so that it stays false when the error list is
                // empty; the switch below sets "true" only when errors exist.
                if (property == "test") ret = "false";
            }

            if (infrastructure.BaseShopManager.ErrorList != null && infrastructure.BaseShopManager.ErrorList.Count > 0)
            {
                Error err = null;
                switch (property)
                {
                    case "usererror":
                        // On a local-host request every error is shown formatted; elsewhere the
                        // first error's exception type name is used as a text identifier, so the
                        // wording shown to users comes from GetTextValue.
                        if (infrastructure.BaseShopManager.IsLocalHost)
                            ret = infrastructure.BaseShopManager.ErrorList.GetAllErrorsFormated();
                        else
                        {
                            err = infrastructure.BaseShopManager.ErrorList.GetFirstError();
                            ret = GetTextValue(err.LastException.GetType().Name);
                            // When the looked-up text is the literal "EOrderMethodsNotSupported",
                            // compared ignoring case, the exception's own message is shown
                            // instead.
                            if (ret.Equals("EOrderMethodsNotSupported", StringComparison.OrdinalIgnoreCase))
                            {
                                ret = err.LastException.Message;
                            }

                            // A type name with no text gives string.Empty, and then the bare type
                            // name is shown.
                            if (ret == string.Empty)
                                ret = err.LastException.GetType().Name;

                        }
                        break;
                    case "firsterror":
                        err = infrastructure.BaseShopManager.ErrorList.GetFirstError();
                        ret = err.LastException.GetType().Name;
                        break;
                    // Property must be "lastterror", spelled as here, to get the last error in
                    // formatted form.
                    case "lastterror":
                        err = infrastructure.BaseShopManager.ErrorList.GetLastError();
                        ret = err.Formated();
                        break;
                    case "allerrors":
                        ret = infrastructure.BaseShopManager.ErrorList.GetAllErrorsFormated();
                        break;
                    case "test":
                        ret = "true";
                        // With an Exception parameter, "true" holds only if it equals the first
                        // error's exception type name, ignoring case;
                        // Exception="EIncorrectInputFormat" with a first error of that type gives
                        // "true", any other type gives "false".
                        if (parameters.IsDefined("Exception", string.Empty) && parameters["Exception"].ToString().ToLower() != infrastructure.BaseShopManager.ErrorList.GetFirstError().LastException.GetType().Name.ToLower()) ret = "false";
                        break;
                    default:
                        // A missing or unknown Property selects the first error without producing
                        // text itself, so only a Message part can produce output.
                        err = infrastructure.BaseShopManager.ErrorList.GetFirstError();
                        break;
                }

                // err stays null for "allerrors", "test" and the local-host "usererror" path, so
                // Message is ignored in those cases.
                if (err != null && parameters.IsDefined("Message", string.Empty))
                {
                    switch (parameters["Message"].ToString().ToLower())
                    {
                        case "message":
                            // Message, array and table details are appended on a new line when ret
                            // already has text, otherwise they become the whole output.
                            if (err.UserMessage != null && err.UserMessage != string.Empty) ret = ret == string.Empty ? err.UserMessage : (ret + "\r\n" + err.UserMessage);
                            break;
                        case "array":
                            // The array is joined with commas; an empty or missing array is
                            // reported as the word "EMPTY".
                            if (err.UserArray != null && err.UserArray.Count > 0) ret = ret == string.Empty ? StaticFunctions.ArrayToString(err.UserArray, ",") : (ret + "\r\n" + StaticFunctions.ArrayToString(err.UserArray, ","));
                            else ret = ret == string.Empty ? "EMPTY" : ret + "\r\n" + "EMPTY";
                            break;
                        // Table mode replaces ret with the single row named by Row, and only when
                        // that row exists; otherwise ret is left as it was.
                        case "table":
                            if (err.UserTable != null && err.UserTable.Count > 0)
                            {
                                if (parameters.IsDefined("Row", string.Empty))
                                {
                                    strRow = parameters["Row"].ToString();
                                    if (err.UserTable.Contains(strRow))
                                        ret = err.UserTable[strRow].ToString();
                                }
                            }
                            break;
                    }
                }
            }
            return ret;
        }


        #endregion

        #region Html head
        /// <summary>
        /// Merges HEAD settings parsed from the tag's Text into the page cache under "htmlhead" and
        /// always returns an empty string, so the tag renders nothing itself. The first call stores
        /// a clone of the parsed table; later calls merge entry by entry: title is replaced, metas
        /// and links are added, and any other part keeps its first value.
        /// </summary>
        private string GetHtmlHead(InShopModuleParametersTable parameters)
        {
            if (parameters.IsDefined("Text", string.Empty))
            {
                IInshopParser parser = infrastructure.BaseShopManager.GetParser(infrastructure);
                // The parser is asked for the HTMLHEAD form, which comes back as a Hashtable of
                // head parts keyed by names such as title, metas and links.
                Hashtable retHeadParam = (Hashtable)parser.Parse(parameters["Text"], ParseType.HTMLHEAD);
                if (retHeadParam != null && retHeadParam.Count > 0)
                {
                    // pokud jeszte neexistuje cache, vsechno si ulozime
                    if (infrastructure.BaseShopManager.PageCache["htmlhead"] == null)
                    {
                        // A clone of the parsed table is stored rather than the table the parser
                        // returned.
                        infrastructure.BaseShopManager.PageCache.Add("htmlhead", StaticFunctions.CloneTable(retHeadParam));
                    }
                    else
                    {
                        Hashtable retValue = (Hashtable)infrastructure.BaseShopManager.PageCache["htmlhead"];
                        foreach (DictionaryEntry entry in retHeadParam)
                        {
                            string key = entry.Key.ToString().ToLower();

                            switch (key)
                            {
                                case "title":
                                    // title overridujeme
                                    if (retValue.ContainsKey(key)) retValue.Remove(key);
                                    retValue.Add(key, entry.Value);
                                    break;
                                case "metas":
                                    if (retValue.ContainsKey(key))
                                    {
                                        // Nameless metas are removed from the stored list, and
                                        // both lists are sorted by name before merging.
                                        List<HtmlMeta> currentValue = (List<HtmlMeta>)retValue[key];
                                        currentValue.RemoveAll(IsNullOrEmpty);
                                        currentValue.Sort(new MetaNameComparer());
                                        List<HtmlMeta> newValue = (List<HtmlMeta>)entry.Value;
                                        newValue.Sort(new MetaNameComparer());
                                        foreach (HtmlMeta htmlMeta in newValue)
                                        {
                                            int index = -1;
                                            // Meta content that SafeHtml recognises as HTML is
                                            // turned into plain text before the meta is added.
                                            if (SafeHtml.IsHtml(htmlMeta.Content)) htmlMeta.Content = SafeHtml.HTMLToPlainText(htmlMeta.Content);
                                            if (htmlMeta.Name.Equals("keywords", StringComparison.OrdinalIgnoreCase))
                                                index = currentValue.FindIndex(IsKeywords);
                                            else if (htmlMeta.Name.Equals("description", StringComparison.OrdinalIgnoreCase))
                                                index = currentValue.FindIndex(IsDescription);

                                            // For keywords and description already present, a new
                                            // entry is added only when its content is not empty:
                                            // an existing keywords meta plus a new one with empty
                                            // content leaves one entry, while new content "shoes"
                                            // makes two. Every other meta is always added.
                                            if (index >= 0)
                                            {
                                                if (!string.IsNullOrEmpty(htmlMeta.Content))
                                                    currentValue.Add(htmlMeta);
                                            }
                                            else
                                                currentValue.Add(htmlMeta);
                                        }
                                    }
                                    else
                                    {
                                        retValue.Add(key, entry.Value);
                                    }
                                    break;
                                case "links":
                                    if (retValue.ContainsKey(key))
                                    {
                                        // u Links mergujeme - pouze nove hodnoty
                                        List<HtmlLink> currentValue = (List<HtmlLink>)retValue[key];
                                        // Links are appended to the stored list without any check
                                        // for duplicates.
                                        foreach (HtmlLink htmlLink in (List<HtmlLink>)entry.Value)
                                        {
                                            currentValue.Add(htmlLink);
                                        }
                                    }
                                    else
                                    {
                                        retValue.Add(key, entry.Value);
                                    }
                                    break;
                                default:

                                    // For any other head part the first value stored wins and
                                    // later values are dropped.
                                    if (retValue.ContainsKey(key))
                                    {
                                    }
                                    else retValue.Add(key, entry.Value);
                                    break;
                            }
                        }
                    }

                }
                    
            }
            return string.Empty;
        }
        #endregion

        #region Blocks
        /// <summary>
        /// Renders the tag's ITemplate body into a Container and stores the resulting HTML string
        /// in the page cache under BlockName, for a later InsertBlock with the same name. Both
        /// BlockName and Block must be present; rendering failures are swallowed and nothing is
        /// stored. The tag itself outputs nothing.
        /// </summary>
        private string DefineBlock(InShopModuleParametersTable parameters)
        {
            try
            {
                if (parameters.IsDefined("BlockName", string.Empty) && parameters.IsDefined("Block", null))
                {
                    StringBuilder sb = new StringBuilder();
                    StringWriter sw = new StringWriter(sb);
                    HtmlTextWriter hw = new HtmlTextWriter(sw);
                    Container c = new Container();
                    ITemplate iTemplate = (ITemplate)parameters["Block"];
                    iTemplate.InstantiateIn(c);
                    c.RenderControl(hw);

                    infrastructure.BaseShopManager.SaveDataToPageCache(parameters["BlockName"].ToString(), sb.ToString());
                }
            }
            catch (Exception)
            {}
            return string.Empty;
        }

        /// <summary>
        /// Returns the HTML stored by DefineBlock under BlockName, or an empty string when the name
        /// is missing or no such block has been stored in this page cache, so a block must be
        /// defined before it is inserted.
        /// </summary>
        private string InsertBlock(InShopModuleParametersTable parameters)
        {
            string returnValue = string.Empty;

            try
            {
                if (parameters.IsDefined("BlockName", string.Empty) && infrastructure.BaseShopManager.IsDataInPageCache(parameters["BlockName"].ToString()))
                    returnValue = (string)infrastructure.BaseShopManager.LoadDataFromPageCache(parameters["BlockName"].ToString());
            }
            catch (Exception)
            { }

            return returnValue;
        }
        #endregion

        /// <summary>
        /// Reads a property of a language. Without a parent identity it is the active language;
        /// inside a LanguageList it is the language of the list's current item, found through the
        /// collection registered under that identity. An empty string is returned when no active
        /// language is set.
        /// </summary>
        private object GetLanguage(string parentIdentity, InShopModuleParametersTable parameters)
        {
            object returnValue = string.Empty;
            string property = (string)parameters.GetValue("property", typeof(string), string.Empty);

            Quaretix.InShop.BusinessLayer.Language language = null;
            if(string.IsNullOrEmpty(parentIdentity))
            {
                language = infrastructure.BusinessCore.ActiveLanguage;
            }
            else
            {
                ProfileLanguageCollection languages = infrastructure.BaseShopManager.GetCollectionByKey(parentIdentity) as ProfileLanguageCollection;
                // The collection registered under the identity is expected to be a
                // ProfileLanguageCollection; its current item is the language being rendered in
                // the loop.
                language = (languages.CurrentItem() as ProfileLanguage).Language;
            }

            if (language != null)
            {
                returnValue = language.GetValue(property);
            }

            return returnValue;
        }

        /// <summary>
        /// Same as GetLanguage for currencies: the active currency of the price module, or the
        /// current item of the CurrencyList named by the parent identity.
        /// </summary>
        private object GetCurrency(string parentIdentity, InShopModuleParametersTable parameters)
        {
            object returnValue = string.Empty;
            string property = (string)parameters.GetValue("property", typeof(string), string.Empty);

            Quaretix.InShop.BusinessLayer.Currency currency = null;
            if (string.IsNullOrEmpty(parentIdentity))
            {
                currency = infrastructure.BusinessCore.PriceModule.ActiveCurrency;
            }
            else
            {
                CurrenciesForLanguageCollection currencies = infrastructure.BaseShopManager.GetCollectionByKey(parentIdentity) as CurrenciesForLanguageCollection;
                currency = (currencies.CurrentItem() as CurrenciesForLanguage).Currency;
            }

            if (currency != null)
            {
                // The comparison is case-sensitive: only the lowercase "isdualcurrency" yields a
                // bool, true when IDDualCurrency is above zero; any other spelling goes to
                // Currency.GetValue.
                if (property == "isdualcurrency")
                    returnValue = (currency.IDDualCurrency > 0);
                else
                    returnValue = currency.GetValue(property);
            }

            return returnValue;
        }

        #endregion

        #region Static Methods
        /// <summary>
        /// Predicate for RemoveAll in GetHtmlHead: drops null metas and metas without a name.
        /// </summary>
        static bool IsNullOrEmpty(HtmlMeta meta)
        {
            return meta == null || string.IsNullOrEmpty(meta.Name);
        }

        /// <summary>
        /// FindIndex predicates used by GetHtmlHead to find an existing keywords or description
        /// meta by name, ignoring case.
        /// </summary>
        static bool IsKeywords(HtmlMeta meta)
        {
            if (meta == null || string.IsNullOrEmpty(meta.Name)) return false;
            return meta.Name.Equals("keywords", StringComparison.OrdinalIgnoreCase);
        }

        static bool IsDescription(HtmlMeta meta)
        {
            if (meta == null || string.IsNullOrEmpty(meta.Name)) return false;
            return meta.Name.Equals("description", StringComparison.OrdinalIgnoreCase);
        }
        #endregion

        #region IInShopModuleActionProcessor Members

        public bool RegisterActionProcessor()
        {
            return true;
        }

        /// <summary>
        /// Dispatches actions case-insensitively to the three handlers; any other action name
        /// throws EInShopModuleActionIsNotExists instead of returning a result.
        /// </summary>
        public InShopModuleActionProcessorResult ProcessAction(string actionName, InShopModuleParametersTable parameters)
        {
            switch (actionName.ToLower())
            {
                case "dochangelanguage": return DoChangeLanguage(parameters);
                case "dochangecurrency": return DoChangeCurrency(parameters);
                case "viewtemplate": return ViewTemplate(parameters);
            }
            throw new EInShopModuleActionIsNotExists(actionName);
        }

        /// <summary>
        /// Describes the three actions and their parameters; LangID defaults to "0", which
        /// DoChangeLanguage rejects because it requires an ID above zero.
        /// </summary>
        public List<InShopModuleActionInfo> GetSupportedActions()
        {
            List<InShopModuleActionInfo> actions = new List<InShopModuleActionInfo>();

            InShopModuleActionInfo info = new InShopModuleActionInfo("DoChangeLanguage", "Zmeni jazyk");
            info.ActionParameters.Add(new InShopModuleActionInfoParam("LangID", "Identifikator jazyka", "0", true));
            actions.Add(info);

            info = new InShopModuleActionInfo("DoChangeCurrency", "Zmeni menu");
            info.ActionParameters.Add(new InShopModuleActionInfoParam("CurrID", "Identifikator meny", "0", true));
            actions.Add(info);

            info = new InShopModuleActionInfo("ViewTemplate", "Zobrazi pozadovanou sablonu na pozadovanem miste");
            info.ActionParameters.Add(new InShopModuleActionInfoParam("TemplateID", "Identifikator sablony", "", false));
            info.ActionParameters.Add(new InShopModuleActionInfoParam("Path", "Cesta k sablone", "", false));
            info.ActionParameters.Add(new InShopModuleActionInfoParam("Position", "Umisteni sablony podle TemplateUsageType", "", false));
            actions.Add(info);

            return actions;
        }

        /// <summary>
        /// Declares the single page identifier "staticpage", which ViewTemplate returns as the page
        /// to render.
        /// </summary>
        public List<InshopModulePageIdentifierInfo> GetSupportedPageIdentifiers()
        {
            List<InshopModulePageIdentifierInfo> pageIdentifiers = new List<InshopModulePageIdentifierInfo>();
            InshopModulePageIdentifierInfo info;

            info = new InshopModulePageIdentifierInfo("staticpage", "Zobrazeni šablony nebo souboru.", false, "basic");
            pageIdentifiers.Add(info);

            return pageIdentifiers;
        }

        /// <summary>
        /// Switches the active language to LangID and decides where to send the user. A new session
        /// goes to "welcome"; otherwise the current page is kept, except that a product detail or
        /// product list page is redirected to its friendly URL in the new language when a friendly
        /// URL manager is available and produces one.
        /// </summary>
        private InShopModuleActionProcessorResult DoChangeLanguage(InShopModuleParametersTable parameters)
        {
            InShopModuleActionProcessorResult ret = null;
            try
            {
                int id;
                id = (int)parameters.GetValue("LangID", typeof(int), 0);

                // IDs of zero or below, including a missing LangID, are rejected with
                // EIncorrectInputFormat; that error is recorded and the method returns null rather
                // than an error result.
                if (id > 0)
                {
                    infrastructure.BaseShopManager.SetActiveLanguageToBusinessCore(id);
                    ret = new InShopModuleActionProcessorResult(true, infrastructure.BaseShopManager.ActualPageIdentifier);
                    if (infrastructure.BaseShopManager.Page.Session.IsNewSession)
                        ret.PageIdentifier = "welcome";
                    else
                    {
                        bool redi;
                        IFriendlyURLManager fman;
                        string fres = null;
                        if (ret.HasPageIdentifier("productdetailsimple") || ret.HasPageIdentifier("productdetailpageable"))
                        {
                            fman = FriendlyURLManagerAccessor.Current;
                            if (fman != null && infrastructure.BaseShopManager.ActualDetailedProduct != null)
                            {
                                // The detailed product is cast to SelectedProductPart; the
                                // returned flag says whether a URL was produced, and only then is
                                // the redirect set.
                                redi = fman.CreateFriendlyURLForObject(((SelectedProductPart)infrastructure.BaseShopManager.ActualDetailedProduct).Product, true, null, id, infrastructure, false, true, out fres);
                                if (redi)
                                {
                                    ret.Redirected = true;
                                    ret.RedirectUrl = fres;
                                }
                            }
                        }
                        else if (ret.HasPageIdentifier("productlist_pricelist") || ret.HasPageIdentifier("productlist_catalogue"))
                        {
                            fman = FriendlyURLManagerAccessor.Current;
                            // List pages need a current level ID above zero to build the URL from.
                            if (fman != null && infrastructure.BaseShopManager.ActualLevelID > 0)
                            {
                                redi = fman.CreateFriendlyURLForObject(infrastructure.BusinessCore.GetLevel(infrastructure.BaseShopManager.ActualLevelID, false), true, null, id, infrastructure, false, true, out fres);
                                if (redi)
                                {
                                    ret.Redirected = true;
                                    ret.RedirectUrl = fres;
                                }
                            }
                        }
                    }

                }
                else
                    throw new EIncorrectInputFormat();
                    
            }
            catch (EIncorrectInputFormat iife)
            {
                infrastructure.SetLastError(iife);
            }
            catch (Exception e)
            {
                infrastructure.SetLastError(e);
                // Any other failure yields a result pointing at the "error" page.
                ret = new InShopModuleActionProcessorResult(false, "error");
            }

            return ret;
        }

        /// <summary>
        /// Sets the active currency from CurrID, the field posted by GetCurrencySelect. A missing
        /// CurrID returns null, a non-integer records EIncorrectInputFormat and returns null, and
        /// any other failure returns an "error" result. On success the current page identifier is
        /// kept.
        /// </summary>
        private InShopModuleActionProcessorResult DoChangeCurrency(InShopModuleParametersTable parameters)
        {
            InShopModuleActionProcessorResult ret = null;
            try
            {
                if (parameters.Contains("CurrID"))
                {
                    int id;
                    if (!int.TryParse(parameters["CurrID"].ToString(), out id))
                        throw new EIncorrectInputFormat();

                    // The ID is stored in BaseShopManager first and then used to load the Currency
                    // for the price module, so both hold the same currency.
                    infrastructure.BaseShopManager.ActualCurrencyID = id;
                    infrastructure.BusinessCore.PriceModule.ActiveCurrency = new Currency(infrastructure.BusinessCore, infrastructure.BaseShopManager.ActualCurrencyID);
                    ret = new InShopModuleActionProcessorResult(true, infrastructure.BaseShopManager.ActualPageIdentifier);


                }
            }
            catch (EIncorrectInputFormat iife)
            {
                infrastructure.SetLastError(iife);
            }
            catch (Exception e)
            {
                infrastructure.SetLastError(e);
                ret = new InShopModuleActionProcessorResult(false, "error");
            }

            return ret;
        }

        /// <summary>
        /// Produces a "staticpage" result whose attributes map template positions to template
        /// paths. With PageIdentifier, the templates configured for each listed identifier in the
        /// active template set are used. Otherwise templates come from the TemplateID or Path list
        /// and are placed by the Position list or on "mainbar"; with neither list, the current page
        /// identifier is returned unchanged.
        /// </summary>
        private InShopModuleActionProcessorResult ViewTemplate(InShopModuleParametersTable parameters)
        {
            InShopModuleActionProcessorResult ret = null;
            List<Template> templates = null;
            List<string> templatePosition = new List<string>();
            string templatePath = string.Empty;
            Hashtable attributes = null;

            try
            {
                if (parameters.IsDefined("PageIdentifier", string.Empty))
                {
                    if (attributes == null)
                        attributes = new Hashtable();
                    LayoutInfo layInfo = new LayoutInfo();
                    PageIdentifier pi = null;
                    TemplateSet templateSet = ((Skin)infrastructure.BusinessCore.ActiveSkin).TemplateSet;
                    // PageIdentifier may list several identifiers separated by semicolons; the
                    // usages of each one are added to the same attributes table.
                    string[] pageIdentifiers = ((Hashtable)parameters)["PageIdentifier"].ToString().Split(new char[] { ';' });
                    string externalTemplatePath = (string)parameters.GetValue("templatepath", typeof(string), string.Empty);

                    foreach (string pageIdentifier in pageIdentifiers)
                    {
                        layInfo = new LayoutInfo();
                        pi = GetPageIdentifier(pageIdentifier.Trim());
                        GetLayoutInfo(ref layInfo, templateSet, pi);
                        if (layInfo.TemplatesPath != null)
                        {
                            foreach (DictionaryEntry entry in layInfo.TemplatesPath)
                            {
                                string templateKey = entry.Value.ToString();
                                // For the email position, an explicit templatepath parameter
                                // replaces the configured template when IsTemplateLocation accepts
                                // it, and MailFormat is read from the page identifier's tag first
                                // and then from MailBasic.
                                if (entry.Key.ToString().ToLower() == "email")
                                {
                                    if (!string.IsNullOrEmpty(externalTemplatePath) && IsTemplateLocation(externalTemplatePath)) templateKey = externalTemplatePath;

                                    List<object> configs = new List<object>();
                                    Tag tag = GetTag(((Hashtable)parameters)["PageIdentifier"].ToString());
                                    if (tag != null) configs.Add(tag);
                                    tag = GetTag("MailBasic");
                                    if (tag != null) configs.Add(tag);
                                    string mailFormat = (string)infrastructure.BaseShopManager.GetConfigValue(configs, "MailFormat");
                                    // For text mail every dot in the template path gets "_text" in
                                    // front, so "emails/order.ascx" becomes
                                    // "emails/order_text.ascx"; a path already containing "_text."
                                    // is left as it is.
                                    if (mailFormat.ToLower().CompareTo("text") == 0 && templateKey.IndexOf("_text.") < 0)
                                        templateKey = templateKey.Replace(".", "_text.");
                                }
                                attributes.Add(entry.Key, templateKey);
                            }
                        }
                    }
                    return new InShopModuleActionProcessorResult(true, "staticpage", attributes);
                }

                if (parameters.IsDefined("TemplateID", string.Empty))
                {
                    templates = new List<Template>();
                    foreach (string templateID in ((Hashtable)parameters)["TemplateID"].ToString().Split(new char[] { ';' })) 
                    {
                        // Entries that are not integers are skipped without error.
                        if( int.TryParse(templateID,out int _templateID))
                            templates.Add(GetTemplate(_templateID));
                    }
                }
                else if (parameters.IsDefined("Path", string.Empty))
                {
                    templates = new List<Template>();
                    foreach (string path in ((Hashtable)parameters)["Path"].ToString().Split(new char[] { ';' }))
                    {
                        templates.Add(GetTemplate(path));
                    }
                }

                // Positions are lowercased; without a Position list everything goes to "mainbar".
                if (parameters.IsDefined("Position", string.Empty))
                {
                    foreach (string position in ((Hashtable)parameters)["Position"].ToString().Split(new char[] { ';' }))
                    {
                        templatePosition.Add(position.ToLower());
                    }
                }
                else
                    templatePosition.Add("mainbar");

                if(templates != null)
                {
                    if (attributes == null)
                        attributes = new Hashtable();

                    for (int i = 0; i < templates.Count; i++)
                    {
                        // Template i takes position i, and any template beyond the last position
                        // takes the last one: with positions "mainbar;leftbar" and two templates,
                        // the first goes to mainbar and the second to leftbar.
                        int position = (i < (templatePosition.Count - 1)) ? i : (templatePosition.Count - 1);
                        attributes.Add(templatePosition[position], templates[i].Path);
                    }

                    ret = new InShopModuleActionProcessorResult(true, "staticpage", attributes);
                    // LayoutNotIncluded only takes effect when it is present and true;
                    // GetLayoutInfoFromPageIdentifier then skips the shared layout templates for
                    // this result.
                    if (parameters.IsDefined("LayoutNotIncluded", string.Empty) && (bool)parameters.GetValue("LayoutNotIncluded", typeof(bool), true)) ret.LayoutIncluded = false;
                }
                else ret = new InShopModuleActionProcessorResult(true, infrastructure.BaseShopManager.ActualPageIdentifier);
            }
            catch (Exception e)
            {
                infrastructure.SetLastError(e);
                ret = new InShopModuleActionProcessorResult(false, "error");
            }

            return ret;
        }

        /// <summary>
        /// Returns only the schema CSS paths for the active skin, without resolving any template.
        /// </summary>
        public LayoutInfo GetLayoutInfoWithoutTemplates()
        {
            LayoutInfo result = new LayoutInfo();
            SetSchemaPath((Skin)infrastructure.BusinessCore.ActiveSkin, result);
            return result;
        }
        
        /// <summary>
        /// Vrací nám layoutInfo obsahující šablony včetně plné cesty.
        /// </summary>
        public LayoutInfo GetLayoutInfo(InShopModuleActionProcessorResult actionResult, HttpRequest request)
        {
            return GetTemplates((Skin)infrastructure.BusinessCore.ActiveSkin, actionResult);
        }

        /// <summary>
        /// Vrati rozparsovanou querystring ve forme hashtable
        /// </summary>
        /// <param name="querystring">Querystring</param>
        public InShopModuleParametersTable GetParametersFromQueryString(string querystring)
        {
            // Parses query-string-like text into a parameters table. Pairs are split on "&" and
            // then on "=", dropping empty pieces; a lone name gets the value "1" and anything
            // after a second "=" is ignored. For "a=1&b&&c=" the result is a=1, b=1 and c=1, since
            // "c=" splits into the single piece "c". Names and values are trimmed and not
            // URL-decoded.
            InShopModuleParametersTable tableRet = new InShopModuleParametersTable();
            string[] language = querystring.Split(new string[] { "&" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string record in language)
            {
                string[] items = record.Split(new string[] { "=" }, StringSplitOptions.RemoveEmptyEntries);
                if (items.Length == 1)
                    tableRet.Add(items[0].Trim(), "1");
                else
                    if (items.Length > 1)
                        tableRet.Add(items[0].Trim(), items[1].Trim());
            }
            return tableRet;
        }

        /// <summary>
        /// Finds the profile for a request by matching input conditions against the host and the
        /// query string. A condition must name the request host, compared ignoring case; one of its
        /// semicolon-separated name=value pairs must then equal a query-string pair, and the first
        /// such condition is taken. A host match with no pairs is kept as a fallback while the
        /// search goes on, so the last such condition is used when nothing matches. Without any
        /// candidate a new Profile(core, true) is returned; any exception is recorded and null
        /// returned.
        /// </summary>
        public Profile GetProfile(HttpRequest request)
        {
            Profile actProfile = null;
            try
            {
                int key = request.GetHashCode();
                object appCacheOfInShopSE = null;

                int idProfile = (appCacheOfInShopSE != null && appCacheOfInShopSE is int) ? (int)appCacheOfInShopSE : int.MinValue;
                if(idProfile > 0)
                {
                    try
                    {
                        actProfile = GetProfile(idProfile);
                    }
                    catch
                    { }
                }

                if (actProfile == null)
                {
                    string attribID, attribValue;
                    InputConditionCollection inConds = new InputConditionCollection(infrastructure.BusinessCore, "InputConditionCollection");
                    InputCondition currInputCond = null;
                    InputCondition inputCond = null;
                    for (int i = 0; i < inConds.Count; i++)
                    {
                        inputCond = (InputCondition)inConds[i];
                        bool matchList = false;
                        if (inputCond.URL.ToLower().CompareTo(request.Url.Host.ToLower()) == 0)
                        {
                            string[] urlAttribArray = inputCond.URLAtributes.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                            NameValueCollection queryStr = request.QueryString;
                            if (urlAttribArray.Length == 1 && urlAttribArray[0].Length == 0 && queryStr.Count == 0)
                            {
                                matchList = true;
                            }
                            else if (urlAttribArray.Length >= 1 && queryStr.Count != 0)
                            {
                                for (int k = 0; k < urlAttribArray.Length; k++)
                                {
                                    int pair = urlAttribArray[k].IndexOf("=");
                                    if (pair > -1)
                                    {
                                        attribID = urlAttribArray[k].Substring(0, pair).Trim();
                                        // The value is everything after the first "=", trimmed;
                                        // "ref=news" gives the name "ref" and the value "news".
                                        // Names and values are compared with the query string
                                        // case-sensitively, and one matching pair is enough.
                                        attribValue = urlAttribArray[k].Substring(pair + 1, urlAttribArray[k].Length - pair - 1).Trim();
                                        for (int j = 0; j < queryStr.Count; j++)
                                        {
                                            if (attribID.CompareTo(queryStr.GetKey(j)) == 0)
                                                if (attribValue.CompareTo(queryStr[j]) == 0)
                                                    matchList = true;
                                        }
                                    }
                                }
                            }
                            else if (urlAttribArray.Length >= 1 && queryStr.Count == 0)
                            {
                                matchList = false;
                            }
                            else
                            {
                                currInputCond = inputCond;
                                matchList = false;
                            }

                            if (matchList)
                            {
                                currInputCond = inputCond;
                                break;
                            }
                        }
                    }

                    // The chosen condition's start and filter conditions are parsed and stored in
                    // the page cache for the rest of the request.
                    if (currInputCond != null)
                    {
                        actProfile = currInputCond.Profile;
                        InShopModuleParametersTable startParams = GetParametersFromQueryString(currInputCond.StartConditions);
                        infrastructure.BaseShopManager.UpdatePageCache("startconditions", startParams);
                        InShopModuleParametersTable filterParams = GetParametersFromQueryString(currInputCond.FilterConditions);
                        infrastructure.BaseShopManager.UpdatePageCache("filterconditions", filterParams);
                    }
                    else
                        actProfile = new Profile(infrastructure.BusinessCore, true);
                }
            }
            catch (Exception e)
            {
                infrastructure.SetLastError(e);
            }

            return actProfile;
        }

        /// <summary>
        /// Returns the first language marked default for the profile, or null when none is.
        /// </summary>
        public Quaretix.InShop.BusinessLayer.Language GetDefaultLanguageForProfile(Profile profile)
        {
            ProfileLanguageCollection langs = new ProfileLanguageCollection(infrastructure.BusinessCore, "ProfileLanguageCollection", profile);
            ProfileLanguage lang;
            for (int counter = 0; counter < langs.Count; counter++)
            {
                lang = langs[counter];
                if (lang.IsDefault)
                    return lang.Language;
            }
            return null;
        }

        /// <summary>
        /// Returns the profile's default level when it is set, loads and passes CheckLevelParent;
        /// otherwise the failure is recorded with a user message and the first visible department
        /// below the root is searched. If the search finds nothing, or the department has no
        /// language attributes for the selection, the root level itself is returned.
        /// </summary>
        public Level GetDefaultLevel(Profile profile)
        {
            Level oLevel = null;
            if (profile.DefaultLevelID != int.MinValue)
            {
                try
                {
                    oLevel = infrastructure.BusinessCore.GetLevel(profile.DefaultLevelID, true);
                    if (!oLevel.CheckLevelParent())
                    {
                        oLevel = null;
                        // Thrown so the catch below records the invalid default level; the
                        // department search then takes over.
                        throw new ELevelHasNotDepartment();
                    }
                }
                catch (Exception e)
                {
                    Error er = new Error();
                    er.LastException = e;
                    er.UserMessage = "Default Level is not valid for profile ";
                    infrastructure.BaseShopManager.SetLastError(er);
                }
            }

            if (oLevel != null)
                return oLevel;
            else
            {// Hledame oddeleni - defaultni typ urovne nad produktama
                Level undefinedLevel = infrastructure.BusinessCore.GetLevelRoot();
                oLevel = GetFirstLevelByTypeRek(undefinedLevel, 0, EnumLevelType.DEPARTMENT);

                if (oLevel != null && oLevel.SelectedLevelLangAttrs != null)
                    return oLevel;
                else
                    return undefinedLevel;
            }
        }

        private Level GetFirstLevelByType(Level RootLevel, EnumLevelType LevelType)
        {
            if (RootLevel.Type == (short)LevelType)
                return RootLevel;
            else
            if (RootLevel.Type > (short)LevelType)
            {
                if (RootLevel.ChildLevels.Count > 0)
                    return GetFirstLevelByType((Level)RootLevel.ChildLevels[0], LevelType);
            }

            return null;
        }

        private Level GetFirstLevelByTypeRekI(Level CurrentLevel, int index, EnumLevelType LevelType)
        {
            // kontrola zda jde o Level daneho typu
            if (CurrentLevel.Type == (short)LevelType)
            {
                if (CurrentLevel.Hidden)
                {// neni videt
                    if (CurrentLevel.ParentLevel != null && CurrentLevel.ParentLevel.ChildLevels.Count > 1)
                    {// musime se podivat do dalsiho pripadneho Levelu
                        int odkaz = index + 1;
                        return GetFirstLevelByTypeRek((Level)CurrentLevel.ParentLevel.ChildLevels[odkaz], odkaz, LevelType);
                    }
                    else
                    {// vsechny podrizene jiz byly prohledany - stop
                        return null;
                    }
                }
                else
                {// je viditelny
                    return CurrentLevel;
                }
            }
            else // je mensi nez dany typ
            {// musi byt nadrizeny
                // hledame v podrizenych
                if (CurrentLevel.Type > (short)LevelType)
                {
                    if (CurrentLevel.ChildLevels.Count > 0)
                    {
                        return GetFirstLevelByTypeRek((Level)CurrentLevel.ChildLevels[0], 0, LevelType);
                    }
                    else
                    {// neni zadna podrizena - hledame jeste v nadrizene (teoreticky v cyklu)
                        if (CurrentLevel.ParentLevel != null && CurrentLevel.ParentLevel.ChildLevels.Count > 1)
                        {// musime se podivat do dalsiho pripadneho Levelu
                            int odkaz = index + 1;
                            return GetFirstLevelByTypeRek((Level)CurrentLevel.ParentLevel.ChildLevels[odkaz], odkaz, LevelType);
                        }
                        else
                        {// vsechny podrizene jiz byly prohledany - stop
                            return null;
                        }
                    }
                }
                else
                    return null;
            }

        }

        /// <summary>
        /// Depth-first search for the first visible level of the given type, starting at the child
        /// at position index. It treats a larger type value as higher in the tree: a higher visible
        /// level with children is searched through its first child, a visible match is returned,
        /// and a hidden match or a hidden or childless higher level moves on to the sibling at
        /// index + 1. A level of a smaller type, or running out of siblings, gives null. Example:
        /// if the root's first child is a hidden department, the root's child at index 1 is tried
        /// next and returned when it is a visible department.
        /// </summary>
        private Level GetFirstLevelByTypeRek(Level CurrentLevel, int index, EnumLevelType LevelType)
        {
            int odkaz = index + 1;
            // kontrola zda jde o Level daneho typu
            if (CurrentLevel.Type == (short)LevelType)
            {
                if (!CurrentLevel.Hidden)
                {// je viditelny
                    return CurrentLevel;
                }
                else
                {// neni videt
                    if (CurrentLevel.ParentLevel != null && CurrentLevel.ParentLevel.ChildLevels.Count > odkaz)
                    {// musime se podivat do dalsiho pripadneho Levelu
                        return GetFirstLevelByTypeRek((Level)CurrentLevel.ParentLevel.ChildLevels[odkaz], odkaz, LevelType);
                    }
                }
            }
            else // je mensi nez dany typ
            {// musi byt nadrizeny
                // hledame v podrizenych
                if (CurrentLevel.Type > (short)LevelType)
                {
                    if (CurrentLevel.ChildLevels.Count > 0 && !CurrentLevel.Hidden)
                    {
                        return GetFirstLevelByTypeRek((Level)CurrentLevel.ChildLevels[0], 0, LevelType);
                    }
                    else
                    {// neni zadna podrizena - hledame jeste v nadrizene (teoreticky v cyklu)
                        if (CurrentLevel.ParentLevel != null && CurrentLevel.ParentLevel.ChildLevels.Count > odkaz)
                        {// musime se podivat do dalsiho pripadneho Levelu
                            return GetFirstLevelByTypeRek((Level)CurrentLevel.ParentLevel.ChildLevels[odkaz], odkaz, LevelType);
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the table key whose pattern matches the skin key longest. Each key is used as a
        /// case-insensitive regular expression that may match anywhere in the skin key; a longer
        /// match replaces the current best, so among equal lengths the key seen first in the
        /// Hashtable's unordered enumeration is kept. No match returns string.Empty; the key
        /// ".*-.*-.*-.*-.*" matches any skin key in full.
        /// </summary>
        private string GetSkinKey(string skinKey, Hashtable SkinsTable)
        {
            string skinRetKey = string.Empty;
            int maxLen = 0;
            Regex keyRegEx = null;
            Match mtc;
            foreach (string key in SkinsTable.Keys)
            {
                keyRegEx = new Regex(key, RegexOptions.IgnoreCase);
                mtc = keyRegEx.Match(skinKey);
                if (mtc.Success)
                {
                    if (mtc.Length > maxLen)
                    {
                        skinRetKey = key;
                        maxLen = mtc.Length;
                    }
                }
            }
            return skinRetKey;
        }

        /// <summary>
        /// Picks the skin ID for the current request state and loads that skin; GetSkin returns
        /// null when the ID does not exist.
        /// </summary>
        public Skin GetSkin(Profile profile)
        {
            int skinID = GetSkinID(profile);
            return GetSkin(skinID);
        }

        /// <summary>
        /// Chooses the skin from the profile's skin usage conditions. The request is described as
        /// "profile-level-product-language-manufacturer", for example "3-12-45-2-5", and matched
        /// against one pattern per non-default condition, in which an unset field becomes ".*".
        /// Failing that, the level part is replaced by each parent of the selected level in turn;
        /// if still nothing matches, the profile's default skin is used.
        /// </summary>
        private int GetSkinID(Profile profile)
        {
            int skinIDRetVal = 0;
            string strSkinKey;

            strSkinKey = profile.IDProfile
                + "-"
                + infrastructure.BaseShopManager.ActualLevelID
                + "-"
                + infrastructure.BaseShopManager.ActualProductID
                + "-"
                + infrastructure.BaseShopManager.ActualLanguageID
                + "-"
                + infrastructure.BaseShopManager.ActualManufacturerID;

            // The pattern table is built once and kept in BaseShopManager.SkinsTable; while it is
            // built, a default condition also sets ActualSkinID.
            Hashtable skinData = infrastructure.BaseShopManager.SkinsTable;
            if (skinData == null)
            {
                SkinUsageCondition suc = null;
                string strSkinKeyConstruct = string.Empty;

                try
                {
                    skinData = new Hashtable();
                    SkinUsageConditionCollection suCollection = profile.AllSkinUsageConditions;
                    for (int i = 0; i < suCollection.Count; i++)
                    {
                        suc = (SkinUsageCondition)suCollection[i];
                        if (!suc.IsDefault)
                        {
                            // A condition for profile 3 and level 12 with the other fields unset
                            // gives the pattern "3-12-.*-.*-.*"; when two conditions give the same
                            // pattern, the first one keeps it.
                            strSkinKeyConstruct = (suc.IDProfile == int.MinValue ? ".*" : suc.IDProfile.ToString())
                                + "-"
                                + (suc.IDLevel == int.MinValue ? ".*" : suc.IDLevel.ToString())
                                + "-"
                                + (suc.IDProduct == int.MinValue ? ".*" : suc.IDProduct.ToString())
                                + "-"
                                + (suc.IDLanguage == int.MinValue ? ".*" : suc.IDLanguage.ToString())
                                + "-"
                                + (suc.IDManufacturer == int.MinValue ? ".*" : suc.IDManufacturer.ToString());
                        }
                        if (!skinData.ContainsKey(strSkinKeyConstruct))
                            skinData.Add(strSkinKeyConstruct, suc.Skin.IDSkin);

                        if (suc.IsDefault)
                            infrastructure.BaseShopManager.ActualSkinID = suc.Skin.IDSkin;
                    }

                    infrastructure.BaseShopManager.SkinsTable = skinData;
                }
                catch (Exception e)
                {
                    // On failure the current condition's skin ID and pattern are attached to the
                    // exception data before recording; the partly built table is still used for
                    // this call but not stored, so the next call builds it again.
                    if (suc != null && suc.Skin != null)
                        e.Data.Add("SkinErrorDetail", "Skin not found; SkinID> " + Convert.ToString(suc.Skin.IDSkin) + "; SkinKey(Profile|Level|Product|Language|Manufacturer)> " + strSkinKeyConstruct);

                    infrastructure.SetLastError(e);
                }

            }

            string skey = GetSkinKey(strSkinKey, skinData);
            if (skey == string.Empty)
            {
                // Level fallback: the parents of the selected level are tried in order, stopping
                // at the first that yields a match.
                for (int i = 0; i < infrastructure.BaseShopManager.SelectedLevel.ParentLevels.Count; i++)
                {
                    //redukce levelu (skin na nejakou urovnu ve veci je naveske uroven!)
                    string redStrSkinKey = profile.IDProfile.ToString()
                           + "-"
                           + (((Level)(infrastructure.BaseShopManager.SelectedLevel.ParentLevels[i])).IDLevel == int.MinValue ? "*" : ((Level)(infrastructure.BaseShopManager.SelectedLevel.ParentLevels[i])).IDLevel.ToString())
                           + "-"
                           + infrastructure.BaseShopManager.ActualProductID
                           + "-"
                           + infrastructure.BaseShopManager.ActualLanguageID
                           + "-"
                           + infrastructure.BaseShopManager.ActualManufacturerID;

                    skey = GetSkinKey(redStrSkinKey, skinData);
                    if (skey != string.Empty)
                    {
                        break;
                    }
                }
            }

            if (skey != string.Empty)
            {
                // The table holds skin IDs boxed as int, so this cast matches what was added.
                skinIDRetVal = (int)skinData[skey];
            }
            else
            {
                skinIDRetVal = GetDefaultSkinID(profile);
            }
            return skinIDRetVal;
        }

        /// <summary>
        /// Returns 0 when the profile has no default skin and no skins exist at all.
        /// </summary>
        private int GetDefaultSkinID(Profile profile)
        {
            int skinIDRetVal = 0;
            Skin skinRetVal = GetDefaultSkin(profile);
            if (skinRetVal != null)
                skinIDRetVal = skinRetVal.IDSkin;

            return skinIDRetVal;
        }

        /// <summary>
        /// Returns the skin of the profile's default usage condition, the last one if several are
        /// marked default; otherwise the first of all skins, and null when there are none.
        /// </summary>
        public Skin GetDefaultSkin(Profile profile)
        {
            Skin skinRetVal = null;
            for (int i = 0; i < profile.AllSkinUsageConditions.Count; i++)
            {
                if ((profile.AllSkinUsageConditions[i] as SkinUsageCondition).IsDefault)
                    skinRetVal = (profile.AllSkinUsageConditions[i] as SkinUsageCondition).Skin;
            }

            if (skinRetVal == null) // there is no default skin. Use first one
            {
                SkinCollection skins = GetAllSkins();
                if (skins.Count > 0)
                    skinRetVal = skins[0] as Skin;
            }

            return skinRetVal;
        }

        /// <summary>
        /// Returns null instead of throwing when no skin has this ID.
        /// </summary>
        public Skin GetSkin(int IDSkin)
        {
            try
            {
                return new Skin(infrastructure.BusinessCore, IDSkin);
            }
            catch (EdbItmNotExists) { return null; }
        }

        /// <summary>
        /// Looks the skin up by UID within the current user's nest; returns null when it does not
        /// exist.
        /// </summary>
        public Skin GetSkin(string UID)
        {
            try
            {
                return new Skin(infrastructure.BusinessCore, UID, infrastructure.BusinessCore.UserSession.UserNest.IDNest, true);
            }
            catch (EdbItmNotExists) { return null; }
        }

        /// <summary>
        /// Hledani sablon zavislych na aktivnim skinu/TemplateSet/PageIdentifier
        /// </summary>
        /// <param name="skin">Aktivni skin</param>
        /// <param name="actionResult"></param>
        public LayoutInfo GetTemplates(Skin skin, InShopModuleActionProcessorResult actionResult)
        {
            // Builds the LayoutInfo for the skin and the action's page. Before that it fills
            // ActualTemplateSetDirectory and ActualTemplateSetID from the skin when they are still
            // unset, and records the skin as ActualSkinID. When the action result allows caching,
            // the result is saved under a hash of skin ID, page identifier and subtype, scoped to
            // the session and language. On failure the skin, template set and partial result are
            // attached to the exception data and recorded, and the partial result is returned.
            LayoutInfo result = null;
            // For skin 7, page "basket" and an empty subtype the hashed string is "7basket".
            int cacheKey = (skin.IDSkin.ToString() + actionResult.PageIdentifier + actionResult.PageIdentifierSubType).GetHashCode();

            // string.Empty means no directory has been chosen yet; it then becomes
            // "~/layout/templates/" followed by the template set directory.
            if (infrastructure.BaseShopManager.ActualTemplateSetDirectory == string.Empty)
                infrastructure.BaseShopManager.ActualTemplateSetDirectory = "~/layout/templates" + "/" + skin.TemplateSet.Directory;

            if (infrastructure.BaseShopManager.ActualTemplateSetID == int.MinValue)
                infrastructure.BaseShopManager.ActualTemplateSetID = skin.TemplateSet.IDTemplateSet;

            try
            {
                result = new LayoutInfo();

                if (infrastructure.BaseShopManager.ActualSkinID != skin.IDSkin) infrastructure.BaseShopManager.ActualSkinID = skin.IDSkin;
                SetSchemaPath(skin, result);
                TemplateSet tempSet = skin.TemplateSet;
                Profile actProfile = (Profile)infrastructure.BusinessCore.ActiveProfile;

                //Pokud ma profil definovanou defaultni stranku, vyuzijeme ji
                GetLayoutInfoResult(ref result, tempSet, actProfile.DefaultPage, actProfile.DefaultPagePosition, actionResult);
                if (actionResult == null || actionResult.canCache())
                {
                    infrastructure.BaseShopManager.SaveDataToCache(cacheKey, result, infrastructure.BusinessCore.UserSession.IDSession, infrastructure.BusinessCore.ActiveLanguage.IDLanguage);
                }
            }
            catch (Exception e)
            {
                e.Data.Add("strPageIdent", actionResult.PageIdentifier);
                if (skin != null)
                {
                    e.Data.Add("skin.IDSkin", skin.IDSkin);
                    if (skin.TemplateSet != null)
                    {
                        e.Data.Add("skin.TemplateSet.IDTemplateSet", skin.TemplateSet.IDTemplateSet);
                        e.Data.Add("skin.TemplateSet.Directory", skin.TemplateSet.Directory);
                    }
                    else e.Data.Add("skin.TemplateSet", "null");
                }
                else e.Data.Add("skin", "null");
                if (result != null)
                {
                    if (result.SchemaPath != null)
                        e.Data.Add("LayoutInfo.SchemaPath", result.SchemaPath);
                    else e.Data.Add("LayoutInfo.SchemaPath", "null");
                    if (result.TemplatesPath != null)
                    {
                        e.Data.Add("LayoutInfo.TemplatesPath", "this templates:");
                        foreach (DictionaryEntry entry in result.TemplatesPath)
                        {
                            e.Data.Add(entry.Key, entry.Value);
                        }
                    }
                    else e.Data.Add("LayoutInfo.TemplatesPath", "null");
                }
                else e.Data.Add("LayoutInfo", "null");
                infrastructure.SetLastError(e);
            }


            return result;
        }

        /// <summary>
        /// Sets SchemaPath to the schema's file folder under ~/layout/schemata, and sets
        /// OriginalSchemaPath to the original CSS of the selected layout only when that CSS is not
        /// already inserted into the schema; otherwise OriginalSchemaPath is left untouched.
        /// </summary>
        public static void SetSchemaPath(Skin skin, LayoutInfo result)
        {
            if (!skin.Schema.IsInsertedLayoutCss(skin.Schema.SelectedLayout))
                result.OriginalSchemaPath = UrlPath.Combine("~/layout/schemata", skin.Schema.GetOriginalCssFile(skin.Schema.SelectedLayout));
            result.SchemaPath = UrlPath.Combine("~/layout/schemata", skin.Schema.Directory, skin.Schema.FilesPath);
        }

        /// <summary>
        /// Najde sablonu pres zadany ID
        /// </summary>
        /// <param name="TemplateID">ID sablony</param>
        private Template GetTemplate(int TemplateID)
        {
            // Failures to load the template are recorded and give null.
            Template templateRetVal = null;
            try
            {
                templateRetVal = new Template(infrastructure.BusinessCore, TemplateID);
            }
            catch (Exception e)
            {
                infrastructure.SetLastError(e);
            }
            return templateRetVal;
        }

        /// <summary>
        /// Resolves a template from a path given in an action. A bare file name, with ".ascx" added
        /// when it has no extension, is looked up through GetTemplatePath for the main bar of the
        /// current template set; a path containing "/" must pass IsTemplateLocation and is then
        /// used as it is. Any failure, including a rejected location, is recorded and gives null.
        /// </summary>
        private Template GetTemplate(string path)
        {
            Template templateRetVal = null;
            try
            {
                string internalPath = path.Trim();
                templateRetVal = new Template(infrastructure.BusinessCore);

                if (!Path.HasExtension(internalPath))
                    internalPath += ".ascx";

                // The bare-name branch passes the original path; GetTemplatePath forces the .ascx
                // extension itself.
                if (internalPath.IndexOf("/") == -1)
                    templateRetVal.Path = GetTemplatePath(path, GlobalConstants.TemplatePosition.MAINBAR, infrastructure.BaseShopManager.ActualTemplateSetDirectory); //relative path
                else
                {
                    if (!IsTemplateLocation(internalPath))
                        throw new EIncorrectInputFormat();
                    templateRetVal.Path = internalPath;
                }

            }
            catch (Exception e)
            {
                templateRetVal = null;
                infrastructure.SetLastError(e);
            }

            return templateRetVal;
        }

        /// <summary>
        /// Decides whether a template path may be used. Any ".." segment rejects it, with
        /// backslashes treated as slashes, so "a\..\b" is refused. A path not starting with "~" or
        /// "/" counts as relative and is accepted; a rooted one is converted to app-relative form
        /// and must start with "~/layout/" or "~/precompiled/", so "~/layout/x.ascx" passes and
        /// "~/bin/x.ascx" does not.
        /// </summary>
        private static bool IsTemplateLocation(string virtualPath)
        {
            foreach (string segment in virtualPath.Replace('\\', '/').Split('/'))
            {
                if (segment.Trim() == "..")
                    return false;
            }
            if (!(virtualPath.StartsWith("~") || virtualPath.StartsWith("/")))
                return true;
            string appRelative = VirtualPathUtility.ToAppRelative(virtualPath.Replace('\\', '/'));
            return appRelative.StartsWith("~/layout/", StringComparison.OrdinalIgnoreCase)
                || appRelative.StartsWith("~/precompiled/", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Finds the template assigned to a template set, page identifier and usage type. Any
        /// failure is written to the core's error log together with all three inputs and yields
        /// null.
        /// </summary>
        public Template GetTemplate(int ActualTemplateSetID, string PageIdentifierName, string TemplateUsageTypeName)
        {
            Template templateRetVal = null;

            try
            {
                TemplateSet templSet = new TemplateSet(infrastructure.BusinessCore, ActualTemplateSetID);
                PageIdentifier pageIden = new PageIdentifier(infrastructure.BusinessCore, PageIdentifierName);
                TemplateUsageType templUsageType = new TemplateUsageType(infrastructure.BusinessCore, TemplateUsageTypeName);

                TemplateUsage templUsage = new TemplateUsage(infrastructure.BusinessCore, templSet.IDTemplateSet, templUsageType.IDTemplateUsageType, pageIden.IDPageIdentifier);

                if (templUsage != null)
                    templateRetVal = templUsage.Template;
            }
            catch (Exception e)
            {
                infrastructure.BaseShopManager.BusinessCore.MicroCore.WriteError(e, 3, "Layoutmodule.GetTemplate", string.Format("ActualTemplateSetID:{0};PageIdentifierName :{1};TemplateUsageTypeName:{2}", ActualTemplateSetID, PageIdentifierName, TemplateUsageTypeName));
            }


            return templateRetVal;
        }

        /// <summary>
        /// Chooses how the main content is found. For the welcome page of a profile with a start
        /// page, the start page becomes the MAINBAR entry: with MAINFRAME position it overrides the
        /// normal page layout, otherwise it is wrapped in the LayoutWithoutFrame template
        /// registered as LAYOUT. Every other page uses the templates configured for its page
        /// identifier.
        /// </summary>
        private void GetLayoutInfoResult(ref LayoutInfo layInfoResult, TemplateSet tempSet, string startPage, BusinessLayer.URLReference.EnumUrlWindowPosition startPagePosition, InShopModuleActionProcessorResult actionResult)
        {
            //Pokud zadana startovni strana, pouzijeme ji jako telo
            if (actionResult.HasPageIdentifier("welcome") && !string.IsNullOrEmpty(startPage))
            {
                if (startPagePosition == BusinessLayer.URLReference.EnumUrlWindowPosition.MAINFRAME)
                {
                    GetLayoutInfoFromPageIdentifier(ref layInfoResult, tempSet, actionResult);
                    GetLayoutInfoFromStartPageReference(ref layInfoResult, GlobalConstants.TemplatePosition.MAINBAR, startPage);
                }
                else
                {//Startovni stranku integrujem do LAYOUT-like souboru
                    layInfoResult.TemplatesPath.Add("LAYOUT", GetTemplatePath("LayoutWithoutFrame", GlobalConstants.TemplatePosition.MAINBAR, tempSet.Directory));
                    GetLayoutInfoFromStartPageReference(ref layInfoResult, GlobalConstants.TemplatePosition.MAINBAR, startPage);
                }
            }
            else
                GetLayoutInfoFromPageIdentifier(ref layInfoResult, tempSet, actionResult);
        }

        private void GetLayoutInfoFromPageIdentifier(ref LayoutInfo layInfoResult, TemplateSet tempSet, InShopModuleActionProcessorResult actionResult)
        {
            PageIdentifier pageIden = null;
            // When the layout is included, the templates of the shared layout page identifier are
            // loaded first.
            if (actionResult.LayoutIncluded)
            {
                pageIden = new PageIdentifier(infrastructure.BusinessCore, true);
                GetLayoutInfo(ref layInfoResult, tempSet, pageIden);
            }
            // The action's own page identifier is applied afterwards, unless it has the same name
            // as the layout identifier, so its usages are written second.
            if (!string.IsNullOrEmpty(actionResult.PageIdentifier) && (pageIden == null || !pageIden.Name.Equals(actionResult.PageIdentifier,StringComparison.OrdinalIgnoreCase)))
            {
                pageIden = new PageIdentifier(infrastructure.BusinessCore, actionResult.PageIdentifier);
                GetLayoutInfo(ref layInfoResult, tempSet, pageIden);
            }
        }

        /// <summary>
        /// Loads the template usages of one page identifier in one template set, filtered by the
        /// TemplateSetID and PageIdentID constraints, and writes each usage's resolved path into
        /// layInfoResult under its usage type name.
        /// </summary>
        private void GetLayoutInfo(ref LayoutInfo layInfoResult, TemplateSet tempSet, PageIdentifier pageIden)
        {
            TemplateUsageCollection templAllUCol = new TemplateUsageCollection(infrastructure.BusinessCore, "TemplateUsageCollection");

            BusinessLayer.DynSql.WhereFilterValue val = templAllUCol.ViewFilter.FilterRoot.AddFilterValue(infrastructure.BusinessCore.Config.GetConstraint("TemplateSetID"));
            val.CompareOperator = BusinessLayer.DynSql.EnumCompareOperator.ISEQUAL;
            val.Value = tempSet.IDTemplateSet;

            val = templAllUCol.ViewFilter.FilterRoot.AddFilterValue(infrastructure.BusinessCore.Config.GetConstraint("PageIdentID"));
            val.CompareOperator = BusinessLayer.DynSql.EnumCompareOperator.ISEQUAL;
            val.Value = pageIden.IDPageIdentifier;

            TemplateUsage templateUsage = null;
            templAllUCol = templAllUCol.GetView() as TemplateUsageCollection;
            for (int i = 0; i < templAllUCol.Count; i++)
            {
                templateUsage = (TemplateUsage)templAllUCol[i];
                string templUsageType = templateUsage.TemplateUsageType.Name;
                string templPath = GetPath(templateUsage, tempSet);
                layInfoResult.UpdateTemplateByUsageType(templUsageType, templPath);
            }
        }

        /// <summary>
        /// Aktualizuje informace o sablonach obsazene v layinfo 
        /// </summary>
        /// <param name="layInfoResult">Objekt, ktery muze byt aktualizovan</param>
        /// <param name="position">Umisteni sablony nebo odkazu</param>
        /// <param name="reference">Odkaz</param>
        private void GetLayoutInfoFromReference(ref LayoutInfo layInfoResult, string position, URLReference reference)
        {
            string path = null;
            if (reference.LangInDependent)
                path = reference.URLAddress;
            else
            {
                for (int i = 0; i < reference.URLReferenceLangAttrs.Count; i++)
                {
                    if (reference.URLReferenceLangAttrs[i].Language.IDLanguage == infrastructure.BusinessCore.ActiveLanguage.IDLanguage)
                    {
                        path = reference.URLReferenceLangAttrs[i].URLAddress;
                        break;
                    }
                }
            }
            layInfoResult.UpdateTemplateByUsageType(position, path);
        }

        /// <summary>
        /// Maps a start page name to a template path: "WELCOME" gives main.ascx and "CATALOGUE"
        /// gives pricelist.ascx or catalogue.ascx depending on the product list display type, both
        /// resolved in the current template set; any other name is taken as a file under ~/files.
        /// </summary>
        private void GetLayoutInfoFromStartPageReference(ref LayoutInfo layInfoResult, GlobalConstants.TemplatePosition position, string startPage)
        {
            string path;
            if (startPage.Equals("WELCOME", StringComparison.OrdinalIgnoreCase))
            {
                path = GetTemplatePath("main.ascx", position, infrastructure.BaseShopManager.ActualTemplateSetDirectory);
            }
            else if (startPage.Equals("CATALOGUE", StringComparison.OrdinalIgnoreCase))
            {
                string specPage = infrastructure.BaseShopManager.ActualProductListDisplayType.Equals("pricelist", StringComparison.OrdinalIgnoreCase) ? "pricelist.ascx" : "catalogue.ascx";
                path = GetTemplatePath(specPage, position, infrastructure.BaseShopManager.ActualTemplateSetDirectory);
            }
            else
                path = UrlPath.Combine("~/", "files", startPage);

            layInfoResult.UpdateTemplateByUsageType(position, path);
        }

        /// <summary>
        /// Sestaveni plne cesty, kterou zadala uzivatel a podle ni priradime position obsahu, ktery aktualizujem v layInfo
        /// </summary>
        /// <param name="templateUsage">Pouziti sablony pro umisteni</param>
        /// <param name="templateSet">Sada sablon</param>
        /// <returns>Plna cesta</returns>
        private string GetPath(TemplateUsage templateUsage, TemplateSet templateSet)
        {
            // The usage type name must parse, ignoring case, as a TemplatePosition; an unknown
            // name makes Enum.Parse throw.
            string tPath = templateUsage.Template.Path;
            GlobalConstants.TemplatePosition tempPosition = (GlobalConstants.TemplatePosition)Enum.Parse(typeof(GlobalConstants.TemplatePosition), templateUsage.TemplateUsageType.Name,true);
            string tempSetDir = templateSet.Directory;
            return GetTemplatePath(tPath, tempPosition, tempSetDir);
        }

        /// <summary>
        /// Maps a virtual path with the page's server when a page is available, and with the
        /// current HTTP context otherwise.
        /// </summary>
        private string GetMapPathString(string MapPath)
        {
            if (infrastructure.BaseShopManager.Page != null)
                return infrastructure.BaseShopManager.Page.Server.MapPath(MapPath);
            else
                return HttpContext.Current.Server.MapPath(MapPath);
        }

        /// <summary>
        /// Sestavi plnou cestu dle rozhodovaciho algoritmu templatePath -> pages/templatePath -> defaultfolder/templatePath -> defaultfolder/Default/templatePath
        /// </summary>
        /// <param name="TemplatePath">Cesta k sablone</param>
        /// <param name="TemplatePosition">Umisteni sablony</param>
        /// <param name="TemplateSetDirectory">Umisteni TempateSetu</param>
        /// <returns></returns>
        public string GetTemplatePath(string TemplatePath, GlobalConstants.TemplatePosition TemplatePosition, string TemplateSetDirectory)
        {
            // Turns a template name into the first existing virtual path. The extension is forced
            // to .ascx, so "basket" and "basket.htm" both become "basket.ascx". A rooted path is
            // returned only if its file exists, otherwise empty. A relative one is probed in this
            // order under the profile and language folder ~/precompiled/prof_P_lang_L: the file
            // itself, the template set's _STARTUP copy, the template set copy, the flattened "$$"
            // copy, then ~/layout/pages, ~/layout/templates/<set>, ~/layout/templates/Default, and
            // finally the folder's own _STARTUP copy; string.Empty when none exists.
            string newPath = TemplatePath;

            if (Path.GetExtension(newPath).CompareTo(".ascx") != 0)
                newPath = Path.ChangeExtension(newPath, ".ascx");

            string newPathPrecompileAbsoluteTemplateSet;
            string newPathPrecompileAbsoluteDefault;
            string newPathAbsolutePage;
            string newPathAbsoluteTemplateSet;
            string newPathAbsoluteDefault;
            string newPathAbsoluteDefaultDefault;
            string newPathAbsoluteTemplateSetPage;
            string newPathAbsoluteDefaultTemplates;

            // A rooted path is checked as given, before the extension change, and returned
            // unchanged when it exists.
            if (TemplatePath.StartsWith("~") || TemplatePath.StartsWith("/"))
            {
                if (File.Exists(GetMapPathString(TemplatePath)))
                {
                    newPath = TemplatePath; //absolute path
                }
                else
                    newPath = string.Empty;
            }
            else
            {
                // P and L are the active profile's key and language ID, so precompiled copies are
                // kept apart per profile and language; profile 2 with language 1 gives the folder
                // "~/precompiled/prof_2_lang_1".
                newPathPrecompileAbsoluteTemplateSet = UrlPath.Combine(string.Format("~/precompiled/prof_{0}_lang_{1}", ((BaseBusinessObject)infrastructure.BusinessCore.ActiveProfile).PrimaryKey, infrastructure.BusinessCore.ActiveLanguage.IDLanguage), newPath);
                newPathPrecompileAbsoluteDefault = UrlPath.Combine(string.Format("~/precompiled/prof_{0}_lang_{1}", ((BaseBusinessObject)infrastructure.BusinessCore.ActiveProfile).PrimaryKey, infrastructure.BusinessCore.ActiveLanguage.IDLanguage), "_STARTUP", newPath);
                newPathAbsolutePage = UrlPath.Combine("~/layout/pages", newPath);
                newPathAbsoluteTemplateSet = UrlPath.Combine(string.Format("~/precompiled/prof_{0}_lang_{1}", ((BaseBusinessObject)infrastructure.BusinessCore.ActiveProfile).PrimaryKey, infrastructure.BusinessCore.ActiveLanguage.IDLanguage), TemplateSetDirectory);
                newPathAbsoluteDefault = UrlPath.Combine(newPathAbsoluteTemplateSet, "_STARTUP");
                newPathAbsoluteDefaultDefault = newPathAbsoluteTemplateSet;
                newPathAbsoluteTemplateSet = UrlPath.Combine(newPathAbsoluteTemplateSet, newPath);

                // Names with a folder are flattened for the _STARTUP and plain template set
                // candidates, so "boxes/cart.ascx" becomes "$$boxes-cart.ascx"; without a folder
                // the plain flattened candidate is not used.
                if (newPath.Contains("/"))
                {
                    newPathAbsoluteDefault = UrlPath.Combine(newPathAbsoluteDefault, "$$" + newPath.Replace('/', '-'));
                    newPathAbsoluteDefaultDefault = UrlPath.Combine(newPathAbsoluteDefaultDefault, "$$" + newPath.Replace('/', '-'));
                }
                else
                {
                    newPathAbsoluteDefault = UrlPath.Combine(newPathAbsoluteDefault, newPath);
                    newPathAbsoluteDefaultDefault = string.Empty;
                }

                // For e-mail templates "emails" is put in front unless the name already sits in an
                // emails folder; "order.ascx" becomes "emails/order.ascx". Only the two
                // ~/layout/templates candidates built after this step see the prefix.
                if (TemplatePosition == GlobalConstants.TemplatePosition.EMAIL)
                {
                    if (Path.GetDirectoryName(newPath).ToLower() != ("emails").ToLower())
                        newPath = UrlPath.SimpleCombine("emails", newPath);
                }
                newPathAbsoluteTemplateSetPage = UrlPath.Combine("~/layout/templates", TemplateSetDirectory, newPath);
                //relative path - musime najit na hdd
                newPathAbsoluteDefaultTemplates = UrlPath.Combine("~/layout/templates", "Default", newPath);

                if (File.Exists(GetMapPathString(newPathPrecompileAbsoluteDefault)))
                    newPath = newPathPrecompileAbsoluteDefault;

                if (File.Exists(GetMapPathString(newPathPrecompileAbsoluteTemplateSet)))
                    newPath = newPathPrecompileAbsoluteTemplateSet;
                else
                    if (File.Exists(GetMapPathString(newPathAbsoluteDefault)))
                        newPath = newPathAbsoluteDefault;
                    else
                        if (File.Exists(GetMapPathString(newPathAbsoluteTemplateSet)))
                            newPath = newPathAbsoluteTemplateSet;
                        else
                            if (!string.IsNullOrEmpty(newPathAbsoluteDefaultDefault) && File.Exists(GetMapPathString(newPathAbsoluteDefaultDefault)))
                                newPath = newPathAbsoluteDefaultDefault;
                            else
                                if (File.Exists(GetMapPathString(newPathAbsolutePage)))
                                    newPath = newPathAbsolutePage;
                                else
                                    if (File.Exists(GetMapPathString(newPathAbsoluteTemplateSetPage)))
                                        newPath = newPathAbsoluteTemplateSetPage;
                                    else
                                        if (File.Exists(GetMapPathString(newPathAbsoluteDefaultTemplates)))
                                            newPath = newPathAbsoluteDefaultTemplates;
                                        else
                                            newPath = File.Exists(GetMapPathString(newPathPrecompileAbsoluteDefault)) ? newPathPrecompileAbsoluteDefault : string.Empty;
            }

            return newPath;
        }

        public LayoutInfo GetDefaultLayoutInfo(InShopModuleActionProcessorResult actionResult)
        {
            return null;
        }

        private bool EqualValues(object Val1, object Val2)
        {

            return ((Val1 == null && Val2 == null) || (Val1 != null && Val2 != null && (int)Val1 == (int)Val2));

        }

        /// <summary>
        /// Maps the active schema's selected layout to a short code used by templates; layouts not
        /// listed give an empty string.
        /// </summary>
        private string GetPageLayout(InShopModuleParametersTable parameters)
        {
            string retVal = string.Empty;
            switch (((Skin)infrastructure.BusinessCore.ActiveSkin).Schema.SelectedLayout)
            {
                case Layout.H_3COL_F:
                    retVal = "hlmrf";
                    break;
                case Layout.H_3COL:
                    retVal = "hlmr";
                    break;
                case Layout.H_HLAVNI_PRAVY:
                    retVal = "hmr";
                    break;
                case Layout.H_HLAVNI_PRAVY_F:
                    retVal = "hmrf";
                    break;
                case Layout.H_LEVY_HLAVNI:
                    retVal = "hlm";
                    break;
                case Layout.H_LEVY_HLAVNI_F:
                    retVal = "hlmf";
                    break;
            }
            return retVal;
        }
        #endregion

        /// <summary>
        /// A positive ID loads that profile; zero or a negative ID resolves the profile from the
        /// current HTTP request instead.
        /// </summary>
        public Profile GetProfile(int IDProfile)
        {
            return IDProfile > 0 ? new Profile(infrastructure.BusinessCore, IDProfile)
                : GetProfile(System.Web.HttpContext.Current.Request);

        }

        public Quaretix.InShop.BusinessLayer.BusinessCore Core
        {
            get { return infrastructure.BusinessCore; }
        }

        public ProfileCollection GetProfiles()
        {
            return new ProfileCollection(infrastructure.BusinessCore, "ProfileCollection");
        }

        /// <summary>
        /// Returns the first profile marked default, otherwise the first profile in the collection.
        /// </summary>
        public Profile GetDefaultProfile()
        {
            ProfileCollection allProfiles = GetProfiles();
            for (int i = 0; i < allProfiles.Count; i++)
            {
                if ((allProfiles[i] as Profile).IsDefault)
                    return allProfiles[i] as Profile;
            }
            return allProfiles[0] as Profile;
        }

        public SkinUsageConditionCollection GetSkins(Profile profile)
        {
            return new SkinUsageConditionCollection(infrastructure.BusinessCore, "SkinUsageConditions", profile);
        }

        /// <summary>
        /// New conditions get a fresh GUID; the object is not saved here.
        /// </summary>
        public SkinUsageCondition CreateSkinUsageCondition()
        {
            SkinUsageCondition ret = new SkinUsageCondition(infrastructure.BusinessCore);
            ret.Guid = Guid.NewGuid().ToString();
            return ret;
        }

        public SkinCollection GetAllSkins()
        {
            return new SkinCollection(infrastructure.BusinessCore, "SkinCollection");
        }

        public TextGroupCollection GetTextGroups()
        {
            return new TextGroupCollection(infrastructure.BusinessCore, "TextGroupCollection");
        }

        /// <summary>
        /// Vrati skupinu textu na zaklade jeji unikatni externi identifikace
        /// </summary>
        /// <param name="ExternalID">Klic ISObject.ExternalID</param>
        /// <returns>TextGroup</returns>
        public TextGroup GetTextGroup(string ExternalID)
        {
            // Any failure, not only a missing item, gives null.
            try
            {
                return new TextGroup(infrastructure.BusinessCore, ExternalID, infrastructure.BusinessCore.UserSession.UserNest.IDNest, true);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Vytvori novy UsetText
        /// </summary>
        /// <returns>Novy UsetText</returns>
        public UserText CreateUserText()
        {
            return new UserText(infrastructure.BusinessCore);
        }

        /// <summary>
        /// Vytvori TagGroups
        /// </summary>
        /// <returns>Novou instanci TagGroups</returns>
        public TagGroups CreateTagGroup()
        {
            return new TagGroups(infrastructure.BusinessCore);
        }

        /// <summary>
        /// Vytvori Image
        /// </summary>
        /// <returns>Novou instanci Image</returns>
        public Image CreateImage()
        {
            return new Image(infrastructure.BusinessCore);
        }

        public TagGroupsCollection GetTagGroups()
        {
            return new TagGroupsCollection(infrastructure.BusinessCore, "TagGroupsCollection");
        }

        /// <summary>
        /// Vrati tag group na zaklade jeji unikatni externi identifikace
        /// </summary>
        /// <param name="ExternalID">Klic ISObject.ExternalID</param>
        /// <returns>TagGroups</returns>
        public TagGroups GetTagGroups(string ExternalID)
        {
            // Any failure, not only a missing item, gives null.
            try
            {
                return new TagGroups(infrastructure.BusinessCore, ExternalID, infrastructure.BusinessCore.UserSession.UserNest.IDNest, true);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Vrati jiz existujici tag pro konfiguraci modulu
        /// </summary>
        /// <param name="TagName">Nazev (kod) tagu</param>
        /// <returns>Tag group - vice polozek obslouzi konfigurator</returns>
        public Tag GetTag(string TagName)
        {
            // Any failure while loading the tag gives null; ViewTemplate and GetConfigValue check
            // for it before use.
            Tag tag = null;
            try
            {
                tag = new Tag(infrastructure.BusinessCore, TagName);
            }
            catch { }
            return tag;
        }

        /// <summary>
        /// Vrati vsechna schemata pro BusinessCore profil
        /// </summary>
        /// <returns>SchemaCollection</returns>
        public SchemaCollection GetSchemata()
        {
            return new SchemaCollection(infrastructure.BusinessCore, "SchemaCollection");
        }

        /// <summary>
        /// Vrati vsechny sady sablon pro BusinessCore profil
        /// </summary>
        /// <returns>TemplateSetCollection</returns>
        public TemplateSetCollection GetTemplateSets()
        {
            return new TemplateSetCollection(infrastructure.BusinessCore, "TemplateSetCollection");
        }

        /// <summary>
        /// Vrati sadu sablon podle parametru Name, ktera obsahuje cestu k sablonam skinu
        /// </summary>
        /// <param name="Name">Uzivatelske jmeno sady templatu</param>
        /// <returns>Sada sablon</returns>
        public TemplateSet GetTemplateSet(string Name)
        {
            // The name is compared ignoring case; null when no template set has it.
            TemplateSetCollection templs = GetTemplateSets();
            foreach (TemplateSet i in templs)
            {
                if (i.Name.ToLower() == Name.ToLower())
                {
                    return i;
                }
            }
            return null;
        }

        /// <summary>
        /// Vrati vsechny obrazky pro BusinessCore profil
        /// </summary>
        /// <returns>ImageCollection</returns>
        public ImageCollection GetAllImages()
        {
            return new ImageCollection(infrastructure.BusinessCore, "ImageCollection");
        }

        /// <summary>
        /// Vrati vsechny obrazkove indexory pro BusinessCore profil
        /// </summary>
        /// <returns>ImageIdentifierCollection</returns>
        public ImageIdentifierCollection GetAllImageIdentifiers()
        {
            return new ImageIdentifierCollection(infrastructure.BusinessCore, "ImageIdentifierCollection");
        }

        /// <summary>
        /// Asks sp_read_IsImageUsedByOtherIdentifier for a count and reports true when it is above
        /// zero; a null result or any error gives false, and errors are recorded.
        /// </summary>
        public bool IsImageUsedByOtherIdentifier(Image Image, ImageIdentifier ImageIdentifier, Schema schema, BusinessLayer.Language language)
        {
            bool retVal = false;
            try
            {
                SqlParameter[] sqlParam = new SqlParameter[4];
                sqlParam[0] = new SqlParameter("@intIDImageIdentifier", DbType.Int32);
                sqlParam[0].Value = ImageIdentifier.IDImageIdentifier;
                sqlParam[1] = new SqlParameter("@intIDImage", DbType.Int32);
                sqlParam[1].Value = Image.IDImage;
                sqlParam[2] = new SqlParameter("@intIDSchema", DbType.Int32);
                sqlParam[2].Value = schema.IDSchema;
                sqlParam[3] = new SqlParameter("@intIDLanguage", DbType.Int32);
                sqlParam[3].Value = language.IDLanguage;

                object dbOut = infrastructure.DBEngine.ExecuteScalar(CommandType.StoredProcedure, "sp_read_IsImageUsedByOtherIdentifier", sqlParam);
                if (dbOut != null)
                {
                    int count = Convert.ToInt32(dbOut);
                    if (count > 0)
                        retVal = true;
                }
            }
            catch (Exception e)
            {
                infrastructure.SetLastError(e);
            }
            return retVal;
        }

        /// <summary>
        /// Vrati obrazek podle zadaneho ID
        /// </summary>
        /// <param name="ImageID">ID obrazku</param>
        public Image GetImage(int ImageID)
        {
            return new Image(infrastructure.BusinessCore, ImageID);
        }

        /// <summary>
        /// Vrati obrazek na zaklade jeji unikatni externi identifikace
        /// </summary>
        /// <param name="ExternalID">Klic ISObject.ExternalID</param>
        /// <returns>Image</returns>
        public Image GetImage(string ExternalID)
        {
            try
            {
                return new Image(infrastructure.BusinessCore, ExternalID, infrastructure.BusinessCore.UserSession.UserNest.IDNest, true);
            }
            catch (EdbItmNotExists)
            {
                return null;
            }
        }

        /// <summary>
        /// Prida aktivni usage condition k zadanemu obrazku
        /// </summary>
        /// <param name="img">Editovany image</param>
        /// <param name="strImgIdent">Identifikator indexoru</param>
        public void AddActiveUsageCondition(Image img, string strImgIdent)
        {
            // Ensures the image has a usage condition for the active skin's schema, the active
            // language and the given identifier, using the default skin when no skin is active. A
            // new condition is only added to the image's usages; saving is left to the caller.
            ImageUsageCondition uc = null;
            ImageIdentifier ident = new ImageIdentifier(Core, strImgIdent);
            Skin skin = Core.ActiveSkin as Skin;
            Skin skinDef = GetDefaultSkin(infrastructure.BusinessCore.ActiveProfile as Profile);
            skin = skin == null ? skinDef : skin;

            if (skin != null)
            {
                uc = img.ImageUsages.GetUsageBySchemaAndLangAndImgIdent(skin.IDSchema, Core.ActiveLanguage.IDLanguage, ident.IDImageIdentifier);
                if (uc == null)
                {
                    uc = new ImageUsageCondition(Core);
                    uc.Schema = skin.Schema;
                    uc.Image = img;
                    uc.ImageIdentifier = ident;
                    uc.Language = Core.ActiveLanguage;
                    img.ImageUsages.Add(uc);
                }
            }
        }

        /// <summary>
        /// Vrati obrazek podle zadaneho indexoru pro urceny schema
        /// </summary>
        /// <param name="ImageIdentifier">Identifikator pro obrazek</param>
        /// <param name="Schema">Vybrany schema</param>
        public Image GetImage(string ImageIdentifier, Schema Schema)
        {
            // Finds the image for an identifier by trying, in order: the given schema with the
            // active language, the given schema with the default language, then the default skin's
            // schema with the active and with the default language. Each failed lookup is recorded
            // by GetImageUsageCondition, so errors may be listed even when a later step succeeds.
            Image RetVal = null;
            ImageUsageCondition CurrItem = GetImageUsageCondition(ImageIdentifier, Schema, infrastructure.BusinessCore.ActiveLanguage);
            if (CurrItem == null)
            {
                CurrItem = GetImageUsageCondition(ImageIdentifier, Schema, infrastructure.BusinessCore.GetDefaultLanguage());
                if (CurrItem == null)
                {
                    Skin defSkin = GetDefaultSkin(infrastructure.BusinessCore.ActiveProfile as Profile);
                    if (defSkin != null)
                    {
                        CurrItem = GetImageUsageCondition(ImageIdentifier, defSkin.Schema, infrastructure.BusinessCore.ActiveLanguage);
                        if (CurrItem == null)
                            CurrItem = GetImageUsageCondition(ImageIdentifier, defSkin.Schema, infrastructure.BusinessCore.GetDefaultLanguage());
                    }
                }

            }
            if (CurrItem != null)
                RetVal = CurrItem.Image;
            return RetVal;
        }

        /// <summary>
        /// Overuje ceskou opustenou verzi textove promenne
        /// </summary>
        /// <param name="UserTextIdent">Identifikator textove promenne (zadany)</param>
        public bool IsUserTextInDB(string UserTextIdent)
        {
            // True when a text with this identifier exists; any exception counts as not found.
            bool bRetValue = false;
            UserText ut = null;
            try
            {
                ut = new UserText(infrastructure.BusinessCore, UserTextIdent);
                if (ut != null)
                    bRetValue = true;
            }
            catch (EdbItmNotExists) { }
            catch (Exception) { }

            return bRetValue;
        }

        /// <summary>
        /// Overuje ceskou opustenou verzi textove promenne
        /// </summary>
        /// <param name="UserTextIdent">Identifikator textove promenne (nalezeni na databazi)</param>
        /// <param name="IDUserText">Identifikator textove promenne (zadany)</param>
        public bool IsUserTextInDB(string UserTextIdent, int IDUserText)
        {
            // True only when the identifier belongs to a different text than IDUserText: an
            // identifier stored under ID 7 checked with IDUserText 9 gives true, and checked with
            // 7 gives false.
            bool bRetValue = false;
            UserText ut = null;
            try
            {
                ut = new UserText(infrastructure.BusinessCore, UserTextIdent);
                if (ut != null && ut.IDUserText != IDUserText)
                    bRetValue = true;
            }
            catch (EdbItmNotExists) { }
            catch (Exception) { }

            return bRetValue;
        }

        /// <summary>
        /// Zkoumeda dle nastaveni jazyka a profilu, nacte hodnoty jazykove zavislych promennych TAGu a vlozi je do Cache
        /// </summary>
        public void SaveTextsToCache(Profile profile, BusinessLayer.Language language, int priority)
        {
            // Fills the shared cache with all texts for a profile and language unless they are
            // already there. spLoadTexts is tried first; when it fails, the texts are read through
            // the priority-filtered collection instead, keeping the first value seen for each
            // identifier. Keys are lowercased identifiers, and the table is stored under the hash
            // of the same "ProfileID_x_&_LanguageID_y" key format that GetTextValue reads.
            try
            {
                string strKeyForTextsTable = string.Format("ProfileID_{0}_&_LanguageID_{1}", profile.IDProfile.ToString(), language.IDLanguage.ToString());

                InShopTextsTable textsTable = null;

                textsTable = (InShopTextsTable)infrastructure.BaseShopManager.LoadDataFromCache(typeof(InShopTextsTable), strKeyForTextsTable.GetHashCode());
                if (textsTable == null)
                {
                    textsTable = LoadTextsFromDB(profile, language, priority);
                    if (textsTable == null)
                    {
                        UserTextCollectionForProfile ids = GetSelectedLanguageTexts(profile, priority);
                        textsTable = new InShopTextsTable();
                        for (int i = 0; i < ids.Count; i++)
                        {
                            UserText userText = (UserText)ids[i];
                            string key = userText.UserTextIdentifier.ToLower();
                            string value = userText.GetTextValue();

                            if (!textsTable.Contains(key))
                                textsTable.Add(key, value);
                        }
                    }
                    infrastructure.BaseShopManager.SaveDataToCache(strKeyForTextsTable.GetHashCode(), textsTable);
                }
            }
            catch (Exception e)
            {
                infrastructure.SetLastError(e);
            }
        }


        /// <summary>
        /// Reads all texts for a profile and language through spLoadTexts, which also receives the
        /// default language ID and the priority. Column 0 is the identifier, lowercased for the
        /// key, and column 1 the value, with a database null stored as string.Empty. Any failure
        /// returns null, which makes SaveTextsToCache use its fallback.
        /// </summary>
        public InShopTextsTable LoadTextsFromDB(Profile profile, BusinessLayer.Language language, int priority)
        {
            InShopTextsTable result = null;

            SqlParameter[] sqlParams = new SqlParameter[4];
            sqlParams[0] = new SqlParameter("@intIDProfile", (object)((BaseBusinessObject)profile).PrimaryKey);
            sqlParams[1] = new SqlParameter("@intIDLanguage", (object)((BaseBusinessObject)language).PrimaryKey);
            sqlParams[2] = new SqlParameter("@intIDDefLanguage", (object)infrastructure.BusinessCore.GetDefaultLanguageID());
            sqlParams[3] = new SqlParameter("@intPriority", (object)priority);
            try
            {
                SqlDataReader reader = infrastructure.DBEngine.ExecuteReader(CommandType.StoredProcedure, "spLoadTexts", sqlParams);

                try
                {
                    result = new InShopTextsTable();
                    while (reader.Read())
                    {
                        if (reader.IsDBNull(1))
                            result[reader.GetString(0).ToLower()] = string.Empty;
                        else
                            result[reader.GetString(0).ToLower()] = reader.GetString(1);
                    }
                }
                finally
                {
                    // Closed in finally so the reader is released even when a row fails to read.
                    reader.Close();
                }
            }
            catch (Exception)
            {
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Builds the profile's text collection for the current language, keeping only texts whose
        /// group priority is HIGHER than the given priority. A failure is recorded and null
        /// returned.
        /// </summary>
        private UserTextCollectionForProfile GetSelectedLanguageTexts(Profile profile, int priority)
        {
            UserTextCollectionForProfile userTexts = null;
            try
            {
                userTexts = new UserTextCollectionForProfile(infrastructure.BusinessCore, "UserLanguageTextByPriorityCollection", profile);
                userTexts.DynamicSql.ForCurrentLang = true;

                // Orezani podle slojitosti, t.j. vraci pouze vetsi nebo stejnou slojitost
                BusinessLayer.DynSql.WhereFilterValue val = userTexts.DynamicSql.FilterRoot.AddFilterValue(infrastructure.BusinessCore.Config.GetConstraint("TextGroupPriority"));
                val.Value = priority;
                val.CompareOperator = BusinessLayer.DynSql.EnumCompareOperator.HIGHER;
            }
            catch (Exception e)
            {
                infrastructure.SetLastError(e);
            }

            return userTexts;
        }

        /// <summary>
        /// Reads one text from the shared-cache table for the key, using the lowercased identifier.
        /// Returns null when there is no manager, no table or no entry, so GetTextValue moves on to
        /// the next source.
        /// </summary>
        private string LoadTextFromMemoryCache(string textsKey, string txtIdentifier)
        {
            string textValue = null;
            if (infrastructure.BaseShopManager != null)
            {
                string txtIdent = !String.IsNullOrEmpty(txtIdentifier) ? txtIdentifier.ToLower() : string.Empty;
                InShopTextsTable textsTable = (InShopTextsTable)infrastructure.BaseShopManager.LoadDataFromCache(typeof(InShopTextsTable), textsKey.GetHashCode());

                if (textsTable != null && textsTable.Contains(txtIdent))
                    textValue = Convert.ToString(textsTable[txtIdent]);
            }
            else
                return null;
            return textValue;
        }

        /// <summary>
        /// Same lookup in the page cache, which is addressed by the lowercased key rather than by a
        /// hash.
        /// </summary>
        private string LoadTextFromPageCache(string textsKey, string txtIdentifier)
        {
            string textValue = null;
            if (infrastructure.BaseShopManager != null)
            {

                string txtIdent = !String.IsNullOrEmpty(txtIdentifier) ? txtIdentifier.ToLower() : string.Empty;
                InShopTextsTable textsTable = (InShopTextsTable)infrastructure.BaseShopManager.LoadDataFromPageCache(textsKey.ToLower());

                if (textsTable != null && textsTable.Contains(txtIdent))
                    textValue = Convert.ToString(textsTable[txtIdent]);
            }
            else
                return null;

            return textValue;
        }

        /// <summary>
        /// Image identifiers of the schema for the current language; a failure is recorded and null
        /// returned.
        /// </summary>
        private ImageIdentifierForSchemaCollection GetSelectedImageIdentifiers(Schema schema)
        {
            ImageIdentifierForSchemaCollection ret = null;
            try
            {
                ret = new ImageIdentifierForSchemaCollection(infrastructure.BusinessCore, "ImageIdentifierForSchemaCollection", schema);
                ret.DynamicSql.ForCurrentLang = true;
            }
            catch (Exception e)
            {
                infrastructure.SetLastError(e);
            }
            return ret;
        }

        /// <summary>
        /// Zkoumeda dle nastaveni jazyka a profilu, nacte hodnoty jazykove zavislych indexoru obrazku a vlozi je do Cache
        /// </summary>
        /// <param name="schema">Aktualni schema</param>
        /// <param name="language">Aktualni jazyk</param>
        public void SaveImagesToCache(Schema schema, BusinessLayer.Language language)
        {
            // Fills the shared cache with the image table for a schema and language unless it is
            // already there. Each identifier maps, by lowercased name, to the path and size of its
            // selected image or else its default image; identifiers with neither are left out, and
            // the first entry for a name wins.
            try
            {
                string strKeyForImageTable = string.Format("SchemaID_{0}_&_LanguageID_{1}", schema.IDSchema.ToString(), language.IDLanguage.ToString());

                InShopImagesTable imgTable = null;

                imgTable = (InShopImagesTable)infrastructure.BaseShopManager.LoadDataFromCache(typeof(InShopImagesTable), strKeyForImageTable.GetHashCode());
                if (imgTable == null)
                {
                    imgTable = new InShopImagesTable();
                    ImageIdentifierForSchemaCollection imageIds = GetSelectedImageIdentifiers(schema);

                    for (int i = 0; i < imageIds.Count; i++)
                    {
                        ImageIdentifier imageIdentifier = (ImageIdentifier)imageIds[i];
                        string key = imageIdentifier.Name.ToLower();
                        Image image = imageIdentifier.SelectedImage ?? imageIdentifier.DefaultImage;

                        if (image != null)
                        {
                            ImageInfo imageInfo = new ImageInfo(GetImagePath(image), image.Height, image.Width);

                            if (!imgTable.Contains(key))
                                imgTable.Add(key, imageInfo);
                        }
                    }
                    infrastructure.BaseShopManager.SaveDataToCache(strKeyForImageTable.GetHashCode(), imgTable);
                }
            }
            catch (Exception e)
            {
                infrastructure.SetLastError(e);
            }

        }

        /// <summary>
        /// Returns the cached ImageInfo for the identifier, or an empty ImageInfo on a miss or
        /// error, which callers test with IsEmpty.
        /// </summary>
        private ImageInfo LoadImageInfoFromCache(string imagesKey, string imageIdentifier)
        {
            ImageInfo imageInfo;
            try
            {
                string imageIdent = !String.IsNullOrEmpty(imageIdentifier) ? imageIdentifier.ToLower() : String.Empty;
                InShopImagesTable imgTable = (InShopImagesTable)infrastructure.BaseShopManager.LoadDataFromCache(typeof(InShopImagesTable), imagesKey.GetHashCode());

                if (imgTable != null && imgTable.Contains(imageIdent))
                {
                    imageInfo = (ImageInfo)imgTable[imageIdent];
                }
                else
                {
                    imageInfo = new ImageInfo();
                }
            }
            catch (Exception)
            {
                imageInfo = new ImageInfo();
            }
            return imageInfo;
        }

        /// <summary>
        /// Provede vyber v zavislosti na schematu a jazyku existovani ImageUsageCondition definovane nad obrazkem
        /// </summary>
        /// <param name="strImageIdent">Indexator obrazku</param>
        /// <param name="schema">Schema</param>
        private ImageUsageCondition GetImageUsageCondition(string strImageIdent, Schema schema, BusinessLayer.Language language)
        {
            // Loads the usage condition for the identifier, schema and language; when any of them
            // does not exist the error is recorded and null returned.
            ImageUsageCondition result = null;
            try
            {
                ImageIdentifier imgIden = new ImageIdentifier(infrastructure.BusinessCore, strImageIdent);
                result = new ImageUsageCondition(infrastructure.BusinessCore, schema.IDSchema, language.IDLanguage, imgIden.IDImageIdentifier);
            }
            catch (Exception e)
            {
                infrastructure.BaseShopManager.SetLastError(e);
            }

            return result;

        }

        /// <summary>
        /// Database counterpart of GetImageInfo: looks the identifier's image up for the active
        /// skin's schema and the active language and, when that finds nothing, applies the same
        /// inheritance fallbacks. A missing active or default skin leaves its schema ID at 0, and
        /// the first lookup only runs when both the active schema and language IDs are above zero.
        /// </summary>
        public Image GetImageFromDB(string strImageIdentifier, EnumImageInheritance inheritance)
        {
            Image imageInfo = null;

            int actSchemaID = 0;
            int defSchemaID = 0;
            int actLanguageID = 0;
            int defLanguageID = 0;

            Skin actSchema = Core.ActiveSkin as Skin;
            if (actSchema != null) actSchemaID = actSchema.IDSchema;
            Skin defSchema = GetDefaultSkin(Core.ActiveProfile as Profile);
            if (defSchema != null) defSchemaID = defSchema.IDSchema;
            actLanguageID = Core.ActiveLanguage.IDLanguage;
            defLanguageID = Core.GetDefaultLanguageID();

            ImageIdentifier imageIdentifier = new ImageIdentifier(infrastructure.BusinessCore, strImageIdentifier);

            if (actLanguageID > 0 && actSchemaID > 0)
            {
                imageInfo = imageIdentifier.ImageUsages.GetImageBySchemaAndLang(actSchemaID, actLanguageID);
            }

            if (imageInfo == null)
            {
                switch (inheritance)
                {
                    case EnumImageInheritance.LANGUAGE:
                        imageInfo = imageIdentifier.ImageUsages.GetImageBySchemaAndLang(actSchemaID, defLanguageID);
                        break;
                    case EnumImageInheritance.SCHEMA:
                        imageInfo = imageIdentifier.ImageUsages.GetImageBySchemaAndLang(defSchemaID, actLanguageID);
                        break;
                    case EnumImageInheritance.LANGUAGESCHEMA:
                        imageInfo = imageIdentifier.ImageUsages.GetImageBySchemaAndLang(actSchemaID, defLanguageID);
                        if (imageInfo == null)
                            imageInfo = imageIdentifier.ImageUsages.GetImageBySchemaAndLang(defSchemaID, actLanguageID);
                        if (imageInfo == null)
                            imageInfo = imageIdentifier.ImageUsages.GetImageBySchemaAndLang(defSchemaID, defLanguageID);
                        break;
                }
            }

            return imageInfo;
        }

        private Image GetImageForSchema(string strImageIdentifier, Schema schema)
        {
            Image imageInfo = null;

            ImageUsageCondition imageUsageCondition = GetImageUsageCondition(strImageIdentifier, schema, infrastructure.BusinessCore.ActiveLanguage);

            if (imageUsageCondition != null)
            {
                imageInfo = imageUsageCondition.Image;
            }
            return imageInfo;
        }

        /// <summary>
        /// Dle externiho nebo inetniho stavu nastavi promennou Path objektu ImageInfo
        /// </summary>
        /// <param name="image">Objekt image s pathem</param>
        /// <returns>ImageInfo s kompletni cestou</returns>
        private string GetImagePath(Image image)
        {
            string retVal;
            if (!image.Path.Trim().StartsWith("http://") && !image.Path.Trim().StartsWith("https://"))
            {
                //Jde o interni cestu, vyuzijeme metodu k ziskani relativni plne cesty
                string path;
                if (image.Schema != null)
                    path = UrlPath.Combine("~/layout/schemata", image.Schema.Directory, "images");
                else
                    path = UrlPath.Combine("~/layout/schemata", "images");
                
                retVal = UrlPath.Combine(path, image.Path);
            }
            else
                retVal = image.Path;

            return retVal;
        }

        #region Language Selection
        /// <summary>
        /// The item builders that follow all return a ListItemCollection whose values are language
        /// IDs; only the text differs: the name, the flag image markup, the flag with the code, the
        /// flag with the name, or the code alone.
        /// </summary>
        private IEnumerable GetLanguageNameItems(ProfileLanguageCollection profileLanguages)
        {
            ListItemCollection retVal = new ListItemCollection();

            for (int i = 0; i < profileLanguages.Count; i++)
            {
                retVal.Add(new ListItem(
                    profileLanguages[i].Language.Name
                    , profileLanguages[i].Language.IDLanguage.ToString()));
            }
            return retVal;
        }

        private IEnumerable GetLanguageFlagsItems(ProfileLanguageCollection profileLanguages)
        {
            ListItemCollection retVal = new ListItemCollection();

            for (int i = 0; i < profileLanguages.Count; i++)
            {
                retVal.Add(new ListItem(
                    GetLanguageImageLink(profileLanguages[i])
                    , profileLanguages[i].Language.IDLanguage.ToString()));
            }
            return retVal;
        }

        private IEnumerable GetLanguageFlagsWithCodeItems(ProfileLanguageCollection profileLanguages)
        {
            ListItemCollection retVal = new ListItemCollection();
            string txt = string.Empty;
            for (int i = 0; i < profileLanguages.Count; i++)
            {
                txt = string.Format(
                    "{0}&nbsp;{1}"
                    , GetLanguageImageLink(profileLanguages[i])
                    , GetLanguageCode(profileLanguages[i]));

                retVal.Add(new ListItem(txt
                    , profileLanguages[i].Language.IDLanguage.ToString()));
            }
            return retVal;
        }

        private IEnumerable GetLanguageFlagsWithNameItems(ProfileLanguageCollection profileLanguages)
        {
            ListItemCollection retVal = new ListItemCollection();
            string txt = string.Empty;
            for (int i = 0; i < profileLanguages.Count; i++)
            {
                txt = string.Format(
                    "{0}&nbsp;{1}"
                    , GetLanguageImageLink(profileLanguages[i])
                    , profileLanguages[i].Language.Name);

                retVal.Add(new ListItem(txt
                    , profileLanguages[i].Language.IDLanguage.ToString()));
            }
            return retVal;
        }

        private IEnumerable GetLanguageCodeItems(ProfileLanguageCollection profileLanguages)
        {
            ListItemCollection retVal = new ListItemCollection();
            string txt = string.Empty;
            for (int i = 0; i < profileLanguages.Count; i++)
            {
                retVal.Add(new ListItem(GetLanguageCode(profileLanguages[i])
                    , profileLanguages[i].Language.IDLanguage.ToString()));
            }
            return retVal;
        }

        /// <summary>
        /// The language code shown to users is the language's ExternalID.
        /// </summary>
        private string GetLanguageCode(ProfileLanguage profileLanguage)
        {
            return ((ISObjectBase)profileLanguage.Language).ISObject.ExternalID;
        }

        /// <summary>
        /// Renders a flag image as HTML: the profile's own flag file under ~/layout/img/flags when
        /// one is set, otherwise "&lt;UniqueID&gt;.png" under ~/images/flags; the alt text is the
        /// language code.
        /// </summary>
        private string GetLanguageImageLink(ProfileLanguage profileLanguage)
        {
            string retVal = string.Empty;
            HtmlImage img;

            if (!String.IsNullOrEmpty(profileLanguage.FlagImage))
            {
                img = new HtmlImage();
                img.Src = UrlPath.Combine("~/layout/img/flags", profileLanguage.FlagImage);
                img.Alt = GetLanguageCode(profileLanguage);
                img.Border = 0;
                retVal = StaticFunctions.RenderControl(img);
            }
            else
            {
                img = new HtmlImage();
                img.Src = UrlPath.Combine("~/images/flags", ((ISObjectBase)profileLanguage.Language).UniqueID + ".png");
                img.Alt = GetLanguageCode(profileLanguage);
                img.Border = 0;
                retVal = StaticFunctions.RenderControl(img);
            }

            return retVal;
        }

        /// <summary>
        /// Builds the radio switcher with the current language checked, laid out horizontally when
        /// ShowMode ends with "horizontal" and vertically otherwise.
        /// </summary>
        private string GetRadioButtonLanguageSelect(ListItemCollection items, InShopModuleParametersTable parameters)
        {
            MyRadioButtonList rd = new MyRadioButtonList();
            rd.ID = "LangID";
            rd.RepeatDirection =
                ((string)parameters["ShowMode"]).EndsWith("horizontal", StringComparison.OrdinalIgnoreCase) ? RepeatDirection.Horizontal : RepeatDirection.Vertical;
            rd.DataSource = items;
            rd.DataTextField = "text";
            rd.DataValueField = "value";
            rd.DataBind();
            rd.SelectedIndex = rd.Items.IndexOf(rd.Items.FindByValue(infrastructure.BaseShopManager.ActualLanguageID.ToString()));

            string argument = "Action=DoChangeLanguage";
            for (int i = 0; i < rd.Items.Count; i++)
            {
                rd.Items[i].Attributes.Add("onchange", infrastructure.BaseShopManager.Page.ClientScript.GetPostBackEventReference(rd, argument));
            }

            return StaticFunctions.RenderControl(rd);
        }

        /// <summary>
        /// Drop-down switcher: the current language is preselected, and a change posts back with
        /// the argument "Action=DoChangeLanguage".
        /// </summary>
        private string GetComboLanguageSelect(ListItemCollection items, InShopModuleParametersTable parameters)
        {
            DropDownList ddl = new DropDownList();
            ddl.ID = "LangID";
            ddl.DataSource = items;
            ddl.DataTextField = "text";
            ddl.DataValueField = "value";
            ddl.DataBind();

            ddl.SelectedIndex = ddl.Items.IndexOf(ddl.Items.FindByValue(infrastructure.BaseShopManager.ActualLanguageID.ToString()));
            string argument = "Action=DoChangeLanguage";
            ddl.Attributes.Add("onchange", infrastructure.BaseShopManager.Page.ClientScript.GetPostBackEventReference(ddl, argument));

            return StaticFunctions.RenderControl(ddl);
        }

        /// <summary>
        /// Renders one link per language to scripts/shop.aspx with action DoChangeLanguage and the
        /// language ID. In horizontal mode each anchor wraps a span and links are separated by
        /// &amp;nbsp;; otherwise each div wraps an anchor. The current language's element gets the
        /// SelectedLangClass parameter as its class.
        /// </summary>
        private string GetLanguageLinks(ListItemCollection items, InShopModuleParametersTable parameters)
        {
            StringBuilder sb = new StringBuilder();
            string selectedClassName = (string)parameters["SelectedLangClass"];
            bool horizontalMode = ((string)parameters["ShowMode"]).EndsWith("horizontal", StringComparison.OrdinalIgnoreCase);
            string spanTag = (horizontalMode) ? "span" : "div";

            HtmlGenericControl anchor;
            HtmlGenericControl tag;
            foreach (ListItem item in items)
            {
                anchor = new HtmlGenericControl("a");
                anchor.Attributes.Add("href", string.Format("scripts/shop.aspx?action=DoChangeLanguage&LangID={0}",item.Value));

                tag = new HtmlGenericControl(spanTag);
                // Item values are language IDs, so they convert to int for the comparison with the
                // current language.
                if (Convert.ToInt32(item.Value) == infrastructure.BaseShopManager.ActualLanguageID)
                    tag.Attributes.Add("class", selectedClassName);

                if (horizontalMode)
                {
                    if (sb.Length > 0)
                        sb.Append("&nbsp;");

                    tag.InnerHtml = item.Text;
                    anchor.Controls.Add(tag);
                    sb.Append(StaticFunctions.RenderControl(anchor));
                }
                else
                {
                    anchor.InnerHtml = item.Text;
                    tag.Controls.Add(anchor);
                    tag.AppRelativeTemplateSourceDirectory = "~";
                    sb.Append(StaticFunctions.RenderControl(tag));
                }

            }
            return sb.ToString();
        }

        #endregion

        #region Module configuration
        /// <summary>
        /// The footer is shown only by the three layouts whose names end in _F; no page-type
        /// setting applies to it.
        /// </summary>
        private bool FooterColumnEnabled(InShopModuleParametersTable parameters)
        {
            bool retVal = false;
            switch (((Skin)infrastructure.BusinessCore.ActiveSkin).Schema.SelectedLayout)
            {
                case Layout.H_3COL_F:
                case Layout.H_LEVY_HLAVNI_F:
                case Layout.H_HLAVNI_PRAVY_F:
                    retVal = true;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// The left column needs a layout that has one; the page-type setting can then narrow it
        /// further.
        /// </summary>
        private bool LeftColumnEnabled(InShopModuleParametersTable parameters)
        {
            bool retVal = false;
            switch (((Skin)infrastructure.BusinessCore.ActiveSkin).Schema.SelectedLayout)
            {
                case Layout.H_3COL:
                case Layout.H_3COL_F:
                case Layout.H_LEVY_HLAVNI:
                case Layout.H_LEVY_HLAVNI_F:
                    retVal = true;
                    break;
            }
            if(retVal)
            {
                string strConfig = GetPageTypeConfig();
                retVal = ShowColumnEnabled(strConfig, "left", retVal);
            }
            return retVal;
        }

        /// <summary>
        /// Mirror of LeftColumnEnabled for the right column.
        /// </summary>
        private bool RightColumnEnabled(InShopModuleParametersTable parameters)
        {
            bool retVal = false;
            switch (((Skin)infrastructure.BusinessCore.ActiveSkin).Schema.SelectedLayout)
            {
                case Layout.H_3COL:
                case Layout.H_3COL_F:
                case Layout.H_HLAVNI_PRAVY:
                case Layout.H_HLAVNI_PRAVY_F:
                    retVal = true;
                    break;
            }
            if (retVal)
            {
                string strConfig = GetPageTypeConfig();
                retVal = ShowColumnEnabled(strConfig, "right", retVal);
            }
            return retVal;
        }

        /// <summary>
        /// Tag handler for column visibility. "left", "right" and "footer" return a bool; "vcount"
        /// returns the number of vertical columns as an int, the main column plus each enabled side
        /// column; any other property returns true. For H_3COL with "onlyleft" configured for the
        /// page, left is true, right is false and vcount is 2.
        /// </summary>
        private object ColumnEnabled(InShopModuleParametersTable parameters )
        {
            String property = (string)parameters.GetValue("property", typeof(string), string.Empty);
            int retVal;
            switch (property.ToLower())
            {
                case "left": return LeftColumnEnabled(parameters);
                case "right": return RightColumnEnabled(parameters);
                case "footer": return FooterColumnEnabled(parameters);
                case "vcount":
                    retVal = 1;
                    if (RightColumnEnabled(parameters)) retVal++;
                    if (LeftColumnEnabled(parameters)) retVal++;
                    return retVal;
            }

            return true;
        }

        /// <summary>
        /// Applies the page-type layout setting: "onlyleft" and "onlyright" keep just that column,
        /// "none" hides both, "twocolumns" shows both, and any other value, including an empty one,
        /// keeps defaultValue.
        /// </summary>
        private bool ShowColumnEnabled(string configValue, string column, bool defaultValue)
        {
            
            bool retVal = defaultValue;
            switch (configValue.ToLower())
            {
                case "onlyleft": 
                    retVal = column.ToLower() == "left"; 
                    break;
                case "onlyright": 
                    retVal = column.ToLower() == "right"; 
                    break;
                case "none": 
                    retVal = false; 
                    break;
                case "twocolumns": 
                    retVal = true; 
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Picks the CustomizeLayout setting for the current page: TitlePageLayout for "welcome",
        /// CatalogueLayout for catalogue pages, ProductDetailLayout for detail pages and
        /// OtherPagesLayout otherwise. Because the catalogue check runs first,
        /// "productdetailsimple" and "productdetailpageable", which appear in both lists, use
        /// CatalogueLayout.
        /// </summary>
        private string GetPageTypeConfig()
        {
            string layout = string.Empty;
            if (infrastructure.BaseShopManager.ActualPageIdentifier == "welcome")
                layout = (string)infrastructure.BaseShopManager.GetConfigValue("CustomizeLayout", "TitlePageLayout", typeof(string), string.Empty);
            else
            {
                if (Array.IndexOf<string>(catalogueIdents, infrastructure.BaseShopManager.ActualPageIdentifier) > -1)
                    layout = (string)infrastructure.BaseShopManager.GetConfigValue("CustomizeLayout", "CatalogueLayout", typeof(string), string.Empty);
                else
                    if (Array.IndexOf<string>(productsDetailIdents, infrastructure.BaseShopManager.ActualPageIdentifier) > -1)
                        layout = (string)infrastructure.BaseShopManager.GetConfigValue("CustomizeLayout", "ProductDetailLayout", typeof(string), string.Empty);
                    else
                        layout = (string)infrastructure.BaseShopManager.GetConfigValue("CustomizeLayout", "OtherPagesLayout", typeof(string), string.Empty);

            }
            return layout;
        }

        /// <summary>
        /// Array.IndexOf compares the page identifier exactly, so the entries in both lists must
        /// match its case as written here.
        /// </summary>
        private static string[] catalogueIdents = new string[] { "productlist_catalogue", "productdetailpageable", "productdetailsimple", "productlist_pricelist", "advancedsearch" };
        
        private static string[] productsDetailIdents = new string[] { "productdetailsimple", "productdetailpageable", "productdetailbigpicture", "ProductQueryEmail", "SendlinkEmail", "BetterPriceEmail" };
       
        private bool ColumnEnabledByConfiguration(string layout)
        {
            bool retVal = true;
            switch (layout.ToLower())
            {
                case "ignoretitlepage":
                    retVal = !(infrastructure.BaseShopManager.ActualPageIdentifier == "welcome"); break;
                case "onlycatalogue":
                    retVal = Array.IndexOf<string>(catalogueIdents, infrastructure.BaseShopManager.ActualPageIdentifier) > -1; break;
                case "onlycatalogueandtitle":
                    retVal = Array.IndexOf<string>(catalogueIdents, infrastructure.BaseShopManager.ActualPageIdentifier) > -1;
                    if(!retVal) retVal = infrastructure.BaseShopManager.ActualPageIdentifier == "welcome";
                    break;
            }
            
            return retVal;
        }
        #endregion

        /// <summary>
        /// Radio list for the language switcher that writes its own markup: each item is a radio
        /// input named LangID whose change or click submits the form, and Render writes a hidden
        /// action=DoChangeLanguage field first, so submitting runs DoChangeLanguage with the chosen
        /// ID. Item text is written without encoding, which lets the flag image HTML from the item
        /// builders render.
        /// </summary>
        private class MyRadioButtonList : RadioButtonList
        {
            protected override void RenderItem(ListItemType itemType, int repeatIndex, RepeatInfo repeatInfo, HtmlTextWriter writer)
            {
                // The item's Selected flag, set through SelectedIndex before rendering, becomes
                // the checked attribute.
                string checked_ = this.Items[repeatIndex].Selected ? "checked" : string.Empty;
                string selectedFunction = string.Empty;
                selectedFunction = "onchange=\"form.submit()\" onclick=\"form.submit()\"";

                string txt = String.Format(@"<input id=""LangID_{0}"" name=""LangID"" value=""{1}"" {3} type=""radio"" {4}><label for=""LangID_{0}""/>{2}"
                    , repeatIndex
                    , this.Items[repeatIndex].Value
                    , this.Items[repeatIndex].Text
                    , checked_
                    , selectedFunction);
                writer.Write(txt);
            }

            protected override void CreateChildControls()
            {
                base.CreateChildControls();
            }

            protected override void Render(HtmlTextWriter writer)
            {
                writer.Write(@"<input type=""hidden"" name=""action"" value=""DoChangeLanguage""/>");
                base.Render(writer);
            } 
        }

        /// <summary>
        /// Fallback modes for image lookup, parsed from the inheritance tag parameter by name or by
        /// number; GetImageInfo and GetImageFromDB define the order each mode tries.
        /// </summary>
        public enum EnumImageInheritance
        {
            NONE = 0,
            LANGUAGE = 1,
            SCHEMA = 2,
            LANGUAGESCHEMA = 3
        }

        private enum EnumPageType
        {
            TITLE = 0,
            CATALOGUE = 1,
            DETAIL = 2,
            OTHER = 3,
        }
        
    }
}
