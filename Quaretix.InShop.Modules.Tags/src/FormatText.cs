/*
 * Holds the settings of a FormatText tag as eight plain get/set properties with no logic of its
 * own. Its attributes mark which properties the shop's tag parsing may process: TypeFormat, Count
 * and ClearHtml carry ParsingType SHOPTAG, while Etc, Padding, TextAlign and Side are marked
 * NotParseable.
 */
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Quaretix.InShop;
using BTP = Quaretix.InShop.Modules;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:FormatText runat=server />")]
    public class FormatText : BTP.InShopBaseTagProvider
    {
        private string _Value;
        private string _TypeFormat;
        private string _Count;
        private bool _ClearHtml;
        private string _Etc;
        private string _Padding;
        private string _TextAlign;
        private string _Side;

        /// <summary>
        /// Value carries neither a ParsingType nor a NotParseable attribute, unlike every other
        /// property here.
        /// </summary>
        [Category("Data")]
        [Bindable(true)]
        public string Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

        [Category("Data")]
        [ParsingType(ParseType.SHOPTAG)]
        [Bindable(true)]
        public string TypeFormat
        {
            get { return _TypeFormat; }
            set { _TypeFormat = value; }
        }

        /// <summary>
        /// Kept as a string, not a number, so any conversion happens wherever the value is read.
        /// </summary>
        [Category("Data")]
        [ParsingType(ParseType.SHOPTAG)]
        [Bindable(true)]
        public string Count
        {
            get { return _Count; }
            set { _Count = value; }
        }

        [Category("Data")]
        [ParsingType(ParseType.SHOPTAG)]
        [Bindable(true)]
        public bool ClearHtml
        {
            get { return _ClearHtml; }
            set { _ClearHtml = value; }
        }

        /// <summary>
        /// Etc, Padding, TextAlign and Side are all flagged NotParseable, so their text is meant to
        /// stay as written.
        /// </summary>
        [Category("Data")]
        [NotParseable(true)]
        [Bindable(true)]
        public string Etc
        {
            get { return _Etc; }
            set { _Etc = value; }
        }

        [Category("Data")]
        [NotParseable(true)]
        [Bindable(true)]
        public string Padding
        {
            get { return _Padding; }
            set { _Padding = value; }
        }

        [Category("Data")]
        [NotParseable(true)]
        [Bindable(true)]
        public string TextAlign
        {
            get { return _TextAlign; }
            set { _TextAlign = value; }
        }

        [Category("Data")]
        [NotParseable(true)]
        [Bindable(true)]
        public string Side
        {
            get { return _Side; }
            set { _Side = value; }
        }
    }
}
