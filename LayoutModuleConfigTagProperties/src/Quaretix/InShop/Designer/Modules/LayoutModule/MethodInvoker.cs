using System;
using System.Windows.Forms;

using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties;
using Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.Properties;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Designer.Modules.Actions;
using Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.TagValueEditControls;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
    /// <summary>
    /// Entry points other modules reach by method name. The module creates a new instance for every
    /// InvokeMethod call, so nothing stored in fields here survives between calls.
    /// </summary>
    public class MethodInvoker : ModuleMethodInvoker
    {
        #region InterModuleMethods

        /// <summary>
        /// Metoda, pro načtení aktuálního seznamu efektivních konfiguračních parametrů
        /// </summary>
        public void Refresh()
        {
            // Does nothing while the view does not exist, that is, before CreatingInstance or
            // after DisposingInstance.
            if(InstanceInfo.Instance != null)
                InstanceInfo.Instance.LoadTags();
        }

        /// <summary>
        /// Metoda pro zobrazení okna se skupinou parametrů (dle jména ZNC souboru bez přípony)
        /// </summary>
        /// <param name="TagGroup">Jméno ZNC souboru bez přípony</param>
        /// <param name="Tag">Parametr, který bude nastavený jako aktivní(prvotně vidoveý), pokud je NULL, pak se zobrazí obsah
        /// všech záložek.</param>
        /// <param name="Caption">Caption formuláře</param>
        public void ShowTagControlForm(string TagGroup, string Tag, string Caption)
        {
            // A null or empty Tag opens the form with no active parameter.
            if (String.IsNullOrEmpty(Tag))
                TagGroupFormHelper.ShowForm(TagGroup, Caption);
            else
                TagGroupFormHelper.ShowForm(TagGroup, Tag, Caption);
        }

        /// <summary>
        /// Metoda pro zobrazení okna se skupinou parametrů (dle jména ZNC souboru bez přípony)
        /// </summary>
        /// <param name="TagGroup">Jméno ZNC souboru bez přípony</param>
        /// <param name="Tag">Parametr, který bude nastavený jako aktivní(prvotně vidoveý), pokud je NULL, pak se zobrazí obsah
        /// všech záložek.</param>
        /// <param name="Caption">Caption formuláře</param>
        /// <param name="Tags">Seznam efektivních konfiguračních parametrů, které se maaji zobrazit</param>
        public void ShowTagControlForm(string TagGroup, string Tag, string Caption, string[] Tags, string[] TagLabels)
        {
            // With a null or empty Tag, Tags and TagLabels are ignored and the plain form opens.
            // The parameter list only takes effect together with an active tag.
            if (String.IsNullOrEmpty(Tag))
                TagGroupFormHelper.ShowForm(TagGroup, Caption);
            else
                TagGroupFormHelper.ShowForm(TagGroup, Tag, Caption, Tags, TagLabels);
        }

        /// <summary>
        /// Metoda pro zobrazení editoru skupiny textů popis funkce viz Modul Popisy polí.chm
        /// </summary>
        public void ShowTagControlFormWithTexts(string TagGroup, string Tag, string Caption, string TextGroup, string Description)
        {
            TagGroupFormHelper.ShowFormWithTexts(TagGroup, Tag, Caption, TextGroup, Description);
        }

        /// <summary>
        /// Metoda pro zobrazení formuláře editace skupiny položek text.
        /// </summary>
        public void ShowTextGroupForm(string Caption, TextGroup TextGroup, string Description)
        {
            TagGroupFormHelper.ShowTextGroupForm(Caption, TextGroup, Description);
        }

        #endregion
    }
}
