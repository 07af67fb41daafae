using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Codebooks
{
    /// <summary>
    /// Vlozi do editoru polozky zalozky, ktere pro typ polozky nabizeji integrovane moduly
    /// (IIntegratedModule), a propojuje je s editorem: pri zmene polozky editoru dostanou zalozky
    /// jeho polozku (IndexChanged), zmena na zalozce hlasi editoru neulozena data.
    /// </summary>
    public class ModulesIntegrator
    {
        private IAcceptIntegratedModuleEditor owner;
        private DesignerInfrastructure infrastructure;
        private List<IIntegrableEditControl> tabs = new List<IIntegrableEditControl>();

        public ModulesIntegrator(IAcceptIntegratedModuleEditor owner, DesignerInfrastructure infrastructure)
        {
            this.owner = owner;
            this.infrastructure = infrastructure;
            owner.OnItemChanged += new EventHandler(owner_OnItemChanged);
        }

        /// <summary>
        /// Prida za zalozky editoru zalozky integrovanych modulu pro dany typ polozky a kontext.
        /// </summary>
        public void AddEditorTabs(TabControl tabControl, Type itemType, string context)
        {
            foreach (IIntegrableEditControl tab in infrastructure.InterModuleMethodInvoker.getIntegratedItemEditorTabs(itemType, context))
            {
                tab.Owner = owner;
                tab.Infrastructure = infrastructure;
                tab.OnDataChanged += new EventHandler(tab_OnDataChanged);

                TabPage page = new TabPage(tab.CurrentWindowText);
                tab.ClientUserControl.Dock = DockStyle.Fill;
                page.Controls.Add(tab.ClientUserControl);
                tabControl.TabPages.Add(page);
                tabs.Add(tab);
            }
        }

        public void UpdateGUI()
        {
            foreach (IIntegrableEditControl tab in tabs)
            {
                tab.UpdateGUI();
                ((TabPage)tab.ClientUserControl.Parent).Text = tab.CurrentWindowText;
            }
        }

        private void owner_OnItemChanged(object sender, EventArgs e)
        {
            foreach (IIntegrableEditControl tab in tabs)
            {
                tab.ActualItem = owner.ActualItem;
                tab.IndexChanged();
            }
        }

        private void tab_OnDataChanged(object sender, EventArgs e)
        {
            owner.DataChanged();
        }
    }
}
