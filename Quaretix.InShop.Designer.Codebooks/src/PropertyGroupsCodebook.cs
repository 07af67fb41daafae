/*
 * Lists property groups for the settings codebook and edits them with PropertyGroupsCodebookEdit.
 * PrepareData wraps GetPropertyGroups(true) in a SortedCollection.
 */
using System;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Codebooks
{
    /// <summary>
    /// Skupiny parametru zbozi.
    /// </summary>
    public class PropertyGroupsCodebook : SettingsCodebook
    {
        protected override Type EditControlType
        {
            get { return typeof(PropertyGroupsCodebookEdit); }
        }

        protected override int HeaderTextID
        {
            get { return 5630; }
        }

        public override void PrepareData()
        {
            DataCollection = new SortedCollection(Infrastructure.BusinessCore.GetPropertyGroups(true));
        }
    }
}
