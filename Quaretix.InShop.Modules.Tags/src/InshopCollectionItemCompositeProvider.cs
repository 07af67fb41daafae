/*
 * List-input controls whose items come from shop tags. The composite base gets the shop manager
 * the same way the tag provider does, and it processes a tag against the current collection
 * identity when there is one. MultiSelect casts the tag result to an InshopSelectTable and,
 * depending on Mode, fills a Combo, CheckList or RadioList through SM.FillDataBoundControl, naming
 * it after Name. The base class and the three list controls override UniqueID to return the bare
 * ID. RadioList and CheckList ignore their saved view state, and CheckList writes its own checkbox
 * markup.
 */
using System;
using System.ComponentModel;
using System.Web.UI.WebControls;
using System.Web;
using Quaretix.InShop.ShopManager;
using System.Web.UI;


namespace Quaretix.InShop.Modules
{
    public class InshopCollectionItemCompositeProvider : CompositeControl
    {
        private string _Name;

        private ShopManager.ShopManager _SM;

        public ShopManager.ShopManager SM
        {
            get
            {
                if (_SM == null)
                {
                    Page p = HttpContext.Current.CurrentHandler as Page;
                    if (p is IInShopBasePage)
                    {
                        _SM = (p as IInShopBasePage).ShopManager;
                    }
                    else
                    {
                        _SM = new ShopManager.ShopManager();
                    }
                }

                return _SM;
            }
        }

        /// <summary>
        /// UniqueID is just ID, with no naming-container path in front, so the posted field names
        /// carry no prefix; a missing ID makes it null.
        /// </summary>
        public override string UniqueID
        {
            get
            {
                return this.ID;
            }
        }

        [Category("Data"), Bindable(true), ParsingType(ParseType.SHOPTAG)]
        public string Name
        {
            set
            {
                _Name = value;
            }
            get
            {
                return _Name;
            }
        }

        /// <summary>
        /// Children are created during Init, before base.OnInit raises the Init event.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            this.EnsureChildControls();
            base.OnInit(e);
        }


        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }


        protected string GetCollectionIdentity()
        {
            return this.SM.GetCollectionIdentity();
        }

        /// <summary>
        /// An empty identity uses the two-argument ProcessTag; any other value, null included, is
        /// passed on as the collection identity.
        /// </summary>
        protected object DoProcessTag(string tagName, InShopModuleParametersTable parameters)
        {
            object result = String.Empty;
            string curValue = GetCollectionIdentity();
            if (curValue != String.Empty)
            {
                result = SM.ProcessTag(curValue, tagName, parameters);
            }
            else
            {
                result = SM.ProcessTag(tagName, parameters);
            }

            return result;
        }

        public override void RenderBeginTag(HtmlTextWriter writer)
        {

        }

        public override void RenderEndTag(HtmlTextWriter writer)
        {

        }

    }

    public class MultiSelect : InshopCollectionItemCompositeProvider
    {
        private string _Mode = "radiobuttonlist"; // combobox, checkboxlist, radiobuttonlist
        private string _ListStyle = "vertical"; // vertical, horizontal
        private string _OnChange = String.Empty; // javascript code

        [Category("Appearance"), NotParseable(true), Bindable(true)]
        public string Mode
        {
            set
            {
                _Mode = value;
            }
            get
            {
                return _Mode;
            }
        }

        [Category("Appearance"), NotParseable(true), Bindable(true)]
        public string ListStyle
        {
            set
            {
                _ListStyle = value;
            }
            get
            {
                return _ListStyle;
            }
        }         

        [Category("Data"), Bindable(true), NotParseable(true)]
        public string OnChange
        {
            set
            {
                _OnChange = value;
            }
            get
            {
                return _OnChange;
            }
        }

        /// <summary>
        /// If the tag result is not an InshopSelectTable, the cast throws, the error goes to
        /// SetLastError, Val stays null and no list control is added; a null result also adds
        /// nothing.
        /// </summary>
        protected override void CreateChildControls()
        {
            InshopSelectTable Val = null;
            Combo cb = null;
            RadioList rb = null;
            CheckList ckb = null;

            try
            {
                Val = (InshopSelectTable)DoProcessTag(this.GetType().Name, this.SM.GetTagParams(this));
            }
            catch (Exception e)
            {
                this.SM.SetLastError(e);
            }

            if (Val != null)
            {
                // Mode is matched case-insensitively and must not be null, since ToLower runs
                // outside the try; any value other than combobox or checkboxlist, such as
                // "RadioButtonList", gives a radio list.
                switch (_Mode.ToLower())
                {
                    case "combobox":

                        cb = new Combo();

                        this.SM.FillDataBoundControl(this.Name, cb, Val);

                        break;

                    case "checkboxlist":

                        ckb = new CheckList();

                        this.SM.FillDataBoundControl(this.Name, ckb, Val);
                        
                        // Only "horizontal", in any letter case, changes the direction; other
                        // values keep the default vertical layout, and the combo box ignores
                        // ListStyle.
                        if (this._ListStyle.ToLower().CompareTo("horizontal") == 0)
                        {
                            ckb.RepeatDirection = RepeatDirection.Horizontal;
                        }
                        
                        break;

                    default:

                        rb = new RadioList();

                        this.SM.FillDataBoundControl(this.Name, rb, Val);

                        if (this._ListStyle.ToLower().CompareTo("horizontal") == 0)
                        {
                            rb.RepeatDirection = RepeatDirection.Horizontal;
                        }
                        
                        break;
                }
            }

            if (cb != null)
            {
                // Using Name as the ID, together with the UniqueID override, makes the posted form
                // field name equal Name; the onchange attribute is added only when OnChange is not
                // empty.
                cb.ID = this.Name;
                if (OnChange != String.Empty)
                {
                    cb.Attributes["onchange"] = _OnChange;
                }
                this.Controls.Add(cb);
            }

            if (rb != null)
            {
                rb.ID = this.Name;
                if (OnChange != String.Empty)
                {
                    rb.Attributes["onchange"] = _OnChange;
                }
                this.Controls.Add(rb);                   
            }


            if (ckb != null)
            {
                ckb.ID = this.Name;
                if (OnChange != String.Empty)
                {
                    ckb.Attributes["onchange"] = _OnChange;
                }
                this.Controls.Add(ckb);
            }

            base.CreateChildControls();
        }


        /// <summary>
        /// Makes sure the children exist, then renders them; the empty RenderBeginTag and
        /// RenderEndTag keep the composite from wrapping them in a span.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            this.EnsureChildControls();
            base.Render(writer);
        }
    }

    #region Combo control
    public class Combo : DropDownList
    {
        public override string UniqueID
        {
            get
            {
                return this.ID;
            }
        }
    }
    #endregion

    #region RadioList control
    public class RadioList : RadioButtonList
    {
        public override string UniqueID
        {
            get
            {
                return this.ID;
            }

        }

        /// <summary>
        /// The whole saved state is dropped, items and any other properties kept in view state
        /// alike, so the list shows only what is filled in on the current request.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            // nebudeme naplnet polozky z viewstate, mame plnit samotni
        }

    }
    #endregion

    #region CheckList control
    public class CheckList : CheckBoxList
    {

        protected override void LoadViewState(Object savedState)
        {
 	        // nebudeme naplnet polozky z viewstate, mame plnit samotni
        }

        public override string UniqueID
        {
            get
            {
                return this.ID;
            }
        }

        /// <summary>
        /// Writes each checkbox itself instead of the base input-and-label pair. The name is
        /// ClientID plus "_" and the item index, so the third item of a list whose ClientID is
        /// Colors gets "Colors_2". The value and the item attributes are HTML-encoded, and the
        /// encoded text follows the input directly, with no label element.
        /// </summary>
        protected override void RenderItem(ListItemType itemType, int repeatIndex, RepeatInfo repeatInfo, HtmlTextWriter writer)
        {
            writer.WriteBeginTag("input");
            writer.WriteAttribute("type", "checkbox");
            writer.WriteAttribute("name", this.ClientID + "_" + repeatIndex.ToString());

            if (this.Items[repeatIndex].Selected)
                writer.WriteAttribute("checked", "checked");

            writer.WriteAttribute("value", this.Items[repeatIndex].Value, true);

            System.Web.UI.AttributeCollection attributes = this.Items[repeatIndex].Attributes;

           foreach (string key in attributes.Keys)
            {
                writer.WriteAttribute(key, attributes[key], true);
            }

            writer.Write(">");
            writer.Write(HttpUtility.HtmlEncode(this.Items[repeatIndex].Text));

        }
	}

    #endregion
}
