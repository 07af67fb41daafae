/*
 * Implements a conditional tag. The Evaluate base hands a tag result to ProcessTagResult, which
 * turns it into a Boolean and fills the control with either the success or the alternative
 * content. Each branch can come from a template file, an inline template or a plain result string,
 * tried in that order. While the content is built, the shop manager's CurrentTemplate is switched
 * to the template file in use. It is always restored afterwards, even when an exception escapes.
 */
using System;
using System.Web;
using System.Web.UI.Design;
using System.ComponentModel;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;

using Quaretix.InShop.Modules;
using Quaretix.InShop.ShopManager;
using Quaretix.InShop.Misc.General;
using static Quaretix.InShop.Misc.GlobalConstants;


namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:Test runat=server></{0}:Test>")]
    public class Test : Evaluate, IPropertyListProvider
    {
        /// <summary>
        /// Template, ktory bude pouzity ak podmienka vratila true
        /// </summary>
        private ITemplate _successTemplate = null; 
        /// <summary>
        /// Template, ktory bude pouzity ak podmienka vratila false
        /// </summary>
        private ITemplate _alternativeTemplate = null; 
        /// <summary>
        /// Template file, ktory bude pouzity ked podmienka vrati true. Toto bude preferovane voci TemplateSuccess
        /// </summary>
        private string _successTemplateFile = null;
        /// <summary>
        /// Template file, ktory bude pouzity ked podmienka vrati false. Toto bude preferovane voci TemplateAlternative
        /// </summary>
        private string _alternativeTemplateFile = null;
        /// <summary>
        /// Fallback text for each branch, used only when that branch has no template at all; an
        /// empty string means nothing is output.
        /// </summary>
        private string _successResult = "";
        private string _alternativeResult = "";

     

        /// <summary>
        /// Inline templates are instantiated into a Container, the type declared here for the
        /// template's container in binding expressions.
        /// </summary>
        [PersistenceModeAttribute(PersistenceMode.InnerProperty), DefaultValue(null), TemplateContainer(typeof(Container)), Browsable(false)]
        public ITemplate SuccessTemplate
        {
            get { return _successTemplate; }
            set { _successTemplate = value; }
        }

        [PersistenceModeAttribute(PersistenceMode.InnerProperty), DefaultValue(null), TemplateContainer(typeof(Container)), Browsable(false)]
        public ITemplate AlternativeTemplate
        {
            get { return _alternativeTemplate; }
            set { _alternativeTemplate = value; }
        }

        [Category("Appearance"), Bindable(true), DefaultValue("")]
        public string SuccessTemplateFile
        {
            get { return _successTemplateFile; }
            set { _successTemplateFile = value; }
        }

        [Category("Appearance"), Bindable(true), DefaultValue("")]
        public string AlternativeTemplateFile
        {
            get { return _alternativeTemplateFile; }
            set { _alternativeTemplateFile = value; }
        }

        [Category("Appearance"), Bindable(true), DefaultValue("")]
        public string SuccessResult
        {
            get { return _successResult; }
            set { _successResult = value; }
        }

        [Category("Appearance"), Bindable(true), DefaultValue("")]
        public string AlternativeResult
        {
            get { return _alternativeResult; }
            set { _alternativeResult = value; }
        }

        protected override void ProcessTagResult(object tagResult)
        {
            //konkretna condition - nie vsetky ked su dva templaty alebo templatefile = nefungovalo pri includoch
            //ulozim si aktualny template
            string preTestTemplate = string.Empty;
            // SM is checked for null before every use, so without a shop manager the tag still
            // renders but no template switch is recorded.
            if (SM != null)
                preTestTemplate = SM.CurrentTemplate;
            string tmpSuccessTemplate = preTestTemplate;
            string tmpAltTemplate = preTestTemplate;

            try
            {
                ITemplate useTemplate = null;
                ITemplate success = null;
                ITemplate alternative = null;

                // A file is used only if its path maps to an existing file on disk. Both files are
                // checked and loaded before the condition is read, whichever branch wins. A set
                // path whose file is missing falls back to the inline template and leaves that
                // branch's CurrentTemplate value as it was.
                if (_successTemplateFile != null)
                    if (File.Exists(this.Page.Server.MapPath(_successTemplateFile)))
                    {
                        tmpSuccessTemplate = _successTemplateFile;
                        success = this.Page.LoadTemplate(_successTemplateFile);
                    }
                if (_alternativeTemplateFile != null)
                    if (File.Exists(this.Page.Server.MapPath(_alternativeTemplateFile)))
                    {
                        tmpAltTemplate = _alternativeTemplateFile;
                        alternative = this.Page.LoadTemplate(_alternativeTemplateFile);
                    }

                String useResult;

                // Boolean results are used directly. Anything else goes through Convert.ToBoolean,
                // where null gives false and a string must read "true" or "false" in any case, or
                // the call throws.
                Boolean conditionResult = false;
                if (tagResult is Boolean)
                    conditionResult = (Boolean)tagResult;
                else
                    conditionResult = System.Convert.ToBoolean(tagResult);

                if (conditionResult)
                {
                    useTemplate = (success == null) ? _successTemplate : success;
                    useResult = _successResult;
                    if (SM != null)
                        SM.CurrentTemplate = tmpSuccessTemplate;
                }
                else
                {
                    useTemplate = (alternative == null) ? _alternativeTemplate : alternative;
                    useResult = _alternativeResult;
                    if (SM != null)
                        SM.CurrentTemplate = tmpAltTemplate;
                }

                // Earlier children are cleared so that only the chosen branch is shown. A template
                // that produces no controls adds nothing, and the result string is not used in
                // that case. Example: condition false, AlternativeTemplateFile unset,
                // AlternativeTemplate null and AlternativeResult "No" give one literal "No".
                Controls.Clear();

                if (useTemplate != null)
                {
                    Container ctr = new Container();
                    useTemplate.InstantiateIn(ctr);
                    if (ctr.Controls.Count > 0)
                        Controls.Add(ctr);
                }
                else
                {
                    if (!String.IsNullOrEmpty(useResult))
                    {
                        LiteralControl ctrlLiteral = new LiteralControl();
                        ctrlLiteral.Text = useResult;
                        Controls.Add(ctrlLiteral);
                    }
                }
            }
            finally
            { 
                //vratim si to ako to uz je.
                if (SM != null)
                    SM.CurrentTemplate = preTestTemplate;
            }
        }
    }
}
