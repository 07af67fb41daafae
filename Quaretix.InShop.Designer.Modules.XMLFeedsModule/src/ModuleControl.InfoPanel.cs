/*
 * Handles events for the XML feeds module control. It builds the HTML text of each tab's info
 * panel, optionally adding a section for a clicked help picture, and turns Adwords combo-box
 * choices into setting strings on _XmlFeedSettings. Most handlers return early while
 * eventsDisabled is set, so changes made from code don't regenerate, notify or save.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.XMLFeedsModule
{
    public partial class ModuleControl : UserControl
    {
        private void hlpSeznamCzShowFirmy_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Passes the clicked control so its help text is added; a sender that is not a PictureBox
        /// yields just the prefix and the tab's base text.
        /// </summary>
        private void hlpSelectToPresnt_Click(object sender, EventArgs e)
        {
            updateInfoText(sender as Control);
        }

        private void updateInfoText()
        {
            updateInfoText(null);
        }

        /// <summary>
        /// Builds the panel text as prefix + per-tab base text + optional extra section, each
        /// looked up through getText. A null ctrl gives no extra section.
        /// </summary>
        private void updateInfoText(Control ctrl)
        {
            string prefix = getText("infoPanelText");

            InfoPanel panel;
            // Tabs 0 to 3 map to infoPanel1 to infoPanel4; any other index falls back to
            // infoPanel1.
            switch (tcXMLFeeds.SelectedIndex)
            {
                case 0: panel = infoPanel1; break;
                case 1: panel = infoPanel2; break;
                case 2: panel = infoPanel3; break;
                case 3: panel = infoPanel4; break;
                default: panel = infoPanel1; break;
            }

            string baseText = getText(panel.Name);

            string extraText = string.Empty;
            if (ctrl != null && ctrl is PictureBox)
            {
                string sTitle = string.Empty;
                // A gradient panel under 20 pixels high is treated as a header, so its Text
                // becomes the title; otherwise the title comes from the key "<name>.Title".
                if (ctrl.Parent is AVGradientPanel && ctrl.Parent.Height < 20)
                {
                    sTitle = ctrl.Parent.Text;
                }
                else
                {
                    sTitle = getText(ctrl.Name + ".Title");
                }

                string key = ctrl.Name;

                if (!string.IsNullOrEmpty(sTitle)) extraText = "<b>" + sTitle + "</b> – ";
                extraText += getText(key);
                // The gray rules are added only when a title or body text exists.
                if (!string.IsNullOrEmpty(extraText)) extraText = "<hr color=\"gray\"><p>" + extraText + "<hr color=\"gray\"></p>";
            }

            panel.Text = prefix + baseText + extraText;
        }

        private void tcXMLFeeds_SelectedIndexChanged(object sender, EventArgs e)
        {
            updateInfoText();
        }

        private void chbAdwordsEnabledSign1_CheckedChanged(object sender, EventArgs e)
        {
            if (eventsDisabled) return;

            generateAdwordsEnabled();
        }

        private void rbAdwordsAll_CheckedChanged(object sender, EventArgs e)
        {
            // Runs before the eventsDisabled check, so dependent controls follow the radio button
            // even during updates made from code.
            setupGoogleAdwordsEnabledControls();

            if (eventsDisabled) return;

            generateAdwordsEnabled();
        }

        private void cbAdwordsGrouping_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (eventsDisabled) return;

            // Index 0 clears the grouping, 1 and 2 pick a category level, and 3 becomes "Text1", 4
            // "Text2".
            int index = ((ComboBox)sender).SelectedIndex;
            if (index > 0)
            {
                switch (index)
                {
                    case 1: _XmlFeedSettings.GoogleAdwordsGrouping = "FirstLevelCategory"; break;
                    case 2: _XmlFeedSettings.GoogleAdwordsGrouping = "LastLevelCategory"; break;
                    default: _XmlFeedSettings.GoogleAdwordsGrouping = "Text" + (index - 2); break;
                }
            }
            else _XmlFeedSettings.GoogleAdwordsGrouping = string.Empty;

            // Reports the change only after the new value is stored.
            SettingsOnTabChanged();
        }

        private void cbAddWordsLabels_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (eventsDisabled) return;

            // Index 0 clears the labels, 1 is "Keywords", and 2 becomes "Text1", 3 "Text2".
            int index = ((ComboBox)sender).SelectedIndex;
            if (index > 0)
            {
                switch (index)
                {
                    case 1: _XmlFeedSettings.GoogleAdwordsLabels = "Keywords"; break;
                    default: _XmlFeedSettings.GoogleAdwordsLabels = "Text" + (index - 1); break;
                }
            }
            else _XmlFeedSettings.GoogleAdwordsLabels = string.Empty;

            SettingsOnTabChanged();
        }

        private void infoPanel1_VisibleChanged(object sender, EventArgs e)
        {
            // Saves user settings each time the first info panel is shown or hidden, unless events
            // are disabled.
            if (!eventsDisabled) SaveUserSettings();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
