using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.GUI.Dialogs
{
    /// <summary>
    /// Dotaz na jeden text (InputQueryForm): titulek okna, pruh s dotazem, nadpis panelu, popisek editu
    /// a volitelně checkbox. Show vrací true po OK; OK je dostupné jen s neprázdným textem.
    /// </summary>
    public class InputQuery : InputQueryForm
    {
        private CheckBox checkBox;

        private InputQuery(string caption, string panelCaption, string queryCaption, string editCaption, string value, string checkCaption, bool checkValue, DesignerInfrastructure infrastructure)
        {
            Text = caption;
            ThinPanel.Text = queryCaption;
            // Nadpis panelu se kreslí pod pruhem s dotazem, nad popiskem editu.
            avGradientPanel1.Text = panelCaption ?? string.Empty;
            avGradientPanel1.HorizontalStringAlignment = StringAlignment.Near;
            avGradientPanel1.VerticalStringAlignment = StringAlignment.Near;
            avGradientPanel1.TextMargin = new Padding(6, ThinPanel.Height + 4, 6, 0);
            labeledEdit.LabelText = editCaption;
            labeledEdit.Text = value;

            if (checkCaption != null)
            {
                // Okno se zvětší o řádek pod editem; edit (ukotvený dole) se vrátí na své místo.
                int height = 24;
                ClientSize = new Size(ClientSize.Width, ClientSize.Height + height);
                labeledEdit.Top -= height;
                checkBox = new CheckBox();
                checkBox.Text = checkCaption;
                checkBox.Checked = checkValue;
                checkBox.BackColor = Color.Transparent;
                checkBox.Location = new Point(labeledEdit.Left, labeledEdit.Bottom + 4);
                checkBox.Width = labeledEdit.Width;
                checkBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                avGradientPanel1.Controls.Add(checkBox);
            }

            if (infrastructure != null)
            {
                ButtonOK.Text = infrastructure.LanguageManager.GetString(10);
                ButtonCancel.Text = infrastructure.LanguageManager.GetString(13);
            }
        }

        /// <summary>
        /// Zobrazí dotaz; result je zadaný text, po Storno zůstane value.
        /// </summary>
        public static bool Show(string caption, string panelCaption, string queryCaption, string editCaption, string value, DesignerInfrastructure infrastructure, out string result)
        {
            bool checkValue = false;
            return Show(caption, panelCaption, queryCaption, editCaption, value, null, infrastructure, out result, ref checkValue);
        }

        /// <summary>
        /// Zobrazí dotaz s checkboxem checkCaption; checkValue ho předvyplní a po OK vrací jeho stav.
        /// </summary>
        public static bool Show(string caption, string panelCaption, string queryCaption, string editCaption, string value, string checkCaption, DesignerInfrastructure infrastructure, out string result, ref bool checkValue)
        {
            using (InputQuery dialog = new InputQuery(caption, panelCaption, queryCaption, editCaption, value, checkCaption, checkValue, infrastructure))
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    result = value;
                    return false;
                }
                result = dialog.labeledEdit.Text;
                if (dialog.checkBox != null)
                    checkValue = dialog.checkBox.Checked;
                return true;
            }
        }
    }
}
