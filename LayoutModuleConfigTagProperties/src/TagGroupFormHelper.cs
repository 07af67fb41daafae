/*
 * Static helpers that each build a TagGroupForm or TagCombineForm, hand it
 * InstanceInfo.Infrastructure, fill it through the UpdateGui overload that matches their
 * arguments, and show it modally. In every helper Infrastructure is assigned before UpdateGui
 * runs, and the call returns only after the dialog closes. The overload that takes Tags and
 * TagLabels also adds toolbar buttons for switching between several tags of the same group.
 */
using System;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties
{
    public class TagGroupFormHelper
    {
        public static void ShowForm(string TagGroup, string tag, string Caption)
        {
            TagGroupForm f = new TagGroupForm();
            f.Infrastructure = InstanceInfo.Infrastructure;
            f.UpdateGui(TagGroup, tag, Caption);
            f.ShowDialog();
        }

        public static void ShowForm(string TagGroup, string tag, string Caption, string[] Tags, string[] TagLabels)
        {
            TagGroupForm f = new TagGroupForm();
            f.Infrastructure = InstanceInfo.Infrastructure;
            f.UpdateGui(TagGroup, tag, Caption);
            //tlacitka
            if (Tags != null && Tags.Length > 1)
            {
                // The switch bar appears only when at least two tags are passed. With one tag,
                // none, or a null array, the form looks the same as with the three-argument
                // overload.
                f.userControl.TagSwitch.Visible = true;
                // TagLabels is read with the same index as Tags, so it needs at least as many
                // entries.
                for (int j = 0; j < Tags.Length; j++)
                {
                    string tg = Tags[j].ToLower();
                    for (int i = 0; i < f.userControl.TagGroups.Tags.Count; i++)
                    {
                        // Both names are lowered before comparing, so "Price" matches "price". A
                        // tag the group does not contain gets no button. The break stops at the
                        // first match, so duplicate group names still add one button.
                        if (f.userControl.TagGroups.Tags[i].Name.ToLower() == tg)
                        {
                            System.Windows.Forms.ToolStripButton b = new System.Windows.Forms.ToolStripButton(TagLabels[j]);
                            b.Click += new EventHandler(f.userControl.btnTagSelect_Click);
                            b.Image = Properties.Resources.book;
                            // The button keeps the caller's original spelling, not the lowered
                            // copy used for matching.
                            b.Tag = Tags[j];
                            f.userControl.TagSwitch.Items.Add(b);
                            break;
                        }
                    }
                }
            }

            f.ShowDialog();
        }

        public static void ShowForm(string TagGroup, string Caption)
        {
            TagGroupForm f = new TagGroupForm();
            f.Infrastructure = InstanceInfo.Infrastructure;
            f.UpdateGui(TagGroup, Caption);
            f.ShowDialog();
        }

        /// <summary>
        /// These overloads use TagCombineForm, which also receives a text group name.
        /// </summary>
        public static void ShowFormWithTexts(string TagGroup, string Caption, string TextGroup) {
            TagCombineForm f = new TagCombineForm();
            f.Infrastructure = InstanceInfo.Infrastructure;
            f.UpdateGui(TagGroup, Caption, TextGroup);
            f.ShowDialog();
        }

        public static void ShowFormWithTexts(string TagGroup,string Tag, string Caption, string TextGroup)
        {
            TagCombineForm f = new TagCombineForm();
            f.Infrastructure = InstanceInfo.Infrastructure;
            f.UpdateGui(TagGroup, Tag, Caption, TextGroup);
            f.ShowDialog();
        }

        public static void ShowFormWithTexts(string TagGroup, string Tag, string Caption, string TextGroup,string Description)
        {
            TagCombineForm f = new TagCombineForm();
            f.Infrastructure = InstanceInfo.Infrastructure;
            f.UpdateGui(TagGroup, Tag, Caption, TextGroup,Description);
            f.ShowDialog();
        }

        public static void ShowTextGroupForm(string Caption, Quaretix.InShop.LayoutModule.TextGroup TextGroup,string Description)
        {
            TagCombineForm f = new TagCombineForm();
            f.Infrastructure = InstanceInfo.Infrastructure;
            f.UpdateGui(Caption, TextGroup);
            f.ShowDialog();
        }
    }
}
