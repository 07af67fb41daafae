/*
 * Provides the admin tools and panel layout logic of the layout CSS editor. The admin tools read
 * the CSS configuration XML, check its elements against the current parser and save the errors as
 * XML, run batch CSS update commands from files, and push edited color variables into every CSS
 * file of the schema. The panel logic switches between a condensed and a full layout depending on
 * panel height, docks the preview to the right or bottom while remembering splitter sizes, and
 * moves keyboard focus between the levels tree, the element list and the active CSS editor. The
 * fields fullLayoutSetting, isCondensedLayout, previewPosition, previewWidth and previewHeight are
 * shared across these calls. Restoring the full layout depends on a snapshot taken by an earlier
 * switch to the condensed layout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Quaretix.InShop.Utils;
using Quaretix.InShop.Designer.DesignerUtilities;
using Quaretix.InShop.Designer.Modules.CssSettingsClientComponents;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.LayoutModule;
using Padding = System.Windows.Forms.Padding;

namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
    public partial class ModuleControl : UserControl, ICssSettingsParentWindow
    {
        /// <summary>
        /// Seven CSS property names (width plus the margin and padding variants), split once when
        /// the type is initialised.
        /// </summary>
        private static string[] disabledElementsForCopy = "width;margin;margin-left;margin-right;padding;padding-left;padding-right".Split(';');

        /// <summary>
        /// Parses the configuration XML of the current parser and flattens its levels into a list
        /// through GetElementsFromLevel, starting with a null parent. If parsing fails, the
        /// exception is swallowed and the document stays empty, so the node query matches nothing
        /// and an empty list is returned.
        /// </summary>
        public List<CssXmlElement> getAllCssXmlElements()
        {
            XmlDocument cssXml = new XmlDocument();
            // With no resolver set, the parser does not fetch external DTDs or entities referenced
            // by the XML.
            cssXml.XmlResolver = null;
            try
            {
                cssXml.LoadXml(CurrentCssParser.ConfigXMLInnerText.Trim());
            }
            catch { }

            List<CssXmlElement> result = new List<CssXmlElement>();
            GetElementsFromLevel(cssXml.SelectNodes("css/levels/level"), null, result);

            return result;
        }


        /// <summary>
        /// Linear scan that skips level entries. It returns true on the first element whose style
        /// name and element name both match, and false for an empty list.
        /// </summary>
        private static bool existsElement(List<CssXmlElement> list, string styleName, string elementName)
        {
            foreach (CssXmlElement cssElement in list)
            {
                if (!cssElement.IsLevel && cssElement.StyleName == styleName && cssElement.ElementName == elementName) return true;
            }

            return false;
        }


        /// <summary>
        /// Runs the admin propagation of the current CSS into the other layouts.
        /// </summary>
        private void tsAdminUpdateOtherLayouts_Click(object sender, EventArgs e)
        {
            updateCssInOtherLayouts(CurrentCssParser);
        }

        /// <summary>
        /// Admin command that drops changes made to elements the definition does not know.
        /// </summary>
        private void tsAdminRemoveChangesOfUndefined_Click(object sender, EventArgs e)
        {
            removeCssChangesOfUndefinedElements();
        }

        /// <summary>
        /// Admin command that stores the current CSS values as the defaults.
        /// </summary>
        private void tsAdminSetChangesAsDefault_Click(object sender, EventArgs e)
        {
            setCssChangesAsDefaultValues(CurrentCssParser);
        }

        /// <summary>
        /// Snapshot of the paddings and heights of the full layout, taken before condensing so that
        /// SetCondensedLayout(false) can put them back.
        /// </summary>
        private class ControlLayoutSetting
        {
            public Padding pnlRightMainPadding;
            public Padding pnlLayoutMainPadding;
            public Padding tabPage1Padding;
            public Padding panelSchemaMainPadding;
            public Padding tpColorsPadding;
            public int pnlLayoutMainHeight;
            public int pnlElementSettingsNameHeight;
        }

        /// <summary>
        /// Switches the right-hand panels between a condensed and a full layout. When condensing,
        /// the layout selection is compressed first, so the snapshot records the compressed height.
        /// Layout is suspended on all six panels so the changes are applied in one pass, and the
        /// finally block resumes them even if an exception is thrown partway.
        /// </summary>
        private void SetCondensedLayout(bool value)
        {
            if (value) setLayoutSelectionCompressed(true);
            pnlRightMain.SuspendLayout();
            pnlLayoutMain.SuspendLayout();
            tabPage1.SuspendLayout();
            panelSchemaMain.SuspendLayout();
            tpColors.SuspendLayout();
            pnlElementSettingsName.SuspendLayout();
            try
            {
                // The element name strip is hidden in condensed mode, and its text moves into the
                // tab caption instead.
                pnlElementSettingsName.Visible = !value;
                if (value)
                {
                    // uložení výchozího nastavení
                    if (fullLayoutSetting == null)
                    {
                        fullLayoutSetting = new ControlLayoutSetting();
                        fullLayoutSetting.pnlRightMainPadding = pnlRightMain.Padding;
                        fullLayoutSetting.pnlLayoutMainPadding = pnlLayoutMain.Padding;
                        fullLayoutSetting.tabPage1Padding = tabPage1.Padding;
                        fullLayoutSetting.panelSchemaMainPadding = panelSchemaMain.Padding;
                        fullLayoutSetting.tpColorsPadding = tpColors.Padding;
                        // setLayoutSelectionCompressed(true) has already run at this point, so the
                        // height stored here is the compressed 95.
                        fullLayoutSetting.pnlLayoutMainHeight = pnlLayoutMain.Height;
                        fullLayoutSetting.pnlElementSettingsNameHeight = pnlElementSettingsName.Height;
                    }

                    // volba layoutu pro omezené místo
                    pnlRightMain.Padding = new Padding(3);
                    pnlLayoutMain.Padding = new Padding(3);
                    tabPage1.Padding = new Padding(0);
                    panelSchemaMain.Padding = new Padding(0);
                    tpColors.Padding = new Padding(0);
                    // The name strip is shrunk to 20 px while hidden, and restored from the
                    // snapshot on expand.
                    pnlElementSettingsName.Height = 20;
                    tpCssSettingsTitle.Visible = false;
                    tpElementSettings.Text = lblElementSettingsName.Text;
                }
                else
                {
                    // The expand branch reads fullLayoutSetting, so it requires an earlier
                    // condensed call to have filled the snapshot. The caption text comes from the
                    // language manager by numeric key.
                    tpElementSettings.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(1485);
                    // nastavení výchozího layoutu
                    pnlRightMain.Padding = fullLayoutSetting.pnlRightMainPadding;
                    pnlLayoutMain.Padding = fullLayoutSetting.pnlLayoutMainPadding;
                    pnlLayoutMain.Height = fullLayoutSetting.pnlLayoutMainHeight;
                    tabPage1.Padding = fullLayoutSetting.tabPage1Padding;
                    panelSchemaMain.Padding = fullLayoutSetting.panelSchemaMainPadding;
                    tpColors.Padding = fullLayoutSetting.tpColorsPadding;
                    pnlElementSettingsName.Height = fullLayoutSetting.pnlElementSettingsNameHeight;
                    tpCssSettingsTitle.Visible = true;
                }


                // Set last inside the try, only after the panels were changed. pnlRightMain_Resize
                // reads this flag to decide which way to switch.
                isCondensedLayout = value;
            }
            finally
            {
                pnlRightMain.ResumeLayout();
                pnlLayoutMain.ResumeLayout();
                tabPage1.ResumeLayout();
                panelSchemaMain.ResumeLayout();
                tpColors.ResumeLayout();
                pnlElementSettingsName.ResumeLayout();
            }
        }

        private void avGradientPanel2_Resize(object sender, EventArgs e)
        {

        }



        /// <summary>
        /// Remembers the width of the left splitter panel in oldCssSplitterLeft after every
        /// splitter move.
        /// </summary>
        private void cssSplitContainer_SplitterMoved(object sender, SplitterEventArgs e)
        {
            int setPanelWidth = cssSplitContainer.Panel1.Width;
            oldCssSplitterLeft = setPanelWidth;
        }

        private void menuRemoveImportDirektives_Click(object sender, EventArgs e)
        {
            CurrentCssParser.RemoveGoogleImportRules(false);
        }

        private void menuRemoveOwnFonts_Click(object sender, EventArgs e)
        {
            // Empties the custom font list and flags the collection as changed, because Clear
            // alone is not relied on to set that flag here.
            OwnFontFamilies.Clear();
            OwnFontFamilies.HasChanges = true;
        }

        /// <summary>
        /// User settings are saved each time the info panel is shown or hidden.
        /// </summary>
        private void infoPanel1_VisibleChanged(object sender, EventArgs e)
        {
            SaveUserSettings();
        }

        /// <summary>
        /// Shared click handler for the image group buttons. Senders that are not ToolStripButtons
        /// are ignored.
        /// </summary>
        void btnMerchantImgs_Click(object sender, EventArgs e)
        {
            ToolStripButton tsButton = sender as ToolStripButton;
            if (tsButton != null)
            {
                SelectImageGroup(tsButton);
            }
        }

        /// <summary>
        /// Marks the given button as the selected image group: it is made bold with the active
        /// caption color, and every other button in imageGroupButtons is set to regular with the
        /// control color. LoadImages runs even for a null button, reloading the group that was
        /// selected before.
        /// </summary>
        private void SelectImageGroup(ToolStripButton button)
        {
            if (button != null)
            {
                selectedButton = button;

                ToolStripButton[] buttons = imageGroupButtons;
                if (selectedButton != null)
                {
                    foreach (ToolStripButton btn in buttons)
                    {
                        if (selectedButton == btn)
                        {
                            // A new Font is built from the current one on every selection, because
                            // a Font's style cannot be changed in place.
                            btn.Font = new Font(btn.Font, FontStyle.Bold);
                            btn.BackColor = SystemColors.GradientActiveCaption;
                        }
                        else
                        {
                            btn.Font = new Font(btn.Font, FontStyle.Regular);
                            btn.BackColor = SystemColors.Control;
                        }
                    }
                }
            }

            LoadImages();
        }

        private void btnMerchantImgs_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// For unchecked buttons, draws a two-pixel separator at the left edge of the clip
        /// rectangle: a dark line, then a light line one pixel to the right.
        /// </summary>
        private void btnMerchantImgs_Paint(object sender, PaintEventArgs e)
        {
            ToolStripButton btn = sender as ToolStripButton;
            if (!btn.Checked)
            {
                e.Graphics.DrawLine(SystemPens.ControlDark, e.ClipRectangle.X, e.ClipRectangle.Y, e.ClipRectangle.X, e.ClipRectangle.Bottom);
                e.Graphics.DrawLine(SystemPens.ControlLightLight, e.ClipRectangle.X + 1, e.ClipRectangle.Y, e.ClipRectangle.X + 1, e.ClipRectangle.Bottom);
            }
        }

        private void btnPreviewRight_Click(object sender, EventArgs e)
        {
            setPreviewPosition(PreviewPositionEnum.Right);
        }

        /// <summary>
        /// Default preview sizes in pixels, used as fallbacks when stored sizes are unusable.
        /// </summary>
        private int previewWidth = 50;
        private int previewHeight = 120;

        /// <summary>
        /// Values below 10 are replaced by 50, so setPreviewWidth(5) stores 50. The panel is
        /// resized only while the preview is docked right. Otherwise the value waits for the next
        /// setPreviewPosition(Right).
        /// </summary>
        private void setPreviewWidth(int value)
        {
            previewWidth = value;
            if (previewWidth < 10) previewWidth = 50;
            if (previewPosition == PreviewPositionEnum.Right)
            {
                pnlPreview.Width = previewWidth;
                splPreview.Left = avGradientPanel6.Width;
            }
        }

        /// <summary>
        /// A stored 0 becomes 120 only when the preview is at the bottom. In the right position the
        /// raw value is kept, and setPreviewPosition later treats non-positive heights as 120.
        /// </summary>
        private void setPreviewHeight(int value)
        {
            previewHeight = value;
            if (previewPosition == PreviewPositionEnum.Bottom)
            {
                if (previewHeight == 0) previewHeight = 120;
                pnlPreview.Height = previewHeight;
                // Places the splitter just above the preview panel.
                splPreview.Top = avGradientPanel6.Parent.Height - pnlPreview.Height;
            }
        }

        public enum PreviewPositionEnum
        {
            Right,
            Bottom
        }

        /// <summary>
        /// Re-docks the preview panel and its splitter to the requested side. The call does nothing
        /// when the position is unchanged. Both panels are undocked first and then redocked.
        /// Bringing the Fill panel to the front last makes WinForms dock it last, so it takes
        /// whatever space the preview and splitter leave.
        /// </summary>
        private void setPreviewPosition(PreviewPositionEnum value)
        {
            if (value != previewPosition)
            {
                previewPosition = value;

                pnlCssRight.SuspendLayout();

                switch (value)
                {
                    case PreviewPositionEnum.Right:
                        btnPreviewRight.BackColor = SystemColors.ButtonHighlight;
                        btnPreviewBottom.BackColor = SystemColors.ButtonFace;

                        avGradientPanel6.Dock = DockStyle.None;
                        pnlPreview.Dock = DockStyle.None;

                        // Example with a parent 900 wide: the fallback is 300, and a stored width
                        // of 50 is used as is. A stored width of 880 exceeds 870 (parent minus
                        // 30), so it falls back to 300.
                        int avgWidth = avGradientPanel6.Parent.Width / 3;
                        int newWidth = avgWidth;
                        if (previewWidth > 0)
                        {
                            newWidth = previewWidth;

                        }
                        if (newWidth > avGradientPanel6.Parent.Width - 30) newWidth = avGradientPanel6.Parent.Width / 3;
                        pnlPreview.Width = newWidth;

                        pnlPreview.Dock = DockStyle.Right;
                        splPreview.Dock = DockStyle.Right;
                        avGradientPanel6.Dock = DockStyle.Fill;

                        pnlPreview.BringToFront();
                        splPreview.BringToFront();
                        avGradientPanel6.BringToFront();

                        splPreview.Left = avGradientPanel6.Width;

                        break;
                    case PreviewPositionEnum.Bottom:
                        btnPreviewBottom.BackColor = SystemColors.ButtonHighlight;
                        btnPreviewRight.BackColor = SystemColors.ButtonFace;

                        avGradientPanel6.Dock = DockStyle.None;
                        pnlPreview.Dock = DockStyle.None;

                        // Example with a parent 600 high: a stored 120 leaves 480, which is above
                        // 30, so 120 is used. A stored 590 leaves only 10, so the height becomes
                        // 600/3 = 200.
                        int avgHeight = 120;
                        if (previewHeight > 0)
                        {
                            avgHeight = previewHeight;
                        }

                        int newHeight = avGradientPanel6.Parent.Height - avgHeight;
                        if (!(newHeight > 30))
                        {
                            avgHeight = avGradientPanel6.Parent.Height / 3;
                        }
                        pnlPreview.Height = avgHeight;

                        splPreview.Dock = DockStyle.Bottom;
                        pnlPreview.Dock = DockStyle.Bottom;
                        avGradientPanel6.Dock = DockStyle.Fill;

                        pnlPreview.BringToFront();
                        splPreview.BringToFront();
                        avGradientPanel6.BringToFront();

                        splPreview.Top = avGradientPanel6.Parent.Height - pnlPreview.Height;
                        break;
                }
                pnlCssRight.ResumeLayout(true);
            }
        }

        private void btnPreviewBottom_Click(object sender, EventArgs e)
        {
            setPreviewPosition(PreviewPositionEnum.Bottom);
        }

        private void lbImages_DoubleClick(object sender, EventArgs e)
        {
            btnChangeImage_Click(sender, e);
        }

        /// <summary>
        /// Records the size the user dragged to, in whichever dimension matches the current dock
        /// side. Moves are ignored while the preview is hidden, since its size is not meaningful
        /// then.
        /// </summary>
        private void splPreview_SplitterMoved(object sender, SplitterEventArgs e)
        {
            if (!pnlPreview.Visible) return;
            if (previewPosition == PreviewPositionEnum.Bottom)
            {
                previewHeight = pnlPreview.Height;
            }
            else
            {
                previewWidth = pnlPreview.Width;
            }
        }

        /// <summary>
        /// Each list item's Tag holds its tree node. Selecting that node in tvLevels drives what is
        /// displayed, and focus then moves to the editor for it.
        /// </summary>
        private void lvElements_Click(object sender, EventArgs e)
        {
            if (lvElements.SelectedItems.Count > 0)
            {
                tvLevels.SelectedNode = lvElements.SelectedItems[0].Tag as TreeNode;
                focusToCssControl();
            }
        }

        /// <summary>
        /// Return acts like a click on the item. Alt+Left returns focus to the levels tree.
        /// Backspace and Escape go up one level.
        /// </summary>
        private void lvElements_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (lvElements.SelectedItems.Count > 0)
                {
                    tvLevels.SelectedNode = lvElements.SelectedItems[0].Tag as TreeNode;
                    focusToCssControl();
                }
            }

            if (e.KeyCode == Keys.Left && e.Alt)
            {
                tvLevels.Focus();
                e.Handled = true;
            }

            if (e.KeyCode == Keys.Back || e.KeyCode == Keys.Escape)
            {
                SelectParent();
                e.Handled = true;
            }
        }

        /// <summary>
        /// One-shot timer: it disables itself first, then focuses the control stored in its Tag if
        /// that control can take focus and does not already have it.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Enabled = false;
            if (timer1.Tag != null && timer1.Tag is Control)
            {
                Control ctrl = timer1.Tag as Control;
                if (ctrl.CanFocus && !ctrl.Focused) ctrl.Focus();
            }
        }

        /// <summary>
        /// A tab character typed in the tree moves focus to the CSS editor.
        /// </summary>
        private void tvLevels_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\t')
            {

                focusToCssControl();
            }
        }

        /// <summary>
        /// Focus goes to the first visible target, in this order: the active CSS instance control,
        /// the group CSS control, the element list. If the list has items but no selection, the
        /// first item is selected so that Return acts on it immediately.
        /// </summary>
        private void focusToCssControl()
        {
            if (activeCssInstance != null && activeCssInstance.Instance != null && activeCssInstance.Instance.Control.Visible)
            {
                activeCssInstance.Instance.Control.Focus();
            }
            else if (activeGroupCssControl != null && activeGroupCssControl.Visible)
            {
                activeGroupCssControl.Focus();
            }
            else if (lvElements.Visible)
            {
                lvElements.Focus();
                if (lvElements.SelectedItems.Count == 0 && lvElements.Items.Count > 0) lvElements.SelectedIndices.Add(0);
            }
        }

        /// <summary>
        /// Only an unmodified Return or Tab is handled, so modified keys keep their default tree
        /// behavior.
        /// </summary>
        private void tvLevels_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Return || e.KeyCode == Keys.Tab) && !e.Alt && !e.Control && !e.Shift)
            {
                focusToCssControl();
                e.Handled = true;
            }
        }

        private void tvLevels_Enter(object sender, EventArgs e)
        {
        }



        private void cbSelCss_Enter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Applies the edited color variables to every layout of the schema. Several layouts can
        /// share one CSS file, so cssAlreadyUpdated, keyed by file name, makes each file get
        /// updated once. isCurrentLayoutChanged is set only when the selected layout is the one
        /// whose iteration updated its file. In that case the tree state is refreshed and the
        /// selected element is redrawn.
        /// </summary>
        private void updateColorVariablesInSchema()
        {
            Dictionary<string, CssVariable> variables = getPredefinedColorsAsCssVariables(_colorVariables, true);

            Layout? layout = SelectedLayout;
            bool isCurrentLayoutChanged = false;

            Dictionary<string, bool> cssAlreadyUpdated = new Dictionary<string, bool>();
            EnhCSSParser cssParser;
            bool layoutChanged;
            foreach (Layout layoutId in ActualSchema.LayoutIdentifiers)
            {
                cssParser = getCssParserForLayout(layoutId, false);
                if (!cssAlreadyUpdated.ContainsKey(cssParser.FileName))
                {
                    layoutChanged = cssParser.UpdateValuesByVariables(variables);
                    if (layoutChanged && layout.HasValue && layoutId == layout.Value)
                    {
                        isCurrentLayoutChanged = true;
                    }
                    cssAlreadyUpdated.Add(cssParser.FileName, true);
                }
            }

            if (isCurrentLayoutChanged)
            {
                updateLevelsTreeNodesState();
                // The selected element is redrawn only if an active CSS instance exists and it is
                // either a color setting component or a group control is active.
                if (selectedCssElement != null && (activeCssInstance != null && (activeCssInstance is ICssColorSettingComponent || activeGroupCssControl != null)))
                {
                    ShowSelectedCSSElement();
                }
            }
        }

        /// <summary>
        /// Zpracuje barevné proměnné pro zadanou layout definici
        /// </summary>
        /// <param name="layout">identifikátor definice layoutu</param>
        /// <param name="variables">proměnné pro zpracování</param>
        /// <returns><c>true</c> v případě, že došlo k aktualizaci definice layoutu; v opačném <c>false</c></returns>
        private bool updateColorVariablesForLayout(Layout layout, Dictionary<string, CssVariable> variables)
        {
            EnhCSSParser parser = getCssParserForLayout(layout, false);
            return parser.UpdateValuesByVariables(variables);
        }

        #region ICssSettingsParentWindow Members

        /// <summary>
        /// Implements ICssSettingsParentWindow by exposing the parser of the current layout.
        /// </summary>
        public EnhCSSParser Parser
        {
            get { return CurrentCssParser; }
        }

        #endregion

        /// <summary>
        /// Moves the tree selection one level up. At a root node the parent is null, so the
        /// selection is cleared before focus moves on.
        /// </summary>
        public void SelectParent()
        {
            if (tvLevels.SelectedNode != null)
            {
                tvLevels.SelectedNode = tvLevels.SelectedNode.Parent;
                focusToCssControl();
            }
        }

        private void btnSelectParent_Click(object sender, EventArgs e)
        {
            SelectParent();
        }

        /// <summary>
        /// Swaps the icon for a grey one while the button is disabled.
        /// </summary>
        private void btnSelectParent_EnabledChanged(object sender, EventArgs e)
        {
            if (btnSelectParent.Enabled)
                btnSelectParent.BackgroundImage = Designer.Modules.Properties.Resources.folder_up_24x24;
            else
                btnSelectParent.BackgroundImage = Designer.Modules.Properties.Resources.folder_up_grey_24x24;
        }

        /// <summary>
        /// Per-element check used by ProcessCssLevel. In checkCssElementHandler, true means the
        /// element is invalid.
        /// </summary>
        private delegate bool CssXmlElementDelegate(CssXmlElement cssElement);

        /// <summary>
        /// Validates every element of the configuration XML against the styles of the current
        /// parser. Each top-level level is processed with checkCssElementHandler. Levels that
        /// collect error children are attached under errorsRoot, and invalid elements go into
        /// invalidList, whose count is reported. Unlike getAllCssXmlElements, a parse error here is
        /// not swallowed: it and any other exception end in the error dialog with message and stack
        /// trace.
        /// </summary>
        private void CheckXmlElements()
        {
            EnhCSSParser parser = CurrentCssParser;
            XmlDocument cssXml = new XmlDocument();
            cssXml.XmlResolver = null;
            try
            {
                cssXml.PreserveWhitespace = true;
                cssXml.LoadXml(parser.ConfigXMLInnerText.Trim());
                XmlNodeList levels = cssXml.SelectNodes("css/levels/level");

                CssXmlElementDelegate checkCssEl = new CssXmlElementDelegate(checkCssElementHandler);

                List<CssXmlElement> invalidList = new List<CssXmlElement>();

                CssXmlElement errorsRoot = new CssXmlElement();

                CssXmlElement errorsOfLevel;
                foreach (XmlNode level in levels)
                {
                    errorsOfLevel = ProcessCssLevel(level, null, invalidList, checkCssEl, null);
                    if (errorsOfLevel.Children.Count > 0) errorsRoot.Children.Add(errorsOfLevel);
                }

                DialogResult res = StandardHTMLDialog.Show("Kontrola dokončena",
                                                           string.Format("V XML definici bylo nalezeno {0} chybných CSS elementů. Uložit?",
                                                                         invalidList.Count), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (res == DialogResult.Yes)
                {
                    SaveFileDialog sd = new SaveFileDialog();
                    sd.Title = "Zvolte umístění a název souboru pro výsledky";
                    sd.CheckFileExists = false;
                    if (sd.ShowDialog() == DialogResult.OK)
                    {
                        string name = sd.FileName;

                        // check if path exists, otherwise - create
                        string dir = Path.GetDirectoryName(name);
                        // Creates a missing target folder so that doc.Save does not fail on a new
                        // path.
                        if (!Directory.Exists(dir))
                            Directory.CreateDirectory(dir);

                        string ext = Path.GetExtension(name);
                        // A file name without an extension gets .xml appended.
                        if (string.IsNullOrEmpty(ext) || ext == ".")
                            name += ".xml";

                        XmlDocument doc = new XmlDocument();
                        XmlNode contRoot = doc.CreateElement("css_errors");
                        doc.AppendChild(contRoot);

                        // Writes the collected error tree under a css_errors root element.
                        errorsRoot.SaveToXml(contRoot, true, false);

                        doc.Save(name);
                    }
                }
            }
            catch (Exception e)
            {
                StandardHTMLDialog.Show("Kontrolu se nepodařilo dokončit", e.Message + "\n" + e.StackTrace, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private bool checkCssLevelHandler(CssXmlElement cssElement)
        {
            return false;
        }



        /// <summary>
        /// Returns true with a remark when the style is missing, the element is missing, or the
        /// default value differs. For a missing element it only adds a hint to the remark.
        /// "background" is checked against background-image, then background-color. A hyphenated
        /// name is checked against its prefix, e.g. border-top-color against border. Any other name
        /// is checked against the first element starting with the name plus a hyphen, e.g. margin
        /// against margin-left.
        /// </summary>
        private bool checkCssElementHandler(CssXmlElement cssElement)
        {
            EnhCSSParser parser = CurrentCssParser;

            BaseStyle style = parser.GetStyle(cssElement.StyleName);
            if (style == null)
            {
                cssElement.ProcessingRemark = "style not found";
                return true;
            }

            BaseElement element = style.GetElement(cssElement.ElementName);
            if (element == null)
            {
                cssElement.ProcessingRemark = "element not found";
                if (cssElement.ElementName == "background")
                {
                    element = style.GetElement("background-image");
                    if (element != null)
                    {
                        cssElement.ProcessingRemark += ", background-image found instead";
                    }
                    else
                    {
                        element = style.GetElement("background-color");
                        if (element != null)
                            cssElement.ProcessingRemark += ", background-color found instead";
                    }
                }
                else
                {
                    if (cssElement.ElementName.Contains("-"))
                    {
                        int ix = cssElement.ElementName.IndexOf('-');
                        string shorter = cssElement.ElementName.Substring(0, ix);
                        element = style.GetElement(shorter);
                        if (element != null)
                            cssElement.ProcessingRemark += ", more common element '" + shorter + "' found instead";
                    }
                    else
                    {
                        foreach (BaseElement e in style.Elements)
                        {
                            if (e.Name.StartsWith(cssElement.ElementName + "-"))
                            {
                                cssElement.ProcessingRemark += ", more specific element '" + e.Name + "' found instead";
                                break;
                            }
                        }
                    }
                }
                return true;
            }
            else
            {
                // A raw text mismatch alone is not enough. A temporary element holding the default
                // is compared through EqualsValue, and only if that reports a difference is the
                // element flagged.
                if (element != null && element.RawValue != cssElement.DefaultValue)
                {
                    BaseElement e = new BaseElement();
                    e.RawValue = cssElement.DefaultValue;
                    e.Name = element.Name;
                    if (!e.EqualsValue(element, false))
                    {
                        cssElement.ProcessingRemark = "default value is different";
                        return true;
                    }
                }
            }

            return false;
        }

        private void menuAdminCheckXmlElements_Click(object sender, EventArgs e)
        {
            CheckXmlElements();
        }

        /// <summary>
        /// Batch command result extended with the CSS text produced by the parser. The constructor
        /// takes Result through the base constructor and copies the Remarks reference.
        /// </summary>
        private class BatchCssUpdateResult : BatchUpdateCommandResult
        {
            public string CssText;

            public BatchCssUpdateResult(string cssText, BatchUpdateCommandResult source)
                :
                base(source.Result)
            {
                Remarks = source.Remarks;
                CssText = cssText;
            }

            /// <summary>
            /// Writes result, affected-items and remarks under a batch-update-result root. Each
            /// remark is followed by CRLF.
            /// </summary>
            internal void Save(string fileName)
            {
                XmlDocument doc = new XmlDocument();
                XmlNode root = doc.CreateElement("batch-update-result");
                doc.AppendChild(root);

                XmlNode child = doc.CreateElement("result");
                root.AppendChild(child);
                child.InnerText = Result.ToString();

                child = doc.CreateElement("affected-items");
                root.AppendChild(child);
                child.InnerText = AffectedItems.ToString();

                child = doc.CreateElement("remarks");
                root.AppendChild(child);

                string remarks = string.Empty;
                foreach (string s in Remarks) remarks += s + "\r\n";
                child.InnerText = remarks;

                doc.Save(fileName);
            }
        }



        /// <summary>
        /// Runs update commands on a fresh CSSParser configured with SplitMoreSelectors off and
        /// OneRowStyle on. It returns the parser's regenerated text together with the command
        /// result.
        /// </summary>
        private BatchCssUpdateResult processCssUpdatesByList(string cssSource, List<CssUpdateCommand> commands)
        {
            CSSParser parser = new CSSParser();
            parser.SplitMoreSelectors = false;
            parser.OneRowStyle = true;
            parser.InnerText = cssSource;
            BatchUpdateCommandResult result = parser.ProcessCssUpdatesByList(commands);
            return new BatchCssUpdateResult(parser.InnerText, result);
        }

        /// <summary>
        /// Asks for a CSS file, then for the command file, with the same dialog preset to its
        /// folder. Example: for shop.css the command file defaults to update_shop.xml. The changed
        /// CSS is written to shop_new.css only when the text differs, and shop_result.xml is always
        /// written.
        /// </summary>
        private void batchUpdateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog fd = new OpenFileDialog();
            fd.Title = "Zvolte css soubor ke zpracování";
            if (fd.ShowDialog() == DialogResult.OK)
            {
                string src = fd.FileName;
                string dir = Path.GetDirectoryName(src);
                fd.InitialDirectory = dir;
                string file = "update_" + Path.GetFileNameWithoutExtension(src) + ".xml";
                fd.FileName = Path.Combine(dir, file);
                fd.Title = "Zvolte batch soubor s příkazy";
                if (fd.ShowDialog() == DialogResult.OK)
                {
                    file = fd.FileName;

                    // An unreadable source file yields an empty string, so the commands then run
                    // on empty CSS.
                    string srcText = LoadTextFile(src);
                    List<CssUpdateCommand> lst = CssUpdateCommand.LoadList(file);
                    BatchCssUpdateResult rslt = processCssUpdatesByList(srcText, lst);
                    if (rslt.CssText != srcText)
                    {
                        // save result
                        string ext = Path.GetExtension(src);
                        string f = Path.GetFileNameWithoutExtension(src) + "_new" + ext;
                        f = Path.Combine(dir, f);
                        SaveTextFile(f, rslt.CssText);
                    }

                    // save _result.xml
                    string rf = Path.GetFileNameWithoutExtension(src) + "_result.xml";
                    rf = Path.Combine(dir, rf);
                    rslt.Save(rf);
                }
            }
        }

        /// <summary>
        /// Reads the whole file, detecting the encoding from a byte order mark. Any exception
        /// yields an empty string instead of propagating.
        /// </summary>
        private static string LoadTextFile(string filename)
        {
            string result = "";

            try
            {
                using (StreamReader sr = new StreamReader(filename, true))
                {
                    result = sr.ReadToEnd();
                    sr.Close();
                }

                return result;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Overwrites the file, since append is false, using StreamWriter's default UTF-8 encoding.
        /// </summary>
        private static void SaveTextFile(string fileName, string text)
        {
            using (StreamWriter sw = new StreamWriter(fileName, false))
            {
                sw.Write(text);
            }
        }

        /// <summary>
        /// The updateSliderImages action opens the images tab and selects the slider image group
        /// through the same handler a button click uses.
        /// </summary>
        private void warningPanel_OnActionButtonClick(object sender, Quaretix.InShop.Designer.GUI.Components.WarningButtonEventArgs e)
        {
            if (e.Key == "updateSliderImages")
            {
                tcMain.SelectedTab = tpImages;
                btnMerchantImgs_Click(btnSliderImgs, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Shows each Layout item in the combo box as the text returned by getLayoutText when a
        /// string is requested.
        /// </summary>
        private void cbPosLayout_Format(object sender, ListControlConvertEventArgs e)
        {
            if (e.DesiredType == typeof(string))
            {
                string text = getLayoutText((Layout)e.ListItem);
                e.Value = text;
            }
        }

        private void pkHoverButton1_Click(object sender, EventArgs e)
        {
            setLayoutSelectionCompressed(!_layoutSelectionCompressed);
        }

        /// <summary>
        /// In the compressed state the combo box replaces the layout button, panel17 is docked left
        /// at 230 px, and the layout panel is 95 px high. In the expanded state panel17 docks to
        /// the top and the layout panel is 167 px high. The toggle button's icon reflects the
        /// state.
        /// </summary>
        private void setLayoutSelectionCompressed(bool value)
        {
            _layoutSelectionCompressed = value;
            avGradientPanel7.SuspendLayout();
            if (value)
            {
                cbPosLayout.Visible = true;
                btnPosLayout.Visible = false;
                panel17.Dock = DockStyle.Left;
                panel17.Width = 230;
                panel21.Dock = DockStyle.Fill;

                pnlLayoutMain.Height = 95;

                btnCompressLayout.BackgroundImage = Designer.Modules.Properties.Resources.max_nobg;
            }
            else
            {
                cbPosLayout.Visible = false;
                btnPosLayout.Visible = true;
                panel17.Dock = DockStyle.Top;
                panel21.Dock = DockStyle.Fill;

                pnlLayoutMain.Height = 167;

                btnCompressLayout.BackgroundImage = Designer.Modules.Properties.Resources.min_nobg;
            }
            avGradientPanel7.ResumeLayout(true);
        }

        private void cbPosLayout_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbPosLayout.SelectedItem != null) SetLayout((Layout)cbPosLayout.SelectedItem);
        }

        /// <summary>
        /// Uses hysteresis: below 500 px the layout condenses, above 550 px it expands, and between
        /// the two nothing changes, so small resizes do not flip it back and forth. Resizes while
        /// the parent form is minimized are ignored.
        /// </summary>
        private void pnlRightMain_Resize(object sender, EventArgs e)
        {
            if (this.ParentForm.WindowState == FormWindowState.Minimized) return;
            int h = pnlRightMain.Height;

            if (!isCondensedLayout && h < 500)
            {
                SetCondensedLayout(true);
            }
            else if (isCondensedLayout && h > 550)
            {
                SetCondensedLayout(false);
            }
        }

        /// <summary>
        /// Handles links of the form css:selector. For example, css:.header a selects ".header a".
        /// If selection fails under a filter other than all, the filter is switched to all and the
        /// selection is retried once.
        /// </summary>
        private void warningPanel_OnLinkClick(object sender, LinkClickedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.LinkText) && e.LinkText.StartsWith("css:"))
            {
                string selector = e.LinkText.Substring(4);

                // try to select element
                if (!selectCssElement(selector) && getSelectedCssFilter() != CssFilterEnum.all)
                {
                    // select all elements
                    cbSelCss.SelectedIndex = (int)CssFilterEnum.all;
                    // and try to select again
                    selectCssElement(selector);
                }
            }
        }

        /// <summary>
        /// The values 0, 1 and 2 double as indices of cbSelCss, so their order must match the combo
        /// box items.
        /// </summary>
        internal enum CssFilterEnum
        {
            all,
            basic,
            changed
        }

        /// <summary>
        /// Edits a copy of the color variables in a dialog. Only on OK are they replaced and pushed
        /// into every CSS file of the schema.
        /// </summary>
        private void menuEditColorVariables_Click(object sender, EventArgs e)
        {
            ColorVariablesForm colorForm = new ColorVariablesForm();
            colorForm.Variables = _colorVariables;
            if (colorForm.ShowDialog() == DialogResult.OK)
            {
                _colorVariables = colorForm.Variables;
                updateColorVariablesInSchema();
            }
        }

        /// <summary>
        /// Exception type with no members of its own.
        /// </summary>
        public class ELayoutNotSelected : Exception
        {
        }
    }
}
