using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Designer.GUI.Dialogs
{
    /// <summary>
    /// Statické zobrazení zprávy nebo dotazu přes HTMLDialog, náhrada MessageBox.Show. Každé volání vytvoří
    /// nový dialog. S LanguageManagerem dostanou tlačítka texty zvoleného jazyka, jinak zůstanou výchozí české.
    /// </summary>
    public static class StandardHTMLDialog
    {
        public static DialogResult Show(string caption, string text, MessageBoxButtons buttons)
        {
            return Show(caption, text, buttons, MessageBoxIcon.None, null);
        }

        public static DialogResult Show(string caption, string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(caption, text, buttons, icon, null);
        }

        public static DialogResult Show(string caption, string text, MessageBoxButtons buttons, MessageBoxIcon icon, LanguageManager languageManager)
        {
            using (HTMLDialog dialog = CreateDialog(icon, languageManager))
                return dialog.Show(caption, text, buttons);
        }

        /// <summary>
        /// Obrázky seznamu jsou k dispozici HTML tagu img (src="idx:N") v textu zprávy.
        /// </summary>
        public static DialogResult Show(string caption, string text, MessageBoxButtons buttons, ImageList imageList, LanguageManager languageManager)
        {
            using (HTMLDialog dialog = CreateDialog(MessageBoxIcon.None, languageManager))
            {
                dialog.ImageList = imageList;
                return dialog.Show(caption, text, buttons);
            }
        }

        /// <summary>
        /// S checkboxem "Příště se již nedotazovat": checkBoxChecked vrací, zda ho uživatel zaškrtl.
        /// </summary>
        public static DialogResult Show(string caption, string text, MessageBoxButtons buttons, MessageBoxIcon icon, LanguageManager languageManager, bool showCheckBox, ref bool checkBoxChecked)
        {
            using (HTMLDialog dialog = CreateDialog(icon, languageManager))
                return dialog.Show(caption, text, buttons, showCheckBox, out checkBoxChecked);
        }

        /// <summary>
        /// Dotaz s tlačítky Ano / Ne / Ano všem / Ne všem (/ Storno); vrací stisknuté tlačítko.
        /// </summary>
        public static MemoryDialogResult Show(string caption, string text, MemoryBoxButtons buttons, Icon icon, MessageBoxIcon messageBoxIcon)
        {
            using (HTMLDialog dialog = CreateDialog(messageBoxIcon, null))
            {
                dialog.Icon = icon;
                return dialog.Show(caption, text, buttons);
            }
        }

        private static HTMLDialog CreateDialog(MessageBoxIcon icon, LanguageManager languageManager)
        {
            HTMLDialog dialog = new HTMLDialog();
            dialog.MessageBoxIcon = icon;
            // Přerušit a Ignorovat nemají text v jazykové tabulce, zůstávají výchozí.
            if (languageManager != null)
                dialog.UpdateLanguageTexts(languageManager.GetString(10), languageManager.GetString(LanguageConstants.Yes), languageManager.GetString(LanguageConstants.No),
                    languageManager.GetString(13), dialog.ButtonTextAbort, languageManager.GetString(1607), dialog.ButtonTextIgnore);
            return dialog;
        }
    }
}
