/*
 * Builds links to the shop page ~/scripts/shop.aspx from an action name and a table of query
 * parameters. The constructors only store the action, the parameter table and an optional
 * absolute-URL flag. The URL is assembled anew each time Url or EncodedUrl is read, so later
 * changes to the same Hashtable show up in the next result. Url writes parameter names and values
 * as they are, while EncodedUrl URL-encodes both.
 */
using System;
using System.Text;
using System.Collections;
using System.Web;

using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.ShopManager
{
    #region UrlBuilder
    public class UrlBuilder
    {

        #region Private properties

        /// <summary>
        /// Akce
        /// </summary>
        private string _Action;


        /// <summary>
        /// Parametry
        /// </summary>
        private Hashtable _Parameters;

        /// <summary>
        /// Generovat absolutni URL
        /// </summary>
        private bool _AbsoluteUrl = false;


        #endregion

        #region Constructors
        /// <summary>
        /// Inicializace generatoru
        /// </summary>
        /// <param name="Action">Akce</param>
        /// <param name="Parameters">Parametry</param>
        public UrlBuilder(string Action, Hashtable Parameters)
        {
            this._Parameters = Parameters;
            this._Action = Action;
        }

        /// <summary>
        /// Inicializace generatoru
        /// </summary>
        /// <param name="Action">Akce</param>
        /// <param name="Parameters">Parametry</param>
        public UrlBuilder(string Action, Hashtable Parameters, bool AbsUrl)
        {
            this._Parameters = Parameters;
            this._Action = Action;
            this._AbsoluteUrl = AbsUrl;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Vygenerovany URL
        /// </summary>
        public string Url
        {
            get
            {
                // Starts from the app-relative path, or from UrlPath.ResolveAbsoluteUrl of it when
                // the absolute flag is set. Example: action "detail" with {id: 5} gives
                // "~/scripts/shop.aspx?action=detail&id=5".
                string strShopPath = "~/scripts/shop.aspx";


                StringBuilder sb = new StringBuilder();
                if (this._AbsoluteUrl)
                    sb.Append(UrlPath.ResolveAbsoluteUrl(strShopPath));
                else
                    sb.Append(strShopPath);

                sb.Append("?action=");
                // The action is appended unencoded in both Url and EncodedUrl.
                sb.Append(this._Action);

                if (this._Parameters != null)
                {
                    // Hashtable enumeration order is not defined, so parameters may appear in a
                    // different order from how they were added.
                    foreach (Object ParameterName in this._Parameters.Keys)
                    {
                        sb.Append("&");
                        sb.Append(ParameterName);
                        sb.Append("=");
                        // Values are appended as they are; a null value appends nothing and leaves
                        // "name=".
                        sb.Append(_Parameters[ParameterName]);
                    }
                }

                return sb.ToString();
            }
        }

        /// <summary>
        /// Vygenerovany URL
        /// </summary>
        public string EncodedUrl
        {
            get
            {
                string strShopPath = "~/scripts/shop.aspx";
                
                StringBuilder sb = new StringBuilder();
                if (this._AbsoluteUrl)
                    sb.Append(UrlPath.ResolveAbsoluteUrl(strShopPath));
                else
                    sb.Append(strShopPath);

                sb.Append("?action=");
                sb.Append(this._Action);

                if (this._Parameters != null)
                {
                    foreach (Object ParameterName in this._Parameters.Keys)
                    {
                        sb.Append("&");
                        sb.Append(HttpUtility.UrlEncode(ParameterName.ToString()));
                        sb.Append("=");
                        // HttpUtility.UrlEncode writes a space as "+", e.g. "red shirt" becomes
                        // "red+shirt"; a null value throws here through ToString, unlike in Url.
                        sb.Append(HttpUtility.UrlEncode(_Parameters[ParameterName].ToString()));
                    }
                }

                return sb.ToString();
            }
        }
        #endregion
    }
    #endregion
}
