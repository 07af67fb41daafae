/*
 * Plugs component groups into SettingsCodebook. EditControlType names the editor for one item and
 * HeaderTextID gives the header text ID. PrepareData fills DataCollection with every group that
 * BusinessCore returns, wrapped in a SortedCollection.
 */
using System;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Codebooks
{
    /// <summary>
    /// Skupiny komponent (volitelnych vyrobku) pro tvorbu sestav.
    /// </summary>
    public class ComponentGroupsCodebook : SettingsCodebook
    {
        protected override Type EditControlType
        {
            get { return typeof(ComponentGroupsCodebookEdit); }
        }

        protected override int HeaderTextID
        {
            get { return 5621; }
        }

        public override void PrepareData()
        {
            DataCollection = new SortedCollection(Infrastructure.BusinessCore.GetComponentGroups());
        }
    }
}
