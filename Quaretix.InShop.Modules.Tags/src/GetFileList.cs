/*
 * A collection tag that holds a Path and a Filter string as set from markup, with no validation,
 * and names GetFile as its item tag through CollectionItem.
 */
using System.IO;
using HttpUtility = System.Web.HttpUtility;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Quaretix.InShop.Modules {
	public class GetFileList : InShopBaseCollectionTagProvider {
        private string _path;
        private string _filter;

        public string Path
        {
            get { return _path; }
            set { _path = value; }
        }
        public string Filter
        {
            get { return _filter; }
            set { _filter = value; }
        }
        public override string CollectionItem
        {
            // The returned text matches the class name of the GetFile tag.
            get { return "GetFile"; }
        }
    }
}
