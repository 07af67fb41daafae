/*
 * Part of the layout module control that holds its state fields and handles the toolbar and
 * buttons for skins, schemata and CSS import and export. CSS parsers are cached per layout CSS
 * file and dropped whenever the selected schema changes. Edits go through CurrentCssParser and
 * only enable btnSave, so nothing is written until the user saves. Deleting marks the skin or
 * schema as deleted, saves it and refreshes the lists. Built-in items are refused, except that CSS
 * import first clones the schema.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Quaretix.InShop.Designer.DesignerUtilities;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules.CssSettingsClientComponents;
using Quaretix.InShop.LayoutModule;
using Quaretix.Utils;

namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
	/// <summary>
	/// Stavove promenne modulu, skiny a schemata z nastrojove listy, import a export CSS.
	/// </summary>
	public partial class ModuleControl
	{
		/// <summary>
		/// Rozmery nahledu obrazku v seznamu obrazku (lbImages.ItemHeight je 115).
		/// </summary>
		private const int THUMBNAIL_WIDTH = 96;
		private const int THUMBNAIL_HEIGHT = 96;

		/// <summary>
		/// Skupina tagu hlavni stranky (obsahuje tag Slider).
		/// </summary>
		private const string MainPageUI = "MainPageUI";

		/// <summary>
		/// List-view message for icon spacing, sent through SendMessage below.
		/// </summary>
		private const int LVM_SETICONSPACING = 0x1000 + 53;

		/// <summary>
		/// CharSet.Auto makes the runtime bind to the Unicode SendMessage entry point on current
		/// Windows.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		private static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

		/// <summary>
		/// Vlastnosti ukladane FormPlacementManagerem.
		/// </summary>
		private string[] PropertiesToLoad;
		private ToolStripButton[] imageGroupButtons;

		private Quaretix.InShop.LayoutModule.LayoutModule layoutModule;
		private Quaretix.InShop.Designer.SQLFS.SQLFileSystem sqlFileSystem;
		private Quaretix.InShop.Designer.SQLFS.SQLFileSystem cssSQLFileSystem;

		private ProfileCollection profiles;
		private SkinCollection skins;
		private SkinUsageConditionCodebook skinUsageConditionCodebook = null;

		private Dictionary<string, WebFontFamily> predefinedFonts;
		private ListWebFontFamilyList OwnFontFamilies;
		private NamedColorList _customColors;
		private List<DerivedNamedColor> _colorVariables;

		/// <summary>
		/// Parsery CSS jednotlivych layoutu vybraneho schematu, klicem je jmeno CSS souboru layoutu.
		/// </summary>
		private Dictionary<string, EnhCSSParser> cssParsers;
		/// <summary>
		/// The schema the cache was built for, compared by reference in EnsureCssParsersForSkin.
		/// </summary>
		private Schema cssParsersSchema = null;

		private CssClientComponentInstance activeCssInstance = null;
		private BaseGroupCssSettingControl activeGroupCssControl = null;
		private CssXmlElement selectedCssElement = null;

		private TemplateOptionsProvider templateOptionsProvider = null;
		private List<TemplateSet> _usedTemplates = null;
		private ImageIdentifierCollection _allImageIdentifiers = null;

		/// <summary>
		/// Parsery patri ke schematu: po zmene vybraneho schematu se zacina s prazdnou sadou.
		/// </summary>
		private void EnsureCssParsersForSkin()
		{
			Schema schema = cbSchemata.SelectedItem as Schema;
			// Selecting no schema also resets the cache. cachedCssParser is cleared with it so
			// that it can't point to a parser from the previous schema.
			if (cssParsers == null || cssParsersSchema != schema)
			{
				cssParsers = new Dictionary<string, EnhCSSParser>();
				cssParsersSchema = schema;
				cachedCssParser = null;
			}
		}

		/// <summary>
		/// Kontrola nazvu noveho schematu: prazdny nebo jiz pouzity nazev (adresar schematu) se odmitne.
		/// </summary>
		private bool CheckDuplicalSchema(ref string newName)
		{
			// Passed by ref, so the caller gets the trimmed name; null becomes an empty string.
			newName = newName == null ? string.Empty : newName.Trim();
			string schemaID = DiacriticRemover.NormalizeToStringIdentifier(DiacriticRemover.RemoveDiacritic(newName));
			// The name is rejected when removing diacritics and normalizing leave nothing.
			if (schemaID == string.Empty)
			{
				StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(1519), InstanceInfo.Infrastructure.LanguageManager.GetString(2133),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			SchemaCollection schemata = layoutModule.GetSchemata();
			for (int i = 0; i < schemata.Count; i++)
			{
				Schema schema = (Schema)schemata[i];
				// Both comparisons ignore case: the normalized ID is compared with each schema
				// directory, and the trimmed name with each TextID. For example, "Modré" clashes
				// with an existing TextID "modré".
				if (string.Compare(schema.Directory, schemaID, true) == 0 || string.Compare(schema.TextID, newName, true) == 0)
				{
					StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(1519), getText("SchemaExists", newName),
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Zobrazi vlastnosti vybraneho profilu (vychozi cenik a kategorie).
		/// </summary>
		private void ShowSelectedProfileProperties()
		{
			if (cbProfiles.SelectedIndex < 0)
				return;
			// Indexes profiles by the combo box position, so the combo items must stay in the same
			// order as the collection.
			Profile profile = (Profile)profiles[cbProfiles.SelectedIndex];
			// int.MinValue means no value and is shown as an empty field.
			leDefaultPriceList.Text = profile.DefaultPriceListID == int.MinValue ? string.Empty : profile.DefaultPriceListID.ToString();
			leDefaultCategory.Text = profile.DefaultLevelID == int.MinValue ? string.Empty : profile.DefaultLevelID.ToString();
		}

		/// <summary>
		/// Zmeny CSS aktualniho layoutu se prenesou do ostatnich layoutu schematu.
		/// </summary>
		private void updateCssInOtherLayouts(EnhCSSParser source)
		{
			Schema schema = (Schema)cbSchemata.SelectedItem;
			string sourceFile = GetActiveLayoutCssFileName();
			foreach (Layout l in schema.LayoutIdentifiers)
			{
				// These layouts use the same parser as the source, so there is nothing to copy
				// into them.
				if (getLayoutCssFileName(l) == sourceFile)
					continue;
				// Tries the cached parser first and creates one only if needed. A layout with no
				// parser after both tries is skipped.
				EnhCSSParser target = getCssParserForLayout(l, false);
				if (target == null)
					target = getCssParserForLayout(l, true);
				// btnSave is enabled only when ApplyChanges reports a change in the target.
				if (target != null && target.ApplyChanges(source.GetDifRules(), source.GetDifStyles(), true))
					btnSave.Enabled = true;
			}
		}

		/// <summary>
		/// Odstrani zmeny CSS u elementu, ktere XML definice nezna.
		/// </summary>
		private void removeCssChangesOfUndefinedElements()
		{
			// Read once, then every changed element of every changed style is checked against it.
			List<CssXmlElement> defined = getAllCssXmlElements();
			bool changed = false;
			foreach (DesignerUtilities.BaseStyle style in CurrentCssParser.GetDifStyles())
				foreach (DesignerUtilities.BaseElement element in style.Elements)
					if (!existsElement(defined, style.Name, element.Name))
					{
						CurrentCssParser.DeleteElement(style.Name, element.Name);
						changed = true;
					}
			// The element list is re-parsed only when something was deleted.
			if (changed)
			{
				btnSave.Enabled = true;
				ParseAndShowCSSXmlElements();
			}
		}

		/// <summary>
		/// Zmenene hodnoty se stanou vychozimi: CSS se ulozi jako original schematu.
		/// </summary>
		private void setCssChangesAsDefaultValues(EnhCSSParser parser)
		{
			// Exported before marking as saved, so the new original contains the edited values.
			parser.OriginalCss = parser.ExportCss();
			parser.MarkAllAsSaved();
			btnSave.Enabled = true;
			ParseAndShowCSSXmlElements();
		}

		private void tsCloneSkin_Click(object sender, EventArgs e)
		{
			if (lbSkins.SelectedItem == null)
				return;
			// Refreshes the list so the cloned skin shows up.
			DoCloneActualSkin();
			ShowSkinsInSelectedProfile();
		}

		/// <summary>
		/// Smaze vybrany skin; vestavene skiny smazat nelze.
		/// </summary>
		private void tsDeleteSkin_Click(object sender, EventArgs e)
		{
			Skin skin = lbSkins.SelectedItem as Skin;
			if (skin == null)
				return;
			if (!CanEditActualSkin())
			{
				StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2318), getText("BuiltInSkinCannotBeDeleted"),
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2318), getText("QueryDeleteSkin"),
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			try
			{
				// The skin is only marked as deleted and saved. If saving fails, the error is
				// shown but the list is still refreshed.
				skin.SignedAsDeleted(false);
				skin.Save();
			}
			catch (Exception exc)
			{
				StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(1518), string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(1517), exc.ToString()),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			// The counter is raised while the selection is cleared in code and lowered in finally,
			// so it stays balanced even if the setter throws.
			eventsLock++;
			try
			{
				lbSkins.SelectedIndex = -1;
			}
			finally
			{
				eventsLock--;
			}
			ShowSkinsInSelectedProfile();
		}

		private void tsCloneSchema_Click(object sender, EventArgs e)
		{
			if (cbSchemata.SelectedItem != null)
				DoCloneActualSchema();
		}

		/// <summary>
		/// Smaze vybrane schema; vestavena schemata smazat nelze.
		/// </summary>
		private void tsDeleteSchema_Click(object sender, EventArgs e)
		{
			Schema schema = cbSchemata.SelectedItem as Schema;
			// Unlike skins, a built-in schema is ignored here without any message.
			if (schema == null || !CanEditActualSchema())
				return;
			if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2317), getText("QueryDeleteSchema"),
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			try
			{
				schema.SignedAsDeleted(false);
				schema.Save();
			}
			catch (Exception exc)
			{
				StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(1518), string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(1517), exc.ToString()),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			ShowPrefferedSchemata();
		}

		/// <summary>
		/// Nacte CSS ze souboru do aktualniho layoutu; ulozi se tlacitkem Ulozit.
		/// </summary>
		private void btnImportCss_Click(object sender, EventArgs e)
		{
			if (!CanEditActualSchema())
			{
				// The check is repeated after cloning. Import continues only if an editable schema
				// is selected afterwards.
				DoCloneActualSchema();
				if (!CanEditActualSchema())
					return;
			}
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = "CSS (*.css)|*.css|*.*|*.*";
				if (dialog.ShowDialog(this) != DialogResult.OK)
					return;
				// A false result with no LastError shows nothing and leaves the save state
				// unchanged.
				if (CurrentCssParser.ImportData(LoadTextFile(dialog.FileName)))
				{
					btnSave.Enabled = true;
					ParseAndShowCSSXmlElements();
					// Both the element list and the CSS options are re-read from the imported
					// data.
					ParseCSSOptions();
				}
				else if (CurrentCssParser.LastError != null)
					StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(1518), string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(1517), CurrentCssParser.LastError.Message),
						MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Ulozi uplne CSS aktualniho layoutu do souboru.
		/// </summary>
		private void btnExportCss_Click(object sender, EventArgs e)
		{
			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				dialog.Filter = "CSS (*.css)|*.css|*.*|*.*";
				// Suggests the active layout's CSS file name without its directory.
				dialog.FileName = System.IO.Path.GetFileName(GetActiveLayoutCssFileName());
				if (dialog.ShowDialog(this) != DialogResult.OK)
					return;
				// Writes the parser's current CSS, including unsaved edits, and leaves btnSave
				// unchanged.
				SaveTextFile(dialog.FileName, CurrentCssParser.ExportCss());
			}
		}
	}
}
