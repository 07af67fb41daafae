/*
 * Implements a tag that shows its Mark text when the shop manager's processing of this tag type
 * comes out true. It runs in one of two ways. In the normal control lifecycle, CreateChildControls
 * fetches the shop manager and parameters on demand and sets Text. Through Precompile, a caller
 * hands in both and gets Mark back as a value. The shopManager and parameters fields are shared
 * between the two paths.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Quaretix.InShop.Modules;
using Quaretix.InShop.ShopManager;
using Quaretix.InShop.Misc.General;
using static Quaretix.InShop.Misc.GlobalConstants;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:IsObligedEntry  runat=server />")]
    public class IsObligedEntry : InShopBaseTagProvider, IInShopPrecompilableTag
    {
        private string _Mark;
        [NotParseable(true), Category("Data"), Bindable(true)]
        public String Mark
        {
            get { return _Mark; }
            set { _Mark = value; }
        }

        private string _Config;
        [Category("Data"), NotParseable(true), Bindable(true)]
        public String Config
        {
            get { return _Config; }
            set { _Config = value; }
        }

        IBaseShopManager shopManager;
        InShopModuleParametersTable parameters;

        protected override void CreateChildControls()
        {
            CheckProperties();

            // The result goes through Convert.ToBoolean; when it is false, Text keeps whatever it
            // already held.
            bool isVisible = Convert.ToBoolean(DoProcessTag(this.GetType().Name, parameters));

            if (isVisible)
                Text = this.Mark;
        }

        /// <summary>
        /// Checks if precompiled properties exist (shopManager,parameters) and possibly created them
        /// </summary>
        public void CheckProperties()
        {
            // Fetches only when no parameter table is set yet, so a table already supplied by
            // Precompile is reused.
            if (parameters == null)
            {
                shopManager = this.SM;
                parameters = shopManager.GetTagParams(this);
            }
        }

        /// <summary>
        /// method for assigning all properties of object into parameters table
        /// </summary>
        public void AssignParams()
        {
            object value;
            Type typ;

            foreach (System.Reflection.PropertyInfo pi in this.GetType().GetProperties())
            {
                try
                {
                    // Controls is skipped. For a property already in the table, the table's value
                    // is converted and written to the property, except that a Height or Width
                    // entry of 0 leaves it untouched. Any other property has its current value
                    // added to the table. A getter that throws raises TargetInvocationException,
                    // and that property is skipped.
                    if (pi.Name != "Controls")
                    {
                        value = pi.GetValue(this, null);
                        typ = pi.PropertyType;

                        // if parameters contains property
                        if (parameters.Contains(pi.Name))
                        {
                            if ((pi.Name != "Height" || (int)parameters[pi.Name] != 0) && (pi.Name != "Width" || (int)parameters[pi.Name] != 0))
                            {
                                shopManager.SetPropertyValue(this, pi.Name, shopManager.ConvertToSystemType(parameters[pi.Name], typ));
                            }
                        }
                        // else create it
                        else
                        {
                            parameters.Add(pi.Name, shopManager.ConvertToSystemType(value, typ));
                        }

                    }
                }
                catch (System.Reflection.TargetInvocationException) { }
            }
        }

        public object Precompile(IBaseShopManager shopMan, InShopModuleParametersTable pars)
        {
            string temp = null;
            shopManager = shopMan;
            parameters = pars;

            // Any failure during the sync or the evaluation is swallowed, and null is returned,
            // the same as for a false result.
            try
            {
                AssignParams();
                bool isVisible = Convert.ToBoolean(DoProcessTag(this.GetType().Name, parameters));

                if (isVisible)
                    temp = this.Mark;
            }
            catch { }

            return temp;
        }
    }
}
