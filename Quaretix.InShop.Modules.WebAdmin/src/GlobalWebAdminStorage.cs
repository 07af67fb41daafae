using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Collections;
using System.Collections.Generic;

using System.Web.UI.WebControls;

using Quaretix.InShop;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.ShopManager;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.Modules.WebAdmin
{
    using ShopManager = Quaretix.InShop.ShopManager.ShopManager;

    /// <summary>
    /// The shop manager is read from the current handler when the object is constructed. Creating
    /// one outside such a request, or under another handler type, throws.
    /// </summary>
    class GlobalWebAdminStorage
    {
        ShopManager ShopManager = ((IInShopBasePage)HttpContext.Current.CurrentHandler).ShopManager;
        #region ---- Using Cache ----
        /// <summary>
        /// Ulozi data pro pouziti v tomto session cyklu WebAdminu
        /// </summary>
        /// <param name="setkey">Textovy klic</param>
        /// <param name="setvalue">Hodnota ktera se bude ukladat, pro ulozeni objektu je nutny serializable attribut</param>
        /// <returns>Vraci prazdny retezec</returns>
        public object SaveToStorageViaPageCache(string setkey, string setvalue) {
            Hashtable WebAdminStorage = new Hashtable();
            if (this.ShopManager.LoadDataFromPageCache("WebAdminStorage") != null) {
                WebAdminStorage = (Hashtable)this.ShopManager.LoadDataFromPageCache("WebAdminStorage");
            }
            if (WebAdminStorage.ContainsKey(setkey.ToLower())) {
                WebAdminStorage.Remove(setkey.ToLower());
            }
            WebAdminStorage.Add(setkey.ToLower(), setvalue);
            this.ShopManager.SaveDataToPageCache("WebAdminStorage", WebAdminStorage);
            return (string.Empty);
        }
        /// <summary>
        /// Ziska data ktera jsou ulozena v hash tabulce v sessionu pro WebAdmin
        /// </summary>
        /// <param name="getkey">Textovy klic</param>
        /// <returns>Vraci textovou stringovou hodnot</returns>
        public string GetFromStorageViaPageCache(string getkey) {
            // Returns an empty string when either the table or the key is missing. The key is
            // lowercased the same way as when saving.
            if (this.ShopManager.LoadDataFromPageCache("WebAdminStorage") != null) {
                Hashtable WebAdminStorage = (Hashtable)this.ShopManager.LoadDataFromPageCache("WebAdminStorage");
                string key = getkey.ToString().ToLower();
                if (WebAdminStorage.ContainsKey(key)) {
                    return (WebAdminStorage[key].ToString());
                } else { 
                    return  (string.Empty); 
                }
            } else { 
                return (string.Empty); 
            }
        }
        #endregion ---- Using Cache ----
    }
}
