/*
 * Lets the user pick a page layout from those a schema offers, in a list whose rows are painted as
 * a picture with a localized caption. InitForm must run before the form is used: it stores the
 * infrastructure and image list that UpdateGui and lbLayouts_DrawItem read, fills the list with
 * the schema's Layout values and preselects the target layout. Choosing any row closes the form at
 * once with DialogResult.OK, and the caller reads the choice from SelectedItem; Escape closes it
 * without a choice.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.Designer.Modules
{
    public partial class LayoutForm : Form
    {
        public LayoutForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Null until InitForm assigns it; UpdateGui and the caption lookups in lbLayouts_DrawItem
        /// read through it.
        /// </summary>
        DesignerInfrastructure infrastructure = null;
        /// <summary>
        /// selectedLayout is nullable so a caller can pass null to keep the schema's own
        /// SelectedLayout; for example, a schema whose SelectedLayout is H_3COL, given a null
        /// selectedLayout, preselects the H_3COL row.
        /// </summary>
        public void InitForm(DesignerInfrastructure infrastructure, ImageList images,Schema selectedSchema, Layout? selectedLayout)
        {
            this.infrastructure = infrastructure;
            // Runs after infrastructure is assigned because it reads the language manager.
            UpdateGui();
            // images must be set before items are added, since drawing an item reads from it.
            this.images = images;
            // An explicit selectedLayout overrides the schema's own layout; with no schema the
            // list stays empty.
            Layout targetLayout = selectedSchema != null ? selectedSchema.SelectedLayout : default(Layout);
            if (selectedLayout.HasValue)
                targetLayout = selectedLayout.Value;

            // BeginUpdate and EndUpdate suspend repainting while the list is rebuilt, and the
            // finally makes sure painting resumes even if adding an item throws.
            lbLayouts.BeginUpdate();
            try
            {
                lbLayouts.Items.Clear();
                // Owner drawing with a fixed height hands every row to lbLayouts_DrawItem, the
                // only code that shows a picture and caption.
                lbLayouts.DrawMode = DrawMode.OwnerDrawFixed;

                if (selectedSchema != null)
                {
                    int selectedIndex = -1;
                    for (int i = 0; i <= selectedSchema.LayoutIdentifiers.Count - 1; i++)
                    {
                        // If a layout appears more than once, the last match is selected.
                        if (targetLayout == selectedSchema.LayoutIdentifiers[i])
                            selectedIndex = i;
                        // Items are stored as Layout values, which lbLayouts_DrawItem casts back
                        // and SelectedItem returns.
                        lbLayouts.Items.Add(selectedSchema.LayoutIdentifiers[i]);
                    }
                    if (selectedIndex > -1)
                        lbLayouts.SelectedIndex = selectedIndex;
                }
            }
            finally
            {
                lbLayouts.EndUpdate();
            }
        }

        private void UpdateGui()
        {
            Text = infrastructure.LanguageManager.GetString(StringId.LayoutPropertiesTitle);
        }

        public object SelectedItem
        {
            get
            {
                if(lbLayouts != null)
                    return lbLayouts.SelectedItem;
                // With no list the getter returns the int -1, so callers receive an int here
                // rather than a Layout.
                return -1;
            }
        }

        private void lbLayouts_DrawItem(object sender, DrawItemEventArgs e)
        {
            // An index of -1 can arrive when the list has no rows; then only the background and
            // the focus rectangle are drawn.
            e.DrawBackground();
            if (e.Index >= 0)
            {
                int imgIndex = 0;
                string name = string.Empty;
                switch ((Layout)lbLayouts.Items[e.Index])
                {
                    case Quaretix.InShop.LayoutModule.Layout.H_3COL:
                        // Image indexes 0 to 5 must follow this order in the image list; a layout
                        // not listed here draws image 0 with no name.
                        name = this.infrastructure.LanguageManager.GetString(StringId.LayoutWide);
                        imgIndex = 0;
                        break;
                    case Quaretix.InShop.LayoutModule.Layout.H_HLAVNI_PRAVY:
                        name = this.infrastructure.LanguageManager.GetString(StringId.LayoutMenuRight);
                        imgIndex = 1;
                        break;
                    case Quaretix.InShop.LayoutModule.Layout.H_LEVY_HLAVNI:
                        name = this.infrastructure.LanguageManager.GetString(StringId.LayoutMenuLeft);
                        imgIndex = 2;
                        break;
                    case Quaretix.InShop.LayoutModule.Layout.H_3COL_F:
                        name = this.infrastructure.LanguageManager.GetString(StringId.LayoutMenuTop);
                        imgIndex = 3;
                        break;
                    case Quaretix.InShop.LayoutModule.Layout.H_LEVY_HLAVNI_F:
                        name = this.infrastructure.LanguageManager.GetString(StringId.LayoutMenuNone);
                        imgIndex = 4;
                        break;
                    case Quaretix.InShop.LayoutModule.Layout.H_HLAVNI_PRAVY_F:
                        name = this.infrastructure.LanguageManager.GetString(StringId.LayoutPortrait);
                        imgIndex = 5;
                        break;
                }
                e.Graphics.DrawImage(images.Images[imgIndex], e.Bounds.X + 25, e.Bounds.Y + 5);
                bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
                if (selected)
                {
                    // The 90-alpha highlight is laid over the picture: 25 px in from each side and
                    // 60 px tall, so in a 130 px column it is 80 px wide.
                    using (SolidBrush br = new SolidBrush(Color.FromArgb(90, SystemColors.Highlight)))
                        e.Graphics.FillRectangle(br, new Rectangle(e.Bounds.X + 25, e.Bounds.Y + 5, e.Bounds.Width - 50, 60));
                }
                // The caption starts 70 px down and is 30 px tall, so it fills the 100 px item
                // height.
                Rectangle txtRect = new Rectangle(e.Bounds.X, e.Bounds.Y + 70, e.Bounds.Width, 30);
                using (StringFormat sf = new StringFormat())
                {
                    sf.Alignment = StringAlignment.Center;
                    sf.LineAlignment = StringAlignment.Near;
                    sf.Trimming = StringTrimming.EllipsisCharacter;
                    if (selected)
                    {
                        // A bold copy of the list font is created and disposed for each selected
                        // row, so the chosen caption stands out.
                        using (Font boldFont = new Font(lbLayouts.Font, FontStyle.Bold))
                            e.Graphics.DrawString(name, boldFont, selected ? SystemBrushes.HighlightText : SystemBrushes.ControlText, txtRect, sf);
                    }
                    else
                        e.Graphics.DrawString(name, lbLayouts.Font, selected ? SystemBrushes.HighlightText : SystemBrushes.ControlText, txtRect, sf);
                }
            }
            // Drawn last so the focus cue sits on top of the picture and the caption.
            e.DrawFocusRectangle();
        }

        private void lbLayouts_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any change of selection, by mouse or arrow key, counts as the choice and ends the
            // dialog with OK.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void lbLayouts_KeyDown(object sender, KeyEventArgs e)
        {
            // Closing without setting DialogResult leaves a modal caller with Cancel, so no layout
            // is taken.
            if (e.KeyCode == Keys.Escape)
                Close();
        }
    }
}
