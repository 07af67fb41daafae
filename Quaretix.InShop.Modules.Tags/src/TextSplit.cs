/*
 * Declares a page tag provider holding four string inputs, Value, Index, Delimiter and
 * IncludeDelimiter, with no processing of its own.
 */
using System;
using Quaretix.InShop.ShopManager;
using System.Web.UI;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:TextSplit runat=server />")]
    public class TextSplit : InShopBaseTagProvider
    {
        private string _Value;
        /// <summary>
        /// Index and IncludeDelimiter start empty while Value and Delimiter start null; Index is
        /// held as text, not as a number.
        /// </summary>
        private string _Index = string.Empty;
        private string _Delimiter;
        private string _includeDelimiter = string.Empty;

        [System.ComponentModel.Bindable(true), System.ComponentModel.Category("Data"), ParsingType(ParseType.TEXT)]
        public string Value { get { return this._Value; } set { this._Value = value; } }
        [System.ComponentModel.Bindable(true), System.ComponentModel.Category("Data"), ParsingType(ParseType.TEXT)]
        public string Index { get { return this._Index; } set { this._Index = value; } }
        /// <summary>
        /// Delimiter lacks a ParsingType attribute, and IncludeDelimiter carries no attributes at
        /// all.
        /// </summary>
        [System.ComponentModel.Bindable(true), System.ComponentModel.Category("Data")]
        public string Delimiter { get { return this._Delimiter; } set { this._Delimiter = value; } }
        public string IncludeDelimiter { get { return this._includeDelimiter; } set { this._includeDelimiter = value; } }

    }
}
